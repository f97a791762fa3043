/*
 * Splits master-document lines into typed parts. Each part opens with a separator line such as "::
 * css ::" and runs until the next separator or the end of input. The text between the colons names
 * the part type. Empty input gives no parts, and input whose first line is not a separator throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace Document.Factory.Files
{
  using Core;

  public static class MasterDocumentReader
  {
    public static MasterDocument Read(FileInfo file)
    {
      if (file == null)
        throw new ArgumentNullException("file");

      var lines = File.ReadAllLines(file.FullName);
      var parts = CreateParts(lines);
      return new MasterDocument(file, parts);
    }

    public static MasterDocument Read(IEnumerable<string> content)
    {
      if (content == null)
        throw new ArgumentNullException("content");
   
      var parts = CreateParts(content);
      return new MasterDocument(parts);
    }

    private static IEnumerable<MasterDocumentPart> CreateParts(IEnumerable<string> content)
    {
      var result = new List<MasterDocumentPart>();
      var queue = new Queue<string>(content);
      // Each CreatePart call consumes one header and its body, so the loop ends when all lines are
      // used.
      while (queue.Any())
      {
        var part = CreatePart(queue);
        result.Add(part);
      }
 
      return result;
    }

    private static MasterDocumentPart CreatePart(Queue<string> lines)
    {
      var header = lines.Dequeue();
      if (!IsSeparator(header))
        throw new InvalidOperationException("Expect type header at the start of the part.");

      var partType = new PartType(ContentType(header));

      var result = new List<string>();
      // A part may have zero body lines when two separators are adjacent.
      while (lines.Any())
      {
        if (IsSeparator(lines.Peek()))
          break;

        result.Add(lines.Dequeue());
      }

      return new MasterDocumentPart(partType, result);
    }

    private static bool IsSeparator(string line)
    {
      // Needs at least five characters, so "::::" is not a separator but "::x::" is.
      if (line.Length < 5)
        return false;

      return line.StartsWith("::", StringComparison.Ordinal) && line.EndsWith("::", StringComparison.Ordinal);
    }

    private static string ContentType(string line)
    {
      if (!IsSeparator(line))
        throw new ArgumentException("Can only extract content from separator.", "line");

      // For ":: css ::" (length 9), Substring(2, 5) gives " css ", and Trim turns it into "css";
      // Before(" ") then drops any words after the type.
      var content = line.Substring(2, line.Length - 4).Trim();
      return content.Before(" ");
    }
  }
}
