/*
 * A standalone Windows Forms test window that hosts an EventViewer control in the right panel of a
 * split container and drives it from a right-click context menu. The constructor runs the designer
 * setup first, then creates the viewer and docks it in Panel2. Menu actions add batches of sample
 * events, clear the list, and toggle or set viewer properties.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace NationalInstruments.SignalExpress.Plugins.StandaloneTests
{
	public class TestEventViewer : System.Windows.Forms.Form
	{
		private EventViewer m_EventViewer;
		/// <summary>
		/// Next event ID; each Test_Click raises it by six, and Clear does not reset it, so IDs
		/// keep rising across batches.
		/// </summary>
		private int m_ID;
		private ContextMenuStrip contextMenuStrip1;
		private ToolStripMenuItem Test;
		private ToolStripMenuItem clear2ToolStripMenuItem;
		private ToolStripMenuItem logEventViewerToolStripMenuItem;
		private ToolStripMenuItem showHideSummaryToolStripMenuItem;
		/// <summary>Included for designer support</summary>
		private SplitContainer m_Splitter;
		private ToolStripMenuItem shrinkLogsizeToolStripMenuItem;
		private ToolStripMenuItem testLotsOfEventsToolStripMenuItem;
		private ToolStripMenuItem invertListToolStripMenuItem;

		private System.ComponentModel.IContainer components = null;

		public TestEventViewer()
		{
			// Must run first: m_Splitter and the menu items are null until InitializeComponent
			// creates them.
			InitializeComponent();

			m_EventViewer = new EventViewer();
			// Reading Handle makes the form create its window handle if it has none yet.
			m_EventViewer.ParentWnd = Handle;
			m_EventViewer.Dock = DockStyle.Fill;
			m_Splitter.Panel2.Controls.Add(m_EventViewer);

			// InitializeComponent does not attach Click handlers for Test and Clear 2, so without
			// these two lines those items would do nothing.
			Test.Click += new System.EventHandler(Test_Click);
			clear2ToolStripMenuItem.Click += new System.EventHandler(clear2ToolStripMenuItem_Click);
			// Right-clicking the form now shows the designer-built menu.
			ContextMenuStrip = contextMenuStrip1;
		}

		private void clear2ToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			m_EventViewer.Clear();
		}

		private void Test_Click(object sender, EventArgs e)
		{
			// Six sample events cover the warning, info, data-loss, alarm and plain event types,
			// with text, HTML-file and HTML-string message kinds; timestamps are either the
			// current time or fixed dates.
			List<EventItem> events = new List<EventItem>();
			DateTime now = System.DateTime.Now;
			events.Add(new EventItem(m_ID++, 0, EventType.mxwEventWarning, now.ToString(), "DAQ", "Crazy Warning", "This is a long details string.\nIt goes on several line", MsgType.mxwMsgTypeTextString));
			events.Add(new EventItem(m_ID++, 0, EventType.mxwEventInfo, now.ToString(), "DAQmx", "Important Info!", "Error!!\n\nThis is a long details string.\nIt goes on several line", MsgType.mxwMsgTypeTextString));
			events.Add(new EventItem(m_ID++, 0, EventType.mxwEventDataLoss, now.ToString(), "DAQ", "Some Data was Lost", "Lost some data. Oh well.\nIt goes on several line", MsgType.mxwMsgTypeTextString));
			events.Add(new EventItem(m_ID++, 0, EventType.mxwEventAlarm, DateTime.Parse("11/14/2006 10:53:28.123").ToString(), "DAQmx", "Alarm! Alarm!", @"c:\tmp\test.html", MsgType.mxwMsgTypeHTMLFile));
			events.Add(new EventItem(m_ID++, 0, EventType.mxwEventInfo, DateTime.Parse("11/14/2007 10:53:28.123").ToString(), "DAQmx", "More info", "<html><head><title>Untitled Document</title></head><body><p>[1/22/04]<BR>Renovated site with a focus on increasing the level of 'me-ness.' This includes the addition of a lists page, for all things required in life, and a philosophy page, for organizing the voices in my head, and relegating my failed 'Make me rich' project to the historical archives. I also managed to dredge up the first web page I created in high school to give all this a historical background. If you think my site is terrible, you can now see how bad it used to be. </p><p>[9/5/03] <br>", MsgType.mxwMsgTypeHTMLString));
			events.Add(new EventItem(m_ID++, 0, EventType.mxwEvent, DateTime.Parse("11/14/2006 10:53:28").ToString(), "", "Event yo", "Details string", MsgType.mxwMsgTypeTextString));

			m_EventViewer.AddEvents(events);
		}

		private void logEventViewerToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
		}

		private void showHideSummaryToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			m_EventViewer.ShowSummary = !m_EventViewer.ShowSummary;
		}

		private void shrinkLogsizeToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			m_EventViewer.LogSize = 10;
		}

		private void testLotsOfEventsToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			// 200 batches of six add 1200 events and advance m_ID by 1200.
			for (int i = 0; i < 200; i++)
				Test_Click(this, EventArgs.Empty);
		}

		private void invertListToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			m_EventViewer.InvertList = !m_EventViewer.InvertList;
		}
	
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose; base.Dispose also
			// disposes child controls, including the viewer in Panel2.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.Test = new System.Windows.Forms.ToolStripMenuItem();
			this.clear2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.logEventViewerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.showHideSummaryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.shrinkLogsizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.testLotsOfEventsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.m_Splitter = new System.Windows.Forms.SplitContainer();
			this.invertListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenuStrip1.SuspendLayout();
			this.m_Splitter.SuspendLayout();
			this.SuspendLayout();
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Test,
            this.clear2ToolStripMenuItem,
            this.logEventViewerToolStripMenuItem,
            this.showHideSummaryToolStripMenuItem,
            this.shrinkLogsizeToolStripMenuItem,
            this.testLotsOfEventsToolStripMenuItem,
            this.invertListToolStripMenuItem});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.ShowImageMargin = false;
			this.contextMenuStrip1.Size = new System.Drawing.Size(148, 180);
			// 
			// Test
			// 
			this.Test.Name = "Test";
			this.Test.Size = new System.Drawing.Size(147, 22);
			this.Test.Text = "Test";
			// 
			// clear2ToolStripMenuItem
			// 
			this.clear2ToolStripMenuItem.Name = "clear2ToolStripMenuItem";
			this.clear2ToolStripMenuItem.Size = new System.Drawing.Size(147, 22);
			this.clear2ToolStripMenuItem.Text = "Clear 2";
			// 
			// logEventViewerToolStripMenuItem
			// 
			this.logEventViewerToolStripMenuItem.Name = "logEventViewerToolStripMenuItem";
			this.logEventViewerToolStripMenuItem.Size = new System.Drawing.Size(147, 22);
			this.logEventViewerToolStripMenuItem.Text = "Log Event Viewer";
			this.logEventViewerToolStripMenuItem.Click += new System.EventHandler(this.logEventViewerToolStripMenuItem_Click);
			// 
			// showHideSummaryToolStripMenuItem
			// 
			this.showHideSummaryToolStripMenuItem.Name = "showHideSummaryToolStripMenuItem";
			this.showHideSummaryToolStripMenuItem.Size = new System.Drawing.Size(147, 22);
			this.showHideSummaryToolStripMenuItem.Text = "Show/Hide Summary";
			this.showHideSummaryToolStripMenuItem.Click += new System.EventHandler(this.showHideSummaryToolStripMenuItem_Click);
			// 
			// shrinkLogsizeToolStripMenuItem
			// 
			this.shrinkLogsizeToolStripMenuItem.Name = "shrinkLogsizeToolStripMenuItem";
			this.shrinkLogsizeToolStripMenuItem.Size = new System.Drawing.Size(147, 22);
			this.shrinkLogsizeToolStripMenuItem.Text = "Shrink logsize";
			this.shrinkLogsizeToolStripMenuItem.Click += new System.EventHandler(this.shrinkLogsizeToolStripMenuItem_Click);
			// 
			// testLotsOfEventsToolStripMenuItem
			// 
			this.testLotsOfEventsToolStripMenuItem.Name = "testLotsOfEventsToolStripMenuItem";
			this.testLotsOfEventsToolStripMenuItem.Size = new System.Drawing.Size(147, 22);
			this.testLotsOfEventsToolStripMenuItem.Text = "Test Lots of Events";
			this.testLotsOfEventsToolStripMenuItem.Click += new System.EventHandler(this.testLotsOfEventsToolStripMenuItem_Click);
			// 
			// m_Splitter
			// 
			this.m_Splitter.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_Splitter.Location = new System.Drawing.Point(0, 0);
			this.m_Splitter.Name = "m_Splitter";
			this.m_Splitter.Size = new System.Drawing.Size(549, 434);
			this.m_Splitter.SplitterDistance = 183;
			this.m_Splitter.TabIndex = 1;
			// 
			// invertListToolStripMenuItem
			// 
			this.invertListToolStripMenuItem.Name = "invertListToolStripMenuItem";
			this.invertListToolStripMenuItem.Size = new System.Drawing.Size(147, 22);
			this.invertListToolStripMenuItem.Text = "InvertList";
			this.invertListToolStripMenuItem.Click += new System.EventHandler(this.invertListToolStripMenuItem_Click);
			// 
			// TestEventViewer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(549, 434);
			this.Controls.Add(this.m_Splitter);
			this.Name = "TestEventViewer";
			this.Text = "TestEventViewer";
			this.contextMenuStrip1.ResumeLayout(false);
			this.m_Splitter.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
