// Stand-in for ComponentOne's C1.Win.C1Chart chart control (not served by any registry), used by
// 001 DataAnalysisSupport and 033 TendencyAnalysis. It holds the chart groups, series data, axes,
// labels, legend, header, alarm zones and point styles the callers set, draws XY, bar and pie charts
// from them with GDI+ (Mono's System.Windows.Forms.DataVisualization is not implemented), of each
// axis the part its scroll bar shows (Scale of the range, placed by Value), maps pixel coordinates
// back to data indexes and saves an image. Only the members the callers use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace C1.Win.C1Chart
{
    public enum Chart2DTypeEnum { XYPlot, Bar, Pie, Area, Step }
    public enum TickMarksEnum { None, Inside, Outside, Cross }
    public enum ScrollBarAppearanceEnum { Normal, Flat, XP }
    [Flags] public enum AxisScrollBarButtonFlags { NoButtons = 0, ScrollButtons = 1, ScaleButtons = 2, AllButtons = 3 }
    public enum AttachMethodEnum { Coordinate, DataCoordinate, DataIndex, DataIndexY }
    public enum SymbolShapeEnum { None, Dot, Box, Tri, Diamond, Star, Cross, Circle }
    public enum LabelCompassEnum { North, NorthEast, East, SouthEast, South, SouthWest, West, NorthWest, Auto }
    public enum BorderStyleEnum { None, Solid, Dotted, Dashed }
    public enum AnnotationMethodEnum { Values, ValueLabels, Mixed, DateTimeAuto }
    public enum AlignImageEnum { CenterCenter, TopLeft, Stretch }
    public enum HighlightActivationEnum { None, Series, Point }
    public enum FormatEnum { NumericGeneral, DateManual, NumericManual }
    public enum CompassEnum { North, South, East, West }
    public enum RotationEnum { Rotate0, Rotate90, Rotate180, Rotate270 }
    public enum FitTypeEnum { Line, Spline, Beziers }
    public enum CoordinateFocusEnum { XandYCoord, XCoord, YCoord }
    public enum AlarmZoneShapeEnum { Rectangle, Ellipse, Polygon }

    public class Border
    {
        public BorderStyleEnum BorderStyle = BorderStyleEnum.None;
        public int Thickness = 1;
        public Color Color = Color.Black;
    }

    public class Style
    {
        public Color BackColor = Color.Transparent;
        public Color ForeColor = Color.Black;
        public Font Font = Control.DefaultFont;
        public bool Opaque;
        public bool Autowrap = true;
        public AlignImageEnum ImageAlignment;
        public RotationEnum Rotation;
        public Border Border = new Border();
    }

    public class Margins
    {
        public int Left, Top, Right, Bottom;
        public void SetMargins(int left, int top, int right, int bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
    }

    public class ValueLabelsCollection
    {
        private readonly SortedList<double, string> items = new SortedList<double, string>();
        public void Clear() { items.Clear(); }
        public void Add(double value, string text) { items[value] = text; }
        public int Count { get { return items.Count; } }
    }

    public class AxisScrollBar
    {
        private double value, scale = 1d;
        internal Action Changed;
        public bool Visible;
        public double Min, Max, Step = 0.1;
        public double Value { get { return value; } set { this.value = value; Changed?.Invoke(); } }
        public double Scale { get { return scale; } set { scale = value; Changed?.Invoke(); } }
        public int Size = 15;
        public ScrollBarAppearanceEnum Appearance;
        public AxisScrollBarButtonFlags Buttons;
        public ValueLabelsCollection ScaleMenuItems = new ValueLabelsCollection();
    }

    public class GridLines { public bool Visible; }

    public class Axis
    {
        public bool AutoMin = true, AutoMax = true, AutoMajor = true;
        public double Min, Max;
        public string Text = "";
        public AnnotationMethodEnum AnnoMethod;
        public FormatEnum AnnoFormat;
        public string AnnoFormatString = "";
        public int AnnotationRotation;
        public TickMarksEnum TickMinor;
        public GridLines GridMajor = new GridLines();
        public AxisScrollBar ScrollBar = new AxisScrollBar();
    }

    public class AlarmZone
    {
        public double NearExtent, FarExtent, LowerExtent, UpperExtent;
        public AlarmZoneShapeEnum Shape;
        public Color BackColor = Color.LightPink, ForeColor = Color.Transparent;
        public int GroupIndex;
        public string Name = "";
        public bool Visible = true;
    }

    public class AlarmZonesCollection : List<AlarmZone> { }

    public class PlotArea
    {
        public Point LocationDefault = new Point(-1, -1);
        public Size SizeDefault = new Size(-1, -1);
        public AlarmZonesCollection AlarmZones = new AlarmZonesCollection();
    }

    public class Area
    {
        public Point Location;
        public Size Size;
        public Axis AxisX = new Axis(), AxisY = new Axis(), AxisY2 = new Axis();
        public Margins Margins = new Margins();
        public PlotArea PlotArea = new PlotArea();
        public Style Style = new Style();
    }

    public class ChartDataArray : IEnumerable
    {
        private readonly List<object> items = new List<object>();
        public void CopyDataIn(Array data)
        {
            items.Clear();
            foreach (object o in data) items.Add(o);
        }
        public void Add(object value) { items.Add(value); }
        public int Length { get { return items.Count; } }
        public object this[int index] { get { return items[index]; } }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }

        /// <summary>Numeric value of a point: dates as OLE dates, strings as their index.</summary>
        internal double Value(int index)
        {
            object o = items[index];
            if (o is DateTime) return ((DateTime)o).ToOADate();
            if (o is string || o == null) return index;
            return Convert.ToDouble(o);
        }
    }

    public class ChartSymbolStyle
    {
        public Color Color = Color.Empty;
        public SymbolShapeEnum Shape = SymbolShapeEnum.Dot;
        public int Size = 5;
    }

    public class ChartLineStyle { public Color Color = Color.Empty; }

    public class ChartDataSeries
    {
        public ChartDataArray X = new ChartDataArray();
        public ChartDataArray Y = new ChartDataArray();
        public string Label = "";
        public bool LegendEntry = true;
        public ChartSymbolStyle SymbolStyle { get; set; } = new ChartSymbolStyle();
        public ChartLineStyle LineStyle { get; set; } = new ChartLineStyle();
        public FitTypeEnum FitType { get; set; }
        internal int Count { get { return Math.Max(X.Length, Y.Length); } }
        internal double XValue(int i) { return i < X.Length ? X.Value(i) : i; }
    }

    public class ChartDataSeriesCollection : List<ChartDataSeries>
    {
        public ChartDataSeries AddNewSeries()
        {
            ChartDataSeries series = new ChartDataSeries();
            Add(series);
            return series;
        }
    }

    public class FillStyle { public Color Color1 = Color.Empty; }

    public class PointStyle
    {
        public int SeriesIndex = -1, PointIndex = -1;
        public FillStyle FillStyle = new FillStyle();
    }

    public class PointStylesCollection : List<PointStyle>
    {
        public PointStyle AddNewPointStyle()
        {
            PointStyle style = new PointStyle();
            Add(style);
            return style;
        }
    }

    public class HighLight { public HighlightActivationEnum Activation; }

    public class ChartData
    {
        public ChartDataSeriesCollection SeriesList = new ChartDataSeriesCollection();
        public PointStylesCollection PointStylesList = new PointStylesCollection();
        public HighLight HighLight = new HighLight();
    }

    public class PieProperties
    {
        public bool Clockwise;
        public int Start;
        public int OtherOffset;
    }

    public class ChartGroup
    {
        internal C1Chart owner;
        internal int index;
        public Chart2DTypeEnum ChartType = Chart2DTypeEnum.XYPlot;
        public ChartData ChartData = new ChartData();
        public PieProperties Pie = new PieProperties();

        /// <summary>Finds the data point nearest to a pixel position of the control.</summary>
        public bool CoordToDataIndex(int x, int y, CoordinateFocusEnum focus, ref int pointIndex, ref int seriesIndex, ref int distance)
        {
            Rectangle plot = owner.PlotRectangle(owner.ClientSize);
            double best = double.MaxValue;
            for (int s = 0; s < ChartData.SeriesList.Count; s++)
            {
                ChartDataSeries series = ChartData.SeriesList[s];
                for (int p = 0; p < series.Count; p++)
                {
                    PointF pt = owner.DataToPixel(index, plot, series.XValue(p), series.Y.Value(p));
                    double dx = pt.X - x, dy = pt.Y - y;
                    double d = focus == CoordinateFocusEnum.XCoord ? Math.Abs(dx)
                        : focus == CoordinateFocusEnum.YCoord ? Math.Abs(dy) : Math.Sqrt(dx * dx + dy * dy);
                    if (focus == CoordinateFocusEnum.YCoord && Math.Abs(dx) > plot.Width / Math.Max(1, series.Count))
                    {
                        continue;
                    }
                    if (d < best)
                    {
                        best = d; pointIndex = p; seriesIndex = s;
                    }
                }
            }
            distance = best == double.MaxValue ? int.MaxValue : (int)best;
            return best != double.MaxValue;
        }
    }

    public class ChartGroupsCollection
    {
        private readonly ChartGroup[] groups;
        internal ChartGroupsCollection(C1Chart owner)
        {
            groups = new[] { new ChartGroup { owner = owner, index = 0 }, new ChartGroup { owner = owner, index = 1 } };
        }
        public ChartGroup this[int index] { get { return groups[index]; } }
        public ChartGroup Group0 { get { return groups[0]; } }
        public ChartGroup Group1 { get { return groups[1]; } }
    }

    public class AttachMethodData
    {
        public int GroupIndex, SeriesIndex, PointIndex;
        public double X, Y;
    }

    public class Label
    {
        public string Text = "";
        public AttachMethodEnum AttachMethod;
        public AttachMethodData AttachMethodData = new AttachMethodData();
        public int Offset;
        public bool Connected;
        public LabelCompassEnum Compass;
        public Style Style = new Style();
        public bool Visible;
    }

    public class LabelsCollection : List<Label>
    {
        public Label AddNewLabel()
        {
            Label label = new Label();
            Add(label);
            return label;
        }
    }

    public class ChartLabels
    {
        public LabelsCollection LabelsCollection = new LabelsCollection();
        public Style DefaultLabelStyle = new Style();
    }

    public class Legend
    {
        public Point Location = new Point(-1, -1);
        public Size Size = new Size(-1, -1);
        public Size SizeDefault = new Size(-1, -1);
        public bool Visible;
        public CompassEnum Compass = CompassEnum.East;
        public Style Style = new Style();
    }

    public class Title
    {
        public bool Visible;
        public string Text = "";
        public Size Size = new Size(0, 20);
        public Point LocationDefault = new Point(-1, -1);
        public CompassEnum Compass = CompassEnum.North;
        public Style Style = new Style();
    }

    public class C1Chart : Control, ISupportInitialize
    {
        private static readonly Color[] Palette = { Color.DarkBlue, Color.Red, Color.Green, Color.Orange, Color.Purple, Color.Teal, Color.Brown, Color.Magenta };

        public string PropBag { get; set; }
        public Style Style { get; private set; }
        public Area ChartArea { get; private set; }
        public ChartGroupsCollection ChartGroups { get; private set; }
        public ChartLabels ChartLabels { get; private set; }
        public Legend Legend { get; private set; }
        public Title Header { get; private set; }

        public C1Chart()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            Reset();
        }

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>Returns the chart to its empty default state.</summary>
        public void Reset()
        {
            Style = new Style();
            ChartArea = new Area();
            ChartArea.AxisX.ScrollBar.Changed = ChartArea.AxisY.ScrollBar.Changed = ChartArea.AxisY2.ScrollBar.Changed = Invalidate;
            ChartGroups = new ChartGroupsCollection(this);
            ChartLabels = new ChartLabels();
            Legend = new Legend();
            Header = new Title();
            Invalidate();
        }

        public void SaveImage(string fileName, ImageFormat format)
        {
            Size size = Size.Width > 0 && Size.Height > 0 ? Size : new Size(400, 300);
            using (Bitmap bitmap = new Bitmap(size.Width, size.Height))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    Render(g, size);
                }
                bitmap.Save(fileName, format);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Render(e.Graphics, ClientSize);
        }

        internal Rectangle PlotRectangle(Size size)
        {
            int left = 60, top = Header.Visible ? 30 : 10, right = 20, bottom = 60;
            if (ChartArea.AxisY2.Text.Length > 0 || ChartGroups[1].ChartData.SeriesList.Count > 0) right = 60;
            if (Legend.Visible && ChartGroups[0].ChartType == Chart2DTypeEnum.Pie) right = Math.Min(size.Width / 2, 220);
            if (ChartArea.PlotArea.LocationDefault.X > 0) left = ChartArea.PlotArea.LocationDefault.X;
            int width = ChartArea.PlotArea.SizeDefault.Width > 0 ? ChartArea.PlotArea.SizeDefault.Width : size.Width - left - right;
            return new Rectangle(left, top, Math.Max(1, width), Math.Max(1, size.Height - top - bottom));
        }

        private Axis AxisOf(int group) { return group == 0 ? ChartArea.AxisY : ChartArea.AxisY2; }

        private void Range(Axis axis, IEnumerable<double> values, out double min, out double max)
        {
            min = double.MaxValue; max = double.MinValue;
            foreach (double v in values) { min = Math.Min(min, v); max = Math.Max(max, v); }
            if (min == double.MaxValue) { min = 0; max = 1; }
            double pad = (max - min) * 0.05;
            min -= pad; max += pad;
            if (!axis.AutoMin) min = axis.Min;
            if (!axis.AutoMax) max = axis.Max;
            if (max <= min) max = min + 1;
        }

        // The part of the range the scroll bar shows: Scale of it, placed by Value's relative
        // position between the bar's Min and Max (Value itself from 0 to 1 when they are unset).
        private static void Window(AxisScrollBar bar, ref double min, ref double max)
        {
            if (bar.Scale <= 0 || bar.Scale >= 1) return;
            double shown = (max - min) * bar.Scale;
            double at = bar.Max > bar.Min ? (bar.Value - bar.Min) / (bar.Max - bar.Min) : bar.Value;
            min += (max - min - shown) * Math.Max(0, Math.Min(1, at));
            max = min + shown;
        }

        private IEnumerable<double> Values(int group, bool x)
        {
            foreach (ChartDataSeries s in ChartGroups[group].ChartData.SeriesList)
                for (int i = 0; i < s.Count; i++)
                    yield return x ? s.XValue(i) : (i < s.Y.Length ? s.Y.Value(i) : 0d);
        }

        private IEnumerable<double> XValues()
        {
            foreach (double v in Values(0, true)) yield return v;
            foreach (double v in Values(1, true)) yield return v;
        }

        internal PointF DataToPixel(int group, Rectangle plot, double x, double y)
        {
            double xmin, xmax, ymin, ymax;
            if (ChartGroups[group].ChartType == Chart2DTypeEnum.Bar)
            {
                int n = 0;
                foreach (ChartDataSeries s in ChartGroups[group].ChartData.SeriesList) n = Math.Max(n, s.Count);
                xmin = -0.5; xmax = n - 0.5;
            }
            else
            {
                Range(ChartArea.AxisX, XValues(), out xmin, out xmax);
            }
            Window(ChartArea.AxisX.ScrollBar, ref xmin, ref xmax);
            Range(AxisOf(group), Values(group, false), out ymin, out ymax);
            if (ChartGroups[group].ChartType == Chart2DTypeEnum.Bar) { ymin = Math.Min(ymin, 0); }
            Window(AxisOf(group).ScrollBar, ref ymin, ref ymax);
            float px = (float)(plot.Left + (x - xmin) / (xmax - xmin) * plot.Width);
            float py = (float)(plot.Bottom - (y - ymin) / (ymax - ymin) * plot.Height);
            return new PointF(px, py);
        }

        private Color SeriesColor(ChartDataSeries s, int index)
        {
            if (s.LineStyle.Color != Color.Empty) return s.LineStyle.Color;
            if (s.SymbolStyle.Color != Color.Empty) return s.SymbolStyle.Color;
            return Palette[index % Palette.Length];
        }

        private void Render(Graphics g, Size size)
        {
            g.Clear(BackColor);
            if (Style.Border.BorderStyle != BorderStyleEnum.None)
                g.DrawRectangle(Pens.Gray, 0, 0, size.Width - 1, size.Height - 1);
            Font font = Font ?? Control.DefaultFont;
            if (Header.Visible && !string.IsNullOrEmpty(Header.Text))
                g.DrawString(Header.Text, Header.Style.Font ?? font, Brushes.Black, 10, 5);

            Rectangle plot = PlotRectangle(size);
            if (ChartGroups[0].ChartType == Chart2DTypeEnum.Pie)
            {
                RenderPie(g, plot, font);
            }
            else
            {
                RenderAxes(g, plot, font);
                g.SetClip(plot);
                for (int group = 0; group < 2; group++)
                {
                    if (ChartGroups[group].ChartType == Chart2DTypeEnum.Bar) RenderBars(g, plot, group);
                    else RenderXY(g, plot, group);
                }
            }
            RenderLabels(g, plot, font);
            g.ResetClip();
        }

        private void RenderAxes(Graphics g, Rectangle plot, Font font)
        {
            using (Brush back = new SolidBrush(ChartArea.Style.BackColor == Color.Transparent ? Color.White : ChartArea.Style.BackColor))
                g.FillRectangle(back, plot);
            foreach (AlarmZone zone in ChartArea.PlotArea.AlarmZones)
            {
                if (!zone.Visible) continue;
                PointF a = DataToPixel(zone.GroupIndex == 0 ? 0 : 1, plot, zone.NearExtent, zone.UpperExtent);
                PointF b = DataToPixel(zone.GroupIndex == 0 ? 0 : 1, plot, zone.FarExtent, zone.LowerExtent);
                using (Brush brush = new SolidBrush(zone.BackColor))
                    g.FillRectangle(brush, Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Abs(b.X - a.X), Math.Abs(b.Y - a.Y));
            }
            g.DrawRectangle(Pens.DarkGray, plot);
            double ymin, ymax;
            Range(ChartArea.AxisY, Values(0, false), out ymin, out ymax);
            if (ChartGroups[0].ChartType == Chart2DTypeEnum.Bar) ymin = Math.Min(ymin, 0);
            Window(ChartArea.AxisY.ScrollBar, ref ymin, ref ymax);
            for (int i = 0; i <= 5; i++)
            {
                float y = plot.Bottom - plot.Height * i / 5f;
                if (ChartArea.AxisY.GridMajor.Visible) g.DrawLine(Pens.LightGray, plot.Left, y, plot.Right, y);
                g.DrawString((ymin + (ymax - ymin) * i / 5).ToString("G4"), font, Brushes.Black, 2, y - 6);
            }
            if (ChartGroups[0].ChartType == Chart2DTypeEnum.Bar && ChartGroups[0].ChartData.SeriesList.Count > 0)
            {
                ChartDataArray names = ChartGroups[0].ChartData.SeriesList[0].X;
                for (int i = 0; i < names.Length; i++)
                {
                    PointF p = DataToPixel(0, plot, i, 0d);
                    if (p.X < plot.Left || p.X > plot.Right) continue;
                    g.DrawString(Convert.ToString(names[i]), font, Brushes.Black, p.X - 10, plot.Bottom + 3);
                }
            }
            g.DrawString(ChartArea.AxisX.Text, font, Brushes.Black, plot.Left + plot.Width / 2f, plot.Bottom + 35);
            g.DrawString(ChartArea.AxisY.Text, font, Brushes.Black, plot.Left, Math.Max(0, plot.Top - 14));
        }

        private void RenderBars(Graphics g, Rectangle plot, int group)
        {
            ChartData data = ChartGroups[group].ChartData;
            int count = data.SeriesList.Count;
            if (count == 0) return;
            float slot = DataToPixel(group, plot, 1d, 0d).X - DataToPixel(group, plot, 0d, 0d).X;
            float barWidth = slot * 0.8f / count;
            for (int s = 0; s < count; s++)
            {
                ChartDataSeries series = data.SeriesList[s];
                for (int p = 0; p < series.Y.Length; p++)
                {
                    Color color = Palette[s % Palette.Length];
                    foreach (PointStyle style in data.PointStylesList)
                        if (style.SeriesIndex == s && style.PointIndex == p && style.FillStyle.Color1 != Color.Empty) color = style.FillStyle.Color1;
                    PointF top = DataToPixel(group, plot, p, series.Y.Value(p));
                    PointF zero = DataToPixel(group, plot, p, 0d);
                    float left = top.X - slot * 0.4f + barWidth * s;
                    using (Brush brush = new SolidBrush(color))
                        g.FillRectangle(brush, left, Math.Min(top.Y, zero.Y), barWidth, Math.Abs(zero.Y - top.Y));
                }
            }
        }

        private void RenderXY(Graphics g, Rectangle plot, int group)
        {
            ChartData data = ChartGroups[group].ChartData;
            for (int s = 0; s < data.SeriesList.Count; s++)
            {
                ChartDataSeries series = data.SeriesList[s];
                Color color = SeriesColor(series, s);
                List<PointF> points = new List<PointF>();
                for (int p = 0; p < series.Count && p < series.Y.Length; p++)
                    points.Add(DataToPixel(group, plot, series.XValue(p), series.Y.Value(p)));
                if (series.SymbolStyle.Shape == SymbolShapeEnum.None && points.Count > 1)
                {
                    using (Pen pen = new Pen(color)) g.DrawLines(pen, points.ToArray());
                    continue;
                }
                int r = Math.Max(2, series.SymbolStyle.Size / 2);
                using (Brush brush = new SolidBrush(color))
                    foreach (PointF pt in points)
                    {
                        if (series.SymbolStyle.Shape == SymbolShapeEnum.Box) g.FillRectangle(brush, pt.X - r, pt.Y - r, 2 * r, 2 * r);
                        else g.FillEllipse(brush, pt.X - r, pt.Y - r, 2 * r, 2 * r);
                    }
            }
        }

        private void RenderPie(Graphics g, Rectangle plot, Font font)
        {
            ChartData data = ChartGroups[0].ChartData;
            int pies = 0;
            foreach (ChartDataSeries s in data.SeriesList) pies = Math.Max(pies, s.Y.Length);
            if (pies == 0) return;
            int diameter = Math.Max(10, Math.Min(plot.Width, plot.Height / pies) - 20);
            PieProperties pie = ChartGroups[0].Pie;
            for (int p = 0; p < pies; p++)
            {
                double total = 0;
                foreach (ChartDataSeries s in data.SeriesList) if (p < s.Y.Length) total += Math.Abs(s.Y.Value(p));
                if (total <= 0) continue;
                RectangleF box = new RectangleF(plot.Left + 10, plot.Top + p * (plot.Height / pies) + 10, diameter, diameter);
                float angle = -pie.Start;
                for (int s = 0; s < data.SeriesList.Count; s++)
                {
                    ChartDataSeries series = data.SeriesList[s];
                    if (p >= series.Y.Length) continue;
                    float sweep = (float)(Math.Abs(series.Y.Value(p)) / total * 360d) * (pie.Clockwise ? 1 : -1);
                    using (Brush brush = new SolidBrush(Palette[s % Palette.Length]))
                        g.FillPie(brush, box.X, box.Y, box.Width, box.Height, angle, sweep);
                    angle += sweep;
                }
            }
            if (!Legend.Visible) return;
            Font legendFont = Legend.Style.Font ?? font;
            float y = Legend.Location.Y > 0 ? Legend.Location.Y : plot.Top;
            float x = plot.Right + 10;
            for (int s = 0; s < data.SeriesList.Count; s++)
            {
                if (!data.SeriesList[s].LegendEntry) continue;
                using (Brush brush = new SolidBrush(Palette[s % Palette.Length])) g.FillRectangle(brush, x, y + 2, 8, 8);
                g.DrawString(data.SeriesList[s].Label, legendFont, Brushes.Black, x + 12, y);
                y += legendFont.Height;
            }
        }

        private void RenderLabels(Graphics g, Rectangle plot, Font font)
        {
            foreach (Label label in ChartLabels.LabelsCollection)
            {
                if (!label.Visible || string.IsNullOrEmpty(label.Text)) continue;
                PointF at;
                if (label.AttachMethod == AttachMethodEnum.Coordinate)
                {
                    at = new PointF((float)label.AttachMethodData.X, (float)label.AttachMethodData.Y);
                }
                else
                {
                    ChartGroup group = ChartGroups[label.AttachMethodData.GroupIndex];
                    if (label.AttachMethodData.SeriesIndex >= group.ChartData.SeriesList.Count) continue;
                    ChartDataSeries series = group.ChartData.SeriesList[label.AttachMethodData.SeriesIndex];
                    int p = label.AttachMethodData.PointIndex;
                    if (p >= series.Y.Length) continue;
                    at = DataToPixel(group.index, plot, series.XValue(p), series.Y.Value(p));
                    at = new PointF(at.X + label.Offset, at.Y - label.Offset - font.Height);
                }
                Font labelFont = label.Style.Font ?? font;
                SizeF textSize = g.MeasureString(label.Text, labelFont);
                if (label.Style.BackColor.A > 0)
                    using (Brush back = new SolidBrush(label.Style.BackColor)) g.FillRectangle(back, at.X, at.Y, textSize.Width, textSize.Height);
                using (Brush fore = new SolidBrush(label.Style.ForeColor)) g.DrawString(label.Text, labelFont, fore, at);
            }
        }
    }
}
