// Stand-in for the outside library NationalInstruments.NetworkVariable (network shared variables), which
// can't be had here. No server exists: server processes and their variables live in one in-memory
// registry of this machine, shared within the running program by ServerProcess/ServerVariable, the
// buffered writers and subscribers and the Browser. Paths take the form \\machine\process\variable, where
// the machine is "localhost" or this machine's name. Every error is a NetworkVariableException.
using System;
using System.Collections.Generic;

namespace NationalInstruments.NetworkVariable
{
	public class NetworkVariableException : Exception
	{
		public NetworkVariableException(string message) : base(message)
		{
		}
	}

	internal class ProcessEntry
	{
		internal string Name;
		internal bool Running;
		internal Dictionary<string, VariableEntry> Variables = new Dictionary<string, VariableEntry>(StringComparer.OrdinalIgnoreCase);
	}

	internal class VariableEntry
	{
		internal ProcessEntry Process;
		internal string Name;
		internal bool Deleted;
		internal bool SingleWriter;
		internal int Writers;
		internal bool HasValue;
		internal object Value;
		internal List<Queue<object>> Subscribers = new List<Queue<object>>();
	}

	/// <summary>
	/// The processes of this machine by name (names ignore case). Every access holds Lock.
	/// </summary>
	internal static class Registry
	{
		internal static readonly object Lock = new object();
		static readonly Dictionary<string, ProcessEntry> s_Processes = new Dictionary<string, ProcessEntry>(StringComparer.OrdinalIgnoreCase);

