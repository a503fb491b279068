/*
 * Writes a plug into the command set as a valve keyword whose opening is held at zero from time
 * zero. The constructor keeps only the plug's inner diameter. BuildCommands adds the valve under
 * the tag's parent and sets its label, converted diameter, pipe and section boundary. It then sets
 * a single opening/time pair and, if one exists, appends the trend data keyword.
 */
using OLGACustomProperty.Command;
using Dml;
using SPTToolBox;
using UnitConversion;

namespace O4W.DmlToOlga
{
    internal class PlugKeyword : PointEquipmentKeywordBase, ICommandBuilder
    {
        /// <summary>
        /// Inner diameter in internal units; converted to the client's selected diameter unit only
        /// inside BuildCommands.
        /// </summary>
        private readonly double _diameter;

        internal PlugKeyword(Plug plug, string label, string pipe, int sectionBoundary) :
            base(plug, Constant.OlgaKeyword.Valve, label, pipe, sectionBoundary)
        {
            _diameter = plug.InnerDiameter;
            Label = label;
        }

        #region ICommandBuilder Members

        public void BuildCommands(IUnitHandler unitHandler, ITag tag, bool useGuid, OLGACustomProperty.Command.Commands cmds)
        {
            var retKeyword = cmds.AddKeyord(Constant.OlgaKeyword.Valve, useGuid, tag.ParentTag);
            cmds.SetKey(retKeyword, Constant.OlgaInstance.LABEL, Label);
            cmds.SetKey(retKeyword, Constant.OlgaInstance.DIAMETER,
                unitHandler.ConvertToClient(O4WConversionToken.DiameterUnitToken, _diameter),
                unitHandler.GetSelectedUnit(O4WConversionToken.DiameterUnitToken));
            cmds.SetKey(retKeyword, Constant.OlgaInstance.PIPE, Pipe);
            // The section boundary index is passed as a double here.
            cmds.SetKey(retKeyword, Constant.OlgaInstance.SECTIONBOUNDARY, (double)Section);
            // One opening of 0.0 paired with one time of 0 gives a valve that is never opened.
            cmds.SetKey(retKeyword, Constant.OlgaInstance.OPENING, 0.0);
            cmds.SetKey(retKeyword, Constant.OlgaInstance.TIME,
                unitHandler.ConvertToClient(O4WConversionToken.TimeUnitToken, 0.0),
                unitHandler.GetSelectedUnit(O4WConversionToken.TimeUnitToken));
            // Trend data is emitted after the valve keys, using the same tag and GUID setting.
            if (TrendDataObj != null)
                TrendDataObj.BuildCommands(unitHandler, tag, useGuid, cmds);
        }

        #endregion
    }
}
