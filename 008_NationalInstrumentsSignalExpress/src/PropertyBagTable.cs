/*
 * Shows a list of PropertyBag trees as rows in a tree grid and passes edits and selection on to a
 * shared property grid and an observer. GenerateTable refills a hidden root bag with the given
 * list and rebuilds the "view by" submenu. It then rebuilds the rows through InternalGenerateTable
 * and RecurseAddBag, and subscribes to each bag's SetValue so value changes reach the observer.
 * ViewOnlySelectedBlock, SelectedBlock and ViewBy each trigger a full rebuild from the root bag's
 * children when they change. Grouping by a column replaces the top-level rows with one synthetic
 * schema bag per distinct value, and grid import and export clear that grouping first.
 */
#region Using directives

using System;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NationalInstruments.SignalExpress.Shared;

#endregion

namespace NationalInstruments.SignalExpress.Plugins
{
    public partial class PropertyBagTable : UserControl
    {
        /// <summary>
        /// The property setters below forward only when the value differs from the backing field.
        /// The fields start false, so assigning true here is what pushes these settings to the grid
        /// and menu.
        /// </summary>
        public PropertyBagTable()
        {
            InitializeComponent();
            // Must come after InitializeComponent, because it inserts into m_DataGrid's context
            // menu strip. Must also come before HasFilterByActiveBlock is set, because that setter
            // touches m_ViewOnlySelectedBlockMenu.
            InitializeContextMenu();

            m_DebugSchema = null;
            // m_FilterButton_TextChanged maps this "no filter" entry to an empty grid filter.
            m_FilterButton.Items.Add(Properties.Resources.IDS_NO_FILTER);
            m_FilterButton.Visible = false;
            // Kept for the control's lifetime; GenerateTable replaces its children and the view-by
            // code reads them back from here.
            m_RootBag = new PropertyBag();
           
            HasFilterByActiveBlock = true;
            MultiSelect = true;
            CanChangeVisibleColumns = true;
            EnableEditing = true;

            DoubleBuffered = true;

            m_DataGrid.SelectionChanged += new EventHandler(m_DataGrid_SelectionChanged);
            m_DataGrid.CellValueChanged += new DataGridViewCellEventHandler(m_DataGrid_CellValueChanged);
            m_DataGrid.BeforeImport +=new EventHandler(m_DataGrid_BeforeImport);
            m_DataGrid.AfterImport +=new EventHandler(m_DataGrid_AfterImport);
            m_DataGrid.BeforeExport +=new EventHandler(m_DataGrid_BeforeExport);
            m_DataGrid.AfterExport +=new EventHandler(m_DataGrid_AfterExport);
        }

      

        /// <summary>
        /// When non-null, the selection, cell-change and rebuild handlers push the grid's selected
        /// objects to it.
        /// </summary>
        public mxwPropertyGrid PropertyGrid
        {
            get { return m_DataGrid.PropertyGrid; }
            set
            {
                m_DataGrid.PropertyGrid = value;
            }
        }
        public mxwDataGrid DataGrid
        {
            get { return m_DataGrid; }
        }

        DotNetObserver m_Observer;
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        EditorBrowsable(EditorBrowsableState.Never)
        ]
        public DotNetObserver Observer
        {
            get
            {
                if (m_Observer == null)
                    throw new Exception("Null observer");
                return m_Observer;
            }
            set
            {
                m_Observer = value;
                m_DataGrid.Observer = m_Observer;
            }
        }


        /// <summary>
        /// Raised from the grid's own import events, after any grouping has been cleared.
        /// </summary>
        public event EventHandler BeforeImport;
        public event EventHandler AfterImport;


