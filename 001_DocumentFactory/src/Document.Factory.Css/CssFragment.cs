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
      mSource = source.ToList();
    }

    public CssFragment Fragment()
    {
      var result = new CssFragment(mSource);
      return result;
    }

    private readonly List<string> mSource;
  }
}
