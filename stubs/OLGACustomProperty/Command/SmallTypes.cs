// Stand-in for the host plug-in API OLGACustomProperty.Command (see README): instance ids, flow ends, output variables and tag keys.
namespace OLGACustomProperty.Command
{
    /// <summary>A fixed or singleton instance a keyword is added to instead of a parent tag.</summary>
    public enum StaticInstanceId_e
    {
        NO_INSTANCE,
        STATIC_INSTANCE,
        SYSTEM,
        SingletonA,
        UngroupedFix,
        Flowpath
    }

    public enum FlowTermName_e
    {
        Inlet,
        Outlet
    }

    /// <summary>An output variable name.</summary>
    public class ValueUnit
    {
        private readonly string _variable;

        public ValueUnit(string variable)
        {
            _variable = variable;
        }

        public override string ToString()
        {
            return _variable;
        }
    }

    /// <summary>Keys of ITag.TagDictionary: flow-path keys and node keys never collide.</summary>
    public static class TagDictionaryKeys
    {
        public static string GetFlowpathKey(string label)
        {
            return "FLOWPATH:" + label;
        }

        public static string GetNodeKey(string label)
        {
            return "NODE:" + label;
        }
    }
}
