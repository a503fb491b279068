/*
 * Emits a manual CONTROLLER keyword under the SYSTEM instance with fixed values: signal range 0 to
 * 1, setpoint 1 and time 0.
 */
using OLGACustomProperty.Command;
using SPTToolBox;
using UnitConversion;

namespace O4W.DmlToOlga
{
	class ControllerKeyword : IObjectWithLabel, ICommandBuilder
	{
		public ControllerKeyword(string label)
		{
			Label = label;
		}

		public string Label { get; set; }

		/// <summary>
		/// The counter is static, so numbering is shared by all instances.
		/// </summary>
		private static int _counter;

        public static int NextControllerNumber
		{
			get
			{
				// Returns the current value and then increments it, so the first read gives 0 and
				// the next gives 1.
				return _counter++;

			}
		}

		#region ICommandBuilder Members

		public void BuildCommands(IUnitHandler unitHandler, ITag tag, bool useGuid, Commands cmds)
		{
			string id = cmds.AddKeyord(Token.CONTROLLER, true, StaticInstanceId_e.SYSTEM);
			cmds.SetKey(id, Token.LABEL, Label);
			cmds.SetKey(id, Token.TYPE, Token.MANUAL);
			cmds.SetKey(id, Token.MAXSIGNAL, "1");
			cmds.SetKey(id, Token.MINSIGNAL, "0");
			cmds.SetKey(id, Token.TIME, "0");
			cmds.SetKey(id, Token.SETPOINT, "1");
		}

		#endregion
	}
}
