// Stand-in for the host program's window-wrapper control (AxExpressWorkbenchControls, an ActiveX wrapper
// of the host workbench, which is not rebuilt here): a plain control that shows, filling itself, the one
// child window whose handle SwitchTo names and hides the one shown before. Windows are found through
// Control.FromHandle, so only windows of this program can be shown.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace AxExpressWorkbenchControls
{
	public class AxexwbWndWrapper : Control, ISupportInitialize
	{
		AxHost.State m_OcxState;
		Control m_View;

		/// <summary>
		/// The saved state of the host's control; kept only.
		/// </summary>
		public AxHost.State OcxState
		{
			get { return m_OcxState; }
			set { m_OcxState = value; }
		}

		/// <summary>
		/// 0, or a handle that names no window of this program, leaves the wrapper empty.
		/// </summary>
		public void SwitchTo(int hwnd)
		{
			Control view = hwnd == 0 ? null : Control.FromHandle(new IntPtr(hwnd));
			if (m_View != null && m_View != view)
				m_View.Hide();
			m_View = view;
			if (view == null)
				return;
			if (view.Parent != this)
				Controls.Add(view);
			view.Dock = DockStyle.Fill;
			view.Show();
			view.BringToFront();
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}
