using System;
using System.Collections.Generic;
using NationalInstruments.SignalExpress.Shared;
using NationalInstruments.NetworkVariable;

namespace NationalInstruments.SignalExpress.Plugins
{
	/// <summary>
	/// Use this class to interact with SignalExpress.
	/// For use in Tasks. Execution and Setup.
	/// </summary>
	public class SharedVarManager
	{
		/// <summary>
		/// Protected, so instances come from GetManager, which keeps one per task in its service
		/// container.
		/// </summary>
		protected SharedVarManager()
		{
			m_Browser = new Browser();
		}

		/// <summary>
        /// Get a SharedVarManager for the current task. 
        /// Will create one if missing.
        /// </summary>
		public static SharedVarManager GetManager(mxwTask task)
		{
			SharedVarManager manager = null;
			// Registered under typeof(SharedVarManager), so later calls for the same task return
			// this instance.
			manager = task.ServiceContainer.GetService(typeof(SharedVarManager)) as SharedVarManager;
			if (manager == null)
			{
				manager = new SharedVarManager();
				task.ServiceContainer.AddService(typeof(SharedVarManager), manager);
			}
			return manager;
		}

		/// <summary>
		/// Keyed by path. Both GetSharedVar(BrowserItem) and SetSharedVarValues add here; Add
		/// throws on a duplicate path.
		/// </summary>
		Dictionary<string, SharedVarInfo> m_SharedVars = new Dictionary<string,SharedVarInfo>();

		List<SharedVarInfo> m_ConnectionFailures = new List<SharedVarInfo>();
		/// <summary>
        /// A lst of SharedVarInfo where the connections failed.
        /// The list is clear when DoBeginChanges is called.
        /// </summary>
		public List<SharedVarInfo> ConnectionFailures{get{return m_ConnectionFailures;}}

		/// <summary>
        /// Clear the connection failures and send a begin changes event.
        /// </summary>
		internal void DoBeginChanges()
		{
			m_ConnectionFailures.Clear();
			// Observer must be set before this runs; m_Observer is not null-checked here or in
			// DoEndChanges.
			m_Observer.SendBeginChangesEvent(this);
		}
		/// <summary>
        /// Send an end changes event.
        /// </summary>
		internal void DoEndChanges()
		{
			m_Observer.SendEndChangesEvent(this);
		}

		/// <summary>
        /// Fire when a new item is added, when acquire become true.
        /// </summary>
		public event EventHandler<SharedVarInfoChangedEventArgs> ItemAdded;

		/// <summary>
        /// Fire when when an item is removed, when acquire become false.
        /// </summary>
		public event EventHandler<SharedVarInfoChangedEventArgs> ItemRemoved;

		/// <summary>
        /// Fire when the update rate is changed.
        /// </summary>
		public event EventHandler<SharedVarInfoChangedEventArgs> ItemUpdateRateChanged;

		/// <summary>
        /// Fire when get children async is complete.
        /// </summary>
		public event EventHandler<SharedVarInfoChangedEventArgs> GetChildrenAsyncComplete;

		DotNetObserver m_Observer=null;
		/// <summary>
        /// Used to set the observer for event synchronization.
        /// </summary>
		public DotNetObserver Observer
		{ 
			get{return m_Observer;}
			set{m_Observer = value;} 
		}

		Browser m_Browser;
		/// <summary>
        /// Get an instance of the browser to be used in the application.
        /// </summary>
		public Browser Browser{get{return m_Browser;}}

		/// <summary>
        /// Get a SharedVarInfo from a path.
        /// If it is not known yet, it is looked up with the browser.
        /// </summary>
		public SharedVarInfo GetSharedVar(string path)
		{
			SharedVarInfo sharedVarInfo=null;
			// A cached entry is returned as is, without Reset. If the browser lookup throws, the
			// error is swallowed and null is returned, so callers must handle null.
			if(!m_SharedVars.TryGetValue(path, out sharedVarInfo))
			{
				try
				{
					BrowserItem item = Browser.GetItem(path);
					sharedVarInfo = GetSharedVar(item);
				}
				catch(Exception)
				{
				}
			}
			return sharedVarInfo; 
		}

