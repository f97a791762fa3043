/*
 * Gathers HTML lines over any number of AddContent calls and then builds one HtmlFragment from all
 * of them, in the order they were added.
 */
using System.Collections.Generic;
using HtmlAgilityPack;

namespace Document.Factory.Html
{
  using Document.Factory.Core;

  public class HtmlFragmentLoader
  {
    public HtmlFragmentLoader()
    {
    }

    public void AddContent(IEnumerable<string> content)
    {
      Require.MustNotBeNull(content, "content");
      mContent.AddRange(content);
    }

    public HtmlFragment ToHtmlFragment()
    {
      return new HtmlFragment(mContent);
    }

    private List<string> mContent = new List<string>();
  }
}
