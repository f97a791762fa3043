/*
 * Guard helper: throws ArgumentNullException with the given argument name when the value is null,
 * and does nothing otherwise.
 */
namespace Document.Factory.Core
{
    using System;

    public static class Require
    {
        public static void MustNotBeNull([ValidatedNotNull] this object value, string name)
        {
            if (value == null)
            {
                throw new ArgumentNullException(name);
            }
        }
    }
}
