/*
 * Defines a layered wall as parallel lists of materials and thicknesses, compares walls by label
 * and layers, and writes a WALL keyword.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OLGACustomProperty.Command;
using SPTToolBox;
using UnitConversion;

namespace O4W.DmlToOlga
{
    internal class Wall : IEquatable<Wall>, IObjectWithLabel, ICommandBuilder, ILabel
    {
        public Wall(String label)
        {
            Label = label;
            Thickness = new List<double>();
            Materials = new List<string>();
        }

        public string Label { get; set; }
        public List<string> Materials { get; set; }
        public List<double> Thickness { get; set; }

        /// <summary>
        /// Labels are compared after LabelNames.OriginalLabel is applied to both. Counts are
        /// checked before the index-based lambdas, so other.Thickness[i] and other.Materials[i]
        /// stay in range. Layer order matters, so [a, b] does not equal [b, a].
        /// </summary>
        public bool Equals(Wall other)
        {
            if (LabelNames.OriginalLabel(Label) != LabelNames.OriginalLabel(other.Label))
                return false;

            if (Thickness.Count != other.Thickness.Count || Materials.Count != other.Materials.Count)
                return false;

            if (Thickness.Where((t, i) => t != other.Thickness[i]).Any())
                return false;

            return !Materials.Where((t, i) => t != other.Materials[i]).Any();
        }

        #region ICommandBuilder Members

        public void BuildCommands(IUnitHandler unitHandler, ITag tag, bool useGuid, Commands cmds)
        {
            // Added with no instance and GUID true; the tag and useGuid arguments are not used.
            var retKeyword = cmds.AddKeyord(Constant.OlgaKeyword.Wall, true, StaticInstanceId_e.NO_INSTANCE);
            cmds.SetKey(retKeyword, Constant.OlgaInstance.LABEL, Label);
            cmds.SetKey(retKeyword, Constant.OlgaInstance.MATERIAL, Materials);
            // Thicknesses are converted with the diameter token, so they are written in the
            // diameter unit.
            cmds.SetKey(retKeyword, Constant.OlgaInstance.THICKNESS,
                unitHandler.ConvertToClient(O4WConversionToken.DiameterUnitToken, Thickness),
                unitHandler.GetSelectedUnit(O4WConversionToken.DiameterUnitToken));
        }

        #endregion
    }
}
