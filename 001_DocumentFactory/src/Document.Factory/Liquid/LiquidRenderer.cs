/*
 * Renders a Liquid template fragment into a new fragment. Metadata comes from a built-in "now"
 * value, the template's own header properties, and any providers passed to Add. Every property is
 * wrapped as a DotLiquid drop, the template is rendered with the current culture, and the output
 * lines go to FragmentFactory under the template's declared output type.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Document.Factory.Liquid
{
  using Core;
  using Files;

  public class LiquidRenderer
  {
    public static IList<string> RenderLiquid(IEnumerable<string> template, IPropertyProvider metadata)
    {
      Require.MustNotBeNull(template, "template");
      Require.MustNotBeNull(metadata, "metadata");

      // Lines are joined with Environment.NewLine so the template is parsed as one text, and
      // AsLines splits the result again.
      var templateText = string.Join(Environment.NewLine, template);

      var parsedTemplate = DotLiquid.Template.Parse(templateText);
      var dropFactory = new PropertyDropFactory();
      var templateContext = new DotLiquid.Hash();

      foreach (var name in metadata.PropertyNames())
      {
        var property = metadata.Property(name);
        // The visitor picks the drop type for each property, whether it is a simple value, a
        // nested provider or a sequence.
        var drop = property.Visit(dropFactory);
        templateContext[name] = drop;
      }

      var parameters = new DotLiquid.RenderParameters(System.Globalization.CultureInfo.CurrentCulture);
      parameters.LocalVariables = templateContext;

      return parsedTemplate.Render(parameters).AsLines();
    }

    public LiquidRenderer(LiquidTemplateFragment template)
    {
      Require.MustNotBeNull(template, "template");

      mTemplate = template;

      var now = new ElementaryPropertyProviderBuilder();
      // "now" is captured when the renderer is built, not when Render runs.
      now.Add("now", new SimpleProperty(DateTime.Now));
      mPropertyProviders.Add(now.ToPropertyProvider());

      mPropertyProviders.Add(template.Metadata);
    }

    public void Add(IPropertyProvider properties)
    {
      if (properties == null)
        throw new ArgumentNullException("properties");

      mPropertyProviders.Add(properties);
    }

    public IFragment Render()
    {
      // Providers are passed in the order they were added: "now", then template metadata, then
      // extras. AggregatePropertyProvider decides which one wins when a name appears in more than
      // one.
      var metadata = new AggregatePropertyProvider(mPropertyProviders);
      var content = RenderLiquid(mTemplate.Content, metadata);
      var outputType = OutputType();
      var factory = new FragmentFactory();
      var result = factory.CreateFragment(outputType, content);
      // Links the rendered fragment back to the template it came from.
      result.AddParent(mTemplate);
      return result;
    }

    /// <summary>
    /// With no outputType property the result is HTML. Any other name must be registered in
    /// FragmentFactory, or Render throws.
    /// </summary>
    private PartType OutputType()
    {
      var outputType = mTemplate.OutputType;
      if (string.IsNullOrEmpty(outputType))
        return PartType.Html;

      return new PartType(outputType);
    }

    private readonly LiquidTemplateFragment mTemplate;
    private readonly List<IPropertyProvider> mPropertyProviders = new List<IPropertyProvider>();
  }
}
