/*
 * Names a kind of master-document part; equality compares Name ordinally, so "CSS" and "css"
 * differ. Each static property returns a new value, and this works because equality depends only
 * on the name.
 */
using System;

namespace Document.Factory.Files
{
  public struct PartType
  {
    public string Name { get; private set; }

    public static PartType ActiveDirectory
    {
      get
      {
        return new PartType("activedirectory");
      }
    }

    public static PartType Css
    {
      get
      {
        return new PartType("css");
      }
    }

    public static PartType LiquidTemplate
    {
      get
      {
        return new PartType("liquid");
      }
    }

    public static PartType Markdown
    {
      get
      {
        return new PartType("markdown");
      }
    }

    public static PartType Text
    {
      get
      {
        return new PartType("text");
      }
    }

    /// <summary>
    /// Usage has no entry in FragmentFactory, so CreateFragment rejects parts of this type.
    /// </summary>
    public static PartType Usage
    {
      get
      {
        return new PartType("usage");
      }
    }

    public static PartType Yaml
    {
      get
      {
        return new PartType("yaml");
      }
    }

    public static PartType Html
    {
      get
      {
        return new PartType("html");
      }
    }

    public PartType(string name) : this()
    {
      Name = name;
    }

    public override bool Equals(object obj)
    {
      if (obj == null)
        return false;

      return (obj is PartType) && Equals((PartType)obj);
    }

    public bool Equals(PartType other)
    {
      return string.Equals(Name, other.Name, StringComparison.Ordinal);
    }

    /// <summary>
    /// Keeps hashing consistent with Equals, so PartType values read from files find the entries
    /// keyed by these statics in dictionaries.
    /// </summary>
    public override int GetHashCode()
    {
      return Name.GetHashCode();
    }

    public static bool operator == (PartType left, PartType right)
    {
      return left.Equals(right);
    }

    public static bool operator != (PartType left, PartType right)
    {
      return !left.Equals(right);
    }
  }
}
