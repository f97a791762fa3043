/*
 * Tests master-document rendering end to end and checks the supporting pieces directly. Render
 * writes a master file into a new temp folder, reads it back through MasterDocumentReader, renders
 * into that folder and returns the doc.html it wrote, while a RecordingLogger collects log lines
 * in mLog. Other tests build HtmlFragment objects and property providers by hand to check header
 * parsing, CSS selection and provider precedence.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Document.Factory;
using Document.Factory.Core;
using Document.Factory.Files;
using Document.Factory.Html;
using Niche.CommandLine;
using Xunit;

namespace Tests
{
    public class MasterRendererTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test sees only its own log lines.
        /// </summary>
        private readonly List<string> mLog = new List<string>();

        // Reads the master document from a file and renders it as the program does.
        private string Render(string master)
        {
            // Each call gets its own folder, so a test that renders twice keeps the two outputs
            // apart; the output is expected under the master's name, doc.master giving doc.html.
            var folder = Directory.CreateTempSubdirectory();
            var file = new FileInfo(Path.Combine(folder.FullName, "doc.master"));
            File.WriteAllText(file.FullName, master);

            var renderer = new MasterRenderer { Logger = new RecordingLogger(mLog) };
            renderer.Add(MasterDocumentReader.Read(file));
            renderer.RenderAndSave(folder);
            return File.ReadAllText(Path.Combine(folder.FullName, "doc.html"));
        }

        [Fact]
        public void MarkdownPartBecomesHtmlWithTitle()
        {
            // Lines before "---" form the part's YAML header, whose title ends up in the head; the
            // lines after it are the Markdown body.
            var html = Render(":: markdown intro ::\ntitle: Hello\n---\n# Heading\n\nSome *text*.\n");

            Assert.Contains("<head><title>Hello</title></head>", html);
            Assert.Contains("<h1>Heading</h1>", html);
            Assert.Contains("<em>text</em>", html);
            // A single part logs exactly one rendering line and then one save line, in that order.
            Assert.Equal(new[] { "Markdown rendering.", "Saving generated html to doc.html." }, mLog);
        }

        [Fact]
        public void LiquidRendersYamlData()
        {
            // Both yaml parts feed the liquid part: name, the nested owner.team and items come
            // from the first part and count from the second, while now is supplied by the
            // renderer. count | plus: 1 turns 3 into 4.
            var html = Render(string.Join("\n",
                ":: yaml ::", "name: World", "owner:", "  team: Docs", "items:", "  - a", "  - b",
                ":: yaml ::", "count: 3",
                ":: liquid ::",
                "<p>{{ name }} {{ owner.team }} {{ count | plus: 1 }} {% for i in items %}[{{ i }}]{% endfor %} {{ now | date: 'yyyy' }}</p>"));

            Assert.Contains($"<p>World Docs 4 [a][b] {DateTime.Now.Year}</p>", html);
        }

        [Fact]
        public void LiquidWithMarkdownOutputGoesOnToHtml()
        {
            // outputType: markdown in the liquid header sends the liquid output on through
            // Markdown, so "# Hello World" ends up as an h1.
            var html = Render(":: yaml ::\nname: World\n:: liquid ::\noutputType: markdown\n---\n# Hello {{ name }}\n");

            Assert.Contains("<h1>Hello World</h1>", html);
        }

        [Fact]
        public void CssIsEmbeddedInEveryHtmlOrWhereTheHeaderNamesIt()
        {
            // Two css parts, each naming its id a or b in a header.
            var css = ":: css ::\nid: a\n---\np { color: red; }\n:: css ::\nid: b\n---\np { color: blue; }\n";

            // An html part without a css header gets every stylesheet.
            var every = Render(css + ":: html ::\n<p>x</p>\n");
            Assert.Contains("red", every);
            Assert.Contains("blue", every);

            // The header "c, B" names an id that does not exist and one in the wrong case; only b
            // is embedded, so matching ignores case and unknown ids are skipped.
            var picked = Render(css + ":: html ::\ncss: c, B\n---\n<p>x</p>\n");
            Assert.DoesNotContain("red", picked);
            Assert.Contains("<style type=\"text/css\">p { color: blue; }", picked);
        }

        [Fact]
        public void HtmlPartIsWrittenAsItIs()
        {
            // A full document is written unchanged apart from the surrounding whitespace that Trim
            // removes.
            var html = Render(":: html ::\n<html><head></head><body><p>As it is</p></body></html>\n");

            Assert.Equal("<html><head></head><body><p>As it is</p></body></html>", html.Trim());
        }

        [Fact]
        public void ActiveDirectoryGroupsAreData()
        {
            // A group of this machine's group database that has members, where there is one.
            var group = File.ReadLines("/etc/group").Select(l => l.Split(':')).OrderBy(f => f[3] == "").First();

            // admins is a bare group name, ops is a mapping with a group and a context, and
            // missing names a group that does not exist; the expected output shows that a missing
            // group renders an empty Name.
            var html = Render(string.Join("\n",
                ":: activedirectory ::", "admins: root", "ops:", "  group: " + group[0], "  context: Machine", "missing: no-such-group",
                ":: liquid ::",
                "<p>{{ admins.Name }}|{{ ops.Name }}|{{ missing.Name }}|{% for m in ops.Members %}{{ m.Name }},{% endfor %}</p>"));

            // Each member from the fourth field gets a trailing comma, as in the template's loop;
            // an empty field gives "".
            var members = string.Concat(group[3].Split(',', StringSplitOptions.RemoveEmptyEntries).Select(m => m + ","));
            Assert.Contains($"<p>root|{group[0]}||{members}</p>", html);
        }

        [Fact]
        public void PartsThatCannotBeReadAreErrors()
        {
            var renderer = new MasterRenderer();

            // An unknown part type is rejected by Add, not by Read, and the message lists the
            // valid types.
            var unsupported = Assert.Throws<InvalidOperationException>(() => renderer.Add(MasterDocumentReader.Read(new[] { ":: bogus ::", "x" })));
            Assert.Equal("Part-Type 'bogus' not supported. Valid part-types are activedirectory, css, html, liquid, markdown, text and yaml", unsupported.Message);

            // Read throws when the first line of a part is not a ":: type ::" header.
            var headless = Assert.Throws<InvalidOperationException>(() => MasterDocumentReader.Read(new[] { "no header", ":: html ::" }));
            Assert.Equal("Expect type header at the start of the part.", headless.Message);
        }

        [Fact]
        public void HeaderEndsAtTheFirstDashesOrIsAbsent()
        {
            // Only the first "---" ends the header; the second one stays in the body.
            var split = new HtmlFragment(new List<string> { "css: a", "---", "<p>body</p>", "---" });
            Assert.Equal("a", split.Css);
            Assert.Contains("<p>body</p>\n---", split.Content.DocumentNode.OuterHtml.ReplaceLineEndings("\n"));

            // Without a "---" line there is no header: Metadata is null, Css is empty, and "css:
            // a" is read as body text.
            var bodyOnly = new HtmlFragment(new List<string> { "css: a", "<p>body</p>" });
            Assert.Null(bodyOnly.Metadata);
            Assert.Equal(string.Empty, bodyOnly.Css);
        }

        [Fact]
        public void FirstProviderWithTheNameWinsAndNullProvidersAreSkipped()
        {
            var first = new ElementaryPropertyProviderBuilder();
            first.Add("a", new SimpleProperty("first"));
            var second = new ElementaryPropertyProviderBuilder();
            second.Add("a", new SimpleProperty("second"));
            second.Add("b", new SimpleProperty("only"));

            // The null provider is dropped; "a" exists in both providers and the first one wins.
            var aggregate = new AggregatePropertyProvider(new[] { null, first.ToPropertyProvider(), second.ToPropertyProvider() });

            Assert.Equal(new[] { "a", "b" }, aggregate.PropertyNames());
            Assert.Equal("first", ((SimpleProperty)aggregate.Property("a")).Value);
            Assert.Equal("only", ((SimpleProperty)aggregate.Property("b")).Value);
            Assert.Null(aggregate.Property("c"));
        }

        /// <summary>
        /// An empty list, or one holding only separators, accepts any id; otherwise ids are split
        /// on ';' or ',' and compared ignoring case.
        /// </summary>
        [Theory]
        [InlineData("", "any", true)]
        [InlineData("; ,", "any", true)]
        [InlineData("main; print", "PRINT", true)]
        [InlineData("main, print", "other", false)]
        public void HtmlSpecifiesCss(string css, string id, bool expected)
        {
            // The value is quoted so that an empty css stays an empty string instead of a YAML
            // null.
            var fragment = new HtmlFragment(new List<string> { "css: '" + css + "'", "---", "<p/>" });

            Assert.Equal(expected, fragment.SpecifiesCss(id));
        }

        /// <summary>
        /// All four levels format the message and add it to the same list, so tests can check the
        /// order of messages but not their level.
        /// </summary>
        private class RecordingLogger : ILogger
        {
            public RecordingLogger(List<string> lines)
            {
                mLines = lines;
            }

            public void Action(string template, params object[] values) => mLines.Add(string.Format(template, values));

            public void Information(string template, params object[] values) => mLines.Add(string.Format(template, values));

            public void Detail(string template, params object[] values) => mLines.Add(string.Format(template, values));

            public void Debug(string template, params object[] values) => mLines.Add(string.Format(template, values));

            private readonly List<string> mLines;
        }
    }
}
