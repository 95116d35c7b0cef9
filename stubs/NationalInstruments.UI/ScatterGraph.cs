// Stand-in for the NationalInstruments.UI scatter graph control, which no package registry serves.
// It holds only the members this program calls and draws through ZedGraph; ZedGraph's own mouse
// zoom and pan are off, so the program's mouse handlers decide how the view moves.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;
using ZedGraph;

namespace NationalInstruments.UI
{
    [Flags]
    public enum GraphInteractionModes { None = 0, DragCursor = 1 }

    public enum Border { None, Solid }

    public enum CursorCrosshairMode { None, Full }

    public enum FormatStringMode { Numeric }

    /// <summary>
    /// A .NET numeric format such as "F3".
    /// </summary>
    public class FormatString
    {
        private readonly string format;

        /// <summary>
        /// In this stub, the mode argument is ignored and the format string always goes to
        /// double.ToString. Only Numeric is defined here, so no other kind of formatting can be
        /// chosen.
        /// </summary>
        public FormatString(FormatStringMode mode, string format) { this.format = format; }

        public string FormatDouble(double value) { return value.ToString(format); }
    }

    /// <summary>
    /// An axis span; a minimum above the maximum is refused.
    /// </summary>
    public class Range
    {
        public Range(double minimum, double maximum)
        {
            if (minimum > maximum)
                throw new ArgumentException("Minimum must not be greater than maximum.");
            Minimum = minimum;
            Maximum = maximum;
        }

        public double Minimum { get; private set; }

        public double Maximum { get; private set; }
    }

    /// <summary>
    /// Base of everything a graph shows: a change asks the owning graph to draw again.
    /// </summary>
    public abstract class GraphElement
    {
        internal Control Owner;

        protected void Changed()
        {
            if (Owner != null)
                Owner.Invalidate();
        }
    }

    public class GraphElementCollection<T> : Collection<T> where T : GraphElement
    {
        private readonly Control owner;

        internal GraphElementCollection(Control owner) { this.owner = owner; }

        public void AddRange(T[] items)
        {
            foreach (T item in items)
                Add(item);
        }

        protected override void InsertItem(int index, T item)
        {
            item.Owner = owner;
            base.InsertItem(index, item);
            owner.Invalidate();
        }
    }

    public class MajorDivisions
    {
        public Color GridColor = Color.LightGray;
        public bool GridVisible;
    }

    public abstract class Axis : GraphElement
    {
        private Range range = new Range(0, 10);
        private string caption = "";

        public Font CaptionFont = Control.DefaultFont;

        public MajorDivisions MajorDivisions = new MajorDivisions();

        public string Caption
        {
            get { return caption; }
            set { caption = value; Changed(); }
        }

        public Range Range
        {
            get { return range; }
            set { range = value; Changed(); }
        }

        internal void Pan(double fraction)
        {
            double shift = fraction * (range.Maximum - range.Minimum);
            Range = new Range(range.Minimum + shift, range.Maximum + shift);
        }

        internal void ZoomAround(double factor, double point)
        {
            Range = new Range(point - (point - range.Minimum) / factor, point + (range.Maximum - point) / factor);
        }

        internal void ApplyTo(ZedGraph.Axis axis)
        {
            axis.Title.Text = caption;
            axis.Title.FontSpec = new FontSpec(CaptionFont.FontFamily.Name, CaptionFont.Size, Color.Black, false, false, false);
            axis.Title.FontSpec.Border.IsVisible = false;
            axis.MajorGrid.IsVisible = MajorDivisions.GridVisible;
            axis.MajorGrid.Color = MajorDivisions.GridColor;
            axis.Scale.Min = range.Minimum;
            axis.Scale.Max = range.Maximum;
            axis.Scale.MinAuto = false;
            axis.Scale.MaxAuto = false;
        }
    }

    public class XAxis : Axis { }

    public class YAxis : Axis { }

    /// <summary>
    /// Points appended one at a time; past HistoryCapacity the oldest go.
    /// </summary>
    public class ScatterPlot : GraphElement
    {
        internal readonly PointPairList Points = new PointPairList();

        public XAxis XAxis;
        public YAxis YAxis;
        public int HistoryCapacity = 1000;

        public void PlotXYAppend(double x, double y)
        {
            Points.Add(x, y);
            while (Points.Count > HistoryCapacity)
                Points.RemoveAt(0);
            Changed();
        }

        public void ClearData()
        {
            Points.Clear();
            Changed();
        }
    }

    /// <summary>
    /// While visible, a crosshair on its plot's latest point, labelled "x, y".
    /// </summary>
    public class XYCursor : GraphElement
    {
        private bool visible = true;

        public ScatterPlot Plot;
        public bool LabelVisible;
        public FormatString LabelXFormat = new FormatString(FormatStringMode.Numeric, "G");
        public FormatString LabelYFormat = new FormatString(FormatStringMode.Numeric, "G");
        public CursorCrosshairMode HorizontalCrosshairMode = CursorCrosshairMode.Full;
        public CursorCrosshairMode VerticalCrosshairMode = CursorCrosshairMode.Full;

        public bool Visible
        {
            get { return visible; }
            set { visible = value; Changed(); }
        }

        internal string Label(PointPair point)
        {
            return LabelXFormat.FormatDouble(point.X) + ", " + LabelYFormat.FormatDouble(point.Y);
        }
    }
}

namespace NationalInstruments.UI.WindowsForms
{
    /// <summary>
    /// A graph of scatter plots on shared X and Y axes, with cursors.
    /// </summary>
    public class ScatterGraph : ZedGraphControl
    {
        private static readonly Color[] PlotColors = { Color.Red, Color.Blue, Color.Green, Color.Orange, Color.Purple };

