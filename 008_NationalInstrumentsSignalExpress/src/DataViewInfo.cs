using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using NationalInstruments.UI;

namespace NationalInstruments.SignalExpress.Plugins
{
    /// <summary>
    /// The settings and signals of one data view; the property grid edits it and DataView
    /// serializes it. A signal holds one or more data points (array elements, waveform samples);
    /// a view set to one point of a signal (SetData(data, signal)) shows that point as its first
    /// signal. Signals and the owning view are serialized by ID and found again on deserialization
    /// through the task of the DataViewStreamingContext and OwningView.GetView.
    /// </summary>
    [Serializable]
    public class DataViewInfo : VerbHelper
    {
        [field: NonSerialized]
        public event EventHandler SignalsChanged;
        [field: NonSerialized]
        public event EventHandler SaveProperties;

        [NonSerialized]
        private KeyedList<Guid, mxwData> m_Signals = new KeyedList<Guid, mxwData>();
        [NonSerialized]
        private OwningView m_OwningView;
        private Guid[] m_SignalIDs;
        private Guid m_OwningViewID;
        private int m_SignalIndex;
        private string m_DataViewTitle;

        [Browsable(false)]
        public KeyedList<Guid, mxwData> Signals
        {
            get { return m_Signals; }
        }

        [Browsable(false)]
        public OwningView OwningView
        {
            get { return m_OwningView; }
            set { m_OwningView = value; }
        }

        public string DisplayTitle { get; set; }

        /// <summary>The name of the owning view, when there is one.</summary>
        public string DataViewTitle
        {
            get { return m_OwningView != null && m_OwningView.Name != null ? m_OwningView.Name : m_DataViewTitle; }
            set
            {
                m_DataViewTitle = value;
                if (m_OwningView != null)
                    m_OwningView.Name = value;
            }
        }

        [Browsable(false)]
        public mxwData FirstSignal
        {
            get { return m_Signals.List.Count > 0 ? m_Signals.List[0] : null; }
        }

        [Browsable(false)]
        public string FirstSignalName
        {
            get { return FirstSignal != null ? FirstSignal.GetName(m_SignalIndex) : null; }
        }

        [Browsable(false)]
        public object FirstSignalValue
        {
            get { return FirstSignal != null ? FirstSignal.GetValue(m_SignalIndex) : null; }
        }

        /// <summary>The data points of all signals together.</summary>
        [Browsable(false)]
        public int NumberOfDataPoints
        {
            get
            {
                int count = 0;
                foreach (mxwData data in m_Signals.List)
                    count += data.GetNumValues();
                return count;
            }
        }

        public bool HasSignal()
        {
            return FirstSignal != null;
        }

        /// <summary>A copy with the same settings and signals and no event handlers.</summary>
        public virtual object Clone()
        {
            DataViewInfo info = (DataViewInfo)MemberwiseClone();
            info.SignalsChanged = null;
            info.SaveProperties = null;
            info.m_Signals = new KeyedList<Guid, mxwData>();
            foreach (mxwData data in m_Signals.List)
                info.m_Signals.Add(data.ID, data);
            return info;
        }

        /// <summary>Shows data alone, from its first data point; null leaves no signal.</summary>
        public void SetData(mxwData data)
        {
            SetData(data, 0);
        }

        /// <summary>Shows data alone, from its data point number signal.</summary>
        public void SetData(mxwData data, int signal)
        {
            m_Signals.Clear();
            if (data != null)
                m_Signals.Add(data.ID, data);
            m_SignalIndex = signal;
            Shared.Helpers.SendEvent(SignalsChanged, this);
        }

        public void SetData(List<mxwData> data)
        {
            m_Signals.Clear();
            foreach (mxwData d in data)
                m_Signals.Add(d.ID, d);
            m_SignalIndex = 0;
            Shared.Helpers.SendEvent(SignalsChanged, this);
        }

        /// <summary>
        /// The signal that holds data point number index of all signals, and the number of the
        /// point within it; past the last point data is null.
        /// </summary>
        public void GetDataFromIndex(int index, out mxwData data, out int signal)
        {
            foreach (mxwData d in m_Signals.List)
            {
                int count = d.GetNumValues();
                if (index < count)
                {
                    data = d;
                    signal = index;
                    return;
                }
                index -= count;
            }
            data = null;
            signal = 0;
        }

