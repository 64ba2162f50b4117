// Stand-in for the outside library's common waveform types (assembly NationalInstruments.Common):
// written from the calls that parts 007-009 make; only the members they use, plus what the
// NationalInstruments.UI stand-in needs to plot a waveform.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using NationalInstruments.Restricted;

[assembly: InternalsVisibleTo("NationalInstruments.UI")]

namespace NationalInstruments
{
    /// <summary>A time span kept in seconds as a double, so that intervals below one tick keep their value.</summary>
    [Serializable]
    public struct PrecisionTimeSpan
    {
        private readonly double m_Seconds;

        private PrecisionTimeSpan(double seconds)
        {
            m_Seconds = seconds;
        }

        public static PrecisionTimeSpan FromSeconds(double seconds)
        {
            return new PrecisionTimeSpan(seconds);
        }

        public double TotalSeconds
        {
            get { return m_Seconds; }
        }

        public override string ToString()
        {
            return m_Seconds + " s";
        }
    }

    /// <summary>Regular timing of a waveform: the interval between samples.</summary>
    [Serializable]
    public sealed class WaveformTiming
    {
        private readonly TimeSpan m_SampleInterval;

        private WaveformTiming(TimeSpan sampleInterval)
        {
            m_SampleInterval = sampleInterval;
        }

        public static WaveformTiming CreateWithRegularInterval(TimeSpan sampleInterval, DateTime startTime)
        {
            return new WaveformTiming(sampleInterval);
        }

        public TimeSpan SampleInterval
        {
            get { return m_SampleInterval; }
        }
    }

    /// <summary>Regular timing of a waveform with an interval kept as a PrecisionTimeSpan.</summary>
    [Serializable]
    public sealed class PrecisionWaveformTiming
    {
        private readonly PrecisionTimeSpan m_SampleInterval;

        private PrecisionWaveformTiming(PrecisionTimeSpan sampleInterval)
        {
            m_SampleInterval = sampleInterval;
        }

        public static PrecisionWaveformTiming CreateWithRegularInterval(PrecisionTimeSpan sampleInterval)
        {
            return new PrecisionWaveformTiming(sampleInterval);
        }

        public PrecisionTimeSpan SampleInterval
        {
            get { return m_SampleInterval; }
        }
    }

    /// <summary>One sample of an AnalogWaveform.</summary>
    [Serializable]
    public sealed class AnalogWaveformSample<TData>
    {
        private readonly TData m_Value;

        internal AnalogWaveformSample(TData value)
        {
            m_Value = value;
        }

        public TData Value
        {
            get { return m_Value; }
        }
    }

    /// <summary>The samples of an AnalogWaveform, in order.</summary>
    [Serializable]
    public sealed class AnalogWaveformSampleCollection<TData>
    {
        private readonly List<TData> m_Values = new List<TData>();

        public int Count
        {
            get { return m_Values.Count; }
        }

        public AnalogWaveformSample<TData> this[int index]
        {
            get { return new AnalogWaveformSample<TData>(m_Values[index]); }
        }

        internal void Load(IEnumerable<TData> values)
        {
            m_Values.Clear();
            m_Values.AddRange(values);
        }

        /// <summary>A copy of the sample values.</summary>
        internal TData[] ToArray()
        {
            return m_Values.ToArray();
        }
    }

    /// <summary>
    /// A waveform: its samples with their timing. Created with a number of samples (all zero);
    /// IAnalogWaveformService&lt;TData[]&gt;, got through IServiceProvider, loads other samples in.
    /// </summary>
    [Serializable]
    public class AnalogWaveform<TData> : IServiceProvider, IAnalogWaveformService<TData[]>
    {
        private readonly AnalogWaveformSampleCollection<TData> m_Samples = new AnalogWaveformSampleCollection<TData>();
        private WaveformTiming m_Timing;
        private PrecisionWaveformTiming m_PrecisionTiming;

        public AnalogWaveform(int sampleCount)
        {
            m_Samples.Load(new TData[sampleCount]);
        }

        public AnalogWaveformSampleCollection<TData> Samples
        {
            get { return m_Samples; }
        }

        public WaveformTiming Timing
        {
            get { return m_Timing; }
            set { m_Timing = value; }
        }

        public PrecisionWaveformTiming PrecisionTiming
        {
            get { return m_PrecisionTiming; }
            set { m_PrecisionTiming = value; }
        }

        /// <summary>
        /// Seconds between samples: from PrecisionTiming, else from Timing, else 1.
        /// </summary>
        internal double GetSampleIntervalSeconds()
        {
            if (m_PrecisionTiming != null)
                return m_PrecisionTiming.SampleInterval.TotalSeconds;
            if (m_Timing != null)
                return m_Timing.SampleInterval.TotalSeconds;
            return 1;
        }

        object IServiceProvider.GetService(Type serviceType)
        {
            return serviceType == typeof(IAnalogWaveformService<TData[]>) ? this : null;
        }

        void IAnalogWaveformService<TData[]>.LoadData(TData[] data)
        {
            m_Samples.Load(data);
        }
    }
}

namespace NationalInstruments.Restricted
{
    /// <summary>Loads raw sample data into a waveform, replacing the samples it had.</summary>
    public interface IAnalogWaveformService<TRawData>
    {
        void LoadData(TRawData data);
    }
}
