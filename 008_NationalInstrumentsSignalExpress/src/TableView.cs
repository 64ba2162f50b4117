using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace NationalInstruments.SignalExpress.Plugins
{
    /// <summary>
    /// This is a data view to be used in the sample plugin.
    /// </summary>
    public class TableView : DataView
    {
        /// <summary>
        /// ListView/ListBox messages.
        /// </summary>
        public enum LVM
        {
            LVM_FIRST = 0x1000,      // ListView messages
            /// <summary>
            /// LVM_FIRST + 54 = 0x1036, and the GET message is 0x1037.
            /// </summary>
            LVM_SETEXTENDEDLISTVIEWSTYLE = LVM_FIRST + 54,
            LVM_GETEXTENDEDLISTVIEWSTYLE = LVM_FIRST + 55

        }
        /// <summary>
        /// Extended Styles for ListViews.
        /// </summary>
        public enum LVS_EX
        {
            /// <summary>
            /// These are single-bit flags, so they can be combined with bitwise OR.
            /// </summary>
            LVS_EX_GRIDLINES = 0x00000001,
            LVS_EX_SUBITEMIMAGES = 0x00000002,
            LVS_EX_CHECKBOXES = 0x00000004,
            LVS_EX_TRACKSELECT = 0x00000008,
            LVS_EX_HEADERDRAGDROP = 0x00000010,
            LVS_EX_FULLROWSELECT = 0x00000020, // applies to report mode only
            LVS_EX_ONECLICKACTIVATE = 0x00000040,
            LVS_EX_TWOCLICKACTIVATE = 0x00000080,
            LVS_EX_FLATSB = 0x00000100,
            LVS_EX_REGIONAL = 0x00000200,
            LVS_EX_INFOTIP = 0x00000400, // listview does InfoTips for you
            LVS_EX_UNDERLINEHOT = 0x00000800,
            LVS_EX_UNDERLINECOLD = 0x00001000,
            LVS_EX_MULTIWORKAREAS = 0x00002000,
            LVS_EX_LABELTIP = 0x00004000, // listview unfolds partly hidden labels if it does not have infotip text
            LVS_EX_BORDERSELECT = 0x00008000, // border selection style instead of highlight
            LVS_EX_DOUBLEBUFFER = 0x00010000,
            LVS_EX_HIDELABELS = 0x00020000,
            LVS_EX_SINGLEROW = 0x00040000,
            LVS_EX_SNAPTOGRID = 0x00080000, // Icons automatically snap to grid.
            LVS_EX_SIMPLESELECT = 0x00100000, // Also changes overlay rendering to top right for icon mode.
        }

        private ColumnHeader Signal;
        /// <summary>
        /// When not null, myCache[i] is the row at list index firstItem + i. Null means nothing is
        /// cached.
        /// </summary>
        private ListViewItem[] myCache;
        private int firstItem;
        private ColumnHeader Value;
        /// <summary>
        /// -1 means not yet read. UpdateView sets it back to -1 so the next read fetches the count
        /// again.
        /// </summary>
        private int m_NumberOfSignals = -1;
        private ListView m_ListView;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Constructor; Initializes required fields/properties.
        /// </summary>
        public TableView()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because the columns only exist after it runs. This
            // replaces the designer texts with the resource strings.
            m_ListView.Columns[0].Text = Properties.Resources.IDS_SIGNAL;
            m_ListView.Columns[1].Text = Properties.Resources.IDS_VALUE;
            // VirtualMode is set in InitializeComponent, so the list view holds no items of its
            // own. Every row comes from these two handlers.
            m_ListView.RetrieveVirtualItem += new RetrieveVirtualItemEventHandler(m_ListView_RetrieveVirtualItem);
            m_ListView.CacheVirtualItems += new CacheVirtualItemsEventHandler(m_ListView_CacheVirtualItems);
            // An empty strip is attached only so that a right-click raises Opening. No menu items
            // are ever shown.
            m_ListView.ContextMenuStrip = new ContextMenuStrip();
            m_ListView.ContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(ContextMenuStrip_Opening);
        }

        void ContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            // Cancelling keeps the empty menu from appearing. The click is then passed on as a
            // right-button single click with no wheel delta.
            e.Cancel = true;
            // MousePosition is in screen coordinates, not client coordinates of this control.
            Point position = MousePosition;
            MouseEventArgs args = new MouseEventArgs(MouseButtons.Right, 1, position.X, position.Y, 0);
            OnMouseClick(this, args);

        }

        /// <summary>
        /// Gets the number of signals the data view has.
        /// </summary>
        public int NumberOfSignals
        {
            get
            {
                // The count is read lazily from Info and kept until the next UpdateView.
                if (m_NumberOfSignals == -1)
                {
                    m_NumberOfSignals = Info.NumberOfDataPoints;
                }
                return m_NumberOfSignals;
            }

        }

        /// <summary>
        /// Creates a new information object for the data view.
        /// </summary>
        /// <returns>The new info object.</returns>
        public override DataViewInfo CreateInfo()
        {
            return new TableViewInfo();
        }

        /// <summary>
        /// Gets the information object for the data view.
        /// </summary>
        public TableViewInfo MyInfo
        {
            get
            {
                // This is null when Info is not a TableViewInfo, for example before the info is
                // created.
                return Info as TableViewInfo;
            }
        }

        /// <summary>
        /// Handles signal changes like units or description being changed.
        /// </summary>
        override protected void DoSignalsChanged()
        {
            base.DoSignalsChanged();
            // Rebuilds the rows, because cached items hold the old names and values.
            UpdateView();
        }

        /// <summary>
        /// Handles information changes for the data view.
        /// </summary>
        override protected void DoInfoChanged()
        {
            base.DoInfoChanged();
            UpdateView();
        }

        /// <summary>
        /// Handles data changes for the data view.
        /// </summary>
        override protected void DoDataChanged()
        {
            base.DoDataChanged();
            UpdateView();
        }

        /// <summary>
        /// Handles size changes.
        /// </summary>
        /// <param name="e">The arguments for the size changed event.</param>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            ResizeLastColumn();
        }

        /// <summary>
        /// Resizes the last column to fill the remaining width.
        /// </summary>
        private void ResizeLastColumn()
        {
            // This skips resizing until the info exists and columns are present.
            if (MyInfo != null && m_ListView.Columns.Count > 0)
            {
                // The last column is stretched to fill the remaining width of the list view.
                DotNetCSHelpers.FillLastColumn(m_ListView);
            }
            
        }

        /// <summary>
        /// Caches List View items.
        /// </summary>
        /// <param name="sender">The list view.</param>
        /// <param name="e">The arguments for the cache virtual item event.</param>
        void m_ListView_CacheVirtualItems(object sender, CacheVirtualItemsEventArgs e)
        {
            //Check if the requested items are already cached.
            if (myCache != null && e.StartIndex >= firstItem && e.EndIndex <= firstItem + myCache.Length)
            {
            }
            else
            {
                //Code normally found in the RetrieveVirtualItem event
                //where it creates the item in a one by one fashion is instead made here to cache the items.
                firstItem = e.StartIndex;
                // EndIndex is inclusive. For example, StartIndex 10 and EndIndex 19 give 10 items
                // covering rows 10 through 19.
                int count = e.EndIndex - e.StartIndex + 1;
                myCache = new ListViewItem[count];
                for (int i = 0; i < count; i++)
                {
                    // A miss rebuilds the whole cache for the requested range and drops the old
                    // one.
                    myCache[i] = GetItemForIndex(e.StartIndex + i);
                }
            }
        }

        /// <summary>
        /// Retrieves a virtual item from the List View.
        /// </summary>
        /// <param name="sender">The list view.</param>
        /// <param name="e">The arguments for the retrieve virtual item event.</param>
        void m_ListView_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            //Check if the requested item is cached.
            if (myCache != null && e.ItemIndex >= firstItem && e.ItemIndex < firstItem + myCache.Length)
            {
                //Return the item from the cache.
                e.Item = myCache[e.ItemIndex - firstItem];
            }
            else
            {
                //The data is not cached for this index then normal item retrieval is called.
                e.Item = GetItemForIndex(e.ItemIndex);
            }
        }

        /// <summary>
        /// This method creates an item in the List View based on the specified index.
        /// </summary>
        /// <param name="index">The index of the item to retrieve.</param>
        /// <returns>The list view item.</returns>
        private ListViewItem GetItemForIndex(int index)
        {
            ListViewItem item = new ListViewItem();
            mxwData data;
            int precision;
            string valueInString, signalName;
            // If the lookup fails, the row stays empty with no value subitem. An item is still
            // returned because virtual mode needs one for every index.
            if (Info.GetDataFromIndex(index, MyInfo.NumericFormat, out data, out precision, out signalName, out valueInString))
            {
                item.Text = signalName;
                item.SubItems.Add(valueInString);
            }

            return item;
        }

        /// <summary>
        /// Handles updating the view.
        /// </summary>
        void UpdateView()
        {
            //Invalidate the cache since info changes.
            myCache = null;
            // The cache is cleared before the size changes, so rows fetched during the resize are
            // rebuilt from the new data.
            m_NumberOfSignals = -1;
            try
            {
                // This read of NumberOfSignals queries Info again, because the count was just
                // reset.
                m_ListView.VirtualListSize = NumberOfSignals;
            }
            catch (Exception ex)
            {
                Shared.MessageSink.Sink.DebugFail(this, ex);
            }
            ResizeLastColumn();
            //Refresh the view.
            this.Refresh();
            return;
        }

        #region Auto generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">Is manual cleanup.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initialize the controls and components.
        /// </summary>
        private void InitializeComponent()
        {
            m_ListView = new ListView();
            Signal = new ColumnHeader();
            Value = new ColumnHeader();
            SuspendLayout();
            // 
            // m_ListView
            // 
            m_ListView.Columns.AddRange(new ColumnHeader[] { Signal, Value});
            m_ListView.Dock = DockStyle.Fill;
            m_ListView.FullRowSelect = true;
            m_ListView.GridLines = true;
            m_ListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            m_ListView.Location = new System.Drawing.Point(0, 0);
            m_ListView.MultiSelect = false;
            m_ListView.Name = "m_ListView";
            m_ListView.Size = new System.Drawing.Size(475, 402);
            m_ListView.TabIndex = 0;
            m_ListView.UseCompatibleStateImageBehavior = false;
            m_ListView.View = View.Details;
            m_ListView.VirtualMode = true;
            // 
            // Signal
            // 
            Signal.Text = "Signal";
            Signal.Width = 200;
            // 
            // Value
            // 
            Value.Text = "Value";
            Value.Width = 188;
            // 
            // TableView
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(m_ListView);
            Name = "TableView";
            Size = new System.Drawing.Size(475, 402);
            ResumeLayout(false);

        }

        #endregion
    }
}
