/*
 * Shows the details of one EventItem in an embedded browser control. A user close hides the form
 * instead of closing it, and the caller sets where it appears.
 */
using System.Windows.Forms;

using NationalInstruments.SignalExpress.Plugins.Properties;

namespace NationalInstruments.SignalExpress.Plugins
{
    public partial class EventDetails : Form
    {
        public EventDetails()
        {
            InitializeComponent();
            // This replaces the title set in InitializeComponent.
            this.Text = Resources.IDS_EVENT_DLG_TITLE;
            this.StartPosition = FormStartPosition.Manual;
        }

        /// <summary>
        /// Hide self
        /// </summary>
        private void EventDetails_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                this.Hide();
                e.Cancel = true;
            }
        }
        /// <summary>
        /// The form stores no copy; reads and writes go straight to the browser control.
        /// </summary>
        public EventItem Item
        {
            get { return m_TextForm.Item; }
            set { m_TextForm.Item = value; }
        }
    }
}
