using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NationalInstruments.SignalExpress.Plugins.Designer;
using NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins.StandaloneTests
{
	/// <summary>
	/// Main window of the test program: one button per test window of the project, and one per
	/// screen that has none, opened as the host program opens it.
	/// </summary>
	public class TestMain : Form
	{
		const long TaskHandle = 1;
		const long AnalyzerTaskHandle = 2;
		const long ApiTaskHandle = 3;
		const long UnknownTaskHandle = 99;
		static readonly Guid GenerateStep = new Guid("{E4183DB7-DABB-47c5-AD80-06CEE3A4E09B}");
		static readonly Guid AcquireStep = new Guid("{382169D0-064C-4440-801C-BBB517355204}");

		FlowLayoutPanel m_Buttons = new FlowLayoutPanel();
		TextBox m_Output = new TextBox();
		RulesEngine m_Engine;
		AnalyzerDebugView m_Analyzer;

		public TestMain()
		{
			Text = "Standalone tests";
			ClientSize = new System.Drawing.Size(560, 360);
			m_Buttons.Dock = DockStyle.Top;
			m_Buttons.Height = 100;
			m_Output.Dock = DockStyle.Fill;
			m_Output.Multiline = true;
			m_Output.ReadOnly = true;
			m_Output.ScrollBars = ScrollBars.Vertical;
			Controls.Add(m_Output);
			Controls.Add(m_Buttons);

			// TestForm and TestViewers register their property grid with tasks 3 and 5: each window
			// gets that task anew, as each view gets a task of its own in the host.
			AddButton("Channel view", delegate { TaskManager.Manager.ReleaseTask(3); new TestForm().Show(); });
			AddButton("Event viewer", delegate { new TestEventViewer().Show(); });
			AddButton("Viewers", delegate { TaskManager.Manager.ReleaseTask(5); new TestViewers().Show(); });
			AddButton("My Steps", delegate { new MyStepTest().Show(); });
			AddButton("Error list", delegate
			{
				ErrorViewDlg errors = new ErrorViewDlg { Debug = true };
				errors.ErrorView.GoToItemSource += delegate(object view, long source) { m_Output.AppendText("Go to the source " + source + ".\r\n"); };
				errors.Show();
			});
			AddButton("Display properties", OpenDisplayProperties);
			AddButton("Options", delegate
			{
				// As the host, answer Restore Defaults by handing the dialog its default options again.
				OptionsDlg options = new OptionsDlg { Debug = true };
				options.OnRestoreDefaults += delegate { options.Debug = true; };
				options.Show();
			});
			AddButton("Log", OpenLog);
			AddButton("Shared variables", OpenSharedVariables);
			AddButton("Front panel designer", OpenDesigner);
			AddButton("Analyzer", OpenAnalyzer);
			AddButton("API and view wrapper", OpenApiHelpers);
		}

		void AddButton(string text, EventHandler click)
		{
			Button button = new Button();
			button.Text = text;
			button.AutoSize = true;
			button.Click += click;
			m_Buttons.Controls.Add(button);
		}

		/// <summary>
		/// A window holding the controls; the first one added fills what the docked others leave.
		/// </summary>
		static Form HostWindow(string title, params Control[] controls)
		{
			Form form = new Form();
			form.Text = title;
			form.Size = new System.Drawing.Size(900, 600);
			form.Controls.AddRange(controls);
			return form;
		}

		/// <summary>
		/// Gauges on two signals in a window, and their display properties opened on them as the
		/// host opens them: a format or font change made there shows on the gauges.
		/// </summary>
		void OpenDisplayProperties(object sender, EventArgs e)
		{
			mxwTask task = TaskManager.Manager.GetTask(TaskHandle);
			mxwBlock block = task.GetBlock(4, "Create Signal", GenerateStep, Guid.NewGuid(), 0);
			List<mxwData> signals = new List<mxwData>();
			for (int i = 0; i < 2; i++)
			{
				signals.Add(block.GetData(i, "Dev1_ai" + i, Helpers.g_LVDoubleType, Guid.NewGuid(), 0));
				signals[i].Value = 2.5 * (i + 1);
			}
			DataView1OrN view = new DataView1OrN { Task = task, Dock = DockStyle.Fill };
			view.ViewerType = typeof(mswGauge);
			Form form = HostWindow("Display", view);
			form.Show();
			view.Info.SetData(signals);
			view.DataChanged();
			new PropertyDlg(view).Show(form);
		}

		void OpenLog(object sender, EventArgs e)
		{
			LogEventViewer log = new LogEventViewer();
			log.Dock = DockStyle.Fill;
			Form form = HostWindow("Log", log);
			log.ParentWnd = form.Handle;
			log.AddEvents(new List<EventItem> { new EventItem(1, 0, EventType.mxwEventInfo, DateTime.Now.ToString(),
				"Test", "Started", "The test program has started.", MsgType.mxwMsgTypeTextString) });
			form.Show();
		}

		/// <summary>
		/// A shared-variable step's configuration over the demo variables TestVar (holding 5.3) and
		/// TestWaveVar of TestProc; each change applied lists its paths below as the task's
		/// SharedVarManager finds them.
		/// </summary>
		void OpenSharedVariables(object sender, EventArgs e)
		{
			DotNetCSHelpers.CreateVariable("TestProc", "TestVar", true, false);
			DotNetCSHelpers.CreateVariable("TestProc", "TestWaveVar", true, false);
			DotNetCSHelpers.WriteToSharedVar(@"\\localhost\TestProc\TestVar", 5.3);
			SharedVarManager manager = SharedVarManager.GetManager(TaskManager.Manager.GetTask(TaskHandle));
			mxwSharedVariableView view = new mxwSharedVariableView();
			view.ApplyEvent += delegate
			{
				List<string> lines = new List<string> { "Sample period " + view.UpdateRate + " s:" };
				foreach (string path in view.NetworkPathList)
				{
					SharedVarInfo info = manager.GetSharedVar(path);
					lines.Add(path + (info == null ? ": does not exist" : info.IsSharedVariable() ? ": " + info.Validate() : ": not a variable"));
				}
				m_Output.Lines = lines.ToArray();
			};
			view.Dock = DockStyle.Fill;
			Form form = HostWindow("Shared variables", view);
			view.ParentWnd = form.Handle;
			form.Show();
		}

		byte[] m_Layout;
		mxwBlock m_Step;
		long m_DesignerTaskHandle = 100;

		/// <summary>
		/// The designer with its toolbox and property view, and the host's commands: Run, Design,
		/// Undo, Redo, Save (the layout, kept here and opened by the next designer window), Reload,
		/// and Remove step (takes the sample step that controls bind to out of the task, or puts it
		/// back). Parameter changes are shown in the output box. Each designer window has a task of
		/// its own (its design surfaces, toolbox and property grid are the task's services), which
		/// holds the sample step.
		/// </summary>
		void OpenDesigner(object sender, EventArgs e)
		{
			long handle = m_DesignerTaskHandle++;
			mxwTask task = TaskManager.Manager.GetTask(handle);
			if (m_Step == null)
			{
				m_Step = task.GetBlock(3, "Sine generator", GenerateStep, Guid.NewGuid(), 0);
				AddParameter(31, "Frequency", Helpers.g_LVDoubleType, 1, 1000, 100.0);
				AddParameter(32, "Amplitude", Helpers.g_LVDoubleType, 0, 10, 1.0);
				AddParameter(33, "Enabled", Helpers.g_LVBooleanType, 0, 0, true);
				AddParameter(34, "Waveform", Helpers.g_LVEnumType, 0, 0, "Sine", "Sine", "Square", "Triangle");
			}
			task.Blocks.Add(m_Step);
			PropertyView.RegisterWithTask(handle);
			DesignerView designer = new DesignerView();
			Toolbox toolbox = new Toolbox();
			PropertyView properties = new PropertyView();
			ToolStrip commands = new ToolStrip();
			designer.Dock = DockStyle.Fill;
			toolbox.Dock = DockStyle.Left;
			toolbox.Width = 120;
			properties.Dock = DockStyle.Right;
			commands.Items.Add("Run", null, delegate { designer.Run(); });
			commands.Items.Add("Design", null, delegate { designer.Design(); });
			commands.Items.Add("Undo", null, delegate { designer.Undo(); });
			commands.Items.Add("Redo", null, delegate { designer.Redo(); });
			commands.Items.Add("Save", null, delegate { m_Layout = designer.Serialize(); m_Output.AppendText("Layout saved.\r\n"); });
			commands.Items.Add("Reload", null, delegate { if (m_Layout != null) { designer.Design(); designer.Deserialize(m_Layout); } });
			commands.Items.Add("Remove step", null, delegate(object item, EventArgs args)
			{
				bool removed = task.Blocks.Remove(m_Step);
				if (!removed)
					task.Blocks.Add(m_Step);
				((ToolStripItem)item).Text = removed ? "Put step back" : "Remove step";
			});
			Form form = HostWindow("Front panel designer", designer, toolbox, properties, commands);
			// The task's property grid outlives this window, as it does in the host.
			form.FormClosed += delegate { properties.PropertyGrid.Parent = null; };
			if (m_Layout != null)
				designer.Deserialize(m_Layout);
			properties.Init(handle);
			designer.Init(handle);
			toolbox.Init(handle);
			form.Show();
		}

		void AddParameter(long handle, string name, Guid type, double min, double max, object value, params string[] stringVals)
		{
			mxwProgrammaticParameter parameter;
			m_Step.TryCreatePP(handle, name, name, null, type, Guid.NewGuid(), -1, out parameter);
			parameter.CanUseInOI = true;
			parameter.StringVals = stringVals;
			if (min < max)
				parameter.SetMinMax(min, max);
			parameter.Value = value;
			parameter.ValueChanged += delegate { m_Output.AppendText(name + " = " + parameter.Value + "\r\n"); };
			m_Step.Parameters.Add(parameter);
		}

		/// <summary>
		/// Shows the sample steps in the analyzer's debug view and runs the analyzer's rules (with
		/// any typed into the view) over them: a 1 kHz generation that triggers a 10 kS/s
		/// acquisition, and a 1 kS/s acquisition.
		/// </summary>
		void OpenAnalyzer(object sender, EventArgs e)
		{
			if (m_Engine == null)
			{
				m_Engine = new RulesEngine();
				GlobalData global = new GlobalData(m_Engine);
				m_Engine.DataList.Add(SampleStep(1, "Sine", GenerateStep, "<DBL><Name>Frequency</Name><Val>1000</Val></DBL><DBL><Name>Amplitude</Name><Val>1</Val></DBL>"));
				m_Engine.DataList.Add(SampleStep(2, "Fast", AcquireStep, "<DBL><Name>Rate</Name><Val>10000</Val></DBL>"));
				m_Engine.DataList.Add(SampleStep(3, "Slow", AcquireStep, "<DBL><Name>Rate</Name><Val>1000</Val></DBL>"));
				global.SetBlockDependencies("<LvVariant><Array><Cluster><U32><Name>sourceBlockHandle</Name><Val>1</Val></U32>"
					+ "<U32><Name>destinationBlockHandle</Name><Val>2</Val></U32><EW><Name>signalType</Name><Val>0</Val></EW></Cluster></Array></LvVariant>");
				m_Analyzer = new AnalyzerDebugView();
				m_Analyzer.BlockData = m_Engine.DataList;
			}
			m_Engine.Rules.Clear();
			m_Engine.Rules.AddRange(RulesManager.Mgr.DefaultRules);
			m_Analyzer.Rules = m_Engine.Rules;
			m_Analyzer.Show();

			List<string> lines = new List<string>();
			foreach (RuleBinding binding in m_Engine.Eval())
			{
				List<string> blocks = binding.MatchingBlocks.ConvertAll(delegate(BlockData b) { return b.Name; });
				lines.Add(binding.Rule.Severity + " " + binding.Rule.ID + ": " + binding.Rule.Name + " (" + string.Join(", ", blocks.ToArray()) + ")");
			}
			lines.Add(m_Engine.Rules.Count + " rules, " + (lines.Count) + " met.");
			m_Output.Lines = lines.ToArray();
		}

		/// <summary>
		/// As the host does: a property view registered with its task and shown in a view wrapper
		/// gets a channel's properties through the API, which gives them back; then the API is asked
		/// for an unknown task, whose failure the program's debug-failure handler adds below.
		/// </summary>
		void OpenApiHelpers(object sender, EventArgs e)
		{
			PropertyView.RegisterWithTask(ApiTaskHandle);
			PropertyView properties = new PropertyView();
			properties.Init(ApiTaskHandle);
			ViewWrapper wrapper = new ViewWrapper();
			wrapper.Dock = DockStyle.Fill;
			HostWindow("API and view wrapper", wrapper).Show();
			wrapper.SwitchTo(properties.Handle.ToInt32());

			PropertyBag channel = new PropertyBag();
			channel.Properties.Add(new PropertySpec("Name", typeof(string), "Channel", "Physical channel.", "Dev1/ai0"));
			channel.Properties.Add(new PropertySpec("Rate", typeof(double), "Timing", "Samples per second.", 1000.0));
			API.Helpers.SetSelectedObjects(ApiTaskHandle, new object[] { channel }, this);
			object[] objects;
			object owner;
			API.Helpers.GetSelectedObjects(ApiTaskHandle, out objects, out owner);
			System.Drawing.Rectangle rect;
			int sized = wrapper.SizeToContent(out rect);
			m_Output.Lines = new string[] { "Task " + ApiTaskHandle + ": " + objects.Length + " object(s) back, " + channel["Name"] + " "
				+ (objects[0] == channel ? "is" : "is not") + " the one set, owner " + (owner == this ? "TestMain" : "other") + ".",
				"View wrapper: " + properties.Parent.GetType().Name + " shows the property view; SizeToContent " + sized + " " + rect
					+ " (only a host view answers the size message).",
				"Task " + UnknownTaskHandle + " (unknown): " };
			API.Helpers.GetSelectedObjects(UnknownTaskHandle, out objects, out owner);
		}

		/// <summary>
		/// Adds a line to the output box; any thread may call it.
		/// </summary>
		public void AddOutput(string line)
		{
			BeginInvoke(new MethodInvoker(delegate { m_Output.AppendText(line + Environment.NewLine); }));
		}

		static BlockData SampleStep(long handle, string name, Guid type, string settings)
		{
			mxwBlock block = TaskManager.Manager.GetTask(AnalyzerTaskHandle).GetBlock(handle, name, type, Guid.NewGuid(), 0);
			return BlockData.Create(block, "<LvVariant><Cluster>" + settings + "</Cluster></LvVariant>");
		}
	}
}
