/*
 * Turns each kind of property into the matching DotLiquid drop, so values, nested providers and
 * sequences can each be reached from a template.
 */
using System;
using DotLiquid;

namespace Document.Factory.Liquid
{
  using Document.Factory.Core;

  public class PropertyDropFactory : IPropertyVisitor<Drop>
  {
    [CLSCompliant(false)]
    public Drop VisitSimpleProperty(SimpleProperty value)
    {
      return new SimplePropertyDrop(value);
    }

    [CLSCompliant(false)]
    public Drop VisitPropertyProvider(IPropertyProvider provider)
    {
      return new PropertyProviderDrop(provider);
    }

    [CLSCompliant(false)]
    public Drop VisitPropertySequence(IPropertySequence sequence)
    {
      return new PropertySequenceDrop(sequence);
    }
  }
}
