/*
 * Maps a part type to the code that builds its fragment from the part's lines. The table is filled
 * once per instance in the constructor, and CreateFragment looks the type up by name equality.
 * CSS, Liquid and Markdown parts go through their loaders, HTML lines are gathered by
 * HtmlFragmentLoader, and the other types are built directly. An unknown type raises an error that
 * lists the supported names.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Document.Factory
{
  using Core;
  using Files;
  using Document.Factory.ActiveDirectory;
  using Document.Factory.Css;
  using Document.Factory.Html;
  using Document.Factory.Liquid;
  using Document.Factory.Markdown;
  using Document.Factory.Text;
  using Document.Factory.Yaml;

  public class FragmentFactory
  {
    public FragmentFactory()
    {
      // Dictionary.Add would throw on a repeated type, so each type must be registered only once.
      mFactories.Add(PartType.ActiveDirectory, CreateActiveDirectoryFragment);
      mFactories.Add(PartType.Css, CreateCssFragment);
      mFactories.Add(PartType.Html, CreateHtmlFragment);
      mFactories.Add(PartType.LiquidTemplate, CreateLiquidTemplateFragment);
      mFactories.Add(PartType.Markdown, CreateMarkdownFragment);
      mFactories.Add(PartType.Text, CreateTextFragment);
      mFactories.Add(PartType.Yaml, CreateYamlFragment);
    }

    public IFragment CreateFragment(PartType partType, IList<string> content)
    {
      Func<IList<string>, IFragment> factory;

      // Lookup uses PartType equality, so new PartType("css") from a file header matches
      // PartType.Css.
      if (mFactories.TryGetValue(partType, out factory))
        return factory(content);

      // Names are sorted and joined with ", " and a final " and " to make the error message
      // readable.
      var validPartTypes = mFactories.Keys.OrderBy(k => k.Name).Select(k => k.Name).JoinWith(", ", " and ");
      var message = string.Format(System.Globalization.CultureInfo.CurrentCulture, "Part-Type '{0}' not supported. Valid part-types are {1}", partType.Name, validPartTypes);
      throw new InvalidOperationException(message);
    }

    private readonly Dictionary<PartType, Func<IList<string>, IFragment>> mFactories  = new Dictionary<PartType,Func<IList<string>, IFragment>>();
    
    private IFragment CreateActiveDirectoryFragment(IList<string> content)
    {
      return new ActiveDirectoryFragment(content);
    }

    private IFragment CreateCssFragment(IList<string> content)
    {
      var loader = new CssFragmentLoader(content);
      return loader.Fragment();
    }

    private IFragment CreateHtmlFragment(IList<string> content)
    {
      var loader = new HtmlFragmentLoader();
      loader.AddContent(content);
      return loader.ToHtmlFragment();
    }

    private IFragment CreateLiquidTemplateFragment(IList<string> content)
    {
      var loader = new LiquidTemplateFragmentLoader(content);
      return loader.Fragment();
    }

    private IFragment CreateMarkdownFragment(IList<string> content)
    {
      var loader = new MarkdownFragmentLoader(content);
      return loader.Fragment();
    }

    private IFragment CreateTextFragment(IList<string> content)
    {
      return new TextFragment(content);
    }

    private IFragment CreateYamlFragment(IList<string> content)
    {
      return new YamlDataFragment(content);
    }
  }
}
