// Stand-in for the well data model library Dml (see README): the directional survey and its geometry (minimum curvature or tangential).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

namespace Dml
{
    /// <summary>
    /// Survey stations (Md, Inclination, Azimuth in degrees). Tvd, East, North, HorizontalDistance, X and Y are
    /// recomputed whenever the list changes. X is the horizontal distance along the well path and Y = -Tvd, so
    /// (X, Y) is the well's unrolled vertical profile. Above the first station the well is vertical. A new survey
    /// computes tangentially (each station's direction holds from the station above), as the callers do with the
    /// stations of GetSimplifiedSurvey; the well's own survey says its method.
    /// </summary>
    public partial class Survey : DmlObject
    {
        private SurveyCalculationMethod _calculationMethod = SurveyCalculationMethod.Tangential;
        private bool _calculating;
        private List<SurveySection> _simplified;
        private uint _simplifiedFor;

        public Survey()
        {
            SurveySection = new BindingList<SurveySection>();
            SurveySection.ListChanged += OnSurveySectionChanged;
        }

        [XmlIgnore]
        public Well Well { get; internal set; }

        public BindingList<SurveySection> SurveySection { get; }

        public SurveyCalculationMethod CalculationMethod
        {
            get { return _calculationMethod; }
            set
            {
                if (Set(ref _calculationMethod, value))
                {
                    CalculateXYZ(0);
                }
            }
        }

        private void OnSurveySectionChanged(object sender, ListChangedEventArgs e)
        {
            if (_calculating)
            {
                return;
            }
            _simplified = null;
            CalculateXYZ(0);
        }

        /// <summary>Computes the coordinates of the stations from index start on.</summary>
        public void CalculateXYZ(int start)
        {
            if (_calculating)
            {
                return;
            }
            _calculating = true;
            try
            {
                var sections = SurveySection;
                for (var i = Math.Max(0, start); i < sections.Count; i++)
                {
                    var s = sections[i];
                    if (s == null)
                    {
                        continue;
                    }
                    if (i == 0)
                    {
                        s.Tvd = s.Md;
                        s.North = 0;
                        s.East = 0;
                        s.HorizontalDistance = 0;
                    }
                    else
                    {
                        var p = sections[i - 1];
                        var dMd = s.Md - p.Md;
                        var i1 = p.Inclination * Math.PI / 180.0;
                        var i2 = s.Inclination * Math.PI / 180.0;
                        var a1 = p.Azimuth * Math.PI / 180.0;
                        var a2 = s.Azimuth * Math.PI / 180.0;
                        double dN, dE, dV;
                        if (CalculationMethod == SurveyCalculationMethod.Tangential)
                        {
                            dN = dMd * Math.Sin(i2) * Math.Cos(a2);
                            dE = dMd * Math.Sin(i2) * Math.Sin(a2);
                            dV = dMd * Math.Cos(i2);
                        }
                        else
                        {
                            var cosDogleg = Math.Cos(i2 - i1) - Math.Sin(i1) * Math.Sin(i2) * (1 - Math.Cos(a2 - a1));
                            var dogleg = Math.Acos(Math.Max(-1.0, Math.Min(1.0, cosDogleg)));
                            var ratio = dogleg > 1e-9 ? 2.0 / dogleg * Math.Tan(dogleg / 2.0) : 1.0;
                            dN = dMd / 2.0 * (Math.Sin(i1) * Math.Cos(a1) + Math.Sin(i2) * Math.Cos(a2)) * ratio;
                            dE = dMd / 2.0 * (Math.Sin(i1) * Math.Sin(a1) + Math.Sin(i2) * Math.Sin(a2)) * ratio;
                            dV = dMd / 2.0 * (Math.Cos(i1) + Math.Cos(i2)) * ratio;
                        }
                        s.Tvd = p.Tvd + dV;
                        s.North = p.North + dN;
                        s.East = p.East + dE;
                        s.HorizontalDistance = p.HorizontalDistance + Math.Sqrt(dN * dN + dE * dE);
                    }
                    s.X = s.HorizontalDistance;
                    s.Y = -s.Tvd;
                }
            }
            finally
            {
                _calculating = false;
            }
        }

