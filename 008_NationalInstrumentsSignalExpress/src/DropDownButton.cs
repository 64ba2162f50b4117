/*
 * A check box drawn as a button that, while IsDropDown is set, opens its context menu just below
 * itself on click and paints a glyph near its right edge. AutoCheck is off, so the checked look is
 * driven only by the menu: OnClick checks the box when it opens the menu, and the menu's Closed
 * handler unchecks it. Menu items are reached through Items. Clicks on them are passed on through
 * ItemClicked with the menu's own sender and arguments.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace NationalInstruments.SignalExpress.Plugins
{
	public class DropDownButton : CheckBox
	{
		public DropDownButton()
			:
			base()
		{
			InitializeComponent();
			IsDropDown = true;
			this.Appearance = Appearance.Button;
			this.AutoCheck = false;
			m_DropDown.Closed += new ToolStripDropDownClosedEventHandler(m_DropDown_Closed);
			m_DropDown.ItemClicked += new ToolStripItemClickedEventHandler(m_DropDown_ItemClicked);
		}

		/// <summary>
		/// Setting it re-aligns the text and invalidates the control, so the next OnPaint adds or
		/// drops the glyph.
		/// </summary>
		public bool IsDropDown
		{
			get
			{
				return m_IsDropDown;
			}
			set
			{
				m_IsDropDown = value;
				if (value)
				{
					this.TextAlign = ContentAlignment.MiddleLeft;
				}
				else
				{
					this.TextAlign = ContentAlignment.MiddleCenter;
				}
				this.Invalidate();
			}
		}

		public override Size GetPreferredSize(Size proposedSize)
		{
			Size size = base.GetPreferredSize(proposedSize);
			// Adds 10 pixels of width to whatever size the base reports.
			size.Width += 10;
			return size;
		}

		private bool m_IsDropDown;

		public ToolStripItemCollection Items
		{
			get
			{
				return m_DropDown.Items;
			}
		}

		public event ToolStripItemClickedEventHandler ItemClicked;

		private void m_DropDown_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			if (ItemClicked != null)
				ItemClicked(sender, e);
		}

		private void m_DropDown_Closed(object sender, ToolStripDropDownClosedEventArgs e)
		{
			this.Checked = false;
		}

		protected override void OnClick(EventArgs e)
		{
			// base.OnClick runs first, so Click handlers see the box unchecked before the menu
			// opens.
			base.OnClick(e);

			if (IsDropDown)
			{
				this.Checked = true;
				m_DropDown.Show(this, this.ClientRectangle.Left, this.ClientRectangle.Bottom);
			}
		}

		protected override void OnPaint(PaintEventArgs pevent)
		{
			base.OnPaint(pevent);
			if (IsDropDown)
			{
				// The font is created on each paint and disposed after drawing. Brushes.Black is a
				// shared system brush and is not disposed.
				Font font = new Font("Webdings", 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(2)));
				Brush brush = System.Drawing.Brushes.Black;
				// The position comes from the button's bounds: 18 pixels left of its right edge and
				// 2 below its top.
				System.Drawing.Point point = new System.Drawing.Point(this.ClientRectangle.Right - 18, this.ClientRectangle.Top + 2);
				pevent.Graphics.DrawString("6", font, brush, point);
				font.Dispose();
			}

		}

		#region Component Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.m_DropDown = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.SuspendLayout();
			// 
			// contextMenuStrip1
			// 
			this.m_DropDown.Name = "contextMenuStrip1";
			this.m_DropDown.Size = new System.Drawing.Size(61, 4);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion

		System.Windows.Forms.ContextMenuStrip m_DropDown;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
	}
}
