/*
 * Represents one signal or data value produced by a block: identity fields set by the owning
 * block, a current value, and helpers that format that value or generate random sample data for
 * its type. The block's GetData fills Name, Unknown, Type, Owner, ImageIndex and ID, and the test
 * form writes Value from GetExampleData on every timer tick. BoundParameter resolves the stored
 * parameter ID through the task passed to the constructor. GetValue, GetName and GetNumValues are
 * virtual and present a single value by default, so a derived type can expose several.
 */
#pragma warning disable 1591
using System;
using System.Collections.Generic;
using NationalInstruments.SignalExpress.Shared;
using NationalInstruments.UI;
using NationalInstruments.Restricted;

namespace NationalInstruments.SignalExpress.Plugins
{
    public class mxwData
    {        
        long m_Unknown;
        mxwBlock m_Owner = null;
        List<mxwBlock> m_Consumers = new List<mxwBlock>();
        List<mxwData> m_GroupedData = new List<mxwData>();
        Guid m_Type;
        string m_Name;
        int m_ImageIndex;
        Guid m_ID;
        Guid m_BoundParameterID;
        mxwTask m_Task;
        /// <summary>
        /// One Random shared by all instances, so successive calls draw from one sequence rather
        /// than reseeding per object.
        /// </summary>
        static Random s_Random = new Random();
        object m_OIOwner = null;
        object m_Value = null;

        public object OIOwner 
        {
            get
            {
                return m_OIOwner;
            }
            set
            {
                m_OIOwner = value;
            }
        }
        public Guid BoundParameterID
        {
            get
            {
                return m_BoundParameterID;
            }
            set
            {
                m_BoundParameterID = value;
            }
        }
        public mxwBlock Owner
        {
            get
            {
                return m_Owner;
            }
            set
            {
                m_Owner = value;
            }
        }
        public long Unknown
        {
            get
            {
                return m_Unknown;
            }
            internal set
            {
                m_Unknown = value;
            }
        }
        public List<mxwBlock> Consumers
        {
            get
            {
                return m_Consumers;
            }
        }
        public List<mxwData> GroupedData
        {
            get
            {
                return m_GroupedData;
            }
        }
        public int ImageIndex
        {
            get
            {
                return m_ImageIndex;
            }
            internal set
            {
                m_ImageIndex = value;
            }
        }
        public string Name
        {
            get
            {
                return m_Name;
            }
            internal set
            {
                m_Name = value;
            }
        }
        public Guid ID
        {
            get
            {
                return m_ID;
            }
            internal set
            {
                m_ID = value;
            }
        }

        public Guid Type
        {
            get
            {
                return m_Type;
            }
            internal set
            {
                m_Type = value;
            }
        }
        internal mxwData(mxwTask task)
        {
            m_Task = task;
        }

        /// <summary>
        /// Ignores the bool TryGetPP returns, so on a miss the result is whatever that call leaves
        /// in its out parameter.
        /// </summary>
        public mxwProgrammaticParameter BoundParameter
        {
            get
            {
                mxwProgrammaticParameter param;
                m_Task.TryGetPP(m_BoundParameterID, out param);
                return param;
            }
        }

        public override string ToString()
        {
            return m_Name;
        }

        public object Value
        {
            get
            {
                return m_Value;
            }
            set
            {
                // Assigns only when the value differs by Equals, so setting a boxed 3.0 over a
                // stored 3.0 keeps the stored object; setting null over a value does assign, since
                // Equals(null) is false, and a null m_Value always takes the new value.
                if (m_Value == null || !m_Value.Equals(value))
                {
                    m_Value = value;
                }
            }
        }

        /// <summary>
        /// The base version ignores index and returns Value, matching GetNumValues returning 1.
        /// </summary>
        public virtual object GetValue(int index)
        {
            return Value;
        }

        public string GetValue(int index, NumericFormatMode mode)
        {
            object v = GetValue(index);
            if (v != null)
            {
                if (v is bool)
                {
                    return v.ToString();
                }
                try
                {
                    double d = Convert.ToDouble(v);
                    return mode.FormatValue(null, new NumericFormatModeArgs(d, NumericFormatState.Default));
                }
                catch (Exception) { }
                return v.ToString();
            }
            // A null value gives an empty string rather than null.
            return "";
        }

        public virtual string GetName(int index)
        {
            return Name;
        }

        public virtual int GetNumValues()
        {
            return 1;
        }

        /// <summary>
        /// Picks a generator by comparing Type with the Helpers type IDs; a type matching none of
        /// them returns null.
        /// </summary>
        public object GetExampleData()
        {
            if (Type == Helpers.g_LVDoubleType)
            {
                // A ratio of two values in [0, 1), so it is not capped at 1: 0.9 / 0.3 gives 3.
                return s_Random.NextDouble() / s_Random.NextDouble();
            }
            else if (Type == Helpers.g_LVEnumType)
            {
                // Enum and U32 both get a nonnegative int from Next().
                return s_Random.Next();
            }
            else if (Type == Helpers.g_LVU32Type)
            {
                return s_Random.Next();
            }
            else if (Type == Helpers.g_LVBooleanType)
            {
                // Even draws give true and odd draws false.
                return (s_Random.Next() % 2) == 0;
            }
            else if (Type == Helpers.g_LVDoubleArrayType)
            {
                List<double> values = new List<double>();
                // Next(10) yields 0 to 9, so the returned array can be empty.
                int count = s_Random.Next(10);
                for (int i = 0; i < count; i++)
                {
                    values.Add(s_Random.NextDouble());
                }
                return values.ToArray();
            }
            else if (Type == Helpers.g_LVWaveformType)
            {
                List<double> samples = new List<double>();
                for (int i = 0; i < 4000; i++)
                {
                    samples.Add(s_Random.NextDouble());
                }
                AnalogWaveform<double> waveform = new AnalogWaveform<double>(100);
                // The 4000 samples gathered above are loaded through the waveform's
                // IAnalogWaveformService and then spaced 0.1 s apart, so together they span 400 s.
                IAnalogWaveformService<double[]> waveformService = ((IServiceProvider)waveform).GetService(typeof(IAnalogWaveformService<double[]>)) as IAnalogWaveformService<double[]>;
                waveformService.LoadData(samples.ToArray());

                waveform.PrecisionTiming = PrecisionWaveformTiming.CreateWithRegularInterval(PrecisionTimeSpan.FromSeconds(.1));
                return waveform;
            }
            return null;
        }
   }
}
#pragma warning restore 1591
