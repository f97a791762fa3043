/*
 * Exposes a YAML scalar to Liquid, turning its text into a boolean or integer when it parses as
 * one.
 */
using System;
using YamlDotNet.RepresentationModel;
using DotLiquid;

namespace Document.Factory.Liquid
{
  using Document.Factory.Core;

  [CLSCompliant(false)]
  public class YamlScalarDrop : YamlDrop
  {
    public YamlScalarDrop(YamlScalarNode node)
    {
      Require.MustNotBeNull(node, "node");
      mNode = node;
    }

    public string Value
    {
      get
      {
        return mNode != null ? mNode.Value : string.Empty;
      }
    }
 
    public override object ToLiquid()
    {
      bool b;
      // Only "true" or "false" in any letter case become booleans. "yes" stays a string, and "12"
      // becomes the int 12.
      if (bool.TryParse(Value, out b))
        return b;

      int i;
      if (int.TryParse(Value, out i))
        return i;

      return Value;
    }

    private readonly YamlScalarNode mNode;
  }
}
