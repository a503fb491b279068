/*
 * Turns a Dml check valve into a CHECKVALVE keyword with label, pipe, section boundary and flow
 * direction, followed by its trend data when present.
 */
using O4W.DataViewLayer;
using OLGACustomProperty.Command;
using SPTToolBox;
using UnitConversion;

namespace O4W.DmlToOlga
{
	class CheckValveKeyword : PointEquipmentKeywordBase, ICommandBuilder
	{
		private readonly bool _direction;

		internal CheckValveKeyword(Dml.CheckValve checkValve, string label, string pipe, int sectionBoundary) : 
            base(checkValve, Token.CHECKVALVE, label, pipe, sectionBoundary)
		{
			_direction = checkValve.Direction;
			Label = label;
		}

		#region ICommandBuilder Members

		public void BuildCommands(IUnitHandler unitHandler, ITag tag, bool useGuid, Commands cmds)
		{
			string id = cmds.AddKeyord(Token.CHECKVALVE, useGuid, tag.ParentTag);
			cmds.SetKey(id, Token.LABEL, Label);
			cmds.SetKey(id, Token.PIPE, Pipe);
			cmds.SetKey(id, Token.SECTIONBOUNDARY, Section);
			// The boolean direction maps to the POSITIVE token when true and to NEGATIVE when
			// false.
			cmds.SetKey(id, Token.DIRECTION, _direction ? Token.POSITIVE : Token.NEGATIVE);

		    // Trend data reuses the caller's tag and useGuid.
		    if (TrendDataObj != null)
		    {
		        TrendDataObj.BuildCommands(unitHandler, tag, useGuid, cmds);
		    }


		}

		#endregion
	}
}
