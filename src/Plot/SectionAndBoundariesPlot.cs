/*
 * Draws a well's section layout on a TeeChart: a grey line through the discretization profile with
 * cross markers, and green cross points at section boundaries. Initialize must run first to add
 * both series and create the view model. Update stores the well geometry and unit handler and
 * redraws. DrawSectionPlot passes both to the view model, asks it for the two point sets and
 * refills the series. The visibility properties work by changing marker settings, not by hiding
 * series.
 */
using System.Diagnostics.CodeAnalysis;
using O4W.DmlToOlga;
using O4W.ViewModel;
using Steema.TeeChart;
using Steema.TeeChart.Styles;
using UnitConversion;

namespace O4W.Plot
{
    /// <summary>
    /// This sets up the section design plot area on the middle
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SectionAndBoundariesPlot
    {
        private Points _sectionBoundaryPoints;
        private Line _discretisizedLine;
        private const string SectionBoundariesTitle = "Section boundaries";
        private const string DiscretisizedLineTitle = "Section boundaries";

        /// <summary>
        /// Last values passed to Update; DrawSectionPlot reuses them, so a redraw after Clear shows
        /// the same well again.
        /// </summary>
        private WellGeometry _wellGeometry;
        private IUnitHandler _unitHandler;
        private SectionAndBoundariesPlotViewModel _viewModel;

        public void Initialize(TChart teeChart)
        {
            // Order None on both value lists keeps points in the order the view model returns
            // them, so the line follows the profile even where X decreases.
            _discretisizedLine = new Line
                                 {
                                     Title = DiscretisizedLineTitle,
                                     Marks = {Style = MarksStyles.XY},
                                     Color = System.Drawing.Color.DimGray,
                                     XValues =
                                     {
                                         Order = ValueListOrder.None
                                     },
                                     YValues =
                                     {
                                         Order = ValueListOrder.None
                                     },
                                     Pointer =
                                     {
                                         Visible = true,
                                         Style = PointerStyles.Cross,
                                         HorizSize = 10,
                                         VertSize = 10,
                                         Color = System.Drawing.Color.Blue,
                                     }
                                 };
            _discretisizedLine.LinePen.Width = 2;
            _discretisizedLine.LinePen.Color = System.Drawing.Color.DimGray;
            teeChart.Series.Add(_discretisizedLine);

            _sectionBoundaryPoints = new Points
                                     {
                                         Color = System.Drawing.Color.Green,
                                         Pointer =
                                         {
                                             Style = PointerStyles.Cross,
                                             HorizSize = 6,
                                             VertSize = 6
                                         },
                                         Title = SectionBoundariesTitle,
                                         ShowInLegend = false
                                     };
            teeChart.Series.Add(_sectionBoundaryPoints);
            _viewModel = new SectionAndBoundariesPlotViewModel();
        }

        public void DrawSectionPlot()
        {
            _viewModel.WellGeometryData = _wellGeometry;
            _viewModel.UnitHandler = _unitHandler;

            // Both sets are generated before either series is cleared, so if generation throws the
            // old plot stays.
            var discretisizedLinesPoints = _viewModel.GenerateDiscretizationProfilePlot();
            var sectionBoundaryData = _viewModel.GenerateSectionBoundaryPlot();

            _discretisizedLine.Clear();
            foreach (var discLinesPoint in discretisizedLinesPoints)
            {
                // Each point carries its own LineColor, so segments can differ from the default
                // DimGray.
                _discretisizedLine.Add(discLinesPoint.X, discLinesPoint.Y, discLinesPoint.LineColor);
            }

            _sectionBoundaryPoints.Clear();
            foreach (var bPoint in sectionBoundaryData)
            {
                _sectionBoundaryPoints.Add(bPoint.X, bPoint.Y);
            }
        }

        public bool SectionBoundariesVisible
        {
            get
            {
                // Visibility is the pointer style: true only while it is Cross; setting false
                // switches to Nothing, hiding the markers while the series keeps its points.
                return _sectionBoundaryPoints.Pointer.Style == PointerStyles.Cross;
            }
            set
            {
                _sectionBoundaryPoints.Pointer.Style = value ? PointerStyles.Cross : PointerStyles.Nothing;
            }
        }

        public bool PipeBoundariesVisible
        {
            get
            {
                // Controls only the cross markers on the profile line, and the line itself still
                // draws; before Initialize the getter returns false and the setter does nothing.
                return _discretisizedLine != null && _discretisizedLine.Pointer.Visible;
            }
            set
            {
                if (_discretisizedLine != null)
                {
                    _discretisizedLine.Pointer.Visible = value;
                }
            }
        }

        public void Update(global::O4W.DmlToOlga.WellGeometry wellGeometry, IUnitHandler unitHandler)
        {
            // Every Update redraws at once, so Initialize must already have run, since drawing
            // uses both series and the view model.
            _wellGeometry = wellGeometry;
            _unitHandler = unitHandler;
            DrawSectionPlot();
        }

        public void Clear()
        {
            // Empties both series but keeps the stored geometry and unit handler, so
            // DrawSectionPlot can rebuild the plot.
            _discretisizedLine.Clear();
            _sectionBoundaryPoints.Clear();
        }
    }
}
