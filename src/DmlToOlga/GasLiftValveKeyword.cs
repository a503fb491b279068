/*
 * Turns a gas-lift valve from the source model into a LEAK keyword with VALVETYPE GASLIFTVALVE at
 * a pipe section. The constructor copies the valve's settings. BuildCommands writes them under the
 * tag's parent, converts the test-rack opening pressure to the selected pressure unit, and then
 * lets any trend-data object from the base class add its own commands.
 */
using OLGACustomProperty.Command;
using SPTToolBox;
using UnitConversion;

namespace O4W.DmlToOlga
{
  class GasLiftValveKeyword : PointEquipmentKeywordBase, ICommandBuilder
  {
    internal GasLiftValveKeyword(Dml.GasLiftValve gasLiftValve, string label, string pipe, int section)
      : base(gasLiftValve, "LEAK", label, pipe, section)
    {
      Label                    = label;
      CritFlowModel            = gasLiftValve.CritFlowModel.ToString();
      GasliftvalveTypeName     = gasLiftValve.TypeName;
      ChokeSize                = gasLiftValve.ChokeSize;
      PortSize                 = gasLiftValve.PortSize;
      Correlation              = gasLiftValve.Correlation;
      TestRackOpeningPressure  = gasLiftValve.TestRackOpeningPressure;
      // ToPosition starts empty, and unlike in the inflow control valve it is written even when
      // empty. Any other value must be set before BuildCommands.
      ToPosition               = string.Empty;
    }

    internal string CritFlowModel { get; set; }

    internal string ToPosition { get; set; }

    internal string GasliftvalveTypeName { get; set; }

    internal string ChokeSize { get; set; }

    internal string PortSize { get; set; }

    internal string Correlation { get; set; }

    internal double TestRackOpeningPressure { get; set; }

    #region ICommandBuilder Members

    public void BuildCommands(IUnitHandler unitHandler,
                              ITag         tag,
                              bool         useGuid,
                              Commands     cmds)
    {
      var leakKeyword = cmds.AddKeyord("LEAK", useGuid, tag.ParentTag);
      cmds.SetKey(leakKeyword, "VALVETYPE", "GASLIFTVALVE");
      cmds.SetKey(leakKeyword, "LABEL",     Label);
      cmds.SetKey(leakKeyword, "PIPE",      Pipe);
      cmds.SetKey(leakKeyword, "SECTION",   Section);
      cmds.SetKey(leakKeyword, "EQUILIBRIUMMODEL", CritFlowModel);

      // These two keys are fixed for every gas-lift valve: the check valve is always on.
      cmds.SetKey(leakKeyword, "CHECKVALVE", "YES");
      cmds.SetKey(leakKeyword, "TOPOSITION", ToPosition);

      cmds.SetKey(leakKeyword, "GASLIFTVALVE", GasliftvalveTypeName);

      cmds.SetKey(leakKeyword, "CHOKESIZE", ChokeSize);
      cmds.SetKey(leakKeyword, "PORTSIZE", PortSize);

      // TestRackOpeningPressure is held in internal units and converted here. The unit passed with
      // it is the one the user selected.
      cmds.SetKey(leakKeyword, "PTRO", unitHandler.ConvertToClient(O4WConversionToken.PressureUnitToken, TestRackOpeningPressure), unitHandler.GetSelectedUnit(O4WConversionToken.PressureUnitToken));

      cmds.SetKey(leakKeyword, "CORRELATION", Correlation);

      // Trend data is built with the same tag, so it attaches to the same parent as this LEAK
      // keyword, not under it.
      if (TrendDataObj != null)
      {
        TrendDataObj.BuildCommands(unitHandler, tag, useGuid, cmds);
      }
    }

    #endregion
  }
}
