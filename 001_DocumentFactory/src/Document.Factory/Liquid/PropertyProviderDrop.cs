/*
 * Exposes a property provider to Liquid as a hash of drops, so a template can reach a nested value
 * by name. The hash is built thread-safely on first use, and only at this level, because nested
 * providers become drops that build their own hashes lazily.
 */
using System;
using DotLiquid;

namespace Document.Factory.Liquid
{
  using Core;

  [CLSCompliant(false)]
  public class PropertyProviderDrop : Drop
  {
    public PropertyProviderDrop(IPropertyProvider content)
    {
      Require.MustNotBeNull(content, "content");

      mContent = content;
      mMapping = new Lazy<Hash>(CreateMapping, System.Threading.LazyThreadSafetyMode.ExecutionAndPublication);
    }

    public override object ToLiquid()
    {
      return mMapping.Value;
    }

    public Hash ToHash()
    {
      return mMapping.Value;
    }

    /// <summary>
    /// DotLiquid calls this when a member is looked up by name. Known property names return their
    /// drop, and any other name goes to the base Drop.
    /// </summary>
    public override object BeforeMethod(string method)
    {
      object result;
      if (mMapping.Value.TryGetValue(method, out result))
        return result;
      
      return base.BeforeMethod(method);
    }

    private Hash CreateMapping()
    {
      var result = new Hash();
      CreateMapping(mContent, result);
      return result;
    }

    /// <summary>
    /// The same name-to-drop mapping that LiquidRenderer applies to top-level metadata.
    /// </summary>
    private static void CreateMapping(IPropertyProvider properties, Hash hash)
    {
      var dropFactory = new PropertyDropFactory();
      foreach (var name in properties.PropertyNames())
      {
        var property = properties.Property(name);
        var drop = property.Visit(dropFactory);
        hash[name] = drop;
      }
    }

    private readonly IPropertyProvider mContent;
    private readonly Lazy<Hash> mMapping;
  }
}
