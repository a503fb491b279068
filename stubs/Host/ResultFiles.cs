// Host stand-in: reads simulation results for the plot page from plain text files (the real host reads its own result files).
//
// Format of both files (<case folder>/<case name>.tpl for trends, .ppl for profiles); blank lines and lines
// starting with # are skipped, numbers use '.' as decimal separator, fields are separated by blanks:
//   VAR <name>\<branch>\<pipe>\<section>\<description>\<total>\<unit>\<origUnit>\<posType>
//       starts a variable (the 9 backslash fields the plot page parses; <total> is the key the plot asks for).
//   Trend file: after VAR, lines "<time> <value>".
//   Profile file: after VAR, blocks "TIME <t>" each followed by lines "<position> <value> [<measured depth>]"
//       (x is the measured depth column when asked for and present, else the position).
// Example trend file (a POSITION variable: the position label in <branch>, no pipe or section):
//   VAR PT\WELLHEAD\\\Pressure\PT:POSITION:WELLHEAD\bara\Pa\POSITION
//   0 100.5
//   3600 101.2
// Example profile file (a branch variable: <posType> BRANCH, so the plot page files it under "Profile Plot Variables";
// <branch> is the flow path, "<well>_TUBING"/"_ANNULUS"/"_WELLBORE" for the plot page, and it needs a <pipe>):
//   VAR PT\Well1_TUBING\PIPE-1\\Pressure\PT:BRANCH:Well1_TUBING\bara\Pa\BRANCH
//   TIME 0
//   0 250 0
//   2000 110 2050
//   TIME 3600
//   0 240 0
//   2000 105 2050
// The profile time values are the TIME values of the profile file, in order of first appearance; the plot page draws
// profiles only when there are at least two.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Host
{
    public class ResultFiles
    {
        private readonly string _trendFile;
        private readonly string _profileFile;

        public ResultFiles(string trendFile, string profileFile)
        {
            _trendFile = trendFile;
            _profileFile = profileFile;
        }

        public List<string> TrendVariables()
        {
            return Read(_trendFile).Select(v => v.Tag).ToList();
        }

        public List<string> ProfileVariables()
        {
            return Read(_profileFile).Select(v => v.Tag).ToList();
        }

        public List<double> ProfileTimes()
        {
            return Read(_profileFile).SelectMany(v => v.Blocks.Select(b => b.Time)).Distinct().ToList();
        }

        public bool TrendData(string total, List<float> x, List<float> y)
        {
            var variable = Read(_trendFile).FirstOrDefault(v => v.Total == total);
            if (variable == null || variable.Blocks.Count == 0 || variable.Blocks[0].Rows.Count == 0)
                return false;
            foreach (var row in variable.Blocks[0].Rows)
            {
                x.Add((float)row[0]);
                y.Add((float)row[1]);
            }
            return true;
        }

        public bool ProfileData(string total, double time, bool useMeasuredDepth, List<float> x, List<float> y)
        {
            var variable = Read(_profileFile).FirstOrDefault(v => v.Total == total);
            if (variable == null || variable.Blocks.Count == 0)
                return false;
            var block = variable.Blocks.OrderBy(b => Math.Abs(b.Time - time)).First();
            if (block.Rows.Count == 0)
                return false;
            foreach (var row in block.Rows)
            {
                x.Add((float)(useMeasuredDepth && row.Length > 2 ? row[2] : row[0]));
                y.Add((float)row[1]);
            }
            return true;
        }

        private static List<Variable> Read(string file)
        {
            var variables = new List<Variable>();
            if (!File.Exists(file))
                return variables;
            Variable current = null;
            foreach (string raw in File.ReadAllLines(file))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                if (line.StartsWith("VAR "))
                {
                    current = new Variable(line.Substring(4).Trim());
                    current.Blocks.Add(new Block());
                    variables.Add(current);
                }
                else if (current == null)
                    continue;
                else if (line.StartsWith("TIME "))
                {
                    if (current.Blocks.Count == 1 && current.Blocks[0].Rows.Count == 0)
                        current.Blocks.Clear();
                    current.Blocks.Add(new Block { Time = Number(line.Substring(5)) });
                }
                else
                    current.Blocks[current.Blocks.Count - 1].Rows.Add(
                        line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries).Select(Number).ToArray());
            }
            return variables;
        }

        private static double Number(string text)
        {
            return double.Parse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        private class Variable
        {
            public Variable(string tag)
            {
                Tag = tag;
                string[] fields = tag.Split('\\');
                Total = fields.Length == 9 ? fields[5] : tag;
                Blocks = new List<Block>();
            }

            public string Tag { get; }

            public string Total { get; }

            public List<Block> Blocks { get; }
        }

        private class Block
        {
            public Block()
            {
                Rows = new List<double[]>();
            }

            public double Time { get; set; }

            public List<double[]> Rows { get; }
        }
    }
}
