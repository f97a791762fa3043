using System;
using System.Linq;
using System.Collections.Generic;

namespace Document.Factory.Workspaces
{
    /// <summary>
    ///  A rule which processes an object of a certain type.
    /// </summary>
    /// <typeparam name="TItem">The root type of the workspace items.</typeparam>
    /// <typeparam name="TSource">The source type.</typeparam>
    public class WorkspaceProcessRule<TItem, TSource> : WorkspaceRule<TItem> 
	where TItem : class
	where TSource : TItem
    {
	private readonly List<TSource> mAlreadyProcessed = new List<TSource>();
	private readonly Action<TSource> mProcess;

	/// <summary>
	///  Initializes a new instance.
	/// </summary>
	/// <param name="workspace">The workspace.</param>
	/// <param name="process">The processing operation.</param>
	public WorkspaceProcessRule(Workspace<TItem> workspace, Action<TSource> process)
	    : base(workspace)
	{
	    mProcess = process;
	}

	/// <summary>
	/// The first item of the source type not yet processed. Null means this rule has nothing left
	/// to do.
	/// </summary>
	public override Action ProvideAction()
	{
	    TSource itemToProcess = 
		Workspace.Content.OfType<TSource>().Except(mAlreadyProcessed).FirstOrDefault();
	    if (itemToProcess != null) {
		return () => ApplyRule(item: itemToProcess);
	    }
	    return null;
	}

	private void ApplyRule(TSource item)
	{
	    mProcess(item);
	    // The item is marked only after the process succeeds. If the process throws, the item is
	    // offered again.
	    mAlreadyProcessed.Add(item);
	}

	
    }
}
