// Stand-in for System.DirectoryServices.AccountManagement off Windows, where no Active
// Directory runs: the searcher answers from this machine's group database, /etc/group.
namespace System.DirectoryServices.AccountManagement
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    public enum ContextType
    {
        Machine = 0,
        Domain = 1,
        ApplicationDirectory = 2
    }

    public class PrincipalContext : IDisposable
    {
        /// <summary>
        /// The context type is ignored here; the library's context binds to the machine or domain
        /// store it names.
        /// </summary>
        public PrincipalContext(ContextType contextType)
        {
        }

        public void Dispose()
        {
        }
    }

    public class Principal
    {
        public string Name { get; set; }
    }

    public class GroupPrincipal : Principal, IDisposable
    {
        public GroupPrincipal(PrincipalContext context)
        {
        }

        public IList<Principal> Members { get; } = new List<Principal>();

        public void Dispose()
        {
        }
    }

    public class PrincipalSearcher : IDisposable
    {
        public PrincipalSearcher(Principal query)
        {
            mQuery = query;
        }

        /// <summary>
        /// Only the query's Name is matched, and only against /etc/group, whereas the library
        /// searches the context's store on every property set on the query.
        /// </summary>
        public Principal FindOne()
        {
            // name:password:gid:member,member
            var fields = File.ReadLines("/etc/group")
                .Select(line => line.Split(':'))
                .FirstOrDefault(f => f.Length == 4 && f[0] == mQuery.Name);
            if (fields == null)
            {
                return null;
            }

            var group = new GroupPrincipal(null) { Name = fields[0] };
            foreach (var member in fields[3].Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                group.Members.Add(new Principal { Name = member });
            }

            return group;
        }

        public void Dispose()
        {
        }

        private readonly Principal mQuery;
    }
}
