/*
 * Exposes a YAML sequence node to Liquid templates as a list of drops, one per child node, built
 * on first use.
 */
using System.Collections.Generic;
using System.Linq;
using YamlDotNet.RepresentationModel;
using System;
using System.Threading;
namespace Document.Factory.Liquid
{
    internal class YamlSequenceDrop : YamlDrop {
    
	private readonly YamlSequenceNode mNode;
	private readonly Lazy<List<YamlDrop>> mSequence;
	
	public YamlSequenceDrop(YamlSequenceNode node) {
	    mNode = node;
	    // ExecutionAndPublication lets only one thread run CreateList, so concurrent callers share
	    // one list.
	    mSequence = new Lazy<List<YamlDrop>>(CreateList, LazyThreadSafetyMode.ExecutionAndPublication);
	}

	public override object ToLiquid()
	{
	    return mSequence.Value;
	}

	private List<YamlDrop> CreateList()
	{
	    return mNode.Select(n => Create(n)).ToList();
	}
    }
}
