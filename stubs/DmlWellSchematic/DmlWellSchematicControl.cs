// Stand-in for the schematic renderer DmlWellSchematic (see README): draws the case's wellbore sections, tubing, equipment and inflows as plain shapes.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Dml;
using WellSchematic;

namespace DmlWellSchematic
{
    /// <summary>
    /// Schematic of Project.Case[0].Well: depth (MD) runs down, widths follow the diameters. A click selects the drawn
    /// Dml object under the mouse (WellboreSection, TubularJointedComponent, EquipmentBase, ReservoirInflow).
    /// </summary>
    public class DmlWellSchematicControl : WellSchematicControl
    {
        private const string PipeBoundariesLayer = "Pipe boundaries";
        private const string SectionBoundariesLayer = "Section boundaries";
        private const string ResultsLayer = "Results";
        private const float EdgeMargin = 8f;

        private readonly Dictionary<string, bool> _enabledLayers = new Dictionary<string, bool>();
        private readonly Dictionary<string, bool> _visibleLayers = new Dictionary<string, bool>();
        private readonly List<IBindingList> _hookedLists = new List<IBindingList>();
        private Dictionary<double, bool> _discretization = new Dictionary<double, bool>();
        private List<DrawnItem> _drawnItems = new List<DrawnItem>();
        private Project _project;
        private object _selected;
        private string _depthUnit = "m";
        private double _depthScale = 1.0;
        private string _formatString = "g6";

        public DmlWellSchematicControl()
        {
            SelectedFillColor = Color.LightSkyBlue;
            SelectedOutlineColor = Color.DodgerBlue;
            DrillingFluidColorPalette = new[] { Color.Yellow, Color.Green, Color.Blue };
            BackColor = Color.White;
        }

        public event EventHandler<EventArgs<object>> SelectedDmlObjectChanged;

        public bool AddPropertiesToContextMenu { get; set; }

        /// <summary>Colours of the drilling fluids of the Results layer, in order of first appearance.</summary>
        public Color[] DrillingFluidColorPalette { get; set; }

        /// <summary>Width (pixels) of the formation band drawn outside the hole; 0 = none.</summary>
        public float FormationWidth { get; set; }

        /// <summary>Format of the depth labels.</summary>
        public string FormatString
        {
            get { return _formatString; }
            set
            {
                _formatString = string.IsNullOrEmpty(value) ? "g6" : value;
                Invalidate();
            }
        }

        public Color SelectedFillColor { get; set; }

        public Color SelectedOutlineColor { get; set; }

        public WellboreGeometry.TotalDepthTypeEnum TotalDepthType { get; set; }

        public bool UseInitialBitDepth { get; set; }

        /// <summary>The project drawn (its first case); null draws nothing.</summary>
        [DefaultValue(null)]
        public Project Project
        {
            get { return _project; }
            set
            {
                Unhook();
                _project = value;
                var well = Well;
                if (well != null)
                {
                    Hook(well.Tubing);
                    foreach (var tubing in well.Tubing)
                    {
                        Hook(tubing.Tubular);
                    }
                    Hook(well.WellboreGeometry.WellboreSection);
                    Hook(well.Equipment.ProductionEquipment);
                    Hook(well.Case.Geology.ReservoirInflow);
                }
                Invalidate();
            }
        }

        private Well Well
        {
            get { return _project != null && _project.Case.Count > 0 ? _project.Case[0].Well : null; }
        }

        /// <summary>Depth labels are shown in unit; a depth of 1 m is sizeOfOneMetreInUnit in that unit.</summary>
        public void SetDepthUnit(string unit, double sizeOfOneMetreInUnit)
        {
            _depthUnit = unit ?? string.Empty;
            _depthScale = sizeOfOneMetreInUnit;
            Invalidate();
        }

        /// <summary>Highlights the drawn item of dmlObject (a Tubing highlights all its sections); null clears.</summary>
        public void SetSelectedDmlObject(object dmlObject)
        {
            _selected = dmlObject;
            Invalidate();
        }

        public void SetEnabled(string layer, bool enabled)
        {
            _enabledLayers[layer] = enabled;
            Invalidate();
        }

        public void SetVisible(string layer, bool visible)
        {
            _visibleLayers[layer] = visible;
            Invalidate();
        }

