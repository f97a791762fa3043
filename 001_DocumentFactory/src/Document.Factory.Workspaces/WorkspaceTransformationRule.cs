using System;
using System.Linq;
using System.Collections.Generic;

namespace Document.Factory.Workspaces
{
    /// <summary>
    ///  A rule which defines how to transform an item with a matching source
    ///  type into a new item with a matching target type.
    /// </summary>
    /// <typeparam name="TSource">The source type.</typeparam>
    /// <typeparam name="TResult">The target type.</typeparam>
    public class WorkspaceTransformationRule<TItem, TSource, TResult> 
	: WorkspaceRule<TItem>
	where TItem : class
	where TSource : TItem
	where TResult : TItem
    {
	private readonly List<TSource> mAlreadyTransformed = new List<TSource>();
	private readonly Func<TSource,TResult> mTransformation;
	
	/// <summary>
	///  Initializes a new instance.
	/// </summary>
	/// <param name="workspace">The workspace.</param>
	/// <param name="transformation">The transformation action to apply.</param>
	public WorkspaceTransformationRule(Workspace<TItem> workspace,Func<TSource,TResult> transformation) 
	    : base(workspace)
	{
	    mTransformation = transformation;
	}

	/// <summary>
	/// Each source item is transformed once. Results are added to the workspace and may themselves
	/// match this or other rules.
	/// </summary>
	public override Action ProvideAction()
	{
	    TSource itemToProcess = 
		Workspace.Content.OfType<TSource>().Except(mAlreadyTransformed).FirstOrDefault();
	    if (itemToProcess != null) {
		return () => ApplyRule(item: itemToProcess);
	    }
	    return null;
	}

	private void ApplyRule(TSource item)
	{
	    // The result is added before the source is marked. If the transformation throws, nothing
	    // is added and the source stays pending.
	    Workspace.AddItem(mTransformation(item));
	    mAlreadyTransformed.Add(item);
	}
    }
}
