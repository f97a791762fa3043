using System.Collections.Generic;

namespace Document.Factory
{
    /// <summary>
    ///  Defines a fragment which contains textual content in the form of lines.
    /// </summary>
    public interface ITextFragment : IFragment
    {
	/// <summary>
	///  Gets the textual content.
	/// </summary>
	IEnumerable<string> Content { get; }
    }
}
