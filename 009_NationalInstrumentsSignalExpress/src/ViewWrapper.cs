/*
 * A user control that fills itself with an ActiveX window wrapper, points it at a native window
 * handle and can ask that window to size itself to its content.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NationalInstruments.SignalExpress.Shared
{
	public partial class ViewWrapper : UserControl
	{
		private int m_HWnd;

		public ViewWrapper()
		{
			InitializeComponent();
		}

		public void SwitchTo(int hwnd)
		{
			// m_HWnd starts at 0, so a first call of SwitchTo(0) changes nothing.
			if (m_HWnd == hwnd)
				return;

			Text = "ViewWrapper:" + hwnd;
			m_HWnd = hwnd;
			this.m_View.SwitchTo(hwnd);
		}


		/// <summary>
		/// Returns 1 with the window's client rectangle when the window handles the
		/// size-to-contents message, otherwise 0 with an empty rectangle.
		/// </summary>
		public int SizeToContent(out System.Drawing.Rectangle rect)
		{
			rect = new System.Drawing.Rectangle();

			IntPtr hWnd = new IntPtr(m_HWnd);

			// A handle of 0 means no window has been switched to yet, so no message is sent.
			if (m_HWnd != 0 && Win32Helpers.SendMessage(hWnd, Win32Helpers.s_SizeToContentsMsg, 0, 0) != 0)
			{
				Win32Helpers.RECT rcClient;
				rcClient = new Win32Helpers.RECT();
				Win32Helpers.GetClientRect(hWnd, ref rcClient);

				rect = Win32Helpers.ConvertRect(rcClient);

				return 1;
			}

			return 0;
		}
	}
}
