using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinExplorerBar;
using System.Runtime.InteropServices;
using NationalInstruments.UI;
using System.Security.Permissions;
using NationalInstruments.SignalExpress.Shared;


namespace NationalInstruments.SignalExpress.Plugins.Designer.Components
{
    ///-------------------------------------------------------------------------
    /// <summary>
    /// A base class for user conrols (.NET 2003 only)
    /// </summary>
    ///-------------------------------------------------------------------------
    public class mxwUserControl : System.Windows.Forms.UserControl, ImxwDesignerControl
    {
        #region Data members

            ///------------------------------------------------------
            /// <summary>
            /// Holds a reference to the mxwTask that owns this mxwOIControl.
            /// </summary>
            //------------------------------------------------------
            private mxwTask             m_Task;

            ///------------------------------------------------------
            /// <summary>
            /// Holds a reference to designer manager for this control.
            /// </summary>
            //------------------------------------------------------
            private ImxwDesignerManager m_Mgr;

            ///------------------------------------------------------
            /// <summary>
            /// Holds a reference to the properties of this control.
            /// </summary>
            //------------------------------------------------------
            private mxwUserControlProperties m_Properties;

            ///------------------------------------------------------
            /// <summary>
            /// A control added to the the user control and shifted away to position -1000,-1000 to help with the ultrawin bug 360042
            /// </summary>
            //------------------------------------------------------
            private System.Windows.Forms.Label m_ClickLabel;

        #endregion


        #region Event Handlers

        /// <summary>
        /// Fires when the name of the User Control changes.
        /// </summary>
        public event EventHandler TitleChanged;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the mxwTask that holds this control.
        /// </summary>
        [Browsable(false)]
        public mxwTask Task
        {
            // Assigning a task here only stores it; unlike Init, it does not pass the task on to
            // child controls.
            get { return m_Task; }
            set { m_Task = value; }
        }

        /// <summary>
        /// Gets the properties for this control.
        /// </summary>
        internal mxwUserControlProperties Properties
        {
            get { return m_Properties; }
        }

        /// <summary>
        /// Gets or sets the internal name of the user control.
        /// </summary>
        [Browsable(false)]
        public string InternalName
        {
            get { return Name; }
            // Routed through Name rather than base.Name, so renaming by this property also raises
            // TitleChanged.
            set { Name = value; }
        }

