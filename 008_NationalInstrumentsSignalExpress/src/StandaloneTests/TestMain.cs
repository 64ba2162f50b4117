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

			AddButton("Channel view", delegate { new TestForm().Show(); });
			AddButton("Event viewer", delegate { new TestEventViewer().Show(); });
			AddButton("Viewers", delegate { new TestViewers().Show(); });
			AddButton("My Steps", delegate { new MyStepTest().Show(); });
			AddButton("Error list", delegate { new ErrorViewDlg { Debug = true }.Show(); });
			AddButton("Display properties", delegate { new PropertyDlg(new mswGauge { Task = TaskManager.Manager.GetTask(TaskHandle) }).Show(); });
			AddButton("Options", delegate { new OptionsDlg { Debug = true }.Show(); });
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

		void OpenSharedVariables(object sender, EventArgs e)
		{
			mxwSharedVariableView view = new mxwSharedVariableView();
			view.Dock = DockStyle.Fill;
			Form form = HostWindow("Shared variables", view);
			view.ParentWnd = form.Handle;
			form.Show();
		}

		void OpenDesigner(object sender, EventArgs e)
		{
			PropertyView.RegisterWithTask(TaskHandle);
			DesignerView designer = new DesignerView();
			Toolbox toolbox = new Toolbox();
			PropertyView properties = new PropertyView();
			designer.Dock = DockStyle.Fill;
			toolbox.Dock = DockStyle.Left;
			properties.Dock = DockStyle.Right;
			Form form = HostWindow("Front panel designer", designer, toolbox, properties);
			properties.Init(TaskHandle);
			designer.Init(TaskHandle);
			toolbox.Init(TaskHandle);
			form.Show();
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
