using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NationalInstruments.SignalExpress.Shared;
using NationalInstruments.SignalExpress.Plugins.Properties;

namespace NationalInstruments.SignalExpress.Plugins
{
    /// <summary>
    /// The channel view's table of the shared variables on the browsed machines, shown in place
    /// of the hardware table: each machine, its processes and their variables, as the task's
    /// SharedVarManager browses them, with the items' properties as columns; the selected items
    /// go to the property grid.
    /// </summary>
    public class SharedVarChannelView : UserControl
    {
        /// <summary>
        /// The SharedVarInfo properties shown as columns; the first is the tree column.
        /// </summary>
        static readonly string[] s_Columns = { "Name", "Acquire", "UpdateRate", "Path" };

        private mxwTask m_Task;
        private SharedVarManager m_Manager;
        private SharedVarGrid m_Grid = new SharedVarGrid();
        private List<string> m_Machines = new List<string>(new string[] { "localhost" });
        private DotNetObserver m_Observer;
        private bool m_Filling;

        public SharedVarChannelView(mxwTask task, DotNetObserver observer)
        {
            m_Task = task;
            m_Manager = SharedVarManager.GetManager(task);
            m_Manager.GetChildrenAsyncComplete += Manager_GetChildrenAsyncComplete;
            m_Manager.ItemAdded += Manager_ItemChanged;
            m_Manager.ItemRemoved += Manager_ItemChanged;
            m_Manager.ItemUpdateRateChanged += Manager_ItemChanged;
            Observer = observer;

            m_Grid.View = this;
            m_Grid.Dock = DockStyle.Fill;
            m_Grid.ReadOnly = true;
            // In the order of the image indexes SharedVarInfo gives: 0 variable, 2 machine,
            // 3 process, 4 machine that could not be browsed.
            m_Grid.ImageList = new ImageList();
            foreach (Icon icon in new Icon[] { Resources.IDI_SHARED_VAR, Resources.IDI_SHARED_VAR, Resources.IDI_FOLDER, Resources.IDI_FOLDER, Resources.IDI_ERROR })
                m_Grid.ImageList.Images.Add(icon);
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(typeof(SharedVarInfo));
            foreach (string name in s_Columns)
            {
                DataGridViewColumn column = name == "Name" ? new TreeGridColumn()
                    : name == "Acquire" ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
                column.Name = name;
                column.HeaderText = properties[name].DisplayName;
                m_Grid.Columns.Add(column);
            }
            m_Grid.SelectionChanged += Grid_SelectionChanged;
            Controls.Add(m_Grid);
            // Items added to the view's menu (add or remove machine) show in the table's own menu.
            ContextMenuStrip = m_Grid.ContextMenuStrip;
        }

        public DotNetObserver Observer
        {
            get { return m_Observer; }
            set
            {
                m_Observer = value;
                m_Grid.Observer = value;
                m_Manager.Observer = value;
            }
        }

        public mxwPropertyGrid PropertyGrid
        {
            get { return m_Grid.PropertyGrid; }
            set { m_Grid.PropertyGrid = value; }
        }

        /// <summary>
        /// Commits a cell edit that is still in progress.
        /// </summary>
        public void ValidateState()
        {
            m_Grid.ValidateState();
        }

        public void ExportToExcel()
        {
            m_Grid.ExportToExcel();
        }

        /// <summary>
        /// The chosen spreadsheet comes back through ImportValues.
        /// </summary>
        public void ImportFromExcel()
        {
            m_Grid.ImportFromExcel();
        }

        /// <summary>
        /// Lists one more machine, by the raw name the add-machine dialog gives; an empty name, a
        /// path or a machine already listed (names ignore case) is left out.
        /// </summary>
        public void AddMachine(string machineName)
        {
            string name = machineName.Trim();
            if (name.Length > 0 && name.IndexOf('\\') < 0 && FindMachine(name) < 0)
            {
                m_Machines.Add(name);
                RefreshView();
            }
        }

        public void RemoveMachine(string machineName)
        {
            int index = FindMachine(machineName.Trim());
            if (index >= 0)
            {
                m_Machines.RemoveAt(index);
                RefreshView();
            }
        }

        int FindMachine(string name)
        {
            return m_Machines.FindIndex(delegate(string machine) { return string.Equals(machine, name, StringComparison.OrdinalIgnoreCase); });
        }

        /// <summary>
        /// Lists the machines again and browses each anew; their processes and variables are
        /// added when the browse completes (Manager_GetChildrenAsyncComplete).
        /// </summary>
        public void RefreshView()
        {
            m_Filling = true;
            m_Grid.Nodes.Clear();
            foreach (string machine in m_Machines)
            {
                // The browser item resets a known machine, so its processes are enumerated again.
                SharedVarInfo info = m_Manager.GetSharedVar(m_Manager.Browser.GetItem(@"\\" + machine));
                AddNode(m_Grid.Nodes, info);
                info.GetChildrenAsync();
            }
            m_Filling = false;
            SelectionRefilled();
        }

