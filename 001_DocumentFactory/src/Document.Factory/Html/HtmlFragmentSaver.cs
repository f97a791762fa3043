/*
 * Writes an HtmlFragment's document to a stream, or to a file that is created or overwritten.
 */
using System;

namespace Document.Factory.Html
{
  using Core;

  public class HtmlFragmentSaver
  {
    public HtmlFragmentSaver(HtmlFragment fragment)
    {
      mHtmlFragment = fragment;
    }

    /// <summary>
    /// Leaves the stream open, so the caller owns it.
    /// </summary>
    public void Save(System.IO.Stream stream)
    {
      mHtmlFragment.Content.Save(stream);
    }

    public void Save(System.IO.FileInfo file)
    {
      if (file == null)
        throw new ArgumentNullException("file");

      // The using block disposes the file stream even if Save throws.
      using (var stream = file.Create())
      {
        Save(stream);
      }
    }

    private readonly HtmlFragment mHtmlFragment;
  }
}
