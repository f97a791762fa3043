/*
 * Exposes a property sequence to Liquid as a list of drops that a template can iterate over. The
 * drop acts as its own visitor, so each item becomes a simple, provider or sequence drop, like
 * PropertyDropFactory gives. The list is built once, lazily and thread-safely.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DotLiquid;

namespace Document.Factory.Liquid
{
  using Document.Factory.Core;

  [CLSCompliant(false)]
  public class PropertySequenceDrop : Drop, IPropertyVisitor<Drop>
  {
    public PropertySequenceDrop(IPropertySequence sequence)
    {
      mContent = sequence;
      mDropSequence = new Lazy<List<Drop>>(CreateDropSequence, System.Threading.LazyThreadSafetyMode.ExecutionAndPublication);
    }

    public override object ToLiquid()
    {
      return mDropSequence.Value;
    }

    private List<Drop> CreateDropSequence()
    {
      // Item order follows the order of mContent.Sequence().
      return mContent.Sequence().Select(p => p.Visit(this)).ToList();
    }

    public Drop VisitSimpleProperty(SimpleProperty value)
    {
      return new SimplePropertyDrop(value);
    }

    public Drop VisitPropertyProvider(IPropertyProvider provider)
    {
      return new PropertyProviderDrop(provider);
    }

    public Drop VisitPropertySequence(IPropertySequence sequence)
    {
      return new PropertySequenceDrop(sequence);
    }

    private readonly IPropertySequence mContent;
    private readonly Lazy<List<Drop>> mDropSequence;
  }
}
