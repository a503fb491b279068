// Stand-in for the host plug-in API OLGACustomProperty.Command (see README): keyword, key and value texts of the simulator input.
namespace OLGACustomProperty.Command
{
    public static class Token
    {
        public const string ANNULUS = "ANNULUS";
        public const string BRANCH = "BRANCH";
        public const string CHECKVALVE = "CHECKVALVE";
        public const string COMPONENT = "COMPONENT";
        public const string CONTROLLER = "CONTROLLER";
        public const string DIAMETER = "DIAMETER";
        public const string DIRECTION = "DIRECTION";
        public const string EQUILIBRIUMMODEL = "EQUILIBRIUMMODEL";
        public const string FLOWPATH = "FLOWPATH";
        public const string FLUID = "FLUID";
        public const string FROM = "FROM";
        public const string LABEL = "LABEL";
        public const string MANUAL = "MANUAL";
        public const string MAXSIGNAL = "MAXSIGNAL";
        public const string MINSIGNAL = "MINSIGNAL";
        public const string NEGATIVE = "NEGATIVE";
        public const string OPENING = "OPENING";
        public const string PIPE = "PIPE";
        public const string POSITIVE = "POSITIVE";
        public const string SECTIONBOUNDARY = "SECTIONBOUNDARY";
        public const string SETPOINT = "SETPOINT";
        public const string SIZE = "SIZE";
        public const string TIME = "TIME";
        public const string TO = "TO";
        public const string TYPE = "TYPE";
        public const string VALVE = "VALVE";
        public const string XOFFSET = "XOFFSET";
        public const string YOFFSET = "YOFFSET";
    }

    public static class Ident
    {
        public const string ADIM = "ADIM";
        public const string BDIM = "BDIM";
        public const string BOOIL = "BOOIL";
        public const string BOTTOMPOSITION = "BOTTOMPOSITION";
        public const string COEFTYPE = "COEFTYPE";
        public const string COMPONENT = "COMPONENT";
        public const string DRILLINGFLUID = "DRILLINGFLUID";
        public const string ECCENT = "ECCENT";
        public const string ESPUMP = "ESPUMP";
        public const string FEED = "FEED";
        public const string FILES = "FILES";
        public const string FLUIDTABLE = "FLUIDTABLE";
        public const string HP = "HP";
        public const string INJIPR = "INJIPR";
        public const string INTERPOLATION = "INTERPOLATION";
        public const string ISOTHERMAL = "ISOTHERMAL";
        public const string LABEL = "LABEL";
        public const string MASSFRACTION = "MASSFRACTION";
        public const string MODELOPTION = "MODELOPTION";
        public const string NSTAGES = "NSTAGES";
        public const string PHASE = "PHASE";
        public const string PIPE = "PIPE";
        public const string PREFSPEED = "PREFSPEED";
        public const string PRODIPR = "PRODIPR";
        public const string PUMPMODEL = "PUMPMODEL";
        public const string PVTFILE = "PVTFILE";
        public const string RESERVOIRCONTACT = "RESERVOIRCONTACT";
        public const string RESERVOIRTYPE = "RESERVOIRTYPE";
        public const string SECTIONBOUNDARY = "SECTIONBOUNDARY";
        public const string THICK = "THICK";
        public const string TIME = "TIME";
        public const string TOPPOSITION = "TOPPOSITION";
        public const string TYPE = "TYPE";
        public const string ZFACT = "ZFACT";
    }

    public static class Constant
    {
        public static class OlgaKeyword
        {
            public const string Pipe = "PIPE";
            public const string Position = "POSITION";
            public const string ProfileData = "PROFILEDATA";
            public const string Restart = "RESTART";
            public const string Source = "SOURCE";
            public const string TrendData = "TRENDDATA";
            public const string Valve = "VALVE";
            public const string Wall = "WALL";
        }

        public static class OlgaInstance
        {
            public const string CGR = "CGR";
            public const string DIAMETER = "DIAMETER";
            public const string DRILLINGFLUID = "DRILLINGFLUID";
            public const string EQUILIBRIUMMODEL = "EQUILIBRIUMMODEL";
            public const string GASFRACTION = "GASFRACTION";
            public const string GLR = "GLR";
            public const string GOR = "GOR";
            public const string INHIBFRACTION = "INHIBFRACTION";
            public const string LABEL = "LABEL";
            public const string LSEGMENT = "LSEGMENT";
            public const string MASSFLOW = "MASSFLOW";
            public const string MATERIAL = "MATERIAL";
            public const string NSEGMENT = "NSEGMENT";
            public const string OPENING = "OPENING";
            public const string PHASE = "PHASE";
            public const string PIPE = "PIPE";
            public const string POSITION = "POSITION";
            public const string PRESSURE = "PRESSURE";
            public const string ROUGHNESS = "ROUGHNESS";
            public const string SECTION = "SECTION";
            public const string SECTIONBOUNDARY = "SECTIONBOUNDARY";
            public const string SIZE = "SIZE";
            public const string STDFLOWRATE = "STDFLOWRATE";
            public const string TEMPERATURE = "TEMPERATURE";
            public const string THICKNESS = "THICKNESS";
            public const string TIME = "TIME";
            public const string TOTALINHIBFRACTION = "TOTALINHIBFRACTION";
            public const string TOTALWATERFRACTION = "TOTALWATERFRACTION";
            public const string VARIABLE = "VARIABLE";
            public const string WALL = "WALL";
            public const string WATERCUT = "WATERCUT";
            public const string WATERFRACTION = "WATERFRACTION";
            public const string WGR = "WGR";
            public const string XEND = "XEND";
            public const string YEND = "YEND";
            public const string ZEND = "ZEND";
        }
    }
}
