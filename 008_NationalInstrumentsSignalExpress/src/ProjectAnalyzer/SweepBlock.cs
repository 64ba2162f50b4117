/*
 * Extracts sweep settings from a block's parsed key-value data into rows keyed by output data ID.
 * After BlockData construction, PostCreate reads four parallel string lists (types, starts, stops
 * and output data IDs) and joins them by index into SweepParamData objects. Each of these objects
 * holds its row's values as unparsed text.
 */
using System;
using System.Collections.Generic;

namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
    public class SweepBlockData : BlockData
    {
        private Dictionary<long, SweepParamData> m_SweepParams = new Dictionary<long, SweepParamData>();
        public Dictionary<long, SweepParamData> SweepParams
        {
            get { return m_SweepParams; }
            set { m_SweepParams = value; }
        }

        public SweepBlockData(mxwBlock block) : base(block) { }

        protected override void PostCreate()
        {
            List<string> types, starts, stops, dataID;
            // The type list sets the row count; without it no rows are built, even when the other
            // lists exist.
            int rowCount = 0;
            if (KeyValuePairs.TryGetValue("//LvVariant/Cluster/Array/Cluster/EW[Name='type']/Val", out types))
            {
                rowCount = types.Count;
            }

            KeyValuePairs.TryGetValue("//LvVariant/Cluster/Array/Cluster/DBL[Name='Start']/Val", out starts);
            KeyValuePairs.TryGetValue("//LvVariant/Cluster/Array/Cluster/DBL[Name='Stop']/Val", out stops);
            KeyValuePairs.TryGetValue("//LvVariant/Cluster/Array/Cluster/U32[Name='Output Data']/Val", out dataID);

            // Each of the other three lists must have at least as many entries as the types list,
            // or indexing fails. Example: types [A, B] with IDs ["7", "x"] stores only row 0,
            // under key 7.
            for (int i = 0; i < rowCount; i++)
            {
                SweepParamData sweepParam = new SweepParamData(types[i], starts[i], stops[i], dataID[i]);
                long key = 0;
                if (Int64.TryParse(dataID[i], out key))
                {
                    // Dictionary.Add throws if two rows carry the same ID.
                    SweepParams.Add(key, sweepParam);
                }
            }
        }
    }

    public class SweepParamData
    {
        private string m_Type;
        public string Type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }

        private string m_Start;
        public string Start
        {
            get { return m_Start; }
            set { m_Start = value; }
        }

        private string m_Stop;
        public string Stop
        {
            get { return m_Stop; }
            set { m_Stop = value; }
        }

        private string m_DataID;
        public string DataID
        {
            get { return m_DataID; }
            set { m_DataID = value; }
        }

        public SweepParamData(string type, string start, string stop, string dataID)
        {
            Type = type;
            Start = start;
            Stop = stop;
            DataID = dataID;
        }
    }
}
