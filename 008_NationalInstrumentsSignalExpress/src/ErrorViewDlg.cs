/*
 * Hosts an error list view in a resizable tool window that is hidden rather than destroyed, so the
 * same instance can be shown again. The view's own Close button and a user close of the window
 * both hide the form, unless Debug is set, in which case a user close goes ahead. Setting Debug to
 * true also attaches a context menu whose Demo1 entry fills the view with four sample events,
 * building one tree node per event with CreateNode and passing them all to SetNodes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using NationalInstruments.SignalExpress.Plugins.Properties;


namespace NationalInstruments.SignalExpress.Plugins
{
    public partial class ErrorViewDlg : Form
    {
        public ErrorViewDlg()
        {
            InitializeComponent();
            // This must come after InitializeComponent, because m_ErrorView only exists once that
            // call has run.
            this.m_ErrorView.Close.Click += new EventHandler(Close_Click);
        }

        private bool m_Debug = false;
        internal bool Debug
        {
            get { return m_Debug; }
            set 
            {
                m_Debug = value;
                // Only true attaches the menu; setting false later leaves the menu in place and
                // only changes how closing behaves.
                if (value)
                {
                    this.m_ErrorView.ContextMenuStrip = this.m_ContextMenu;
                }
            }
        }
        void Close_Click(object sender, EventArgs e)
        {
            this.Hide();
        }

        private void ErrorViewDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closes with any other reason, such as application shutdown, are not cancelled.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                if (!Debug)
                {
                    this.Hide();
                    e.Cancel = true;
                }
            }
        }

        private void m_Demo1_Click(object sender, EventArgs e)
        {
            // A new subscription is added on every click, so after several clicks the handler runs
            // once for each of them.
            m_ErrorView.GoToItemSource += new EventItem.GoToEventSourceHandler(m_ErrorView_GoToItemSource);

            List<EventItem> items = new List<EventItem>();
            items.Add(new EventItem(1, 17, EventType.mxwEventWarning, "Today 1:30", "DAQ", "Crazy Warning",
                "This is a long details string.\nIt goes on several line", MsgType.mxwMsgTypeTextString));
            items.Add(new EventItem(2, 55, EventType.mxwEventInfo, "Today 2:30", "DAQmx", "Important Info!",
                "Error!!\n\nThis is a long details string.\nIt goes on several line", MsgType.mxwMsgTypeTextString));
            items.Add(new EventItem(5, 0, EventType.mxwEventInfo, "11/14/2006 10:53:29", "DAQmx", "More info",
                "<html><head><title>Untitled Document</title></head><body>" +
                "<p>[1/22/04]<BR>Renovated site with a focus on increasing the level of 'me-ness.' This includes the " +
                "addition of a lists page, for all things required in life, and a philosophy page, for organizing the voices in my " +
                "head, and relegating my failed 'Make me rich' project to the historical archives. I also managed to dredge up the first web page " +
                "I created in high school to give all this a historical background. If you think my site is terrible, you can now see how bad it used to be. " +
                "</p><p>[9/5/03] <br>", MsgType.mxwMsgTypeHTMLString));
            items.Add(new EventItem(6, 0, EventType.mxwEventError, "11/14/2006 10:53:29", "DAQmx", "SuperBad Error",
                "<P>Error batman!</P><P>ERROR!</P>", MsgType.mxwMsgTypeHTMLString));

            mxwItem source = new mxwItem();
            source.Name = "Create Signal";
            source.Unknown = 72;
            // Only the first sample event gets a source item.
            items[0].SourceItems.Add(source);

            List<TreeNode> nodes = new List<TreeNode>();
            foreach (EventItem item in items)
            {
                nodes.Add(m_ErrorView.CreateNode(item));
            }
            // All nodes are built first and then handed over in a single call.
            m_ErrorView.SetNodes(nodes);
        }

        void m_ErrorView_GoToItemSource(object sender, long srcUnknown)
        {

        }

        public ErrorView ErrorView
        {
            get
            {
                return m_ErrorView;
            }
            set
            {
                // This only replaces the field; the control already added to Controls and the
                // Close subscription still belong to the view created in InitializeComponent.
                m_ErrorView = value;
            }
        }
    }
}
