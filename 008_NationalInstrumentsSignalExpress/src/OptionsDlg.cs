/*
 * A settings dialog that lists PropertyBag pages in a tree on the left and edits the selected bag
 * in the property grid on the right. InitOptions rebuilds the tree from a list of bags and
 * subscribes to each bag's SetValue, so every edit made in the grid is forwarded through the
 * Observer's SendSetValueEvent. The Observer has to be assigned before the user edits anything,
 * because Bag_SetValue reads the field directly. SelectedProperty jumps to the page that holds a
 * given property. OK and Cancel set DialogResult and close, and Restore Defaults only raises
 * OnRestoreDefaults for the owner to handle.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NationalInstruments.SignalExpress.Plugins;
using NationalInstruments.SignalExpress.Shared;
using System.ComponentModel;

namespace NationalInstruments.SignalExpress.Plugins
{
    public partial class OptionsDlg : Form
    {
        DotNetObserver m_Observer = null;
        bool m_Debug = false;

        public OptionsDlg()
        {
            InitializeComponent();

            this.CancelButton = m_Cancel;

            this.Text = NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_OPTIONS;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            // Turns the grid's description pane back on after the designer code has switched it
            // off.
            this.m_PropertyGrid.HelpVisible = true;
        }

        /// <summary>
        /// Set the size to be appropriate for the size of controls in the dlg...
        /// works better with Help font
        /// </summary>
        public new Size Size
        {
            // Computed from the child controls rather than read from the form. With the designer
            // sizes this gives 527 + 179 + 60 = 766 wide and 409 + 25 + 40 = 474 high. Because the
            // property is declared with new, only callers that hold an OptionsDlg reference see
            // this value; callers that use a Form reference get Form.Size.
            get
            {
                int height = m_PropertyGrid.Height + m_OK.Height + 40;
                int width = m_PropertyGrid.Width + m_TreeView.Width + 60;
                return new Size(width, height);
            }
            set
            {
                base.Size = value;
            }
        }

        //
        // A non-display controller for this view.

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public DotNetObserver Observer
        {
            // The same observer is also passed to the property grid.
            set
            {
                m_Observer = value;
                m_PropertyGrid.Observer = m_Observer;
            }
            get
            {
                // Reading the observer before it has been set fails here with an exception.
                if (m_Observer == null)
                    throw new Exception("Null observer");
                return m_Observer;
            }
        }

        // If not null, the setting of this forces the options dlg to go to the
        // page where this property is
        //
        public PropertySpec SelectedProperty
        {
            set
            {
                // A null value is ignored, and so is a property that no bag contains; the current
                // page stays as it is.
                if (value == null)
                    return;

                // Only top-level nodes are searched, and the first bag whose Properties contains
                // the spec wins.
                foreach (TreeNode node in m_TreeView.Nodes)
                {
                    PropertyBag bag = node.Tag as PropertyBag;
                    int i = bag.Properties.IndexOf(value);
                    if (i != -1)
                    {
                        // This is the one with this prop, so select it 
                        // bypassing the treeview_afterselect code, since we're already
                        // selecting the prop this way
                        this.m_TreeView.SelectedNode = node;
                        this.m_PropertyGrid.SelectedObject = bag;
                        this.m_PropertyGrid.SetSelectedProperty(value.Name);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// A parameterless delegate, so the anonymous method below can be handed to Control.Invoke.
        /// </summary>
        private delegate void Func();
        
        /// <summary>
        /// Once the window handle exists, the rebuild is marshalled onto the UI thread with Invoke,
        /// which blocks until it has finished. Before that, there is no message loop to marshal to,
        /// so the rebuild runs directly on the calling thread.
        /// </summary>
        public void InitOptions(List<PropertyBag> list)
        {
            if (IsHandleCreated)
            {
                Func f = delegate
                {
                    InternalInitOptions(list);
                };
                Invoke(f);
            }
            else
            {
                InternalInitOptions(list);
            }
        }

        internal void InternalInitOptions(List<PropertyBag> list)
        {
            // keep this selected if possible
            string oldSelectedName = m_TreeView.SelectedNode == null ? "" : m_TreeView.SelectedNode.Text;

            // The old bags are unhooked first. Otherwise a bag that appears again in the new list
            // would be subscribed twice and send each change to the observer twice.
            foreach (TreeNode node in m_TreeView.Nodes)
                ((PropertyBag)node.Tag).SetValue -= new PropertySpecEventHandler(Bag_SetValue);
            m_TreeView.Nodes.Clear();
            foreach (PropertyBag bag in list)
            {
                // Nodes are added in list order, and each node's Tag holds its bag. Selecting a
                // node raises AfterSelect, which loads that bag into the grid.
                TreeNode node = m_TreeView.Nodes.Add(bag.BagName);
                node.Tag = bag;
                bag.SetValue += new PropertySpecEventHandler(Bag_SetValue);
                // Reselection is by display name. If several bags share the old name, the last one
                // wins because each match reassigns SelectedNode.
                if (bag.BagName.CompareTo(oldSelectedName) == 0)
                {
                    m_TreeView.SelectedNode = node;
                }
            }

            // If no name matched, the first page is selected. An empty list leaves the tree empty
            // and nothing selected.
            if (m_TreeView.SelectedNode == null && m_TreeView.Nodes.Count > 0)
            {
                m_TreeView.SelectedNode = m_TreeView.Nodes[0];
            }
        }

        /// <summary>
        /// Raised with the Restore Defaults button as sender. The dialog changes no values itself,
        /// so any reset is left to the subscribers.
        /// </summary>
        public event EventHandler OnRestoreDefaults;

        private void m_TreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Don't update it if it's the same ... this introduces flicker
            if (m_PropertyGrid.SelectedObject != e.Node.Tag)
            {
                m_PropertyGrid.SelectedObject = e.Node.Tag;
            }
        }

        /// <summary>
        /// The dialog, not the bag, is passed on as the sender.
        /// </summary>
        private void Bag_SetValue(object sender, PropertySpecEventArgs e)
        {
            m_Observer.SendSetValueEvent(this, e);
        }

        private void m_OK_Click(object sender, EventArgs e)
        {
            // Setting DialogResult before Close lets OptionsDlg_FormClosing see a result and leave
            // it alone.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void m_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void RestoreDefaults_Click(object sender, EventArgs e)
        {
            if (OnRestoreDefaults != null)
            {
                OnRestoreDefaults(sender, e);
            }
        }

        /// <summary>
        /// A user close that set no result, such as the title-bar close box, is reported as Cancel,
        /// so the caller never gets None.
        /// </summary>
        private void OptionsDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing &&
                this.DialogResult == DialogResult.None)
            {
                DialogResult = DialogResult.Cancel;
            }
        }

        private void m_Help_Click(object sender, EventArgs e)
        {
            // The handler goes straight to the base class and skips this class's override. The
            // Cancel flag on the fresh args is never read afterwards.
            CancelEventArgs args = new CancelEventArgs();
            base.OnHelpButtonClicked(args);
        }

        protected override void OnHelpButtonClicked(CancelEventArgs e)
        {
            base.OnHelpButtonClicked(e);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Focus goes to the grid after the form appears, instead of to the OK button, which
            // has the lowest tab index.
            m_PropertyGrid.Focus();
        }

        internal bool Debug
        {
            get
            {
                return m_Debug;
            }
            set
            {
                m_Debug = value;
                // Setting the flag to false only stores it. Setting it to true builds two sample
                // pages, wires them to the observer of task 5, and loads them with
                // InternalInitOptions directly, without the Invoke path.
                if (value)
                {
                    mxwTask task = TaskManager.Manager.GetTask(5);
                    DotNetObserver testObserver = task.Observer;

                    List<PropertyBag> list = new List<PropertyBag>();
                    PropertyBag bag1 = new PropertyBag();
                    bag1.BagName = "General Options"; // bag name can never really change
                    // now add some props... 
                    PropertySpec prop = new PropertySpec("Show dlgs", "System.Int32");
                    // "Show dlgs" is limited to 0 through 2 and starts at 1.
                    prop.SetMinMax(0, 2);
                    bag1.Properties.Add(prop);
                    bag1[prop.Name] = 1;
                    prop = new PropertySpec("Measurement type", typeof(string),
                        "Measurement Settings", "The type of measurement being performed on this channel",
                        "True", "", typeof(StringEnumConverter));
                    prop.StringVals = new string[] { "True", "False" };
                    bag1.Properties.Add(prop);
                    bag1[prop.Name] = "True";
                    list.Add(bag1);
                    bag1.Observer = testObserver;


                    PropertyBag bag2 = new PropertyBag();
                    bag2.BagName = "Logging Options"; // bag name can never really change
                    prop = new PropertySpec("Log on startup", "System.String");
                    bag2.Properties.Add(prop);
                    bag2[prop.Name] = "Yup";
                    prop = new PropertySpec("Logging Format", typeof(string),
                        "Measurement Settings", "The format to log to",
                        "TDMS", "", typeof(StringEnumConverter));
                    PropertySpec loggingFormatProp = prop;
                    prop.StringVals = new string[] { "TDMS", "HWS", "Other" };
                    bag2.Properties.Add(prop);
                    bag2[prop.Name] = "TDMS";
                    list.Add(bag2);
                    bag2.Observer = testObserver;

                    this.Observer = testObserver;

                    InternalInitOptions(list);

                    // select a prop that is in one of the sub pages
                    SelectedProperty = loggingFormatProp;
                }
            }
        }
    }
}
