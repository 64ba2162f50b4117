/*
 * Numeric edit control for the designer whose value is kept in step with a set of parameter
 * bindings and whose range follows those bindings until Minimum or Maximum is set by hand. Init
 * must run first: it hands each binding the task and this control, pushes the current value, and
 * computes the range. After that, every value change is pushed to all bindings, and each designer
 * component change recomputes the range through UpdateRange.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.ComponentModel.Design;

using NationalInstruments.UI.WindowsForms;
using NationalInstruments.UI;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins.Designer.Components
{
	#region Designer
	[ToolboxBitmap(typeof(NumericEdit))]
	[TypeDescriptionProvider(typeof(mxwNumericTypeDescriptionProvider))]
	[Designer(typeof(mxwNumericDesigner))]
	#endregion
	// Inherit from 3rd party
	#region Class Declaration
	public class Numeric : NumericEdit, ImxwDesignerControl, IFilterProperties
	#endregion
	{
		#region Construction
		public Numeric()
		{
			// Entered values outside Range are coerced into it rather than rejected.
			OutOfRangeMode = NumericOutOfRangeMode.CoerceToRange;
		}
		#endregion

		#region ImxwDesignerControl Members

		private mxwTask m_Task;
		private ImxwDesignerManager m_Mgr;

		#region BoundParameters Member
		private mxwProgrammaticParameterBindingCollection m_BoundParameters  = new mxwProgrammaticParameterBindingCollection();

		[Category("ParameterBinding")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public mxwProgrammaticParameterBindingCollection BoundParameters
		{
			get 
			{
				return m_BoundParameters;
			}
			set
			{
				m_BoundParameters = value;
			}
		}


		#endregion

		#region Range member
		/// <summary>
		/// Once either Minimum or Maximum has been set, this stays true, so UpdateRange stops
		/// taking limits from the bindings for the life of the control.
		/// </summary>
		bool m_UserSetRange = false;

		[Category("Range")]
		public double Minimum
		{
			get 
			{
				return Range.Minimum;
			}
			set
			{
				m_UserSetRange = true;
				UpdateRange(value, Range.Maximum);
			}
		}

		[Category("Range")]
		public double Maximum 
		{
			get 
			{
				return Range.Maximum;
			}
			set
			{
				m_UserSetRange = true;
				UpdateRange(Range.Minimum, value);
			}
		}
		#endregion

		public void Init(mxwTask task, ImxwDesignerManager mgr)
		{
			m_Task = task;
			m_Mgr = mgr;

			foreach (mxwProgrammaticParameterBinding bound in m_BoundParameters)
			{
				// Each binding receives the task and the control before its first ValueChange
				// call.
				bound.Init(task, this);
				bound.ValueChange(Value);
			}

			UpdateRange(Range.Minimum, Range.Maximum);
		}

		public void mxwFinalize()
		{
		}

		public void ComponentChanged(object sender, ComponentChangedEventArgs args)
		{
			UpdateRange(Range.Minimum, Range.Maximum);
		}

		public Guid DataType
		{
			get { return Helpers.g_LVDoubleType; }
		}
        #endregion

		#region IFilterProperties Members

		public void FilterProperties( PropertyDescriptorCollection props )
		{
		}

		#endregion


		#region IFileInteraction Members

		public bool GetHelpPath(out string path)
		{
			path = @"OI_";
			return true;
		}
		#endregion

		#region Event overrides
		protected override void OnAfterChangeValue(AfterChangeNumericValueEventArgs e)
		{
			base.OnAfterChangeValue(e);
			foreach (mxwProgrammaticParameterBinding bound in m_BoundParameters)
			{
				bound.ValueChange(Value);
			}
		}

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);

            // if focused control has changed, user hits Tab key or clicks another control
            ContainerControl container = Parent as ContainerControl;
            if (container != null)
            {
                // A parent that is not a ContainerControl is left alone; otherwise no control
                // stays active in it after focus leaves.
                container.ActiveControl = null;
            }
		}

		protected override void OnValidated(EventArgs e)
		{
			base.OnValidated(e);
		}
		#endregion

		/// <summary>
		/// With no manual range, limits reported by the bindings replace the ones passed in, and
		/// both ends then go through the bindings' coercion. Example: the bindings report 0 to 10
		/// and the call passes -5 to 5, so Range becomes the coerced 0 to 10. After Minimum is set
		/// to 2 by hand, the call passes 2 and the current maximum, and only coercion is applied.
		/// </summary>
		private void UpdateRange(double min, double max)
		{
			if (!m_UserSetRange)
			{
				double parameterMin;
				double parameterMax;
				if (BoundParameters.GetMinMax(out parameterMin, out parameterMax))
				{
					min = parameterMin;
					max = parameterMax;
				}
			}
			Range = new Range(BoundParameters.CoerceMin(min), BoundParameters.CoerceMax(max));
		}


	}
}
