using System.Collections.Generic;
using System.IO;
using System.Linq;
using System;
using Document.Factory.Core;
using Niche.CommandLine;
using YamlDotNet.RepresentationModel;

namespace Document.Factory.Yaml
{
    /// <summary>
    ///  Defines a special fragment which contains configuration data in
    ///  YAML format.
    /// </summary>
    public sealed class YamlDataFragment : BaseDataFragment
    {
	/// <summary>
	///  Gets the YAML content.
	/// </summary>
	public YamlDocument Content { get { return mContent; } }

	private YamlDocument mContent;

	/// <summary>
	///  Initializes a new instance.
	/// </summary>
	/// <param name="content">The data.</param>
	public YamlDataFragment(IList<string> content) : base(content)
	{
	}

	/// <summary>
	///  Initializes the YamlDocument.
	/// </summary>
	/// <param name="content">The content.</param>
	protected sealed override void InitializeContent(IEnumerable<string> content)
	{
	    var yamlContent = string.Join(Environment.NewLine, content);
	    using (var reader = new StringReader(yamlContent)) {		
		var stream = new YamlStream();
		stream.Load(input: reader);
		// Empty input gives a null Content. More than one YAML document throws.
		mContent = stream.Documents.SingleOrDefault();
	    }
	}

	/// <summary>
	///  Provides a view on the YAML content as property group.
	/// </summary>
	/// <returns>The property group.</returns>
	public sealed override IPropertyProvider ContentData()
	{
	    if (Content == null) {
		return null;
	    }
	    // The root must be a mapping, otherwise this cast throws InvalidCastException.
	    var root = (YamlMappingNode)Content.RootNode;
	    return new YamlPropertyProvider(root);
	}

	/// <summary>
	/// Does nothing. The LoadData process rule still marks this fragment as handled.
	/// </summary>
	public override void Load(ILogger logger)
	{

	}
    }
}