        /// <summary>Boundary marks: key = MD (m), value = true for a pipe boundary, false for a section boundary. Empty clears.</summary>
        public void VisualizeDiscretization(Dictionary<double, bool> mdToIsPipeBoundary)
        {
            _discretization = mdToIsPipeBoundary == null
                ? new Dictionary<double, bool>()
                : new Dictionary<double, bool>(mdToIsPipeBoundary);
            Invalidate();
        }

        /// <summary>Asks for a file name and saves the drawing there (format from the extension).</summary>
        public void SaveImage()
        {
            using (var dialog = new SaveFileDialog())
            {
                dialog.Filter = "PNG image (*.png)|*.png|JPEG image (*.jpg)|*.jpg|Bitmap (*.bmp)|*.bmp";
                dialog.DefaultExt = "png";
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                SaveImageAs(dialog.FileName, FormatOf(dialog.FileName));
            }
        }

        /// <summary>Saves the drawing; a bad path or a failed write is reported as ArgumentException.</summary>
        public void SaveImageAs(string path, ImageFormat fmt)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentException("No file name given for the well schematic image.");
            }
            using (var bitmap = RenderBitmap())
            {
                try
                {
                    bitmap.Save(path, fmt ?? ImageFormat.Png);
                }
                catch (Exception e) when (!(e is ArgumentException))
                {
                    // GDI+ reports a bad path or a failed write as ExternalException (Mono: a plain Exception).
                    throw new ArgumentException(string.Format("Could not save the well schematic image to {0}: {1}", path, e.Message), e);
                }
            }
        }

        public void CopyToClipboard()
        {
            using (var bitmap = RenderBitmap())
            {
                Clipboard.SetImage(bitmap);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Initializing)
            {
                return;
            }
            _drawnItems = Render(e.Graphics, ClientSize);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            object hit = null;
            for (var i = _drawnItems.Count - 1; i >= 0 && hit == null; i--)
            {
                if (_drawnItems[i].Clickable && _drawnItems[i].Rects.Any(r => r.Contains(e.Location)))
                {
                    hit = _drawnItems[i].DmlObject;
                }
            }
            if (ReferenceEquals(hit, _selected))
            {
                return;
            }
            _selected = hit;
            Invalidate();
            SelectedDmlObjectChanged?.Invoke(this, new EventArgs<object>(hit));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Unhook();
            }
            base.Dispose(disposing);
        }

        private void Hook(IBindingList list)
        {
            list.ListChanged += OnListChanged;
            _hookedLists.Add(list);
        }

        private void Unhook()
        {
            foreach (var list in _hookedLists)
            {
                list.ListChanged -= OnListChanged;
            }
            _hookedLists.Clear();
        }

        /// <summary>Redraws; a change of the strings hooks their sections anew.</summary>
        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            if (Well != null && sender == Well.Tubing)
            {
                Project = _project;
            }
            Invalidate();
        }

        private bool IsShown(string layer)
        {
            bool enabled, visible;
            return (!_enabledLayers.TryGetValue(layer, out enabled) || enabled)
                && _visibleLayers.TryGetValue(layer, out visible) && visible;
        }

        private Bitmap RenderBitmap()
        {
            var size = ClientSize.Width > 10 && ClientSize.Height > 10 ? ClientSize : new Size(300, 600);
            var bitmap = new Bitmap(size.Width, size.Height);
            using (var graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(BackColor);
                Render(graphics, size);
            }
            return bitmap;
        }

        private static ImageFormat FormatOf(string path)
        {
            switch (Path.GetExtension(path).ToLowerInvariant())
            {
                case ".jpg":
                case ".jpeg":
                    return ImageFormat.Jpeg;
                case ".bmp":
                    return ImageFormat.Bmp;
                default:
                    return ImageFormat.Png;
            }
        }

        /// <summary>Draws the well into graphics over size and returns the drawn items in drawing order.</summary>
        private List<DrawnItem> Render(Graphics graphics, Size size)
        {
            var items = new List<DrawnItem>();
            var well = Well;
            if (well == null || size.Width < 20 || size.Height < 20)
            {
                return items;
            }
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            var layout = new SchematicLayout(well, size, graphics, Font, _depthScale, _formatString);

            DrawDepthAxis(graphics, layout);
            DrawFormation(graphics, layout);
            DrawSections(graphics, layout, well, items);
            DrawInflows(graphics, layout, well, items);
            if (IsShown(ResultsLayer))
            {
                DrawResults(graphics, layout, well);
            }
            DrawTubing(graphics, layout, well, items);
            DrawEquipment(graphics, layout, well, items);
            DrawDiscretization(graphics, layout);
            DrawSelection(graphics, items);
            return items;
        }

        private void DrawDepthAxis(Graphics graphics, SchematicLayout layout)
        {
            using (var brush = new SolidBrush(ForeColor))
            using (var pen = new Pen(Color.Gray))
            {
                graphics.DrawString("MD [" + _depthUnit + "]", Font, brush, 2f, 1f);
                var axisX = layout.LabelWidth - 2f;
                graphics.DrawLine(pen, axisX, layout.Top, axisX, layout.Bottom);
                var maxInUnit = layout.MaxMd * _depthScale;
                var tickCount = Math.Max(1, (int)((layout.Bottom - layout.Top) / (Font.Height * 2.5f)));
                var step = NiceStep(maxInUnit / tickCount);
                for (var value = 0.0; value <= maxInUnit * (1 + 1e-9) && step > 0; value += step)
                {
                    var y = layout.Y(value / _depthScale);
                    graphics.DrawLine(pen, axisX - 4f, y, axisX, y);
                    var text = value.ToString(_formatString);
                    var textSize = graphics.MeasureString(text, Font);
                    graphics.DrawString(text, Font, brush, axisX - 5f - textSize.Width, y - textSize.Height / 2f);
                }
            }
        }

        private static double NiceStep(double rough)
        {
            if (rough <= 0 || double.IsNaN(rough) || double.IsInfinity(rough))
            {
                return 0;
            }
            var power = Math.Pow(10, Math.Floor(Math.Log10(rough)));
            var fraction = rough / power;
            return (fraction <= 1 ? 1 : fraction <= 2 ? 2 : fraction <= 5 ? 5 : 10) * power;
        }

        private void DrawFormation(Graphics graphics, SchematicLayout layout)
        {
            if (FormationWidth <= 0)
            {
                return;
            }
            var half = layout.HalfWidth(layout.MaxDiameter);
            var bottom = layout.Y(layout.MaxMd);
            using (var brush = new SolidBrush(Color.FromArgb(230, 215, 185)))
            {
                graphics.FillRectangle(brush, layout.CenterX - half - FormationWidth, layout.Top, FormationWidth, bottom - layout.Top);
                graphics.FillRectangle(brush, layout.CenterX + half, layout.Top, FormationWidth, bottom - layout.Top);
            }
        }

        private static void DrawSections(Graphics graphics, SchematicLayout layout, Well well, List<DrawnItem> items)
        {
            var sections = well.WellboreGeometry.WellboreSection.OrderByDescending(SectionDiameter).ToList();
            using (var wallBrush = new SolidBrush(Color.DimGray))
            using (var debrisBrush = new HatchBrush(HatchStyle.SmallCheckerBoard, Color.SaddleBrown, Color.Wheat))
            using (var outline = new Pen(Color.Black))
            using (var holePen = new Pen(Color.SaddleBrown, 1.5f) { DashStyle = DashStyle.Dash })
            {
                foreach (var section in sections)
                {
                    var top = layout.Y(section.TopDepth);
                    var height = Math.Max(1f, layout.Y(section.BottomDepth) - top);
                    var outer = layout.HalfWidth(SectionDiameter(section));
                    var whole = new RectangleF(layout.CenterX - outer, top, 2 * outer, height);
                    switch (section.SectionType)
                    {
                        case WellboreSectionTypeDef.OpenHole:
                            graphics.DrawRectangle(holePen, whole.X, whole.Y, whole.Width, whole.Height);
                            break;
                        case WellboreSectionTypeDef.Debris:
                            graphics.FillRectangle(debrisBrush, whole);
                            graphics.DrawRectangle(outline, whole.X, whole.Y, whole.Width, whole.Height);
                            break;
                        default:
                            var inner = Math.Min(outer - 1f, layout.HalfWidth(section.InnerDiameter));
                            var left = new RectangleF(whole.Left, top, outer - inner, height);
                            var right = new RectangleF(layout.CenterX + inner, top, outer - inner, height);
                            graphics.FillRectangle(wallBrush, left);
                            graphics.FillRectangle(wallBrush, right);
                            graphics.DrawRectangle(outline, whole.X, whole.Y, whole.Width, whole.Height);
                            break;
                    }
                    items.Add(new DrawnItem(section, true, whole));
                }
            }
        }

        private static double SectionDiameter(WellboreSection section)
        {
            return section.SectionType == WellboreSectionTypeDef.OpenHole || section.SectionType == WellboreSectionTypeDef.Debris
                ? Math.Max(section.HoleDiameter, section.InnerDiameter)
                : Math.Max(section.OuterDiameter, section.InnerDiameter);
        }

        private static void DrawInflows(Graphics graphics, SchematicLayout layout, Well well, List<DrawnItem> items)
        {
            using (var brush = new HatchBrush(HatchStyle.ForwardDiagonal, Color.DarkOrange, Color.FromArgb(255, 240, 210)))
            using (var outline = new Pen(Color.DarkOrange))
            {
                foreach (var inflow in well.Case.Geology.ReservoirInflow)
                {
                    var top = layout.Y(inflow.Depth);
                    var bottom = inflow.IsInflowZone ? layout.Y(inflow.InflowZone.BottomDepth) : top;
                    var height = Math.Max(4f, bottom - top);
                    if (!inflow.IsInflowZone)
                    {
                        top -= 2f;
                    }
                    var hole = layout.HalfWidth(layout.OuterDiameterAt(inflow.Depth));
                    var band = Math.Max(6f, layout.HalfWidth(layout.MaxDiameter) * 0.25f);
                    var left = new RectangleF(layout.CenterX - hole - band, top, band, height);
                    var right = new RectangleF(layout.CenterX + hole, top, band, height);
                    foreach (var rect in new[] { left, right })
                    {
                        graphics.FillRectangle(brush, rect);
                        graphics.DrawRectangle(outline, rect.X, rect.Y, rect.Width, rect.Height);
                    }
                    items.Add(new DrawnItem(inflow, true, left, right));
                }
            }
        }

        /// <summary>The Results layer: drilling fluids of the start-up conditions in the annulus and in each string.</summary>
        private void DrawResults(Graphics graphics, SchematicLayout layout, Well well)
        {
            var startup = well.Case.Operation.StartupConditions;
            var names = startup.AnnulusDrillingFluid.Select(f => f.Value)
                .Concat(startup.DrillstringConditions.SelectMany(c => c.DrillstringDrillingFluid).Select(f => f.Value))
                .Where(n => !string.IsNullOrEmpty(n)).Distinct().ToList();
            var palette = DrillingFluidColorPalette != null && DrillingFluidColorPalette.Length > 0
                ? DrillingFluidColorPalette
                : new[] { Color.Yellow };
            Func<string, Color> colorOf = n => Color.FromArgb(140, palette[names.IndexOf(n) % palette.Length]);

            DrawFluidBands(graphics, layout, startup.AnnulusDrillingFluid, colorOf, md => layout.HalfWidth(layout.HoleDiameterAt(md)), 0f);
            for (var i = 0; i < startup.DrillstringConditions.Count && i < well.Tubing.Count; i++)
            {
                var tubing = well.Tubing[i];
                var offset = layout.TubingOffset(i, well.Tubing.Count);
                DrawFluidBands(graphics, layout, startup.DrillstringConditions[i].DrillstringDrillingFluid, colorOf,
                    md =>
                    {
                        var tubular = tubing.GetTubularAt(md);
                        return tubular == null ? 0f : layout.HalfWidth(tubular.InnerDiameter);
                    }, offset);
            }
        }

        private static void DrawFluidBands(Graphics graphics, SchematicLayout layout, IList<DepthStringProperty> fluids,
            Func<string, Color> colorOf, Func<double, float> halfWidthAt, float offset)
        {
            var sorted = fluids.OrderBy(f => f.Property).ToList();
            for (var i = 0; i < sorted.Count; i++)
            {
                if (string.IsNullOrEmpty(sorted[i].Value))
                {
                    continue;
                }
                var from = sorted[i].Property;
                var to = i + 1 < sorted.Count ? sorted[i + 1].Property : layout.MaxMd;
                using (var brush = new SolidBrush(colorOf(sorted[i].Value)))
                {
                    // Drawn in slices so the band follows the width changes along the depth.
                    const int Slices = 20;
                    for (var s = 0; s < Slices; s++)
                    {
                        var a = from + (to - from) * s / Slices;
                        var b = from + (to - from) * (s + 1) / Slices;
                        var half = halfWidthAt((a + b) / 2);
                        if (half <= 0)
                        {
                            continue;
                        }
                        var top = layout.Y(a);
                        graphics.FillRectangle(brush, layout.CenterX + offset - half, top, 2 * half, Math.Max(1f, layout.Y(b) - top));
                    }
                }
            }
        }

        private static void DrawTubing(Graphics graphics, SchematicLayout layout, Well well, List<DrawnItem> items)
        {
            using (var brush = new SolidBrush(Color.LightSteelBlue))
            using (var outline = new Pen(Color.SteelBlue))
            {
                for (var i = 0; i < well.Tubing.Count; i++)
                {
                    var tubing = well.Tubing[i];
                    var centre = layout.CenterX + layout.TubingOffset(i, well.Tubing.Count);
                    var rects = new List<RectangleF>();
                    var tubularItems = new List<DrawnItem>();
                    var depth = tubing.StartDepth;
                    foreach (var tubular in tubing.Tubular)
                    {
                        var top = layout.Y(depth);
                        depth += tubular.Length;
                        var half = Math.Max(1.5f, layout.HalfWidth(tubular.OuterDiameter));
                        var rect = new RectangleF(centre - half, top, 2 * half, Math.Max(1f, layout.Y(depth) - top));
                        graphics.FillRectangle(brush, rect);
                        graphics.DrawRectangle(outline, rect.X, rect.Y, rect.Width, rect.Height);
                        rects.Add(rect);
                        tubularItems.Add(new DrawnItem(tubular, true, rect));
                    }
                    items.Add(new DrawnItem(tubing, false, rects.ToArray()));
                    items.AddRange(tubularItems);
                }
            }
        }

        private static void DrawEquipment(Graphics graphics, SchematicLayout layout, Well well, List<DrawnItem> items)
        {
            using (var brush = new SolidBrush(Color.Orange))
            using (var outline = new Pen(Color.Black))
            {
                foreach (var equipment in well.Equipment.ProductionEquipment)
                {
                    var index = equipment.TubingIndex;
                    var centre = layout.CenterX;
                    var half = 5f;
                    if (index >= 0 && index < well.Tubing.Count)
                    {
                        centre += layout.TubingOffset(index, well.Tubing.Count);
                        var tubular = well.Tubing[index].GetTubularAt(equipment.Depth);
                        if (tubular != null)
                        {
                            half = layout.HalfWidth(tubular.OuterDiameter) + 4f;
                        }
                    }
                    var rect = new RectangleF(centre - half, layout.Y(equipment.Depth) - 3f, 2 * half, 6f);
                    graphics.FillRectangle(brush, rect);
                    graphics.DrawRectangle(outline, rect.X, rect.Y, rect.Width, rect.Height);
                    items.Add(new DrawnItem(equipment, true, rect));
                }
            }
        }

        private void DrawDiscretization(Graphics graphics, SchematicLayout layout)
        {
            var pipes = IsShown(PipeBoundariesLayer);
            var sections = IsShown(SectionBoundariesLayer);
            if (_discretization.Count == 0 || (!pipes && !sections))
            {
                return;
            }
            var full = layout.HalfWidth(layout.MaxDiameter) + 6f;
            using (var pipePen = new Pen(Color.Red, 1.5f))
            using (var sectionPen = new Pen(Color.Blue))
            {
                foreach (var mark in _discretization)
                {
                    var y = layout.Y(mark.Key);
                    if (mark.Value && pipes)
                    {
                        graphics.DrawLine(pipePen, layout.CenterX - full, y, layout.CenterX + full, y);
                    }
                    else if (!mark.Value && sections)
                    {
                        graphics.DrawLine(sectionPen, layout.CenterX - full * 0.4f, y, layout.CenterX + full * 0.4f, y);
                    }
                }
            }
        }

        private void DrawSelection(Graphics graphics, List<DrawnItem> items)
        {
            if (_selected == null)
            {
                return;
            }
            var selected = items.FirstOrDefault(i => ReferenceEquals(i.DmlObject, _selected));
            if (selected == null)
            {
                return;
            }
            using (var brush = new SolidBrush(Color.FromArgb(160, SelectedFillColor)))
            using (var pen = new Pen(SelectedOutlineColor, 2f))
            {
                foreach (var rect in selected.Rects)
                {
                    graphics.FillRectangle(brush, rect);
                    graphics.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
                }
            }
        }

        /// <summary>One drawn Dml object and the rectangles it covers.</summary>
        private sealed class DrawnItem
        {
            public DrawnItem(object dmlObject, bool clickable, params RectangleF[] rects)
            {
                DmlObject = dmlObject;
                Clickable = clickable;
                Rects = rects;
            }

            public object DmlObject { get; }

            public bool Clickable { get; }

            public RectangleF[] Rects { get; }
        }

        /// <summary>Maps MD and diameters of one well to pixels of one drawing area.</summary>
        private sealed class SchematicLayout
        {
            private readonly Well _well;
            private readonly float _halfAvailable;

            public SchematicLayout(Well well, Size size, Graphics graphics, Font font, double depthScale, string format)
            {
                _well = well;
                var sections = well.WellboreGeometry.WellboreSection;
                var depths = sections.Select(s => s.BottomDepth)
                    .Concat(well.Tubing.Select(t => t.EndDepth))
                    .Concat(well.Equipment.ProductionEquipment.Select(e => e.Depth))
                    .Concat(well.Case.Geology.ReservoirInflow.Select(r => r.IsInflowZone ? r.InflowZone.BottomDepth : r.Depth))
                    .ToList();
                MaxMd = depths.Count > 0 && depths.Max() > 0 ? depths.Max() : 1.0;

                var diameters = sections.Select(SectionDiameter).ToList();
                var tubingWidth = well.Tubing.Sum(t => t.Tubular.Count > 0 ? t.Tubular.Max(c => c.OuterDiameter) : 0.0) * 1.2;
                diameters.Add(tubingWidth);
                MaxDiameter = diameters.Max() > 0 ? diameters.Max() : 0.3;
                MaxTubingDiameter = well.Tubing.Select(t => t.Tubular.Count > 0 ? t.Tubular.Max(c => c.OuterDiameter) : 0.0)
                    .DefaultIfEmpty(0.0).Max();

                var widest = graphics.MeasureString((MaxMd * depthScale).ToString(format) + "0", font).Width;
                LabelWidth = Math.Max(widest, graphics.MeasureString("MD [ft]", font).Width) + 8f;
                Top = font.Height + 6f;
                Bottom = size.Height - EdgeMargin;
                CenterX = LabelWidth + (size.Width - LabelWidth) / 2f;
                _halfAvailable = Math.Max(5f, (size.Width - LabelWidth) / 2f - EdgeMargin - 16f);
            }

            public double MaxMd { get; }

            public double MaxDiameter { get; }

            public double MaxTubingDiameter { get; }

            public float LabelWidth { get; }

            public float Top { get; }

            public float Bottom { get; }

            public float CenterX { get; }

            public float Y(double md)
            {
                return Top + (float)(md / MaxMd) * (Bottom - Top);
            }

            public float HalfWidth(double diameter)
            {
                return (float)(diameter / MaxDiameter) * _halfAvailable;
            }

            /// <summary>Horizontal offset of tubing string index out of count (strings side by side).</summary>
            public float TubingOffset(int index, int count)
            {
                return (float)((index - (count - 1) / 2.0) * HalfWidth(MaxTubingDiameter) * 2.2);
            }

            /// <summary>Open width at md: the smallest inner diameter (or hole) of the sections there.</summary>
            public double HoleDiameterAt(double md)
            {
                var covering = _well.WellboreGeometry.WellboreSection
                    .Where(s => md >= s.TopDepth && md <= s.BottomDepth)
                    .Select(s => s.SectionType == WellboreSectionTypeDef.OpenHole ? SectionDiameter(s) : s.InnerDiameter)
                    .Where(d => d > 0)
                    .ToList();
                return covering.Count > 0 ? covering.Min() : MaxDiameter;
            }

            /// <summary>Outermost diameter (casing or hole) of the sections at md.</summary>
            public double OuterDiameterAt(double md)
            {
                var covering = _well.WellboreGeometry.WellboreSection
                    .Where(s => md >= s.TopDepth && md <= s.BottomDepth)
                    .Select(SectionDiameter)
                    .ToList();
                return covering.Count > 0 ? covering.Max() : MaxDiameter;
            }
        }
    }
}
