/*
 * Prints a colored banner with the entry assembly's version, then has the command-line adapter
 * fill the graph tool's options from the arguments, passing it LoadSolution to call as it
 * processes them. It then either shows usage, any errors and help, or generates the graph image.
 */
using System;
using System.Reflection;
using System.Diagnostics;
using Niche.VSGraph;
using Niche.Shared;
using Niche.CommandLine;

namespace vsgraph
{
	public class Program
	{
		static void Main(string[] args)
		{
			var logger = new ConsoleLogger();
			Console.WriteLine();
			Version version = Assembly.GetEntryAssembly().GetName().Version;
			WriteLine(ConsoleColor.White, "Contoso Software ", ConsoleColor.Yellow, "VSGraph", ConsoleColor.Gray, " v", version.ToString(3));
			WriteLine(ConsoleColor.Blue, "Generate graphs of your Visual Studio project dependencies.");
			WriteLine();

			var visualStudioGraph = new VisualStudioGraph(logger);

			var parser = new CommandLineAdapter(visualStudioGraph.Options);
			parser.Process(visualStudioGraph.LoadSolution, args);
			// Usage is shown when there are no arguments, parsing failed or help was asked for,
			// and no image is generated.
			if (args.Length == 0 || parser.HasErrors || visualStudioGraph.Options.Help)
			{
				WriteLine();
				Program.WriteLine(ConsoleColor.White, "    vsgraph ", ConsoleColor.Gray, "<solution> [<solution>] [-o] [--option]");
				WriteLine();
				// validation errors
				if (parser.HasErrors)
				{
					foreach (string error in parser.Errors)
						Program.WriteLine(ConsoleColor.Red, error);
					WriteLine();
				}
				// help with options summary
				parser.DisplayHelp();
				Console.ResetColor();

				return;
			}

			// everything goes well so run it
			visualStudioGraph.GenerateGraphImage();

			// restore the colors
			Console.ResetColor();
		}


		public static void WriteLine(params object[] info)
		{
			foreach (var i in info)
			{
				// A color entry sets the color for the items after it instead of being printed, so
				// (White, "a ", Yellow, "b") prints "a " in white and "b" in yellow.
				if (i is ConsoleColor)
					Console.ForegroundColor = (ConsoleColor)i;
				else
					Console.Write(i.ToString());
			}
			Console.WriteLine();
			// Resetting stops the last color from carrying into later output.
			Console.ResetColor();
		}
	}
}
