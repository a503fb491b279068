/*
 * Holds per-section initial values for temperature, pressure, void fraction, water cut and mass
 * flow, and writes them as one INITIALCONDITIONS keyword under the tag's parent.
 * ConstructDividedInitialConditions cuts a run of sections out of the full lists, so each piece
 * gets only its own values. Each list is written only when it is present. A non-empty Feed
 * replaces void fraction and water cut with a single feed at mass fraction 1.
 */
using System;
using System.Collections.Generic;
using OLGACustomProperty.Command;
using SPTToolBox;
using UnitConversion;

namespace O4W.DmlToOlga
{
  class InitialConditions : ICommandBuilder
  {
    #region private data members

    /// <summary>
    /// Any of these lists may be null, and BuildCommands then skips that key. The mass-flow list
    /// can hold one extra entry at the end, which ConstructDividedInitialConditions treats as the
    /// outlet node's value.
    /// </summary>
    readonly List<double> m_MassflowInitials     = null;
    readonly List<double> m_Pinitials            = null;
    readonly List<double> m_Tinitials            = null;
    readonly List<double> m_VoidFractionInitials = null;
    readonly List<double> m_WatercutInitials     = null;

    /// <summary>
    /// Used as the predicate for FindIndex in UseThreePhase.
    /// </summary>
    public static bool IsGreaterThanZero(double i_val)
    {
      return i_val > 0.0;
    }

    #endregion private data members

    public InitialConditions(
        List<double> i_Tinitials,
        List<double> i_Pinitials,
        List<double> i_VoidFractionInitials,
        List<double> i_WatercutInitials,
        List<double> i_MassflowInitials)
    {
      m_Tinitials            = i_Tinitials;
      m_Pinitials            = i_Pinitials;
      m_VoidFractionInitials = i_VoidFractionInitials;
      m_MassflowInitials     = i_MassflowInitials;
      m_WatercutInitials     = i_WatercutInitials;
    }

    /// <summary>
    /// Copies entries startSection through startSection+numbOfSect-1 from every list. All five
    /// lists must be non-null and long enough, or indexing throws. Pipes and Feed are not carried
    /// over to the result.
    /// </summary>
    public InitialConditions ConstructDividedInitialConditions(int startSection,
                                                               int numbOfSect)
    {
      var tInitials       = new List<double>();
      var pInitials       = new List<double>();
      var voidInitials    = new List<double>();
      var massFlowInitals = new List<double>();
      var waterCutInitals = new List<double>();

      for (var i = startSection; i < startSection + numbOfSect; i++)
      {
        tInitials.Add(m_Tinitials[i]);
        pInitials.Add(m_Pinitials[i]);
        voidInitials.Add(m_VoidFractionInitials[i]);
        massFlowInitals.Add(m_MassflowInitials[i]);
        waterCutInitals.Add(m_WatercutInitials[i]);
      }
      // Get MassFlow for outlet node
      if (startSection + numbOfSect == m_MassflowInitials.Count - 1)
      {
        massFlowInitals.Add((m_MassflowInitials[startSection + numbOfSect]));
      }
      return new InitialConditions(
          tInitials,
          pInitials,
          voidInitials,
          waterCutInitals,
          massFlowInitals);
    }

    #region properties

    string m_Feed                 = null;
    List<string> m_Pipes          = null;

    public string Feed
    {
      get { return m_Feed; }
      set { m_Feed = value; }
    }

    public List<string> Pipes
    {
      get { return m_Pipes; }
      set { m_Pipes = value; }
    }

    /// <summary>
    /// True when the water cut has any entry above zero. False when the list is null, empty, or
    /// holds only zero or negative values.
    /// </summary>
    public bool UseThreePhase
    {
      get
      {
        var useThreePhase = false;

        if (m_WatercutInitials != null)
        {
          useThreePhase = (m_WatercutInitials.FindIndex(IsGreaterThanZero) >= 0);
        }
        return useThreePhase;
      }
    }

    #endregion properties

    #region ICommandBuilder Members

    public void BuildCommands(IUnitHandler unitHandler,
                              ITag         tag,
                              bool         useGuid,
                              Commands     cmds)
    {
      var initialContitionsKeyword = cmds.AddKeyord(
                                    "INITIALCONDITIONS",
                                    useGuid,
                                    tag.ParentTag);
      if (m_Pipes != null)
      {
        cmds.SetKey(initialContitionsKeyword, "PIPE", m_Pipes);
      }
      if (m_Tinitials != null)
      {
        cmds.SetKey(initialContitionsKeyword, "TEMPERATURE", unitHandler.ConvertToClient(O4WConversionToken.TemperatureUnitToken, m_Tinitials), unitHandler.GetSelectedUnit(O4WConversionToken.TemperatureUnitToken));
      }
      if (m_Pinitials != null)
      {
        cmds.SetKey(initialContitionsKeyword, "PRESSURE", unitHandler.ConvertToClient(O4WConversionToken.PressureUnitToken, m_Pinitials), unitHandler.GetSelectedUnit(O4WConversionToken.PressureUnitToken));
      }
      if (m_MassflowInitials != null)
      {
        cmds.SetKey(initialContitionsKeyword, "MASSFLOW", unitHandler.ConvertToClient(O4WConversionToken.MassFlowUnitToken, m_MassflowInitials), unitHandler.GetSelectedUnit(O4WConversionToken.MassFlowUnitToken));
      }
      // A feed name overrides the fraction input: void fraction and water cut are cleared even if
      // their lists are set. The feed's mass fraction is a fixed 1.0, converted to the fraction
      // unit.
      if (!String.IsNullOrEmpty(m_Feed))
      {
        cmds.ClearKey(initialContitionsKeyword, "VOIDFRACTION");
        cmds.ClearKey(initialContitionsKeyword, "WATERCUT");
        cmds.SetKey(initialContitionsKeyword, "FEEDNAME", m_Feed);
        cmds.SetKey(initialContitionsKeyword, "FEEDMASSFRACTION", unitHandler.ConvertToClient(O4WConversionToken.FractionUnitToken, 1.0), unitHandler.GetSelectedUnit(O4WConversionToken.FractionUnitToken));
      }
      else
      {
        // Without a feed, any feed keys are cleared, so the fraction lists are the only
        // composition input.
        cmds.ClearKey(initialContitionsKeyword, "FEEDNAME");
        cmds.ClearKey(initialContitionsKeyword, "FEEDMASSFRACTION");

        if (m_VoidFractionInitials != null)
        {
          cmds.SetKey(initialContitionsKeyword, "VOIDFRACTION", unitHandler.ConvertToClient(O4WConversionToken.FractionUnitToken, m_VoidFractionInitials), unitHandler.GetSelectedUnit(O4WConversionToken.FractionUnitToken));
        }
        if (m_WatercutInitials != null)
        {
          cmds.SetKey(initialContitionsKeyword, "WATERCUT", unitHandler.ConvertToClient(O4WConversionToken.FractionUnitToken, m_WatercutInitials), unitHandler.GetSelectedUnit(O4WConversionToken.FractionUnitToken));
        }
      }
    }
    #endregion
  }
}
