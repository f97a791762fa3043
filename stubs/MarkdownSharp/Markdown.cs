// Stand-in for MarkdownSharp, which no package registry serves: hands the work on to Markdig.
namespace MarkdownSharp
{
    public class Markdown
    {
        public string Transform(string text)
        {
            return Markdig.Markdown.ToHtml(text);
        }
    }
}
