/*
 * Provides null-checked DirectoryInfo helpers. Combine builds a FileInfo for a name inside the
 * directory, EnsureExists creates a missing directory, and MustExist throws
 * DirectoryNotFoundException naming the full path when the directory is absent; the last two
 * return the same instance so calls can be chained.
 */
namespace Document.Factory.Core
{
    using System.Globalization;
    using System.IO;

    public static class DirectoryInfoExtensions
    {
        public static FileInfo Combine(this DirectoryInfo directory, string fileName)
        {
            Require.MustNotBeNull(directory, nameof(directory));
            Require.MustNotBeNull(fileName, nameof(fileName));

            // Path.Combine returns fileName alone when it is a rooted path, so the result can lie
            // outside the directory.
            var combined = Path.Combine(directory.FullName, fileName);
            return new FileInfo(combined);
        }

        public static DirectoryInfo EnsureExists(this DirectoryInfo directory)
        {
            Require.MustNotBeNull(directory, nameof(directory));

            if (!directory.Exists)
            {
                directory.Create();
            }

            return directory;
        }

        public static DirectoryInfo MustExist(this DirectoryInfo directory)
        {
            Require.MustNotBeNull(directory, nameof(directory));

            if (!directory.Exists)
            {
                var message = string.Format(CultureInfo.CurrentUICulture, "Required directory {0} does not exist.",
                    directory.FullName);
                throw new DirectoryNotFoundException(message);
            }

            return directory;
        }
    }
}
