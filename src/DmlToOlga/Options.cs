/*
 * Holds the case-wide options (steady state, drilling, phase and inhibitor) and writes them as one
 * OPTIONS keyword at a fixed ungrouped instance. Values come either from the source conversion
 * settings through SetOptions or from an existing model through ConstructFromOlgaData.
 * ConstructFromOlgaData reports false when a read fails or a STEADYSTATE or DRILLING value is not
 * recognised.
 */
using System;
using OLGACustomProperty.Command;
using SPTToolBox;
using UnitConversion;

namespace O4W.DmlToOlga
{
  class Options : ICommandBuilder,
                  IConstructFromOlgaData
  {
    public enum Phase_e
    {
      NotGiven,
      Two,
      Three
    }

    /// <summary>
    /// Defaults: steady state on, drilling and inhibitor off, phase not given, and COMPOSITIONAL
    /// written as OFF.
    /// </summary>
    public Options()
    {
      UseSteadyState  = true;
      UseDrilling     = false;
      Phase           = Phase_e.NotGiven;
      UseInhibitor    = false;
      CompositionalReset = "OFF";
    }

    #region Methods
    /// <summary>
    /// Phase and CompositionalReset keep their current values.
    /// </summary>
    public void SetOptions(Dml.O4WDataConversion i_conversion)
    {
      UseSteadyState  = i_conversion.UseSteadyStateCalc;
      UseDrilling     = i_conversion.UseDrillingFluid;
      UseInhibitor    = i_conversion.UseInhibitor;
      Inhibitor       = i_conversion.Inhibitor;
    }
    #endregion

    #region IConstructFromOlgaData members
    /// <summary>
    /// Every key is read even after an earlier failure, so each recognised value is still applied
    /// and success only records whether all of them were valid.
    /// </summary>
    public bool ConstructFromOlgaData(IOlgaDataReader olgaDataReader)
    {
      var success = true;

      string steadyStateSetting;
      success &= olgaDataReader.GetKeyValueFromSingleton ("OPTIONS", "STEADYSTATE", out steadyStateSetting);
      if ( steadyStateSetting == "ON" )
      {
        UseSteadyState = true;
      }
      else if ( steadyStateSetting == "OFF" )
      {
        UseSteadyState = false;
      }
      else
      {
        success = false;
      }
      
      string drillingSetting;
      success &= olgaDataReader.GetKeyValueFromSingleton ("OPTIONS", "DRILLING", out drillingSetting);
      if ( drillingSetting == "ON" )
      {
        UseDrilling = true;
      }
      else if ( drillingSetting == "OFF" )
      {
        UseDrilling = false;
      }
      else
      {
        success = false;
      }
      
      // UseInhibitor is assumed true and reset only when COMPOSITIONAL is not MEG, MEOH or ETOH.
      // That other value is kept in CompositionalReset, so BuildCommands writes it back unchanged,
      // and it does not set success to false.
      UseInhibitor = true;
      string compositionalSetting;
      success &= olgaDataReader.GetKeyValueFromSingleton("OPTIONS",
                                                         "COMPOSITIONAL",
                                                         out compositionalSetting);
      if (compositionalSetting == "MEG")
      {
        Inhibitor = Dml.InhibitorTypeDef.MEG;
      }
      else if (compositionalSetting == "MEOH")
      {
        Inhibitor = Dml.InhibitorTypeDef.MEOH;
      }
      else if (compositionalSetting == "ETOH")
      {
        Inhibitor = Dml.InhibitorTypeDef.ETOH;
      }
      else
      {
        UseInhibitor = false;
        CompositionalReset = compositionalSetting;
      }
      return success;
    }
    #endregion
    #region ICommandBuilder Members

    public bool UseDrilling { get; private set; }
    public Dml.InhibitorTypeDef Inhibitor { get; private set; }
    public Phase_e Phase { get; set; }
    public bool UseInhibitor { get; private set; }
    public bool UseSteadyState { get; private set; }

    public string CompositionalReset { get; private set; }

    public void BuildCommands(IUnitHandler unitHandler, ITag tag, bool useGuid, Commands cmds)
    {
      // useGuid and tag are ignored: OPTIONS is a single keyword at a fixed instance id.
      var optionKeyword = cmds.AddKeyord("OPTIONS", false, StaticInstanceId_e.UngroupedFix);

      cmds.SetKey(optionKeyword, "STEADYSTATE", UseSteadyState ? "ON" : "OFF");
      cmds.SetKey(optionKeyword, "DRILLING",    UseDrilling ? "ON" : "OFF");
      // PHASE is written only when it is set; otherwise the key is neither set nor cleared.
      if (Phase != Phase_e.NotGiven)
      {
        cmds.SetKey(optionKeyword, "PHASE",  Phase.ToString().ToUpper());
      }
      cmds.SetKey(optionKeyword, "COMPOSITIONAL",     UseInhibitor ? Inhibitor.ToString().ToUpper() : CompositionalReset);
    }

    #endregion
  }
}
