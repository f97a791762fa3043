/*
 * A Liquid template part whose header can name, through outputType, the part type that
 * LiquidRenderer should produce.
 */
using System.Collections.Generic;
using System.Linq;

namespace Document.Factory.Liquid
{
  using Core;

  public class LiquidTemplateFragment : BaseTextFragment
  {
    public string OutputType
    {
      get
      {
        return PropertyValue("outputType");
      }
    }

    public LiquidTemplateFragment(IList<string> content) : base(content)
    {
    }

    public LiquidTemplateFragment(params string[] content)
      : this(content.ToList())
    {
    }
  }
}
