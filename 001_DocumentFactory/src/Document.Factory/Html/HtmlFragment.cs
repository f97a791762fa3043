/*
 * Wraps a parsed HTML document together with the header properties taken from the part's leading
 * lines. The document can be added to with a title and inline CSS before it is saved. SpecifiesCss
 * decides whether a given stylesheet id applies to this page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HtmlAgilityPack;

namespace Document.Factory.Html
{
  using Core;

  public class HtmlFragment : BaseFragment
  {
    public HtmlFragment(IList<string> content)
      : this(HeaderPart(content), BodyPart(content).AsHtml())
    {
    }

    [CLSCompliant(false)]
    public HtmlFragment(IEnumerable<string> header, HtmlDocument content) : base(header)
    {
      mContent = content;
    }

    public string Css 
    { 
      get 
      { 
        return PropertyValue("css"); 
      }
    }

    /// <summary>
    /// A missing or blank css property means every stylesheet applies. Otherwise ids are split on
    /// ',' or ';', trimmed, blanks are dropped, and ids are matched case-insensitively. For "print;
    /// Screen,", cssId "screen" returns true.
    /// </summary>
    public bool SpecifiesCss(string cssId)
    {
      if (string.IsNullOrWhiteSpace(Css))
        return true;

      var cssIds = Css.Split(new [] {',', ';'});
      var trimmedCssIds = cssIds.Where(s => !string.IsNullOrWhiteSpace(s)).Select(s => s.Trim()).ToList();
      if (trimmedCssIds.Count == 0)
        return true;

      return trimmedCssIds.Any(s => string.Equals(s, cssId, StringComparison.OrdinalIgnoreCase));
    }

    [CLSCompliant(false)]
    public HtmlDocument Content
    {
      get
      {
        return mContent;
      }
    }

    /// <summary>
    /// Appends a new title element and does not replace an existing one. Needs an /html/head
    /// element; without one, head is null and the Add call throws.
    /// </summary>
    public void AddTitle(string text)
    {
      var inner = Content.CreateTextNode(text);
      var outer = Content.CreateElement("title");
      outer.AppendChild(inner);

      var head = Content.DocumentNode.SelectSingleNode("/html/head");
      head.ChildNodes.Add(outer);
    }

    /// <summary>
    /// The CSS lines become one text node inside a new style element appended to head, which has
    /// the same /html/head precondition as AddTitle.
    /// </summary>
    public void AddCss(IEnumerable<string> css)
    {
      var head = Content.DocumentNode.SelectSingleNode("/html/head");

      var outer = Content.CreateElement("style");
      outer.Attributes.Add("type", "text/css");

      var b = new System.Text.StringBuilder();
      b.AppendLines(css);
      var inner = Content.CreateTextNode(b.ToString());

      outer.ChildNodes.Add(inner);
      head.ChildNodes.Add(outer);
    }

    private readonly HtmlDocument mContent;
  }
}
