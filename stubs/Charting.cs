// Stand-in for System.Windows.Forms.DataVisualization.Charting, whose Mono copy throws
// NotImplementedException once a Series or ChartArea is added. Written from Form1's chart code and the
// designer: one chart area drawn with plain GDI+ (pie with percentages and legend, points, lines,
// axis labels, strip line bands, title), X zoom through ScaleView.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum SeriesChartType { Point, FastPoint, Line, FastLine, Pie }

    public enum MarkerStyle { None, Circle }

    // The legend is always drawn on the right, the only docking the callers use.
    public enum Docking { Right }

    // Auto and Number both take Interval in data units (days for DateTime values).
    public enum DateTimeIntervalType { Auto, Number }

    // FixedCount: about five labels; VariableCount: as many as the axis length allows.
    public enum IntervalAutoMode { FixedCount, VariableCount }

    // StaggeredLabels puts every other X label on a second row.
    [Flags]
    public enum LabelAutoFitStyles { None = 0, StaggeredLabels = 1 }

    public enum ChartValueType { Auto, Double, String, DateTime }

    public abstract class ChartNamedElement
    {
        public string Name { get; set; }
        internal Chart owner;
    }

    // Indexable by position and by name; an element added without a name gets the first free
    // "<TypeName>N", e.g. "ChartArea1".
    public class ChartNamedElementCollection<T> : Collection<T> where T : ChartNamedElement
    {
        private readonly Chart chart;

        internal ChartNamedElementCollection(Chart chart) { this.chart = chart; }

        public T this[string name]
        {
            get
            {
                T item = Find(name);
                if (item == null) throw new ArgumentException("No chart element named '" + name + "'.");
                return item;
            }
        }

        private T Find(string name)
        {
            foreach (T item in this) if (item.Name == name) return item;
            return null;
        }

        protected override void InsertItem(int index, T item)
        {
            if (string.IsNullOrEmpty(item.Name))
            {
                int n = 1;
                while (Find(typeof(T).Name + n) != null) n++;
                item.Name = typeof(T).Name + n;
            }
            item.owner = chart;
            base.InsertItem(index, item);
            chart.Invalidate();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            chart.Invalidate();
        }
    }

    public class Title : ChartNamedElement
    {
        public string Text { get; set; } = "";
        public bool Visible { get; set; } = true;
    }

    public class Legend : ChartNamedElement
    {
        public bool Enabled { get; set; } = true;
        public Docking Docking { get; set; }
        /// <summary>
        /// Kept but never read here: the legend is always drawn at the chart's right edge, whereas
        /// the library docks it inside the named chart area when this is set.
        /// </summary>
        public string DockedToChartArea { get; set; } = "";
    }

    public class DataPoint
    {
        public double XValue { get; set; }
        public double[] YValues { get; set; } = new double[1];
        public string AxisLabel { get; set; } = "";
        // May hold #VALX, #VALY and #PERCENT, replaced when drawn.
        public string Label { get; set; } = "";
    }

    public class DataPointCollection : Collection<DataPoint>
    {
        private readonly Series series;

        internal DataPointCollection(Series series) { this.series = series; }

        // x: DateTime (stored as OLE date), string (axis label, position as value) or a number.
        public int AddXY(object xValue, double yValue)
        {
            DataPoint p = new DataPoint();
            p.YValues[0] = yValue;
            if (xValue is DateTime)
            {
                p.XValue = ((DateTime)xValue).ToOADate();
                if (series.XValueType == ChartValueType.Auto) series.XValueType = ChartValueType.DateTime;
            }
            else if (xValue is string)
            {
                p.AxisLabel = (string)xValue;
                p.XValue = Count + 1;
            }
            else p.XValue = Convert.ToDouble(xValue);
            Add(p);
            return Count - 1;
        }

        // Replaces the points with pairs from the two lists.
        public void DataBindXY(IEnumerable xValues, IEnumerable yValues)
        {
            Clear();
            IEnumerator ys = yValues.GetEnumerator();
            foreach (object x in xValues)
            {
                if (!ys.MoveNext()) break;
                AddXY(x, Convert.ToDouble(ys.Current));
            }
        }

        protected override void InsertItem(int index, DataPoint item)
        {
            base.InsertItem(index, item);
            if (series.owner != null) series.owner.Invalidate();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            if (series.owner != null) series.owner.Invalidate();
        }
    }

    public class Series : ChartNamedElement
    {
        private readonly Dictionary<string, string> custom = new Dictionary<string, string>();

        public Series() { Points = new DataPointCollection(this); }

        public DataPointCollection Points { get; private set; }
        /// <summary>
        /// A new Series is a Line chart here, whereas in the library the default is Column, a type
        /// this enum lacks.
        /// </summary>
        public SeriesChartType ChartType { get; set; } = SeriesChartType.Line;
        public string ChartArea { get; set; } = "";
        public string Legend { get; set; } = "";
        /// <summary>
        /// Kept but never read: no tooltip appears on hover, unlike the library, which shows this
        /// text for the point under the mouse.
        /// </summary>
        public string ToolTip { get; set; } = "";
        public string LegendText { get; set; } = "";
        public ChartValueType XValueType { get; set; }
        public ChartValueType YValueType { get; set; }
        public bool IsValueShownAsLabel { get; set; }
        public MarkerStyle MarkerStyle { get; set; }
        public int MarkerSize { get; set; } = 5;
        public Color LabelForeColor { get; set; } = Color.Black;
        public Color BorderColor { get; set; } = Color.Empty;
        public Font Font { get; set; } = Control.DefaultFont;

        // Custom properties; "PieLabelStyle" (Inside, Outside, Disabled) is honoured.
        public string this[string name]
        {
            get { string v; return custom.TryGetValue(name, out v) ? v : null; }
            set { custom[name] = value; }
        }

        public void ResetIsValueShownAsLabel() { IsValueShownAsLabel = false; }

        internal bool IsPie { get { return ChartType == SeriesChartType.Pie; } }

        internal string XText(DataPoint p)
        {
            if (p.AxisLabel != "") return p.AxisLabel;
            if (XValueType == ChartValueType.DateTime) return DateTime.FromOADate(p.XValue).ToString("g");
            return p.XValue.ToString();
        }

        internal string Expand(string text, DataPoint p)
        {
            if (text.Contains("#PERCENT"))
            {
                double total = 0;
                foreach (DataPoint q in Points) total += q.YValues[0];
                string pct = total == 0 ? "0%" : (100 * p.YValues[0] / total).ToString("0.0") + "%";
                text = text.Replace("#PERCENT", pct);
            }
            return text.Replace("#VALX", XText(p)).Replace("#VALY", p.YValues[0].ToString());
        }

        // The text drawn beside a point, or null.
        internal string LabelText(DataPoint p)
        {
            if (p.Label != "") return Expand(p.Label, p);
            return IsValueShownAsLabel ? p.YValues[0].ToString() : null;
        }
    }

    public class LabelStyle
    {
        // .NET format string; "{MM/dd}" is taken as "MM/dd".
        public string Format { get; set; } = "";
        public Color ForeColor { get; set; } = Color.Black;
    }

    public class Grid
    {
        public Color LineColor { get; set; } = Color.Black;
    }

    public class ChartArea3DStyle
    {
        // Only the flat drawing exists, so this is only kept.
        public bool Enable3D { get; set; }
    }

    public class AxisScaleView
    {
        private readonly Axis axis;
        internal bool zoomed;
        internal double start, end;

        internal AxisScaleView(Axis axis) { this.axis = axis; }

        public double ViewMinimum { get { double a, b; axis.Range(out a, out b); return a; } }
        public double ViewMaximum { get { double a, b; axis.Range(out a, out b); return b; } }

        public void Zoom(double viewStart, double viewEnd)
        {
            start = Math.Min(viewStart, viewEnd);
            end = Math.Max(viewStart, viewEnd);
            zoomed = end > start;
            axis.Changed();
        }

        public void ZoomReset()
        {
            zoomed = false;
            axis.Changed();
        }
    }

    public class StripLine
    {
        public string Text { get; set; } = "";
        public Color ForeColor { get; set; } = Color.Black;
        public Color BackColor { get; set; } = Color.Empty;
        public Color BorderColor { get; set; } = Color.Empty;
        public int BorderWidth { get; set; } = 1;
        public StringAlignment TextAlignment { get; set; } = StringAlignment.Far;
        // The band runs from IntervalOffset to IntervalOffset + StripWidth.
        public double IntervalOffset { get; set; }
        public double StripWidth { get; set; }
    }

    public class Axis
    {
        private readonly ChartArea area;
        internal readonly bool isX;

        internal Axis(ChartArea area, bool isX)
        {
            this.area = area;
            this.isX = isX;
            ScaleView = new AxisScaleView(this);
        }

        // NaN means taken from the data.
        public double Maximum { get; set; } = double.NaN;
        public double Minimum { get; set; } = double.NaN;
        public double Interval { get; set; }
        public DateTimeIntervalType IntervalType { get; set; }
        /// <summary>
        /// Defaults to VariableCount here, whereas the library's default is FixedCount, so an axis
        /// that never sets this gets as many labels as fit.
        /// </summary>
        public IntervalAutoMode IntervalAutoMode { get; set; } = IntervalAutoMode.VariableCount;
        public LabelStyle LabelStyle { get; } = new LabelStyle();
        public LabelAutoFitStyles LabelAutoFitStyle { get; set; }
        public Grid MajorGrid { get; } = new Grid();
        public string Title { get; set; } = "";
        public StringAlignment TitleAlignment { get; set; } = StringAlignment.Center;
        public int LineWidth { get; set; } = 1;
        public Collection<StripLine> StripLines { get; } = new Collection<StripLine>();
        public AxisScaleView ScaleView { get; private set; }

        internal Chart Chart { get { return area.owner; } }

        internal void Changed() { if (Chart != null) Chart.Invalidate(); }

        // Maps a pixel position in the chart control to a value, on the painter's plot rectangle.
        public double PixelPositionToValue(double position)
        {
            Rectangle legend;
            Rectangle plot = Chart.PlotLayout(out legend);
            double min, max;
            Range(out min, out max);
            if (isX) return min + (position - plot.Left) * (max - min) / plot.Width;
            return max - (position - plot.Top) * (max - min) / plot.Height;
        }

        internal float ToPixel(double v, double min, double max, Rectangle plot)
        {
            if (isX) return (float)(plot.Left + (v - min) * plot.Width / (max - min));
            return (float)(plot.Bottom - (v - min) * plot.Height / (max - min));
        }

        // The visible range: the zoomed view, else Minimum/Maximum with NaN filled from the data.
        internal void Range(out double min, out double max)
        {
            if (ScaleView.zoomed) { min = ScaleView.start; max = ScaleView.end; return; }
            double lo = double.MaxValue, hi = double.MinValue;
            if (Chart != null)
                foreach (Series s in Chart.Series)
                    if (!s.IsPie)
                        foreach (DataPoint p in s.Points)
                        {
                            double v = isX ? p.XValue : p.YValues[0];
                            lo = Math.Min(lo, v);
                            hi = Math.Max(hi, v);
                        }
            if (lo > hi) { lo = 0; hi = isX ? 1 : 10; }
            if (!isX)
            {
                if (lo > 0) lo = 0;
                double step = Step(lo, hi, 5);
                hi = Math.Ceiling(hi / step) * step;
                if (hi <= lo) hi = lo + step;
            }
            else if (hi == lo) { lo -= 0.5; hi += 0.5; }
            min = double.IsNaN(Minimum) ? lo : Minimum;
            max = double.IsNaN(Maximum) ? hi : Maximum;
            if (max <= min) max = min + 1;
        }

        // Interval when set, else a round step giving about `count` steps.
        internal double Step(double min, double max, int count)
        {
            if (Interval > 0) return Interval;
            double raw = (max - min) / Math.Max(1, count);
            if (raw <= 0) return 1;
            double p = Math.Pow(10, Math.Floor(Math.Log10(raw)));
            double f = raw / p;
            return (f <= 1 ? 1 : f <= 2 ? 2 : f <= 5 ? 5 : 10) * p;
        }

        internal string Label(double v, bool dates)
        {
            string fmt = LabelStyle.Format;
            if (fmt.StartsWith("{") && fmt.EndsWith("}")) fmt = fmt.Substring(1, fmt.Length - 2);
            if (dates) return DateTime.FromOADate(v).ToString(fmt == "" ? "d" : fmt);
            return Math.Round(v, 9).ToString(fmt);
        }
    }

    public class ChartArea : ChartNamedElement
    {
        public ChartArea()
        {
            AxisX = new Axis(this, true);
            AxisY = new Axis(this, false);
        }

        public Axis AxisX { get; private set; }
        public Axis AxisY { get; private set; }
        public Color BackColor { get; set; } = Color.Empty;
        public ChartArea3DStyle Area3DStyle { get; } = new ChartArea3DStyle();
    }

    // Draws the first chart area with all series: a pie when Series[0] is a pie, else axes.
    public class Chart : Control
    {
        private static readonly Color[] palette = { Color.SteelBlue, Color.Orange, Color.MediumSeaGreen,
            Color.IndianRed, Color.MediumPurple, Color.Goldenrod, Color.Teal, Color.Gray };

        public Chart()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            BackColor = Color.White;
            Series = new ChartNamedElementCollection<Series>(this);
            ChartAreas = new ChartNamedElementCollection<ChartArea>(this);
            Legends = new ChartNamedElementCollection<Legend>(this);
            Titles = new ChartNamedElementCollection<Title>(this);
        }

        public ChartNamedElementCollection<Series> Series { get; private set; }
        public ChartNamedElementCollection<ChartArea> ChartAreas { get; private set; }
        public ChartNamedElementCollection<Legend> Legends { get; private set; }
        public ChartNamedElementCollection<Title> Titles { get; private set; }

        private bool IsPie { get { return Series.Count > 0 && Series[0].IsPie; } }

        private List<KeyValuePair<Color, string>> LegendEntries()
        {
            List<KeyValuePair<Color, string>> list = new List<KeyValuePair<Color, string>>();
            if (Legends.Count == 0 || !Legends[0].Enabled) return list;
            if (IsPie)
            {
                Series s = Series[0];
                for (int i = 0; i < s.Points.Count; i++)
                    list.Add(new KeyValuePair<Color, string>(palette[i % palette.Length],
                        s.LegendText != "" ? s.Expand(s.LegendText, s.Points[i]) : s.XText(s.Points[i])));
            }
            else
                for (int i = 0; i < Series.Count; i++)
                    list.Add(new KeyValuePair<Color, string>(palette[i % palette.Length],
                        Series[i].LegendText != "" ? Series[i].LegendText : Series[i].Name));
            return list;
        }

        private int TitleHeight()
        {
            int h = 0;
            foreach (Title t in Titles) if (t.Visible && t.Text != "") h += Font.Height + 10;
            return h;
        }

        // The plot rectangle (the pie's square for a pie) and the legend box; used by the painter
        // and by PixelPositionToValue.
        internal Rectangle PlotLayout(out Rectangle legend)
        {
            Rectangle r = ClientRectangle;
            r.Inflate(-5, -5);
            r = Rectangle.FromLTRB(r.Left, r.Top + TitleHeight(), r.Right, r.Bottom);
            legend = Rectangle.Empty;
            List<KeyValuePair<Color, string>> entries = LegendEntries();
            if (entries.Count > 0)
            {
                int w = 0;
                foreach (KeyValuePair<Color, string> e in entries) w = Math.Max(w, TextRenderer.MeasureText(e.Value, Font).Width);
                w = Math.Min(w + 30, r.Width / 3);
                int h = entries.Count * (Font.Height + 4) + 8;
                legend = new Rectangle(r.Right - w, r.Top + Math.Max(0, (r.Height - h) / 2), w, h);
                r.Width -= w + 5;
            }
            if (IsPie || ChartAreas.Count == 0) return r;
            Axis x = ChartAreas[0].AxisX, y = ChartAreas[0].AxisY;
            int rows = (x.LabelAutoFitStyle & LabelAutoFitStyles.StaggeredLabels) != 0 ? 2 : 1;
            int left = 50 + (y.Title != "" ? Font.Height + 6 : 0);
            return Rectangle.FromLTRB(r.Left + left, r.Top + 10, r.Right - 45, r.Bottom - rows * (Font.Height + 2) - 8);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            using (Brush b = new SolidBrush(BackColor)) g.FillRectangle(b, ClientRectangle);
            Rectangle legend;
            Rectangle plot = PlotLayout(out legend);
            int top = 5;
            using (Font f = new Font(Font.FontFamily, Font.Size + 2, FontStyle.Bold))
            using (StringFormat sf = new StringFormat { Alignment = StringAlignment.Center })
                foreach (Title t in Titles)
                    if (t.Visible && t.Text != "")
                    {
                        g.DrawString(t.Text, f, Brushes.Black, new RectangleF(0, top, Width, Font.Height + 10), sf);
                        top += Font.Height + 10;
                    }
            if (plot.Width > 10 && plot.Height > 10)
            {
                if (IsPie) PaintPie(g, Series[0], plot);
                else if (ChartAreas.Count > 0) PaintArea(g, ChartAreas[0], plot);
            }
            PaintLegend(g, legend);
        }

        private void PaintLegend(Graphics g, Rectangle box)
        {
            if (box.IsEmpty) return;
            g.DrawRectangle(Pens.Gray, box);
            int y = box.Top + 6;
            foreach (KeyValuePair<Color, string> e in LegendEntries())
            {
                using (Brush b = new SolidBrush(e.Key)) g.FillRectangle(b, box.Left + 6, y + 2, 14, Font.Height - 4);
                g.DrawString(e.Value, Font, Brushes.Black, new RectangleF(box.Left + 24, y, box.Width - 26, Font.Height + 2));
                y += Font.Height + 4;
            }
        }

        private void PaintPie(Graphics g, Series s, Rectangle r)
        {
            double total = 0;
            foreach (DataPoint p in s.Points) if (p.YValues[0] > 0) total += p.YValues[0];
            int d = Math.Min(r.Width, r.Height) - 20;
            if (total <= 0 || d <= 0) return;
            Rectangle pie = new Rectangle(r.Left + (r.Width - d) / 2, r.Top + (r.Height - d) / 2, d, d);
            string style = s["PieLabelStyle"];
            float radius = d / 2f * (style == "Outside" ? 1.15f : 0.65f);
            for (int pass = 0; pass < 2; pass++)
            {
                float start = -90;
                for (int i = 0; i < s.Points.Count; i++)
                {
                    DataPoint p = s.Points[i];
                    if (p.YValues[0] <= 0) continue;
                    float sweep = (float)(360 * p.YValues[0] / total);
                    if (pass == 0)
                    {
                        using (Brush b = new SolidBrush(palette[i % palette.Length])) g.FillPie(b, pie, start, sweep);
                        if (!s.BorderColor.IsEmpty)
                            using (Pen pen = new Pen(s.BorderColor)) g.DrawPie(pen, pie, start, sweep);
                    }
                    else if (style != "Disabled" && s.LabelText(p) != null)
                    {
                        double a = (start + sweep / 2) * Math.PI / 180;
                        float cx = pie.Left + d / 2f + (float)Math.Cos(a) * radius;
                        float cy = pie.Top + d / 2f + (float)Math.Sin(a) * radius;
                        DrawCentered(g, s.LabelText(p), s.Font, s.LabelForeColor, cx, cy);
                    }
                    start += sweep;
                }
            }
        }

        private static void DrawCentered(Graphics g, string text, Font font, Color color, float x, float y)
        {
            using (Brush b = new SolidBrush(color))
            using (StringFormat sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                g.DrawString(text, font, b, x, y, sf);
        }

        private void PaintArea(Graphics g, ChartArea a, Rectangle plot)
        {
            if (a.BackColor.A > 0) using (Brush b = new SolidBrush(a.BackColor)) g.FillRectangle(b, plot);
            Region old = g.Clip;
            g.IntersectClip(plot);
            foreach (Axis axis in new[] { a.AxisX, a.AxisY }) PaintStrips(g, axis, plot);
            PaintGrid(g, a.AxisX, plot);
            PaintGrid(g, a.AxisY, plot);
            for (int i = 0; i < Series.Count; i++) PaintSeries(g, Series[i], palette[i % palette.Length], a, plot);
            g.Clip = old;
            using (Pen pen = new Pen(Color.Black, a.AxisX.LineWidth)) g.DrawLine(pen, plot.Left, plot.Bottom, plot.Right, plot.Bottom);
            using (Pen pen = new Pen(Color.Black, a.AxisY.LineWidth)) g.DrawLine(pen, plot.Left, plot.Top, plot.Left, plot.Bottom);
            // Only the Y axis title is drawn; a Title set on AxisX is kept but never shown,
            // whereas the library draws both axis titles.
            if (a.AxisY.Title != "")
            {
                System.Drawing.Drawing2D.GraphicsState state = g.Save();
                g.TranslateTransform(plot.Left - 50 - Font.Height, plot.Top + plot.Height / 2f);
                g.RotateTransform(-90);
                using (StringFormat sf = new StringFormat { Alignment = a.AxisY.TitleAlignment })
                    g.DrawString(a.AxisY.Title, Font, Brushes.Black, new RectangleF(-plot.Height / 2f, 0, plot.Height, Font.Height + 2), sf);
                g.Restore(state);
            }
        }

        private void PaintStrips(Graphics g, Axis axis, Rectangle plot)
        {
            double min, max;
            axis.Range(out min, out max);
            foreach (StripLine s in axis.StripLines)
            {
                float p1 = axis.ToPixel(s.IntervalOffset, min, max, plot);
                float p2 = axis.ToPixel(s.IntervalOffset + s.StripWidth, min, max, plot);
                RectangleF band = axis.isX
                    ? RectangleF.FromLTRB(Math.Min(p1, p2), plot.Top, Math.Max(p1, p2), plot.Bottom)
                    : RectangleF.FromLTRB(plot.Left, Math.Min(p1, p2), plot.Right, Math.Max(p1, p2));
                if (s.BackColor.A > 0) using (Brush b = new SolidBrush(s.BackColor)) g.FillRectangle(b, band);
                if (s.BorderColor.A > 0 && s.BorderWidth > 0)
                    using (Pen pen = new Pen(s.BorderColor, s.BorderWidth))
                    {
                        if (axis.isX) { g.DrawLine(pen, band.Left, band.Top, band.Left, band.Bottom); g.DrawLine(pen, band.Right, band.Top, band.Right, band.Bottom); }
                        else { g.DrawLine(pen, band.Left, band.Top, band.Right, band.Top); g.DrawLine(pen, band.Left, band.Bottom, band.Right, band.Bottom); }
                    }
                if (s.Text != "")
                    using (Brush b = new SolidBrush(s.ForeColor))
                    using (StringFormat sf = new StringFormat { Alignment = s.TextAlignment })
                        g.DrawString(s.Text, Font, b, new RectangleF(band.Left + 4, band.Top + s.BorderWidth, band.Width - 8, Font.Height + 2), sf);
            }
        }

        // Grid lines inside the plot and labels outside it, every step of the axis.
        private void PaintGrid(Graphics g, Axis axis, Rectangle plot)
        {
            double min, max;
            axis.Range(out min, out max);
            bool dates = false;
            if (axis.isX) foreach (Series s in Series) dates |= s.XValueType == ChartValueType.DateTime;
            bool stagger = axis.isX && (axis.LabelAutoFitStyle & LabelAutoFitStyles.StaggeredLabels) != 0;
            int count = axis.IntervalAutoMode == IntervalAutoMode.FixedCount ? 5
                : axis.isX ? plot.Width / (stagger ? 60 : 110) : plot.Height / 30;
            double step = axis.Step(min, max, count);
            if ((max - min) / step > 1000) return;
            Region clip = g.Clip;
            g.ResetClip();
            using (Pen grid = new Pen(axis.MajorGrid.LineColor))
            using (Brush text = new SolidBrush(axis.LabelStyle.ForeColor))
                for (int k = 0; ; k++)
                {
                    double v = Math.Ceiling(min / step - 1e-9) * step + k * step;
                    if (v > max + step * 1e-9) break;
                    float p = axis.ToPixel(v, min, max, plot);
                    if (axis.MajorGrid.LineColor.A > 0)
                    {
                        if (axis.isX) g.DrawLine(grid, p, plot.Top, p, plot.Bottom);
                        else g.DrawLine(grid, plot.Left, p, plot.Right, p);
                    }
                    string label = axis.Label(v, dates && v > -657435 && v < 2958466);
                    SizeF size = g.MeasureString(label, Font);
                    if (axis.isX)
                        g.DrawString(label, Font, text, p - size.Width / 2, plot.Bottom + 4 + (stagger && k % 2 == 1 ? Font.Height + 2 : 0));
                    else
                        g.DrawString(label, Font, text, plot.Left - 4 - size.Width, p - size.Height / 2);
                }
            g.Clip = clip;
        }

        private void PaintSeries(Graphics g, Series s, Color color, ChartArea a, Rectangle plot)
        {
            if (s.IsPie || s.Points.Count == 0) return;
            double x0, x1, y0, y1;
            a.AxisX.Range(out x0, out x1);
            a.AxisY.Range(out y0, out y1);
            PointF[] pts = new PointF[s.Points.Count];
            for (int i = 0; i < pts.Length; i++)
                pts[i] = new PointF(a.AxisX.ToPixel(s.Points[i].XValue, x0, x1, plot), a.AxisY.ToPixel(s.Points[i].YValues[0], y0, y1, plot));
            bool line = s.ChartType == SeriesChartType.Line || s.ChartType == SeriesChartType.FastLine;
            if (line && pts.Length > 1) using (Pen pen = new Pen(color, 2)) g.DrawLines(pen, pts);
            bool markers = !line || s.MarkerStyle != MarkerStyle.None;
            float m = Math.Max(2, s.MarkerSize);
            using (Brush b = new SolidBrush(color))
                for (int i = 0; i < pts.Length; i++)
                {
                    if (s.Points[i].XValue < x0 || s.Points[i].XValue > x1) continue;
                    if (markers)
                    {
                        g.FillEllipse(b, pts[i].X - m / 2, pts[i].Y - m / 2, m, m);
                        if (!s.BorderColor.IsEmpty) using (Pen pen = new Pen(s.BorderColor)) g.DrawEllipse(pen, pts[i].X - m / 2, pts[i].Y - m / 2, m, m);
                    }
                    string label = s.LabelText(s.Points[i]);
                    if (label != null) DrawCentered(g, label, s.Font, s.LabelForeColor, pts[i].X, pts[i].Y - m / 2 - s.Font.Height / 2f - 2);
                }
        }
    }
}
