// Stand-in for the unit library UnitConversion (see README): the selected unit of each token, read from and saved to XML.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace UnitConversion
{
    public delegate void VarUnitChangedEventHandler(IVarUnitManager sender, VarUnitChangedEventArgs e);

    public class VarUnitChangedEventArgs : EventArgs
    {
        public VarUnitChangedEventArgs(string variableName, string newUnit)
        {
            strVariableName = variableName;
            strNewUnit = newUnit;
        }

        public string strVariableName { get; }

        public string strNewUnit { get; }
    }

    public interface IVarUnitManager
    {
        string this[string token] { get; }

        event VarUnitChangedEventHandler VarUnitChanged;
    }

    /// <summary>
    /// Definitions: <c>&lt;VarUnits fallback="SI"&gt;</c> with <c>&lt;Var name= unit=/&gt;</c> entries for every set and
    /// <c>&lt;UnitSet name="SI"&gt;</c> blocks of entries per host unit set. User file (written by Save):
    /// <c>&lt;UserVarUnits unitSet="SI"&gt;</c> with entries; it applies only under the unit set it was saved with.
    /// </summary>
    public class VarUnitManager : IVarUnitManager
    {
        private const string UserRoot = "UserVarUnits";

        private readonly Dictionary<string, string> _units = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// The two streams may come in either order; either may be null. Both are read fully and closed.
        /// </summary>
        public VarUnitManager(Stream userOrNull, Stream definitions)
        {
            Load(userOrNull, definitions);
        }

        public event VarUnitChangedEventHandler VarUnitChanged;

        /// <summary>
        /// Name of the host unit set whose entries Load picks; null or unknown picks the fallback set.
        /// </summary>
        public string DefaultUnitSet { get; set; }

        public UnitConverter Converter { get; set; }

        /// <summary>
        /// The selected unit, "" for an unknown, null or empty token. Setting a new unit raises VarUnitChanged.
        /// </summary>
        public string this[string token]
        {
            get
            {
                string unit;
                return !string.IsNullOrEmpty(token) && _units.TryGetValue(token, out unit) ? unit : "";
            }
            set
            {
                if (string.IsNullOrEmpty(token) || string.IsNullOrEmpty(value) || this[token] == value)
                {
                    return;
                }
                _units[token] = value;
                VarUnitChanged?.Invoke(this, new VarUnitChangedEventArgs(token, value));
            }
        }

        /// <summary>
        /// Rebuilds the selections from the definitions (for DefaultUnitSet) and then the user file.
        /// The streams are told apart by their root element, so their order does not matter.
        /// </summary>
        public void Load(Stream first, Stream second)
        {
            XElement definitions = null;
            XElement user = null;
            foreach (XElement root in new[] { ReadRoot(first), ReadRoot(second) })
            {
                if (root != null && root.Name.LocalName == UserRoot)
                {
                    user = root;
                }
                else if (root != null)
                {
                    definitions = root;
                }
            }

            _units.Clear();
            if (definitions != null)
            {
                ApplyEntries(definitions);
                XElement unitSet = FindUnitSet(definitions, DefaultUnitSet)
                    ?? FindUnitSet(definitions, (string)definitions.Attribute("fallback"));
                if (unitSet != null)
                {
                    ApplyEntries(unitSet);
                }
            }

            if (user != null && ((string)user.Attribute("unitSet") ?? "") == (DefaultUnitSet ?? ""))
            {
                ApplyEntries(user);
            }
        }

        /// <summary>
        /// Writes all selections with the current unit set; the stream is left open.
        /// </summary>
        public void Save(Stream stream)
        {
            var root = new XElement(UserRoot,
                _units.Select(p => new XElement("Var", new XAttribute("name", p.Key), new XAttribute("unit", p.Value))));
            if (DefaultUnitSet != null)
            {
                root.SetAttributeValue("unitSet", DefaultUnitSet);
            }
            new XDocument(root).Save(stream);
        }

        private void ApplyEntries(XElement parent)
        {
            foreach (XElement entry in parent.Elements("Var"))
            {
                var name = (string)entry.Attribute("name");
                var unit = (string)entry.Attribute("unit");
                if (!string.IsNullOrEmpty(name) && unit != null)
                {
                    _units[name] = unit;
                }
            }
        }

        private static XElement FindUnitSet(XElement definitions, string name)
        {
            return name == null ? null : definitions.Elements("UnitSet").FirstOrDefault(s => (string)s.Attribute("name") == name);
        }

        private static XElement ReadRoot(Stream stream)
        {
            if (stream == null)
            {
                return null;
            }
            using (stream)
            {
                return XDocument.Load(stream).Root;
            }
        }
    }
}
