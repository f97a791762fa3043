/*
 * Returns a FileInfo for the same path with its extension replaced via Path.ChangeExtension. It
 * rejects a null file, and a null, empty or whitespace extension, both with ArgumentNullException.
 */
namespace Document.Factory.Core
{
    using System;
    using System.IO;

    public static class FileInfoExtensions
    {
        public static FileInfo ChangeExtension(this FileInfo file, string newExtension)
        {
            if (file == null)
            {
                throw new ArgumentNullException(nameof(file));
            }

            if (string.IsNullOrWhiteSpace(newExtension))
            {
                throw new ArgumentNullException(nameof(newExtension));
            }

            var changed = Path.ChangeExtension(file.FullName, newExtension);
            return new FileInfo(changed);
        }
    }
}