        TreeGridNode AddNode(TreeGridNodeCollection nodes, SharedVarInfo info)
        {
            TreeGridNode node = new TreeGridNode();
            node.CreateCells(m_Grid);
            node.Tag = info;
            UpdateNode(node);
            return nodes.Add(node);
        }

        /// <summary>
        /// A property the item leaves out (UpdateRate, unless it acquires at one rate) shows blank.
        /// The properties are walked, since a collection still finds a removed one by name.
        /// </summary>
        void UpdateNode(TreeGridNode node)
        {
            SharedVarInfo info = (SharedVarInfo)node.Tag;
            foreach (DataGridViewCell cell in node.Cells)
                cell.Value = null;
            foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(info))
            {
                int index = Array.IndexOf(s_Columns, property.Name);
                if (index >= 0)
                    node.Cells[index].Value = property.GetValue(info);
            }
            node.ImageIndex = info.ImageIndex;
        }

        /// <summary>
        /// A machine's processes have come: they are listed with their variables, expanded. A
        /// machine that could not be browsed keeps no rows below it and shows the error image.
        /// </summary>
        void Manager_GetChildrenAsyncComplete(object sender, SharedVarInfoChangedEventArgs e)
        {
            foreach (TreeGridNode node in m_Grid.GetNodesRecursive(m_Grid.Root))
            {
                if (node.Tag == e.Item && node.Level == 1)
                {
                    m_Filling = true;
                    node.Nodes.Clear();
                    foreach (SharedVarInfo process in e.Item.GetChildren())
                    {
                        TreeGridNode processNode = AddNode(node.Nodes, process);
                        foreach (SharedVarInfo variable in process.GetChildren())
                            AddNode(processNode.Nodes, variable);
                    }
                    UpdateNode(node);
                    node.Expand();
                    foreach (TreeGridNode processNode in node.Nodes)
                        processNode.Expand();
                    for (int column = 0; column < s_Columns.Length; column++)
                        m_Grid.AutoResizeColumn(column);
                    m_Filling = false;
                    SelectionRefilled();
                    return;
                }
            }
        }

        /// <summary>
        /// An item's acquire or rate changed (from the property grid or through its folder): its row
        /// and the property view show its values again.
        /// </summary>
        void Manager_ItemChanged(object sender, SharedVarInfoChangedEventArgs e)
        {
            foreach (TreeGridNode node in m_Grid.GetNodesRecursive(m_Grid.Root))
            {
                if (node.Tag == e.Item)
                    UpdateNode(node);
            }
            if (PropertyGrid != null)
                PropertyGrid.Refresh();
        }

        void Grid_SelectionChanged(object sender, EventArgs e)
        {
            if (!m_Filling && PropertyGrid != null)
                PropertyGrid.SetSelectedObjects(Observer, m_Grid.SelectedObjects, false, m_Grid);
        }

        /// <summary>
        /// After rows were filled, the property grid gets the selection again if it shows this table's.
        /// </summary>
        void SelectionRefilled()
        {
            if (PropertyGrid != null && PropertyGrid.CurrentOwner == m_Grid)
                Grid_SelectionChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Applies a table exported by ExportToExcel: below the row of column headers, each row's
        /// path gets its Acquire and UpdateRate through the manager, all as one change. A blank
        /// rate (an item that did not acquire) gives the items' default rate.
        /// </summary>
        void ImportValues(object[,] values)
        {
            Dictionary<string, int> columns = null;
            m_Manager.DoBeginChanges();
            for (int row = values.GetLowerBound(0); row <= values.GetUpperBound(0); row++)
            {
                if (columns == null)
                {
                    Dictionary<string, int> headers = new Dictionary<string, int>();
                    for (int col = values.GetLowerBound(1); col <= values.GetUpperBound(1); col++)
                    {
                        foreach (DataGridViewColumn column in m_Grid.Columns)
                        {
                            if (column.HeaderText.Equals(values[row, col]))
                                headers[column.Name] = col;
                        }
                    }
                    if (headers.Count == s_Columns.Length)
                        columns = headers;
                    continue;
                }
                string path = values[row, columns["Path"]] as string;
                object rate = values[row, columns["UpdateRate"]];
                if (!string.IsNullOrEmpty(path))
                    m_Manager.SetSharedVarValues(path, Convert.ToBoolean(values[row, columns["Acquire"]]), rate == null ? 0.1 : Convert.ToDouble(rate));
            }
            m_Manager.DoEndChanges();
            RefreshView();
        }

        /// <summary>
        /// The table, which hands imported spreadsheet values to its view.
        /// </summary>
        class SharedVarGrid : TreeGridView
        {
            internal SharedVarChannelView View;

            protected override void ImportExcelValues(object[,] values)
            {
                View.ImportValues(values);
            }
        }
    }
}
