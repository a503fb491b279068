// Stand-in for the host library SPT.Olga.PluginUtils (see README): a position given as pipe and section.
namespace SPT.Olga.PluginUtils
{
    public struct PipeAndSection
    {
        /// <summary>0-based pipe index.</summary>
        public int Pipe { get; set; }

        /// <summary>1-based section number.</summary>
        public int Section { get; set; }

        public double PlacedAtDepth { get; set; }

        public double X { get; set; }

        public double Y { get; set; }

        public bool IsSectionBoundary { get; set; }
    }
}
