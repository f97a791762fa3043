/*
 * Copies a Liquid part's lines and wraps them as a LiquidTemplateFragment.
 */
using System.Collections.Generic;
using System.Linq;

namespace Document.Factory.Liquid
{
  using Document.Factory.Core;

  public class LiquidTemplateFragmentLoader
  {
    public LiquidTemplateFragmentLoader(IEnumerable<string> source)
    {
      mSource = source.ToList();
    }

    public LiquidTemplateFragment Fragment()
    {
      return new LiquidTemplateFragment(mSource);
    }

    private readonly List<string> mSource;
  }
}
