/*
 * Gathers flow paths with their start and end positions and x/y offsets, and turns them into one
 * ANNULUS command with a COMPONENT child per flow path. Callers first add every flow path, then
 * call BuildCommands. For each component it also builds the Position commands for both ends under
 * the id of that flow path, which is read from the shared tag dictionary.
 */
using System.Collections.Generic;
using OLGACustomProperty.Command;
using SPTToolBox;
using UnitConversion;

namespace O4W.DmlToOlga
{
	class Annulus : ICommandBuilder
	{
		private readonly string m_label;
	    /// <summary>
	    /// Five parallel lists share one index per flow path. AddFlowPath appends to all five at
	    /// once, so they always have the same length.
	    /// </summary>
	    private readonly List<Position> m_endPositions = new List<Position>();
	    private readonly List<string> m_flowPaths = new List<string>();
	    private readonly List<Position> m_startPositions = new List<Position>();
	    private readonly List<double> m_xOffset = new List<double>();
	    private readonly List<double> m_yOffset = new List<double>();

	    public Annulus(string label)
		{
			m_label = label;
		}

		public void AddFlowPath(string flowPath, Position startPos, Position endPos)
		{
			// Offsets default to zero when none are given.
			AddFlowPath(flowPath, startPos, endPos, 0, 0);
		}

		public void AddFlowPath(string flowPath, Position startPos, Position endPos, double xOffset, double yOffset)
		{
			m_flowPaths.Add(flowPath);
			m_startPositions.Add(startPos);
			m_endPositions.Add(endPos);
			m_xOffset.Add(xOffset);
			m_yOffset.Add(yOffset);
		}

		public string Label
		{
			get { return m_label; }
		}

		#region ICommandBuilder Members

		public void BuildCommands(IUnitHandler unitHandler, ITag tag, bool useGuid, Commands cmds)
		{
			string parentId = cmds.AddNC(Token.ANNULUS, true);
			cmds.SetKey(parentId, Token.LABEL, Label);

			for (int i = 0; i < m_flowPaths.Count; i++)
			{
				string componentId = cmds.AddKeyord(Token.COMPONENT, true, parentId);
				cmds.SetKey(componentId, Token.FLOWPATH, m_flowPaths[i]);
				cmds.SetKey(componentId, Token.FROM, m_startPositions[i].Label);
				cmds.SetKey(componentId, Token.TO, m_endPositions[i].Label);
				// Offsets are stored in internal units and converted with the diameter unit token.
				// The selected client unit is written alongside each value.
				cmds.SetKey(componentId, Token.XOFFSET, unitHandler.ConvertToClient(O4WConversionToken.DiameterUnitToken, m_xOffset[i]), unitHandler.GetSelectedUnit(O4WConversionToken.DiameterUnitToken));
				cmds.SetKey(componentId, Token.YOFFSET, unitHandler.ConvertToClient(O4WConversionToken.DiameterUnitToken, m_yOffset[i]), unitHandler.GetSelectedUnit(O4WConversionToken.DiameterUnitToken));

				// The flow path must already be in the tag dictionary under its flowpath key,
				// since this lookup supplies the parent for the positions.
				string flowPathId = tag.TagDictionary[TagDictionaryKeys.GetFlowpathKey(m_flowPaths[i])];
				Tag containerTag = new Tag { ParentTag = flowPathId, TagDictionary = tag.TagDictionary };

				// Positions are built under the flow path's tag, not the annulus, and always with
				// useGuid true.
				m_startPositions[i].BuildCommands(unitHandler, containerTag, true, cmds);
				m_endPositions[i].BuildCommands(unitHandler, containerTag, true, cmds);
			}
		}

		#endregion
	}
}
