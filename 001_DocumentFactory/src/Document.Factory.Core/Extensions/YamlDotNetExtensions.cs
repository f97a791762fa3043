/*
 * Tests whether a scalar node's text equals a given string, comparing ordinally and ignoring case.
 */
using System;

namespace Document.Factory.Core
{
    using Core;
    using YamlDotNet.RepresentationModel;

    public static class YamlDotNetExtensions
    {
        public static bool HasValue(this YamlScalarNode node, string value)
        {
            Require.MustNotBeNull(node, nameof(node));
            Require.MustNotBeNull(node, nameof(value));

            // Two nulls compare equal here.
            return string.Equals(node.Value, value, StringComparison.OrdinalIgnoreCase);
        }
    }
}
