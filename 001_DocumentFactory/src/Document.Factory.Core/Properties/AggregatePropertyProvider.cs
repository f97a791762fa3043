/*
 * Merges several property providers into one. The names are the distinct union of all providers'
 * names, and a lookup asks the providers in order and returns the first non-null answer. Null
 * providers are dropped in the constructor, so later calls need no null checks.
 */
namespace Document.Factory.Core
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Joins several providers; for a name, the first provider that has it wins.
    /// </summary>
    public class AggregatePropertyProvider : IPropertyProvider
    {
        public AggregatePropertyProvider(IEnumerable<IPropertyProvider> providers)
        {
            Require.MustNotBeNull(providers, nameof(providers));
            mProviders = providers.Where(p => p != null).ToList();
        }

        public IEnumerable<string> PropertyNames()
        {
            return mProviders.SelectMany(p => p.PropertyNames()).Distinct();
        }

        public IProperty Property(string name)
        {
            // Select is lazy, so providers after the first match are never asked.
            return mProviders.Select(p => p.Property(name)).FirstOrDefault(p => p != null);
        }

        public T Visit<T>(IPropertyVisitor<T> visitor)
        {
            return visitor.VisitPropertyProvider(this);
        }

        private readonly List<IPropertyProvider> mProviders;
    }
}
