/*
 * Finds the position of the first or last item of a list that matches a predicate, returning -1
 * when nothing matches or the list is empty.
 */
namespace Document.Factory.Core
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public static class ListExtensions
    {
        /// <summary>
        /// Returns the zero-based index of the first row in the List matching the specified criteria.
        /// </summary>
        public static int FirstIndex<T>(this IList<T> list, Func<T, bool> predicate)
        {
            Require.MustNotBeNull(list, nameof(list));
            Require.MustNotBeNull(predicate, nameof(predicate));

            var index = 0;
            foreach (var row in list)
            {
                if (predicate(row))
                {
                    return index;
                }

                index++;
            }

            return -1;
        }

        public static int LastIndex<T>(this IList<T> list, Func<T, bool> predicate)
        {
            Require.MustNotBeNull(list, nameof(list));
            Require.MustNotBeNull(predicate, nameof(predicate));

            var index = 0;
            // Since the static type is IList<T>, this is the LINQ Reverse, which leaves the list
            // unchanged. Here index counts from the end, so with four items a match at reversed
            // index 1 gives 4 - 1 - 1 = 2.
            foreach (var row in list.Reverse())
            {
                if (predicate(row))
                {
                    return list.Count() - index - 1;
                }

                index++;
            }

            return -1;
        }
    }
}
