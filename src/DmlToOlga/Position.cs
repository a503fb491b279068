/*
 * Names a point on a pipe by pipe label and section index and writes it as a POSITION keyword. The
 * index is written under either a section or a section-boundary key, chosen at construction.
 * FlowPath is stored but not written by BuildCommands.
 */
using OLGACustomProperty.Command;
using SPTToolBox;
using UnitConversion;

namespace O4W.DmlToOlga
{
    internal class Position : IObjectWithLabel, ICommandBuilder, ILabel
    {
        /// <summary>
        /// False unless the five-argument constructor is given true; it selects the key used for
        /// Section.
        /// </summary>
        private readonly bool _isSectionBoundary;

        public Position(string label, string flowPath, string pipe, int section)
        {
            Label = label;
            FlowPath = flowPath;
            Pipe = pipe;
            Section = section;
            _isSectionBoundary = false;
        }

        public Position(string label, string flowPath, string pipe, int section, bool isSectionBoundary)
        {
            Label = label;
            FlowPath = flowPath;
            Pipe = pipe;
            Section = section;
            _isSectionBoundary = isSectionBoundary;
        }

        public string FlowPath { get; private set; }
        public string Label { get; set; }
        public string Pipe { get; private set; }
        public int Section { get; private set; }

        #region ICommandBuilder Members

        public void BuildCommands(IUnitHandler unitHandler, ITag tag, bool useGuid, Commands cmds)
        {
            var position = cmds.AddKeyord(Constant.OlgaKeyword.Position, useGuid, tag.ParentTag);
            cmds.SetKey(position, Constant.OlgaInstance.LABEL, Label);
            cmds.SetKey(position, Constant.OlgaInstance.PIPE, Pipe);
            // E.g. Section 3 with the flag set writes SECTIONBOUNDARY = 3, and without it writes
            // SECTION = 3.
            cmds.SetKey(position, _isSectionBoundary ? Constant.OlgaInstance.SECTIONBOUNDARY : Constant.OlgaInstance.SECTION, Section);
        }

        #endregion
    }
}