        /// <summary>A new station at md, linearly interpolated between the stations around it (extrapolated beyond them).</summary>
        public SurveySection Interpolate(double md)
        {
            var sections = SurveySection.Where(s => s != null).ToList();
            var result = new SurveySection { Md = md };
            if (sections.Count == 0 || md <= sections[0].Md)
            {
                var first = sections.Count > 0 ? sections[0] : new SurveySection();
                result.Inclination = first.Inclination;
                result.Azimuth = first.Azimuth;
                result.Tvd = first.Tvd - (first.Md - md);
                result.North = first.North;
                result.East = first.East;
                result.HorizontalDistance = first.HorizontalDistance;
            }
            else
            {
                var index = sections.FindIndex(s => s.Md >= md);
                SurveySection a, b;
                if (index < 0)
                {
                    // Beyond the last station: continue straight along the last direction.
                    b = sections[sections.Count - 1];
                    var inc = b.Inclination * Math.PI / 180.0;
                    var az = b.Azimuth * Math.PI / 180.0;
                    var d = md - b.Md;
                    result.Inclination = b.Inclination;
                    result.Azimuth = b.Azimuth;
                    result.Tvd = b.Tvd + d * Math.Cos(inc);
                    result.North = b.North + d * Math.Sin(inc) * Math.Cos(az);
                    result.East = b.East + d * Math.Sin(inc) * Math.Sin(az);
                    result.HorizontalDistance = b.HorizontalDistance + d * Math.Sin(inc);
                }
                else
                {
                    a = sections[Math.Max(0, index - 1)];
                    b = sections[index];
                    result.Inclination = Scientific.Interpolate(md, a.Md, b.Md, a.Inclination, b.Inclination);
                    result.Azimuth = Scientific.Interpolate(md, a.Md, b.Md, a.Azimuth, b.Azimuth);
                    result.Tvd = Scientific.Interpolate(md, a.Md, b.Md, a.Tvd, b.Tvd);
                    result.North = Scientific.Interpolate(md, a.Md, b.Md, a.North, b.North);
                    result.East = Scientific.Interpolate(md, a.Md, b.Md, a.East, b.East);
                    result.HorizontalDistance = Scientific.Interpolate(md, a.Md, b.Md, a.HorizontalDistance, b.HorizontalDistance);
                }
            }
            result.X = result.HorizontalDistance;
            result.Y = -result.Tvd;
            return result;
        }

        public double GetTvd(double md)
        {
            return Interpolate(md).Tvd;
        }

        public double GetHorizontalDistance(double md)
        {
            return Interpolate(md).HorizontalDistance;
        }

        /// <summary>Inclination (degrees) of the straight line between the stations around md (vertical above the survey).</summary>
        public double GetChordInclination(double topMd, double bottomMd)
        {
            var length = bottomMd - topMd;
            if (length <= 0)
            {
                return Interpolate(topMd).Inclination;
            }
            var dTvd = GetTvd(bottomMd) - GetTvd(topMd);
            return Math.Acos(Math.Max(-1.0, Math.Min(1.0, dTvd / length))) * 180.0 / Math.PI;
        }

