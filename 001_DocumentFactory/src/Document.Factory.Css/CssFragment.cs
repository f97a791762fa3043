/*
 * Holds a CSS part of a master document as text lines; the loader copies its source lines before
 * handing them to the fragment.
 */
using System.Collections.Generic;
using System.Linq;

namespace Document.Factory.Css
{
  using Document.Factory.Core;

  public class CssFragment : BaseTextFragment
  {
    public CssFragment(IList<string> content) : base(content)
    {
    }

    public CssFragment(params string[] content)
      : this(content.ToList())
    {
    }
  }

  public class CssFragmentLoader
  {
    public CssFragmentLoader(IEnumerable<string> source)
    {
      // ToList copies the source, so later changes to it do not reach the fragment.
      mSource = source.ToList();
    }

    public CssFragment Fragment()
    {
      return new CssFragment(mSource);
    }

    private readonly List<string> mSource;
  }
}
