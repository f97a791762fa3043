using System.Linq;
using System;
using Document.Factory.Html;
using System.Diagnostics.CodeAnalysis;
using Document.Factory.Core;

namespace Document.Factory.Markdown
{
    /// <summary>
    ///  A renderer which turns Markdown fragments into Html fragments.
    /// </summary>
    public class MarkdownRenderer
    {
	private readonly MarkdownFragment mSource;
	
	/// <summary>
	///  Initializes a new instance from a Markdown fragment object.
	/// </summary>
	/// <param name="source">The source fragment.</param>
	public MarkdownRenderer(MarkdownFragment source)
	{
	    if (source == null) {
		throw new ArgumentNullException("source");
	    }
	    mSource = source;
	}

	/// <summary>
	///  Renders a new HtmlFragment.
	/// </summary>
	/// <returns>A new HtmlFragment.</returns>
	public HtmlFragment Render()
	{
	    // Lines are joined into one text for the Markdown engine, then split back into lines by
	    // AsLines.
	    var text = string.Join(Environment.NewLine, mSource.Content);
	    var engine = new global::MarkdownSharp.Markdown();
	    var htmlFragment = new HtmlFragment(content: engine.Transform(text).AsLines());
	    // Keeps a link back to the Markdown source, which the HTML fragment no longer holds.
	    htmlFragment.AddParent(mSource);
	    // A blank or absent title adds no title.
	    if (!string.IsNullOrWhiteSpace(mSource.Title)) {
		htmlFragment.AddTitle(mSource.Title);
	    }

	    return htmlFragment;
	}

	

    }
}
