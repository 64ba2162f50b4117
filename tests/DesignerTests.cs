/*
 * Builds a task with one step and parameters that can be bound, opens a DesignerView on it, and
 * places controls through the design surface's host. The tests save a layout as bytes, load it
 * into a new view, run it and return to design. They also check that a binding collection limits
 * values to the overlap of its parameters' ranges, that a removed binding frees its parameter, and
 * that a binding whose step is gone passes no value on. The bindings editor is driven through a
 * context that stands in for a property grid.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using NationalInstruments.SignalExpress.Plugins;
using NationalInstruments.SignalExpress.Plugins.Designer;
using NationalInstruments.SignalExpress.Plugins.Designer.Components;
using NationalInstruments.SignalExpress.Shared;
using Xunit;

namespace Tests
{
	/// <summary>Front-panel designer: design, save, reload and run a panel; parameter bindings.</summary>
	public class DesignerTests
	{
		/// <summary>
		/// Incremented on each use, so every test gets a task of its own.
		/// </summary>
		static long s_Task = 1300;

		/// <summary>A task with one step whose parameters the panel can use.</summary>
		static mxwTask NewTask(out mxwBlock step)
		{
			mxwTask task = TaskManager.Manager.GetTask(s_Task++);
			step = task.GetBlock(1, "Sine", Guid.NewGuid(), Guid.NewGuid(), 0);
			// Added to the task's blocks; removing it later leaves its bindings with no parameter
			// to find.
			task.Blocks.Add(step);
			return task;
		}

		static mxwProgrammaticParameter Parameter(mxwBlock step, string name, Guid type, double min, double max)
		{
			mxwProgrammaticParameter parameter;
			// The result of TryCreatePP is ignored. With min not below max (0, 0 here) no range is
			// set, which gives the Boolean and "Unbounded" parameters no limits.
			step.TryCreatePP(0, name, name, null, type, Guid.NewGuid(), -1, out parameter);
			parameter.CanUseInOI = true;
			if (min < max)
				parameter.SetMinMax(min, max);
			step.Parameters.Add(parameter);
			return parameter;
		}

		static mxwProgrammaticParameterBinding Binding(mxwTask task, mxwProgrammaticParameter parameter)
		{
			var binding = new mxwProgrammaticParameterBinding(parameter.ID);
			// InitWithoutBind leaves the parameter unbound, unlike Init.
			binding.InitWithoutBind(task, null);
			return binding;
		}

		static DesignerView Designer(mxwTask task, byte[] layout)
		{
			// The grid is registered before Init, and a layout is loaded before Init, in that
			// order.
			PropertyView.RegisterWithTask(task.Unknown);
			var designer = new DesignerView();
			if (layout != null)
				designer.Deserialize(layout);
			designer.Init(task.Unknown);
			return designer;
		}

		[Fact]
		public void PanelWithTwoBoundControlsIsSavedReloadedAndRun()
		{
			mxwBlock step;
			mxwTask task = NewTask(out step);
			mxwProgrammaticParameter frequency = Parameter(step, "Frequency", Helpers.g_LVDoubleType, 1, 1000);
			mxwProgrammaticParameter enabled = Parameter(step, "Enabled", Helpers.g_LVBooleanType, 0, 0);

			DesignerView designer = Designer(task, null);
			var host = (IDesignerHost)designer.HostSurfaceMgr.ActiveDesignSurface.GetService(typeof(IDesignerHost));
			var knob = (Knob)host.CreateComponent(typeof(Knob));
			var toggle = (NationalInstruments.SignalExpress.Plugins.Designer.Components.Switch)host.CreateComponent(typeof(NationalInstruments.SignalExpress.Plugins.Designer.Components.Switch));
			designer.DesignerControl.Controls.Add(knob);
			designer.DesignerControl.Controls.Add(toggle);
			knob.BoundParameters.Add(Binding(task, frequency));
			toggle.BoundParameters.Add(Binding(task, enabled));
			// Raising ComponentChanged by hand makes the knob take its range from the bound
			// Frequency, 1 to 1000.
			knob.ComponentChanged(null, null);
			Assert.Equal(new NationalInstruments.UI.Range(1, 1000), knob.Range);
			byte[] layout = designer.Serialize();
			designer.Dispose();

			designer = Designer(task, layout);
			designer.Run();
			Assert.True(designer.Running);
			UserControl panel = designer.RunningControl;
			Assert.Equal("NationalInstruments.SignalExpress.BuiltFrontPanels.FrontPanel", panel.GetType().FullName);
			Knob runningKnob = null;
			NationalInstruments.SignalExpress.Plugins.Designer.Components.Switch runningSwitch = null;
			foreach (Control control in panel.Controls)
			{
				// The running controls are found by type; if several matched, the last would win.
				runningKnob = control as Knob ?? runningKnob;
				runningSwitch = control as NationalInstruments.SignalExpress.Plugins.Designer.Components.Switch ?? runningSwitch;
			}
			Assert.True(frequency.IsBound && enabled.IsBound);
			// 2500 is above Frequency's maximum of 1000, so the parameter receives 1000.
			runningKnob.Value = 2500;
			runningSwitch.Value = true;
			Assert.Equal(1000.0, frequency.Value);
			Assert.Equal(true, enabled.Value);

			designer.Design();
			Assert.False(designer.Running);
			// The code the loader generates for the surface holds the binding added to knob1.
			Assert.Contains("knob1.BoundParameters.Add", ((CodeDomHostLoader)((HostSurface)designer.HostSurfaceMgr.ActiveDesignSurface).Loader).GetCode());
			designer.Dispose();
		}

		// A layout loaded while the panel runs leaves the running panel shown alone; Design then
		// shows the new design surface in its place.
		[Fact]
		public void LayoutLoadedWhileRunningIsShownOnDesign()
		{
			mxwBlock step;
			mxwTask task = NewTask(out step);
			DesignerView designer = Designer(task, null);
			byte[] layout = designer.Serialize();
			designer.Run();
			designer.Deserialize(layout);
			Assert.Same(designer.RunningControl, designer.Controls.Cast<Control>().Single());

			designer.Design();
			Assert.IsType<HostControl>(designer.Controls.Cast<Control>().Single());
			designer.Dispose();
		}

		/// <summary>What a property grid hands a control's bindings editor: the editor's form is shown and worked.</summary>
		class BindingsEditorContext : ITypeDescriptorContext, IWindowsFormsEditorService
		{
			public IComponent Control;
			public Action<Form> Work;
			public IContainer Container => null;
			public object Instance => Control;
			public PropertyDescriptor PropertyDescriptor => TypeDescriptor.GetProperties(Control)["BoundParameters"];
			/// <summary>
			/// Answers the editor-service request itself and passes every other request to the
			/// control's site.
			/// </summary>
			public object GetService(Type type) => type == typeof(IWindowsFormsEditorService) ? this : Control.Site.GetService(type);
			public void OnComponentChanged() { }
			public bool OnComponentChanging() => true;
			public void CloseDropDown() { }
			public void DropDownControl(Control control) { }
			public DialogResult ShowDialog(Form form) { form.Show(); Work(form); return DialogResult.OK; }
		}

		static void EditBindings(IComponent control, Action<Form> work)
		{
			var context = new BindingsEditorContext { Control = control, Work = work };
			var editor = (UITypeEditor)context.PropertyDescriptor.GetEditor(typeof(UITypeEditor));
			// The editor is the one attached to the BoundParameters property, and it is given the
			// control's current collection.
			editor.EditValue(context, context, context.PropertyDescriptor.GetValue(control));
		}

		static Button Button(Control form, string text) => form.Controls.OfType<Button>().Single(b => b.Text == text);

		/// <summary>The parameters the parameter selector offers a control.</summary>
		static int Offered(mxwTask task, ImxwDesignerControl control)
		{
			using (var selector = new TreeSelector())
			{
				selector.Init(task, control, Guid.Empty);
				// GetNodeCount(true) counts nested nodes too: 2 while Frequency is free, 0 once
				// the knob has it.
				return selector.Controls.OfType<TreeView>().Single().GetNodeCount(true);
			}
		}

		// A parameter added in a control's bindings editor is no longer offered to another control;
		// once removed there, it is offered again.
		[Fact]
		public void ParameterBoundInTheBindingsEditorIsOfferedToNoOtherControlUntilRemoved()
		{
			mxwBlock step;
			mxwTask task = NewTask(out step);
			mxwProgrammaticParameter frequency = Parameter(step, "Frequency", Helpers.g_LVDoubleType, 1, 1000);
			DesignerView designer = Designer(task, null);
			var host = (IDesignerHost)designer.HostSurfaceMgr.ActiveDesignSurface.GetService(typeof(IDesignerHost));
			var knob = (Knob)host.CreateComponent(typeof(Knob));
			var numeric = (Numeric)host.CreateComponent(typeof(Numeric));
			designer.DesignerControl.Controls.Add(knob);
			designer.DesignerControl.Controls.Add(numeric);
			Assert.Equal(2, Offered(task, numeric));

			EditBindings(knob, form =>
			{
				// Clicking Add opens a TreeSelector. The first child of its first node is the
				// Frequency parameter under the step, and it is picked with OK.
				OptionsAndMyStepsTests.InDialog<TreeSelector>(Button(form, "Add").PerformClick, selector =>
				{
					TreeView tree = selector.Controls.OfType<TreeView>().Single();
					tree.SelectedNode = tree.Nodes[0].Nodes[0];
					Button(selector, "OK").PerformClick();
				});
				Button(form, "OK").PerformClick();
			});
			Assert.True(knob.BoundParameters.Contains(frequency));
			Assert.Equal(0, Offered(task, numeric));

			EditBindings(knob, form =>
			{
				// Remove with no selection made still takes out the knob's only binding.
				Button(form, "Remove").PerformClick();
				Button(form, "OK").PerformClick();
			});
			Assert.Empty(knob.BoundParameters);
			Assert.Equal(2, Offered(task, numeric));
			designer.Dispose();
		}

		[Fact]
		public void DesignerViewDisposesBeforeInit()
		{
			// Dispose must not throw on a view that was never initialised.
			new DesignerView().Dispose();
		}

		[Fact]
		public void BoundRangeIsTheOverlapOfTheParametersRanges()
		{
			mxwBlock step;
			mxwTask task = NewTask(out step);
			var bindings = new mxwProgrammaticParameterBindingCollection();
			double min, max;
			// An empty collection has no range, so CoerceMin returns its argument unchanged.
			Assert.False(bindings.GetMinMax(out min, out max));
			Assert.Equal(-5.0, bindings.CoerceMin(-5));

			bindings.Add(Binding(task, Parameter(step, "Unbounded", Helpers.g_LVDoubleType, 0, 0)));
			// A parameter without a range adds no limits.
			Assert.False(bindings.GetMinMax(out min, out max));
			bindings.Add(Binding(task, Parameter(step, "A", Helpers.g_LVDoubleType, 0, 10)));
			bindings.Add(Binding(task, Parameter(step, "B", Helpers.g_LVDoubleType, 2, 20)));
			// The overlap of [0, 10] and [2, 20] is [2, 10].
			Assert.True(bindings.GetMinMax(out min, out max));
			Assert.Equal(2.0, min);
			Assert.Equal(10.0, max);

			// Both coercions clamp into [2, 10]: -5 gives 2, 3 stays 3, and 50 gives 10.
			Assert.Equal(2.0, bindings.CoerceMin(-5));
			Assert.Equal(3.0, bindings.CoerceMin(3));
			Assert.Equal(10.0, bindings.CoerceMin(50));
			Assert.Equal(10.0, bindings.CoerceMax(50));
			Assert.Equal(2.0, bindings.CoerceMax(-5));
		}

		[Fact]
		public void RemovingABindingUnbindsItsParameter()
		{
			mxwBlock step;
			mxwTask task = NewTask(out step);
			mxwProgrammaticParameter amplitude = Parameter(step, "Amplitude", Helpers.g_LVDoubleType, 0, 10);
			var bindings = new mxwProgrammaticParameterBindingCollection();
			var binding = new mxwProgrammaticParameterBinding(amplitude.ID);
			// Init, unlike InitWithoutBind, binds the parameter, as the assertion below shows.
			binding.Init(task, null);
			bindings.Add(binding);
			int removed = 0;
			bindings.ItemRemoved += delegate { removed++; };
			Assert.True(amplitude.IsBound);
			Assert.True(bindings.Contains(amplitude));

			bindings.Remove(binding);
			Assert.Equal(1, removed);
			Assert.False(amplitude.IsBound);
			Assert.False(bindings.Contains(amplitude));
		}

		[Fact]
		public void BindingToARemovedStepPassesNothingOn()
		{
			mxwBlock step;
			mxwTask task = NewTask(out step);
			mxwProgrammaticParameter frequency = Parameter(step, "Frequency", Helpers.g_LVDoubleType, 1, 1000);
			var bindings = new mxwProgrammaticParameterBindingCollection();
			mxwProgrammaticParameterBinding binding = Binding(task, frequency);
			bindings.Add(binding);
			task.Blocks.Remove(step);

			// With the step removed, Init finds no parameter. ValueChange then sets nothing,
			// leaves Frequency unbound and gives no range, so CoerceMax returns 5000 unchanged.
			binding.Init(task, null);
			binding.ValueChange(500.0);
			double min, max;
			Assert.Null(binding.Parameter);
			Assert.False(frequency.IsBound);
			Assert.Null(frequency.Value);
			Assert.False(bindings.GetMinMax(out min, out max));
			Assert.Equal(5000.0, bindings.CoerceMax(5000));
		}
	}
}
