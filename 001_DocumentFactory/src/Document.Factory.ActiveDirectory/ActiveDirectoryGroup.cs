/*
 * Holds one group lookup: the key it is published under, the group name to search for and the
 * directory context type. The one-string constructor uses the key as the group name. Both named
 * constructors default the context to Domain, while the parameterless one leaves every property at
 * its default.
 */
namespace Document.Factory.ActiveDirectory
{
    using System.DirectoryServices.AccountManagement;

    public class ActiveDirectoryGroup
    {
        public string Name { get; private set; }
        public string Group { get; private set; }
        public ContextType Context { get; private set; }

        public ActiveDirectoryGroup()
        {
        }

        public ActiveDirectoryGroup(string name)
        {
            Name = name;
            Group = name;
            Context = ContextType.Domain;
        }

        public ActiveDirectoryGroup(string name, string group)
        {
            Name = name;
            Group = group;
            Context = ContextType.Domain;
        }

        public void UpdateGroup(string group)
        {
            Group = group;
        }

        public void UpdateContext(ContextType context)
        {
            Context = context;
        }
    }
}
