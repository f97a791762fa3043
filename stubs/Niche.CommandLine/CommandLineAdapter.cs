// Stand-in for Niche.CommandLine's CommandLineAdapter, which no package registry serves;
// written from the calls that Document.Factory and vsgraph make.
namespace Niche.CommandLine
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Reflection;

    public class CommandLineAdapter
    {
        public CommandLineAdapter(object options)
        {
            mOptions = options ?? throw new ArgumentNullException(nameof(options));
            mProperties = options.GetType().GetProperties().Where(p => p.CanWrite || IsList(p)).ToList();
        }

        public IList<string> Errors => mErrors;

        public bool HasErrors => mErrors.Count > 0;

        public void Process(Action<string> handler, string[] args)
        {
            var queue = new Queue<string>(args);
            while (queue.Count > 0)
            {
                var argument = queue.Dequeue();
                try
                {
                    if (argument.Length > 1 && argument.StartsWith("-", StringComparison.Ordinal))
                    {
                        ProcessOption(argument, queue);
                    }
                    else
                    {
                        handler(argument);
                    }
                }
                catch (Exception ex)
                {
                    mErrors.Add(ex.Message);
                }
            }
        }

        public void DisplayHelp()
        {
            foreach (var property in mProperties)
            {
                var description = property.GetCustomAttribute<DescriptionAttribute>()?.Description;
                Console.WriteLine("    -{0}, --{1,-12} {2}", ShortName(property), LongName(property), description);
            }
        }

        private void ProcessOption(string option, Queue<string> arguments)
        {
            var property = mProperties.FirstOrDefault(
                p => option == "--" + LongName(p) || option == "-" + ShortName(p));
            if (property == null)
            {
                throw new InvalidOperationException($"Unknown option {option}.");
            }

            if (property.PropertyType == typeof(bool))
            {
                property.SetValue(mOptions, true);
                return;
            }

            if (arguments.Count == 0)
            {
                throw new InvalidOperationException($"Option {option} needs a value.");
            }

            var value = arguments.Dequeue();
            if (IsList(property))
            {
                ((IList<string>)property.GetValue(mOptions)).Add(value);
            }
            else
            {
                property.SetValue(mOptions, value);
            }
        }

        private static bool IsList(PropertyInfo property) => typeof(IList<string>).IsAssignableFrom(property.PropertyType);

        private static string LongName(PropertyInfo property) => property.Name.ToLowerInvariant();

        private static string ShortName(PropertyInfo property) => LongName(property).Substring(0, 1);

        private readonly object mOptions;
        private readonly List<PropertyInfo> mProperties;
        private readonly List<string> mErrors = new List<string>();
    }
}
