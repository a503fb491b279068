// Host stand-in: the host's model (the applied command batches) and the reader the plug-in queries it with.
using System;
using System.Collections.Generic;
using System.Linq;
using OLGACustomProperty;
using OLGACustomProperty.Command;
using SPTToolBox;
using UnitConversion;

namespace Host
{
    public class HostModel : IOlgaDataReader, IOlgaDataReaderFactory
    {
        private readonly List<Commands> _batches = new List<Commands>();

        /// <summary>A new host case: the OPTIONS keyword every host case has, owned by the host (an empty id).</summary>
        public HostModel()
        {
            var options = new Commands(Guid.Empty);
            string tag = options.AddKeyord("OPTIONS", false, StaticInstanceId_e.UngroupedFix);
            options.SetKey(tag, "STEADYSTATE", "ON");
            options.SetKey(tag, "DRILLING", "OFF");
            options.SetKey(tag, "COMPOSITIONAL", "OFF");
            _batches.Add(options);
        }

        public IEnumerable<Commands> Batches
        {
            get { return _batches; }
        }

        public void Add(Commands cmds)
        {
            _batches.Add(cmds);
        }

        public void Remove(Guid ownerId)
        {
            _batches.RemoveAll(b => b.OwnerId == ownerId);
        }

        /// <summary>The keywords and network components of the model, in the order they were added.</summary>
        public List<ModelObject> Objects()
        {
            return _batches.SelectMany(b => b.Items
                    .Where(i => i.Kind == CommandKind.AddKeyword || i.Kind == CommandKind.AddNC)
                    .Select(i => new ModelObject(b, i, (i.Type + " " + GetLabel(i.Tag)).Trim())))
                .ToList();
        }

        public IOlgaDataReader Create(IRulesIdProvider owner, UnitConverter converter)
        {
            return this;
        }

        public bool GetKeyValueFromSingleton(string keyword, string key, out string value)
        {
            List<string> values;
            bool found = GetKeyValuesFromSingleton(keyword, key, out values);
            value = found ? string.Join(",", values) : null;
            return found;
        }

        /// <summary>The values of the last SetKey (not cleared since) of key on an object added as keyword.</summary>
        public bool GetKeyValuesFromSingleton(string keyword, string key, out List<string> values)
        {
            values = null;
            foreach (var batch in _batches)
            {
                foreach (var item in batch.Items)
                {
                    if (!SameName(item.Key, key) || !SameName(TypeOf(batch, item.Tag, CommandKind.AddKeyword), keyword))
                        continue;
                    if (item.Kind == CommandKind.SetKey || item.Kind == CommandKind.SetOutputVariables)
                        values = item.Values.ToList();
                    else if (item.Kind == CommandKind.ClearKey)
                        values = null;
                }
            }
            return values != null;
        }

        public IEnumerable<string> GetNCTags(string ncType)
        {
            return _batches.SelectMany(b => b.Items)
                .Where(i => i.Kind == CommandKind.AddNC && SameName(i.Type, ncType))
                .Select(i => i.Tag)
                .ToList();
        }

        public string GetForeignOwnerIDForNC(string ncTag)
        {
            var batch = _batches.FirstOrDefault(b => b.Items.Any(i => i.Kind == CommandKind.AddNC && i.Tag == ncTag));
            return batch == null ? null : batch.OwnerId.ToString();
        }

        /// <summary>The last LABEL set on the object, or null.</summary>
        public string GetLabel(string tag)
        {
            string label = null;
            foreach (var item in _batches.SelectMany(b => b.Items).Where(i => i.Tag == tag && SameName(i.Key, "LABEL")))
                label = item.Kind == CommandKind.SetKey && item.Values.Count > 0 ? item.Values[0] : null;
            return label;
        }

        /// <summary>The FlowConnect commands of the flow path: the end and the node tag.</summary>
        public IEnumerable<KeyValuePair<FlowTermName_e, string>> GetFlowConnections(string flowpathTag)
        {
            return _batches.SelectMany(b => b.Items)
                .Where(i => i.Kind == CommandKind.FlowConnect && i.Tag == flowpathTag && i.FlowTerm.HasValue)
                .Select(i => new KeyValuePair<FlowTermName_e, string>(i.FlowTerm.Value, i.Values[0]))
                .ToList();
        }

        /// <summary>The type of the object a tag names: looked up in its own batch first, then in the whole model.</summary>
        private string TypeOf(Commands batch, string tag, CommandKind kind)
        {
            var created = batch.Items.FirstOrDefault(i => i.Kind == kind && i.Tag == tag)
                ?? _batches.SelectMany(b => b.Items).FirstOrDefault(i => i.Kind == kind && i.Tag == tag);
            return created == null ? null : created.Type;
        }

        private static bool SameName(string a, string b)
        {
            return a != null && string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }
    }

    /// <summary>One keyword or network component of the model: the batch that added it and its add command.</summary>
    public class ModelObject
    {
        private readonly string _text;

        public ModelObject(Commands batch, CommandItem item, string text)
        {
            Batch = batch;
            Item = item;
            _text = text;
        }

        public Commands Batch { get; }

        public CommandItem Item { get; }

        /// <summary>"TYPE label", e.g. NODE Well1_TH_MD_0m.</summary>
        public override string ToString()
        {
            return _text;
        }
    }
}
