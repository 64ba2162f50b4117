using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using NationalInstruments.SignalExpress.Shared.Properties;

namespace NationalInstruments.SignalExpress.Shared
{
	/// <summary> Window calls on handles. They work through the Windows Forms controls behind the
	/// handles, so a handle that belongs to no control of this program gives 0, false or an empty
	/// rectangle.</summary>
	public static class Win32Helpers
	{
		[StructLayout(LayoutKind.Sequential)]
		public struct RECT
		{
			public int Left;
			public int Top;
			public int Right;
			public int Bottom;
		}

		/// <summary> Asks a view to size itself to its contents; a view that did so answers with a
		/// non-zero result. The id lies in the application range (WM_APP = 0x8000).</summary>
		public static readonly int s_SizeToContentsMsg = 0x8001;

		/// <summary> Hands the message to the control's window procedure and returns its result.</summary>
		public static int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam)
		{
			Control control = Control.FromHandle(hWnd);
			if (control == null)
				return 0;
			Message message = Message.Create(hWnd, msg, new IntPtr(wParam), new IntPtr(lParam));
			control.WindowTarget.OnMessage(ref message);
			return message.Result.ToInt32();
		}

		public static bool GetClientRect(IntPtr hWnd, ref RECT rect)
		{
			Control control = Control.FromHandle(hWnd);
			if (control == null)
				return false;
			rect = ToRECT(control.ClientRectangle);
			return true;
		}

		/// <summary> The window's bounds in screen coordinates.</summary>
		public static bool GetWindowRect(IntPtr hWnd, ref RECT rect)
		{
			Control control = Control.FromHandle(hWnd);
			if (control == null)
				return false;
			rect = ToRECT(control.Parent == null ? control.Bounds : control.Parent.RectangleToScreen(control.Bounds));
			return true;
		}

		public static Rectangle ConvertRect(RECT rect)
		{
			return Rectangle.FromLTRB(rect.Left, rect.Top, rect.Right, rect.Bottom);
		}

		/// <summary> The handle of the control that has the keyboard focus, or zero.</summary>
		public static IntPtr GetFocus()
		{
			foreach (Form form in Application.OpenForms)
			{
				Control control = form;
				while (control != null && !control.Focused)
				{
					Control inner = null;
					foreach (Control child in control.Controls)
					{
						if (child.ContainsFocus)
							inner = child;
					}
					control = inner;
				}
				if (control != null)
					return control.Handle;
			}
			return IntPtr.Zero;
		}

		/// <summary> Focuses the control behind the handle and returns the handle that had the focus.</summary>
		public static IntPtr SetFocus(HandleRef hWnd)
		{
			IntPtr previous = GetFocus();
			Control control = Control.FromHandle(hWnd.Handle);
			if (control != null)
				control.Focus();
			return previous;
		}

		private static RECT ToRECT(Rectangle rectangle)
		{
			RECT rect;
			rect.Left = rectangle.Left;
			rect.Top = rectangle.Top;
			rect.Right = rectangle.Right;
			rect.Bottom = rectangle.Bottom;
			return rect;
		}
	}

	/// <summary> Lets a window that is known only by its handle own a dialog.</summary>
	public class ParentWndHelper : IWin32Window
	{
		private IntPtr m_Handle;

		public ParentWndHelper(IntPtr handle)
		{
			m_Handle = handle;
		}

		public IntPtr Handle
		{
			get { return m_Handle; }
		}
	}

	/// <summary> The images of the value types (boolean, double, string, U32) and the icons
	/// that bags bring by handle.</summary>
	public static class SharedImageList
	{
		private static readonly Guid[] s_Types = { Helpers.g_LVBooleanType, Helpers.g_LVDoubleType, Helpers.g_LVStringType, Helpers.g_LVU32Type };
		private static ImageList s_GlobalImageList;

		/// <summary> Holds one image for each type, in the order of ImageIndexByType.</summary>
		public static ImageList GlobalImageList
		{
			get
			{
				if (s_GlobalImageList == null)
				{
					s_GlobalImageList = new ImageList();
					s_GlobalImageList.ColorDepth = ColorDepth.Depth32Bit;
					s_GlobalImageList.Images.Add(Resources.IDI_BOOLEAN);
					s_GlobalImageList.Images.Add(Resources.IDI_DOUBLE);
					s_GlobalImageList.Images.Add(Resources.IDI_STRING);
					s_GlobalImageList.Images.Add(Resources.IDI_U32);
				}
				return s_GlobalImageList;
			}
		}

		/// <summary> The index in GlobalImageList of the type's image, or -1.</summary>
		public static int ImageIndexByType(Guid type)
		{
			return Array.IndexOf(s_Types, type);
		}

		/// <summary> Adds the icon behind the handle to list once and returns its index; -1 for no
		/// list or no icon.</summary>
		public static int AddIcon(ImageList list, IntPtr iconHandle)
		{
			if (list == null || iconHandle == IntPtr.Zero)
				return -1;
			string key = iconHandle.ToString();
			if (!list.Images.ContainsKey(key))
				list.Images.Add(key, Icon.FromHandle(iconHandle));
			return list.Images.IndexOfKey(key);
		}
	}

	/// <summary> Switches for developers.</summary>
	public static class DebugFeatures
	{
		/// <summary> When set, object properties show their own names and texts instead of the
		/// localized ones.</summary>
		public static bool DebugOIProperties;
	}

	/// <summary> A version of the operating system, compared by number.</summary>
	public class OSVersionInfo
	{
		public static readonly OSVersionInfo Vista = new OSVersionInfo(new Version(6, 0));

		private Version m_Version;

		public OSVersionInfo(Version version)
		{
			m_Version = version;
		}

		public static bool operator <(OSVersionInfo left, OSVersionInfo right)
		{
			return left.m_Version < right.m_Version;
		}

		public static bool operator >(OSVersionInfo left, OSVersionInfo right)
		{
			return left.m_Version > right.m_Version;
		}
	}

	/// <summary> The version of the system this program runs on.</summary>
	public class OperatingSystemVersion : OSVersionInfo
	{
		public OperatingSystemVersion()
			: base(Environment.OSVersion.Version)
		{
		}
	}
}
