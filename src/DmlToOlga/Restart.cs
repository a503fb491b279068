/*
 * Adds a RESTART keyword as a static instance; the tag and GUID arguments are not used.
 */
using OLGACustomProperty.Command;
using SPTToolBox;
using UnitConversion;

namespace O4W.DmlToOlga
{
    internal class Restart : ICommandBuilder
    {
        #region ICommandBuilder Members

        public void BuildCommands(IUnitHandler unitHandler, ITag tag, bool useGuid, Commands cmds)
        {
            cmds.AddKeyord(Constant.OlgaKeyword.Restart, false, StaticInstanceId_e.STATIC_INSTANCE);
        }

        #endregion
    }
}
