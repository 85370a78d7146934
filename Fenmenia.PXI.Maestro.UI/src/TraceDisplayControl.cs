using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Fenmenia.PXI.Maestro.UI.Common;
using ZedGraph;

namespace Fenmenia.PXI.Maestro.UI
{
    /// <summary>
    /// Draws a trace as an x/y chart together with its reference traces. Dragging a rectangle
    /// with the left mouse button or turning the mouse wheel zooms; ResetZoom shows all points
    /// again.
    /// </summary>
    public partial class TraceDisplayControl : UserControl
    {
        /// <summary>
        /// One drawn trace, whose visibility can be switched.
        /// </summary>
        public class SeriesWrapper
        {
            private ITraceDisplayData trace;
            private CurveItem curve;
            private ZedGraphControl graph;

            internal SeriesWrapper(ITraceDisplayData trace, CurveItem curve, ZedGraphControl graph)
            {
                this.trace = trace;
                this.curve = curve;
                this.graph = graph;
            }

            internal ITraceDisplayData Trace
            {
                get { return trace; }
            }

            /// <summary>
            /// Shows or hides the trace and its legend entry.
            /// </summary>
            public bool Visible
            {
                get { return curve.IsVisible; }
                set
                {
                    curve.IsVisible = value;
                    curve.Label.IsVisible = value;
                    graph.Invalidate();
                }
            }
        }

        /// <summary>
        /// Colours of the reference traces, in turn; the main trace is blue.
        /// </summary>
        private static readonly Color[] referenceColours = { Color.Red, Color.Green, Color.Magenta, Color.DarkOrange, Color.Brown, Color.Teal };

        private SeriesWrapper mainTrace;
        private List<SeriesWrapper> referenceTraces;

        public TraceDisplayControl()
        {
            InitializeComponent();
            SetTraceData(null);
        }

        /// <summary>
        /// The drawn trace, or null when there is none
        /// </summary>
        public SeriesWrapper MainTrace
        {
            get { return mainTrace; }
        }

        /// <summary>
        /// The drawn reference traces of the main trace
        /// </summary>
        public List<SeriesWrapper> ReferenceTraces
        {
            get { return referenceTraces; }
        }

        /// <summary>
        /// Draws the trace and its reference traces, or clears the chart for null, and shows all
        /// points.
        /// </summary>
        internal void SetTraceData(ITraceDisplayData trace)
        {
            GraphPane pane = zedGraphControl1.GraphPane;
            pane.CurveList.Clear();
            mainTrace = null;
            referenceTraces = new List<SeriesWrapper>();

            if (trace == null)
            {
                pane.Title.Text = "";
                pane.XAxis.Title.Text = "";
                pane.YAxis.Title.Text = "";
            }
            else
            {
                pane.Title.Text = trace.Heading;
                pane.XAxis.Title.Text = trace.XAxisName;
                pane.YAxis.Title.Text = trace.YAxisName;

                mainTrace = AddSeries(trace, Color.Blue);
                List<ITraceDisplayData> references = trace.ReferenceTraces;
                if (references != null)
                {
                    foreach (ITraceDisplayData reference in references)
                    {
                        referenceTraces.Add(AddSeries(reference, referenceColours[referenceTraces.Count % referenceColours.Length]));
                    }
                }
            }
            // A legend is needed only to tell several traces apart.
            pane.Legend.IsVisible = referenceTraces.Count > 0;
            ResetZoom();
        }

        /// <summary>
        /// Points are drawn as marks only for the Points style, otherwise joined by a line.
        /// </summary>
        private SeriesWrapper AddSeries(ITraceDisplayData trace, Color colour)
        {
            PointPairList points = new PointPairList();
            ResultDisplayWrapper.TraceEntry[] entries = trace.TraceData;
            if (entries != null)
            {
                foreach (ResultDisplayWrapper.TraceEntry entry in entries)
                {
                    points.Add(entry.X, entry.Y);
                }
            }
            LineItem curve = zedGraphControl1.GraphPane.AddCurve(trace.Name, points, colour, SymbolType.None);
            if (trace.Style == TraceStyle.Points)
            {
                curve.Line.IsVisible = false;
                curve.Symbol.Type = SymbolType.Circle;
                curve.Symbol.Size = 4;
                curve.Symbol.Fill = new Fill(colour);
            }
            return new SeriesWrapper(trace, curve, zedGraphControl1);
        }

        /// <summary>
        /// Forgets every zoom step and scales both axes to all points.
        /// </summary>
        public void ResetZoom()
        {
            GraphPane pane = zedGraphControl1.GraphPane;
            pane.ZoomStack.Clear();
            pane.XAxis.Scale.MinAuto = true;
            pane.XAxis.Scale.MaxAuto = true;
            pane.YAxis.Scale.MinAuto = true;
            pane.YAxis.Scale.MaxAuto = true;
            zedGraphControl1.AxisChange();
            zedGraphControl1.Invalidate();
        }
    }
}
