/*
 * Models one parameter of a block: a typed value, optional range and enumeration strings, binding
 * state, and child collections. The Value setter normalises input in a fixed order (range, then
 * enumeration index to string, then conversion to DataType), stores it and raises ValueChanged
 * only when the result differs from the stored value. Binding has two sources: a local flag with
 * an owner object set through BindToData and Unbind, and data looked up from the task by
 * BoundDataID. IsBound prefers the looked-up data. Type, a Guid, decides both the .NET data type
 * and the default image.
 */
using System;


using System.Xml.XPath;
using System.Xml.Xsl;
using System.Runtime.InteropServices;

using NationalInstruments.SignalExpress.Shared;
using NationalInstruments.SignalExpress.Plugins.Properties;

namespace NationalInstruments.SignalExpress.Plugins
{
    public class mxwProgrammaticParameter
    {
        public event EventHandler Bind;
        public event EventHandler ValueChanged;
        public event EventHandler BeginValueChange;
        public event EventHandler EndValueChange;

        private mxwBlock m_Owner;
        private long m_Unknown;
        private String m_Name;
        private String m_IDStr;
        private Guid m_BoundDataID;
        private Guid m_Type;
        private Guid m_ID;
        private mxwTask m_Task;
        private object m_OIOwner=null;
        public object OIOwner
        {
            get { return m_OIOwner; }
            set { m_OIOwner = value; }
        }
        private mxwPPCollection m_SubParameters = new mxwPPCollection();
        private mxwPPCollection m_GroupedParameters = new mxwPPCollection();

        String[] m_EnumStringVals = null;
        /// <summary>
        /// Never returns null; a null array is replaced by an empty one. A non-empty array makes
        /// the Value setter turn integer indexes into strings.
        /// </summary>
        public String[] StringVals
        {
            get
            {
                if (m_EnumStringVals == null)
                    m_EnumStringVals = new String[0];
                return m_EnumStringVals;
            }
            set
            {
                m_EnumStringVals = value;
            }
        }
        int m_ImageIndex = -1;
        object m_Value = null;
        bool m_IsBound = false;
        bool m_CanUseInOI = false;

        /// <summary>
        /// Internal, so instances come from code in this assembly.
        /// </summary>
        internal mxwProgrammaticParameter(mxwTask task)
        {
            m_Task = task;
        }

        public void BindToData(object owner, bool bind, bool setOwner)
        {
            if (bind)
            {
                // Bind is raised before the flag is set, so handlers run while the local flag is
                // still false.
                Helpers.SendEvent(Bind, this, System.EventArgs.Empty);
                m_IsBound = true;      
            }
            if (setOwner)
            {
                // Only asserts in debug output; the owner is overwritten afterwards in every case.
                MessageSink.Sink.DebugAssert(m_OIOwner == null || m_OIOwner == owner, this, "Cant bind to item that is already bound.");
                m_OIOwner = owner;
            }
        }

        public void Unbind()
        {
            // Raises no event and leaves BoundDataID unchanged, so IsBound can still be true
            // through bound data.
            m_IsBound = false;
            m_OIOwner = null;
        }

