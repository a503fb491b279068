/*
 * Emits a BRANCH keyword under the parent tag and sets its FLUID key, or clears that key when no
 * fluid is given.
 */
using OLGACustomProperty.Command;
using SPTToolBox;
using UnitConversion;

namespace O4W.DmlToOlga
{
	class Branch : ICommandBuilder
	{
		private readonly string m_fluid;
		private readonly string m_label;

		public Branch(string label, string fluid)
		{
			m_label = label;
			m_fluid = fluid;
		}

		public string Fluid
		{
			get { return m_fluid; }
		}

		public string Label
		{
			get { return m_label; }
		}
    
		#region ICommandBuilder Members

		public void BuildCommands(IUnitHandler unitHandler, ITag tag, bool useGuid, Commands cmds)
		{
			string id = cmds.AddKeyord(Token.BRANCH, useGuid, tag.ParentTag);

			// Both null and empty fluid clear the key, and the early return keeps an empty value
			// from being written.
			if(string.IsNullOrEmpty(Fluid))
			{
				cmds.ClearKey(id, Token.FLUID);
				return;
			}

			cmds.SetKey(id, Token.FLUID, Fluid);
		}

		#endregion
	}
}
