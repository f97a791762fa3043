/*
 * Adds two lazy sequence helpers: Partition cuts a sequence into groups at separator items, and
 * Slice yields a range of items by position, accepting negative bounds counted from the end.
 */
namespace Document.Factory.Core
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    public static class EnumerableExtensions
    {
        /// <summary>
        /// Separators are dropped and each one closes the current group, so [a, -, b, c] gives [a]
        /// and [b, c]. A trailing separator adds an empty last group, and an empty sequence gives
        /// no groups.
        /// </summary>
        public static IEnumerable<IEnumerable<T>> Partition<T>(this IEnumerable<T> sequence, Predicate<T> isSeparator)
        {
            List<T> list = null;
            foreach (var item in sequence)
            {
                if (list == null)
                {
                    list = new List<T>();
                }

                if (isSeparator(item))
                {
                    yield return list;
                    list = new List<T>();
                }
                else
                {
                    list.Add(item);
                }
            }

            if (list != null)
            {
                yield return list;
            }
        }

        /// <summary>
        /// Start is inclusive and end exclusive. A negative start adds the length and a negative
        /// end adds length plus one, so with five items Slice(2, -1) has end 5 and yields items 2,
        /// 3 and 4. Being an iterator, it runs the null check only when enumeration begins.
        /// </summary>
        public static IEnumerable<T> Slice<T>(this IEnumerable<T> collection, int start, int end)
        {
            if (collection == null)
            {
                throw new ArgumentNullException(nameof(collection));
            }

            var index = 0;
            var length = 0;

            // Determine length
            if (collection is ICollection<T>)
            {
                length = ((ICollection<T>)collection).Count;
            }
            else if (collection is ICollection)
            {
                length = ((ICollection)collection).Count;
            }
            else
            {
                length = collection.Count();
            }

            if (start < 0)
            {
                start = start + length;
            }

            if (end < 0)
            {
                end = end + length + 1;
            }

            foreach (var item in collection)
            {
                if (index >= end)
                {
                    yield break;
                }

                if (index >= start)
                {
                    yield return item;
                }

                index = index + 1;
            }
        }
    }
}
