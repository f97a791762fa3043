/*
 * Reads Visual Studio solution files, records each project's display name and the project files it
 * references, and writes these as a Graphviz dot file that the external dot program renders to
 * PNG. LoadSolution may be called for several solutions, and all of them merge into two
 * dictionaries keyed by full project path. GenerateGraphImage must follow at least one
 * LoadSolution, since without -o it takes the image path from the first solution loaded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Niche.CommandLine;

namespace Niche.VSGraph
{
	/// <summary>
	/// Collects the projects of Visual Studio solutions and draws their dependencies with Graphviz.
	/// </summary>
	public class VisualStudioGraph
	{
		public VisualStudioGraph(ILogger logger)
		{
			mLogger = logger;
		}

		public VisualStudioGraphOptions Options { get; } = new VisualStudioGraphOptions();

		public void LoadSolution(string solution)
		{
			var file = new FileInfo(solution);
			if (!file.Exists)
				throw new FileNotFoundException("Solution " + solution + " not found.", solution);

			if (mFirstSolution == null)
				mFirstSolution = file;

			// Group 1 is the project's display name and group 2 its path relative to the solution;
			// entries whose extension does not end in "proj" are skipped.
			foreach (Match match in ProjectLine.Matches(File.ReadAllText(file.FullName)))
			{
				var path = FullPath(file.DirectoryName, match.Groups[2].Value);
				if (!Path.GetExtension(path).EndsWith("proj", StringComparison.OrdinalIgnoreCase))
					continue; // a solution folder

				// Keying by full path means a project listed in two solutions is overwritten, not
				// duplicated.
				mProjects[path] = match.Groups[1].Value;
				// Every ProjectReference element at any depth counts, whatever its XML namespace,
				// and its Include path is resolved against the project's own folder.
				mReferences[path] = XDocument.Load(path).Descendants()
					.Where(e => e.Name.LocalName == "ProjectReference")
					.Select(e => FullPath(Path.GetDirectoryName(path), (string)e.Attribute("Include")))
					.ToList();
			}
		}

		public void GenerateGraphImage()
		{
			// For example, C:\src\App.sln gives C:\src\App.png, with App.dot written beside it.
			var image = Options.Output ?? Path.ChangeExtension(mFirstSolution.FullName, ".png");
			var dotFile = Path.ChangeExtension(image, ".dot");

			var dot = new StringBuilder("digraph dependencies {").AppendLine();
			foreach (var project in mProjects.Values)
				dot.AppendLine($"  \"{project}\";");
			foreach (var reference in mReferences)
				foreach (var target in reference.Value)
					dot.AppendLine($"  \"{mProjects[reference.Key]}\" -> \"{Name(target)}\";");
			dot.AppendLine("}");
			File.WriteAllText(dotFile, dot.ToString());

			var info = new ProcessStartInfo("dot") { RedirectStandardError = true };
			foreach (var argument in new[] { "-Tpng", "-o", image, dotFile })
				info.ArgumentList.Add(argument);
			using (var process = Process.Start(info))
			{
				// Standard error is read to the end before waiting, so dot cannot block on a full
				// pipe while this process waits for it to exit.
				var errors = process.StandardError.ReadToEnd();
				process.WaitForExit();
				if (process.ExitCode != 0)
					throw new InvalidOperationException("dot failed: " + errors);
			}

			mLogger.Information("Graph image written to {0}", image);
		}

		private string Name(string project)
		{
			string name;
			return mProjects.TryGetValue(project, out name) ? name : Path.GetFileNameWithoutExtension(project);
		}

		// Paths in solutions and projects use backslashes.
		private static string FullPath(string folder, string path)
		{
			// Replacing backslashes lets these paths resolve where the separator is '/'.
			return Path.GetFullPath(Path.Combine(folder, path.Replace('\\', Path.DirectorySeparatorChar)));
		}

		private static readonly Regex ProjectLine = new Regex(@"^Project\(""\{[^}]*\}""\)\s*=\s*""([^""]*)""\s*,\s*""([^""]*)""", RegexOptions.Multiline);

		private readonly ILogger mLogger;
		private readonly Dictionary<string, string> mProjects = new Dictionary<string, string>();
		private readonly Dictionary<string, List<string>> mReferences = new Dictionary<string, List<string>>();
		private FileInfo mFirstSolution;
	}

	public class VisualStudioGraphOptions
	{
		[Description("Show this help.")]
		public bool Help { get; set; }

		[Description("The image file; by default the first solution's path with .png.")]
		public string Output { get; set; }
	}
}
