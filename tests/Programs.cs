using System.Diagnostics;
using System.IO;

namespace Tests
{
    /// <summary>
    /// Starts a program of this repository as a user does, and returns what it prints.
    /// </summary>
    public static class Programs
    {
        public static string Run(string program, params string[] args)
        {
            var info = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true };
            // ArgumentList passes each item whole, so spaces need no quoting.
            info.ArgumentList.Add(Path.Combine(System.AppContext.BaseDirectory, program + ".dll"));
            foreach (var arg in args)
                info.ArgumentList.Add(arg);

            using (var process = Process.Start(info))
            {
                // Read all output before waiting, or a full pipe would block the child and the
                // wait would never end.
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }
    }
}
