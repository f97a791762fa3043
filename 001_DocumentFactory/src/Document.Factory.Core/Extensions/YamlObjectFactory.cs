/*
 * Builds TItem instances by visiting a YAML tree. A root mapping is walked entry by entry: the key
 * scalar is remembered in mKeyValue, then the shape of the value decides the result. A mapping
 * yields one item built from the key and filled in by YamlObjectUpdater, a scalar yields one item
 * built from the key and the value, and a sequence yields one parameterless item per element.
 * Results accumulate in mInstances, which CreateInstances returns directly, so reusing a factory
 * adds to earlier results.
 */
namespace Document.Factory.Core
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Reflection;
    using Niche.CommandLine;
    using YamlDotNet.RepresentationModel;

    public class YamlObjectFactory<TItem> : IYamlVisitor
        where TItem : class, new()
    {
        public YamlObjectFactory(ILogger logger)
        {
            mLogger = logger;
        }

        public IList<TItem> CreateInstances(YamlNode node)
        {
            Require.MustNotBeNull(node, nameof(node));

            node.Accept(this);

            return mInstances;
        }

        public void Visit(YamlMappingNode mapping)
        {
            Require.MustNotBeNull(mapping, nameof(mapping));

            // If we don't have a key, the map contains the key s each sub-domain
            //
            if (mKeyValue == null)
            {
                // For example, readers: Staff gives TItem("readers", "Staff"), while admins
                // followed by a mapping gives TItem("admins") updated from that mapping.
                foreach (var child in mapping.Children)
                {
                    // Clearing the key first keeps one entry's key from leaking into the next. An
                    // empty key leaves it null, so a mapping value under an empty key is walked as
                    // if it were the root.
                    mKeyValue = null;
                    child.Key.Accept(this);
                    child.Value.Accept(this);
                }
            }
            else
            {
                var item = CreateItem(mKeyValue);
                var updater = new YamlObjectUpdater<TItem>(item, mLogger);
                mapping.Accept(updater);

                mInstances.Add(item);
            }
        }

        public void Visit(YamlSequenceNode sequence)
        {
            Require.MustNotBeNull(sequence, nameof(sequence));

            // Each element in a sequence can represent a new item.
            //
            foreach (var item in sequence.Children)
            {
                var instance = CreateItem();
                var updater = new YamlObjectUpdater<TItem>(instance, mLogger);
                updater.Apply(item);

                mInstances.Add(instance);
            }
        }

        public void Visit(YamlScalarNode scalar)
        {
            Require.MustNotBeNull(scalar, nameof(scalar));

            // If we already have a key, then this must be a scalar entry.
            //
            if (mKeyValue != null)
            {
                var instance = CreateItem(mKeyValue, scalar.Value);
                mInstances.Add(instance);
                return;
            }

            // Otherwise this is the name of the map in the YAML document.
            //
            if (!string.IsNullOrEmpty(scalar.Value))
            {
                mKeyValue = scalar.Value;
            }
        }

        public void Visit(YamlDocument document)
        {
        }

        public void Visit(YamlStream stream)
        {
        }

        private static TItem CreateItem()
        {
            return new TItem();
        }

        private static TItem CreateItem(string parameter)
        {
            Require.MustNotBeNull(parameter, nameof(parameter));

            // GetConstructor only finds public instance constructors, so TItem must declare a
            // public (string) constructor, as ActiveDirectoryGroup does.
            var constructor = typeof(TItem).GetConstructor(new[] { typeof(string) });
            if (constructor == null)
            {
                var message = string.Format(CultureInfo.InvariantCulture,
                    "Expected constructor {0}(string)", typeof(TItem).Name);
                throw new InvalidOperationException(message);
            }

            return (TItem)constructor.Invoke(new[] { parameter });
        }

        private static TItem CreateItem(string theFirst, string theSecond)
        {
            var constructor = typeof(TItem).GetConstructor(new[] { typeof(string), typeof(string) });
            if (constructor == null)
            {
                var message = string.Format(CultureInfo.InvariantCulture,
                    "Expected constructor {0}(string, string)", typeof(TItem).Name);
                throw new InvalidOperationException(message);
            }

            return (TItem)constructor.Invoke(new[] { theFirst, theSecond });
        }

        private readonly ILogger mLogger;
        private readonly List<TItem> mInstances = new List<TItem>();
        private string mKeyValue;
    }
}
