/*
 * Converts a casing-layer material from the source model into a labelled MATERIAL keyword of type
 * SOLID or FLUID. Two materials compare equal when LabelNames.OriginalLabel gives the same result
 * for both labels and their type, density, heat capacity and conductivity match exactly. Fluids
 * also get a viscosity and fixed expansion, radiation and emissivity values.
 */
using System;
using OLGACustomProperty.Command;
using SPTToolBox;
using UnitConversion;

namespace O4W.DmlToOlga
{
  class Material : IEquatable<Material>,
                   IObjectWithLabel,
                   ICommandBuilder
  {
    #region Construction
    public Material(String label, Dml.CasingLayerMaterial clm)
    {
      Label        = label;
      Density      = clm.Density;
      Capacity     = clm.SpecificHeat;
      Conductivity = clm.ThermalConductivity;
      // Viscosity is copied only for fluids; solids keep 0 and never write it.
      if (clm.Type == Dml.CasingLayerMaterial.Type_e.FLUID)
      {
        Type      = "FLUID";
        Viscosity = clm.Viscosity;
      }
      else
      {
        Type      = "SOLID";
      }
    }
    #endregion

    #region Properties

    public double Capacity  { get; private set; }
    public double Conductivity { get; private set; }
    public double Density { get; private set; }
    public string Label { get; set; }
    public string Type { get; private set; }
    public double Viscosity { get; private set; }

    #endregion

    #region IEquatable<Material> Members

    /// <summary>
    /// Viscosity is not compared, so two fluids that differ only in viscosity are equal. Passing a
    /// null other throws when other.Label is read.
    /// </summary>
    public bool Equals(Material other)
    {
      return (LabelNames.OriginalLabel(Label) == LabelNames.OriginalLabel(other.Label) &&
              Type == other.Type &&
              Density == other.Density &&
              Capacity == other.Capacity &&
              Conductivity == other.Conductivity);
    }

    #endregion

    #region ICommandBuilder Members

    public void BuildCommands(IUnitHandler unitHandler, ITag tag, bool useGuid, Commands cmds)
    {
      // The keyword is added with a fresh Guid and no parent, so the tag and useGuid arguments are
      // ignored.
      var materialKeyword = cmds.AddKeyord("MATERIAL", true);

      cmds.SetKey(materialKeyword, "TYPE",         Type);
      cmds.SetKey(materialKeyword, "LABEL",        Label);
      cmds.SetKey(materialKeyword, "CAPACITY",     unitHandler.ConvertToClient(O4WConversionToken.HeatCapacityUnitToken, Capacity), unitHandler.GetSelectedUnit(O4WConversionToken.HeatCapacityUnitToken));
      cmds.SetKey(materialKeyword, "CONDUCTIVITY", unitHandler.ConvertToClient(O4WConversionToken.ConductivityUnitToken, Conductivity), unitHandler.GetSelectedUnit(O4WConversionToken.ConductivityUnitToken));
      cmds.SetKey(materialKeyword, "DENSITY",      unitHandler.ConvertToClient(O4WConversionToken.DensityUnitToken, Density), unitHandler.GetSelectedUnit(O4WConversionToken.DensityUnitToken));

      if (Type == "FLUID")
      {
        cmds.SetKey(materialKeyword, "VISCOSITY", unitHandler.ConvertToClient(O4WConversionToken.ViscosityUnitToken, Viscosity), unitHandler.GetSelectedUnit(O4WConversionToken.ViscosityUnitToken));

        // fixed values
        cmds.SetKey(materialKeyword, "EXPANSION",      unitHandler.ConvertToClient(O4WConversionToken.ThermalExpansionUnitToken,1e-4), unitHandler.GetSelectedUnit(O4WConversionToken.ThermalExpansionUnitToken));
        // The values from EXPANSION onward are constants, not read from the source material, and
        // the emissivities are written without a unit.
        cmds.SetKey(materialKeyword, "RADIATION",      "YES");
        cmds.SetKey(materialKeyword, "INNEREMISSIVITY", 0.5, "");
        cmds.SetKey(materialKeyword, "OUTEREMISSIVITY", 0.5, "");
      }
    }

    #endregion
  }
}
