/*
 * Visitor over the three kinds of property node; each visit returns the visitor's result type.
 */
namespace Document.Factory.Core
{
    public interface IPropertyVisitor<T>
    {
        T VisitSimpleProperty(SimpleProperty value);

        T VisitPropertyProvider(IPropertyProvider provider);

        T VisitPropertySequence(IPropertySequence sequence);
    }
}
