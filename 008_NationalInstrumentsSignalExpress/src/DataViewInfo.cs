using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NationalInstruments.UI;

namespace NationalInstruments.SignalExpress.Plugins
{
    /// <summary>
    /// The settings and signals of one data view; the property grid edits it and DataView
    /// serializes it.
    /// </summary>
    [Serializable]
    public class DataViewInfo
    {
        [field: NonSerialized]
        public event EventHandler SignalsChanged;
        [field: NonSerialized]
        public event EventHandler SaveProperties;

        private KeyedList<Guid, mxwData> m_Signals = new KeyedList<Guid, mxwData>();

        public KeyedList<Guid, mxwData> Signals
        {
            get { return m_Signals; }
        }

        public OwningView OwningView { get; set; }
        public string DisplayTitle { get; set; }
        public string DataViewTitle { get; set; }

        public mxwData FirstSignal
        {
            get { throw new NotImplementedException(); }
        }

        public string FirstSignalName
        {
            get { throw new NotImplementedException(); }
        }

        public object FirstSignalValue
        {
            get { throw new NotImplementedException(); }
        }

        public int NumberOfDataPoints
        {
            get { throw new NotImplementedException(); }
        }

        public bool HasSignal()
        {
            throw new NotImplementedException();
        }

        public virtual object Clone()
        {
            throw new NotImplementedException();
        }

        public void SetData(mxwData data)
        {
            throw new NotImplementedException();
        }

        public void SetData(mxwData data, int signal)
        {
            throw new NotImplementedException();
        }

        public void SetData(List<mxwData> data)
        {
            throw new NotImplementedException();
        }

        public void GetDataFromIndex(int index, out mxwData data, out int signal)
        {
            throw new NotImplementedException();
        }

        public bool GetDataFromIndex(int index, NumericFormatMode format, out mxwData data, out int precision, out string signalName, out string valueInString)
        {
            throw new NotImplementedException();
        }

        public static NumericFormatMode CreateFormatMode(string type, decimal digits, bool multipleOf3)
        {
            throw new NotImplementedException();
        }

        public static void ParseNumericFormatMode(NumericFormatMode mode, out string type, out decimal digits, out bool multipleOf3)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>Settings of a view that DataView1OrN can show several times side by side.</summary>
    [Serializable]
    public class GroupableViewInfo : DataViewInfo
    {
        public Orientation Orientation { get; set; }
    }

    [Serializable]
    public class NumericViewInfo : GroupableViewInfo
    {
        public bool AutoScale { get; set; }
        public Range Range { get; set; }
        public bool ShowNumericValue { get; set; }
        public bool ShowSignalName { get; set; }
        public Font Font { get; set; }
        public NumericFormatMode NumericFormat { get; set; }
    }

    [Serializable]
    public class GaugeViewInfo : NumericViewInfo { }

    [Serializable]
    public class MeterViewInfo : NumericViewInfo { }

    [Serializable]
    public class SlideViewInfo : NumericViewInfo { }

    [Serializable]
    public class TankViewInfo : NumericViewInfo { }

    [Serializable]
    public class ThermometerViewInfo : NumericViewInfo { }

    [Serializable]
    public class LargeDisplayInfo : GroupableViewInfo
    {
        public bool AutoSizeText { get; set; }
        public Font Font { get; set; }
        public NumericFormatMode NumericFormat { get; set; }
    }

    [Serializable]
    public class LEDInfo : GroupableViewInfo
    {
        public Color TrueColor { get; set; }
        public Color FalseColor { get; set; }
        public bool AutoSizeText { get; set; }
        public Font Font { get; set; }
    }

    [Serializable]
    public class TableViewInfo : DataViewInfo
    {
        public NumericFormatMode NumericFormat { get; set; }
    }

    [Serializable]
    public class GraphInfo : DataViewInfo { }

    /// <summary>
    /// Handed to deserialization (StreamingContext.Context) so that a view's info can find the
    /// task its signals belong to.
    /// </summary>
    public class DataViewStreamingContext
    {
        public DataViewStreamingContext(mxwTask task)
        {
            Task = task;
        }

        public mxwTask Task { get; private set; }
    }
}
