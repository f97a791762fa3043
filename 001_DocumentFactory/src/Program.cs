/*
 * Reads each master file named on the command line into a MasterRenderer while the arguments are
 * parsed, then turns every -d name=value into an override and renders to the chosen folder. With
 * no arguments, a parse error or -h, only the usage line, the errors in red and the options help
 * are printed, and nothing is rendered.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using Document.Factory.Core;
using Document.Factory.Files;
using Niche.CommandLine;
using Niche.Shared;

namespace Document.Factory
{
	public class Program
	{
		static void Main(string[] args)
		{
			var options = new DocumentFactoryOptions();
			var renderer = new MasterRenderer { Logger = new ConsoleLogger() };

			var parser = new CommandLineAdapter(options);
			// Master files are read and added during parsing, before the help check below, so with
			// errors some may already be loaded but nothing is rendered.
			parser.Process(file => renderer.Add(MasterDocumentReader.Read(new FileInfo(file))), args);
			if (args.Length == 0 || parser.HasErrors || options.Help)
			{
				Console.WriteLine();
				Console.WriteLine("    Document.Factory <master-file> [<master-file>] [-o <folder>] [-d name=value]...");
				Console.WriteLine();
				// validation errors
				Console.ForegroundColor = ConsoleColor.Red;
				foreach (string error in parser.Errors)
					Console.WriteLine(error);
				Console.ResetColor();
				// help with options summary
				parser.DisplayHelp();
				return;
			}

			var defines = new ElementaryPropertyProviderBuilder();
			foreach (var define in options.Define)
			{
				// Splitting into at most two parts keeps later '=' in the value: "a=b=c" gives
				// name "a" and value "b=c", while "a" alone gives an empty value.
				var parts = define.Split('=', 2);
				defines.Add(parts[0], new SimpleProperty(parts.Length > 1 ? parts[1] : string.Empty));
			}

			renderer.UseOverrides(defines.ToPropertyProvider());
			// Without -o the renderer's own OutputFolder is used.
			renderer.RenderAndSave(options.Output == null ? renderer.OutputFolder : new DirectoryInfo(options.Output));
		}
	}

	public class DocumentFactoryOptions
	{
		[Description("Show this help.")]
		public bool Help { get; set; }

		[Description("The folder for the html files; by default the first master file's folder.")]
		public string Output { get; set; }

		[Description("name=value: overrides that value of the data parts; may be given more than once.")]
		public IList<string> Define { get; } = new List<string>();
	}
}
