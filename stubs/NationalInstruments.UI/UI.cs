// Stand-in for the outside library NationalInstruments.UI: value events, enums, label formats and
// the graph's plots and axes, written from the calls that parts 007-009 make.
using System;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("NationalInstruments.UI.WindowsForms")]

namespace NationalInstruments.UI
{
    /// <summary>What a numeric control does with a value outside its range.</summary>
    public enum NumericOutOfRangeMode
    {
        /// <summary>The value is clamped to the nearer end of the range.</summary>
        CoerceToRange,
        /// <summary>The value is clamped to the nearer end of the range.</summary>
        CoerceValueToRange,
        /// <summary>The value is kept and drawn in the out-of-range colour.</summary>
        UseOutOfRangeColor,
    }

    /// <summary>The side of a slide on which its scale is shown.</summary>
    public enum NumericScalePosition
    {
        Left,
        Right,
    }

    /// <summary>How the user may move a slide's pointer.</summary>
    [Flags]
    public enum LinearNumericPointerInteractionModes
    {
        /// <summary>The user cannot change the value.</summary>
        None = 0,
        /// <summary>The user drags the pointer (or clicks on the scale) to set the value.</summary>
        DragPointer = 1,
    }

    /// <summary>What the user may do on a graph (kept; this stand-in draws no zoom or pan).</summary>
    [Flags]
    public enum GraphInteractionModes
    {
        ZoomX = 1,
        ZoomY = 2,
        ZoomAroundPoint = 4,
        PanX = 8,
        PanY = 16,
        DragCursor = 32,
        DragAnnotationCaption = 64,
        EditRange = 128,
    }

    /// <summary>Raised after a numeric control's value has changed.</summary>
    public class AfterChangeNumericValueEventArgs : EventArgs
    {
        private readonly double m_OldValue;
        private readonly double m_NewValue;

        public AfterChangeNumericValueEventArgs(double oldValue, double newValue)
        {
            m_OldValue = oldValue;
            m_NewValue = newValue;
        }

        public double OldValue
        {
            get { return m_OldValue; }
        }

        public double NewValue
        {
            get { return m_NewValue; }
        }
    }

    public delegate void AfterChangeNumericValueEventHandler(object sender, AfterChangeNumericValueEventArgs e);

    /// <summary>The kind of a FormatString's format.</summary>
    public enum FormatStringMode
    {
        /// <summary>The format is a NumericFormatMode format string (see NumericFormatMode.cs).</summary>
        Numeric,
    }

    /// <summary>The format of scale labels.</summary>
    [Serializable]
    public sealed class FormatString
    {
        private readonly FormatStringMode m_Mode;
        private readonly string m_Format;
        [NonSerialized]
        private NumericFormatMode m_NumericMode;

        public FormatString(FormatStringMode mode, string format)
        {
            m_Mode = mode;
            m_Format = format;
            m_NumericMode = NumericFormatMode.FromFormatString(format);
        }

        public FormatStringMode Mode
        {
            get { return m_Mode; }
        }

        public string Format
        {
            get { return m_Format; }
        }

        internal string FormatDouble(double value)
        {
            if (m_NumericMode == null)
                m_NumericMode = NumericFormatMode.FromFormatString(m_Format);
            return m_NumericMode.FormatValue(null, new NumericFormatModeArgs(value, NumericFormatState.Display));
        }
    }

    /// <summary>The horizontal axis of a graph.</summary>
    public class XAxis
    {
    }

    /// <summary>The vertical axis of a graph.</summary>
    public class YAxis
    {
    }

    /// <summary>A graph's list of plots or axes; AddRange appends in order.</summary>
    public class GraphElementCollection<T> : Collection<T>
    {
        internal event EventHandler Changed;

        public void AddRange(T[] items)
        {
            foreach (T item in items)
                Add(item);
        }

        internal void OnChanged()
        {
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            Watch(item, true);
            OnChanged();
        }

        protected override void SetItem(int index, T item)
        {
            Watch(this[index], false);
            base.SetItem(index, item);
            Watch(item, true);
            OnChanged();
        }

        protected override void RemoveItem(int index)
        {
            Watch(this[index], false);
            base.RemoveItem(index);
            OnChanged();
        }

        protected override void ClearItems()
        {
            foreach (T item in this)
                Watch(item, false);
            base.ClearItems();
            OnChanged();
        }

        private void Watch(T item, bool on)
        {
            WaveformPlot plot = item as WaveformPlot;
            if (plot == null)
                return;
            if (on)
                plot.DataChanged += Plot_DataChanged;
            else
                plot.DataChanged -= Plot_DataChanged;
        }

        private void Plot_DataChanged(object sender, EventArgs e)
        {
            OnChanged();
        }
    }

    /// <summary>One waveform drawn on a graph against an X and a Y axis.</summary>
    public class WaveformPlot
    {
        private XAxis m_XAxis;
        private YAxis m_YAxis;
        private double[] m_Data = new double[0];
        private double m_Interval = 1;

        internal event EventHandler DataChanged;

        public WaveformPlot()
        {
        }

        public WaveformPlot(XAxis xAxis, YAxis yAxis)
        {
            m_XAxis = xAxis;
            m_YAxis = yAxis;
        }

        public XAxis XAxis
        {
            get { return m_XAxis; }
            set { m_XAxis = value; }
        }

        public YAxis YAxis
        {
            get { return m_YAxis; }
            set { m_YAxis = value; }
        }

        /// <summary>Replaces the plotted data with the waveform's samples, one sample interval apart.</summary>
        public void PlotWaveform(AnalogWaveform<double> waveform)
        {
            if (waveform == null)
                throw new ArgumentNullException("waveform");
            m_Data = waveform.Samples.ToArray();
            m_Interval = waveform.GetSampleIntervalSeconds();
            if (DataChanged != null)
                DataChanged(this, EventArgs.Empty);
        }

        /// <summary>The plotted sample values.</summary>
        internal double[] Data
        {
            get { return m_Data; }
        }

        /// <summary>Seconds between plotted samples.</summary>
        internal double Interval
        {
            get { return m_Interval; }
        }
    }
}