		internal static bool IsThisMachine(string machine)
		{
			return string.Equals(machine, "localhost", StringComparison.OrdinalIgnoreCase)
				|| string.Equals(machine, Environment.MachineName, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Splits \\machine[\process[\variable]] into one to three non-empty parts.
		/// </summary>
		internal static string[] Split(string path)
		{
			string[] parts = (path != null && path.StartsWith(@"\\")) ? path.Substring(2).TrimEnd('\\').Split('\\') : null;
			if (parts == null || parts.Length > 3 || Array.IndexOf(parts, "") >= 0)
				throw new NetworkVariableException("'" + path + "' is not a network variable path (\\\\machine\\process\\variable).");
			return parts;
		}

		internal static void CheckName(string name)
		{
			if (string.IsNullOrEmpty(name) || name.IndexOf('\\') >= 0)
				throw new NetworkVariableException("'" + name + "' is not a valid name.");
		}

		internal static IEnumerable<ProcessEntry> Processes { get { return s_Processes.Values; } }

		internal static ProcessEntry FindProcess(string name)
		{
			ProcessEntry process;
			s_Processes.TryGetValue(name ?? "", out process);
			return process;
		}

		internal static ProcessEntry GetProcess(string name)
		{
			ProcessEntry process = FindProcess(name);
			if (process == null)
				throw new NetworkVariableException("The process '" + name + "' does not exist.");
			return process;
		}

		internal static void AddProcess(ProcessEntry process)
		{
			CheckName(process.Name);
			if (FindProcess(process.Name) != null)
				throw new NetworkVariableException("The process '" + process.Name + "' already exists.");
			s_Processes.Add(process.Name, process);
		}

		internal static void RemoveProcess(ProcessEntry process)
		{
			foreach (VariableEntry variable in process.Variables.Values)
				variable.Deleted = true;
			s_Processes.Remove(process.Name);
		}

		internal static VariableEntry GetVariable(ProcessEntry process, string name)
		{
			VariableEntry variable;
			if (!process.Variables.TryGetValue(name ?? "", out variable))
				throw new NetworkVariableException("The variable '" + name + "' does not exist in the process '" + process.Name + "'.");
			return variable;
		}

		internal static void CheckReachable(string machine)
		{
			if (!IsThisMachine(machine))
				throw new NetworkVariableException("The machine '" + machine + "' cannot be reached.");
		}

		/// <summary>
		/// The variable that a full path names; with running set, its process must also be running.
		/// </summary>
		internal static VariableEntry GetVariable(string path, bool running)
		{
			string[] parts = Split(path);
			if (parts.Length != 3)
				throw new NetworkVariableException("'" + path + "' does not name a variable.");
			CheckReachable(parts[0]);
			ProcessEntry process = GetProcess(parts[1]);
			if (running && !process.Running)
				throw new NetworkVariableException("The process '" + process.Name + "' is not running.");
			return GetVariable(process, parts[2]);
		}
	}

	public static class ServerProcess
	{
		public static bool Exists(string processName)
		{
			lock (Registry.Lock)
				return Registry.FindProcess(processName) != null;
		}

		/// <summary>
		/// Throws when the process exists already. A process that is not started holds variables but
		/// takes no connections until Start.
		/// </summary>
		public static ServerProcessInfo Create(string processName, bool start)
		{
			lock (Registry.Lock)
			{
				ProcessEntry process = new ProcessEntry();
				process.Name = processName;
				process.Running = start;
				Registry.AddProcess(process);
				return new ServerProcessInfo(process);
			}
		}

		public static void Start(string processName)
		{
			lock (Registry.Lock)
				Registry.GetProcess(processName).Running = true;
		}

		/// <summary>
		/// Deletes the process with all its variables; connected writers and subscribers fail from then on.
		/// </summary>
		public static void Delete(string processName)
		{
			lock (Registry.Lock)
				Registry.RemoveProcess(Registry.GetProcess(processName));
		}
	}

	public class ServerProcessInfo
	{
		ProcessEntry m_Process;

		internal ServerProcessInfo(ProcessEntry process)
		{
			m_Process = process;
		}

		/// <summary>
		/// Wraps the existing process of that name; throws when there is none.
		/// </summary>
		public ServerProcessInfo(string processName)
		{
			lock (Registry.Lock)
				m_Process = Registry.GetProcess(processName);
		}

		ProcessEntry Process
		{
			get
			{
				if (Registry.FindProcess(m_Process.Name) != m_Process)
					throw new NetworkVariableException("The process '" + m_Process.Name + "' has been deleted.");
				return m_Process;
			}
		}

		public bool HasVariable(string variableName)
		{
			lock (Registry.Lock)
				return Process.Variables.ContainsKey(variableName ?? "");
		}

		public ServerVariableInfo GetVariable(string variableName)
		{
			lock (Registry.Lock)
				return new ServerVariableInfo(Registry.GetVariable(Process, variableName));
		}

		public ServerVariableInfo[] GetVariables()
		{
			lock (Registry.Lock)
			{
				List<ServerVariableInfo> variables = new List<ServerVariableInfo>();
				foreach (VariableEntry variable in Process.Variables.Values)
					variables.Add(new ServerVariableInfo(variable));
				return variables.ToArray();
			}
		}

		/// <summary>
		/// Creates a variable that takes values of any type; throws when it exists already.
		/// </summary>
		public ServerVariableInfo CreateVariable(string variableName)
		{
			lock (Registry.Lock)
			{
				ProcessEntry process = Process;
				Registry.CheckName(variableName);
				if (process.Variables.ContainsKey(variableName))
					throw new NetworkVariableException("The variable '" + variableName + "' already exists in the process '" + process.Name + "'.");
				VariableEntry variable = new VariableEntry();
				variable.Process = process;
				variable.Name = variableName;
				process.Variables.Add(variableName, variable);
				return new ServerVariableInfo(variable);
			}
		}

		/// <summary>
		/// A variable that does not exist is left as it is (nothing to delete).
		/// </summary>
		public void DeleteVariable(string variableName)
		{
			lock (Registry.Lock)
			{
				VariableEntry variable;
				if (Process.Variables.TryGetValue(variableName ?? "", out variable))
				{
					variable.Deleted = true;
					m_Process.Variables.Remove(variableName);
				}
			}
		}

		public void Delete()
		{
			lock (Registry.Lock)
				Registry.RemoveProcess(Process);
		}
	}

	public static class ServerVariable
	{
		public static ServerVariableInfo Create(string processName, string variableName)
		{
			return new ServerProcessInfo(processName).CreateVariable(variableName);
		}
	}

	public class ServerVariableInfo
	{
		VariableEntry m_Variable;

		internal ServerVariableInfo(VariableEntry variable)
		{
			m_Variable = variable;
		}

		VariableEntry Variable
		{
			get
			{
				if (m_Variable.Deleted)
					throw new NetworkVariableException("The variable '" + m_Variable.Name + "' has been deleted.");
				return m_Variable;
			}
		}

		/// <summary>
		/// When set, a second writer cannot connect while one is connected.
		/// </summary>
		public bool SingleWriter
		{
			get { lock (Registry.Lock) return Variable.SingleWriter; }
			set { lock (Registry.Lock) Variable.SingleWriter = value; }
		}

		public void Delete()
		{
			lock (Registry.Lock)
				new ServerProcessInfo(Variable.Process).DeleteVariable(m_Variable.Name);
		}
	}

	/// <summary>
	/// Writes values to a variable of a running process; each value reaches every connected subscriber
	/// and stays as the variable's current value.
	/// </summary>
	public class NetworkVariableBufferedWriter<T>
	{
		string m_Path;
		VariableEntry m_Variable;

		public NetworkVariableBufferedWriter(string path)
		{
			m_Path = path;
		}

		public void Connect()
		{
			lock (Registry.Lock)
			{
				if (m_Variable != null)
					return;
				VariableEntry variable = Registry.GetVariable(m_Path, true);
				if (variable.SingleWriter && variable.Writers > 0)
					throw new NetworkVariableException("'" + m_Path + "' allows a single writer, and one is connected.");
				variable.Writers++;
				m_Variable = variable;
			}
		}

		public void WriteValue(T value)
		{
			lock (Registry.Lock)
			{
				if (m_Variable == null)
					throw new NetworkVariableException("The writer of '" + m_Path + "' is not connected.");
				if (m_Variable.Deleted)
					throw new NetworkVariableException("The variable '" + m_Path + "' has been deleted.");
				m_Variable.Value = value;
				m_Variable.HasValue = true;
				foreach (Queue<object> buffer in m_Variable.Subscribers)
					buffer.Enqueue(value);
			}
		}

		public void Disconnect()
		{
			lock (Registry.Lock)
			{
				if (m_Variable != null)
					m_Variable.Writers--;
				m_Variable = null;
			}
		}
	}

	/// <summary>
	/// Reads a variable's values in the order they were written, starting with its current value at
	/// Connect.
	/// </summary>
	public class NetworkVariableBufferedSubscriber<T>
	{
		string m_Path;
		VariableEntry m_Variable;
		Queue<object> m_Buffer;

		public NetworkVariableBufferedSubscriber(string path)
		{
			m_Path = path;
		}

		public void Connect()
		{
			lock (Registry.Lock)
			{
				if (m_Variable != null)
					return;
				m_Variable = Registry.GetVariable(m_Path, true);
				m_Buffer = new Queue<object>();
				if (m_Variable.HasValue)
					m_Buffer.Enqueue(m_Variable.Value);
				m_Variable.Subscribers.Add(m_Buffer);
			}
		}

		/// <summary>
		/// The next buffered value; throws when none has arrived or it is not a T.
		/// </summary>
		public NetworkVariableData<T> ReadData()
		{
			lock (Registry.Lock)
			{
				if (m_Variable == null)
					throw new NetworkVariableException("The subscriber of '" + m_Path + "' is not connected.");
				if (m_Buffer.Count == 0)
					throw new NetworkVariableException("No data has arrived from '" + m_Path + "'.");
				object value = m_Buffer.Dequeue();
				if (value != null && !(value is T))
					throw new NetworkVariableException("The value of '" + m_Path + "' is a " + value.GetType() + ", not a " + typeof(T) + ".");
				return new NetworkVariableData<T>((T)value);
			}
		}

		public void Disconnect()
		{
			lock (Registry.Lock)
			{
				if (m_Variable != null)
					m_Variable.Subscribers.Remove(m_Buffer);
				m_Variable = null;
			}
		}
	}

	public class NetworkVariableData<T>
	{
		T m_Value;

		internal NetworkVariableData(T value)
		{
			m_Value = value;
		}

		public T GetValue()
		{
			return m_Value;
		}
	}
}
