/*
 * Turns a YAML body that names directory groups into a property provider whose entries are the
 * groups that were found. The base constructor splits the content: header lines go to the metadata
 * parser and body lines go to InitializeContent, which keeps the single parsed document. Load
 * walks the root mapping with YamlObjectFactory, asks the provider for each group and records the
 * result under its name. ContentData reads that dictionary, so it returns an empty provider until
 * Load has run.
 */
namespace Document.Factory.ActiveDirectory
{
    using System;
    using System.Collections.Generic;
    using System.DirectoryServices.AccountManagement;
    using System.IO;
    using System.Linq;
    using Document.Factory.Core;
    using Niche.CommandLine;
    using YamlDotNet.RepresentationModel;

    public class ActiveDirectoryFragment : BaseDataFragment, IFragment
    {
        public ActiveDirectoryFragment(IList<string> content)
            : base(content)
        {
            mActiveDirectoryProvider = new ActiveDirectoryProvider();
        }

        public ActiveDirectoryFragment(IList<string> content, IActiveDirectoryProvider activeDirectoryProvider)
            : base(content)
        {
            mActiveDirectoryProvider = activeDirectoryProvider;
        }

        public override void Load(ILogger logger)
        {
            if ((mContent != null) &&
                (mContent.RootNode is YamlMappingNode))
            {
                LoadGroups((YamlMappingNode)mContent.RootNode, logger);
            }
        }

        /// <summary>
        /// Runs from the base constructor, before either constructor here assigns the provider, so
        /// it must only parse. SingleOrDefault leaves mContent null for an empty body and throws if
        /// the body holds several YAML documents.
        /// </summary>
        protected sealed override void InitializeContent(IEnumerable<string> content)
        {
            var text = string.Join(Environment.NewLine, content);

            using (var reader = new StringReader(text))
            {
                var yaml = new YamlStream();
                yaml.Load(reader);

                mContent = yaml.Documents.SingleOrDefault();
            }
        }

        public override IPropertyProvider ContentData()
        {
            var builder = new ElementaryPropertyProviderBuilder();

            // Lookups that found nothing were stored as null and are skipped here.
            foreach (var kvp in mGroups.Where(g => g.Value != null))
            {
                builder.Add(kvp.Key, new InstancePropertyProvider(kvp.Value));
            }

            return builder.ToPropertyProvider();
        }

        private void LoadGroups(YamlMappingNode node, ILogger logger)
        {
            var factory = new YamlObjectFactory<ActiveDirectoryGroup>(logger);
            var instances = factory.CreateInstances(node);

            foreach (var g in instances)
            {
                logger.Detail("Querying for {0} ({1})", g.Name, g.Group);
                // A repeated name replaces the earlier lookup's result.
                mGroups[g.Name] = mActiveDirectoryProvider.FindGroup(g.Context, g.Group);
            }
        }

        private YamlDocument mContent;
        private readonly Dictionary<string, GroupPrincipal> mGroups = new Dictionary<string, GroupPrincipal>();
        private readonly IActiveDirectoryProvider mActiveDirectoryProvider;
    }
}
