/*
 * Leaf property around one value. A null value throws in the constructor, so visitors can use
 * Value without checking it.
 */
namespace Document.Factory.Core
{
    public class SimpleProperty : IProperty
    {
        public SimpleProperty(object value)
        {
            Require.MustNotBeNull(value, nameof(value));
            Value = value;
        }

        public object Value { get; }

        public T Visit<T>(IPropertyVisitor<T> visitor)
        {
            return visitor.VisitSimpleProperty(this);
        }
    }
}
