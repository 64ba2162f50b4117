/*
 * Hosts one swappable data viewer in a form for trying it out against a task, a block and signals
 * set up at construction. Each Create submenu handler builds a viewer and passes it to Initialize,
 * which disposes the previous viewer, applies saved defaults, binds the new viewer's Info to the
 * property grid and wires its events. SetNumSignals fills the viewer with generated signals and
 * starts a timer whose ticks give every signal fresh example data. The Serialize and Deserialize
 * items and the viewer's SaveProperties event share one temp file, and most menu handlers need a
 * viewer created first.
 */
#pragma warning disable 1591
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;
using System.ComponentModel.Design;
using NationalInstruments.SignalExpress.Shared;
using System.Runtime.InteropServices;
using System.Drawing;
namespace NationalInstruments.SignalExpress.Plugins
{
    public partial class TestViewers : Form
    {
        /// <summary>
        /// Null until the first Create menu choice calls Initialize; the timer tick and the
        /// ShowSize, SetNumSignals, Serialize and Deserialize handlers all dereference it.
        /// </summary>
        DataView m_Viewer;
        mxwTask m_Task;
        mxwBlock m_Block;
        mxwPropertyGrid m_PropertyGrid;
        PropertyView m_PropertyView;
        /// <summary>
        /// Last bytes written by the Serialize item; the Deserialize item reads the temp file only
        /// while this is still null.
        /// </summary>
        private byte[] m_SerializedData;
        /// <summary>
        /// Filled by the viewer's SaveProperties event and applied to every viewer that Initialize
        /// builds afterwards.
        /// </summary>
        private byte[] m_DefaultData = null;
        subViewerAddSignal m_AddSignalsForm;
        System.Windows.Forms.Timer m_UpdateTimer;
        private Guid m_OwningViewID = Guid.NewGuid();
        /// <summary>Where Serialize and SaveProperties write the viewer's settings.</summary>
        static readonly string s_SettingsFile = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "t.tmp");
        
        public TestViewers()
        {
            InitializeComponent();

            m_AddSignalsForm = new subViewerAddSignal();
            // Passing components puts the timer in the container that Dispose releases, so it is
            // disposed with the form; it stays stopped until SetNumSignals starts it.
            m_UpdateTimer = new Timer(components);
            m_UpdateTimer.Tick += new EventHandler(m_UpdateTimer_Tick);

            m_Task = TaskManager.Manager.GetTask(5);
            // This block supplies every signal the form creates, through its GetData method.
            m_Block = m_Task.GetBlock(12, "Create Signal", new Guid("{E4183DB7-DABB-47c5-AD80-06CEE3A4E09B}"), Guid.NewGuid(), 12);
            mxwData data = m_Block.GetData(0, "Dev1_ai0", Helpers.g_LVDoubleType, Guid.NewGuid(), 0);
            m_PropertyGrid = new mxwPropertyGrid();
            m_PropertyGrid.Init(m_Task);
            // Registers the grid under the PropertyGrid type so code holding the task's service
            // container can look it up.
            m_Task.ServiceContainer.AddService(typeof(PropertyGrid), m_PropertyGrid);

            m_PropertyView = new PropertyView();
            m_PropertyView.Init(m_Task.Unknown);
            m_PropertyView.Dock = DockStyle.Right;
            Controls.Add(m_PropertyView);
            // Gives the property view the same context menu that a right-click on the viewer
            // opens.
            m_PropertyView.ContextMenuStrip = contextMenuStrip1;
        }

        /// <summary>
        /// Runs at the interval set by SetNumSignals; each tick replaces every signal's value with
        /// new random example data, then notifies the viewer once after the loop rather than once
        /// per signal.
        /// </summary>
        void m_UpdateTimer_Tick(object sender, EventArgs e)
        {
            System.Diagnostics.Stopwatch s = new System.Diagnostics.Stopwatch();
            s.Start();
            foreach (mxwData signal in m_Viewer.Info.Signals.List)
            {
                signal.Value = signal.GetExampleData();
            }
            m_Viewer.DataChanged();
        }

        void m_PropertyView_Click(object sender, EventArgs e)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void Initialize(DataView viewer, Type subType)
        {
            Initialize(viewer, subType, System.Windows.Forms.Orientation.Horizontal);
        }

