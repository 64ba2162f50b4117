/*
 * A numeric slide that keeps any number of bound task parameters in step with its value and takes
 * its range from them. Init binds each parameter and pushes the current value. Mouse-down and
 * mouse-up bracket a drag with BeginValueChange and EndValueChange, and OnAfterChangeValue pushes
 * each value change in between. UpdateRange runs from Init, ComponentChanged and the Minimum and
 * Maximum setters. It uses the parameters' own limits until a user sets either end by hand, and
 * passes both ends through the collection's coercion. The provider, designer and action list
 * expose chosen properties and add a smart tag with Value, Minimum, Maximum and a binding-editor
 * verb.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;
using System.Windows.Forms;
using System.ComponentModel.Design;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins.Designer.Components
{
    [TypeDescriptionProvider(typeof(mxwSlideTypeDescriptionProvider))]
    [ToolboxBitmap(typeof(NationalInstruments.UI.WindowsForms.Slide))]
    [Designer(typeof(mxwSlideDesigner))]
    public class Slide : NationalInstruments.UI.WindowsForms.Slide, ImxwDesignerControl, IFilterProperties
    {
        private mxwTask m_Task;
        private ImxwDesignerManager m_Mgr;

        #region Programmatic Parameter binding

        private mxwProgrammaticParameterBindingCollection m_BoundParameters =
            new mxwProgrammaticParameterBindingCollection();

        /// <summary>
        /// Gets the bound parameters collection.
        /// </summary>
        /// <value>The bound parameters.</value>
        [Category("ParameterBinding")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public mxwProgrammaticParameterBindingCollection BoundParameters
        {
            get
            {
                return this.m_BoundParameters;
            }
            set
            {
                // This replaces the whole collection. Only Init calls Init on each binding, so
                // bindings in a collection set here are tied to the task once Init runs.
                this.m_BoundParameters = value;
            }
        }

        /// <summary>
        /// Either range setter sets this to true and nothing resets it. From then on UpdateRange
        /// keeps the given ends instead of taking the parameters' limits.
        /// </summary>
        private bool m_UserSetRange = false;

        [Category("Range")]
        public double Minimum
        {
            get { return Range.Minimum; }
            set
            {
                // The flag is set before UpdateRange so the new minimum is used rather than
                // replaced by the parameters' range. The current maximum is kept as the other end.
                m_UserSetRange = true;
                UpdateRange(value, Range.Maximum);
            }
        }

        [Category("Range")]
        public double Maximum
        {
            get { return Range.Maximum; }
            set
            {
                // As with Minimum, the flag comes first, and the current minimum is kept as the
                // other end.
                m_UserSetRange = true;
                UpdateRange(Range.Minimum, value);
            }
        }

        #endregion

        public Slide()
        {
            // With this mode a Value outside Range is coerced into it, for example after
            // UpdateRange narrows the range below the current value.
            this.OutOfRangeMode = NumericOutOfRangeMode.CoerceValueToRange;
        }

        #region ImxwDesignerControl Members

        public void Init(mxwTask task, ImxwDesignerManager mgr)
        {
            this.m_Task = task;
            this.m_Mgr = mgr;
            // Each binding is tied to the task and this control and then given the slide's current
            // value. This happens before the range is recomputed on the last line.
            foreach (mxwProgrammaticParameterBinding pb in this.m_BoundParameters)
            {
                pb.Init(task, this);
                pb.ValueChange(this.Value);
            }
            // Passing the current ends keeps a hand-set range, subject only to the coercion inside
            // UpdateRange.
            this.UpdateRange(Range.Minimum, Range.Maximum);
        }
        public void mxwFinalize()
        {
        }

        public void ComponentChanged(object sender, System.ComponentModel.Design.ComponentChangedEventArgs args)
        {
            // Any change reported by the designer recomputes the range, so edits to the bound
            // parameters can move the limits.
            this.UpdateRange(Range.Minimum, Range.Maximum);
        }
        #endregion

        public Guid DataType
        {
            get { return Helpers.g_LVDoubleType; }
        }

        public void FilterProperties(PropertyDescriptorCollection props)
        {
        }

        public bool GetHelpPath(out string path)
        {
            path = "OI_";
            return true;
        }

        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Every binding is told that a change is starting when the mouse goes down, before any
            // value changes of the drag arrive.
            foreach (mxwProgrammaticParameterBinding pb in this.m_BoundParameters)
            {
                pb.BeginValueChange();
            }
        }
        protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseUp(e);
            foreach (mxwProgrammaticParameterBinding pb in this.m_BoundParameters)
            {
                // This closes what OnMouseDown opened. It runs on every mouse-up, whether or not
                // the value moved.
                pb.EndValueChange();
            }
        }
        protected override void OnAfterChangeValue(AfterChangeNumericValueEventArgs e)
        {
            base.OnAfterChangeValue(e);
            foreach (mxwProgrammaticParameterBinding pb in this.m_BoundParameters)
            {
                // This runs after the base has applied the new value, so each binding receives the
                // value the slide now holds, in collection order.
                pb.ValueChange(this.Value);
            }
        }

        private void UpdateRange(double min, double max)
        {
            // Parameter limits win only while no range was set by hand and GetMinMax reports
            // limits. For example, with limits 0 and 10 the arguments are ignored and the range
            // becomes 0 to 10 before coercion.
            if (!m_UserSetRange)
            {
                double pmin, pmax;
                if (BoundParameters.GetMinMax(out pmin, out pmax))
                {
                    min = pmin;
                    max = pmax;
                }
            }
            // Both ends pass through CoerceMin and CoerceMax, whichever branch supplied them.
            Range = new Range(BoundParameters.CoerceMin(min), BoundParameters.CoerceMax(max));
        }
    }

    /// <summary>
    /// This class will ensure that the current Slide class exposes the required properties for serialization in the toolbox
    /// </summary>
    public class mxwSlideTypeDescriptionProvider : LocalizedTypeDescriptionProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="mxwSlideTypeDescriptionProvider"/> class with permission to expose the following properties:
        /// PointerColor, FillMode, Value, FillStyle, ForeColor, BackColor, FillBaseValue, SlideStyle, FillBackColor, FillColor, Border, CoercionMode, CoercionInterval, InteractionMode, BoundParameters, ScaleBaseLineColor, ScaleType, ScalePosition, InvertedScale, ScaleBaseLineVisible, ScaleVisible, ScaleArc, Minimum, Maximum
        /// </summary>
        public mxwSlideTypeDescriptionProvider()
            : base(typeof(NationalInstruments.SignalExpress.Plugins.Designer.Components.Slide))
        {
            // Properties are matched by these strings. Minimum and Maximum here are the range
            // properties declared by the Slide class above.
            this.VisibleAttributes.Add("PointerColor");
            this.VisibleAttributes.Add("FillMode");
            this.VisibleAttributes.Add("Value");
            this.VisibleAttributes.Add("FillStyle");
            this.VisibleAttributes.Add("ForeColor");
            this.VisibleAttributes.Add("BackColor");
            this.VisibleAttributes.Add("FillBaseValue");
            this.VisibleAttributes.Add("SlideStyle");
            this.VisibleAttributes.Add("FillBackColor");
            this.VisibleAttributes.Add("FillColor");
            this.VisibleAttributes.Add("Border");
            this.VisibleAttributes.Add("CoercionMode");
            this.VisibleAttributes.Add("CoercionInterval");
            this.VisibleAttributes.Add("InteractionMode");
            this.VisibleAttributes.Add("BoundParameters");
            this.VisibleAttributes.Add("ScaleBaseLineColor");
            this.VisibleAttributes.Add("ScaleType");
            this.VisibleAttributes.Add("ScalePosition");
            this.VisibleAttributes.Add("InvertedScale");
            this.VisibleAttributes.Add("ScaleBaseLineVisible");
            this.VisibleAttributes.Add("ScaleVisible");
            this.VisibleAttributes.Add("ScaleArc");
            this.VisibleAttributes.Add("Minimum");
            this.VisibleAttributes.Add("Maximum");
        }
    }

    public class mxwSlideDesigner : BaseControlDesigner
    {
        private DesignerActionList[] m_ActionList;

        public mxwSlideDesigner()
            : base()
        {
        }

        protected override void InitializeDesignerActionList()
        {
            // The action list is built once here. GetDesignerActionList returns that same array
            // and asserts that it was built.
            Slide ctrl = this.Control as Slide;
            MessageSink.Sink.DebugAssert(ctrl != null, this, "no Slide.");
            mxwSlideDesignerActionList<Slide, mxwSlideDesigner> list =
                new mxwSlideDesignerActionList<Slide, mxwSlideDesigner>(ctrl, this);
            this.m_ActionList = new DesignerActionList[] { list };
        }

        protected override DesignerActionList[] GetDesignerActionList()
        {
            MessageSink.Sink.DebugAssert(this.m_ActionList != null, this, "no actionlist.");
            return this.m_ActionList;
        }

    }
    #region mxwSlideDesignerActionList
    internal class mxwSlideDesignerActionList<TControl, TService> : DesignerActionListBase<TControl>
        where TControl : class, IComponent
    {
        #region MemberName

        /// <summary>
        /// Each constant is both the name of a member on this list and the name of the control
        /// property it reaches, so both must keep the same spelling.
        /// </summary>
        protected const string MemberNameBoundParameters = "BoundParameters";

        protected const string MemberNameValue = "Value";
        protected const string MemberNameMinimum = "Minimum";
        protected const string MemberNameMaximum = "Maximum";

        #endregion
        #region Constructor and Overrides

        public mxwSlideDesignerActionList(TControl target, TService designerService)
            : base(target)
        {
        }

        protected override void AddActionItems()
        {
            // Property items find their getter and setter on this list by name, which is why
            // Value, Minimum and Maximum are declared below under these constant names.
            AddPropertyItem(MemberNameValue, NationalInstruments.SignalExpress.Plugins.Properties.Resources.PROP_Value, DesignerActionListBase<TControl>.CategoryDefault, NationalInstruments.SignalExpress.Plugins.Properties.Resources.DESC_Value);
            AddPropertyItem(MemberNameMinimum, NationalInstruments.SignalExpress.Plugins.Properties.Resources.PROP_Minimum, DesignerActionListBase<TControl>.CategoryDefault, NationalInstruments.SignalExpress.Plugins.Properties.Resources.DESC_Minimum);
            AddPropertyItem(MemberNameMaximum, NationalInstruments.SignalExpress.Plugins.Properties.Resources.PROP_Maximum, DesignerActionListBase<TControl>.CategoryDefault, NationalInstruments.SignalExpress.Plugins.Properties.Resources.DESC_Maximum);

            // The string names the EditBoundParameters method below, which the designer invokes by
            // name.
            AddMethodItem(
                "EditBoundParameters",
                NationalInstruments.SignalExpress.Plugins.Properties.Resources.VERB_BoundParameters,
                DesignerActionListBase<TControl>.CategoryDefault,
                GetPropertyDescription(MemberNameBoundParameters),
                false);
        }
        #endregion
        #region Properties

        public void EditBoundParameters()
        {
            this.Items.Clear();
            // This opens the editor for the BoundParameters property on the target control.
            DesignUtility.LaunchEditor(this.Target, MemberNameBoundParameters);
        }

        public double Value
        {
            // Each proxy forwards reads and writes to the control property named by its constant.
            get { return GetPropertyValue<double>(MemberNameValue); }
            set { SetPropertyValue(MemberNameValue, value); }
        }
        public double Minimum
        {
            get { return GetPropertyValue<double>(MemberNameMinimum); }
            set { SetPropertyValue(MemberNameMinimum, value); }
        }
        public double Maximum
        {
            get { return GetPropertyValue<double>(MemberNameMaximum); }
            set { SetPropertyValue(MemberNameMaximum, value); }
        }
        #endregion
        #region Methods
        #endregion
    }
    #endregion
}
