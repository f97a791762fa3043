using System.Collections.Generic;
using System.Linq;
using Document.Factory.Core;

namespace Document.Factory.Markdown {
    /// <summary>
    ///  A Markdown Fragment which will be used by the different renderes to generate documents.
    /// </summary>
    public class MarkdownFragment : BaseTextFragment, ITextFragment {
        /// <summary>
        ///  Initializes a new instance based on a list of strings.
        /// </summary>
        /// <param name="content">The list of input strings.</param>
        public MarkdownFragment(IList<string> content)
            : base(content) {
        }

        /// <summary>
        ///  Initializes a new instance based on the provides strings.
        /// </summary>
        /// <param name="content">The input strings.</param>
        public MarkdownFragment(params string[] content)
            : this(content: content.ToList()) {
        }

        /// <summary>
        /// Reads the "title" property. When the fragment has no such property this is string.Empty,
        /// not null.
        /// </summary>
        public string Title {
            get {
                return PropertyValue("title");
            }
        }
    }
}
