using System.Drawing;
using DmlWellSchematic;

namespace O4W.ControlExtensions
{
    /// <summary>
    /// The schematic set-up shared by every page that shows the well (tubing, discretization, initial
    /// conditions). Pages hook SelectedDmlObjectChanged and pick their layers afterwards; Product
    /// stays as each page's designer set it.
    /// </summary>
    public static class WellSchematicInitializer
    {
        public static void InitializeWellSchematic(this DmlWellSchematicControl control)
        {
            control.AddPropertiesToContextMenu = false;
            control.FormatString = "g6";
            control.SetDepthUnit("m", 1);
            control.SelectedFillColor = Color.LightSkyBlue;
            control.SelectedOutlineColor = Color.DodgerBlue;
        }
    }
}
