/*
 * A drop-down list that shows the text choices of one bound task parameter and writes the chosen
 * item back to it. Init fills the list from the parameter's StringVals and selects the entry that
 * matches its current value. After that, OnSelectedIndexChanged passes every selection change to
 * the binding. The single BoundParameter is the entry the control itself places in
 * BoundParameters. The nested designer and action list give the form designer a smart-tag verb
 * that opens the editor for that property.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel.Design;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins.Designer.Components
{
    /// <summary>
    /// Represents a windows based ListControl with its dropdownstyle property fixed to DropdownList
    /// </summary>
    [ToolboxBitmap(typeof(ComboBox))]
    [Designer(typeof(mxwRingDesigner))]
    [TypeDescriptionProvider(typeof(mxwRingTypeDescriptionProvider))]
    public class Ring : ComboBox, ImxwDesignerControl, IFilterProperties
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Ring"/> class.
        /// </summary>
        public Ring()
        {
            // With the style fixed to DropDownList the user cannot type free text, so the
            // selection can only be one of the entries in Items.
            this.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // Field initializers run before this body, so both fields already exist here and the
            // default binding becomes the collection's first entry.
            this.m_BoundParameters.Add(this.m_BoundParameter);
            this.m_BoundParameters.ItemRemoved += new EventHandler<ParamRemovedEventArgs>(m_BoundParameters_ItemRemoved);
        }

        /// <summary>
        /// This runs for any binding the collection drops and only stores a fresh binding object in
        /// the field. That object is not added to the collection here; the BoundParameter setter
        /// adds its own value right after its Remove call.
        /// </summary>
        void m_BoundParameters_ItemRemoved(object sender, ParamRemovedEventArgs e)
        {
            this.m_BoundParameter = new mxwProgrammaticParameterBinding();
        }

        #region Programmatic Parameter binding


        private mxwProgrammaticParameterBinding m_BoundParameter = new mxwProgrammaticParameterBinding();
        private mxwProgrammaticParameterBindingCollection m_BoundParameters = new mxwProgrammaticParameterBindingCollection();

        /// <summary>
        /// Gets or sets the bound parameter.
        /// </summary>
        /// <value>The bound parameter.</value>
        [Category("ParameterBinding")]
        [Editor(typeof(TreeUITypeEditor), typeof(UITypeEditor))]
        [MergableProperty(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public mxwProgrammaticParameterBinding BoundParameter
        {
            get
            {
                return this.m_BoundParameter;
            }
            set
            {
                // Assigning the instance already held does nothing, which avoids removing and
                // re-adding the same binding.
                if (!ReferenceEquals(this.m_BoundParameter, value))
                {
                    // Remove comes before the assignment. If ItemRemoved fires, its handler stores
                    // a fresh binding, and the next line replaces that with value.
                    this.m_BoundParameters.Remove(this.m_BoundParameter);
                    this.m_BoundParameter = value;
                    this.m_BoundParameters.Add(this.m_BoundParameter);
                }
            }
        }

        /// <summary>
        /// This is hidden from serialization because BoundParameter already serializes its content,
        /// and the control itself only puts that binding in here.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public mxwProgrammaticParameterBindingCollection BoundParameters
        {
            get
            {
                return this.m_BoundParameters;
            }
        }
        #endregion

        private mxwTask m_Task;
        private ImxwDesignerManager m_Mgr;

        #region ImxwDesignerControl Members

        public void Init(mxwTask task, ImxwDesignerManager mgr)
        {
            // Clearing first means a repeated Init rebuilds the list instead of appending a second
            // copy of the values.
            this.Items.Clear();
            this.m_Task = task;
            this.m_Mgr = mgr;
            // The binding is initialized with the task and this control before its Parameter is
            // read below.
            this.m_BoundParameter.Init(task, this);
            if (this.m_BoundParameter.Parameter != null)
            {
                this.Items.AddRange(this.m_BoundParameter.Parameter.StringVals);
                string val = this.m_BoundParameter.Parameter.Value as string;                
                if (val != null)
                {
                    // FindStringExact returns -1 when no entry matches, which clears the
                    // selection. Any change of index raises OnSelectedIndexChanged and so sends
                    // the item back to the binding.
                    this.SelectedIndex = this.FindStringExact(val);                
                }
                else if (this.m_BoundParameter.Parameter.Value is IConvertible)
                {
                    // A non-string value is taken as a zero-based index, so a value of 2 selects
                    // the third string in StringVals.
                    this.SelectedIndex = Convert.ToInt32(this.m_BoundParameter.Parameter.Value);
                }
            }
        }
        public void mxwFinalize()
        {
        }

        public void ComponentChanged(object sender, ComponentChangedEventArgs args)
        {
        }

        #endregion

        public Guid DataType
        {
            get { return Helpers.g_LVEnumType; }
        }

        public void FilterProperties(PropertyDescriptorCollection props)
        {
        }

        public bool GetHelpPath(out string path)
        {
            path = "OI_";
            return true;
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            // The base call runs first so other SelectedIndexChanged handlers fire. SelectedItem
            // is null when the index is -1, and that null is passed on as well.
            this.m_BoundParameter.ValueChange(this.SelectedItem);
        }

        public class mxwRingTypeDescriptionProvider : LocalizedTypeDescriptionProvider
        {
            public mxwRingTypeDescriptionProvider()
                : base(typeof(NationalInstruments.SignalExpress.Plugins.Designer.Components.Ring))
            {
                // Properties are named as strings, so renaming any of these four properties needs
                // the matching string changed here.
                this.VisibleAttributes.Add("ForeColor");
                this.VisibleAttributes.Add("BackColor");
                this.VisibleAttributes.Add("Border");
                this.VisibleAttributes.Add("BoundParameter");
            }
        }

        #region mxwRingDesigner
        public class mxwRingDesigner : BaseControlDesigner
        {
            private DesignerActionList[] m_ActionList;

            public mxwRingDesigner()
                : base()
            {
            }

            protected override void InitializeDesignerActionList()
            {
                // The single action list is built here. GetDesignerActionList returns the cached
                // array and asserts that it exists, so it depends on this method having run first.
                Ring ctrl = this.Control as Ring;
                MessageSink.Sink.DebugAssert(ctrl != null, this, "no Ring.");
                mxwRingDesignerActionList<Ring, mxwRingDesigner> list =
                    new mxwRingDesignerActionList<Ring, mxwRingDesigner>(ctrl, this);
                this.m_ActionList = new DesignerActionList[] { list };
            }

            protected override DesignerActionList[] GetDesignerActionList()
            {
                MessageSink.Sink.DebugAssert(this.m_ActionList != null, this, "no actionlist.");
                return this.m_ActionList;
            }

        }
        #endregion
        #region mxwRingDesignerActionList
        internal class mxwRingDesignerActionList<TControl, TService> : DesignerActionListBase<TControl>
            where TControl : class, IComponent
        {
            #region MemberName


            protected const string MemberNameBoundParameter = "BoundParameter";
            #endregion
            #region Constructor and Overrides

            public mxwRingDesignerActionList(TControl target, TService designerService)
                : base(target)
            {
            }

            protected override void AddActionItems()
            {
                // The first argument must equal the name of a public method on this list, because
                // the designer invokes method items by that name; here that method is
                // EditBoundParameter below.
                AddMethodItem(
                    "EditBoundParameter",
                    NationalInstruments.SignalExpress.Plugins.Properties.Resources.VERB_BoundParameter,
                    DesignerActionListBase<TControl>.CategoryDefault,
                    GetPropertyDescription(MemberNameBoundParameter),
                    false);
            }
            #endregion
            #region Methods

            public void EditBoundParameter()
            {
                this.Items.Clear();
                // The constant names the control property whose editor opens, so it must match
                // Ring.BoundParameter.
                DesignUtility.LaunchEditor(this.Target, MemberNameBoundParameter);
            }
            #endregion
        }
        #endregion
    }
}