        PropertyBag m_RootBag;
        mxwDataGrid m_DataGrid;
        ToolStripComboBox m_FilterButton;
        ImageList m_ImageList;
        IContainer components;
        /// <summary>
        /// Collects the first spec seen for each property name in DebugValidateBagList;
        /// m_DebugAsserted records that a mismatch was found, once.
        /// </summary>
        PropertyBag m_DebugSchema;
        bool m_DebugAsserted;
        bool m_ViewOnlySelectedBlock;
        ToolStripMenuItem m_ViewByItem;
        ToolStripMenuItem m_ViewOnlySelectedBlockMenu;
        /// <summary>
        /// Compared against each bag's IOwningPtr when ViewOnlySelectedBlock is on.
        /// </summary>
        int m_SelectedBlock;
        /// <summary>
        /// Name of the property the rows are grouped by; an empty string means no grouping.
        /// </summary>
        string m_ViewBy = "";
        bool m_HasFilterByActiveBlock;
        bool m_MultiSelect;
        bool m_CanChangeVisibleColumns;
        bool m_EnableEditing;


        public bool ViewOnlySelectedBlock
        {
            get { return m_ViewOnlySelectedBlock; }
            set
            {
                if (m_ViewOnlySelectedBlock != value)
                {
                    m_ViewOnlySelectedBlock = value;
                    m_ViewOnlySelectedBlockMenu.Checked = value;
                    // Rebuilds from the stored root children rather than from the last list passed
                    // in.
                    InternalGenerateTable(m_RootBag.Children);
                }
            }
        }
        public int SelectedBlock
        {
            get { return m_SelectedBlock; }
            set
            {
                if (m_SelectedBlock != value)
                {
                    // Marshals the change and the rebuild onto the control's thread, because the
                    // rebuild touches the grid.
                    Invoke(new Func(delegate()
                    {
                        m_SelectedBlock = value;
                        if (ViewOnlySelectedBlock)
                        {
                            InternalGenerateTable(m_RootBag.Children);
                        }
                    }));
                }
            }
        }
        string ViewBy
        {
            get { return m_ViewBy; }
            // The menu is rebuilt before the table. If the value is not a sortable column,
            // UpdateViewByList resets ViewBy to "" through this setter, which rebuilds once
            // ungrouped; this call's rebuild then also runs with no grouping.
            set
            {
                if (m_ViewBy != value)
                {
                    m_ViewBy = value;
                    UpdateViewByList();
                    InternalGenerateTable(m_RootBag.Children);
                }
            }
        }

        public List<string> VisibleColumns
        {
            get { return m_DataGrid.VisibleColumns; }
            set { m_DataGrid.VisibleColumns = value; }
        }
        public List<string> InvisibleColumns
        {
            get { return m_DataGrid.InvisibleColumns; }
            set { m_DataGrid.InvisibleColumns = value; }
        }
        public ContextMenuStrip ContextMenu
        {
            get { return m_DataGrid.ContextMenuStrip; }
            set { m_DataGrid.ContextMenuStrip = value; }
        }
        /// <summary>
        /// Hides the base property so that disabling also grays the grid text and drops its
        /// selection. The property grid is then told to treat the selection as read-only.
        /// </summary>
        public new bool Enabled
        {
            get { return base.Enabled; }
            set
            {
                Invoke(new Func(delegate()
                    {
                        base.Enabled = value;
                        m_DataGrid.Enabled = value;
                        if (value)
                            m_DataGrid.ForeColor = SystemColors.WindowText;
                        else
                        {
                            m_DataGrid.ForeColor = SystemColors.GrayText;
                            m_DataGrid.ClearSelection();
                        }
                    }));
            }
        }
        /// <summary>
        /// Only enables or disables the "view only" menu item; it does not change
        /// ViewOnlySelectedBlock itself.
        /// </summary>
        public bool HasFilterByActiveBlock
        {
            get { return m_HasFilterByActiveBlock; }
            set
            {
                if (m_HasFilterByActiveBlock != value)
                {
                    m_HasFilterByActiveBlock = value;
                    m_ViewOnlySelectedBlockMenu.Enabled = value;
                }
            }
        }

