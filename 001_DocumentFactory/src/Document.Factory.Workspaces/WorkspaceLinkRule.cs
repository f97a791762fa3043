using System.Linq;
using System.Collections.Generic;
using System;

namespace Document.Factory.Workspaces {
    /// <summary>
    ///  Defines a rule which preforms a linking operation.
    /// </summary>
    /// <typeparam name="TItem">The common denominator of the source and target
    /// types.</typeparam>
    public class WorkspaceLinkRule<TItem, TSource, TTarget> : WorkspaceRule<TItem>
        where TItem : class
        where TSource : TItem
        where TTarget : TItem {
        private readonly List<Tuple<TSource, TTarget>> mAlreadyProcessed
            = new List<Tuple<TSource, TTarget>>();

        private readonly Action<TSource, TTarget> mLink;

        /// <summary>
        ///  Initializes a new instance.
        /// </summary>
        /// <param name="workspace">The workspace.</param>
        /// <param name="link">The link creation action.</param>
        public WorkspaceLinkRule(Workspace<TItem> workspace, Action<TSource, TTarget> link)
            : base(workspace) {
            mLink = link;
        }

        /// <summary>
        /// Builds every source/target pair, including an item paired with itself when it is both
        /// types. The link runs once per pair, whether or not it links anything.
        /// </summary>
        public override Action ProvideAction() {
            var allPairs = from source in Workspace.Content.OfType<TSource>()
                           from target in Workspace.Content.OfType<TTarget>()
                           select new Tuple<TSource, TTarget>(source, target);
            // Tuple compares by its elements, so a freshly built pair matches one recorded
            // earlier.
            IEnumerable<Tuple<TSource, TTarget>> unprocessedPairs = allPairs.Except(mAlreadyProcessed);
            Tuple<TSource, TTarget> nextPair = unprocessedPairs.FirstOrDefault();
            if (nextPair != null) {
                return () => ApplyRule(item: nextPair);
            }
            return null;
        }

        private void ApplyRule(Tuple<TSource, TTarget> item) {
            mLink(item.Item1, item.Item2);
            // The pair is recorded only after the link returns, so a pair whose link throws is
            // offered again.
            mAlreadyProcessed.Add(item);
        }
    }
}
