// Stand-in for the well data model library Dml (see README): the plug-in's conversion settings and discretization parameters.
using System;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

namespace Dml
{
    /// <summary>Conversion settings; edits of the discretization rows are reported as PropertyChanged("DiscretizationParameterRows").</summary>
    public partial class O4WDataConversion : DmlObject
    {
        public const double DefaultMinPipeLength = 10.0;
        public const double DefaultMaxSectionLength = 100.0;
        public const int DefaultMinNumberOfSections = 2;

        private bool _useSteadyStateCalc = true;
        private bool _useDrillingFluid;
        private bool _useInhibitor;
        private InhibitorTypeDef _inhibitor = InhibitorTypeDef.MEG;
        private bool _flowInAnnulus = true;
        private double _totalDepth = double.NaN;

        public O4WDataConversion()
        {
            DiscretizationParameterRows = new BindingList<DiscretizationParameterRow>();
            DiscretizationParameterRows.ListChanged += (s, e) => OnPropertyChanged(nameof(DiscretizationParameterRows));
        }

        public bool UseSteadyStateCalc
        {
            get { return _useSteadyStateCalc; }
            set { Set(ref _useSteadyStateCalc, value); }
        }

        public bool UseDrillingFluid
        {
            get { return _useDrillingFluid; }
            set { Set(ref _useDrillingFluid, value); }
        }

        public bool UseInhibitor
        {
            get { return _useInhibitor; }
            set { Set(ref _useInhibitor, value); }
        }

        public InhibitorTypeDef Inhibitor
        {
            get { return _inhibitor; }
            set { Set(ref _inhibitor, value); }
        }

        /// <summary>True: the annulus is a flow path; false: the annulus is thermal mass around the tubing only.</summary>
        public bool FlowInAnnulus
        {
            get { return _flowInAnnulus; }
            set { Set(ref _flowInAnnulus, value); }
        }

        /// <summary>
        /// Discretization rows, each valid from the previous row's BottomDepth (or the top of the well) down to its
        /// own BottomDepth (MD, m). The deepest row also covers everything below it.
        /// </summary>
        public BindingList<DiscretizationParameterRow> DiscretizationParameterRows { get; }

        /// <summary>Records the well's total depth: the deepest row is stretched to it.</summary>
        public void UpdateDiscretizationParameters(double totalDepth)
        {
            _totalDepth = totalDepth;
        }

        /// <summary>The tightest parameters (smallest lengths, most sections) of the rows overlapping [top, bottom].</summary>
        public DiscretizationParameters FindMinimumDiscretizationParametersInInterval(double top, double bottom)
        {
            if (bottom < top)
            {
                var swap = top;
                top = bottom;
                bottom = swap;
            }
            var rows = DiscretizationParameterRows.OrderBy(r => r.BottomDepth).ToList();
            if (rows.Count == 0)
            {
                return new DiscretizationParameters(DefaultMinPipeLength, DefaultMinNumberOfSections, DefaultMaxSectionLength);
            }
            DiscretizationParameters result = null;
            var rowTop = double.NegativeInfinity;
            for (var i = 0; i < rows.Count; i++)
            {
                var row = rows[i];
                var rowBottom = i == rows.Count - 1 ? double.PositiveInfinity : row.BottomDepth;
                var overlaps = Scientific.IsEqual(top, bottom)
                    ? top >= rowTop && top <= rowBottom
                    : Scientific.IsLess(top, rowBottom) && Scientific.IsGreater(bottom, rowTop);
                if (overlaps)
                {
                    if (result == null)
                    {
                        result = new DiscretizationParameters(row.MinPipeLength, row.MinNumberOfSections, row.MaxSectionLength);
                    }
                    else
                    {
                        result.MinPipeLength = Math.Min(result.MinPipeLength, row.MinPipeLength);
                        result.MaxSectionLength = Math.Min(result.MaxSectionLength, row.MaxSectionLength);
                        result.MinNumbOfSections = Math.Max(result.MinNumbOfSections, row.MinNumberOfSections);
                    }
                }
                rowTop = row.BottomDepth;
            }
            return result ?? new DiscretizationParameters(rows[rows.Count - 1].MinPipeLength, rows[rows.Count - 1].MinNumberOfSections,
                rows[rows.Count - 1].MaxSectionLength);
        }

        /// <summary>Total depth given to the last UpdateDiscretizationParameters call (NaN before).</summary>
        [XmlIgnore]
        public double TotalDepth
        {
            get { return _totalDepth; }
        }
    }

    /// <summary>One row of discretization parameters, valid down to BottomDepth (MD, m).</summary>
    public partial class DiscretizationParameterRow : DmlObject
    {
        private double _bottomDepth;
        private double _minPipeLength = O4WDataConversion.DefaultMinPipeLength;
        private double _maxSectionLength = O4WDataConversion.DefaultMaxSectionLength;
        private int _minNumberOfSections = O4WDataConversion.DefaultMinNumberOfSections;

        public double BottomDepth
        {
            get { return _bottomDepth; }
            set { Set(ref _bottomDepth, value); }
        }

        /// <summary>Shortest pipe (m) allowed; shorter geometry intervals are merged.</summary>
        public double MinPipeLength
        {
            get { return _minPipeLength; }
            set { Set(ref _minPipeLength, value); }
        }

        /// <summary>Longest numerical section (m).</summary>
        public double MaxSectionLength
        {
            get { return _maxSectionLength; }
            set { Set(ref _maxSectionLength, value); }
        }

        /// <summary>Fewest sections a pipe is split into.</summary>
        public int MinNumberOfSections
        {
            get { return _minNumberOfSections; }
            set { Set(ref _minNumberOfSections, value); }
        }
    }

    /// <summary>Result of O4WDataConversion.FindMinimumDiscretizationParametersInInterval.</summary>
    public partial class DiscretizationParameters
    {
        public DiscretizationParameters(double minPipeLength, int minNumbOfSections, double maxSectionLength)
        {
            MinPipeLength = minPipeLength;
            MinNumbOfSections = minNumbOfSections;
            MaxSectionLength = maxSectionLength;
        }

        public double MinPipeLength { get; set; }

        public int MinNumbOfSections { get; set; }

        public double MaxSectionLength { get; set; }
    }
}
