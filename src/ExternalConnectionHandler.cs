using System.Collections.Generic;
using OLGACustomProperty.Command;
using SPTToolBox;
using UnitConversion;

namespace O4W
{
    /// <summary>
    /// Keeps the connections between this well's flow paths and nodes of other objects in the
    /// host model. Regeneration removes the well's objects, so the connections are read on focus
    /// and emitted again, by flow path label, after the well's own commands.
    /// </summary>
    internal class ExternalConnectionHandler : ICommandBuilder
    {
        private readonly Manager _manager;
        private readonly List<KeyValuePair<string, KeyValuePair<FlowTermName_e, string>>> _connections =
            new List<KeyValuePair<string, KeyValuePair<FlowTermName_e, string>>>();

        public ExternalConnectionHandler(Manager manager)
        {
            _manager = manager;
        }

        public bool ConstructFromOlgaData(IOlgaDataReader reader)
        {
            _connections.Clear();
            var ownerId = _manager.InstanceID.ToString();
            foreach (var flowpathTag in reader.GetNCTags("FLOWPATH"))
            {
                if (reader.GetForeignOwnerIDForNC(flowpathTag) != ownerId)
                    continue;
                foreach (var connection in reader.GetFlowConnections(flowpathTag))
                {
                    if (reader.GetForeignOwnerIDForNC(connection.Value) != ownerId)
                        _connections.Add(new KeyValuePair<string, KeyValuePair<FlowTermName_e, string>>(
                            reader.GetLabel(flowpathTag), connection));
                }
            }
            return true;
        }

        public void BuildCommands(IUnitHandler unitHandler, ITag tag, bool useGuid, Commands cmds)
        {
            foreach (var connection in _connections)
            {
                string flowpathTag;
                if (connection.Key != null &&
                    tag.TagDictionary.TryGetValue(TagDictionaryKeys.GetFlowpathKey(connection.Key), out flowpathTag))
                    cmds.FlowConnect(flowpathTag, connection.Value.Key, connection.Value.Value);
            }
        }
    }
}
