/*
 * A fragment whose body is kept as plain text lines. The body is copied into a list at
 * construction, and the fragment's type reads as Text through the Description attribute.
 */
namespace Document.Factory.Core
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;

    [Description("Text")]
    public class BaseTextFragment : BaseFragment
    {
        public IEnumerable<string> Content => mContent;

        public BaseTextFragment(IList<string> content)
            : base(HeaderPart(content))
        {
            mContent = BodyPart(content)
                .ToList();
        }

        private readonly List<string> mContent;
    }
}
