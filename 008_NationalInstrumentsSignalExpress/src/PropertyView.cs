using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins
{
    /// <summary>
    /// Summary description for PropertyView.
    /// </summary>
    public class PropertyView : System.Windows.Forms.UserControl
    {
        private mxwPropertyGrid m_PropertyGrid;
        private WebTextBrowser m_HelpWnd;
        private System.Windows.Forms.SplitContainer m_SplitContainer;
        
        
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// A parameterless delegate type so that an anonymous method can be passed to
        /// Control.Invoke.
        /// </summary>
        private delegate void Func();

        public PropertyView()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // This overrides the designer's 243, so edit this line, not InitializeComponent, to
            // change the initial split.
            m_SplitContainer.SplitterDistance = 150;
            m_HelpWnd = new WebTextBrowser();
            m_HelpWnd.Dock = DockStyle.Fill;
            m_SplitContainer.Panel2.Controls.Add(m_HelpWnd);
            // The help pane keeps its height when the control is resized, and the grid above takes
            // up the difference.
            m_SplitContainer.FixedPanel = FixedPanel.Panel2;
        }

        /// <summary>
        /// The grid comes from the task's service container, so RegisterWithTask must already have
        /// run for this task. Otherwise the cast yields null and the Init call below throws.
        /// </summary>
        public void Init(long taskPtr)
        {
            mxwTask task = TaskManager.Manager.GetTask(taskPtr);
            m_PropertyGrid = (mxwPropertyGrid)task.ServiceContainer.GetService(typeof(System.Windows.Forms.PropertyGrid));
            m_PropertyGrid.Init(task); 
            m_PropertyGrid.Dock = DockStyle.Fill;
            m_PropertyGrid.Name = "m_PropertyView";
            m_PropertyGrid.TabIndex = 0;
            m_PropertyGrid.SelectedGridItemChanged += new SelectedGridItemChangedEventHandler(m_PropertyGrid_SelectedGridItemChanged);
            m_SplitContainer.Panel1.Controls.Add(m_PropertyGrid);
        }

        // This can be called from any thread so it's safe (queues it to the ui thread)
        public void ViewPropertyBag(PropertyBag bag)
        {
            // Invoke is synchronous, so the caller waits until the UI thread has assigned the bag.
            // The control's handle must exist by then.
            this.Invoke(new Func(delegate()
            {
                m_PropertyGrid.SelectedObject = bag;
            }));
        }

        /// <summary>
        /// This creates and registers a grid only when the task has none. Repeated calls reuse the
        /// first grid, and so do later views that call Init.
        /// </summary>
        public static void RegisterWithTask(long taskPtr)
        {
            mxwTask task = TaskManager.Manager.GetTask(taskPtr);
            mxwPropertyGrid propertyGrid = (mxwPropertyGrid)task.ServiceContainer.GetService(typeof(System.Windows.Forms.PropertyGrid));
            if (propertyGrid == null)
            {
                propertyGrid = new mxwPropertyGrid();
                propertyGrid.Init(task);
                task.ServiceContainer.AddService(typeof(System.Windows.Forms.PropertyGrid), propertyGrid);
            }
        }

        public mxwPropertyGrid PropertyGrid
        {
            get
            {
                return m_PropertyGrid;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public DotNetObserver Observer 
        { 
            get
            {
                return m_PropertyGrid.Observer;
            } 
            set
            {
                m_PropertyGrid.Observer = value;
            }
        }

        /// <summary>
        /// Help text is looked up in this order: the spec behind a PropertySpecDescriptor, then a
        /// spec found by label in a PropertyBag shown directly, then the descriptor's Description,
        /// then its DescriptionAttribute. If none is found, the help pane keeps what it showed
        /// before.
        /// </summary>
        void m_PropertyGrid_SelectedGridItemChanged(object sender, SelectedGridItemChangedEventArgs e)
        {
            // Try to find the PropertySpec that corresponds from the property descriptor...
            PropertySpec itemSpec = null;
            PropertyBag.PropertySpecDescriptor pd = e.NewSelection.PropertyDescriptor as PropertyBag.PropertySpecDescriptor;
            if (pd != null)
            {
                itemSpec = pd.GetPropertySpec();
            }
            else
            {
                // If we haven't found it yet, maybe the property view is showing a PropertyBag directly?
                if (m_PropertyGrid.SelectedObjects.Length > 0)
                {
                    PropertyBag bag = m_PropertyGrid.SelectedObjects[0] as PropertyBag;
                    if (bag != null)
                    {
                        itemSpec = bag.Properties.Find(e.NewSelection.Label);
                    }
                }
            }

            // If we find a corresponding PropertySpec, use it to show the help text, otherwise use the attributes of the PropertyDescriptor.
            if (itemSpec != null)
            {
                // A spec's description names its HTML help page, whatever its extension; one that
                // names no page (plain text) is shown as text.
                Uri page;
                if (Uri.TryCreate(itemSpec.Description, UriKind.Absolute, out page) || itemSpec.Description.Contains("::"))
                    m_HelpWnd.ShowHTMLFile(itemSpec.Description);
                else
                    m_HelpWnd.ShowRichText(itemSpec.Description);
            }
            else if (e.NewSelection.PropertyDescriptor != null)
            {
                // First try to see if there is one set on the GridItem itself (as a rich-text "description")...
                string description = e.NewSelection.PropertyDescriptor.Description;

                // If it's not, search through the attributes for a DescriptionAttribute...
                if (description == null)
                {
                    foreach (System.Attribute attribute in e.NewSelection.PropertyDescriptor.Attributes)
                    {
                        // Matching by TypeId picks DescriptionAttribute itself, and the first
                        // match wins.
                        if (attribute.TypeId == DescriptionAttribute.Default.TypeId)
                        {
                            description = ((DescriptionAttribute)attribute).Description;
                            break;
                        }
                    }
                }

                if (description != null)
                {
                    // If it ends in ".html", use a browser, otherwise just show the text...
                    if (description.EndsWith(".html"))
                    {
                        m_HelpWnd.ShowHTMLFile(description);
                    }
                    else
                    {
                        m_HelpWnd.ShowRichText(description);
                    }
                }
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing )
            {
                // The grid is the task's and may outlive this view.
                if (m_PropertyGrid != null)
                    m_PropertyGrid.SelectedGridItemChanged -= new SelectedGridItemChangedEventHandler(m_PropertyGrid_SelectedGridItemChanged);
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_SplitContainer = new System.Windows.Forms.SplitContainer();
            this.m_SplitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_SplitContainer
            // 
            this.m_SplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_SplitContainer.Location = new System.Drawing.Point(0, 0);
            this.m_SplitContainer.Name = "m_SplitContainer";
            this.m_SplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_SplitContainer.Size = new System.Drawing.Size(276, 314);
            this.m_SplitContainer.SplitterDistance = 243;
            this.m_SplitContainer.TabIndex = 0;
            // 
            // PropertyView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_SplitContainer);
            this.Name = "PropertyView";
            this.Size = new System.Drawing.Size(276, 314);
            this.m_SplitContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
