/*
 * Collects an electric submersible pump's model name, stage count and time-indexed rotational
 * speed table when constructed, and later writes them as an ESPUMP keyword block under the
 * caller's parent tag. The time and speed lists are converted to the client's selected units at
 * build time. Any trend-data keyword held by the base class is built right after the pump block.
 */
using System.Collections.Generic;
using Dml;
using OLGACustomProperty.Command;
using SPTToolBox;
using UnitConversion;

namespace O4W.DmlToOlga
{
  internal class ElectricSubmersiblePumpKeyword : PointEquipmentKeywordBase, ICommandBuilder
  {

    private readonly string _pumpModelName;
    private readonly int _nStages;
    private readonly List<double> _time = new List<double>();
    private readonly List<double> _rotspeed = new List<double>();
    internal ElectricSubmersiblePumpKeyword(ElectricSubmersiblePump electricSubmersiblePump,
                                            string label,
                                            string pipe,
                                            int sectionBoundary)
      : base(electricSubmersiblePump, Ident.ESPUMP, label, pipe, sectionBoundary)
    {
      _pumpModelName = electricSubmersiblePump.PumpModelName;
      _nStages = electricSubmersiblePump.nStages;
      Label = label;
      // Each TimeProperty adds its Property as a time and its Value as a speed, so the two lists
      // stay index-aligned. An empty series yields empty TIME and PREFSPEED keys.
      foreach (TimeProperty model in electricSubmersiblePump.RotationalSpeeds)
      {
        _time.Add(model.Property);
        _rotspeed.Add(model.Value);
      }
    }

    public void BuildCommands(IUnitHandler unitHandler,
                              ITag tag,
                              bool useGuid,
                              Commands cmds)
    {
      string blockTag = cmds.AddKeyord(Ident.ESPUMP, useGuid, tag.ParentTag);
      cmds.SetKey(blockTag, Ident.LABEL, Label);
      cmds.SetKey(blockTag, Ident.PUMPMODEL, _pumpModelName);
      cmds.SetKey(blockTag, Ident.NSTAGES, _nStages);
      cmds.SetKey(blockTag, Ident.PIPE, Pipe);
      cmds.SetKey(blockTag, Ident.SECTIONBOUNDARY, Section);
      // The unit name comes from the same token as the conversion, so the values and the unit
      // label always match.
      cmds.SetKey(blockTag, Ident.TIME, unitHandler.ConvertToClient(O4WConversionToken.TimeUnitToken, _time), unitHandler.GetSelectedUnit(O4WConversionToken.TimeUnitToken));
      cmds.SetKey(blockTag, Ident.PREFSPEED, unitHandler.ConvertToClient(O4WConversionToken.AngularVelocityUnitToken, _rotspeed), unitHandler.GetSelectedUnit(O4WConversionToken.AngularVelocityUnitToken));

      if (TrendDataObj != null)
      {
        TrendDataObj.BuildCommands(unitHandler, tag, useGuid, cmds);
      }
    }
  }
}
