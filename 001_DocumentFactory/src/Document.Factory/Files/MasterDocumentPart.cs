/*
 * One typed section of a master document: its part type and its copied body lines.
 */
using System.Collections.Generic;
using System.Linq;

namespace Document.Factory.Files
{
  public class MasterDocumentPart
  {
    public PartType PartType { get; private set; }

    public IList<string> Content { get; private set; }

    public MasterDocumentPart(PartType partType, IEnumerable<string> content)
    {
      this.PartType = partType;
      this.Content = content.ToList();
    }
  }
}
