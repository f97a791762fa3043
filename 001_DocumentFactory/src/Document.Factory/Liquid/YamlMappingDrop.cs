/*
 * Exposes a YAML mapping node to Liquid as a hash of child drops keyed by the key node's text. The
 * hash is built once, lazily and thread-safely, and nested nodes become their own drops through
 * Create.
 */
using System;
using YamlDotNet.RepresentationModel;
using DotLiquid;

namespace Document.Factory.Liquid
{
  using Document.Factory.Core;

  [CLSCompliant(false)]
  public class YamlMappingDrop : YamlDrop
  {
    public YamlMappingDrop(YamlMappingNode node)
    {
      mNode = node;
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
    /// Lets templates reach a child by key name; any other name falls back to the base Drop.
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
      foreach (var e in mNode)
      {
        // Create may return null, so unsupported child nodes map to null entries.
        result[e.Key.ToString()] = Create(e.Value);
      }

      return result;
    }

    private readonly YamlMappingNode mNode;
    private readonly Lazy<Hash> mMapping;
  }
}