        /// <summary>
        /// Gets/Sets the name of the user control
        /// </summary>
        public string Name
        {
            get {return base.Name; }
            set 
            {
               
                // Only a real change is stored and announced; assigning the current name again
                // raises no TitleChanged.
                if (base.Name != value)
                {
                    // The base name is updated before the event fires, so handlers that read Name
                    // see the new title.
                    base.Name = value;
                    if (TitleChanged != null)
                        TitleChanged(this, System.EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Gets the data type that this control is bound to (always empty).
        /// </summary>
        public Guid DataType
        {
            get { return Guid.Empty; }
        }
       
        #endregion

        #region Control Constructor

        /// <summary> 
        /// Control constructor.
        /// </summary>
        public mxwUserControl() 
        {
            // This runs before any handler can subscribe, so setting the initial title here raises
            // no TitleChanged.
            Name = NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_OPERATOR_INTERFACE;

            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // Created after InitializeComponent; the properties object keeps a back-reference to
            // this control and reads and writes its values live.
            m_Properties = new mxwUserControlProperties(this);

            m_ClickLabel = new System.Windows.Forms.Label();
            m_ClickLabel.Visible = false;
            m_ClickLabel.Location = new System.Drawing.Point(-1000, -1000);
            // ActiveControl accepts only a child control, so the label must be in Controls before
            // OnClick can activate it. As a child it is also disposed along with this control.
            this.Controls.Add(m_ClickLabel);          
        }

        #endregion  

        #region Disposal

            /// <summary> 
            /// Clean up any resources being used.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                // InitializeComponent never creates components, so it stays null unless assigned
                // elsewhere. Child controls, including m_ClickLabel, are disposed by base.Dispose.
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }

        #endregion

        #region Component Designer generated code
		
            /// <summary> 
            /// Required designer variable.
            /// </summary>
            private System.ComponentModel.IContainer components = null;
		
            /// <summary> 
            /// This is the second part of the control constructor used by the designer.
            /// </summary>
            private void InitializeComponent() 
            {
                //
                // mxwUserControl
                //
                this.SuspendLayout();
                this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.AllowDrop = true;
                this.DoubleBuffered = true;
                this.AutoScroll = true;
                this.AutoScrollMargin = new System.Drawing.Size(5,5);
                this.Size = new System.Drawing.Size(526, 451);
                this.ResumeLayout(false);			
            }
			
        #endregion

        #region ImxwDesignerControl Members

        /// <summary>
        /// Gets the BoundParameters for this control.
        /// </summary>
        public mxwProgrammaticParameterBindingCollection BoundParameters
        {
            // A new empty collection is returned on every call, so this control reports no bound
            // parameters and changes to the result are not kept.
            get { return new mxwProgrammaticParameterBindingCollection(); }
        }

        /// <summary>
        /// Sets up the opearator interface control with designer information.
        /// </summary>
        /// <param name="task"></param>
        /// <param name="mgr"></param>
        public void Init(mxwTask task, ImxwDesignerManager mgr)
        {
            // The task and manager are stored before the children are initialized, so they are
            // already set on this control while each child is set up.
            m_Task = task;            
            m_Mgr = mgr;

            // Only direct children that implement ImxwDesignerControl are initialized. A designer
            // control nested inside a plain container is never reached here.
            foreach (Control child in this.Controls)
            {
                ImxwDesignerControl designerControl = child as ImxwDesignerControl;
                if (designerControl != null)
                {
                    designerControl.Init(m_Task, mgr);
                }
            }
            // Extra steps for design mode only
            if (DesignMode)
            { 
            }
        }

        /// <summary>
        /// Finalized this control (i.e. cleanup before removal)
        /// </summary>
        public void mxwFinalize()
        {
            // Children are finalized but stay in Controls; the parent disposes them afterwards.
            foreach (Control child in this.Controls)
            {
                ImxwDesignerControl designerControl = child as ImxwDesignerControl;
                if (designerControl != null)
                {
                    designerControl.mxwFinalize();
                }
            }
            // Additional cleanup is done in the Dispose method which will be invoked by the parent after all controls are finalized.
        }

        /// <summary>
        /// Callback invoked by the framework when the toolbox is changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void ComponentChanged(object sender, ComponentChangedEventArgs args)
        {
        }

        #endregion


        #region Control Overrides

    

        /// <summary>
        /// Called when control is clicked.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClick(EventArgs e)
        {
           
            // Click handlers run before focus moves to the hidden label.
            base.OnClick(e);
            //Set focus to a label inside the user control to help out the ultrawin bug 360042
           this.ActiveControl = m_ClickLabel;
            
        }

        /// <summary>
        /// Called when control receives focus.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnGotFocus(EventArgs e)
        {
                base.OnGotFocus (e);
           
        }

        /// <summary>
        /// Called when the control loses focus.
        /// </summary>
        /// <param name="e"></param>
        protected override  void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus (e);
          
            
        }
        #endregion
        

        

        #region Property Browsing (.NET 2.0 ONLY)

        /// <summary>
        /// Class that implements filtering for the properties of the control.
        /// </summary>
        [TypeDescriptionProvider(typeof(mxwUserControlTypeDescriptionProvider))]
        internal class mxwUserControlProperties : IFilterProperties
        {
            /// <summary>
            /// Holds a reference to the control.
            /// </summary>
            private mxwUserControl m_Owner;

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="owner">Gets a reference to the owner of the control.</param>
            internal mxwUserControlProperties(mxwUserControl owner)
            {
                m_Owner = owner;
            }

            /// <summary>
            /// Gets/sets the backcolor of the control.
            /// </summary>
            [
            Category("Appearance"),
            DefaultValue (typeof(Color),"Control")
            ]
            public Color BackColor
            {
                get { return m_Owner.BackColor; }
                // The grid does not assign the owner's BackColor directly. The change goes through
                // DesignUtility, which is given the property by name.
                set { DesignUtility.SetPropertyValue(m_Owner, "BackColor", value); }
            }

            /// <summary>
            /// Gets/sets the forecolor of the control.
            /// </summary>
            [
            Category("Appearance"),
            DefaultValue (typeof(Color),"ControlText")
            ]
            public Color ForeColor
            {
                get { return m_Owner.ForeColor; }
                set { DesignUtility.SetPropertyValue(m_Owner, "ForeColor", value); }
            }

            /// <summary>
            /// Returns the name of the control.
            /// </summary>
            [
                Category("Appearance"),
                DefaultValue("mxwUserControl")
            ]
            public string Name
            {
                get { return m_Owner.Name; }
                // Targets InternalName rather than Name, so a value entered in the property grid
                // reaches the Name setter that raises TitleChanged.
                set { DesignUtility.SetPropertyValue(m_Owner, "InternalName", value); }
            }


            /// <summary>
            /// Hides the base class's properties from the PropertyGrid.
            /// </summary>
            /// <param name="props">Collection of the properties for the control.</param>
            public void FilterProperties(PropertyDescriptorCollection props)
            {
            }

            #region IFilterProperties Members

            public bool GetHelpPath(out string path)
            {
                // Every instance reports the same fixed help path.
                path = "OI_Main_";
                return true;
            }

            #endregion
        }

        /// <summary>
        /// TypeDescriptionProvider class for mxwUserControl.mxwUserControlProperties.
        /// </summary>
        /// <devdoc>
        /// Currently visible properties for the control are: 
        /// BackColor, ForeColor and Name. Any other properties that were visible are 
        /// filtered by our mxwUserControlProperties.FilterProperties method.
        /// </devdoc>
        public class mxwUserControlTypeDescriptionProvider : LocalizedTypeDescriptionProvider
        {
            /// <summary>
            /// Constructor.
            /// </summary>
            public mxwUserControlTypeDescriptionProvider()
                : base(typeof(mxwUserControlProperties))
            {
                // Make these properties visible
                VisibleAttributes.Add("BackColor");
                // These strings must match the property names declared on
                // mxwUserControlProperties. A property that is renamed without updating its string
                // here is no longer listed.
                VisibleAttributes.Add("ForeColor");
                VisibleAttributes.Add("Name");
            }
        }

        #endregion
    }
}