        public object Value
        {
            get
            {
                return m_Value;
            }
            set
            {
                object val = value;

                double min, max;
                // The range is applied only after SetMinMax has been called.
                if (GetMinMax(out min, out max))
                {
                    Helpers.CoerceValueToRange(ref val, min, max);
                }
                if (StringVals.Length > 0)
                {
                    // Example: with StringVals ["Low", "High"], an input of 1 becomes "High". An
                    // index outside 0 to Length-1, such as 5, stays an integer and goes on to the
                    // type conversion.
                    if (Helpers.CoerceValueToType(typeof(int), ref val))
                    {
                        int index = (int)val;
                        if (index < StringVals.Length && index >= 0)
                        {
                            val = StringVals[index];
                        }
                    }
                }
                Helpers.CoerceValueToType(DataType(), ref val); // Try to convert to type if cannot then its a string
                bool diff;
                // When the stored value is null, this is reference equality, so null to null
                // raises nothing and null to any value raises ValueChanged.
                if (m_Value != null)
                    diff = !m_Value.Equals(val);
                else
                    diff = !(m_Value == val);
                if (diff)
                {
                    m_Value = val;
                    if (ValueChanged != null) ValueChanged(this, EventArgs.Empty);
                }
            }
        }
        public override string ToString()
        {
            return m_Name;
        }
        public String Name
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
        public Int64 Unknown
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
        public String IDStr
        {
            get
            {
                return m_IDStr;
            }
            internal set
            {
                m_IDStr = value;
            }
        }
        public System.Guid ID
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
        public mxwBlock Owner
        {
            get
            {
                return m_Owner;
            }
            internal set
            {
                m_Owner = value;
            }
        }
        public mxwData BoundData
        {
            get
            {
                // Looked up from the task on every read, with no caching, so the result follows
                // the task's current data.
                mxwData data;
                m_Task.TryGetBoundData(BoundDataID, out data);
                return data;
            }
        }

        public Guid BoundDataID
        {
            get
            {
                return m_BoundDataID;
            }

            set
            {
                m_BoundDataID = value;
                // Links the data back to this parameter's ID, so ID should be set before
                // BoundDataID.
                if (BoundData != null)
                {
                    BoundData.BoundParameterID = m_ID;
                }
            }
        }

        public bool CanUseInOI
        {
            get { return m_CanUseInOI; }
            set { m_CanUseInOI = value; }
        }

        public bool IsBound
        {
            // True when the bound data exists and has an owner; otherwise falls back to the flag
            // set by BindToData.
            get { if (BoundData != null)
                    if (BoundData.Owner != null)
                        return true;
                return m_IsBound; }
        }

        public mxwPPCollection SubParameters
        {
            get { return m_SubParameters; }
        }
        public mxwPPCollection GroupedParameters
        {
            get { return m_GroupedParameters; }
        }

        public int ImageIndex
        {
            get
            {
                // -1 means no explicit index was set, so the image is chosen from Type.
                if (m_ImageIndex != -1)
                {
                    return m_ImageIndex;
                }
                else
                {
                    return SharedImageList.ImageIndexByType(Type);
                }
            }
            internal set
            {
                m_ImageIndex = value;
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
        /// <summary>
        /// Maps four known type Guids to Double, String, UInt32 and Boolean. Any other Guid returns
        /// null.
        /// </summary>
        public Type DataType()
        {
            if (Type == Helpers.g_LVDoubleType)
            {
                return typeof(Double);
            }
            else if (Type == Helpers.g_LVEnumType)
            {
                return typeof(String);
            }
            else if (Type == Helpers.g_LVU32Type)
            {
                return typeof(UInt32);
            }
            else if (Type == Helpers.g_LVBooleanType)
            {
                return typeof(Boolean);
            }
            return null;
        }
        public void DoBeginValueChange()
        {
            if (BeginValueChange != null) BeginValueChange(this, EventArgs.Empty);
        }
        public void DoEndValueChange()
        {
            if (EndValueChange != null) EndValueChange(this, EventArgs.Empty);
        }

        double m_MinValue = 0;
        double m_MaxValue = 0;
        bool m_MinMaxSet = false;
        /// <summary>
        /// Marks the range as set; the values are stored as given.
        /// </summary>
        public void SetMinMax(double min, double max)
        {
            m_MinMaxSet = true;
            m_MinValue = min;
            m_MaxValue = max;
        }
        public bool GetMinMax(out double min, out double max)
        {
            min = m_MinValue;
            max = m_MaxValue;
            // Until SetMinMax is called, this returns false with both limits at 0.
            return m_MinMaxSet;
        }
        /// <summary>
        /// A shared instance built without a task.
        /// </summary>
        static mxwProgrammaticParameter s_Empty = new mxwProgrammaticParameter(null);
    }
}
