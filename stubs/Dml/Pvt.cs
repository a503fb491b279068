// Stand-in for the well data model library Dml (see README): reads the kind and fluid labels of PVT files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Dml
{
    /// <summary>Looks into PVT files: what kind of file it is and which fluid labels it defines.</summary>
    public partial class PvtFilesParser
    {
        public enum PvtFileType
        {
            Unknown,
            Table,
            Keyword,
            GasMud,
            OilMud,
            WaterMud
        }

        private static readonly Regex LabelPattern = new Regex("LABEL\\s*=\\s*\"?([^\",\\s\\)]+)", RegexOptions.IgnoreCase);

        /// <summary>Mud files name their kind (GASMUD, OILMUD, WATERMUD) in their text; others are told by extension.</summary>
        public static PvtFileType GetFileType(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return PvtFileType.Unknown;
            }
            var text = File.ReadAllText(path).ToUpperInvariant();
            if (text.Contains("WATERMUD"))
            {
                return PvtFileType.WaterMud;
            }
            if (text.Contains("OILMUD"))
            {
                return PvtFileType.OilMud;
            }
            if (text.Contains("GASMUD"))
            {
                return PvtFileType.GasMud;
            }
            return string.Equals(Path.GetExtension(path), ".tab", StringComparison.OrdinalIgnoreCase) ? PvtFileType.Table : PvtFileType.Keyword;
        }

        /// <summary>The LABEL values of the file, or the file name without extension when it has none.</summary>
        public static IList<string> GetFluidLabels(string path)
        {
            var labels = new List<string>();
            if (!string.IsNullOrEmpty(path) && File.Exists(path))
            {
                foreach (Match match in LabelPattern.Matches(File.ReadAllText(path)))
                {
                    labels.Add(match.Groups[1].Value);
                }
            }
            if (labels.Count == 0 && !string.IsNullOrEmpty(path))
            {
                labels.Add(Path.GetFileNameWithoutExtension(path));
            }
            return labels.Distinct().ToList();
        }

        public static bool IsMudFileType(PvtFileType type)
        {
            return type == PvtFileType.GasMud || type == PvtFileType.OilMud || type == PvtFileType.WaterMud;
        }
    }

    /// <summary>A drilling fluid of a PVT file: Tag = "Label (pvtfile)".</summary>
    public partial class PvtMudTag
    {
        public PvtMudTag(string tag, PvtFilesParser.PvtFileType mudType)
        {
            Tag = tag;
            MudType = mudType;
        }

        public string Tag { get; }

        public PvtFilesParser.PvtFileType MudType { get; }
    }
}
