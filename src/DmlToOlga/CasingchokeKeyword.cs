/*
 * Turns a Dml casing choke into a VALVE keyword. The constructor copies the inner diameter, the
 * size flag, the critical flow model and the opening table. BuildCommands writes the valve's keys
 * and then the trend data, if any.
 */
using O4W.DataViewLayer;
using OLGACustomProperty.Command;
using SPTToolBox;
using UnitConversion;

namespace O4W.DmlToOlga
{
	class CasingchokeKeyword : PointEquipmentKeywordBase, ICommandBuilder
	{
		private readonly double m_diameter;
		private readonly bool m_ValveSize; 
		/// <summary>
		/// m_opening and m_time are filled pairwise from the same Opening entries, so index i of
		/// each describes one table row.
		/// </summary>
		private readonly System.Collections.Generic.List<double> m_opening = new System.Collections.Generic.List<double>();
		private readonly System.Collections.Generic.List<double> m_time = new System.Collections.Generic.List<double>();

		internal CasingchokeKeyword(Dml.Casingchoke casingchoke, string label, string pipe, int sectionBoundary) : 
            base(casingchoke, Token.VALVE, label, pipe, sectionBoundary)
		{
			CritFlowModel = casingchoke.CritFlowModel.ToString();
			foreach (var timeProperty in casingchoke.Opening)
			{				
				// Value is the opening and Property is its time, so each entry adds one element to
				// each list.
				m_opening.Add(timeProperty.Value);
				m_time.Add(timeProperty.Property);
			}

			m_diameter = casingchoke.InnerDiameter;
			Label = label;
			m_ValveSize = casingchoke.Size;

		}

		internal string CritFlowModel { get; set; }


		#region ICommandBuilder Members

		public void BuildCommands(IUnitHandler unitHandler, ITag tag, bool useGuid, Commands cmds)
		{
            string id = cmds.AddKeyord(Token.VALVE, useGuid, tag.ParentTag);
            cmds.SetKey(id, Token.LABEL, Label);
           cmds.SetKey(id, Token.DIAMETER, unitHandler.ConvertToClient(O4WConversionToken.ValveDiameterUnitToken, m_diameter), unitHandler.GetSelectedUnit(O4WConversionToken.ValveDiameterUnitToken));
            cmds.SetKey(id, Token.PIPE, Pipe);
			// The critical flow model text is written as the EQUILIBRIUMMODEL key.
			cmds.SetKey(id, Token.EQUILIBRIUMMODEL, CritFlowModel);
            cmds.SetKey(id, Token.SECTIONBOUNDARY, Section);
            // When the size flag is set, the opening values are treated as sizes in valve-diameter
            // units and written as SIZE. Otherwise they are written as OPENING with an empty unit.
            if (m_ValveSize == true)
                cmds.SetKey(id, Token.SIZE, unitHandler.ConvertToClient(O4WConversionToken.ValveDiameterUnitToken, m_opening), unitHandler.GetSelectedUnit(O4WConversionToken.ValveDiameterUnitToken));
            else
                cmds.SetKey(id, Token.OPENING, m_opening, "");
			cmds.SetKey(id, Token.TIME, unitHandler.ConvertToClient(O4WConversionToken.TimeUnitToken, m_time), unitHandler.GetSelectedUnit(O4WConversionToken.TimeUnitToken));

            // Trend data is built with the same parent tag and useGuid as the valve.
            if (TrendDataObj != null)
            {
                TrendDataObj.BuildCommands(unitHandler, tag, useGuid, cmds);
            }
        }
		#endregion
	}
}
