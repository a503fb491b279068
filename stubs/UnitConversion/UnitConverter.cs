// Stand-in for the unit library UnitConversion (see README): reads quantities, units and variables from XML and converts values.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace UnitConversion
{
    /// <summary>
    /// Unit tables read from the static-variables XML:
    /// <c>&lt;Quantity name="LENGTH"&gt;&lt;Unit name="ft" factor="0.3048" offset="0"/&gt;&lt;/Quantity&gt;</c> and
    /// <c>&lt;Variable name="DIAMETER" quantity="LENGTH" description="Diameter"/&gt;</c>.
    /// A value v in a unit is v * factor + offset in the quantity's base unit.
    /// </summary>
    public class UnitConverter
    {
        private readonly Dictionary<string, Quantity> _quantities =
            new Dictionary<string, Quantity>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, Variable> _variables =
            new Dictionary<string, Variable>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// A null stream gives an empty converter (it runs in a static initializer and must not throw).
        /// </summary>
        public UnitConverter(Stream staticVariablesXml)
        {
            if (staticVariablesXml == null)
            {
                return;
            }

            XElement root;
            using (staticVariablesXml)
            {
                root = XDocument.Load(staticVariablesXml).Root;
            }

            foreach (XElement quantityElement in root.Elements("Quantity"))
            {
                var quantity = new Quantity((string)quantityElement.Attribute("name"));
                foreach (XElement unitElement in quantityElement.Elements("Unit"))
                {
                    var unit = new Unit((string)unitElement.Attribute("name"),
                        ParseNumber(unitElement, "factor", 1.0), ParseNumber(unitElement, "offset", 0.0));
                    quantity.Units.Add(unit);
                }
                _quantities[quantity.Name] = quantity;
            }

            foreach (XElement variableElement in root.Elements("Variable"))
            {
                var variable = new Variable((string)variableElement.Attribute("name"),
                    (string)variableElement.Attribute("quantity"), (string)variableElement.Attribute("description"));
                _variables[variable.Name] = variable;
            }
        }

        /// <summary>
        /// Converts between two units of the quantity of a token (or of a quantity named directly).
        /// An unknown token or unit, or a unit of another quantity, leaves the value unchanged.
        /// </summary>
        public double Convert(string tokenOrQuantity, string fromUnit, string toUnit, double value)
        {
            if (fromUnit == toUnit)
            {
                return value;
            }

            Quantity quantity = FindQuantity(tokenOrQuantity);
            Unit from = quantity?.Find(fromUnit);
            Unit to = quantity?.Find(toUnit);
            if (from == null || to == null || to.Factor == 0.0)
            {
                return value;
            }
            return (value * from.Factor + from.Offset - to.Offset) / to.Factor;
        }

        /// <summary>
        /// A strip with one item whose drop-down lists the token's units: each unit item has Name = unit,
        /// Tag = token and raises onUnitSelected when clicked. Null for an unknown, null or empty token.
        /// </summary>
        public ContextMenuStrip GetUnitSelectionMenu(string token, EventHandler onUnitSelected)
        {
            var variable = VariableInfo(token) as Variable;
            Quantity quantity = variable == null ? null : FindQuantity(variable.Quantity);
            if (quantity == null)
            {
                return null;
            }

            var unitsItem = new ToolStripMenuItem((variable.Description ?? variable.Name) + " unit");
            foreach (Unit unit in quantity.Units)
            {
                var unitItem = new ToolStripMenuItem(unit.Name) { Name = unit.Name, Tag = token };
                unitItem.Click += onUnitSelected;
                unitsItem.DropDownItems.Add(unitItem);
            }

            var menu = new ContextMenuStrip();
            menu.Items.Add(unitsItem);
            return menu;
        }

        /// <summary>
        /// The variable definition of a token (case-insensitive), or null when the token is unknown.
        /// </summary>
        public object VariableInfo(string token)
        {
            Variable variable;
            if (string.IsNullOrEmpty(token) || !_variables.TryGetValue(token, out variable))
            {
                return null;
            }
            return variable;
        }

        /// <summary>
        /// The unit names of the quantity of a token (or of a quantity named directly); empty when unknown.
        /// </summary>
        public IEnumerable<string> GetUnits(string token)
        {
            Quantity quantity = FindQuantity(token);
            return quantity == null ? Enumerable.Empty<string>() : quantity.Units.Select(u => u.Name).ToList();
        }

        internal bool IsUnitOf(string token, string unit)
        {
            Quantity quantity = FindQuantity(token);
            return quantity != null && quantity.Find(unit) != null;
        }

        private Quantity FindQuantity(string tokenOrQuantity)
        {
            if (string.IsNullOrEmpty(tokenOrQuantity))
            {
                return null;
            }

            Variable variable;
            string quantityName = _variables.TryGetValue(tokenOrQuantity, out variable) ? variable.Quantity : tokenOrQuantity;
            Quantity quantity;
            return quantityName != null && _quantities.TryGetValue(quantityName, out quantity) ? quantity : null;
        }

        private static double ParseNumber(XElement element, string attributeName, double defaultValue)
        {
            var text = (string)element.Attribute(attributeName);
            return text == null ? defaultValue : double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        private sealed class Quantity
        {
            public Quantity(string name)
            {
                Name = name;
            }

            public string Name { get; }

            public List<Unit> Units { get; } = new List<Unit>();

            public Unit Find(string unitName)
            {
                return unitName == null ? null : Units.FirstOrDefault(u => u.Name == unitName);
            }
        }

        private sealed class Unit
        {
            public Unit(string name, double factor, double offset)
            {
                Name = name;
                Factor = factor;
                Offset = offset;
            }

            public string Name { get; }

            public double Factor { get; }

            public double Offset { get; }
        }

        private sealed class Variable
        {
            public Variable(string name, string quantity, string description)
            {
                Name = name;
                Quantity = quantity;
                Description = description;
            }

            public string Name { get; }

            public string Quantity { get; }

            public string Description { get; }

            public override string ToString()
            {
                return Name;
            }
        }
    }
}
