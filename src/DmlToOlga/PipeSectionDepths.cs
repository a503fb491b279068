/*
 * Collects pipe labels, section labels and two depth lists, md and tvd, that are meant to line up
 * index by index. Pipe and section labels are kept unique in the order first added, while depths
 * are appended as given with no duplicate check. The four lists are made once in the constructor,
 * and the private setters stop callers replacing them but not changing their contents.
 */
using System.Collections.Generic;

namespace O4W.DmlToOlga
{
    public class PipeSectionDepths
    {
        public List<string> Pipes { get; private set; }
        public List<string> Sections { get; private set; }
        public List<double> MdDepths { get; private set; }
        public List<double> TvdDepths { get; private set; }

        public PipeSectionDepths()
        {
            Pipes = new List<string>();
            Sections = new List<string>();
            MdDepths = new List<double>();
            TvdDepths = new List<double>();
        }

        /// <summary>
        /// Only MdDepths is checked, so an instance holding pipes or sections but no depths still
        /// counts as empty.
        /// </summary>
        public bool IsEmpty
        {
            get { return MdDepths.Count == 0; }
        }

        public void AddPipe(string pipeLabel)
        {
            // Contains scans the whole list, so each add takes longer as the list grows.
            if (!Pipes.Contains(pipeLabel))
            {
                Pipes.Add(pipeLabel);
            }
        }

        public void AddSection(int section)
        {
            // The int is turned into a string, so adding section 3 and then "3" stores it once.
            AddSection(section.ToString());
        }

        public void AddSection(string section)
        {
            if (!Sections.Contains(section))
            {
                Sections.Add(section);
            }
        }

        public void AddDepth(double md, double tvd)
        {
            // Adding md and tvd together keeps both lists the same length.
            MdDepths.Add(md);
            TvdDepths.Add(tvd);
        }

        public void AddDepths(IEnumerable<double> mdDepths, IEnumerable<double> tvdDepths)
        {
            // The two sequences are appended separately, so md and tvd line up by index only when
            // both have the same count.
            MdDepths.AddRange(mdDepths);
            TvdDepths.AddRange(tvdDepths);
        }
    }
}
