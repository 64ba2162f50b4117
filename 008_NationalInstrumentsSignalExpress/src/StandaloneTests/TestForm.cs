/*
 * Builds a maximized test window with a channel view and a property view side by side, both bound
 * to one task taken from the task manager, and fills the channel view with generated demo
 * hardware. Context-menu items added in InitDemoOptions start each action. The demo items build
 * PropertyBag trees of devices and channels with GetDemoDev and GetDemoChannel, run them through
 * PropertyBag.MergeLists, and pass them to the channel view's tables. The shared-variable item
 * creates and writes network variables, then switches the view. InitDemo and InitDMMDemo share the
 * m_AllChannels list, and the m_AlternateDemo flag changes how InitDMMDemo treats it.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using NationalInstruments.UI.WindowsForms;

using NationalInstruments.SignalExpress.Shared;
using NationalInstruments.NetworkVariable;
using NationalInstruments.Restricted;
using System.Collections.Generic;
using System.Reflection;

namespace NationalInstruments.SignalExpress.Plugins.StandaloneTests
{
	public class TestForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Creates the variables TestVar and TestWaveVar in process TestProc through
		/// DotNetCSHelpers and builds two 50-sample waveforms. It then opens a buffered writer on
		/// TestVar, writes one value and disconnects. Connect has to come before WriteValue, and
		/// each call opens and closes its own connection.
		/// </summary>
		private void WriteVariableTest()
		{
            Stopwatch sw = new Stopwatch();
            sw.Start();

            ServerVariableInfo singleVar = DotNetCSHelpers.CreateVariable("TestProc", "TestVar", true, false);

            sw.Reset();
            ServerVariableInfo waveVar = DotNetCSHelpers.CreateVariable("TestProc", "TestWaveVar", true, false);
            sw.Reset();
            AnalogWaveform<double>[] wft0 = new AnalogWaveform<double>[2]; // for testing
            AnalogWaveform<double> wf = new AnalogWaveform<double>(50);
            AnalogWaveform<double> wf2 = new AnalogWaveform<double>(50);
            // A TimeSpan built from 1 is one tick, so both waveforms get a regular sample interval
            // of one tick.
            wf.Timing = WaveformTiming.CreateWithRegularInterval(new TimeSpan(1), new DateTime());
            wf2.Timing = WaveformTiming.CreateWithRegularInterval(new TimeSpan(1), new DateTime());
            wft0[0] = wf;
            wft0[1] = wf2;

            // Asks the waveform for its IAnalogWaveformService through IServiceProvider; the `as`
            // cast leaves wp null if that service is not provided.
            IAnalogWaveformService<double[]> wp = ((IServiceProvider)wf).GetService(typeof(IAnalogWaveformService<double[]>)) as IAnalogWaveformService<double[]>;

            Type wfType = wf.GetType();
            Type wftArrayType = wfType.MakeArrayType();
            // Array types expose a constructor that takes one int length. Invoking it with 2 gives
            // a two-element AnalogWaveform<double>[] whose slots are null, built from the runtime
            // type instead of the static one used for wft0.
            ConstructorInfo dynCtor = wftArrayType.GetConstructor(new Type[] { typeof(int) });
            Array wftArray = dynCtor.Invoke(new object[] { 2 }) as Array;

            // The writer is typed on object, so any boxed value can be written; here the double
            // 5.3 goes to TestVar in TestProc on the local machine.
            NetworkVariableBufferedWriter<object> writer = new NetworkVariableBufferedWriter<object>("\\\\localhost\\TestProc\\TestVar");
            sw.Reset();
            writer.Connect();
            sw.Reset();
            writer.WriteValue(5.3);
            sw.Reset();
            writer.Disconnect();
		}

		public TestForm()
		{

			InitializeComponent();
            m_Browser = new Browser();

            // Removes TestProc at start-up; WriteVariableTest later creates its variables in that
            // process again.
            DotNetCSHelpers.DeleteProcess("TestProc");
			WindowState = System.Windows.Forms.FormWindowState.Maximized;

            mxwPropertyGrid grid1 = new mxwPropertyGrid();
            grid1.Dock = DockStyle.Fill;

            m_Task = TaskManager.Manager.GetTask(3);
            // The grid is initialised with the task, then registered in the task's service
            // container under the PropertyGrid type, so code holding the task can look it up by
            // that type.
            grid1.Init(m_Task);

            m_Task.ServiceContainer.AddService(typeof(PropertyGrid), grid1);

            m_PropertyView = new PropertyView();
            // The property view is bound to the task's Unknown member, not to the task object
            // itself.
            m_PropertyView.Init(m_Task.Unknown);

            m_ChannelView = new ChannelView();
            m_ChannelView.Dock = DockStyle.Fill;

            m_SplitContainer = new SplitContainer();
            m_SplitContainer.Panel1.Controls.Add(m_ChannelView);
            m_SplitContainer.Panel2.Controls.Add(m_PropertyView);
            m_SplitContainer.Dock = DockStyle.Fill;

            Controls.Add(m_SplitContainer);

            // Set after the container is docked and added to the form; the channel view in Panel1
            // gets 500 pixels.
            m_SplitContainer.SplitterDistance = 500;

            m_ChannelView.Observer = m_Task.Observer;
            m_ChannelView.PropertyGrid = grid1;
            // The shared-variable table browses through the task's SharedVarManager.
            m_ChannelView.Task = m_Task;
            m_ChannelView.SharedVarTable.Dock = DockStyle.Fill;

            // Has to run after m_ChannelView exists, because it adds items to the context menus of
            // the channel view's hardware and shared-variable tables.
            InitDemoOptions();
		}

		internal void InitDemoOptions()
		{
            this.dMMDemoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dMMDemoToolStripMenuItem.Name = "dMMDemoToolStripMenuItem";
            this.dMMDemoToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
            this.dMMDemoToolStripMenuItem.Text = "DMM Demo";
            this.dMMDemoToolStripMenuItem.Click += new System.EventHandler(this.dMMDemoToolStripMenuItem_Click);
			
            this.demoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.demoToolStripMenuItem.Name = "demoToolStripMenuItem";
            this.demoToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
            this.demoToolStripMenuItem.Text = "Demo";
            // The "Demo" item routes to m_ChannelsButton_Click, which builds the flat layout
            // through InitDemo(true).
            this.demoToolStripMenuItem.Click += new System.EventHandler(this.m_ChannelsButton_Click);

            ToolStripMenuItem alternateDemo = new ToolStripMenuItem();
            alternateDemo.Text = "Alternate Channel View";
            alternateDemo.Click += new EventHandler(alternateView_Click);
            
            this.m_SharedVarViewItem = new ToolStripMenuItem();
            this.m_SharedVarViewItem.Text = "Shared Vars";
            this.m_SharedVarViewItem.Click += new EventHandler(m_SharedVarViewItem_Click);

            ToolStripMenuItem addMachineItem = new ToolStripMenuItem();
            addMachineItem.Text = "Add machine";
            addMachineItem.Click += new EventHandler(addMachine_Click);

            ToolStripMenuItem removeMachineItem = new ToolStripMenuItem();
            removeMachineItem.Text = "Remove machine";
            removeMachineItem.Click += new EventHandler(removeMachine_Click);
			
            // The four demo items go on the hardware grid's menu; the add and remove machine items
            // go only on the shared-variable table's menu.
            this.m_ChannelView.HWTable.DataGrid.ContextMenuStrip.Items.Add(dMMDemoToolStripMenuItem);
            this.m_ChannelView.HWTable.DataGrid.ContextMenuStrip.Items.Add(demoToolStripMenuItem);
            this.m_ChannelView.HWTable.DataGrid.ContextMenuStrip.Items.Add(alternateDemo);
            this.m_ChannelView.HWTable.DataGrid.ContextMenuStrip.Items.Add(m_SharedVarViewItem);

            this.m_ChannelView.SharedVarTable.ContextMenuStrip.Items.Add(addMachineItem);
            this.m_ChannelView.SharedVarTable.ContextMenuStrip.Items.Add(removeMachineItem);
		}

        /// <summary>
        /// The flag is true only while InitDMMDemo runs. In that mode the list is not cleared, so
        /// each click appends DMM1 and DMM2 again, and DMM2 (devNumber = 2) is moved to the "Other" view.
        /// </summary>
        void alternateView_Click(object sender, EventArgs e)
        {
            m_AlternateDemo = true;
            InitDMMDemo();
            // The flag is reset before the view switch, so later "DMM Demo" clicks clear the list
            // again.
            m_AlternateDemo = false;
            m_ChannelView.VisibleViewType = "Other";
        }

        void addMachine_Click(object sender, EventArgs e)
        {
            // The dialog returns a MachineName only when closed with OK; it is disposed whatever
            // the result.
            AddMachine dialog = new AddMachine();
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                m_ChannelView.SharedVarTable.AddMachine(dialog.MachineName);
            }
            dialog.Dispose();
        }

        void removeMachine_Click(object sender, EventArgs e)
        {
            AddMachine dialog = new AddMachine();
            // The same dialog class is reused in delete mode, and the name it returns goes to
            // RemoveMachine instead of AddMachine.
            dialog.DeleteDialog = true;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                m_ChannelView.SharedVarTable.RemoveMachine(dialog.MachineName);
            }
            dialog.Dispose();
        }

        void m_SharedVarViewItem_Click(object sender, EventArgs e)
        {
            // The demo variables: TestVar (holding 5.3) and TestWaveVar in TestProc.
            WriteVariableTest();
            // The view switch and refresh come after the write, so the shared-variable table
            // reloads once the variables exist.
            m_ChannelView.VisibleViewType = ChannelView.s_SharedVarType;
            m_ChannelView.SharedVarTable.RefreshView();
        }

        void dMMDemoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Stopwatch sw = Stopwatch.StartNew();
            InitDMMDemo();
        }

		private void m_ChannelsButton_Click(object sender, System.EventArgs e)
		{
            Stopwatch sw = Stopwatch.StartNew();
            InitDemo(true);
        }

		/// <summary>
		/// Walks the browser tree depth-first. For each item it builds a SharedVarInfo, validates
		/// the item when it is a shared variable, and recurses into its subitems. Any exception
		/// from an item or its subtree is swallowed here, which also ends the loop at that level,
		/// so the remaining siblings are skipped.
		/// </summary>
		private void VariableTest(BrowserItem item)
		{
            try
            {
                SharedVarInfo info = new SharedVarInfo(null, item);

                if (info.IsSharedVariable())
                {
                    Stopwatch st = new Stopwatch();
                    st.Start();
                    info.Validate();
                }

                Stopwatch sw = new Stopwatch();
                sw.Start();
                BrowserItem[] items = m_Browser.GetSubitems(item);

                BrowserItem[] items2 = m_Browser.GetSubitems(item);

                foreach(BrowserItem ite in items)
                {
                    VariableTest(ite);
                }
            }
            catch (System.Exception)
            {
            }
	    }

		private void CreateVariableTest()
		{
			try
			{
                Stopwatch sw = new Stopwatch();
                sw.Start();

                // Creates TestProc when it does not exist and otherwise starts it, so the variable
                // creation that follows has a running process.
                if (!ServerProcess.Exists("TestProc"))
				{	
					ServerProcessInfo proc = ServerProcess.Create("TestProc", true);
				}
				else
				{
					ServerProcess.Start("TestProc");
				}
                sw.Reset();
                ServerVariableInfo varInfo = ServerVariable.Create("TestProc", "TestName");
                sw.Reset();
				// The new variable TestName is deleted right after its SingleWriter setting
				// changes, so this test leaves no variable behind. Any exception is swallowed.
				varInfo.SingleWriter = false;
				varInfo.Delete();
			}
			catch (System.Exception)
			{
			}
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// disposing is true only for an explicit Dispose call; components stays null because
			// InitializeComponent adds none, so the check avoids a null dereference.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The top-level bags handed to the tables; either demo creates the list lazily on first
        /// use.
        /// </summary>
        private List<PropertyBag> m_AllChannels;
        private ToolStripMenuItem dMMDemoToolStripMenuItem;
        private ToolStripMenuItem demoToolStripMenuItem;
        private ToolStripMenuItem m_SharedVarViewItem;
        private SplitContainer m_SplitContainer;

		/// <summary>
		/// Builds DMM1 and DMM2, each with Switch0 to Switch2, and 128 channels under each switch
		/// named devName/ai0 to ai127. That gives 384 channels per device and 768 in all. The same
		/// names repeat under each switch, so DMM1/ai0 appears three times. The result goes to the
		/// channel view's GenerateTable, not the hardware table's.
		/// </summary>
		private void InitDMMDemo()
		{
            if (m_AllChannels == null)
                m_AllChannels = new List<PropertyBag>();

            // In alternate mode the list is kept, so a second run after a normal one holds four
            // device bags.
            if (!m_AlternateDemo)
            {
                m_AllChannels.Clear();
            }

            for (int devNumber = 1; devNumber < 3; ++devNumber)
            {
                String devName = "DMM" + devNumber;

                PropertyBag dev = GetDemoDev(devName, false);

                // devNumber % 2 == 0 holds only for devNumber 2, so only DMM2 moves to the "Other"
                // view.
                if (m_AlternateDemo && devNumber % 2 == 0)
                {
                    dev.GetRootProperty().OwningViewName = "Other";
                }


                // The device, each switch and each channel all get the same devNumber value.
                dev.IOwningPtr = devNumber; // set up taskId here
                for (int switchNumber = 0; switchNumber < 3; ++switchNumber)
                {
                    String switchName = "Switch" + switchNumber;
                    PropertyBag cRio = GetDemoDev(switchName, false);

                    dev.AddChild(cRio);
                    cRio.IOwningPtr = devNumber;
                    for (int cha = 0; cha < 128; ++cha)
                    {
                        String chanName = devName + "/ai" + cha;

                        PropertyBag chan = GetDemoChannel(chanName, false, devName);
                        chan.IOwningPtr = devNumber;
                        cRio.AddChild(chan);
                    }
                }

                m_AllChannels.Add(dev);
            }

            m_ChannelView.GenerateTable(m_AllChannels);
		}

		/// <summary>
		/// Builds Dev1 to Dev3 with 330 channels each. With flat true the list gets the 990 channel
		/// bags directly and no device bags; otherwise it gets three device bags, each with 330
		/// children. Device and channel names come from the same devNumber loop, so Dev2/ai5
		/// belongs to Dev2.
		/// </summary>
		private void InitDemo(bool flat)
		{
            // Set before any bag is built, because GetDemoDev and GetDemoChannel copy the hardware
            // table's Observer into each new bag.
            m_ChannelView.HWTable.Observer = m_Task.Observer;

            if (m_AllChannels == null)
                m_AllChannels = new List<PropertyBag>();

            m_AllChannels.Clear();

			for (int devNumber = 1; devNumber < 4; ++devNumber)
			{
                String devName = "Dev" + devNumber;

                PropertyBag dev = GetDemoDev(devName, false);
                dev.IOwningPtr = devNumber; // set up taskId here

                if (!flat)
                    m_AllChannels.Add(dev);

				for (int cha = 0; cha < 330; ++cha)
				{
                    String chanName = devName + "/ai" + cha;

                    PropertyBag chan = GetDemoChannel(chanName, false, devName);
                    chan.IOwningPtr = devNumber;

                    if (!flat)
                        dev.AddChild(chan);
                    else
                        m_AllChannels.Add(chan);
                }
			}

            // test merges
            PropertyBag unownedChannel = GetDemoChannel("TestNULL_IOwningPtr", false, "");
            // An empty device string gives this channel an empty Device column.
            m_AllChannels.Add(unownedChannel);


            // Dev9 and its two channels use the three-entry measurement list. Before the merges
            // below, the flat list holds 990 + 1 + 1 = 992 entries, and the nested list holds 3 +
            // 1 + 1 = 5.
            PropertyBag d1 = GetDemoDev("Dev9", true);
            PropertyBag d1c1 = GetDemoChannel("Dev9/ai10", true, "Dev9");
            PropertyBag d1c2 = GetDemoChannel("Dev9/ai1", true, "Dev9");

            d1.AddChild(d1c1);
            d1.AddChild(d1c2);
            m_AllChannels.Add(d1);

            // test merge that adds channels
            List<PropertyBag> oneDev = new List<PropertyBag>();
            PropertyBag d1m = GetDemoDev("Dev1", false);

            if (!flat)
            {
                PropertyBag d1mch1 = GetDemoChannel("Dev1/ai10", false, "Dev1");
                PropertyBag d1mch2 = GetDemoChannel("Dev1/ai1", false, "Dev1");

                d1m.AddChild(d1mch1);
                d1m.AddChild(d1mch2);
            }
            else
            {
                // In flat mode the two Dev1 channels go straight into the main list with an empty
                // device, and the merged Dev1 bag has no children.
                m_AllChannels.Add(GetDemoChannel("Dev1/ai10", false, ""));
                m_AllChannels.Add(GetDemoChannel("Dev1/ai1", false, ""));
            }

            oneDev.Add(d1m);
            // oneDev holds one Dev1 bag, which shares its Name with the Dev1 created in the loop;
            // in nested mode that bag carries ai10 and ai1.
            PropertyBag.MergeLists(m_AllChannels, oneDev);

            // test merge that doesn't add channels
            oneDev.Clear();
            m_AllChannels.Add(GetDemoDev("TestMerge", false));

            // The bag merged here is a channel whose Name equals the TestMerge device just added,
            // and whose Device column also reads TestMerge.
            oneDev.Add(GetDemoChannel("TestMerge", false, "TestMerge"));
            PropertyBag.MergeLists(m_AllChannels, oneDev);

            // test merge that isn't in the existing list
            oneDev.Clear();
            // No bag in m_AllChannels has this name.
            oneDev.Add(GetDemoDev("TestMerge_NoMerge", false));
            PropertyBag.MergeLists(m_AllChannels, oneDev);

            // Unlike InitDMMDemo, this demo fills the hardware table.
            m_ChannelView.HWTable.GenerateTable(m_AllChannels);
		}

        /// <summary>
        /// Every device bag gets the same set of property specs, differing only in Name, the hidden
        /// Device value (set to the device's own name) and the measurement-type list. Values are
        /// assigned through the indexer after the specs are added, and each key must match a spec
        /// name exactly.
        /// </summary>
        PropertyBag GetDemoDev(String name, bool oddMeasType)
        {
            PropertyBag dev = new PropertyBag();

            dev.Observer = m_ChannelView.HWTable.Observer;

            PropertySpec pSpec = new PropertySpec("Name", typeof(string), "Device Info", "Logical name of the device.", name);
            pSpec.Attributes = new Attribute[] { ReadOnlyAttribute.Yes };
            pSpec.Weight = -2;
            dev.Properties.Add(pSpec);

            pSpec = new PropertySpec("Device", typeof(String), "Channel Info", "Owning device.", name);
            pSpec.Attributes = new Attribute[] { ReadOnlyAttribute.Yes };
            pSpec.DefaultVisible = false;
            dev.Properties.Add(pSpec);



            pSpec = new PropertySpec("Device Type", typeof(String), "Device Info", "Device model name.", "PCI-6221");
            pSpec.Attributes = new Attribute[] { ReadOnlyAttribute.Yes };
            pSpec.Value = "PCI-6221";
            dev.Properties.Add(pSpec);



            pSpec = new PropertySpec("Monitor", "System.Boolean", "Actions", "Monitors every channel on the device.", false);
            dev.Properties.Add(pSpec);

            pSpec = new PropertySpec("Record", "System.Boolean", "Actions", "Records data from every channel on the device.", false);
            dev.Properties.Add(pSpec);
            pSpec = new PropertySpec("Samples to Read", typeof(double), "Clock Settings", "Specifies the number of samples to read.");
            dev.Properties.Add(pSpec);
            pSpec = new PropertySpec("Rate (Hz)", typeof(double), "Clock Settings", "Rate (Hz) specifies the sampling rate in Hertz. If you are using an external clock, Rate (Hz) specifies the maximum expected rate of your signal.");
            dev.Properties.Add(pSpec);

            // The Path property uses FileNameEditor, so the grid edits it through a file dialog.
            pSpec = new PropertySpec("Path", typeof(String), "Path settings", "file dialog.", "C:\\tmp", typeof(System.Windows.Forms.Design.FileNameEditor), "");
            dev.Properties.Add(pSpec);

            pSpec = new PropertySpec("Measurement type", typeof(String), "Measurement Settings", "The type of measurement being performed on this channel", "Voltage", "", typeof(StringEnumConverter));
            // oddMeasType picks a three-entry list; otherwise the usual list of 14 measurement
            // types is used.
            pSpec.StringVals = oddMeasType ? new String[] { "Voltage", "Other", "Stuff" } : 
                new String[] {
													"Voltage",
													"Iex Thermistor",
													"RTD",
													"Strain",
													"Thermocouple",
													"Vex Thermistor",
													"Current",
													"Resistance",
													"Frequency",
													"LVDT",
													"RVDT",
													"Acceleration",
													"Custom Voltage with Excitation",
													"Sound Pressure"
												};
            // Name has Weight -2 and Measurement type has -1; these are the only weights set on a
            // device bag.
            pSpec.Weight = -1;
            pSpec.SortableCol = true;
            dev.Properties.Add(pSpec);

            dev["Monitor"] = false;
            dev["Record"] = false;
            // Assigned as double literals to match the double type these specs declare.
            dev["Samples to Read"] = 4000.0;
            dev["Rate (Hz)"] = 20000.0;
            dev["Measurement type"] = "Voltage";

            return dev;
        }

        /// <summary>
        /// Builds a channel bag with Name, a hidden sortable Device column filled from device,
        /// Monitor, Record, Min and Max value, and Measurement type. The device argument is free
        /// text, so an empty string leaves the channel without an owning device.
        /// </summary>
        PropertyBag GetDemoChannel(String name, bool oddMeasType, String device)
        {
            PropertyBag chan = new PropertyBag();
            chan.Observer = m_ChannelView.HWTable.Observer;

            PropertySpec propSpecC = new PropertySpec("Name", typeof(String), "Channel Info", "Logical name of the channel.", name);
            propSpecC.Attributes = new Attribute[] { ReadOnlyAttribute.Yes };
            propSpecC.Weight = -2;
            chan.Properties.Add(propSpecC);

            propSpecC = new PropertySpec("Device", typeof(String), "Channel Info", "Owning device.", device);
            propSpecC.Attributes = new Attribute[] { ReadOnlyAttribute.Yes };
            propSpecC.SortableCol = true;
            propSpecC.DefaultVisible = false;
            chan.Properties.Add(propSpecC);


            chan.Properties.Add(new PropertySpec("Monitor", "System.Boolean", "Actions", "Monitors this channel.", false));
            chan.Properties.Add(new PropertySpec("Record", "System.Boolean", "Actions", "Records data from this channel.", false));
            chan.Properties.Add(new PropertySpec("Min value", typeof(Double), "Channel Settings", "Min is the minimum value expected from your measurement after scaling.", -5));
            chan.Properties.Add(new PropertySpec("Max value", typeof(Double), "Channel Settings", "Max is the maximum value expected from your measurement after scaling.", 5));

            PropertySpec pSpec = new PropertySpec("Measurement type", typeof(String), "Measurement Settings", "The type of measurement being performed on this channel", "Voltage", "", typeof(StringEnumConverter));
            // Same choice as in GetDemoDev: three entries when oddMeasType is set, else the
            // 14-entry list.
            pSpec.StringVals = oddMeasType ? new String[] { "Voltage", "Other", "Stuff" } :
                new String[] {
													"Voltage",
													"Iex Thermistor",
													"RTD",
													"Strain",
													"Thermocouple",
													"Vex Thermistor",
													"Current",
													"Resistance",
													"Frequency",
													"LVDT",
													"RVDT",
													"Acceleration",
													"Custom Voltage with Excitation",
													"Sound Pressure"
												};
            pSpec.Weight = -1;
            pSpec.SortableCol = true;
            chan.Properties.Add(pSpec);

            chan["Monitor"] = false;
            chan["Record"] = false;
            // The spec defaults are the ints -5 and 5; the indexer stores doubles to match the
            // Double type of these specs.
            chan["Min value"] = -5.0;
            chan["Max value"] = 5.0;
            chan["Measurement type"] = "Voltage";

            return chan;
        }

        /// <summary>
        /// Sets only the form's initial client size and title; the constructor maximizes the form
        /// afterwards.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // TestForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(648, 419);
            this.Name = "TestForm";
            this.Text = "TestForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        /// <summary>
        /// Read only by VariableTest, which lists subitems through it.
        /// </summary>
        private Browser m_Browser;
        private mxwTask m_Task;
        private ChannelView m_ChannelView;
        private PropertyView m_PropertyView;
        /// <summary>
        /// Set to true only inside alternateView_Click, around its call to InitDMMDemo.
        /// </summary>
        private bool m_AlternateDemo;
	}
}