        /// <summary>Number of stations at which the direction changes (plus the two ends).</summary>
        public int GetNumberOfRelevantSurveyPoints()
        {
            var sections = SurveySection.Where(s => s != null).ToList();
            if (sections.Count <= 2)
            {
                return sections.Count;
            }
            var count = 2;
            for (var i = 1; i < sections.Count - 1; i++)
            {
                if (Deviation(sections[i - 1], sections[i], sections[i + 1]) > 1e-6)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Copies of at most n stations (first and last kept; n == 0: all), dropping one by one the station whose
        /// removal moves the (HorizontalDistance, Tvd) profile least. Each kept station's inclination is that of the
        /// straight pipe from the kept station above (its length the Md between them) to the full survey's Tvd, so a
        /// new (tangential) survey of these stations reaches the full survey's Tvd at each of them.
        /// </summary>
        public IList<SurveySection> GetSimplifiedSurvey(uint n)
        {
            var points = SurveySection.Where(s => s != null).ToList();
            var limit = n == 0 ? int.MaxValue : Math.Max(2, (int)Math.Min(n, int.MaxValue));
            // Stations on a straight line carry no information: drop them first.
            for (var i = points.Count - 2; i >= 1; i--)
            {
                if (Deviation(points[i - 1], points[i], points[i + 1]) <= 1e-6)
                {
                    points.RemoveAt(i);
                }
            }
            while (points.Count > limit)
            {
                var best = 1;
                var bestDeviation = double.MaxValue;
                for (var i = 1; i < points.Count - 1; i++)
                {
                    var deviation = Deviation(points[i - 1], points[i], points[i + 1]);
                    if (deviation < bestDeviation)
                    {
                        bestDeviation = deviation;
                        best = i;
                    }
                }
                points.RemoveAt(best);
            }
            var result = points.Select(p => p.Clone()).ToList();
            for (var i = 1; i < result.Count; i++)
            {
                result[i].Inclination = GetChordInclination(result[i - 1].Md, result[i].Md);
            }
            return result;
        }

        /// <summary>GetSimplifiedSurvey(Operation.MaxSurveyPoints of the owning case), cached until the survey changes.</summary>
        public IEnumerable<SurveySection> GetCachedSimplifiedSurvey()
        {
            uint n = 0;
            if (Well != null && Well.Case != null && Well.Case.Operation != null)
            {
                n = Well.Case.Operation.MaxSurveyPoints;
            }
            if (_simplified == null || _simplifiedFor != n)
            {
                _simplified = GetSimplifiedSurvey(n).ToList();
                _simplifiedFor = n;
            }
            return _simplified.Select(p => p.Clone()).ToList();
        }

        /// <summary>Distance of b from the straight line a-c in the (HorizontalDistance, Tvd) plane.</summary>
        private static double Deviation(SurveySection a, SurveySection b, SurveySection c)
        {
            var dx = c.HorizontalDistance - a.HorizontalDistance;
            var dy = c.Tvd - a.Tvd;
            var length = Math.Sqrt(dx * dx + dy * dy);
            if (length < 1e-12)
            {
                return Math.Sqrt(Math.Pow(b.HorizontalDistance - a.HorizontalDistance, 2) + Math.Pow(b.Tvd - a.Tvd, 2));
            }
            return Math.Abs(dy * (b.HorizontalDistance - a.HorizontalDistance) - dx * (b.Tvd - a.Tvd)) / length;
        }
    }

    /// <summary>A survey station: Md (m), Inclination from vertical and Azimuth (degrees) given; the rest computed.</summary>
    public partial class SurveySection : DmlObject
    {
        private double _md;
        private double _inclination;
        private double _azimuth;
        private double _tvd;
        private double _north;
        private double _east;
        private double _horizontalDistance;
        private double _x;
        private double _y;

        public double Md
        {
            get { return _md; }
            set { Set(ref _md, value); }
        }

        public double Inclination
        {
            get { return _inclination; }
            set { Set(ref _inclination, value); }
        }

        public double Azimuth
        {
            get { return _azimuth; }
            set { Set(ref _azimuth, value); }
        }

        public double Tvd
        {
            get { return _tvd; }
            set { Set(ref _tvd, value); }
        }

        public double North
        {
            get { return _north; }
            set { Set(ref _north, value); }
        }

        public double East
        {
            get { return _east; }
            set { Set(ref _east, value); }
        }

        /// <summary>Horizontal distance (m) along the well path from the first station.</summary>
        public double HorizontalDistance
        {
            get { return _horizontalDistance; }
            set { Set(ref _horizontalDistance, value); }
        }

        /// <summary>Profile abscissa: equals HorizontalDistance.</summary>
        public double X
        {
            get { return _x; }
            set { Set(ref _x, value); }
        }

        /// <summary>Profile ordinate: -Tvd.</summary>
        public double Y
        {
            get { return _y; }
            set { Set(ref _y, value); }
        }

        public SurveySection Clone()
        {
            return (SurveySection)MemberwiseCloneWithoutEvents();
        }
    }
}
