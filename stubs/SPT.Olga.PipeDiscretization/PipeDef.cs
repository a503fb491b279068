// Stand-in for the host library SPT.Olga.PipeDiscretization (see README): one pipe to split into sections.
using System;
using System.Collections.Generic;

namespace SPT.Olga.PipeDiscretization
{
    public class PipeDef : ICloneable
    {
        public PipeDef(double length, int minNumberOfSections, double maxSectionLength)
        {
            Length = length;
            MinNumberOfSections = minNumberOfSections;
            MaxSectionLength = maxSectionLength;
            SectionLengths = new List<double>();
        }

        public double Length { get; }

        public int MinNumberOfSections { get; }

        public double MaxSectionLength { get; }

        public List<double> SectionLengths { get; private set; }

        public int Count
        {
            get { return SectionLengths.Count; }
        }

        public object Clone()
        {
            var copy = (PipeDef)MemberwiseClone();
            copy.SectionLengths = new List<double>(SectionLengths);
            return copy;
        }
    }
}
