/*
 * Exposes a YAML mapping as a property tree and builds child properties afresh on every lookup. A
 * mapping becomes a nested provider, a sequence becomes a PropertySequence, and a scalar becomes a
 * simple string property.
 */
namespace Document.Factory.Core
{
    using System.Collections.Generic;
    using System.Linq;
    using YamlDotNet.RepresentationModel;

    public class YamlPropertyProvider : IPropertyProvider
    {
        public YamlPropertyProvider(YamlMappingNode node)
        {
            Require.MustNotBeNull(node, nameof(node));
            mNode = node;
        }

        public IEnumerable<string> PropertyNames()
        {
            // Only scalar keys are listed; a key that is itself a mapping or a sequence is left
            // out.
            return mNode.Children.Keys.OfType<YamlScalarNode>().Select(k => k.Value);
        }

        public IProperty Property(string name)
        {
            YamlNode value;
            // The lookup wraps the name in a scalar node so that it matches a scalar key with the
            // same text.
            if (!mNode.Children.TryGetValue(new YamlScalarNode(name), out value))
            {
                return null;
            }

            return Create(value);
        }

        public T Visit<T>(IPropertyVisitor<T> visitor)
        {
            return visitor.VisitPropertyProvider(this);
        }

        private static IProperty Create(YamlNode node)
        {
            var mapping = node as YamlMappingNode;
            if (mapping != null)
            {
                return new YamlPropertyProvider(mapping);
            }

            var sequence = node as YamlSequenceNode;
            if (sequence != null)
            {
                return new PropertySequence(sequence.Children.Select(Create));
            }

            // Any node that is neither a mapping nor a sequence is treated as a scalar. A scalar
            // whose Value is null becomes "", because SimpleProperty rejects null.
            return new SimpleProperty(((YamlScalarNode)node).Value ?? string.Empty);
        }

        private readonly YamlMappingNode mNode;
    }
}
