/*
 * Shared helpers for a WinForms program: they coerce and clamp values, copy text to the clipboard
 * and into Excel through late-bound COM calls, serialize objects in binary, position windows,
 * raise events and manage the process language. The Excel methods go through the clipboard: text
 * is placed there first and then pasted into a sheet. Initialize stores a language ID that
 * GetCulture and AppendLang read later, so it must run before either of them. Serialize writes a
 * three-number version header that Deserialize reads back into mxwVersion in the same order.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Windows.Forms;
using System.Threading;
using System.Resources;
using NationalInstruments.SignalExpress.Shared.Properties;
using Microsoft.Win32;

namespace NationalInstruments.SignalExpress.Shared
{
	/// <summary>
	/// Carries a PropertySpec and a value; the property is fixed at construction, but Value has a
	/// setter, so a handler can replace the value.
	/// </summary>
	public class PropertySpecEventArgs : EventArgs
	{
		private PropertySpec property;

		private object val;

		public PropertySpec Property => property;

		public object Value
		{
			get
			{
				return val;
			}
			set
			{
				val = value;
			}
		}

		public PropertySpecEventArgs(PropertySpec property, object val)
		{
			this.property = property;
			this.val = val;
		}
	}

	public class Helpers
	{
		public class Unreferenced
		{
			/// <summary>
			/// Because of Conditional("DEBUG"), calls to this empty method are omitted in builds
			/// without the DEBUG symbol.
			/// </summary>
			[Conditional("DEBUG")]
			public static void Parameter(params object[] o)
			{
			}
		}

		public class mxwVersion
		{
			public uint m_Major;

			public uint m_Minor;

			public uint m_Build;

			/// <summary>
			/// Reads three UInt32 values (12 bytes) in the order Serialize writes them: major,
			/// minor, build.
			/// </summary>
			public mxwVersion(Stream stream)
			{
				BinaryReader binaryReader = new BinaryReader(stream);
				m_Major = binaryReader.ReadUInt32();
				m_Minor = binaryReader.ReadUInt32();
				m_Build = binaryReader.ReadUInt32();
			}

			/// <summary>
			/// Compares field by field, with the most significant field first. For example, if the
			/// stored version is 7.0.0, a request for (6,9,9) returns true on the major check,
			/// (7,1,0) returns false on the minor check, and (7,0,0) returns true.
			/// </summary>
			public bool IsAtLeastVersion(uint _major, uint _minor, uint _build)
			{
				if (_major > m_Major)
				{
					return false;
				}
				if (m_Major > _major)
				{
					return true;
				}
				if (_minor > m_Minor)
				{
					return false;
				}
				if (m_Minor > _minor)
				{
					return true;
				}
				if (_build > m_Build)
				{
					return false;
				}
				return true;
			}
		}

		private static bool s_Initialized;

		private static ulong s_LangID;

		private static string s_MAXPath;

		public static Guid g_LVBooleanType = new Guid("{FDC9AAB9-C9FB-4EA8-A868-DC9EDF5B8726}");

		public static Guid g_LVStringType = new Guid("{E8AD03B2-ACC0-4950-A411-94DD94F087F9}");

		public static Guid g_LVDoubleType = new Guid("{B919B912-AB42-43e0-B50F-0B383BEA448F}");

		public static Guid g_LVEnumType = new Guid("{97602D55-562B-4250-B2CD-50EB7D7979DB}");

		public static Guid g_LVWaveformType = new Guid("{1D5A593F-270E-434b-8780-C8D630CEDACC}");

		public static Guid g_LVDoubleArrayType = new Guid("{6D0E92F2-2079-4455-884B-56FFD85C57FA}");

		public static Guid g_LVU32Type = new Guid("{FD1925B7-AF51-4457-AA82-191129B8B190}");

		public static Guid g_LVWaveformArrayType = new Guid("{EAA101ED-E363-4024-A3F0-D034A7A9DE87}");

		/// <summary>
		/// These three values are the version that Serialize writes.
		/// </summary>
		public static readonly uint g_MajorVersion = 7u;

		public static readonly uint g_MinorVersion = 0u;

		public static readonly uint g_BuildNumber = 0u;

		public static string MAXPath
		{
			get
			{
				return s_MAXPath;
			}
			set
			{
				s_MAXPath = value;
			}
		}

		public static string AssistantsDir => s_MAXPath + "\\Assistants";

		/// <summary>
		/// Built by concatenating onto MAXPath. If MAXPath is "C:\X", this yields
		/// "C:\X\Assistants\help"; if MAXPath is null, the result starts with "\Assistants".
		/// </summary>
		public static string HelpDir => AssistantsDir + "\\help";

		/// <summary>
		/// Returns false if either the type or the value is null. An assignable value is left
		/// unchanged. Any other value must be IConvertible and is converted with the invariant
		/// culture, so "1.5" becomes 1.5 for double. If the conversion throws, the method returns
		/// false and value keeps its old contents.
		/// </summary>
		public static bool CoerceValueToType(Type t, ref object value)
		{
			try
			{
				if (t == null)
				{
					return false;
				}
				if (value == null)
				{
					return false;
				}
				if (!t.IsAssignableFrom(value.GetType()))
				{
					IConvertible convertible = value as IConvertible;
					if (convertible != null)
					{
						value = convertible.ToType(t, CultureInfo.InvariantCulture);
					}
					else
					{
						return false;
					}
				}
			}
			catch (Exception)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// The value is clamped as a double and then converted back to its original type. For
		/// example, an int of 150 with a range of 0 to 100 becomes 100.0, then the int 100, and the
		/// method returns true. The return value reports whether clamping happened. coercedValue is
		/// replaced only if the conversion back succeeds, and values that cannot become double are
		/// left unchanged and return false.
		/// </summary>
		public static bool CoerceValueToRange(ref object coercedValue, double min, double max)
		{
			Type type = coercedValue.GetType();
			double number = 0.0;
			bool result = false;
			object asDouble = coercedValue;
			if (CoerceValueToType(typeof(double), ref asDouble))
			{
				number = (double)asDouble;
				if (number < min)
				{
					number = min;
					result = true;
				}
				else if (number > max)
				{
					number = max;
					result = true;
				}
				if (result)
				{
					object value = number;
					if (CoerceValueToType(type, ref value))
					{
						coercedValue = value;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// On failure this shows an error box owned by owner and returns false instead of throwing.
		/// </summary>
		public static bool CopyToClipboard(IWin32Window owner, string text)
		{
			bool succeeded = true;
			try
			{
				Clipboard.SetText(text);
				return succeeded;
			}
			catch (Exception)
			{
				succeeded = false;
				MessageBox.Show(owner, Resources.IDS_COPY_CLIPBOARD_ERROR, Resources.IDS_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return succeeded;
			}
		}

		public static bool CopyToExcel(IWin32Window owner, string data, string sheetName)
		{
			// The paste step reads from the clipboard, so it runs only if the clipboard copy
			// succeeded.
			bool succeeded = CopyToClipboard(owner, data);
			if (succeeded)
			{
				succeeded = CopyToExcel(owner, sheetName);
			}
			return succeeded;
		}

		/// <summary>
		/// Pastes the current clipboard contents into a new sheet. If Excel already has an active
		/// workbook, the sheet is added to it; otherwise a fresh workbook is created and its active
		/// sheet is used. Member calls pass an en-US culture.
		/// </summary>
		public static bool CopyToExcel(IWin32Window owner, string sheetName)
		{
			bool succeeded = true;
			object excel = null;
			object workbook = null;
			object workbooks = null;
			object sheet = null;
			object worksheets = null;
			try
			{
				CultureInfo provider = new CultureInfo("en-US");
				Type typeFromProgID = Type.GetTypeFromProgID("Excel.Application");
				excel = Activator.CreateInstance(typeFromProgID);
				object[] args = new object[1]
				{
					true
				};
				excel.GetType().InvokeMember("Visible", BindingFlags.SetProperty, null, excel, args, provider);
				workbook = excel.GetType().InvokeMember("ActiveWorkbook", BindingFlags.GetProperty, null, excel, null, provider);
				if (workbook == null)
				{
					workbooks = excel.GetType().InvokeMember("Workbooks", BindingFlags.GetProperty, null, excel, null, provider);
					workbook = workbooks.GetType().InvokeMember("Add", BindingFlags.InvokeMethod, null, workbooks, null, provider);
					sheet = workbook.GetType().InvokeMember("ActiveSheet", BindingFlags.GetProperty, null, workbook, null, provider);
				}
				else
				{
					worksheets = workbook.GetType().InvokeMember("Worksheets", BindingFlags.GetProperty, null, workbook, null, provider);
					sheet = worksheets.GetType().InvokeMember("Add", BindingFlags.InvokeMethod, null, worksheets, null, provider);
				}
				sheet.GetType().InvokeMember("Paste", BindingFlags.InvokeMethod, null, sheet, null, provider);
				args[0] = sheetName;
				// Tries sheetName first, then "sheetName 1" up to "sheetName 19". If every attempt
				// throws, the sheet keeps its default name and no error is reported.
				for (int i = 1; i < 20; i++)
				{
					try
					{
						sheet.GetType().InvokeMember("Name", BindingFlags.SetProperty, null, sheet, args, provider);
						break;
					}
					catch (Exception)
					{
					}
					args[0] = sheetName + " " + i;
				}
			}
			catch (Exception)
			{
				succeeded = false;
				MessageBox.Show(owner, Resources.IDS_COPY_EXCEL_ERROR, Resources.IDS_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			finally
			{
				// Every COM reference taken above is released whether or not an exception
				// occurred.
				if (excel != null)
				{
					Marshal.ReleaseComObject(excel);
				}
				if (workbook != null)
				{
					Marshal.ReleaseComObject(workbook);
				}
				if (workbooks != null)
				{
					Marshal.ReleaseComObject(workbooks);
				}
				if (sheet != null)
				{
					Marshal.ReleaseComObject(sheet);
				}
				if (worksheets != null)
				{
					Marshal.ReleaseComObject(worksheets);
				}
			}
			return succeeded;
		}

		/// <summary>
		/// The two arrays must have the same length; otherwise the mismatch is reported to
		/// DebugFail and the method returns false.
		/// </summary>
		public static bool CopyToExcel(IWin32Window owner, string[] data, string[] sheetNames)
		{
			if (data.Length != sheetNames.Length)
			{
				MessageSink.Sink.DebugFail(null, "Number of elements in data array must equal number of sheet names.");
				return false;
			}
			bool succeeded = true;
			object excel = null;
			object workbook = null;
			object workbooks = null;
			object sheet = null;
			object worksheets = null;
			try
			{
				CultureInfo provider = new CultureInfo("en-US");
				Type typeFromProgID = Type.GetTypeFromProgID("Excel.Application");
				excel = Activator.CreateInstance(typeFromProgID);
				object[] args = new object[1]
				{
					true
				};
				excel.GetType().InvokeMember("Visible", BindingFlags.SetProperty, null, excel, args, provider);
				workbooks = excel.GetType().InvokeMember("Workbooks", BindingFlags.GetProperty, null, excel, null, provider);
				workbook = workbooks.GetType().InvokeMember("Add", BindingFlags.InvokeMethod, null, workbooks, null, provider);
				sheet = workbook.GetType().InvokeMember("ActiveSheet", BindingFlags.GetProperty, null, workbook, null, provider);
				worksheets = workbook.GetType().InvokeMember("Worksheets", BindingFlags.GetProperty, null, workbook, null, provider);
				// Items are handled from last to first. The first item handled goes into the new
				// workbook's active sheet, and each later one goes into a sheet added with
				// Worksheets.Add. Add places a sheet before the active one by default, so the
				// sheets end up in array order.
				for (int index = data.Length - 1; index >= 0; index--)
				{
					// Each item is copied to the clipboard just before its paste. If a copy fails,
					// the loop stops and sheets already filled remain open.
					if (!CopyToClipboard(owner, data[index]))
					{
						succeeded = false;
						break;
					}
					if (sheet == null)
					{
						sheet = worksheets.GetType().InvokeMember("Add", BindingFlags.InvokeMethod, null, worksheets, null, provider);
					}
					sheet.GetType().InvokeMember("Paste", BindingFlags.InvokeMethod, null, sheet, null, provider);
					args[0] = sheetNames[index];
					for (int i = 1; i < 20; i++)
					{
						try
						{
							sheet.GetType().InvokeMember("Name", BindingFlags.SetProperty, null, sheet, args, provider);
							break;
						}
						catch (Exception)
						{
						}
						args[0] = sheetNames[index] + " " + i;
					}
					// The sheet is released and set to null after each item, which makes the next
					// pass add a new sheet.
					if (sheet != null)
					{
						Marshal.ReleaseComObject(sheet);
						sheet = null;
					}
				}
			}
			catch (Exception)
			{
				succeeded = false;
				MessageBox.Show(owner, Resources.IDS_COPY_EXCEL_ERROR, Resources.IDS_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			finally
			{
				if (excel != null)
				{
					Marshal.ReleaseComObject(excel);
				}
				if (workbook != null)
				{
					Marshal.ReleaseComObject(workbook);
				}
				if (workbooks != null)
				{
					Marshal.ReleaseComObject(workbooks);
				}
				if (sheet != null)
				{
					Marshal.ReleaseComObject(sheet);
				}
				if (worksheets != null)
				{
					Marshal.ReleaseComObject(worksheets);
				}
			}
			return succeeded;
		}

		public static MemoryStream SerializeBinary(object request)
		{
			BinaryFormatter binaryFormatter = new BinaryFormatter();
			// Simple assembly format records types with their simple assembly names, without
			// version details.
			binaryFormatter.AssemblyFormat = FormatterAssemblyStyle.Simple;
			MemoryStream memoryStream = new MemoryStream();
			binaryFormatter.Serialize(memoryStream, request);
			return memoryStream;
		}

		public static object DeSerializeBinary(MemoryStream memStream, StreamingContext context)
		{
			// The stream is rewound to the start because SerializeBinary leaves it positioned at
			// the end. It is closed afterwards, so the caller cannot reuse it.
			memStream.Position = 0L;
			BinaryFormatter binaryFormatter = new BinaryFormatter(null, context);
			binaryFormatter.AssemblyFormat = FormatterAssemblyStyle.Simple;
			object result = binaryFormatter.Deserialize(memStream);
			memStream.Close();
			return result;
		}

		public static void CenterParent(Form f, IWin32Window parent)
		{
			Win32Helpers.RECT rect = default(Win32Helpers.RECT);
			Win32Helpers.GetWindowRect(parent.Handle, ref rect);
			Rectangle rectangle = Win32Helpers.ConvertRect(rect);
			// Example: a parent at (100,100) that is 800x600 and a form that is 400x300 gives x =
			// 100 + 200 = 300 and y = 100 + 150 = 250.
			int x = rectangle.Location.X + (rectangle.Width - f.Width) / 2;
			int y = rectangle.Location.Y + (rectangle.Height - f.Height) / 2;
			f.Location = new Point(x, y);
		}

		public static void SendEvent(Delegate d, object sender)
		{
			SendEvent(d, sender, EventArgs.Empty);
		}

		/// <summary>
		/// DynamicInvoke calls every handler in the delegate's list. An exception is reported to
		/// DebugFail with the sender and stops the remaining handlers. A null delegate does
		/// nothing.
		/// </summary>
		public static void SendEvent(Delegate d, object sender, EventArgs args)
		{
			if (d != null)
			{
				try
				{
					d.DynamicInvoke(sender, args);
				}
				catch (Exception ex)
				{
					MessageSink.Sink.DebugFail(sender, ex);
				}
			}
		}

		public static bool ObjectArrayEquals(object[] one, object[] two)
		{
			// Returns true when both arguments are the same reference, including both null.
			// Otherwise the arrays are compared element by element with object.Equals.
			if (one == two)
			{
				return true;
			}
			if (one.Length != two.Length)
			{
				return false;
			}
			for (int i = 0; i < one.Length; i++)
			{
				if (!object.Equals(one[i], two[i]))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Moves the rectangle, without resizing it, so that it sits 10 pixels inside the working
		/// area. For example, a working-area right edge of 1920 and a rect right edge of 2000 shift
		/// the rect by -90. The left and top checks run last, so they win when the rect is larger
		/// than the area.
		/// </summary>
		public static void NIConstrainRectToMonitor(ref Rectangle rect)
		{
			Rectangle workingArea = Screen.GetWorkingArea(rect);
			if (rect.Right > workingArea.Right)
			{
				rect.Offset(workingArea.Right - 10 - rect.Right, 0);
			}
			if (rect.Bottom > workingArea.Bottom)
			{
				rect.Offset(0, workingArea.Bottom - 10 - rect.Bottom);
			}
			if (rect.Left < workingArea.Left)
			{
				rect.Offset(workingArea.Left + 10 - rect.Left, 0);
			}
			if (rect.Top < workingArea.Top)
			{
				rect.Offset(0, workingArea.Top + 10 - rect.Top);
			}
		}

		public static void Initialize(ulong langID)
		{
			// Only the first call takes effect. The language ID is stored before GetCulture is
			// called, because GetCulture reads it.
			if (!s_Initialized)
			{
				s_LangID = langID;
				s_Initialized = true;
				Resources.Culture = Helpers.GetCulture();
				Thread.CurrentThread.CurrentUICulture = Helpers.GetCulture();
				MessageSink sink = MessageSink.Sink;
				AppDomain.CurrentDomain.AssemblyLoad += CurrentDomain_AssemblyLoad;
			}
		}

		private static void CurrentDomain_AssemblyLoad(object sender, AssemblyLoadEventArgs args)
		{
		}

		public static string AppendLang(string _path)
		{
			string text = _path;
			// Maps the stored language ID to a three-letter suffix, so an ID of 7 turns "x" into
			// "xdeu". Unlisted IDs return the path unchanged.
			switch (s_LangID)
			{
			case 17uL:
				text += "jpn";
				break;
			case 18uL:
				text += "kor";
				break;
			case 7uL:
				text += "deu";
				break;
			case 12uL:
				text += "fra";
				break;
			case 4uL:
				text += "chs";
				break;
			}
			return text;
		}

		public static CultureInfo GetCulture()
		{
			// The stored language ID is passed as a culture identifier.
			return new CultureInfo((int)s_LangID);
		}

		public static void Serialize(Stream stream)
		{
			// Writes 12 bytes through BinaryWriter in the order mxwVersion reads them.
			BinaryWriter binaryWriter = new BinaryWriter(stream);
			binaryWriter.Write(g_MajorVersion);
			binaryWriter.Write(g_MinorVersion);
			binaryWriter.Write(g_BuildNumber);
		}

		public static mxwVersion Deserialize(Stream stream)
		{
			return new mxwVersion(stream);
		}
	}
}
