/*
 * Turns a leak from the source model into a LEAK keyword at a pipe section, with its diameter
 * converted to the selected valve-diameter unit and a check valve set. A leak either goes to
 * another position or, when ToPosition is empty, works against a constant back pressure given as a
 * one-point time series at time zero. A controller and trend data are added only when present.
 */
using System.Collections.Generic;
using OLGACustomProperty.Command;
using SPTToolBox;
using UnitConversion;

namespace O4W.DmlToOlga
{
  class LeakKeyword : PointEquipmentKeywordBase, ICommandBuilder
  {
    #region private data members
    private readonly double m_backPressure;
    private readonly double m_diameter;
    /// <summary>
    /// One time point, 0.0, is added in the constructor, so BACKPRESSURE is paired with a single
    /// TIME entry.
    /// </summary>
    readonly List<double> m_time = new List<double>();
    #endregion

    internal LeakKeyword(Dml.Leak leak, string label, string pipe, int section)
        : base(leak, "LEAK", label, pipe, section)
    {
      Label          = label;
      m_backPressure = leak.BackPressure;
      m_time.Add(0.0);
      m_diameter     = leak.InnerDiameter;
      m_ToPosition   = string.Empty;
      // The equilibrium model starts empty and is written as empty unless CritFlowModel is set
      // before BuildCommands.
      m_EquilibriumModel = string.Empty;
    }

    private string m_controller;
    internal string Controller
    {
      get { return m_controller; }
      set { m_controller = value; }
    }
    private string m_EquilibriumModel;
    internal string CritFlowModel
    {
      get { return m_EquilibriumModel; }
      set { m_EquilibriumModel = value; }
    }
    private string m_ToPosition;
    internal string ToPosition
    {
      get { return m_ToPosition; }
      set { m_ToPosition = value; }
    }

    #region ICommandBuilder Members

    public void BuildCommands(IUnitHandler unitHandler,
                              ITag         tag,
                              bool         useGuid,
                              Commands     cmds)
    {
      var leakKeyword = cmds.AddKeyord("LEAK", useGuid, tag.ParentTag);
      cmds.SetKey(leakKeyword, "LABEL",   Label);
      cmds.SetKey(leakKeyword, "PIPE",    Pipe);
      // SECTION is written with an empty unit here, unlike in the gas-lift and inflow-control
      // valve keywords.
      cmds.SetKey(leakKeyword, "SECTION", Section, "");
      cmds.SetKey(leakKeyword, "EQUILIBRIUMMODEL", m_EquilibriumModel);
      cmds.SetKey(leakKeyword, "DIAMETER", unitHandler.ConvertToClient(O4WConversionToken.ValveDiameterUnitToken, m_diameter), unitHandler.GetSelectedUnit(O4WConversionToken.ValveDiameterUnitToken));
      cmds.SetKey(leakKeyword, "CHECKVALVE", "YES");

      // Only one of TOPOSITION or the BACKPRESSURE/TIME pair is written. A null ToPosition is not
      // equal to empty, so it takes the TOPOSITION branch.
      if (m_ToPosition != string.Empty)
      {
        cmds.SetKey(leakKeyword, "TOPOSITION", m_ToPosition);
      }
      else
      {
        cmds.SetKey(leakKeyword, "BACKPRESSURE", unitHandler.ConvertToClient(O4WConversionToken.PressureUnitToken, m_backPressure), unitHandler.GetSelectedUnit(O4WConversionToken.PressureUnitToken));
        cmds.SetKey(leakKeyword, "TIME",         unitHandler.ConvertToClient(O4WConversionToken.TimeUnitToken,     m_time), unitHandler.GetSelectedUnit(O4WConversionToken.TimeUnitToken));
      }

      if (!string.IsNullOrEmpty(m_controller))
      {
        cmds.SetKey(leakKeyword, "CONTROLLER", m_controller);
      }

      // Trend data uses the same tag, so it attaches beside this LEAK keyword rather than under
      // it.
      if (TrendDataObj != null)
      {
        TrendDataObj.BuildCommands(unitHandler, tag, useGuid, cmds);
      }
    }

    #endregion
  }
}
