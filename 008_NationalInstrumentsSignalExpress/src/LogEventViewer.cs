/*
 * An event viewer whose rows show each event's type, time and details. It sets InvertList and adds
 * two menu items to the list's context menu.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace NationalInstruments.SignalExpress.Plugins
{
	public class LogEventViewer : EventViewer
	{
		public LogEventViewer()
			: base()
		{
			InitializeComponent();
			InvertList = true;
		}

		protected override void AddColumns()
		{
			// These three columns set the order that the text and subitems in GetListViewItem must
			// follow.
			this.ListView.Columns.Add(Properties.Resources.IDS_EVENT_TYPE, 115);
			this.ListView.Columns.Add(Properties.Resources.IDS_EVENT_TIME, 137);
			this.ListView.Columns.Add(Properties.Resources.IDS_EVENT_DETAILS, 95);
		}

		
		protected override void InitializeContextMenu()
		{
			ListView.ContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[]
							{
								this.m_ViewOnlyMenuItem,
								this.m_CopyParent	
							});

		}



		protected override void ShowEventDetails(EventItem item)
		{
		}

		protected override ListViewItem GetListViewItem(EventItem item)
		{
			string eventTypeAsString = item.EventTypeAsString();
			// Name holds the event ID as text, which keyed ListView lookups match. Tag keeps the
			// EventItem so it can be read back from a selected row. The tooltip is the item's
			// ToString.
			return new System.Windows.Forms.ListViewItem(eventTypeAsString, EventTypeToImageIndex(item.Type)) {Name = item.ID.ToString(), Tag = item, SubItems = {item.Timestamp, item.Details}, ToolTipText = item.ToString()};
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
			this.SuspendLayout();
			// 
			// LogEventViewer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "LogEventViewer";
			this.Size = new System.Drawing.Size(368, 304);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
	}
}
