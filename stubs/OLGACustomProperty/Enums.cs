// Stand-in for the host plug-in API OLGACustomProperty (see README): the enums of the plug-in contract.
namespace OLGACustomProperty
{
    public enum Tag_e
    {
        OLGA_TAG_PROPERTY_VIEW,
        OLGA_TAG_TREE_LABEL
    }

    public enum OlgaCmd_e
    {
        OLGA_CMD_START,
        OLGA_CMD_STARTBATCH,
        OLGA_CMD_PAUSE,
        OLGA_CMD_STOP,
        OLGA_CMD_STARTVERIFY,
        OLGA_CMD_SAVE,
        OLGA_CMD_SAVEAS,
        OLGA_CMD_OPEN,
        OLGA_CMD_TPL,
        OLGA_CMD_PPL,
        OLGA_CMD_TBLVIEW,
        OLGA_CMD_OUTPUT
    }

    /// <summary>Member names equal the unit-set names of the units XML.</summary>
    public enum DefaultUnitSet_e
    {
        SI,
        OilField
    }

    /// <summary>MSG_ERROR and Error are aliases of REPORT_TYPE_ERROR.</summary>
    public enum Report_e
    {
        REPORT_TYPE_INFO,
        REPORT_TYPE_WARNING,
        REPORT_TYPE_ERROR,
        MSG_ERROR = REPORT_TYPE_ERROR,
        Error = REPORT_TYPE_ERROR
    }
}
