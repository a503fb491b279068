// Stand-in for the host plug-in API OLGACustomProperty.Command (see README): records the ordered batch of model commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace OLGACustomProperty.Command
{
    public enum CommandKind
    {
        AddKeyword,
        AddNC,
        SetKey,
        ClearKey,
        FlowConnect,
        SetOutputVariables
    }

    /// <summary>One recorded command. Unused fields are null.</summary>
    public class CommandItem
    {
        internal CommandItem(CommandKind kind, string tag)
        {
            Kind = kind;
            Tag = tag;
            Values = new List<string>();
        }

        public CommandKind Kind { get; }

        /// <summary>The tag of the created object (Add*) or of the target object.</summary>
        public string Tag { get; }

        /// <summary>The keyword or NC type (Add*).</summary>
        public string Type { get; internal set; }

        /// <summary>The parent tag of an added keyword, or null.</summary>
        public string ParentTag { get; internal set; }

        /// <summary>The fixed instance an added keyword addresses, or null when it has a parent tag.</summary>
        public StaticInstanceId_e? StaticInstance { get; internal set; }

        public string Key { get; internal set; }

        /// <summary>The values; numbers are formatted with the invariant culture ("R").</summary>
        public List<string> Values { get; }

        public string Unit { get; internal set; }

        /// <summary>FlowConnect: the connected end of the flow path; the node tag is the single value.</summary>
        public FlowTermName_e? FlowTerm { get; internal set; }
    }

    /// <summary>
    /// The ordered batch that ICallback.Apply executes. Every object it creates is owned by OwnerId.
    /// </summary>
    public class Commands
    {
        private readonly List<CommandItem> _items = new List<CommandItem>();
        private int _tagCounter;

        public Commands(Guid ownerId)
        {
            OwnerId = ownerId;
        }

        public Guid OwnerId { get; }

        public IReadOnlyList<CommandItem> Items
        {
            get { return _items; }
        }

        public string AddKeyord(string keyword, bool useGuid, string parentTag = null)
        {
            var item = AddObject(CommandKind.AddKeyword, keyword, useGuid);
            item.ParentTag = parentTag;
            return item.Tag;
        }

        public string AddKeyord(string keyword, bool useGuid, StaticInstanceId_e instance)
        {
            var item = AddObject(CommandKind.AddKeyword, keyword, useGuid);
            item.StaticInstance = instance;
            return item.Tag;
        }

        public string AddNC(string ncType, bool useGuid)
        {
            return AddObject(CommandKind.AddNC, ncType, useGuid).Tag;
        }

        public string AddNC(string ncType, bool useGuid, string key, string value)
        {
            string tag = AddObject(CommandKind.AddNC, ncType, useGuid).Tag;
            SetKey(tag, key, value);
            return tag;
        }

        public void SetKey(string tag, string key, string value)
        {
            Add(CommandKind.SetKey, tag, key, new[] { value }, null);
        }

        public void SetKey(string tag, string key, int value, string unit = null)
        {
            Add(CommandKind.SetKey, tag, key, new[] { Format(value) }, unit);
        }

        public void SetKey(string tag, string key, double value, string unit = null)
        {
            Add(CommandKind.SetKey, tag, key, new[] { Format(value) }, unit);
        }

        public void SetKey(string tag, string key, IEnumerable<string> values)
        {
            Add(CommandKind.SetKey, tag, key, values, null);
        }

        public void SetKey(string tag, string key, IEnumerable<double> values, string unit = null)
        {
            Add(CommandKind.SetKey, tag, key, values.Select(Format), unit);
        }

        public void ClearKey(string tag, string key)
        {
            Add(CommandKind.ClearKey, tag, key, Enumerable.Empty<string>(), null);
        }

        public void FlowConnect(string flowpathTag, FlowTermName_e end, string nodeTag)
        {
            var item = Add(CommandKind.FlowConnect, flowpathTag, null, new[] { nodeTag }, null);
            item.FlowTerm = end;
        }

        public void SetOutputVariables(string tag, string key, IEnumerable<ValueUnit> vars)
        {
            Add(CommandKind.SetOutputVariables, tag, key, vars.Select(v => v.ToString()), null);
        }

        public void SetOutputVariables(string tag, string key, IEnumerable<string> vars)
        {
            Add(CommandKind.SetOutputVariables, tag, key, vars, null);
        }

        /// <summary>For the host stand-in: deletes an object, the objects under it and every command on or to them.</summary>
        public void RemoveObject(string tag)
        {
            var tags = new HashSet<string> { tag };
            foreach (var item in _items)
            {
                if (item.ParentTag != null && tags.Contains(item.ParentTag))
                    tags.Add(item.Tag);
            }
            _items.RemoveAll(i => tags.Contains(i.Tag) || (i.Kind == CommandKind.FlowConnect && tags.Contains(i.Values[0])));
        }

        /// <summary>
        /// The batch as readable text: one line per added keyword or NC (indented under its parent)
        /// with its keys, values and units, then one line per connection and per command on an
        /// object this batch did not create.
        /// </summary>
        public string ToText()
        {
            var created = _items.Where(i => i.Kind == CommandKind.AddKeyword || i.Kind == CommandKind.AddNC).ToList();
            var createdTags = new HashSet<string>(created.Select(i => i.Tag));
            var text = new StringBuilder();
            text.AppendLine("OWNER " + OwnerId);
            foreach (var obj in created)
            {
                text.Append(new string(' ', 4 * Depth(obj, created)));
                text.Append(obj.Kind == CommandKind.AddNC ? "NC " : string.Empty);
                text.Append(obj.Type);
                if (obj.StaticInstance.HasValue)
                    text.Append(" [" + obj.StaticInstance.Value + "]");
                var keys = _items.Where(i => i.Tag == obj.Tag && IsKeyCommand(i)).Select(KeyText).ToList();
                if (keys.Count > 0)
                    text.Append(" " + string.Join(", ", keys));
                text.AppendLine();
            }
            foreach (var item in _items.Where(i => i.Kind == CommandKind.FlowConnect))
                text.AppendLine("CONNECT " + Describe(item.Tag, created) + " " + item.FlowTerm.ToString().ToUpperInvariant() + " -> " + Describe(item.Values[0], created));
            foreach (var item in _items.Where(i => IsKeyCommand(i) && !createdTags.Contains(i.Tag)))
                text.AppendLine("ON " + (item.Tag ?? "(null)") + " " + KeyText(item));
            return text.ToString();
        }

        private CommandItem AddObject(CommandKind kind, string type, bool useGuid)
        {
            _tagCounter++;
            string tag = useGuid
                ? Guid.NewGuid().ToString()
                : type + "#" + _tagCounter.ToString(CultureInfo.InvariantCulture);
            var item = new CommandItem(kind, tag) { Type = type };
            _items.Add(item);
            return item;
        }

        private CommandItem Add(CommandKind kind, string tag, string key, IEnumerable<string> values, string unit)
        {
            var item = new CommandItem(kind, tag) { Key = key, Unit = unit };
            item.Values.AddRange(values);
            _items.Add(item);
            return item;
        }

        private static bool IsKeyCommand(CommandItem item)
        {
            return item.Kind == CommandKind.SetKey || item.Kind == CommandKind.ClearKey
                || item.Kind == CommandKind.SetOutputVariables;
        }

        private static string KeyText(CommandItem item)
        {
            if (item.Kind == CommandKind.ClearKey)
                return item.Key + "=<cleared>";
            string values = item.Values.Count == 1 && item.Kind == CommandKind.SetKey
                ? Quote(item.Values[0])
                : "(" + string.Join(", ", item.Values.Select(Quote)) + ")";
            return item.Key + "=" + values + (string.IsNullOrEmpty(item.Unit) ? string.Empty : " " + item.Unit);
        }

        private static string Quote(string value)
        {
            if (value == null)
                return "\"\"";
            return value.Length == 0 || value.IndexOfAny(new[] { ' ', ',', '(', ')', '=' }) >= 0
                ? "\"" + value + "\""
                : value;
        }

        private static int Depth(CommandItem obj, List<CommandItem> created)
        {
            int depth = 0;
            var current = obj;
            while (current != null && current.ParentTag != null && depth < created.Count)
            {
                string parentTag = current.ParentTag;
                current = created.FirstOrDefault(i => i.Tag == parentTag);
                if (current != null)
                    depth++;
            }
            return depth;
        }

        private string Describe(string tag, List<CommandItem> created)
        {
            var obj = created.FirstOrDefault(i => i.Tag == tag);
            if (obj == null)
                return tag ?? "(null)";
            var label = _items.LastOrDefault(i => i.Tag == tag && i.Kind == CommandKind.SetKey
                && string.Equals(i.Key, "LABEL", StringComparison.OrdinalIgnoreCase) && i.Values.Count == 1);
            return obj.Type + (label == null ? string.Empty : " " + label.Values[0]);
        }

        private static string Format(double value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }

        private static string Format(int value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
