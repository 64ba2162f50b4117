// Stand-in for the outside library NationalInstruments.UI.WindowsForms: the WaveformGraph control,
// written from the calls that parts 007-009 make. It draws its plots as lines, scaled together to
// fit; no zoom, pan or cursors.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace NationalInstruments.UI.WindowsForms
{
    /// <summary>
    /// A graph of waveform plots against time. A change of a plot redraws the graph at once, or at
    /// the next paint when ImmediateUpdates is false.
    /// </summary>
    public class WaveformGraph : ControlBase
    {
        private static readonly Color[] s_PlotColors = { Color.Blue, Color.Red, Color.Green, Color.DarkOrange, Color.Purple, Color.Teal };
        private readonly GraphElementCollection<WaveformPlot> m_Plots = new GraphElementCollection<WaveformPlot>();
        /// <summary>
        /// The axes collected here are never read when painting, which scales every plot from the
        /// data alone; the library's graph instead draws each plot against the ranges of its own X
        /// and Y axes.
        /// </summary>
        private readonly GraphElementCollection<XAxis> m_XAxes = new GraphElementCollection<XAxis>();
        private readonly GraphElementCollection<YAxis> m_YAxes = new GraphElementCollection<YAxis>();
        private readonly FormatString m_LabelFormat = new FormatString(FormatStringMode.Numeric, "G4");
        private bool m_ImmediateUpdates = true;
        private GraphInteractionModes m_InteractionMode;

        public WaveformGraph()
        {
            BackColor = SystemColors.Window;
            m_Plots.Changed += Plots_Changed;
        }

        public GraphElementCollection<WaveformPlot> Plots
        {
            get { return m_Plots; }
        }

        public GraphElementCollection<XAxis> XAxes
        {
            get { return m_XAxes; }
        }

        public GraphElementCollection<YAxis> YAxes
        {
            get { return m_YAxes; }
        }

        public bool ImmediateUpdates
        {
            get { return m_ImmediateUpdates; }
            set { m_ImmediateUpdates = value; }
        }

        public GraphInteractionModes InteractionMode
        {
            get { return m_InteractionMode; }
            set { m_InteractionMode = value; }
        }

        private void Plots_Changed(object sender, EventArgs e)
        {
            if (m_ImmediateUpdates && !IsInitializing)
                Refresh();
            else
                Invalidate();
        }

        protected override void PaintContent(Graphics graphics, Rectangle area)
        {
            double xMax = 0, yMin = double.PositiveInfinity, yMax = double.NegativeInfinity;
            foreach (WaveformPlot plot in m_Plots)
            {
                xMax = Math.Max(xMax, (plot.Data.Length - 1) * plot.Interval);
                foreach (double y in plot.Data)
                {
                    if (double.IsNaN(y) || double.IsInfinity(y))
                        continue;
                    yMin = Math.Min(yMin, y);
                    yMax = Math.Max(yMax, y);
                }
            }
            if (yMin > yMax)
            {
                yMin = 0;
                yMax = 1;
            }
            else if (yMin == yMax)
            {
                yMin -= 1;
                yMax += 1;
            }
            if (!(xMax > 0) || double.IsInfinity(xMax))
                xMax = 1;

            string yMaxText = m_LabelFormat.FormatDouble(yMax), yMinText = m_LabelFormat.FormatDouble(yMin);
            int lh = Font.Height;
            int left = Math.Max(TextRenderer.MeasureText(yMaxText, Font).Width, TextRenderer.MeasureText(yMinText, Font).Width) + 4;
            Rectangle frame = new Rectangle(area.X + left, area.Y + lh / 2, area.Width - left - 8, area.Height - lh - lh / 2 - 2);
            if (frame.Width <= 1 || frame.Height <= 1)
                return;
            graphics.DrawRectangle(SystemPens.ControlDark, frame);
            DrawLabel(graphics, yMaxText, new Rectangle(area.X, frame.Y - lh / 2, left - 2, lh), TextFormatFlags.Right);
            DrawLabel(graphics, yMinText, new Rectangle(area.X, frame.Bottom - lh / 2, left - 2, lh), TextFormatFlags.Right);
            Rectangle xLabels = new Rectangle(frame.X, frame.Bottom + 2, frame.Width, lh);
            DrawLabel(graphics, m_LabelFormat.FormatDouble(0), xLabels, TextFormatFlags.Left);
            DrawLabel(graphics, m_LabelFormat.FormatDouble(xMax), xLabels, TextFormatFlags.Right);

            for (int p = 0; p < m_Plots.Count; p++)
            {
                WaveformPlot plot = m_Plots[p];
                List<PointF> line = new List<PointF>();
                using (Pen pen = new Pen(s_PlotColors[p % s_PlotColors.Length]))
                {
                    for (int i = 0; i <= plot.Data.Length; i++)
                    {
                        double y = i < plot.Data.Length ? plot.Data[i] : double.NaN;
                        if (double.IsNaN(y) || double.IsInfinity(y))
                        {
                            // A missing value breaks the line.
                            if (line.Count > 1)
                                graphics.DrawLines(pen, line.ToArray());
                            line.Clear();
                            continue;
                        }
                        line.Add(new PointF((float)(frame.X + i * plot.Interval / xMax * frame.Width),
                            (float)(frame.Bottom - (y - yMin) / (yMax - yMin) * frame.Height)));
                    }
                }
            }
        }
    }
}
