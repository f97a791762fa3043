/*
 * Null-propagating helpers for chaining on reference types: each one returns null (or, for Return,
 * the supplied fallback) when the instance is null, and otherwise applies its delegate. With and
 * Return map the instance to a result. If keeps the instance only when the predicate is true,
 * Unless only when it is false, and Do runs an action and hands the same instance back. The
 * delegate is checked for null first, so a null delegate throws even when the instance is null.
 */
namespace Document.Factory.Core
{
    using System;

    public static class ObjectExtensions
    {
        public static TResult With<TInput, TResult>(this TInput instance, Func<TInput, TResult> evaluator)
            where TInput : class
            where TResult : class
        {
            Require.MustNotBeNull(evaluator, nameof(evaluator));

            if (instance == null)
            {
                return null;
            }

            return evaluator(instance);
        }

        /// <summary>
        /// Unlike With, the result type need not be a class, so a value type can be returned with
        /// its own fallback.
        /// </summary>
        public static TResult Return<TInput, TResult>
            (this TInput instance, Func<TInput, TResult> evaluator, TResult failureValue)
            where TInput : class
        {
            Require.MustNotBeNull(evaluator, nameof(evaluator));

            if (instance == null)
            {
                return failureValue;
            }

            return evaluator(instance);
        }

        public static TInput If<TInput>(this TInput instance, Func<TInput, bool> evaluator)
            where TInput : class
        {
            Require.MustNotBeNull(evaluator, nameof(evaluator));
            if (instance == null)
            {
                return null;
            }

            if (!evaluator(instance))
            {
                return null;
            }

            return instance;
        }

        public static TInput Unless<TInput>(this TInput instance, Func<TInput, bool> evaluator)
            where TInput : class
        {
            Require.MustNotBeNull(evaluator, nameof(evaluator));
            if (instance == null)
            {
                return null;
            }

            if (evaluator(instance))
            {
                return null;
            }

            return instance;
        }

        public static TInput Do<TInput>(this TInput instance, Action<TInput> action)
            where TInput : class
        {
            Require.MustNotBeNull(action, nameof(action));
            if (instance == null)
            {
                return null;
            }

            action(instance);
            return instance;
        }
    }
}
