/*
 * Runs the built Document.Factory and vsgraph programs as child processes through Programs.Run and
 * checks the files they write and the text they print. Each test works in a new temp folder. The
 * Document.Factory tests cover the output option, definitions that override yaml values, and error
 * reporting; the vsgraph tests cover dot and png output for a solution and the reporting of bad
 * input.
 */
using System.IO;
using Xunit;

namespace Tests
{
    public class ProgramTests
    {
        [Fact]
        public void DocumentFactoryWritesIntoOutputAndDefinesWin()
        {
            var folder = Directory.CreateTempSubdirectory();
            var master = Path.Combine(folder.FullName, "doc.master");
            File.WriteAllText(master, ":: yaml ::\nname: yaml\nother: kept\n:: liquid ::\n<p>{{ name }} {{ other }}</p>\n");
            var output = Path.Combine(folder.FullName, "out");

            // "-o" sends output into the out folder, and "--define name=defined" overrides the
            // yaml value of name while other keeps its yaml value.
            Programs.Run("Document.Factory", master, "-o", output, "--define", "name=defined");

            Assert.Contains("<p>defined kept</p>", File.ReadAllText(Path.Combine(output, "doc.html")));
        }

        [Fact]
        public void DocumentFactoryPrintsErrorsAndWritesNothing()
        {
            var folder = Directory.CreateTempSubdirectory();
            var master = Path.Combine(folder.FullName, "doc.master");
            File.WriteAllText(master, ":: html ::\n<p>x</p>\n:: bogus ::\n");

            // The bogus part is reported with the help text, which includes --define, and the
            // valid html part before it is not written either.
            var printed = Programs.Run("Document.Factory", master);

            Assert.Contains("Part-Type 'bogus' not supported.", printed);
            Assert.Contains("--define", printed);
            Assert.False(File.Exists(Path.Combine(folder.FullName, "doc.html")));
        }

        [Fact]
        public void VsGraphDrawsTheProjectDependencies()
        {
            var folder = Directory.CreateTempSubdirectory();
            Directory.CreateDirectory(Path.Combine(folder.FullName, "App"));
            Directory.CreateDirectory(Path.Combine(folder.FullName, "Lib", "Core"));
            // The entry named Folder is expected not to appear in the graph; the other three
            // entries point at project files through backslash paths relative to the solution.
            File.WriteAllText(Path.Combine(folder.FullName, "All.sln"),
                "Project(\"{2150E333-8FDC-42A3-9474-1A3956D46DE8}\") = \"Folder\", \"Folder\", \"{1}\"\nEndProject\n" +
                "Project(\"{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}\") = \"App\", \"App\\App.csproj\", \"{2}\"\nEndProject\n" +
                "Project(\"{9A19103F-16F7-4668-BE54-9A1E7A4F7556}\") = \"Lib\", \"Lib\\Lib.csproj\", \"{3}\"\nEndProject\n" +
                "Project(\"{9A19103F-16F7-4668-BE54-9A1E7A4F7556}\") = \"Core\", \"Lib\\Core\\Core.csproj\", \"{4}\"\nEndProject\n");
            // App is an old-style project with the msbuild namespace and Lib is SDK-style, so
            // references are read from both formats, each relative to its own project.
            File.WriteAllText(Path.Combine(folder.FullName, "App", "App.csproj"),
                "<Project ToolsVersion=\"4.0\" xmlns=\"http://schemas.microsoft.com/developer/msbuild/2003\"><ItemGroup>" +
                "<ProjectReference Include=\"..\\Lib\\Lib.csproj\" /><ProjectReference Include=\"..\\Lib\\Core\\Core.csproj\" />" +
                "</ItemGroup></Project>");
            File.WriteAllText(Path.Combine(folder.FullName, "Lib", "Lib.csproj"),
                "<Project Sdk=\"Microsoft.NET.Sdk\"><ItemGroup><ProjectReference Include=\"Core\\Core.csproj\" /></ItemGroup></Project>");
            File.WriteAllText(Path.Combine(folder.FullName, "Lib", "Core", "Core.csproj"), "<Project Sdk=\"Microsoft.NET.Sdk\" />");

            Programs.Run("vsgraph", Path.Combine(folder.FullName, "All.sln"));

            // Nodes are expected in solution order, followed by each project's edges in reference
            // order.
            Assert.Equal(
                "digraph dependencies {\n  \"App\";\n  \"Lib\";\n  \"Core\";\n" +
                "  \"App\" -> \"Lib\";\n  \"App\" -> \"Core\";\n  \"Lib\" -> \"Core\";\n}\n",
                File.ReadAllText(Path.Combine(folder.FullName, "All.dot")).ReplaceLineEndings("\n"));
            var png = File.ReadAllBytes(Path.Combine(folder.FullName, "All.png"));
            // The first four bytes are checked against the PNG signature.
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png[..4]);
        }

        [Fact]
        public void VsGraphReportsUnknownOptionsAndMissingSolutions()
        {
            var folder = Directory.CreateTempSubdirectory();
            var image = Path.Combine(folder.FullName, "graph.png");

            // One run is expected to report both the missing solution and the unknown option and
            // to write no image.
            var printed = Programs.Run("vsgraph", Path.Combine(folder.FullName, "missing.sln"), "--colour", "-o", image);

            Assert.Contains("missing.sln not found.", printed);
            Assert.Contains("Unknown option --colour.", printed);
            Assert.False(File.Exists(image));
        }
    }
}
