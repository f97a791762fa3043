/*
 * Wraps a simple property for Liquid and turns text values into booleans or integers where they
 * parse, so templates can compare them as typed values.
 */
using System;
using DotLiquid;

namespace Document.Factory.Liquid
{
  using Core;

  [CLSCompliant(false)]
  public class SimplePropertyDrop : Drop
  {
    public SimplePropertyDrop(SimpleProperty value)
    {
      Require.MustNotBeNull(value, "value");
      mValue = value;
    }

    public string Value
    {
      get
      {
        return mValue.Value.ToString();
      }
    }
 
    public override object ToLiquid()
    {
      // Values that are not strings pass through unchanged.
      if (mValue.Value.GetType() != typeof(string))
        return mValue.Value;

      var asString = (string)mValue.Value;

      bool b;
      // bool.TryParse ignores case, so "True" gives true. "42" is then taken as the int 42, and
      // "4.2" stays a string.
      if (bool.TryParse(asString, out b))
        return b;

      int i;
      if (int.TryParse(asString, out i))
        return i;

      return asString;
    }

    public override string ToString()
    {
      return mValue.Value.ToString();
    }

    private readonly SimpleProperty mValue;
  }
}
