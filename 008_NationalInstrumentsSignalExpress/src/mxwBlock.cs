/*
 * Represents a block in a task and keeps its data outputs and programmatic parameters, each cached
 * by Guid so that repeated requests with the same ID return the same object. GetData and
 * TryCreatePP create an entry on the first request and then overwrite its descriptive fields on
 * every call. GetData creates data through the owning task, so Task must be set before it is used.
 * TryGetPP and GetDataFromID only read the caches. The constructor is internal, so blocks are made
 * only from within the assembly.
 */
#pragma warning disable 1591
using System;
using System.Collections.Generic;

namespace NationalInstruments.SignalExpress.Plugins
{
    public class mxwBlock
    {        
        /// <summary>
        /// Members without an explicit value take 0, 1 and 2; the rest are set to 4, 8, 16, 32 and
        /// 64, each a separate bit.
        /// </summary>
        public enum mxwBlockKind
        {
            mxwUnknownBlockKind,
            mxwHWGenerationBlockKind,
            mxwHWAcquisitionBlockKind,
            mxwSWGenerationBlockKind = 4,
            mxwUserDefinedBlockKind = 8,
            mxwSWProcessingBlockKind = 16,
            mxwStructureBlockKind = 32,
            mxwFileIOBlockKind = 64
        }
        /// <summary>
        /// Exposed through Outputs; GetData does not add to it, so it is kept apart from m_DataMap.
        /// </summary>
        List<mxwData> m_Outputs = new List<mxwData>();
        /// <summary>
        /// Cache behind GetData and GetDataFromID, keyed by each data object's ID.
        /// </summary>
        Dictionary<Guid, mxwData> m_DataMap = new Dictionary<Guid, mxwData>();
        /// <summary>
        /// Cache behind TryCreatePP and TryGetPP, keyed by parameter ID.
        /// </summary>
        Dictionary<Guid, mxwProgrammaticParameter> m_PPMap = new Dictionary<Guid, mxwProgrammaticParameter>();
        long m_Unknown;
        string m_Name;
        Guid m_Type;
        mxwBlockKind m_BlockKind;
        mxwBlock m_LoopController;
        mxwPPCollection m_Parameters = new mxwPPCollection();
        int m_ImageIndex;
        Guid m_ID;
        mxwTask m_Task;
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
        public mxwBlockKind BlockKind
        {
            get
            {
                return m_BlockKind;
            }
            set
            {
                m_BlockKind = value;
            }
        }
        public mxwBlock LoopController
        {
            get
            {
                return m_LoopController;
            }
            set
            {
                m_LoopController = value;
            }
        }
        public List<mxwData> Outputs
        {
            get
            {
                return m_Outputs;
            }
        }
        public mxwPPCollection Parameters
        {
            get
            {
                return m_Parameters;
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
        public mxwTask Task
        {
            get
            {
                return m_Task;
            }
            internal set
            {
                m_Task = value;
            }
        }
        
        internal mxwBlock()
        {
        }

        /// <summary>
        /// Looks up id first and calls Task.CreateData only on a miss, so two calls with the same
        /// id return one object, and the second call's name, number, type and image index replace
        /// the first's; Owner is set to this block each time.
        /// </summary>
        public mxwData GetData(long unkn, string name, Guid type, Guid id, int imageIndex)
        {
            mxwData data;
            if (!m_DataMap.TryGetValue(id, out data))
            {
                data = Task.CreateData(type, id);
                m_DataMap.Add(id, data);
            }
            data.Name = name;
            data.Unknown = unkn;
            data.Type = type;
            data.Owner = this;
            data.ImageIndex = imageIndex;
            data.ID = id;
            
            return data;
        }
        

        public bool TryGetPP(Guid id, out mxwProgrammaticParameter param)
        {
            return m_PPMap.TryGetValue(id, out param);
        }


        public bool TryCreatePP(long unknown, string name, string idStr, mxwData boundData, Guid type, Guid id, int imageIndex, out mxwProgrammaticParameter ret)
        {
            bool result = false;
            // Creation happens only on a miss, and only then are Type and Owner set, so a later
            // call with the same id keeps the first type.
            if (!m_PPMap.TryGetValue(id, out ret))
            {
                ret = new mxwProgrammaticParameter(m_Task);
                ret.Type = type;
                ret.Owner = this;
                m_PPMap.Add(id, ret);
                result = true;
            }
            // These fields are overwritten on every call, for new and existing parameters alike.
            ret.Unknown = unknown;
            ret.Name = name;
            ret.IDStr = idStr;
            ret.ID = id;
            // A null boundData clears the binding to Guid.Empty instead of keeping the previous
            // ID.
            if (boundData != null)
            {
                ret.BoundDataID = boundData.ID;
            }
            else
            {
                ret.BoundDataID = Guid.Empty;
            }
            ret.ImageIndex = imageIndex;
           
            // True means a new parameter was made, false that an existing one was updated; ret is
            // set in both cases.
            return result;
        }

        /// <summary>
        /// Returns null when the id is not cached, since TryGetValue leaves the out value at its
        /// default; nothing is created here.
        /// </summary>
        public mxwData GetDataFromID(Guid id)
        {
            mxwData data;
            m_DataMap.TryGetValue(id, out data);
            return data;
        }
    }
}
#pragma warning restore 1591
