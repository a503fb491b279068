/*
 * Holds the list of output variables for one PROFILEDATA keyword and writes them under the tag's
 * parent.
 */
using System.Collections.Generic;
using OLGACustomProperty.Command;
using SPTToolBox;
using UnitConversion;

namespace O4W.DmlToOlga
{
    internal class ProfileData : ICommandBuilder
    {
        private readonly List<ValueUnit> m_variables;

        /// <summary>
        /// The list is kept as given, not copied, so the caller's later changes show up in
        /// Variables.
        /// </summary>
        public ProfileData(List<ValueUnit> i_variables)
        {
            m_variables = i_variables;
        }

        /// <summary>
        /// Each string is wrapped in its own ValueUnit, in the same order.
        /// </summary>
        public ProfileData(string[] i_variables)
        {
            m_variables = new List<ValueUnit>();

            foreach (string v in i_variables)
            {
                m_variables.Add(new ValueUnit(v));
            }
        }

        public List<ValueUnit> Variables
        {
            get { return m_variables; }
        }

        #region ICommandBuilder Members

        public void BuildCommands(IUnitHandler unitHandler, ITag tag, bool useGuid, Commands cmds)
        {
            var keyWord = cmds.AddKeyord(Constant.OlgaKeyword.ProfileData, useGuid, tag.ParentTag);
            cmds.SetOutputVariables(keyWord, Constant.OlgaInstance.VARIABLE, Variables);
        }

        #endregion
    }
}
