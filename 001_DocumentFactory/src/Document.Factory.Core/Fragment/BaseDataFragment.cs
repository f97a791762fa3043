/*
 * Base for fragments that carry data. Header lines go to BaseFragment as metadata, and body lines
 * go to InitializeContent, which is called from this constructor before any derived constructor
 * body runs.
 */
namespace Document.Factory.Core
{
    using System.Collections.Generic;
    using Niche.CommandLine;

    public abstract class BaseDataFragment : BaseFragment, IFragment
    {
        protected BaseDataFragment(IList<string> content)
            : base(HeaderPart(content))
        {
            InitializeContent(BodyPart(content));
        }

        public abstract IPropertyProvider ContentData();

        public abstract void Load(ILogger logger);

        protected abstract void InitializeContent(IEnumerable<string> content);
    }
}
