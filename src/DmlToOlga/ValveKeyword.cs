/*
 * Writes a valve as a VALVE keyword with its critical flow model, diameter and an
 * opening-over-time schedule. The constructor splits each TimeProperty of the valve's opening into
 * parallel opening and time lists. BuildCommands writes the schedule as either SIZE or OPENING,
 * depending on the valve's Size flag, followed by the converted times and any trend data.
 */
using System;
using System.Collections.Generic;
using OLGACustomProperty.Command;
using Dml;
using SPTToolBox;
using UnitConversion;

namespace O4W.DmlToOlga
{
    internal class ValveKeyword : PointEquipmentKeywordBase, ICommandBuilder
    {
        private readonly double m_diameter;

        private readonly List<double> m_opening = new List<double>();

        private readonly List<double> m_time = new List<double>();
        private readonly bool m_ValveSize;

        internal ValveKeyword(Valve valve, string label, string pipe, int sectionBoundary) :
            base(valve, Constant.OlgaKeyword.Valve, label, pipe, sectionBoundary)
        {
            CritFlowModel = valve.CritFlowModel.ToString();
            // Value feeds the opening list and Property feeds the time list. Both lists have one
            // entry per property, in the same order.
            foreach (TimeProperty property in valve.Opening)
            {
                m_opening.Add(property.Value);
                m_time.Add(property.Property);
            }
            m_diameter = valve.InnerDiameter;
            Label = label;
            m_ValveSize = valve.Size;
        }

        internal string CritFlowModel { get; set; }
        #region ICommandBuilder Members

        public void BuildCommands(IUnitHandler unitHandler, ITag tag, bool useGuid, Commands cmds)
        {
            String key;

            key = cmds.AddKeyord(Constant.OlgaKeyword.Valve, useGuid, tag.ParentTag);
            cmds.SetKey(key, Constant.OlgaInstance.LABEL, Label);
            // The valve diameter token is used, not the pipe diameter token, so the unit can
            // differ from the pipe's.
            cmds.SetKey(key, Constant.OlgaInstance.DIAMETER,
                unitHandler.ConvertToClient(O4WConversionToken.ValveDiameterUnitToken, m_diameter),
                unitHandler.GetSelectedUnit(O4WConversionToken.ValveDiameterUnitToken));
            cmds.SetKey(key, Constant.OlgaInstance.PIPE, Pipe);
            cmds.SetKey(key, Constant.OlgaInstance.EQUILIBRIUMMODEL, CritFlowModel);
            cmds.SetKey(key, Constant.OlgaInstance.SECTIONBOUNDARY, Section);
            // With Size set, the schedule values are converted with the valve diameter unit and
            // written as SIZE; otherwise they go out unconverted as OPENING.
            if (m_ValveSize)
            {
                cmds.SetKey(key, Constant.OlgaInstance.SIZE,
                    unitHandler.ConvertToClient(O4WConversionToken.ValveDiameterUnitToken, m_opening),
                    unitHandler.GetSelectedUnit(O4WConversionToken.ValveDiameterUnitToken));
            }
            else
            {
                cmds.SetKey(key, Constant.OlgaInstance.OPENING,
                    m_opening);
            }

            // Times are converted as one list with the time token, matching the schedule entry by
            // entry.
            cmds.SetKey(key, Constant.OlgaInstance.TIME,
                        unitHandler.ConvertToClient(O4WConversionToken.TimeUnitToken, m_time),
                        unitHandler.GetSelectedUnit(O4WConversionToken.TimeUnitToken));
            if (TrendDataObj != null)
                TrendDataObj.BuildCommands(unitHandler, tag, useGuid, cmds);
        }

        #endregion
    }
}