		/// <summary>
        /// Get an existing SharedVarInfo from a BrowserItem.
        /// If the SharedVarInfo does not exist, a new one is created.
        /// </summary>
		public SharedVarInfo GetSharedVar(BrowserItem bItem)
		{
			SharedVarInfo sharedVarInfo=null;
			if(bItem == null)
                return sharedVarInfo;
            if(!m_SharedVars.TryGetValue(bItem.Path, out sharedVarInfo))
            {
                sharedVarInfo = new SharedVarInfo(this, bItem);
                // These subscriptions let the manager re-raise per-item changes as its own events.
                // Entries created from a path alone are wired the same way.
                sharedVarInfo.UpdateRateChanged += info_UpdateRateChanged;
                sharedVarInfo.AcquireChanged += info_AcquireChanged;
                sharedVarInfo.GetChildrenAsyncComplete += info_GetChildrenAsyncComplete;
                m_SharedVars.Add(bItem.Path, sharedVarInfo);
            }
            else
            {
                // The existing object is reset with the new item rather than replaced, so
                // references callers hold and the subscriptions stay valid.
                sharedVarInfo.Reset(bItem);
            }
            return sharedVarInfo; 
		}

		/// <summary>
        /// Get a list of the acquired var.
        /// </summary>
		public List<SharedVarInfo> GetAcquiredVars()
		{
			List<SharedVarInfo> list = new List<SharedVarInfo>();
			foreach(SharedVarInfo sharedVarInfo in m_SharedVars.Values)
			{
				// Entries that are not shared variables are skipped even when Acquire is true.
				if(sharedVarInfo.Acquire && sharedVarInfo.IsSharedVariable())
				{
					list.Add(sharedVarInfo);
				}
			}
			return list;
		}

		/// <summary>
        /// Set the update rate and acquire form an path.
        /// The SharedVarInto is created if it does not exist.
        /// </summary>
		public SharedVarInfo SetSharedVarValues(string path, bool acquire, double rate)
		{
            SharedVarInfo sharedVarInfo = GetSharedVar(path);
            if (sharedVarInfo == null)
            {
                // Reached when the path is not cached and the browser cannot resolve it. The entry
                // is kept by path so its rate and acquire settings are still stored.
                sharedVarInfo = new SharedVarInfo(this, path);
                sharedVarInfo.UpdateRateChanged += info_UpdateRateChanged;
                sharedVarInfo.AcquireChanged += info_AcquireChanged;
                sharedVarInfo.GetChildrenAsyncComplete += info_GetChildrenAsyncComplete;
                m_SharedVars.Add(path, sharedVarInfo);
            }
            
            // Acquire is set before the rate, because a rate is only taken while acquiring.
			sharedVarInfo.SetAcquire(acquire, true);
            sharedVarInfo.SetUpdateRate(rate);

            return sharedVarInfo;
		}

		void info_GetChildrenAsyncComplete(object sender, EventArgs e)
		{
			Helpers.SendEvent(GetChildrenAsyncComplete, this, new SharedVarInfoChangedEventArgs(sender as SharedVarInfo));
		}

        private void info_AcquireChanged(object sender, EventArgs e)
        {
            SharedVarInfo sharedVarInfo = sender as SharedVarInfo;
            // The new Acquire value picks the event: true raises ItemAdded, false raises
            // ItemRemoved.
            if (sharedVarInfo.Acquire)
            {                
                Helpers.SendEvent(ItemAdded, this, new SharedVarInfoChangedEventArgs(sharedVarInfo));
            }
            else
            {
                Helpers.SendEvent(ItemRemoved, this, new SharedVarInfoChangedEventArgs(sharedVarInfo));
            }
        }

        private void info_UpdateRateChanged(object sender, EventArgs e)
        {
            SharedVarInfo sharedVarInfo = sender as SharedVarInfo;
            Helpers.SendEvent(ItemUpdateRateChanged, this, new SharedVarInfoChangedEventArgs(sharedVarInfo));
        }

        /// <summary>
        /// Only the info is recorded; res is not used. The same info can appear more than once
        /// until DoBeginChanges clears the list.
        /// </summary>
        internal void SetConnectError(SharedVarInfo sharedVarInfo, SharedVarInfo.ConnectionResult res)
        {
            m_ConnectionFailures.Add(sharedVarInfo);
        }
	}

	public class SharedVarInfoChangedEventArgs : EventArgs
	{
        SharedVarInfo m_Item =null;
		public SharedVarInfo Item{get {return m_Item;}}

        public SharedVarInfoChangedEventArgs(SharedVarInfo item)
        {
            m_Item = item;
        }
    }
}
