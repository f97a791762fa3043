/*
 * Collects named properties and hands out providers that only look them up. ToPropertyProvider
 * copies the dictionary, so adding to the builder later leaves providers already made unchanged.
 */
namespace Document.Factory.Core
{
    using System.Collections.Generic;

    public class ElementaryPropertyProviderBuilder
    {
        public void Add(string name, IProperty property)
        {
            Require.MustNotBeNull(name, nameof(name));
            Require.MustNotBeNull(property, nameof(property));

            // Assigning through the indexer means that adding a name twice keeps the later
            // property instead of throwing.
            mProperties[name] = property;
        }

        public IPropertyProvider ToPropertyProvider()
        {
            return new ElementaryPropertyProvider(new Dictionary<string, IProperty>(mProperties));
        }

        private readonly Dictionary<string, IProperty> mProperties = new Dictionary<string, IProperty>();

        /// <summary>
        /// Lookup-only provider over the copied dictionary; nothing changes that dictionary after
        /// construction.
        /// </summary>
        private class ElementaryPropertyProvider : IPropertyProvider
        {
            public ElementaryPropertyProvider(Dictionary<string, IProperty> properties)
            {
                mProperties = properties;
            }

            public IEnumerable<string> PropertyNames()
            {
                return mProperties.Keys;
            }

            public IProperty Property(string name)
            {
                IProperty result;
                // TryGetValue leaves result null for an unknown name, which gives the
                // null-for-absent answer that IPropertyProvider asks for.
                mProperties.TryGetValue(name, out result);
                return result;
            }

            public T Visit<T>(IPropertyVisitor<T> visitor)
            {
                return visitor.VisitPropertyProvider(this);
            }

            private readonly Dictionary<string, IProperty> mProperties;
        }
    }
}
