// Stand-in for Niche.Shared's ConsoleLogger, which no package registry serves;
// written from the calls that vsgraph and Document.Factory make.
namespace Niche.Shared
{
    using System;
    using Niche.CommandLine;

    public class ConsoleLogger : ILogger
    {
        public void Action(string template, params object[] values) => Write(ConsoleColor.White, template, values);

        public void Information(string template, params object[] values) => Write(ConsoleColor.Gray, template, values);

        public void Detail(string template, params object[] values) => Write(ConsoleColor.DarkGray, template, values);

        public void Debug(string template, params object[] values) => Write(ConsoleColor.DarkGray, template, values);

        private static void Write(ConsoleColor color, string template, object[] values)
        {
            Console.ForegroundColor = color;
            Console.WriteLine(template, values);
            Console.ResetColor();
        }
    }
}
