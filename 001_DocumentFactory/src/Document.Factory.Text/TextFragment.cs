/*
 * Plain-text fragment whose lines are kept by the base class.
 */
using Document.Factory.Core;
using System.Collections.Generic;
using System.Linq;

namespace Document.Factory.Text {
    public class TextFragment : BaseTextFragment {
        public TextFragment(IList<string> content)
            : base(content) {
        }

        /// <summary>
        /// Copies the params array into a list for the other constructor.
        /// </summary>
        public TextFragment(params string[] content)
            : this(content.ToList()) {
        }
    }
}
