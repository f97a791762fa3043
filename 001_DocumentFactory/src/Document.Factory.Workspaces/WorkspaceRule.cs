using System;

namespace Document.Factory.Workspaces {
    /// <summary>
    ///  The base class of all rules which operate on a workspace.
    /// </summary>
    /// <typeparam name="TItem">The item type of the workspace.</typeparam>
    public abstract class WorkspaceRule<TItem> where TItem : class {
        /// <summary>
        /// A rule holds no items itself. Each rule keeps its own record of what it has handled and
        /// rereads the shared workspace on every ProvideAction call.
        /// </summary>
        private readonly Workspace<TItem> mWorkspace;

        /// <summary>
        ///  Initializes a new instance.
        /// </summary>
        /// <param name="workspace">The workspace.</param>
        protected WorkspaceRule(Workspace<TItem> workspace) {
            mWorkspace = workspace;
        }

        /// <summary>
        ///  The workspace this rule operates on.
        /// </summary>
        protected Workspace<TItem> Workspace {
            get {
                return mWorkspace;
            }
        }

        /// <summary>
        ///  Provides the next action to execute, or null if there is nothing to do.
        /// </summary>
        /// <returns>The action, or null.</returns>
        public abstract Action ProvideAction();
    }
}
