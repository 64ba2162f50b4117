/*
 * A toggle switch that keeps any number of bound task parameters in step with its boolean value.
 * Init ties each binding to the task and pushes the current Value. OnValueChanged then pushes
 * every later change to all of them. The type description provider limits the property list, and
 * the designer and action list add a smart tag with Value and a verb that opens the binding
 * editor.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;
using NationalInstruments.SignalExpress.Shared;
using System.ComponentModel.Design;

namespace NationalInstruments.SignalExpress.Plugins.Designer.Components
{
    /// <summary>
    /// This class extends the Switch control with parameter binding and designer support
    /// </summary>
    [ToolboxBitmap(typeof(NationalInstruments.UI.WindowsForms.Switch))]
    [Designer(typeof(mxwSwitchDesigner))]
    [TypeDescriptionProvider(typeof(mxwSwitchTypeDescriptionProvider))]
    public class Switch : NationalInstruments.UI.WindowsForms.Switch, ImxwDesignerControl, IFilterProperties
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
                // Replacing the collection does not bind its entries; only Init calls Init on each
                // binding.
                this.m_BoundParameters = value;
            }
        }
        #endregion


        #region Constructor and Overrides

        /// <summary>
        /// Initializes a new instance of the <see cref="Switch"/> class.
        /// </summary>
        public Switch()
        {
        }

        #region ImxwDesignerControl Members

        public void Init(mxwTask task, ImxwDesignerManager mgr)
        {
            this.m_Task = task;
            this.m_Mgr = mgr;
            // Each binding gets the task and this control first, then the current Value, so every
            // parameter starts from the switch's state.
            foreach (mxwProgrammaticParameterBinding pb in this.m_BoundParameters)
            {
                pb.Init(task, this);
                pb.ValueChange(this.Value);
            }
        }
        public void mxwFinalize()
        {
        }

        /// <summary>
        /// Designer changes need no work here, because unlike the slide a switch has no range to
        /// recompute.
        /// </summary>
        public void ComponentChanged(object sender, ComponentChangedEventArgs args)
        {
        }
        #endregion

        #endregion

        #region IFilterProperties Members

        public Guid DataType
        {
            get { return Helpers.g_LVBooleanType; }
        }

        public void FilterProperties(PropertyDescriptorCollection props)
        {
        }

        public bool GetHelpPath(out string path)
        {
            path = "OI_";
            return true;
        }

        #endregion

        protected override void OnValueChanged(EventArgs e)
        {
            base.OnValueChanged(e);
            // The base call runs first so other ValueChanged handlers see the change. Then the new
            // Value goes to every binding in collection order.
            foreach (mxwProgrammaticParameterBinding pvb in this.m_BoundParameters)
            {
                pvb.ValueChange(this.Value);
            }
        }
    }
    /// <summary>
    /// This class will ensure that the current Switch class exposes the required properties for serialization in the toolbox
    /// </summary>
    public class mxwSwitchTypeDescriptionProvider : LocalizedTypeDescriptionProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="mxwSwitchTypeDescriptionProvider"/> class with permission to expose the following properties:
        /// Value, ForeColor, BackColor, OnColor, OffColor, Border, SwitchStyle, InteractionMode and BoundParameters.
        /// </summary>
        public mxwSwitchTypeDescriptionProvider()
            : base(typeof(NationalInstruments.SignalExpress.Plugins.Designer.Components.Switch))
        {
            // Properties are matched by these strings, so each string must track the name of the
            // property it refers to.
            this.VisibleAttributes.Add("Value");
            this.VisibleAttributes.Add("ForeColor");
            this.VisibleAttributes.Add("BackColor");
            this.VisibleAttributes.Add("OnColor");
            this.VisibleAttributes.Add("OffColor");
            this.VisibleAttributes.Add("Border");
            this.VisibleAttributes.Add("SwitchStyle");
            this.VisibleAttributes.Add("InteractionMode");
            this.VisibleAttributes.Add("BoundParameters");

        }
    }

    #region mxwSwitchDesigner
    public class mxwSwitchDesigner : BaseControlDesigner
    {
        private DesignerActionList[] m_ActionList;
        public mxwSwitchDesigner()
            : base()
        {
        }

        protected override void InitializeDesignerActionList()
        {
            // The action list is built once here. GetDesignerActionList returns the cached array
            // and asserts that it exists, so it depends on this method having run.
            Switch ctrl = this.Control as Switch;
            MessageSink.Sink.DebugAssert(ctrl != null, this, "no Switch.");
            mxwSwitchDesignerActionList<Switch, mxwSwitchDesigner> list =
                new mxwSwitchDesignerActionList<Switch, mxwSwitchDesigner>(ctrl, this);
            this.m_ActionList = new DesignerActionList[] { list };
        }

        protected override DesignerActionList[] GetDesignerActionList()
        {
            MessageSink.Sink.DebugAssert(this.m_ActionList != null, this, "no actionlist.");
            return this.m_ActionList;
        }

    }
    #endregion
    #region mxwSwitchDesignerActionList
    internal class mxwSwitchDesignerActionList<TControl, TService> : DesignerActionListBase<TControl>
        where TControl : class, IComponent
    {
        #region MemberName

        /// <summary>
        /// Each constant names both the member on this list and the control property it reaches.
        /// </summary>
        protected const string MemberNameBoundParameters = "BoundParameters";
        protected const string MemberNameValue = "Value";
        #endregion
        #region Constructor and Overrides

        public mxwSwitchDesignerActionList(TControl target, TService designerService)
            : base(target)
        {
        }

        protected override void AddActionItems()
        {
            // The member name must be the Value property declared on this list, which the designer
            // finds by name.
            AddPropertyItem(MemberNameValue, NationalInstruments.SignalExpress.Plugins.Properties.Resources.PROP_Value, DesignerActionListBase<TControl>.CategoryDefault, NationalInstruments.SignalExpress.Plugins.Properties.Resources.DESC_Value2);

            // The name must match the EditBoundParameters method below, which the designer calls
            // by name.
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
            // Items is emptied before the editor opens for the BoundParameters property of Target.
            this.Items.Clear();
            DesignUtility.LaunchEditor(this.Target, MemberNameBoundParameters);
        }
        public bool Value
        {
            // This is typed bool to match the switch's Value, and the value is read from the
            // control by property name.
            get { return GetPropertyValue<bool>(MemberNameValue); }
            set { SetPropertyValue(MemberNameValue, value); }
        }
        #endregion
        #region Methods
        #endregion
    }
    #endregion
}
