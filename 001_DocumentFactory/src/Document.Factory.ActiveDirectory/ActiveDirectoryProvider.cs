/*
 * Finds a group by name using query by example: a GroupPrincipal with only Name set is handed to a
 * PrincipalSearcher, which returns the first match, or null when none matches. Each FindGroup call
 * opens a new PrincipalContext and keeps it in mContext, and Dispose releases whichever context is
 * held at that time.
 */
namespace Document.Factory.ActiveDirectory
{
    using System;
    using System.DirectoryServices.AccountManagement;

    public class ActiveDirectoryProvider : IActiveDirectoryProvider, IDisposable
    {
        public GroupPrincipal FindGroup(ContextType contextType, string groupName)
        {
            mContext = new PrincipalContext(contextType);

            using (var group = new GroupPrincipal(mContext))
            {
                group.Name = groupName;

                // Get the search...
                using (var searcher = new PrincipalSearcher(group))
                {
                    return (GroupPrincipal) searcher.FindOne();
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~ActiveDirectoryProvider()
        {
            Dispose(false);
        }

        /// <summary>
        /// The finalizer path passes false and so releases nothing.
        /// </summary>
        private void Dispose(bool includeManaged)
        {
            if (includeManaged && mContext != null)
            {
                mContext.Dispose();
            }
        }

        private PrincipalContext mContext;
    }
}
