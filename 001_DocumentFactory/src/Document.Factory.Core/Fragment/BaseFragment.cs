/*
 * Holds a fragment's metadata, parsed from the YAML header that precedes the first line starting
 * with ---, and derives the fragment's identity from it. HeaderPart and BodyPart split raw content
 * at that line, and PropertyValue reads simple properties from the metadata. Id and Description
 * build on PropertyValue and the type name.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Document.Factory.Core;
using Document.Factory.Liquid;
using YamlDotNet.RepresentationModel;

namespace Document.Factory.Core
{
    using System.ComponentModel;
    using System.Diagnostics;

    [DebuggerDisplay("{Description}")]
    public class BaseFragment : IFragment
    {
        public string Id => PropertyValue("id");

        public string Description
        {
            get
            {
                if (string.IsNullOrEmpty(Id))
                {
                    return FragmentType;
                }

                return $"{Id}/{FragmentType}";
            }
        }

        public string FragmentType
        {
            get
            {
                var type = GetType();
                var attribute = type.GetCustomAttribute<DescriptionAttribute>();
                if (attribute != null)
                {
                    return attribute.Description;
                }

                // Without a DescriptionAttribute, every occurrence of Fragment is removed from the
                // class name, so ActiveDirectoryFragment becomes ActiveDirectory.
                return type.Name.Replace("Fragment", string.Empty);
            }
        }

        public IPropertyProvider Metadata => mMetadata;

        protected BaseFragment(IEnumerable<string> header)
        {
            var yaml = header.AsYaml();
            // When AsYaml yields null, mMetadata stays null, which PropertyValue treats as having
            // no properties. A header whose root is not a mapping makes the cast below throw.
            if (yaml != null)
            {
                var root = (YamlMappingNode)yaml.RootNode;
                mMetadata = new YamlPropertyProvider(root);
            }
        }

        protected BaseFragment(BaseFragment parent, IEnumerable<string> header)
        {
            Require.MustNotBeNull(parent, nameof(parent));
            Require.MustNotBeNull(header, nameof(header));
          
            // The header is first rendered as a Liquid template against the parent's metadata, so
            // it can refer to values the parent defines.
            var yaml = LiquidRenderer.RenderLiquid(header, parent.Metadata).AsYaml();
            var root = (YamlMappingNode)yaml.RootNode;

            mMetadata = new YamlPropertyProvider(root);
        }

        /// <summary>
        /// Returns the Header part of the supplied content.
        /// </summary>
        protected static IEnumerable<string> HeaderPart(IList<string> content)
        {
            // Find the start of the body...
            //
            var index = content.FirstIndex(s => s.StartsWith("---", StringComparison.Ordinal));
            // For content [id: x, ---, a, b] the separator is at index 1, giving the header [id:
            // x]. With no separator the header is empty.
            if (index == -1)
            {
                return new List<string>();
            }

            return content.Slice(0, index);
        }

        /// <summary>
        /// Returns the body part of the supplied content.
        /// </summary>
        protected static IEnumerable<string> BodyPart(IList<string> content)
        {
            // Find the start of the body...
            //
            var index = content.FirstIndex(s => s.StartsWith("---", StringComparison.Ordinal));
            if (index == -1)
            {
                return content;
            }

            return content.Slice(index + 1, -1);
        }

        public string PropertyValue(string name)
        {
            if (mMetadata == null)
            {
                return string.Empty;
            }

            // A missing property, or one that is not a SimpleProperty, gives an empty string,
            // never null.
            var p = mMetadata.Property(name) as SimpleProperty;
            if (p == null)
            {
                return string.Empty;
            }

            return p.Value.ToString();
        }

        public void AddParent(IFragment parent)
        {
            Require.MustNotBeNull(parent, nameof(parent));
            mParentFragments.Add(parent);
        }

        private readonly IPropertyProvider mMetadata;
        private List<IFragment> mParentFragments = new List<IFragment>();
    }
}
