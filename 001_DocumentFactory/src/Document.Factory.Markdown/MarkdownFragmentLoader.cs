using System.Collections.Generic;
using System.Linq;

namespace Document.Factory.Markdown {
    /// <summary>
    ///  A class to load Fragments from a content source.
    /// </summary>
    public class MarkdownFragmentLoader {
        /// <summary>
        /// Snapshot taken once, so the source is enumerated only here.
        /// </summary>
        private readonly List<string> mSource;

        /// <summary>
        ///  Initializes a new instance with the given content source.
        /// </summary>
        /// <param name="source">The source.</param>
        public MarkdownFragmentLoader(IEnumerable<string> source) {
            mSource = source.ToList();
        }

        /// <summary>
        ///  Creates a new Fragment object.
        /// </summary>
        /// <returns>A new Fragment object.</returns>
        public MarkdownFragment Fragment() {
            // Every fragment created by this loader receives the same list instance.
            return new MarkdownFragment(content: mSource);
        }
    }
}
