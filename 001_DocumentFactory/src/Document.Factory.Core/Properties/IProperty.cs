/*
 * Every property node dispatches itself to the matching visitor method through Visit.
 */
namespace Document.Factory.Core
{
    public interface IProperty
    {
        T Visit<T>(IPropertyVisitor<T> visitor);
    }
}