        /// <summary>
        /// Name and value text of data point number index, the value written in format (precision
        /// is its number of digits); false when there is no such point.
        /// </summary>
        public bool GetDataFromIndex(int index, NumericFormatMode format, out mxwData data, out int precision, out string signalName, out string valueInString)
        {
            int signal;
            GetDataFromIndex(index, out data, out signal);
            precision = format != null ? format.Digits : 0;
            signalName = null;
            valueInString = null;
            if (index < 0 || data == null)
                return false;
            signalName = data.GetName(signal);
            valueInString = data.GetValue(signal, format);
            return true;
        }

        /// <summary>
        /// The format of a kind (the class name of a NumericFormatMode) with digits decimals (or
        /// padding for hexadecimal and binary); an engineering format writes powers of ten in
        /// multiples of 3 when multipleOf3 is set, SI prefixes otherwise.
        /// </summary>
        public static NumericFormatMode CreateFormatMode(string type, decimal digits, bool multipleOf3)
        {
            string digitsText = ((int)digits).ToString(System.Globalization.CultureInfo.InvariantCulture);
            switch (type)
            {
                case "SimpleDoubleMode": return new SimpleDoubleMode("F" + digitsText);
                case "ScientificMode": return new ScientificMode("E" + digitsText);
                case "EngineeringMode": return new EngineeringMode((multipleOf3 ? "EE" : "s") + digitsText);
                case "GenericFormatMode": return new GenericFormatMode("G" + digitsText);
                case "HexadecimalMode": return new HexadecimalMode("X" + digitsText);
                case "BinaryMode": return new BinaryMode("B" + digitsText);
            }
            throw new ArgumentException("Unknown numeric format \"" + type + "\".", "type");
        }

        /// <summary>The reverse of CreateFormatMode.</summary>
        public static void ParseNumericFormatMode(NumericFormatMode mode, out string type, out decimal digits, out bool multipleOf3)
        {
            type = mode.GetType().Name;
            digits = mode.Digits;
            EngineeringMode engineering = mode as EngineeringMode;
            multipleOf3 = engineering != null && !engineering.UsesSIPrefix;
        }

        /// <summary>The property grid's command: keeps these settings as the defaults of new views.</summary>
        [Browsable(false)]
        public override DesignerVerbCollection Verbs
        {
            get
            {
                return new DesignerVerbCollection(new DesignerVerb[] { new DesignerVerb("Save Properties",
                    delegate { Shared.Helpers.SendEvent(SaveProperties, this); }) });
            }
        }

        [OnSerializing]
        private void OnSerializing(StreamingContext context)
        {
            m_SignalIDs = m_Signals.List.ConvertAll(delegate(mxwData d) { return d.ID; }).ToArray();
            m_OwningViewID = m_OwningView != null ? m_OwningView.ID : Guid.Empty;
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            m_Signals = new KeyedList<Guid, mxwData>();
            DataViewStreamingContext dataViewContext = context.Context as DataViewStreamingContext;
            if (dataViewContext != null && dataViewContext.Task != null && m_SignalIDs != null)
            {
                foreach (Guid id in m_SignalIDs)
                {
                    mxwData data = dataViewContext.Task.GetDataFromID(id);
                    if (data != null)
                        m_Signals.Add(id, data);
                }
            }
            if (m_OwningViewID != Guid.Empty)
                m_OwningView = OwningView.GetView(m_OwningViewID);
        }
    }

    /// <summary>Settings of a view that DataView1OrN can show several times side by side.</summary>
    [Serializable]
    public class GroupableViewInfo : DataViewInfo
    {
        public Orientation Orientation { get; set; } = Orientation.Vertical;
    }

    [Serializable]
    public class NumericViewInfo : GroupableViewInfo
    {
        public bool AutoScale { get; set; } = true;
        public Range Range { get; set; } = new Range(0, 10);
        public bool ShowNumericValue { get; set; } = true;
        public bool ShowSignalName { get; set; } = true;
        public Font Font { get; set; } = Control.DefaultFont;
        public NumericFormatMode NumericFormat { get; set; } = NumericFormatMode.CreateEngineeringMode("s2");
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
        public bool AutoSizeText { get; set; } = true;
        public Font Font { get; set; } = Control.DefaultFont;
        public NumericFormatMode NumericFormat { get; set; } = NumericFormatMode.CreateEngineeringMode("s2");
    }

    [Serializable]
    public class LEDInfo : GroupableViewInfo
    {
        public Color TrueColor { get; set; } = Color.Lime;
        public Color FalseColor { get; set; } = Color.DarkGreen;
        public bool AutoSizeText { get; set; } = true;
        public Font Font { get; set; } = Control.DefaultFont;
    }

    [Serializable]
    public class TableViewInfo : DataViewInfo
    {
        public NumericFormatMode NumericFormat { get; set; } = NumericFormatMode.CreateEngineeringMode("s2");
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
