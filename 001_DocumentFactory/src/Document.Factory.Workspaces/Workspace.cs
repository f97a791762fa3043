using System.Linq;
using System.Collections.Generic;
using System;

namespace Document.Factory.Workspaces {
    /// <summary>
    ///  A base class which allows for handling objects of a certain type through
    ///  rules.
    /// </summary>
    /// <typeparam name="TItem">The item type.</typeparam>
    public class Workspace<TItem> where TItem : class {
        /// <summary>
        /// Live list. Items added while ApplyRules runs are seen by the next rule scan.
        /// </summary>
        private readonly List<TItem> mContent = new List<TItem>();

        /// <summary>
        ///   The content within this workspace.
        /// </summary>
        public IEnumerable<TItem> Content {
            get {
                return mContent;
            }
        }

        /// <summary>
        /// Registration order is priority order. FindActionToExecute always asks rules first to
        /// last.
        /// </summary>
        private readonly List<WorkspaceRule<TItem>> mRules = new List<WorkspaceRule<TItem>>();

        /// <summary>
        ///  All of the rules band to this workspace.
        /// </summary>
        public IEnumerable<WorkspaceRule<TItem>> Rules {
            get {
                return mRules;
            }
        }

        /// <summary>
        ///  Adds a new item to this workspace.
        /// </summary>
        /// <param name="item">The item to add.</param>
        protected internal void AddItem(TItem item) {
            // Duplicates are accepted, but the rules use Except, so an item added twice is handled
            // once per rule.
            if (item == null) {
                throw new ArgumentNullException("item");
            }
            mContent.Add(item);
        }

        /// <summary>
        ///  Adds a new rule to transform items into new items.
        /// </summary>
        /// <typeparam name="TSource">The source item type.</typeparam>
        /// <typeparam name="TResult">The target item type.</typeparam>
        /// <param name="transformation">The transformation.</param>
        protected internal void AddTransformationRule<TSource, TResult>
            (Func<TSource, TResult> transformation)
            where TSource : TItem
            where TResult : TItem {
            if (transformation == null) {
                throw new ArgumentNullException("transformation");
            }
            var rule = new WorkspaceTransformationRule<TItem, TSource, TResult>
                (this, transformation);
            mRules.Add(rule);
        }

        /// <summary>
        ///  Adds a rule for connecting already existing items.
        /// </summary>
        /// <typeparam name="TSource">The source type.</typeparam>
        /// <typeparam name="TTarget">The target type.</typeparam>
        /// <param name="link">The link creation action.</param>
        protected internal void AddLinkRule<TSource, TTarget>
            (Action<TSource, TTarget> link)
            where TSource : TItem
            where TTarget : TItem {
            if (link == null) {
                throw new ArgumentNullException("link");
            }
            var rule = new WorkspaceLinkRule<TItem, TSource, TTarget>
                (this, link);
            mRules.Add(rule);
        }

        /// <summary>
        ///  Adds a process rule to process item.
        /// </summary>
        /// <typeparam name="TSource">The item type.</typeparam>
        /// <param name="process">The processing operation.</param>
        protected internal void AddProcessRule<TSource>
            (Action<TSource> process)
            where TSource : TItem {
            if (process == null) {
                throw new ArgumentNullException("process");
            }
            var rule = new WorkspaceProcessRule<TItem, TSource>
                (this, process);
            mRules.Add(rule);
        }

        /// <summary>
        ///  Applies all of the rules against the workspace.
        /// </summary>
        protected internal void ApplyRules() {
            // Runs one action at a time and rescans from the first rule after each one, because an
            // action may add items that earlier rules must handle. Stops only once no rule offers
            // an action. A transformation whose result is again its source type keeps supplying
            // new work.
            Action actionToExecute = FindActionToExecute();
            while (actionToExecute != null) {
                actionToExecute();
                actionToExecute = FindActionToExecute();
            }
        }

        private Action FindActionToExecute() {
            // Select is lazy, so rules after the first one that offers an action are not asked.
            return mRules.Select(r => r.ProvideAction()).FirstOrDefault(a => a != null);
        }
    }
}
