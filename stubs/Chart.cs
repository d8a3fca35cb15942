// Stand-in for the chart control of System.Windows.Forms.DataVisualization, whose Mono build
// throws NotImplementedException as soon as a ChartArea, Title or Series is added. It holds
// only the members that frmMain and its designer use and keeps what they set. It paints
// plainly: the title, a Line series as a polyline with each marker in its MarkerColor and the
// point's X text under it, a Pie series as slices in the points' Color with their X texts.
// Axes, grids, legends, 3D and tooltips are kept as settings but not drawn.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>
    /// Sorting by a name that no series has throws InvalidOperationException here, where the
    /// library's indexer throws ArgumentException.
    /// </summary>
    public enum SeriesChartType { Line, Pie }

    public enum MarkerStyle { Circle }

    public enum ChartDashStyle { DashDotDot, Dot }

    [Flags]
    public enum LabelAutoFitStyles { IncreaseFont = 1, DecreaseFont = 2, WordWrap = 4 }

    public enum Docking { Right }

    public enum PointSortOrder { Ascending, Descending }

    public class Title
    {
        public string Text { get; set; } = "";
    }

    public class Legend
    {
        public bool Enabled { get; set; } = true;
        public Docking Docking { get; set; }
        public StringAlignment Alignment { get; set; }
    }

    public class Grid
    {
        public bool Enabled { get; set; }
        public Color LineColor { get; set; }
        public int LineWidth { get; set; }
    }

    public class TickMark
    {
        public bool Enabled { get; set; }
        public ChartDashStyle LineDashStyle { get; set; }
    }

    public class Axis
    {
        public bool IsMarginVisible { get; set; }
        public Grid MajorGrid { get; } = new Grid();
        public Grid MinorGrid { get; } = new Grid();
        public TickMark MajorTickMark { get; } = new TickMark();
        public TickMark MinorTickMark { get; } = new TickMark();
        public string Title { get; set; } = "";
        public Font TitleFont { get; set; }
        public Color TitleForeColor { get; set; }
        public bool IsLabelAutoFit { get; set; }
        public LabelAutoFitStyles LabelAutoFitStyle { get; set; }
    }

    public class ChartArea3DStyle
    {
        public bool Enable3D { get; set; }
    }

    public class ChartArea
    {
        public Axis AxisX { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();
        public ChartArea3DStyle Area3DStyle { get; } = new ChartArea3DStyle();
    }

    public class DataPoint
    {
        public string AxisLabel { get; set; } = "";
        public double[] YValues { get; set; } = new double[0];
        public Color Color { get; set; }
        public Color MarkerColor { get; set; }
        public Color MarkerBorderColor { get; set; }
    }

    public class DataPointCollection : Collection<DataPoint>
    {
        readonly Action changed;

        internal DataPointCollection(Action changed)
        {
            this.changed = changed;
        }

        public void AddXY(object xValue, params object[] yValue)
        {
            // AddXY here returns nothing, while the library's AddXY returns the index of the new
            // point.
            Add(new DataPoint { AxisLabel = Convert.ToString(xValue), YValues = yValue.Select(Convert.ToDouble).ToArray() });
        }

        protected override void InsertItem(int index, DataPoint item)
        {
            base.InsertItem(index, item);
            changed();
        }
    }

    public class Series
    {
        readonly Dictionary<string, string> customProperties = new Dictionary<string, string>();

        internal Series(string name, Action changed)
        {
            Name = name;
            Points = new DataPointCollection(changed);
        }

        public string Name { get; }
        public DataPointCollection Points { get; }
        public SeriesChartType ChartType { get; set; }
        /// <summary>
        /// Only stored: OnPaint never writes point values, while the library draws each value
        /// beside its point when this is true.
        /// </summary>
        public bool IsValueShownAsLabel { get; set; }
        public MarkerStyle MarkerStyle { get; set; }
        public int MarkerSize { get; set; } = 5;
        public int MarkerBorderWidth { get; set; }
        public int BorderWidth { get; set; } = 1;
        /// <summary>
        /// A new series here starts SteelBlue, while the library's default is Color.Empty, which
        /// the chart fills from its palette when drawing.
        /// </summary>
        public Color Color { get; set; } = Color.SteelBlue;
        public string ToolTip { get; set; }
        public string LegendText { get; set; }
        public string AxisLabel { get; set; }

        public string this[string name]
        {
            get { return customProperties.TryGetValue(name, out string value) ? value : null; }
            set { customProperties[name] = value; }
        }
    }

    public class SeriesCollection : Collection<Series>
    {
        readonly Action changed;

        internal SeriesCollection(Action changed)
        {
            this.changed = changed;
        }

        public Series this[string name]
        {
            // A name that no series has throws InvalidOperationException from First, where the
            // library throws ArgumentException.
            get { return this.First(s => s.Name == name); }
        }

        public Series Add(string name)
        {
            Series series = new Series(name, changed);
            Add(series);
            return series;
        }

        protected override void InsertItem(int index, Series item)
        {
            base.InsertItem(index, item);
            changed();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            changed();
        }
    }

    public class DataManipulator
    {
        public void Sort(PointSortOrder pointSortOrder, Series series)
        {
            List<DataPoint> points = pointSortOrder == PointSortOrder.Descending
                ? series.Points.OrderByDescending(p => p.YValues[0]).ToList()
                : series.Points.OrderBy(p => p.YValues[0]).ToList();
            series.Points.Clear();
            points.ForEach(series.Points.Add);
        }
    }

    public class Chart : Control
    {
        public Chart()
        {
            DoubleBuffered = true;
            Series = new SeriesCollection(Invalidate);
        }

        public Collection<ChartArea> ChartAreas { get; } = new Collection<ChartArea>();
        public Collection<Title> Titles { get; } = new Collection<Title>();
        public Collection<Legend> Legends { get; } = new Collection<Legend>();
        public SeriesCollection Series { get; }
        public DataManipulator DataManipulator { get; } = new DataManipulator();

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            StringFormat centre = new StringFormat { Alignment = StringAlignment.Center };
            if (Titles.Count > 0)
            {
                g.DrawString(Titles[0].Text, Font, Brushes.Black, new RectangleF(0, 5, Width, 20), centre);
            }
            Rectangle area = new Rectangle(40, 35, Math.Max(1, Width - 80), Math.Max(1, Height - 75));
            List<Series> lines = Series.Where(s => s.ChartType == SeriesChartType.Line && s.Points.Count > 0).ToList();
            if (lines.Count > 0)
            {
                double min = lines.Min(s => s.Points.Min(p => p.YValues[0]));
                double max = lines.Max(s => s.Points.Max(p => p.YValues[0]));
                double range = max > min ? max - min : 1;
                foreach (Series series in lines)
                {
                    int count = series.Points.Count;
                    PointF[] at = new PointF[count];
                    for (int i = 0; i < count; i++)
                    {
                        float x = area.Left + (count == 1 ? area.Width / 2f : area.Width * i / (float)(count - 1));
                        float y = area.Bottom - (float)((series.Points[i].YValues[0] - min) / range * area.Height);
                        at[i] = new PointF(x, y);
                    }
                    if (count > 1)
                    {
                        g.DrawLines(new Pen(series.Color, series.BorderWidth), at);
                    }
                    for (int i = 0; i < count; i++)
                    {
                        DataPoint point = series.Points[i];
                        float size = series.MarkerSize;
                        Color marker = point.MarkerColor.IsEmpty ? series.Color : point.MarkerColor;
                        g.FillEllipse(new SolidBrush(marker), at[i].X - size / 2, at[i].Y - size / 2, size, size);
                        g.DrawString(point.AxisLabel, Font, Brushes.Black, new RectangleF(at[i].X - 40, area.Bottom + 10, 80, 20), centre);
                    }
                }
            }
            foreach (Series series in Series.Where(s => s.ChartType == SeriesChartType.Pie))
            {
                double total = series.Points.Sum(p => p.YValues[0]);
                int side = Math.Min(area.Width, area.Height) * 2 / 3;
                Rectangle pie = new Rectangle(area.Left + (area.Width - side) / 2, area.Top + (area.Height - side) / 2, side, side);
                float start = -90;
                foreach (DataPoint point in series.Points)
                {
                    float sweep = (float)(point.YValues[0] / total * 360);
                    // A point whose Color was never set is filled with Color.Empty, so its slice
                    // stays invisible; the library would give it a palette colour.
                    g.FillPie(new SolidBrush(point.Color), pie, start, sweep);
                    double middle = (start + sweep / 2) * Math.PI / 180;
                    float x = pie.Left + side / 2f + (float)Math.Cos(middle) * (side / 2f + 30);
                    float y = pie.Top + side / 2f + (float)Math.Sin(middle) * (side / 2f + 30);
                    g.DrawString(point.AxisLabel, Font, Brushes.Black, new RectangleF(x - 50, y - 10, 100, 20), centre);
                    start += sweep;
                }
            }
        }
    }
}