        public string Caption = "";
        public Font CaptionFont = DefaultFont;
        public Color CaptionBackColor = SystemColors.Control;
        public Color CaptionForeColor = SystemColors.ControlText;
        public Border Border = Border.Solid;
        public Color PlotAreaColor = Color.White;
        /// <summary>
        /// In this stub, InteractionMode is stored but never read, so DragCursor lets no one drag a
        /// cursor. In Measurement Studio, that mode lets users move cursors with the mouse. Any
        /// dragging here must come from the program's own MouseDown, MouseMove and MouseUp
        /// handlers.
        /// </summary>
        public GraphInteractionModes InteractionMode = GraphInteractionModes.DragCursor;
        public bool UseColorGenerator;

        public ScatterGraph()
        {
            Plots = new GraphElementCollection<ScatterPlot>(this);
            XAxes = new GraphElementCollection<XAxis>(this);
            YAxes = new GraphElementCollection<YAxis>(this);
            Cursors = new GraphElementCollection<XYCursor>(this);
            IsEnableHZoom = false;
            IsEnableVZoom = false;
            IsEnableWheelZoom = false;
            IsEnableHPan = false;
            IsEnableVPan = false;
            IsShowContextMenu = false;
            GraphPane.Legend.IsVisible = false;
        }

        /// <summary>
        /// ZedGraph hides the control's mouse events behind its own, so these are raised here.
        /// </summary>
        public new event MouseEventHandler MouseDown;
        public new event MouseEventHandler MouseMove;
        public new event MouseEventHandler MouseUp;

        public GraphElementCollection<ScatterPlot> Plots { get; private set; }

        public GraphElementCollection<XAxis> XAxes { get; private set; }

        public GraphElementCollection<YAxis> YAxes { get; private set; }

        public GraphElementCollection<XYCursor> Cursors { get; private set; }

        /// <summary>
        /// A control point as fractions of the plot area: 0 to 1 from left to right and from
        /// bottom to top.
        /// </summary>
        public PointF PointToVirtual(Point point)
        {
            Synchronize();
            RectangleF area = GraphPane.Chart.Rect;
            return new PointF((point.X - area.Left) / area.Width, (area.Bottom - point.Y) / area.Height);
        }

        /// <summary>
        /// Moves every axis by the given fraction of its span; positive values move the view
        /// towards higher values.
        /// </summary>
        public void PanXY(float xFraction, float yFraction)
        {
            foreach (XAxis axis in XAxes)
                axis.Pan(xFraction);
            foreach (YAxis axis in YAxes)
                axis.Pan(yFraction);
        }

        /// <summary>
        /// Divides the spans of the plot's axes by factor, keeping (x, y) where it is.
        /// </summary>
        public void ZoomAroundPoint(float factor, ScatterPlot plot, double x, double y)
        {
            plot.XAxis.ZoomAround(factor, x);
            plot.YAxis.ZoomAround(factor, y);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (MouseDown != null)
                MouseDown(this, e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (MouseMove != null)
                MouseMove(this, e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (MouseUp != null)
                MouseUp(this, e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Synchronize();
            base.OnPaint(e);
        }

        /// <summary>
        /// Copies captions, axes, plots and cursors into the ZedGraph pane and lays it out.
        /// </summary>
        private void Synchronize()
        {
            GraphPane pane = GraphPane;
            pane.Title.Text = Caption;
            pane.Title.FontSpec = new FontSpec(CaptionFont.FontFamily.Name, CaptionFont.Size, CaptionForeColor, false, false, false);
            pane.Title.FontSpec.Border.IsVisible = false;
            pane.Fill = new Fill(CaptionBackColor);
            pane.Border.IsVisible = Border != Border.None;
            pane.Chart.Fill = new Fill(PlotAreaColor);
            if (XAxes.Count > 0)
                XAxes[0].ApplyTo(pane.XAxis);
            if (YAxes.Count > 0)
                YAxes[0].ApplyTo(pane.YAxis);
            pane.CurveList.Clear();
            for (int i = 0; i < Plots.Count; i++)
            {
                Color color = UseColorGenerator ? PlotColors[i % PlotColors.Length] : Color.Black;
                pane.AddCurve(null, Plots[i].Points, color, SymbolType.None);
            }
            pane.GraphObjList.Clear();
            foreach (XYCursor cursor in Cursors)
            {
                if (!cursor.Visible || cursor.Plot == null || cursor.Plot.Points.Count == 0)
                    continue;
                // In this stub, a visible cursor always sits on its plot's newest point and moves
                // only as points are appended. In Measurement Studio, an XYCursor keeps a position
                // of its own, which users can drag when the interaction mode allows.
                PointPair point = cursor.Plot.Points[cursor.Plot.Points.Count - 1];
                if (cursor.HorizontalCrosshairMode == CursorCrosshairMode.Full)
                    AddCursorPart(new LineObj(Color.Gray, pane.XAxis.Scale.Min, point.Y, pane.XAxis.Scale.Max, point.Y));
                if (cursor.VerticalCrosshairMode == CursorCrosshairMode.Full)
                    AddCursorPart(new LineObj(Color.Gray, point.X, pane.YAxis.Scale.Min, point.X, pane.YAxis.Scale.Max));
                if (cursor.LabelVisible)
                {
                    TextObj label = new TextObj(cursor.Label(point), point.X, point.Y, CoordType.AxisXYScale, AlignH.Right, AlignV.Bottom);
                    label.FontSpec.Border.IsVisible = false;
                    label.FontSpec.Fill.IsVisible = false;
                    AddCursorPart(label);
                }
            }
            AxisChange();
        }

        private void AddCursorPart(GraphObj part)
        {
            part.IsClippedToChartRect = true;
            GraphPane.GraphObjList.Add(part);
        }
    }
}
