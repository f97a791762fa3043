/*
 * Holds the parts read from a master document, plus the file they came from when one exists. File
 * is null when the parts come from in-memory lines.
 */
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace Document.Factory.Files
{
  using Core;

  public class MasterDocument
  {
    public FileInfo File { get; private set; }

    public IEnumerable<MasterDocumentPart> Parts { get; private set; }

    public MasterDocument(FileInfo file, IEnumerable<MasterDocumentPart> parts)
    {
      this.File = file;
      // Parts are copied, so the caller's sequence is enumerated once here.
      this.Parts = parts.ToList();
    }

    public MasterDocument(IEnumerable<MasterDocumentPart> parts)
    {
      this.File = null;
      this.Parts = parts.ToList();
    }

    public MasterDocument()
    {
      this.Parts = new List<MasterDocumentPart>();
    }
  }
}
