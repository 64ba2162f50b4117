using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins
{
    /// <summary>
    /// The tree grid of a PropertyBagTable: one node per property bag, one column per property.
    /// Columns are ordered by the specs' weights, the lowest one being the tree column. A cell
    /// edited in the grid is set on its bag through the bag's descriptor, so the bag raises
    /// SetValue in a change session of its observer; a value set on a bag elsewhere (the
    /// property grid) is shown in its cell.
    /// </summary>
    public class mxwDataGrid : TreeGridView
    {
        private bool m_InBeginEndAdd;
        private bool m_IsImporting;
        private bool m_SettingCells;
        private string m_Filter = "";
        private List<string> m_VisibleColumns = new List<string>();
        private List<string> m_InvisibleColumns = new List<string>();
        private object[,] m_ImportValues;
        private Dictionary<PropertyBag, TreeGridNode> m_BagNodes = new Dictionary<PropertyBag, TreeGridNode>();

        public bool CanChangeVisibleColumns { get; set; }
        public PropertyBag RootBag { get; set; }
        public bool InBeginEndAdd { get { return m_InBeginEndAdd; } }
        public bool IsImporting { get { return m_IsImporting; } }

        /// <summary>
        /// Shows only the nodes that hold the text in a cell (in any case), with their ancestors
        /// and descendants; "" (or null) shows every node.
        /// </summary>
        public string Filter
        {
            get { return m_Filter; }
            set
            {
                m_Filter = value ?? "";
                // The grid cannot hide the row of its current cell.
                CurrentCell = null;
                foreach (DataGridViewRow row in Rows)
                    row.Visible = PassesFilter(row as TreeGridNode);
            }
        }

        /// <summary>Columns the user chose to show, whatever their specs' DefaultVisible.</summary>
        public List<string> VisibleColumns
        {
            get { return m_VisibleColumns; }
            set
            {
                m_VisibleColumns = value ?? new List<string>();
                UpdateColumnVisibility();
            }
        }

        /// <summary>Columns the user chose to hide; a required column stays shown.</summary>
        public List<string> InvisibleColumns
        {
            get { return m_InvisibleColumns; }
            set
            {
                m_InvisibleColumns = value ?? new List<string>();
                UpdateColumnVisibility();
            }
        }

        public void BeginAdd()
        {
            m_InBeginEndAdd = true;
            m_BagNodes.Clear();
        }

        /// <summary>Fills the cells of every node, applies the filter and fits the columns.</summary>
        public void EndAdd()
        {
            foreach (TreeGridNode node in GetNodesRecursive(Root))
                FillCells(node);
            Filter = m_Filter;
            for (int i = 0; i < Columns.Count; i++)
                AutoResizeColumn(i);
            m_InBeginEndAdd = false;
        }

        /// <summary>
        /// Adds a node for the bag under parent (under the root when parent is null), with a
        /// column for each of its properties that has none yet.
        /// </summary>
        public TreeGridNode Add(PropertyBag bag, TreeGridNode parent)
        {
            foreach (PropertySpec spec in bag.Properties)
            {
                if (!Columns.Contains(spec.Name))
                    AddColumn(spec, bag);
            }
            TreeGridNode node = new TreeGridNode();
            node.Tag = bag;
            m_BagNodes[bag] = node;
            bag.SetValue -= Bag_SetValue;
            bag.SetValue += Bag_SetValue;
            // The cells are filled before the node is shown, so a cell that the grid puts in edit
            // mode at once starts with its value.
            FillCells(node);
            (parent == null ? Nodes : parent.Nodes).Add(node);
            if (!m_InBeginEndAdd)
            {
                foreach (TreeGridNode n in GetNodesRecursive(Root))
                    FillCells(n);
            }
            return node;
        }

        /// <summary>
        /// Sets the imported values on the bags under RootBag. The sheet holds the export's text:
        /// a header line, the column names, then one row per bag, named by its first column (the
        /// value of the bag's root property). Read-only and unknown properties are skipped. With no
        /// bags yet, the values wait for the table to be generated.
        /// </summary>
        public void ImportBags()
        {
            if (m_ImportValues == null || RootBag == null)
                return;
            object[,] values = m_ImportValues;
            m_ImportValues = null;
            int firstRow = values.GetLowerBound(0), firstColumn = values.GetLowerBound(1);
            List<PropertyBag> bags = RootBag.RecurseGetChildren(false);
            for (int row = firstRow + 2; row <= values.GetUpperBound(0); row++)
            {
                string name = Convert.ToString(values[row, firstColumn]);
                PropertyBag bag = bags.Find(delegate(PropertyBag b) { return b.GetRootProperty() != null && Convert.ToString(b.GetRootProperty().Value) == name; });
                for (int column = firstColumn + 1; bag != null && column <= values.GetUpperBound(1); column++)
                {
                    PropertySpec spec = bag.Properties.Find(Convert.ToString(values[firstRow + 1, column]));
                    PropertyBag.PropertySpecDescriptor descriptor = spec == null || spec.FakeProperty ? null : new PropertyBag.PropertySpecDescriptor(spec, bag);
                    object value = values[row, column];
                    if (descriptor != null && !descriptor.IsReadOnly && Helpers.CoerceValueToType(descriptor.PropertyType, ref value))
                        descriptor.SetValue(bag, value);
                }
                if (bag != null && bag.Observer != null)
                    bag.Observer.SendEndChangesEventForPropertyGrid();
            }
            m_IsImporting = false;
            OnAfterImport();
        }

        protected override void ImportExcelValues(object[,] values)
        {
            m_ImportValues = values;
            m_IsImporting = values != null;
            ImportBags();
        }

        bool IsColumnVisible(PropertySpec spec)
        {
            return spec.RequiredCol || m_VisibleColumns.Contains(spec.Name) || (spec.DefaultVisible && !m_InvisibleColumns.Contains(spec.Name));
        }

        void UpdateColumnVisibility()
        {
            foreach (DataGridViewColumn column in Columns)
                column.Visible = column.Index == 0 || IsColumnVisible((PropertySpec)column.Tag);
        }

        /// <summary>
        /// The column goes after those of lower or equal weight. The first column is the tree
        /// column; booleans get check boxes, specs with StringVals a drop-down list.
        /// </summary>
        void AddColumn(PropertySpec spec, PropertyBag bag)
        {
            int index = 0;
            while (index < Columns.Count && ((PropertySpec)Columns[index].Tag).Weight <= spec.Weight)
                index++;
            Type type = new PropertyBag.PropertySpecDescriptor(spec, bag).PropertyType;
            DataGridViewColumn column;
            if (index == 0)
                column = new TreeGridColumn();
            else if (type == typeof(bool))
                column = new DataGridViewCheckBoxColumn();
            else if (spec.StringVals != null)
            {
                DataGridViewComboBoxColumn comboColumn = new DataGridViewComboBoxColumn();
                comboColumn.Items.AddRange(spec.StringVals);
                column = comboColumn;
            }
            else
                column = new DataGridViewTextBoxColumn();
            column.Name = spec.Name;
            column.HeaderText = spec.Name;
            column.Tag = spec;
            column.ValueType = type;
            column.SortMode = DataGridViewColumnSortMode.NotSortable;
            column.Visible = index == 0 || IsColumnVisible(spec);
            Columns.Insert(index, column);
        }

        /// <summary>Sets each cell from the node's bag; a cell without its own property is read-only.</summary>
        void FillCells(TreeGridNode node)
        {
            PropertyBag bag = node.Tag as PropertyBag;
            if (node.DataGridView == null && node.Cells.Count != Columns.Count)
                node.CreateCells(this);
            m_SettingCells = true;
            foreach (DataGridViewColumn column in Columns)
            {
                PropertySpec spec = bag == null ? null : bag.Properties.Find(column.Name);
                DataGridViewCell cell = node.Cells[column.Index];
                DataGridViewComboBoxCell combo = cell as DataGridViewComboBoxCell;
                if (combo != null)
                {
                    combo.Items.Clear();
                    if (spec != null && spec.StringVals != null)
                        combo.Items.AddRange(spec.StringVals);
                    if (spec != null && spec.Value != null && !combo.Items.Contains(spec.Value))
                        combo.Items.Add(spec.Value);
                }
                cell.Value = spec == null ? null : spec.Value;
                cell.ReadOnly = spec == null || spec.FakeProperty || new PropertyBag.PropertySpecDescriptor(spec, bag).IsReadOnly;
            }
            m_SettingCells = false;
        }

        bool Matches(TreeGridNode node)
        {
            foreach (DataGridViewCell cell in node.Cells)
            {
                if (Convert.ToString(cell.Value).IndexOf(m_Filter, StringComparison.CurrentCultureIgnoreCase) >= 0)
                    return true;
            }
            return false;
        }

        bool SubtreeMatches(TreeGridNode node)
        {
            if (Matches(node))
                return true;
            foreach (TreeGridNode child in node.Nodes)
            {
                if (SubtreeMatches(child))
                    return true;
            }
            return false;
        }

        bool PassesFilter(TreeGridNode node)
        {
            if (m_Filter.Length == 0 || node == null || SubtreeMatches(node))
                return true;
            for (TreeGridNode parent = node.Parent; parent != null && !parent.IsRoot; parent = parent.Parent)
            {
                if (Matches(parent))
                    return true;
            }
            return false;
        }

        protected override void OnRowsAdded(DataGridViewRowsAddedEventArgs e)
        {
            base.OnRowsAdded(e);
            for (int i = e.RowIndex; i < e.RowIndex + e.RowCount; i++)
            {
                if (!PassesFilter(Rows[i] as TreeGridNode))
                    Rows[i].Visible = false;
            }
        }

        /// <summary>
        /// An edited cell sets its bag's property through the bag's descriptor; the change session
        /// that this opens on the bag's observer is ended here, as the property grid ends its own.
        /// Cells set from the bags, or while the table is built, raise no CellValueChanged.
        /// </summary>
        protected override void OnCellValueChanged(DataGridViewCellEventArgs e)
        {
            if (m_SettingCells || m_InBeginEndAdd)
                return;
            PropertyBag bag = e.RowIndex < 0 ? null : Rows[e.RowIndex].Tag as PropertyBag;
            PropertySpec spec = bag == null || e.ColumnIndex < 0 ? null : bag.Properties.Find(Columns[e.ColumnIndex].Name);
            if (spec != null && !spec.FakeProperty)
            {
                m_SettingCells = true;
                new PropertyBag.PropertySpecDescriptor(spec, bag).SetValue(bag, Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
                m_SettingCells = false;
                if (bag.Observer != null)
                    bag.Observer.SendEndChangesEventForPropertyGrid();
            }
            base.OnCellValueChanged(e);
        }

        void Bag_SetValue(object sender, PropertySpecEventArgs e)
        {
            TreeGridNode node;
            PropertyBag bag = sender as PropertyBag;
            if (m_SettingCells || bag == null || !m_BagNodes.TryGetValue(bag, out node) || !Columns.Contains(e.Property.Name))
                return;
            int index = Columns[e.Property.Name].Index;
            if (index < node.Cells.Count)
            {
                m_SettingCells = true;
                node.Cells[index].Value = e.Value;
                m_SettingCells = false;
            }
        }
    }
}
