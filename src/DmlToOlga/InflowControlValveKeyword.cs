/*
 * Turns an inflow control valve from the source model into a LEAK keyword at a pipe section. It
 * carries a discharge coefficient and a diameter converted to the selected valve-diameter unit.
 * Unlike the gas-lift valve, it requires a target position.
 */
using OLGACustomProperty.Command;
using SPTToolBox;
using UnitConversion;

namespace O4W.DmlToOlga
{
  class InflowControlValveKeyword : PointEquipmentKeywordBase, ICommandBuilder
  {
    #region Construction
    internal InflowControlValveKeyword(Dml.InflowControlValve inflowControlValve, string label, string pipe, int section)
      : base(inflowControlValve, "LEAK", label, pipe, section)
    {
      Label         = label;
      CD            = inflowControlValve.CD;
      Diameter      = inflowControlValve.InnerDiameter;
      CritFlowModel = inflowControlValve.CritFlowModel.ToString();
      // ToPosition starts empty and must be set before BuildCommands, or the build throws.
      ToPosition    = string.Empty;
    }
    #endregion

    #region Properties
    internal string CritFlowModel { get; private set; }
    internal string ToPosition { get; set; }
    internal double CD { get; private set; }
    internal double Diameter { get; private set; }
    #endregion

    #region BuildCommands
    public void BuildCommands(IUnitHandler unitHandler,
      ITag         tag,
      bool         useGuid,
      Commands     cmds)
    {
      var leakKeyword = cmds.AddKeyord("LEAK", useGuid, tag.ParentTag);
      cmds.SetKey(leakKeyword, "LABEL",   Label);
      cmds.SetKey(leakKeyword, "PIPE",    Pipe);
      cmds.SetKey(leakKeyword, "SECTION", Section);
      cmds.SetKey(leakKeyword, "EQUILIBRIUMMODEL", CritFlowModel);
      // CD is written as is, with no conversion and an empty unit.
      cmds.SetKey(leakKeyword, "CD", CD, "");
      cmds.SetKey(leakKeyword, "DIAMETER", unitHandler.ConvertToClient(O4WConversionToken.ValveDiameterUnitToken, Diameter), unitHandler.GetSelectedUnit(O4WConversionToken.ValveDiameterUnitToken));
      // The exception is thrown after the earlier keys were set, so cmds already holds a partly
      // filled LEAK keyword at that point.
      if (ToPosition != string.Empty)
      {
        cmds.SetKey(leakKeyword, "TOPOSITION", ToPosition);
      }
      else
      {
        throw new System.Exception("TOPOSITION of ICV cannot be empty.");
      }

      // Trend data uses the same tag, so it sits beside this LEAK keyword under the same parent.
      if (TrendDataObj != null)
      {
        TrendDataObj.BuildCommands(unitHandler, tag, useGuid, cmds);
      }
    }
    #endregion
  }
}
