using DotLiquid;
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using DotLiquid.NamingConventions;
using Document.Factory.Core;
using Document.Factory.Css;
using Document.Factory.Files;
using Document.Factory.Html;
using Document.Factory.Liquid;
using Document.Factory.Markdown;
using Document.Factory.Workspaces;
using Niche.CommandLine;

namespace Document.Factory
{
    /// <summary>
    ///  A renderer which processes and transforms master documents.
    /// </summary>
    public class MasterRenderer : Workspace<IFragment>
    {
	/// <summary>
	///  The logger.
	/// </summary>
	public ILogger Logger { get; set; }

	/// <summary>
	///  Defines the output folder.
	/// </summary>
	public DirectoryInfo OutputFolder
	{
	    get;
	    private set;
	}
	/// <summary>
	///  Defines the original source document.
	/// </summary>
	public FileInfo OriginalFile 
	{
	    get;
	    private set;
	}

	/// <summary>
	///  Gets any property overrides. This overrides elements from the provided data files
	///  by what the user specified through the command line interface.
	/// </summary>
	public IPropertyProvider Overrides
	{
	    get;
	    private set;
	}

	private ElementaryPropertyProviderBuilder mDefines = new ElementaryPropertyProviderBuilder();

	/// <summary>
	///  Initializes a new instance.
	/// </summary>
	public MasterRenderer()
	{
	    // Order matters because earlier rules win each scan. Data loads before templates render.
	    // Markdown becomes HTML before linking. CSS is embedded before any HTML is exported.
	    AddProcessRule<BaseDataFragment>(LoadData);
	    AddTransformationRule<LiquidTemplateFragment, IFragment>(RenderLiquidTemplate);
	    AddTransformationRule<MarkdownFragment, HtmlFragment>(RenderMarkdown);
	    AddLinkRule<CssFragment, HtmlFragment>(LinkCssToHtml);
	    AddProcessRule<HtmlFragment>(ExportHtml);	    
	}

	/// <summary>
	///  Adds a master document to this render as new rendering target.
	/// </summary>
	/// <param name="document">The document to add.</param>
	public void Add(MasterDocument document)
	{
	    document.MustNotBeNull("document");

	    // The first document with a file sets the folder and the name. Later documents do not
	    // replace them.
	    if (document.File != null) {
		if (OutputFolder == null) {
		    OutputFolder = document.File.Directory;
		}
		if (OriginalFile == null) {
		    OriginalFile = document.File;
		}
	    }

	    // Each part becomes one fragment. Nothing is processed until RenderAndSave.
	    var factory = new FragmentFactory();
	    foreach (var part in document.Parts) {
		IFragment fragment = factory.CreateFragment(partType: part.PartType, content: part.Content);
		AddItem(fragment);
	    }
	}

	/// <summary>
	///  Provides overrides for any elementary properties within the source fragments.
	/// </summary>
	/// <param name="overrides">The property overrides.</param>
	public void UseOverrides(IPropertyProvider overrides)
	{
	    Overrides = overrides;
	}

	/// <summary>
	///  Renders and saves all documents added until then.
	/// </summary>
	/// <param name="folder">The output folder.</param>
	public void RenderAndSave(DirectoryInfo folder)
	{
	    // Replaces any folder taken from a document.
	    OutputFolder = folder;
	    ApplyRules();
	}

	private void LoadData(BaseDataFragment fragment)
	{
	    LogAction("Loading data from {0}.", fragment.Description);
	    fragment.Load(Logger);
	}

	private IFragment RenderLiquidTemplate(LiquidTemplateFragment template)
	{
	    LogAction("Liquid template rendering.");

	    var providers = new List<IPropertyProvider>();
	    // Overrides is added even if UseOverrides was never called.
	    providers.Add(Overrides);
	    providers.Add(mDefines.ToPropertyProvider());
	    // Only data fragments already in the workspace contribute. Fragments with no content data,
	    // such as empty YAML, are left out.
	    providers.AddRange(Content.OfType<BaseDataFragment>().Select(f => f.ContentData()).Where(d => d != null));
	    
	    var aggregate = new AggregatePropertyProvider(providers);

	    var renderer = new LiquidRenderer(template);
	    renderer.Add(properties: aggregate);
	    return renderer.Render();
	}

	private HtmlFragment RenderMarkdown(MarkdownFragment markdown)
	{
	    LogAction("Markdown rendering.");
	    var renderer = new MarkdownRenderer(source: markdown);
	    return renderer.Render();
	}

	private void LinkCssToHtml(CssFragment cssFragment, HtmlFragment htmlFragment)
	{
	    // Called for every CSS/HTML pair. Only HTML that names this CSS id receives it.
	    if(htmlFragment.SpecifiesCss(cssFragment.Id)) {
		LogAction("Embedding {0} into {1}.", cssFragment.Description, htmlFragment.Description);
		htmlFragment.AddCss(css: cssFragment.Content);
	    }
	}

	private void ExportHtml(HtmlFragment html)
	{
	    // Uses the original file name with an .html extension, falling back to index.html when no
	    // document had a file.
	    var filename = "index.html";
	    if (OriginalFile != null) {
		filename = OriginalFile.ChangeExtension(newExtension: ".html").Name;
	    }
	    LogInformation("Saving generated html to {0}.", filename);
	    var saver = new HtmlFragmentSaver(fragment: html);
	    // OutputFolder must be set by the time rules run, either from a document file or from
	    // RenderAndSave.
	    FileInfo file = OutputFolder.EnsureExists().Combine(fileName: filename);
	    saver.Save(file: file);
	}

	private void LogAction(string template, params object[] values)
	{
	    if (Logger != null) {
		Logger.Action(template, values);
	    }
	}
	private void LogInformation(string template, params object[] values)
	{
	    if (Logger != null) {
		Logger.Information(template, values);
	    }
	}
	private void LogDetail(string template, params object[] values)
	{
	    if (Logger != null) {
		Logger.Detail(template, values);
	    }
	}
    }
}
