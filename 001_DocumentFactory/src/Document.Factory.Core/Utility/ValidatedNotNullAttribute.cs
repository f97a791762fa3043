/*
 * A marker attribute with no members that may be applied only to parameters.
 */
namespace Document.Factory.Core
{
    using System;

    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class ValidatedNotNullAttribute : Attribute
    {
    }
}
