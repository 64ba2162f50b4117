/*
 * A multi-line text box that can be placed on a designer surface like the bound controls but binds
 * no parameters. The constructor sets its editing behavior, and Init only stores the task and
 * manager. The Font override attaches a custom converter and editor. A type description provider
 * limits the visible properties, and the designer and action list add a smart tag with a Text
 * field.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel.Design;
using NationalInstruments.SignalExpress.Shared;
using System.ComponentModel;

namespace NationalInstruments.SignalExpress.Plugins.Designer.Components
{
    /// <summary>
    /// This class inherits TextBox to add the ImxwDesignerControl interface and a few other attributes
    /// </summary>
    [TypeDescriptionProvider(typeof(mxwTextTypeDescriptionProvider))]
    [ToolboxBitmap(typeof(System.Windows.Forms.TextBox))]
    [Designer(typeof(mxwTextDesigner))]
    public class Textbox : System.Windows.Forms.TextBox, ImxwDesignerControl, IFilterProperties
    {
        public Textbox()
            : base()
        {
            // Multiline must be on for the vertical scroll bar and AcceptsReturn to take effect.
            // With AcceptsReturn and AcceptsTab set, Enter and Tab are typed into the text instead
            // of moving focus.
            this.Multiline = true;
            this.ScrollBars = ScrollBars.Vertical;
            this.AllowDrop = true;
            this.AcceptsReturn = true;
            this.AcceptsTab = true;
        }

        #region Programatic Parameter binding

        public mxwProgrammaticParameterBindingCollection BoundParameters
        {
            // Each read builds a new collection, so the control keeps no bindings of its own
            // between calls.
            get { return new mxwProgrammaticParameterBindingCollection(); }
        }

        #endregion

        private mxwTask m_Task;
        private ImxwDesignerManager m_Mgr;
        #region ImxwDesignerControl Members

        /// <summary>
        /// This only stores the task and manager, because there is no binding to initialize.
        /// </summary>
        public void Init(mxwTask task, ImxwDesignerManager mgr)
        {
            this.m_Task = task;
            this.m_Mgr = mgr;
        }
        public void mxwFinalize()
        {
        }

        public void ComponentChanged(object sender, System.ComponentModel.Design.ComponentChangedEventArgs args)
        {
        }
        #endregion
        #region DisplayType ImxwFilterProperties Members

        public Guid DataType
        {
            // This returns Guid.Empty, whereas the bound controls return a type id from Helpers.
            get { return Guid.Empty; }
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

        #region Overides

        /// <summary>
        /// The override only adds the converter and editor attributes; get and set pass straight to
        /// the base.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(mswFontConverter))
        , System.ComponentModel.Editor(typeof(mswFontEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
            }
        }

        #endregion
    }
    /// <summary>
    /// This class will ensure that the current Textbox class exposes the required properties for serialization in the toolbox
    /// </summary>
    public class mxwTextTypeDescriptionProvider : LocalizedTypeDescriptionProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="mxwTextTypeDescriptionProvider"/> class with permission to expose the following properties:
        /// ForeColor, BackColor, BorderStyle, Font, Text and ReadOnly
        /// </summary>
        public mxwTextTypeDescriptionProvider()
            : base(typeof(Textbox))
        {
            // Only these six properties are listed by name. BoundParameters is not among them,
            // because the text box holds no bindings.
            this.VisibleAttributes.Add("ForeColor");
            this.VisibleAttributes.Add("BackColor");
            this.VisibleAttributes.Add("BorderStyle");
            this.VisibleAttributes.Add("Font");
            this.VisibleAttributes.Add("Text");
            this.VisibleAttributes.Add("ReadOnly");
        }
    }

    #region mxwTextDesigner
    public class mxwTextDesigner : BaseControlDesigner
    {
        private DesignerActionList[] m_ActionList;

        public mxwTextDesigner()
            : base()
        {
        }

        protected override void InitializeDesignerActionList()
        {
            // The action list is built once here and returned by GetDesignerActionList, which
            // asserts that it exists.
            Textbox ctrl = this.Control as Textbox;
            MessageSink.Sink.DebugAssert(ctrl != null, this, "no Text.");
            mxwTextDesignerActionList<Textbox, mxwTextDesigner> list =
                new mxwTextDesignerActionList<Textbox, mxwTextDesigner>(ctrl, this);
            this.m_ActionList = new DesignerActionList[] { list };
        }

        protected override DesignerActionList[] GetDesignerActionList()
        {
            MessageSink.Sink.DebugAssert(this.m_ActionList != null, this, "no actionlist.");
            return this.m_ActionList;
        }


    }
    #endregion
    #region mxwTextDesignerActionList
    internal class mxwTextDesignerActionList<TControl, TService> : DesignerActionListBase<TControl>
        where TControl : class, IComponent
    {
        #region MemberName

        protected const string MemberNameText = "Text";
        #endregion
        #region Constructor and Overrides

        public mxwTextDesignerActionList(TControl target, TService designerService)
            : base(target)
        {
        }

        protected override void AddActionItems()
        {
            // The member name must match the Text property declared below on this list, which
            // forwards to the control's Text.
            AddPropertyItem(MemberNameText, NationalInstruments.SignalExpress.Plugins.Properties.Resources.PROP_Text, DesignerActionListBase<TControl>.CategoryDefault, NationalInstruments.SignalExpress.Plugins.Properties.Resources.DESC_Text);
        }
        #endregion
        #region Properties

        /// <summary>
        /// This Text is the list's proxy, read and written through the control property of the same
        /// name.
        /// </summary>
        public string Text
        {
            get { return GetPropertyValue<string>(MemberNameText); }
            set { SetPropertyValue(MemberNameText, value); }
        }

        #endregion
    }
    #endregion
}
