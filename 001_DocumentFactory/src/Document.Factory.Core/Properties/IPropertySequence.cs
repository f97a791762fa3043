/*
 * A property holding an ordered run of child properties, visited as a sequence.
 */
namespace Document.Factory.Core
{
    using System.Collections.Generic;

    public interface IPropertySequence : IProperty
    {
        IEnumerable<IProperty> Sequence();
    }
}