        public bool MultiSelect
        {
            get { return m_MultiSelect; }
            set
            {
                if (m_MultiSelect != value)
                {
                    m_MultiSelect = value;
                    m_DataGrid.MultiSelect = value;
                }
            }
        }

        public bool CanChangeVisibleColumns
        {
            get { return m_CanChangeVisibleColumns; }
            set
            {
                if (m_CanChangeVisibleColumns != value)
                {
                    m_CanChangeVisibleColumns = value;
                    m_DataGrid.CanChangeVisibleColumns = value;
                }
            }
        }

        public bool EnableEditing
        {
            get { return m_EnableEditing; }
            set 
            {
                if (m_EnableEditing != value)
                {
                    m_EnableEditing = value ;
                    m_DataGrid.ReadOnly = !m_EnableEditing;
                }
            }
        }

        /// <summary>
        /// Order matters. UpdateViewByList runs first so a ViewBy no longer present is cleared
        /// before grouping. The rows are built before the grid gets RootBag, and a pending import
        /// is applied only once the new bags are in place. The list passed in is sorted in place by
        /// InternalGenerateTable.
        /// </summary>
        public void GenerateTable(List<PropertyBag> list)
        {
            Invoke(new Func(delegate()
            {
                m_RootBag.ClearChildren();
                m_RootBag.AddChildren(list);

                UpdateViewByList();
                InternalGenerateTable(list);

                m_DataGrid.RootBag = m_RootBag;

                foreach (PropertyBag bag in m_RootBag.RecurseGetChildren(false))
                {
                    // Hooks every bag returned by RecurseGetChildren, so an edit on any of them is
                    // forwarded by Bag_SetValue.
                    bag.SetValue += new PropertySpecEventHandler(Bag_SetValue);
                }
                if (m_DataGrid.IsImporting)
                {
                    m_DataGrid.ImportBags();
                }
            }));
        }



        /// <summary>
        /// Commits an in-progress cell edit so its value reaches the bag before the caller reads
        /// state.
        /// </summary>
        public void ValidateState()
        {
            if (m_DataGrid.IsCurrentCellDirty)
            {
                m_DataGrid.EndEdit();
            }
        }

        /// <summary>
        /// Parameterless delegate used to run anonymous blocks through Control.Invoke.
        /// </summary>
        delegate void Func();
        public void ImportFromExcel()
        {
            // Calls directly on the UI thread and marshals otherwise; Excel export below follows
            // the same pattern.
            if (!InvokeRequired)
            {
                m_DataGrid.ImportFromExcel();
            }
            else
            {
                Invoke(new Func(delegate()
                {
                    m_DataGrid.ImportFromExcel();
                }));
            }
        }

