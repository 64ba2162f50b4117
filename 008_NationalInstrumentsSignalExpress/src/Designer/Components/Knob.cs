/*
 * A Knob control whose value is tied to task parameters through its BoundParameters bindings. Init
 * hands each binding the task and this control, then pushes the current value to it. After that,
 * every value change made with the mouse is wrapped in BeginValueChange/EndValueChange and sent to
 * each binding. The range comes from UpdateRange: until Minimum or Maximum is set, it follows the
 * bindings' min/max. Both ends are always passed through the bindings' CoerceMin/CoerceMax.
 */
using System;
using Infragistics.Win;
using Infragistics.Win.UltraWinExplorerBar;
using System.ComponentModel;
using System.Windows.Forms;
using System.ComponentModel.Design;
using ST = System.Threading;
using NationalInstruments;
using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;
using System.CodeDom;
using System.Drawing;
using System.Drawing.Drawing2D;
using NationalInstruments.NetworkVariable;
using NationalInstruments.SignalExpress.Shared; 

namespace NationalInstruments.SignalExpress.Plugins.Designer.Components
{
	/// <summary>
	/// Represents Knob UI control.
	/// </summary>
    [TypeDescriptionProvider(typeof(mxwKnobTypeDescriptionProvider))]
	[ToolboxBitmap(typeof(NationalInstruments.UI.WindowsForms.Knob))]
	[Designer(typeof(mxwKnobDesigner))]
	public class Knob : NationalInstruments.UI.WindowsForms.Knob, ImxwDesignerControl, IFilterProperties
	{
		// This control supports ParameterBinding
		//
		private mxwTask m_Task;
		ImxwDesignerManager m_Mgr;

		mxwProgrammaticParameterBindingCollection m_BoundParameters = new mxwProgrammaticParameterBindingCollection();
		/// <summary>
		/// Collection of mxwProgrammaticParameterBinding objects.
		/// </summary>
		[Category("ParameterBinding")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public mxwProgrammaticParameterBindingCollection BoundParameters
		{ get { return m_BoundParameters; } set { m_BoundParameters = value; } }
		
		/// <summary>
		/// Set by either range setter and never reset here, so after any explicit setting the range
		/// no longer follows the bound parameters.
		/// </summary>
		bool m_UserSetRange;

		/// <summary>
		/// Min parameter value
		/// </summary>
		[Category("Range")]
		public double Minimum
		{
			get { return base.Range.Minimum; }
			set 
			{
				m_UserSetRange = true;
				UpdateRange(value, base.Range.Maximum);
			}
		}

		/// <summary>
		/// Max parameter value
		/// </summary>
		[Category("Range")]
		public double Maximum
		{
			get { return base.Range.Maximum; }
			set 
			{
				m_UserSetRange = true;
				UpdateRange(base.Range.Minimum, value);
			}
		}

		/// <summary>
		/// Creates the knob; values outside the range are coerced.
		/// </summary>
		public Knob()
		{
			// Values outside the range are clamped to it, not rejected.
			base.OutOfRangeMode = NumericOutOfRangeMode.CoerceToRange;
		}

		private void UpdateRange(double min, double max)
		{

			if (!m_UserSetRange)
			{
				double minParam, maxParam;
				// When GetMinMax reports no limits, the requested min and max are used unchanged.
				if (BoundParameters.GetMinMax(out minParam, out maxParam))
				{
					min = minParam;
					max = maxParam;
				}
			}

			// Both ends pass through the bindings' coercion even when the user set them.
			base.Range = new Range(BoundParameters.CoerceMin(min), BoundParameters.CoerceMax(max));
		}


		/// <summary>
		/// Implement ImxwDesignerControl.Init
		/// </summary>
		public void Init(mxwTask task, ImxwDesignerManager mgr)
		{
			m_Task = task;
			m_Mgr = mgr;

			foreach (mxwProgrammaticParameterBinding binding in m_BoundParameters)
			{
				binding.Init(task, this);
				// Pushes the value the knob holds now, so each bound parameter starts in step with
				// the control.
				binding.ValueChange(Value);
			}
			// Called after the bindings are initialized, so GetMinMax and the coercion can use the
			// task.
			UpdateRange(base.Range.Minimum, base.Range.Maximum);
		}

		/// <summary>
		/// ImxwDesignerControl Finalize methods.
		/// </summary>
		public void mxwFinalize()
		{
		}
		/// <summary>
		/// ComponentChanged event handler
		/// </summary>
		public void ComponentChanged(object sender, ComponentChangedEventArgs args)
		{

			// Recomputes the range from the current ends whenever the designer reports a change,
			// so the bound-parameter limits are applied again.
			UpdateRange(base.Range.Minimum, base.Range.Maximum);
		}

		/// <summary>
		/// IFilterProperties.DataType
		/// </summary>
		public Guid DataType { get { return Helpers.g_LVDoubleType; } }

		/// <summary>
		/// IFilterProperties.FilterProperties
		/// </summary>
		/// <param name="props"></param>
		public void FilterProperties(PropertyDescriptorCollection props)
		{
		}

		/// <summary>
		/// IFilterProperties.GetHelpPath
		/// </summary>
		public bool GetHelpPath(out string path)
		{
			// Always succeeds with the same fixed path prefix.
			path = "OI_";
			return true;
		}
		
		/// <summary>
		/// Begin Parameter Update.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			// The base handler runs first, then each binding is told a value change is starting.
			foreach (mxwProgrammaticParameterBinding binding in m_BoundParameters)
				binding.BeginValueChange();
		}

		/// <summary>
		/// End Parameter update.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			// Ends the change that OnMouseDown began.
			foreach (mxwProgrammaticParameterBinding binding in m_BoundParameters)
				binding.EndValueChange();
		}

		/// <summary>
		/// The virtual protected method that raises the AfterChangeValue event
		/// </summary>
		/// <param name="e">The data for the event.</param>
		protected override void OnAfterChangeValue(AfterChangeNumericValueEventArgs e)
		{
			base.OnAfterChangeValue(e);
			// Sends the new value to every binding after the base raises the event.
			foreach (mxwProgrammaticParameterBinding binding in m_BoundParameters)
				binding.ValueChange(Value);
		}
	}
}
