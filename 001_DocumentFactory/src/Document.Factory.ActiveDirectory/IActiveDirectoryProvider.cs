/*
 * Abstracts finding a directory group by context type and name.
 */
using System.DirectoryServices.AccountManagement;

namespace Document.Factory.ActiveDirectory
{
    public interface IActiveDirectoryProvider
    {
	GroupPrincipal FindGroup(ContextType contextType, string groupName);
    }
}
