/*
 * Copies values from a parsed YAML mapping onto the public properties of an existing object by
 * walking the node tree as a visitor. For each mapping entry the key scalar is held in
 * mPropertyName, and the value scalar that follows is written to the matching property. Nested
 * mappings and sequences are skipped, and documents and streams are not entered, so Apply must be
 * given the mapping node itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using YamlDotNet.RepresentationModel;

namespace Document.Factory.Core
{
  using Niche.CommandLine;

  public class YamlObjectUpdater<TItem> : IYamlVisitor
    where TItem : class
  {
    public YamlObjectUpdater(TItem item, ILogger logger)
    {
      Require.MustNotBeNull(item, "item");

      mItem = item;
      mLogger = logger;
    }

    public TItem Item
    {
      get
      {
        return mItem;
      }    
    }

    public void Apply(YamlNode node)
    {
      Require.MustNotBeNull(node, "node");
      node.Accept(this);
    }

    public void Visit(YamlDocument document)
    {
    }

    /// <summary>
    /// Returning while a key is pending is what skips a nested mapping value. The reset in the loop
    /// makes each entry start with a fresh key.
    /// </summary>
    public void Visit(YamlMappingNode mapping)
    {
      Require.MustNotBeNull(mapping, "mapping");

      if (mPropertyName != null)
        return;

      foreach (var entry in mapping)
      {
        mPropertyName = null;
        entry.Key.Accept(this); 
        entry.Value.Accept(this); 
      }
    }

    /// <summary>
    /// For each entry the first scalar is the key and the second is its value. For "title: Report",
    /// "title" is stored and then "Report" is assigned.
    /// </summary>
    public void Visit(YamlScalarNode scalar)
    {
      Require.MustNotBeNull(scalar, "scalar");

      if (mPropertyName == null)
      {
        mPropertyName = scalar.Value;
        return;
      }

      AssignProperty(mPropertyName, scalar.Value);
    }

    public void Visit(YamlSequenceNode sequence)
    {
    }

    public void Visit(YamlStream stream)
    {
    }

    private readonly TItem mItem;
    private readonly ILogger mLogger;
    private string mPropertyName;

    private Dictionary<string, PropertyInfo> Properties
    {
      get
      {
        return mProperties.Value;
      }
    }

    /// <summary>
    /// Keys that match no property are only logged at debug level and are not errors.
    /// </summary>
    private void AssignProperty(string propertyName, string stringValue)
    {
      var property = FindPropertyInfo(propertyName);
      if (property != null)
        property.SetValue(mItem, stringValue.As(property.PropertyType));
      else
        mLogger.Debug("Property {0} not found", propertyName);
    }

    private PropertyInfo FindPropertyInfo(string propertyName)
    {
      PropertyInfo result;
      if (Properties.TryGetValue(propertyName, out result))
        return result;
      
      return null;
    }

    /// <summary>
    /// Each property is registered under its exact name, its lower-case name and its ToDashedName
    /// form, so "Title" answers to both "Title" and "title". If two forms collide, the later pass
    /// overwrites the earlier one.
    /// </summary>
    private static Dictionary<string, PropertyInfo> CreateProperties()
    {
      var properties = typeof(TItem).GetProperties().ToList();

      var result = new Dictionary<string, PropertyInfo>();

      properties.ForEach(p => 
        {
          result[p.Name] = p;
        });

      properties.ForEach(p => 
        {
          result[p.Name.ToLowerInvariant()] = p;
        });

      properties.ForEach(p => 
        {
          result[p.Name.ToDashedName()] = p;
        });

      return result;
    }

    /// <summary>
    /// Instance field, so each updater builds its own table on first lookup.
    /// </summary>
    private Lazy<Dictionary<string,PropertyInfo>> mProperties = new Lazy<Dictionary<string, PropertyInfo>>(CreateProperties, System.Threading.LazyThreadSafetyMode.ExecutionAndPublication);
  }
}