        /// <summary>
        /// Replaces the current viewer. A non-null subType requires viewer to be a DataView1OrN.
        /// Defaults saved by the last SaveProperties are applied before Info is checked, so
        /// CreateInfo runs only if deserialization left Info null.
        /// </summary>
        public void Initialize(DataView viewer, Type subType, Orientation orientation)
        {
            // Removing before disposing keeps the form's control list free of a disposed control.
            if (m_Viewer != null)
            {
                this.Controls.Remove(m_Viewer);
                m_Viewer.Dispose();
            }

            m_Viewer = viewer;
            m_Viewer.Task = m_Task;            
         
            if (subType != null)
            {
                DataView1OrN container = m_Viewer as DataView1OrN;
                container.ViewerType = subType;
                container.Info.OwningView = OwningView.GetView(m_OwningViewID);
            }

            if (m_DefaultData != null)
            {
                m_Viewer.Deserialize(m_DefaultData, true);
            }

            if (m_Viewer.Info == null)
            {
                m_Viewer.Info = m_Viewer.CreateInfo();
            }
            
            m_Viewer.Dock = DockStyle.Fill;
            m_Viewer.MouseClick += new MouseEventHandler(m_Viewer_MouseClick);
            m_Viewer.SaveProperties += new EventHandler(m_Viewer_SaveProperties);
            this.Controls.Add(m_Viewer);
            // Index 0 puts the viewer at the front of the z-order, which WinForms docks last, so
            // its Fill takes only the space left beside the right-docked property view.
            this.Controls.SetChildIndex(m_Viewer, 0);

            // Points the property grid at the new viewer's Info, so edits made there go to this
            // viewer.
            m_PropertyGrid.SetSelectedObjects(m_Viewer.Observer, new object[] { m_Viewer.Info }, false, m_Viewer);
            m_Viewer.Observer.ValueChanged += new EventHandler(Observer_ValueChanged);
        }

        void m_Viewer_SaveProperties(object sender, EventArgs e)
        {
            // Keeps the bytes for later Initialize calls and also writes them to the file the
            // Serialize item uses, replacing whatever it held.
            m_Viewer.Serialize(out m_DefaultData);
            System.IO.File.WriteAllBytes(s_SettingsFile, m_DefaultData);
        }

        void m_Viewer_MouseClick(object sender, MouseEventArgs e)
        {
            // Only the right button opens the menu; other clicks are ignored.
            if (e.Button == MouseButtons.Right)
            {
                contextMenuStrip1.Show(e.Location);
            }
        }

        void Observer_ValueChanged(object sender, System.EventArgs e)
        {            
        }

        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Size is: " + m_Viewer.Size);
        }

        private void setNumSignalsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Signals are rebuilt only when the dialog returns OK; Cancel leaves the current
            // signals and timer as they are.
            if (m_AddSignalsForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                List<mxwData> signals = new List<mxwData>();
                Guid type = m_AddSignalsForm.DataType;
                for (int i = 0; i < m_AddSignalsForm.NumSignals; i++)
                {
                    // Each call passes a new Guid, so GetData always creates a fresh data object
                    // instead of reusing one; for NumSignals 3 the names are Dev1_ai0, Dev1_ai1
                    // and Dev1_ai2 with Unknown 0, 1 and 2, and zero gives an empty list.
                    mxwData signal = m_Block.GetData(i, "Dev1_ai" + i, type, Guid.NewGuid(), 0);
                    signal.Value = signal.GetExampleData();
                    signals.Add(signal);
                }

                // Replaces the viewer's signal set with the new list, which each timer tick then
                // walks.
                m_Viewer.Info.SetData(signals);
                m_Viewer.Focus();
                // UpdateRate is in seconds, so 0.25 gives 250 ms. The dialog holds it to at least
                // 0.001, so the interval is not below 1 ms.
                m_UpdateTimer.Interval = (int)(1000 * m_AddSignalsForm.UpdateRate);
                m_UpdateTimer.Start();
            }
        }

        private void serializeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_Viewer.Serialize(out m_SerializedData);
            System.IO.File.WriteAllBytes(s_SettingsFile, m_SerializedData);
        }

        private void deserializeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Falls back to the file only when nothing was serialized in this session, so it may
            // hold a SaveProperties result or data from an earlier run.
            if (m_SerializedData == null)
            {
                m_SerializedData = System.IO.File.ReadAllBytes(s_SettingsFile);
            }
            // Passes false here, whereas Initialize passes true when it applies the saved
            // defaults.
            m_Viewer.Deserialize(m_SerializedData, false);
        }

        private void gaugeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Gauge, meter, thermometer, tank, large display, LED and slider all use the
            // DataView1OrN container with a subtype; waveform and table pass null and skip the
            // container step in Initialize.
            Initialize(new DataView1OrN(), typeof(mswGauge));
        }

        private void meterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Initialize(new DataView1OrN(), typeof(mswMeter));
        }

        private void thermometerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Initialize(new DataView1OrN(), typeof(mswThermometer));
        }

        private void tankToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Initialize(new DataView1OrN(), typeof(mswTank));
        }


        private void waveformToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // No subtype, so Initialize does not treat this viewer as a DataView1OrN.
            Initialize(new GraphDataView(), null);

        }

        private void largeDisplayToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Initialize(new DataView1OrN(), typeof(LargeDataView));
        }

        private void lEDsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Initialize(new DataView1OrN(),typeof(mswLED));
        }

        private void sliderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Initialize(new DataView1OrN(),typeof(mswSlideViewer));
        }

        private void tableViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Initialize(new TableView(), null);
        }
    }
}
#pragma warning restore 1591
