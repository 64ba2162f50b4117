/*
 * Static helpers for the network-variable server, for LV type guids, for string parsing, for list
 * view column widths and for start-up culture. The server methods wrap their calls in try blocks
 * and drop any exception, so a failure shows only as a null result or as nothing done.
 * WriteToSharedVar reports its errors to MessageSink instead. The two GetLVTypeGuid overloads work
 * as a pair: the object overload tries the exact-type table first and falls back to a double
 * conversion.
 */
using System;
using System.Windows.Forms;
using NationalInstruments.NetworkVariable;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins
{
    public class DotNetCSHelpers
    {
		/// <summary>
		/// Creates the server process if it does not exist. With returnExisting set and the
		/// variable present, that variable is returned untouched; otherwise the variable is
		/// optionally deleted first and then created. Returns null when any step throws before info
		/// is set.
		/// </summary>
		public static ServerVariableInfo CreateVariable(string processName, string variableName, bool returnExisting, bool deleteExisting)
		{
			ServerVariableInfo info = null;
			try
			{
				ServerProcessInfo process;
				if (!ServerProcess.Exists(processName))
				{
					process = ServerProcess.Create(processName, true);
				}
				else
				{
					process = new ServerProcessInfo(processName);
				}

				if (returnExisting && process.HasVariable(variableName))
				{
					info = process.GetVariable(variableName);
				}
				else
				{
					if (deleteExisting)
					{
						process.DeleteVariable(variableName);
					}
					info = process.CreateVariable(variableName);
				}
			}
			catch (Exception e)
			{
				string exceptionString = e.Message;
			}

			return info;
		}

		/// <summary>
		/// Also deletes the process once its last variable is gone, so no empty process remains.
		/// Nothing is done when the process does not exist.
		/// </summary>
		public static void DeleteVariable(string processName, string variableName)
		{
			try
			{
				if (ServerProcess.Exists(processName))
				{
					ServerProcessInfo process = new ServerProcessInfo(processName);
					process.DeleteVariable(variableName);
					if (process.GetVariables().Length == 0)
					{
						process.Delete();
					}
				}
			}
			catch (Exception e)
			{
				string exceptionString = e.Message;
			}
		}
		public static void DeleteProcess(string processName)
		{
			try
			{
				ServerProcess.Delete(processName);
			}
			catch (Exception e)
			{
				string exceptionString = e.Message;
			}
		}

		/// <summary>
		/// The writer is disconnected in the finally block even when Connect or WriteValue throws.
		/// That exception then reaches the outer catch and goes to DebugFail, not to the caller.
		/// </summary>
		public static void WriteToSharedVar(string path, object value)
        {
            try
            {
			    NetworkVariableBufferedWriter<object> nvWrapper = new NetworkVariableBufferedWriter<object>(path);
			    try
			    {
			        nvWrapper.Connect();
			        nvWrapper.WriteValue(value);
			    }
			    finally
			    {
			        nvWrapper.Disconnect();
			    }
            }
            catch (Exception ex)
            {
                MessageSink.Sink.DebugFail(null, ex);
            }
		}

		public static Guid GetLVTypeGuid(object o)
		{
			Type t = o.GetType();
			Guid guid = GetLVTypeGuid(t);
			if (guid == Guid.Empty)
			{
				try
				{
					double d = Convert.ToDouble(o);
					guid = Helpers.g_LVDoubleType;
				}
				catch (Exception)
				{
				}
			}

			return guid;
		}

		/// <summary>
		/// Matches exact types only; a derived type or any type not listed returns Guid.Empty.
		/// </summary>
		public static Guid GetLVTypeGuid(Type t)
		{
			if (t == typeof(double))
			{
				return Helpers.g_LVDoubleType;
			}
			if (t == typeof(bool))
			{
				return Helpers.g_LVBooleanType;
			}
			if (t == typeof(string))
			{
				return Helpers.g_LVStringType;
			}
			if (t == typeof(double[]))
			{
				return Helpers.g_LVDoubleArrayType;
			}

			if(t == typeof(AnalogWaveform<double>))
			{
				return Helpers.g_LVWaveformType;
			}

			if (t == typeof(AnalogWaveform<double>[]))
			{
				return Helpers.g_LVWaveformArrayType;
			}

			if (t == typeof(UInt16))
			{
				return Helpers.g_LVU32Type;
			}
			if (t == typeof(UInt32))
			{
				return Helpers.g_LVU32Type;
			}
			return Guid.Empty;
		}

		/// <summary>
		/// Numbers are read with a decimal point whatever the culture; parsing throws on malformed
		/// text. Types other than double and bool get the string back unchanged.
		/// </summary>
		public static object GetStringAsType(Type t, string value)
		{
			if (t.Equals(typeof(double)))
			{
				return Double.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
			}
			if (t.Equals(typeof(bool)))
			{
				return Boolean.Parse(value);
			}
			return value;
		}

        /// <summary>
        /// Stretches the last column over the rest of the list view, as HeaderSize does on Windows.
        /// Mono's HeaderSize measures the rows, which a virtual list cannot hand out, so the width
        /// is set here.
        /// </summary>
        public static void FillLastColumn(ListView listView)
        {
            int others = 0;
            for (int i = 0; i < listView.Columns.Count - 1; i++)
                others += listView.Columns[i].Width;
            // Example: with widths 115 and 137 before the last column and a client width of 400,
            // the last column gets 400 - 252 = 148. At a client width of 280 the difference is 28,
            // so the floor of 60 applies.
            listView.Columns[listView.Columns.Count - 1].Width = Math.Max(listView.ClientSize.Width - others, 60);
        }

        public static Control.ControlCollection RecurseGetControls(Control ctrl)
        {
            return null;
        }

		/// <summary>
		/// Resources.Culture is set so that the generated resource lookups, including those the
		/// localized descriptors make, return text for this culture.
		/// </summary>
		public static void Initialize(UInt64 langID)
		{
			Helpers.Initialize(langID);
			Properties.Resources.Culture = Helpers.GetCulture();
			System.Threading.Thread.CurrentThread.CurrentUICulture = Helpers.GetCulture(); // For globalized applications, this is how the culture gets bound to the thread.

			MessageSink sink = MessageSink.Sink;
		}
    }
}
