/*
 * Exposes an object as a property tree by reflection. Readable, non-indexed public properties with
 * non-null values become entries, built on first use and then cached. Each value is sorted
 * recursively: convertible or value-type values become simple properties, other enumerables become
 * sequences, and any other object gets a nested provider that reads its own properties only when
 * first asked.
 */
namespace Document.Factory.Core
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Exposes the public properties of an object that have a value.
    /// </summary>
    public class InstancePropertyProvider : IPropertyProvider
    {
        public InstancePropertyProvider(object instance)
        {
            Require.MustNotBeNull(instance, nameof(instance));

            mInstance = instance;
            // ExecutionAndPublication makes concurrent first lookups run CreateProperties once and
            // share one dictionary.
            mProperties = new Lazy<Dictionary<string, IProperty>>(CreateProperties, System.Threading.LazyThreadSafetyMode.ExecutionAndPublication);
        }

        public IEnumerable<string> PropertyNames()
        {
            return mProperties.Value.Keys;
        }

        public IProperty Property(string name)
        {
            IProperty result;
            mProperties.Value.TryGetValue(name, out result);
            return result;
        }

        public T Visit<T>(IPropertyVisitor<T> visitor)
        {
            return visitor.VisitPropertyProvider(this);
        }

        private Dictionary<string, IProperty> CreateProperties()
        {
            // Every value is read here, once, so later changes on the instance are not seen. A
            // getter that throws makes this lookup throw, and Lazy keeps rethrowing that exception
            // on later calls.
            return mInstance.GetType().GetProperties()
                .Where(p => p.CanRead && p.GetIndexParameters().Length == 0)
                .Select(p => new { p.Name, Value = p.GetValue(mInstance) })
                .Where(p => p.Value != null)
                .ToDictionary(p => p.Name, p => Create(p.Value));
        }

        private static IProperty Create(object value)
        {
            // This test runs before the IEnumerable check, so a string, which is both IConvertible
            // and enumerable, stays one value instead of becoming a sequence of characters.
            if (value is IConvertible || value is ValueType)
            {
                return new SimpleProperty(value);
            }

            var sequence = value as IEnumerable;
            if (sequence != null)
            {
                // Null elements are skipped, so a list of a, null and b gives a sequence of two
                // items.
                return new PropertySequence(sequence.Cast<object>().Where(v => v != null).Select(Create));
            }

            return new InstancePropertyProvider(value);
        }

        private readonly object mInstance;
        private readonly Lazy<Dictionary<string, IProperty>> mProperties;
    }
}
