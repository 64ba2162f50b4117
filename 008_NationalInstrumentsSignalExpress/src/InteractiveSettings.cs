/*
 * Keeps, per task, lazily created registries of blocks and data objects keyed by Guid, with a
 * TaskManager singleton mapping each long key to one mxwTask. The GetBoundData, GetOfflineData and
 * GetExternalInputData methods each keep their own map but all create objects through CreateData.
 * CreateData caches every object in Hashtable by id, so one id yields the same data object in all
 * three maps. mxwWaveformData exposes the samples of a waveform value as separately indexed, named
 * values.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using NationalInstruments.SignalExpress.Shared;
using NationalInstruments;
namespace NationalInstruments.SignalExpress.Plugins
{
	#region mxwStringData
	/// <summary>
	/// Created by CreateData for the enum type Guid; StringValue casts the stored Value to string,
	/// so a non-string Value throws InvalidCastException.
	/// </summary>
	public class mxwStringData : mxwData
	{
		public mxwStringData(mxwTask task) : base(task)
		{}
		public new string StringValue
		{
			get
			{
				return (string)(base.Value);
			}
		}
	}
	#endregion

	#region mxwTask
	public class mxwTask
	{
		/// <summary>
		/// The same key under which TaskManager.GetTask stores this task.
		/// </summary>
		long m_Unknown;
		DotNetObserver m_Observer;
		// mx - used to share data 
		ServiceContainer m_ServiceContainer = new ServiceContainer();
		// mx - contains all blocks that are in this task
		System.Collections.Generic.List<mxwBlock> m_BlockList = new System.Collections.Generic.List<mxwBlock>();
		// mx - contains block for this particular time
		Dictionary<Guid, mxwBlock> m_BlockMap = new Dictionary<Guid, mxwBlock>();
		// mx - contains data
		Dictionary<Guid, mxwData> m_BoundData = new Dictionary<Guid, mxwData>();
		// mx - contains runtime values of mxwData
		Dictionary<Guid, Object> m_Hashtable = new Dictionary<Guid, object>();

		/// <summary>
		/// Offline and external-input data get their own maps, but share Hashtable with bound data
		/// through CreateData.
		/// </summary>
		Dictionary<Guid, mxwData> m_OfflineData = new Dictionary<Guid, mxwData>();
		Dictionary<Guid, mxwData> m_ExternalInputData = new Dictionary<Guid, mxwData>();

		internal mxwTask(long unknown)
		{
			m_Unknown = unknown;
			m_Observer = new DotNetObserver();
			// Registers the observer and the task itself so code holding only the ServiceContainer
			// can look them up by type.
			ServiceContainer.AddService(typeof(DotNetObserver), m_Observer);
			ServiceContainer.AddService(typeof(mxwTask), this);
		}

		public Dictionary<Guid, mxwData> BoundData
		{
			get
			{
				return this.m_BoundData;
			}
		}

		public Dictionary<Guid, Object> Hashtable
		{
			get
			{
				return this.m_Hashtable;
			}
		}

		public long Unknown
		{
			get
			{
				return this.m_Unknown;
			}
		}

		public ServiceContainer ServiceContainer
		{
			get
			{
				return this.m_ServiceContainer;
			}
		}

		public DotNetObserver Observer
		{
			get
			{
				return this.m_Observer;
			}
		}

		//mx - returns values in mxwDatas
		public mxwData GetDataFromID(Guid id)
		{
			// Hashtable is filled only by CreateData, so this finds data made by any of the three
			// Get methods, and returns null for an id never created.
			if (Hashtable.ContainsKey(id))
				return (Hashtable[id] as mxwData);

			return null;
		}

		//mx - retrieves programmatic parameter from data stored in m_BoundData
		public mxwProgrammaticParameter GetPPFromID(Guid boundDataID)
		{
			mxwData data;
			if (m_BoundData.TryGetValue(boundDataID, out data))
				return data.BoundParameter;
			return null;
		}

		//mx - retrieves programmatic parameter from PPs stored in m_BlockList
		public bool TryGetPP(Guid ppID, out mxwProgrammaticParameter param)
		{
			param = null;
			// Only m_BlockList is searched, which GetBlock never fills, and the first block in
			// list order that has the id wins.
			foreach (var block in m_BlockList)
			{
				if (block.TryGetPP(ppID, out param))
					return true;
			}
			return false;
		}

		public System.Collections.Generic.List<mxwBlock> Blocks
		{
			get
			{
				return this.m_BlockList;
			}
		}

		//mx - retrieves all pps in m_BlockList
		public mxwPPCollection GetAllPPs()
		{
			// Parameters are gathered in the order of m_BlockList.
			mxwPPCollection ppcoll = new mxwPPCollection();
			foreach (var block in m_BlockList)
			{
				ppcoll.AddRange(block.Parameters);
			}
			return ppcoll;
		}
		
		//mx - try to get mxwData from mxwTask.m_BoundData
		public bool TryGetBoundData(Guid dataID, out mxwData data)
		{
			return m_BoundData.TryGetValue(dataID, out data);
		}

		// +++++++++++++++ mx - start of get methods
		//mx - create mxwBlock 
		public mxwBlock GetBlock(long unkn, string name, Guid type, Guid id, int imageIndex)
		{			
			mxwBlock block;
			// A block already in m_BlockMap is reused, and every call overwrites its name, type,
			// image index and task, so the latest caller's values win.
			if (!m_BlockMap.TryGetValue(id, out block))
			{
				block = new mxwBlock();
				m_BlockMap.Add(id, block);
			}

			// mx - assign a new names
			block.Name = name;
			block.Unknown = unkn;
			block.Type = type;
			block.ImageIndex = imageIndex;
			block.ID = id;
			block.Task = this;
			return block;
		}

		public mxwData GetBoundData(long unkn, string name, Guid type, Guid id, int imageIndex)
		{
			mxwData data;
			// Same reuse-and-overwrite pattern as GetBlock; a new object comes from CreateData,
			// which may return one already cached for this id.
			if (!m_BoundData.TryGetValue(id, out data))
			{
				data = CreateData(type, id);
				m_BoundData.Add(id, data);
			}
			
			data.Name = name;
			data.Unknown = unkn;
			data.Type = type;
			data.ImageIndex = imageIndex;
			data.ID = id;
			

			return data;
		}

		public mxwData GetBoundData(long unkn, string name, Guid type, Guid id, int imageIndex, mxwProgrammaticParameter param)
		{
			// Links data and parameter both ways; a null param throws only after the data has been
			// registered in m_BoundData.
			mxwData data = GetBoundData( unkn,  name,  type,  id,  imageIndex );

			data.BoundParameterID = param.ID;
			param.BoundDataID = id;

			return data;
		}

		/// <summary>
		/// Same pattern as GetBoundData, but kept in m_OfflineData.
		/// </summary>
		public mxwData GetOfflineData(long unkn, string name, Guid type, Guid id, int imageIndex)
		{
			mxwData data;
			if (!m_OfflineData.TryGetValue(id, out data))
			{
				data = CreateData(type, id);
				m_OfflineData.Add(id, data);
			}

			data.Name = name;
			data.Unknown = unkn;
			data.Type = type;
			data.ImageIndex = imageIndex;
			data.ID = id;

			return data;
		}

		/// <summary>
		/// Same pattern again, kept in m_ExternalInputData.
		/// </summary>
		public mxwData GetExternalInputData(long unkn, string name, Guid type, Guid id, int imageIndex)
		{
			mxwData data;
			if (!m_ExternalInputData.TryGetValue(id, out data))
			{
				data = CreateData(type, id);
				m_ExternalInputData.Add(id, data);
			}

			data.Name = name;
			data.Unknown = unkn;
			data.Type = type;
			data.ImageIndex = imageIndex;
			data.ID = id;

			return data;
		}
		
		// +++++++++++++++ mx - end of Get methodss

		internal mxwData CreateData(Guid type, Guid id)
		{
			mxwData data = null;

			// A cached object is returned whatever type is passed: if id X was first made as a
			// double, a later request for X as Boolean still gets the mxwNumericData.
			if (Hashtable.ContainsKey(id))
				return (Hashtable[id] as mxwData);

			// mx - breaking it down into cases
			if (type == Helpers.g_LVDoubleType)
			{
				data = new mxwNumericData(this);
			}
			else if (type == Helpers.g_LVEnumType)
			{
				data = new mxwStringData(this);
			}
			else if (type == Helpers.g_LVU32Type)
			{
				// U32 values share the numeric class with doubles.
				data = new mxwNumericData(this);			}
			else if (type == Helpers.g_LVBooleanType)
			{
				data = new mxwBooleanData(this);
			}
			else if (type == Helpers.g_LVDoubleArrayType)
			{
				data = new mxwArrayData(this);
			}
			else if (type == Helpers.g_LVWaveformType)
			{
				data = new mxwWaveformData(this);
			}
			else
			{
				// Any type Guid not listed above gets the plain mxwData base class.
				data = new mxwData(this);
			}

			Hashtable.Add(id, data);
			return data;
		}
	}
	#endregion

	#region mxwWaveformData
	public class mxwWaveformData : mxwData
	{
		public mxwWaveformData(mxwTask task)
			: base(task)
		{}

		public AnalogWaveform<double> WfmValue
		{
			get
			{
				return this.Value as AnalogWaveform<double>;
			}
		}

		/// <summary>
		/// With 3 samples, index 1 returns sample 1's value, while index 5, or no waveform at all,
		/// returns the whole Value.
		/// </summary>
		public override object GetValue(int index)
		{
			if (WfmValue != null)
			{
				if (WfmValue.Samples.Count > index)
				{
					return WfmValue.Samples[index].Value;
				}
			}
			return Value;
		}

		public override string GetName(int index)
		{
			string name = Name;
			if (WfmValue != null && WfmValue.Samples.Count > index)
			{
				// Only in-range indexes get a suffix, so a data object named Voltage gives
				// Voltage[2] for index 2.
				name = name + "[" + index + "]";
			}
			return name;
		}

		public override int GetNumValues()
		{
			// A waveform with 0 samples reports 0 values, whereas a missing waveform reports 1,
			// the whole Value.
			if (WfmValue != null)
			{
				return WfmValue.Samples.Count;
			}
			else return 1;
		}
	}
	#endregion

	#region TaskManager
	public class TaskManager
	{
		static TaskManager s_Mgr;

		Dictionary<long, mxwTask> m_Tasks = new Dictionary<long, mxwTask>();

		public Dictionary<long, mxwTask> Tasks
		{
			get
			{
				return this.m_Tasks;
			}
		}

		internal TaskManager()
		{
		}

		/// <summary>
		/// The single manager is created on first access.
		/// </summary>
		public static TaskManager Manager
		{
			get
			{
				if (s_Mgr == null)
				{
					s_Mgr = new TaskManager();
				}
				return s_Mgr;
			}
		}

		//mx - get mxwTask based on its unknown number
		public mxwTask GetTask(long taskUnknown)
		{
			mxwTask task;
			// The first request for a key creates the task and keeps it for later requests.
			if (!m_Tasks.TryGetValue(taskUnknown, out task))
			{
				task = new mxwTask(taskUnknown);
				m_Tasks.Add(taskUnknown, task);
			}
			return task;
		}

		//mx - remove mxwTask from m_Tasks
		public void ReleaseTask(long taskUnknown)
		{
			// Removing an unknown key does nothing; a later GetTask with the same key builds a
			// fresh task with empty maps.
			m_Tasks.Remove(taskUnknown);
		}
	}
	#endregion
}