        public void ExportToExcel()
        {
            if (!InvokeRequired)
            {
                m_DataGrid.ExportToExcel();
            }
            else
            {
                Invoke(new Func(
                    delegate()
                    {
                        m_DataGrid.ExportToExcel();
                    }));
            }
        }
        /// <summary>
        /// Same steps as the grid's BeforeExport handler: tell the user, clear the grouping, then
        /// export the ungrouped hierarchy.
        /// </summary>
        protected void DoExportToExcel()
        {
            if (ViewBy != "")
            {
                MessageBox.Show(this, Properties.Resources.IDS_IMPORT_EXPORT_VIEWBY,
                    Properties.Resources.IDS_IMPORT_EXPORT_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                ViewBy = "";
            }
            m_DataGrid.ExportToExcel();
        }

        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }


        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PropertyBagTable));
            this.m_DataGrid = new NationalInstruments.SignalExpress.Plugins.mxwDataGrid();
            this.m_ImageList = new System.Windows.Forms.ImageList(this.components);
            this.m_FilterButton = new System.Windows.Forms.ToolStripComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.m_DataGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // m_DataGrid
            // 
            this.m_DataGrid.BackgroundColor = System.Drawing.SystemColors.Window;
            this.m_DataGrid.CanChangeVisibleColumns = true;
            this.m_DataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.m_DataGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_DataGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.m_DataGrid.Filter = "";
            this.m_DataGrid.FlattenTable = false;
            this.m_DataGrid.ImageList = this.m_ImageList;
            this.m_DataGrid.InvisibleColumns = ((System.Collections.Generic.List<string>)(resources.GetObject("m_DataGrid.InvisibleColumns")));
            this.m_DataGrid.Location = new System.Drawing.Point(0, 0);
            this.m_DataGrid.Name = "m_DataGrid";
            this.m_DataGrid.RowHeadersVisible = false;
            this.m_DataGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_DataGrid.Size = new System.Drawing.Size(473, 356);
            this.m_DataGrid.TabIndex = 0;
            this.m_DataGrid.VisibleColumns = ((System.Collections.Generic.List<string>)(resources.GetObject("m_DataGrid.VisibleColumns")));
            // 
            // m_ImageList
            // 
            this.m_ImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_ImageList.ImageStream")));
            this.m_ImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.m_ImageList.Images.SetKeyName(0, "Device.ico");
            this.m_ImageList.Images.SetKeyName(1, "Channel.ico");
            this.m_ImageList.Images.SetKeyName(2, "DeviceMissing.ico");
            // 
            // m_FilterButton
            // 
            this.m_FilterButton.Name = "m_FilterButton";
            this.m_FilterButton.Size = new System.Drawing.Size(80, 21);
            this.m_FilterButton.Text = "None";
            this.m_FilterButton.TextChanged += new System.EventHandler(this.m_FilterButton_TextChanged);
            // 
            // mxwTableWithPropertyView
            // 
            this.AutoSize = true;
            this.Controls.Add(this.m_DataGrid);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "mxwTableWithPropertyView";
            this.Size = new System.Drawing.Size(684, 381);
            ((System.ComponentModel.ISupportInitialize)(this.m_DataGrid)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region DataGridEvents

        private void m_DataGrid_AfterExport(object sender, EventArgs e)
        {
        }

        private void m_DataGrid_BeforeExport(object sender, EventArgs e)
        {
            // Grouped rows are synthetic schema bags from GetViewByList, so grouping is cleared to
            // export the real bag hierarchy.
            if (ViewBy != "")
            {
                MessageBox.Show(this, Properties.Resources.IDS_IMPORT_EXPORT_VIEWBY,
                    Properties.Resources.IDS_IMPORT_EXPORT_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                ViewBy = "";
            }
        }

        private void m_DataGrid_AfterImport(object sender, EventArgs e)
        {
            if (AfterImport != null)
                AfterImport(sender, e);
        }

        private void m_DataGrid_BeforeImport(object sender, EventArgs e)
        {
            // Clears grouping for the same reason as export, before letting subscribers of this
            // control's BeforeImport react.
            if (ViewBy != "")
            {
                MessageBox.Show(this, Properties.Resources.IDS_IMPORT_EXPORT_VIEWBY,
                    Properties.Resources.IDS_IMPORT_EXPORT_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                ViewBy = "";
            }
            if (BeforeImport != null)
                BeforeImport(sender, e);
        }

        /// <summary>
        /// Passes a bag's value change to the observer with this control as sender; without an
        /// observer the change goes no further.
        /// </summary>
        private void Bag_SetValue(object sender, PropertySpecEventArgs e)
        {
            if (m_Observer!=null)
            {
                m_Observer.SendSetValueEvent(this, e);
            }
        }

        private void m_DataGrid_SelectionChanged(object sender, EventArgs e)
        {
            // Skipped while the grid is between BeginAdd and EndAdd, so a rebuild does not push
            // every interim selection. InternalGenerateTable pushes once after EndAdd instead.
            if (!m_DataGrid.InBeginEndAdd && PropertyGrid != null)
            {
                PropertyGrid.SetSelectedObjects(Observer, m_DataGrid.SelectedObjects, !Enabled || !EnableEditing, m_DataGrid);
            }
        }

        private void m_DataGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Re-pushes the selection after an edit so the property grid shows the new cell value.
            if (!m_DataGrid.InBeginEndAdd && PropertyGrid != null)
                PropertyGrid.SetSelectedObjects(Observer, m_DataGrid.SelectedObjects, !Enabled || !EnableEditing, m_DataGrid);
        }

        #endregion

        #region ContextMenu

        private void m_ViewOnlySelectedBlock_Click(object sender, EventArgs e)
        {
            // The menu item does not toggle itself, so the check is flipped here. The
            // ViewOnlySelectedBlock setter then sets the same value again and rebuilds.
            m_ViewOnlySelectedBlockMenu.Checked = !m_ViewOnlySelectedBlockMenu.Checked;
            ViewOnlySelectedBlock = m_ViewOnlySelectedBlockMenu.Checked;
        }

        private void m_FilterButton_TextChanged(object sender, EventArgs e)
        {
            // SelectedItem is null when nothing is selected, so the grid filter becomes null in
            // that case; the "no filter" entry becomes "".
            string filter = m_FilterButton.SelectedItem as string;
            if (filter == Properties.Resources.IDS_NO_FILTER)
                filter = "";
            m_DataGrid.Filter = filter;
        }

        private void m_ViewBy_ItemClicked(object sender, EventArgs e)
        {
            ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
            if (menuItem != null)
            {
                // Clicking the checked item turns grouping off, while any other item groups by its
                // text. UpdateViewByList recreates these items with the check on the current
                // ViewBy.
                if (!menuItem.Checked)
                {
                    ViewBy = menuItem.Text;
                }
                else
                {
                    ViewBy = "";
                }
            }
        }

        private void InitializeContextMenu()
        {

	        m_ViewOnlySelectedBlockMenu = new ToolStripMenuItem();
            m_ViewByItem = new ToolStripMenuItem();

            // Each insert goes to index 0, so the final order is "view only", "view by", the
            // separator, then the grid's existing items.
            m_DataGrid.ContextMenuStrip.Items.Insert(0, new ToolStripSeparator());
            m_DataGrid.ContextMenuStrip.Items.Insert(0, m_ViewByItem);
            m_DataGrid.ContextMenuStrip.Items.Insert(0, m_ViewOnlySelectedBlockMenu);

             m_ViewOnlySelectedBlockMenu.DisplayStyle = ToolStripItemDisplayStyle.Text;
            m_ViewOnlySelectedBlockMenu.Name = "m_ViewOnlySelectedBlockMenu";
            m_ViewOnlySelectedBlockMenu.Size = new System.Drawing.Size(291, 22);
            m_ViewOnlySelectedBlockMenu.Text = Properties.Resources.IDS_VIEW_ONLY;
            m_ViewOnlySelectedBlockMenu.Click += new System.EventHandler(this.m_ViewOnlySelectedBlock_Click);
            
            //
            //m_ViewByItem
            //
            m_ViewByItem.DisplayStyle = ToolStripItemDisplayStyle.Text;
            m_ViewByItem.Name = "m_ViewByItem";
            m_ViewByItem.Size = new System.Drawing.Size(291, 22);
            m_ViewByItem.Text = Properties.Resources.IDS_VIEW_BY;
        }

        #endregion

        private void RecurseAddBag(PropertyBag bag, TreeGridNode parent)
        {
            // Visible when not filtering, or when this bag belongs to the selected block.
            bool visibility = !ViewOnlySelectedBlock || bag.IOwningPtr == SelectedBlock;
            if (bag.Children.Count > 0)
            {
                List<PropertyBag> myChildren = bag.RecurseGetChildren(false);
                // Merges the column schema of all descendants onto the parent. Missing specs are
                // added and marked FakeProperty, giving the parent row a cell for every child
                // column. The Find check keeps repeated rebuilds from adding the same name twice.
                PropertyBag expandedSchema = PropertyBag.CreateInternalPropertyBagSchema(myChildren, PropertyBag.PropertyBagCreateType.LeavesOfProvided, false);
                foreach (PropertySpec spec in expandedSchema.Properties)
                {
                    //fake it because this is a top level property
                    if (bag.Properties.Find(spec.Name) == null)
                    {
                        spec.FakeProperty = true;
                        bag.Properties.Add(spec);
                    }
                }

                // Keeps a parent whose descendant matches, so that descendant's path stays in the
                // tree. For example, with SelectedBlock 5, a device owned by 3 with channels owned
                // by 5 and 7 shows the device and channel 5 but hides channel 7.
                if (!visibility)
                {
                    foreach (PropertyBag b in myChildren)
                    {
                        visibility |= (b.IOwningPtr == SelectedBlock);
                    }
                }
            }

            if (visibility)
            {
                // The node is added before recursing so children attach under it; each child
                // re-checks its own visibility.
                TreeGridNode node = m_DataGrid.Add(bag, parent);
                foreach (PropertyBag child in bag.Children)
                {
                    RecurseAddBag(child, node);
                }
                // A negative index means no icon was added. Leaves then fall back to image 1 and
                // parents to image 0, the "Channel.ico" and "Device.ico" keys set in
                // InitializeComponent.
                int imageIndex = SharedImageList.AddIcon(m_DataGrid.ImageList, bag.IconHandle);
                if (imageIndex < 0)
                {
                    if (bag.Children.Count == 0)
                    {
                        imageIndex = 1;
                    }
                    else
                    {
                        imageIndex = 0;
                    }
                }
                node.ImageIndex = imageIndex;
            }
        }

        private void InternalGenerateTable(List<PropertyBag> list)
        {
            Stopwatch w = Stopwatch.StartNew();
            // Sorts the caller's list in place.
            list.Sort();
            this.SuspendLayout();
            m_DataGrid.BeginAdd();

            // Rows, nodes and columns are all cleared so the table is rebuilt entirely from the
            // bags added below.
            m_DataGrid.Rows.Clear();
            m_DataGrid.Nodes.Clear();
            m_DataGrid.Columns.Clear();

            if (ViewBy.Length > 0)
            {
                // Grouping ignores the given list and regroups the root bag's leaves; the groups
                // come out in Hashtable key order, not sorted.
                list = GetViewByList();
            }

            foreach (PropertyBag bag in list)
            {
                RecurseAddBag(bag, null);
            }

    
            m_DataGrid.EndAdd();
            // Refreshes the property grid only if this grid currently owns it, so another table's
            // selection is left alone.
            if (PropertyGrid!=null && PropertyGrid.CurrentOwner==m_DataGrid)
            {
                PropertyGrid.SetSelectedObjects(Observer, m_DataGrid.SelectedObjects, !Enabled || !EnableEditing, m_DataGrid);
            }
            this.ResumeLayout(true);
        }

        /// <summary>
        /// Buckets the root's leaves by the string form of their ViewBy property. A null value goes
        /// to the "" bucket, and leaves without the property are left out. Each bucket becomes a
        /// schema bag whose children are its leaves and whose root property holds the key. For
        /// example, A and B with Rate 1000 and C with Rate 2000 give group "1000" with A and B, and
        /// group "2000" with C.
        /// </summary>
        private List<PropertyBag> GetViewByList()
        {
            List<PropertyBag> ret = new List<PropertyBag>();
            try
            {
                string myViewBy = ViewBy;
                Hashtable groups = new Hashtable();

                List<PropertyBag> leaves = m_RootBag.RecurseGetLeaves();

                foreach (PropertyBag leaf in leaves)
                {
                    PropertySpec viewProp = leaf.Properties.Find(myViewBy);
                    if (viewProp != null)
                    {
                        string value = "";
                        if (viewProp.Value != null)
                        {
                            value = viewProp.Value.ToString();
                        }
                        if (groups[value] == null)
                        {
                            groups[value] = new List<PropertyBag>();
                        }
                        List<PropertyBag> groupLeaves = groups[value] as List<PropertyBag>;
                        groupLeaves.Add(leaf);
                    }
                }

                foreach (string key in groups.Keys)
                {
                    List<PropertyBag> groupLeaves = groups[key] as List<PropertyBag>;
                    PropertyBag schema = PropertyBag.CreateInternalPropertyBagSchema(groupLeaves, PropertyBag.PropertyBagCreateType.LeavesOfProvided, false);
                    schema.Children.AddRange(groupLeaves);
                    schema.GetRootProperty().Value = key;
                    ret.Add(schema);
                }
            }
            catch
            { }
            return ret;
        }

        /// <summary>
        /// Builds the "view by" submenu from the distinct names of sortable columns in the merged
        /// schema of all bags, checking the current ViewBy. The submenu is disabled when there are
        /// none. If ViewBy matches no name, including when the list is empty, it is reset to "".
        /// </summary>
        private void UpdateViewByList()
        {
            bool spotFound = false;
            List<string> viewByList = new List<string>();
            List<PropertyBag> list = m_RootBag.RecurseGetChildren(false);
            PropertyBag schema = PropertyBag.CreateInternalPropertyBagSchema(list, PropertyBag.PropertyBagCreateType.LeavesOfProvided, true);
            foreach (PropertySpec spec in schema.Properties)
            {
                if (spec.SortableCol && viewByList.IndexOf(spec.Name) == -1)
                    viewByList.Add(spec.Name);
            }
            m_ViewByItem.DropDownItems.Clear();
            if (viewByList.Count > 0)
            {
                m_ViewByItem.Enabled = true;
                foreach (string name in viewByList)
                {
                    ToolStripMenuItem menuItem = new ToolStripMenuItem(name);
                    menuItem.Name = name;
                    menuItem.Checked = (name == ViewBy);
                    menuItem.Click += new EventHandler(m_ViewBy_ItemClicked);
                    m_ViewByItem.DropDownItems.Add(menuItem);
                    if ((name.CompareTo(ViewBy) == 0))
                    {
                        spotFound = true;
                    }
                }
            }
            else
            {
                m_ViewByItem.Enabled = false;
            }
            if (!spotFound)
            {
                ViewBy = "";
            }
        }

        /// <summary>
        /// Walks the bag tree depth-first and compares each spec's DefaultVisible, RequiredCol,
        /// SortableCol and Weight with the first spec of the same name. m_DebugSchema must hold a
        /// bag before this runs, since it is read for every spec.
        /// </summary>
        private void DebugValidateBagList(List<PropertyBag> list)
        {
            foreach (PropertyBag bag in list)
            {
                foreach (PropertySpec spec in bag.Properties)
                {
                    PropertySpec specAlreadyThere = m_DebugSchema.Properties.Find(spec.Name);
                    if (specAlreadyThere != null)
                    {
                        if ((spec.DefaultVisible != specAlreadyThere.DefaultVisible) || (spec.RequiredCol != specAlreadyThere.RequiredCol) ||
                            (spec.SortableCol != specAlreadyThere.SortableCol) || (spec.Weight != specAlreadyThere.Weight))
                        {
                            if (!m_DebugAsserted)
                            {
                                string debug = "New:\n" + spec.SchemaString + "\nCurrent:\n" + specAlreadyThere.SchemaString;
                                m_DebugAsserted = true;
                            }
                        }
                    }
                    else
                    {
                        m_DebugSchema.Properties.Add(spec);
                    }
                }
                DebugValidateBagList(bag.Children);
            }
        }
    }

}
