/*
 * Connects one terminal of a flow path to a node. Both ids come from the tag dictionary, so the
 * flow path and the node must be registered there before BuildCommands runs.
 */
using OLGACustomProperty.Command;
using SPTToolBox;
using UnitConversion;

namespace O4W.DmlToOlga
{
	class Connection : ICommandBuilder
	{
		public Connection(string flowPath, string node, FlowTermName_e flowTermName)
		{
			FlowPath = flowPath;
			Node = node;
			FlowTermName = flowTermName;
		}

		public string FlowPath { get; private set; }

		public string Node { get; private set; }

		public FlowTermName_e FlowTermName { get; private set; }

		#region ICommandBuilder Members

		public void BuildCommands(IUnitHandler unitHandler, ITag tag, bool useGuid, Commands cmds)
		{
			string flowpathId = tag.TagDictionary[TagDictionaryKeys.GetFlowpathKey(FlowPath)];
			string nodeId = tag.TagDictionary[TagDictionaryKeys.GetNodeKey(Node)];
			// FlowTermName selects which end of the flow path is joined to the node.
			cmds.FlowConnect(flowpathId, FlowTermName, nodeId);
		}

		#endregion
	}
}
