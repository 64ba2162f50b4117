// Stand-in for the outside library NationalInstruments.NetworkVariable (network shared variables): the
// browser over the in-memory registry of NetworkVariable.cs. Items: \\machine (any name; only this
// machine can be browsed), \\machine\process and \\machine\process\variable.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;

namespace NationalInstruments.NetworkVariable
{
	/// <summary>
	/// 1, 7, 8 and 17 are the numbers the plug-in casts (machine, variable, implicit variable,
	/// sub-variable); Process is this stand-in's own. The registry makes machines, processes and variables.
	/// </summary>
	public enum BrowserItemType
	{
		Machine = 1,
		Process = 2,
		Variable = 7,
		ImplicitVariable = 8,
		SubVariable = 17,
	}

	public class BrowserItem
	{
		string m_Path;
		string m_Name;
		BrowserItemType m_ItemType;

		internal BrowserItem(string path, string name, BrowserItemType itemType)
		{
			m_Path = path;
			m_Name = name;
			m_ItemType = itemType;
		}

		public string Path { get { return m_Path; } }
		public string Name { get { return m_Name; } }
		public BrowserItemType ItemType { get { return m_ItemType; } }

		internal bool IsVariable
		{
			get { return m_ItemType == BrowserItemType.Variable || m_ItemType == BrowserItemType.ImplicitVariable || m_ItemType == BrowserItemType.SubVariable; }
		}

		/// <summary>
		/// Null for an item that is no variable. Variables take values of any type, so a variable that
		/// still exists gives typeof(object); one that is gone throws.
		/// </summary>
		public Type GetVariableType()
		{
			if (!IsVariable)
				return null;
			lock (Registry.Lock)
				Registry.GetVariable(m_Path, false);
			return typeof(object);
		}
	}

	public class GetSubitemsCompletedEventArgs : AsyncCompletedEventArgs
	{
		BrowserItem[] m_Items;

		public GetSubitemsCompletedEventArgs(BrowserItem[] items, Exception error, object userState)
			: base(error, false, userState)
		{
			m_Items = items;
		}

		/// <summary>
		/// Null when Error is set.
		/// </summary>
		public BrowserItem[] Items { get { return m_Items; } }
	}

	public class Browser
	{
		/// <summary>
		/// Raised once for each GetSubitemsAsync, on the thread (synchronization context) that called it.
		/// </summary>
		public event EventHandler<GetSubitemsCompletedEventArgs> GetSubitemsCompleted;

		/// <summary>
		/// The item a path names; throws when it does not exist or its machine cannot be reached.
		/// </summary>
		public BrowserItem GetItem(string path)
		{
			string[] parts = Registry.Split(path);
			string machinePath = @"\\" + parts[0];
			if (parts.Length == 1)
				return new BrowserItem(machinePath, parts[0], BrowserItemType.Machine);
			Registry.CheckReachable(parts[0]);
			lock (Registry.Lock)
			{
				ProcessEntry process = Registry.GetProcess(parts[1]);
				string processPath = machinePath + @"\" + process.Name;
				if (parts.Length == 2)
					return new BrowserItem(processPath, process.Name, BrowserItemType.Process);
				VariableEntry variable = Registry.GetVariable(process, parts[2]);
				return new BrowserItem(processPath + @"\" + variable.Name, variable.Name, BrowserItemType.Variable);
			}
		}

		/// <summary>
		/// A machine's processes or a process's variables, sorted by name; a variable has none.
		/// </summary>
		public BrowserItem[] GetSubitems(BrowserItem item)
		{
			List<BrowserItem> items = new List<BrowserItem>();
			string[] parts = Registry.Split(item.Path);
			if (!item.IsVariable)
				Registry.CheckReachable(parts[0]);
			lock (Registry.Lock)
			{
				if (item.ItemType == BrowserItemType.Machine)
				{
					foreach (ProcessEntry process in Registry.Processes)
						items.Add(new BrowserItem(item.Path + @"\" + process.Name, process.Name, BrowserItemType.Process));
				}
				else if (item.ItemType == BrowserItemType.Process)
				{
					foreach (VariableEntry variable in Registry.GetProcess(item.Name).Variables.Values)
						items.Add(new BrowserItem(item.Path + @"\" + variable.Name, variable.Name, BrowserItemType.Variable));
				}
			}
			items.Sort(delegate(BrowserItem a, BrowserItem b) { return string.Compare(a.Name, b.Name, StringComparison.OrdinalIgnoreCase); });
			return items.ToArray();
		}

		/// <summary>
		/// GetSubitems on a worker thread; the result or the error comes back through
		/// GetSubitemsCompleted with userState.
		/// </summary>
		public void GetSubitemsAsync(BrowserItem item, object userState)
		{
			AsyncOperation operation = AsyncOperationManager.CreateOperation(userState);
			ThreadPool.QueueUserWorkItem(delegate
			{
				BrowserItem[] items = null;
				Exception error = null;
				try
				{
					items = GetSubitems(item);
				}
				catch (Exception e)
				{
					error = e;
				}
				operation.PostOperationCompleted(delegate
				{
					EventHandler<GetSubitemsCompletedEventArgs> handler = GetSubitemsCompleted;
					if (handler != null)
						handler(this, new GetSubitemsCompletedEventArgs(items, error, userState));
				}, null);
			});
		}
	}
}
