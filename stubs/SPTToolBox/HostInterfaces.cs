// Stand-in for the host-facing part of SPTToolBox (see README): the interfaces between the command builders, the host model reader and the plug-in.
using System.Collections.Generic;
using OLGACustomProperty;
using UnitConversion;

namespace SPTToolBox
{
    /// <summary>Appends the commands of one model part to the batch.</summary>
    public interface ICommandBuilder
    {
        void BuildCommands(IUnitHandler unitHandler, ITag tag, bool useGuid, OLGACustomProperty.Command.Commands cmds);
    }

    /// <summary>The parent tag for new keywords and the label-to-tag lookup shared by all builders.</summary>
    public interface ITag
    {
        string ParentTag { get; }

        Dictionary<string, string> TagDictionary { get; }
    }

    /// <summary>Reads the host's current model.</summary>
    public interface IOlgaDataReader
    {
        bool GetKeyValueFromSingleton(string keyword, string key, out string value);

        bool GetKeyValuesFromSingleton(string keyword, string key, out List<string> values);

        IEnumerable<string> GetNCTags(string ncType);

        string GetForeignOwnerIDForNC(string ncTag);

        /// <summary>The LABEL of a keyword or network component.</summary>
        string GetLabel(string tag);

        /// <summary>The nodes a flow path's inlet and outlet are connected to.</summary>
        IEnumerable<KeyValuePair<OLGACustomProperty.Command.FlowTermName_e, string>> GetFlowConnections(string flowpathTag);
    }

    public interface IOlgaDataReaderFactory
    {
        IOlgaDataReader Create(IRulesIdProvider owner, UnitConverter converter);
    }

    public interface IConstructFromOlgaData
    {
        bool ConstructFromOlgaData(IOlgaDataReader reader);
    }

    public interface ILabel
    {
        string Label { get; set; }
    }

    public interface IObjectWithLabel
    {
        string Label { get; set; }
    }
}
