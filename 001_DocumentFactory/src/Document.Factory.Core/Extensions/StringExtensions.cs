/*
 * Helpers that turn text into lines, parse lines as YAML or HTML, join and cut strings, build
 * dashed names and convert option text to typed values. AsLines splits text into lines, and AsYaml
 * and AsHtml join lines back with the platform newline before they parse them. Every method but As
 * rejects a null receiver through Require; As checks only the target type.
 */
namespace Document.Factory.Core
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using HtmlAgilityPack;
    using YamlDotNet.RepresentationModel;

    public static class StringExtensions
    {
        /// <summary>
        /// Splits on '\n' and then strips one trailing '\r' from each piece, so "a\r\nb\n" gives
        /// "a", "b" and "", with a final newline leaving an empty last line.
        /// </summary>
        public static IList<string> AsLines(this string text)
        {
            Require.MustNotBeNull(text, nameof(text));

            return text.Split('\n').Select(l => l.TrimEnd('\r')).ToList();
        }

        /// <summary>
        /// Returns the first YAML document of the lines, or null if there is none.
        /// </summary>
        public static YamlDocument AsYaml(this IEnumerable<string> lines)
        {
            Require.MustNotBeNull(lines, nameof(lines));

            // Parsing goes through a StringReader because YamlStream.Load reads from a TextReader;
            // a syntax error comes back as an exception from Load.
            using (var reader = new StringReader(string.Join(Environment.NewLine, lines)))
            {
                var stream = new YamlStream();
                stream.Load(reader);
                // Empty input holds no documents, so FirstOrDefault gives null; any documents
                // after the first are parsed but dropped.
                return stream.Documents.FirstOrDefault();
            }
        }

        /// <summary>
        /// Returns the lines as an HTML document that has a head; a fragment is
        /// set into the body of a new document.
        /// </summary>
        public static HtmlDocument AsHtml(this IEnumerable<string> lines)
        {
            Require.MustNotBeNull(lines, nameof(lines));

            var text = string.Join(Environment.NewLine, lines);
            // This is a plain substring search, so "<html" anywhere in the text, even inside a
            // paragraph, counts as a full document and no wrapper is added.
            if (text.IndexOf("<html", StringComparison.OrdinalIgnoreCase) < 0)
            {
                text = "<html><head></head><body>" + text + "</body></html>";
            }

            var document = new HtmlDocument();
            document.LoadHtml(text);

            var html = document.DocumentNode.SelectSingleNode("/html");
            // A full document that lacks a head gets an empty one as the first child of html, so
            // callers can find /html/head without checking.
            if (html.SelectSingleNode("head") == null)
            {
                html.PrependChild(document.CreateElement("head"));
            }

            return document;
        }

        /// <summary>
        /// Joins the items as "a, b and c".
        /// </summary>
        public static string JoinWith(this IEnumerable<string> items, string separator, string lastSeparator)
        {
            Require.MustNotBeNull(items, nameof(items));

            var list = items.ToList();
            // Zero items give "" and one item is returned unchanged. With "a", "b", "c", ", " and
            // " and ", the first two join as "a, b" and " and c" is appended.
            if (list.Count < 2)
            {
                return string.Concat(list);
            }

            return string.Join(separator, list.Take(list.Count - 1)) + lastSeparator + list.Last();
        }

        /// <summary>
        /// Returns the text before the first separator, all of it where there is none.
        /// </summary>
        public static string Before(this string text, string separator)
        {
            Require.MustNotBeNull(text, nameof(text));

            // The search is ordinal, and an empty separator is found at index 0, which gives "".
            var index = text.IndexOf(separator, StringComparison.Ordinal);
            return index < 0 ? text : text.Substring(0, index);
        }

        /// <summary>
        /// Turns "OutputType" into "output-type".
        /// </summary>
        public static string ToDashedName(this string name)
        {
            Require.MustNotBeNull(name, nameof(name));

            var result = new StringBuilder();
            foreach (var c in name)
            {
                // A dash goes before every upper-case letter except at the very start, so
                // "OutputType" gives "output-type" and "HTMLFile" gives "h-t-m-l-file".
                if (char.IsUpper(c) && result.Length > 0)
                {
                    result.Append('-');
                }

                result.Append(char.ToLowerInvariant(c));
            }

            return result.ToString();
        }

        /// <summary>
        /// Strings pass through unchanged. Enums parse by name ignoring case, so "markdown" matches
        /// a member named Markdown. Any other type goes through Convert.ChangeType with the
        /// invariant culture, so "1.5" becomes 1.5 for a double whatever the machine's locale.
        /// </summary>
        public static object As(this string value, Type type)
        {
            Require.MustNotBeNull(type, nameof(type));

            if (type == typeof(string))
            {
                return value;
            }

            if (type.IsEnum)
            {
                return Enum.Parse(type, value, true);
            }

            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        public static void AppendLines(this StringBuilder builder, IEnumerable<string> lines)
        {
            Require.MustNotBeNull(builder, nameof(builder));
            Require.MustNotBeNull(lines, nameof(lines));

            foreach (var line in lines)
            {
                // Each line, the last one included, is followed by the builder's newline.
                builder.AppendLine(line);
            }
        }
    }
}
