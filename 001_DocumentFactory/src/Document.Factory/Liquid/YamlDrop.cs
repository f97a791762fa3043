/*
 * Base class for drops over YAML nodes. Create picks the scalar, mapping or sequence drop for a
 * node and returns null for any other node type.
 */
using System;
using YamlDotNet.RepresentationModel;
using DotLiquid;

namespace Document.Factory.Liquid
{
  [CLSCompliant(false)]
  public class YamlDrop : Drop
  {
    public static YamlDrop Create(YamlNode node)
    {
      if (node == null)
        throw new ArgumentNullException("node");

      var scalar = node as YamlScalarNode;
      if (scalar != null)
        return new YamlScalarDrop(scalar);

      var mapping = node as YamlMappingNode;
      if (mapping != null)
        return new YamlMappingDrop(mapping);

      var sequence = node as YamlSequenceNode;
      if (sequence != null)
        return new YamlSequenceDrop(sequence);

      return null;
    }
  }
}
