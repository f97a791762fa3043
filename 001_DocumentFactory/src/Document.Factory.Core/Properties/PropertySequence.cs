/*
 * Holds a fixed list of properties. The constructor runs ToList, so a lazy query passed in is run
 * once there and later changes to its source are not seen.
 */
namespace Document.Factory.Core
{
    using System.Collections.Generic;
    using System.Linq;

    public class PropertySequence : IPropertySequence
    {
        public PropertySequence(IEnumerable<IProperty> items)
        {
            mItems = items.ToList();
        }

        public IEnumerable<IProperty> Sequence()
        {
            return mItems;
        }

        public T Visit<T>(IPropertyVisitor<T> visitor)
        {
            return visitor.VisitPropertySequence(this);
        }

        private readonly List<IProperty> mItems;
    }
}
