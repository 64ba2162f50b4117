/*
 * Shows event items (errors, warnings and information) as a tree, hides them by type through three
 * toggle buttons, and shows the selected item's details in a text browser. Callers build nodes
 * with CreateNode and pass them to SetNodes, which runs on the UI thread through Invoke. SetNodes
 * flattens the tree into m_AllNodes, recounts each type and reapplies the filter. Filtering sets a
 * Hidden flag on each node rather than removing it, so a later change of filter can show it again.
 * Double-clicking a node or pressing the show button raises GoToItemSource for the item's source,
 * after a drop-down choice when there are several sources.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using NationalInstruments.SignalExpress.Shared;
using NationalInstruments.SignalExpress.Plugins.Properties;

namespace NationalInstruments.SignalExpress.Plugins
{
    public class ErrorView : UserControl
    {
        #region Events

        /// <summary>
        /// Raised only through DoGoToItemSource, and only when a handler is attached and the
        /// source's Unknown value is nonzero.
        /// </summary>
        public event EventItem.GoToEventSourceHandler GoToItemSource;

        #endregion

        /// <summary>
        /// A concrete parameterless delegate type, so that the anonymous methods in Clear and
        /// SetNodes can be passed to Control.Invoke.
        /// </summary>
        private delegate void Func();

        private ToolStripContainer m_ToolStripContainer;
        private ToolStrip m_ToolStrip;
        private ToolStripButton m_Errors;
        private ToolStripButton m_Warnings;
        private ToolStripButton m_Information;

        private HiddenTreeNode m_Root = new HiddenTreeNode();
        private ErrorViewTreeView m_TreeView;
        /// <summary>
        /// Every node in the tree, parents before their children, rebuilt by SetNodes; DoViewOnly
        /// walks only this list, so a node added to the tree any other way is never filtered.
        /// </summary>
        private List<TreeNode> m_AllNodes = new List<TreeNode>();
        /// <summary>
        /// Bit mask of the EventType flags now shown; each toolbar button adds or removes one bit.
        /// </summary>
        private EventType m_ViewOnly;
        private ImageList m_ImageList;

        /// <summary>
        /// Per-type totals filled in by InitAllNodes, which only increments them, so they must be
        /// zeroed before each rebuild.
        /// </summary>
        private int m_NumErrors;
        private int m_NumWarnings;
        private int m_NumInfo;
        private DropDownButton m_ShowError;
        private Button m_Close;
        private WebTextBrowser m_TextBrowser;
        private ContextMenuStrip m_ShowErrorItems;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;

        private System.ComponentModel.IContainer components = null;

        public ErrorView()
        {

            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // Assigned here so the image indexes that CreateNode looks up by key refer to the list
            // the tree draws from.
            m_TreeView.ImageList = m_ImageList;

            // Each button's Tag holds its EventType flag, which ErrorTypeClick adds to or removes
            // from ViewOnly.
            m_Errors.Tag = EventType.mxwEventError;
            m_Warnings.Tag = EventType.mxwEventWarning;
            m_Information.Tag = EventType.mxwEventInfo;

            // The setter does work only when the value differs from the current one, which here is
            // the field's default value; it then checks the buttons and runs DoViewOnly.
            ViewOnly = EventType.mxwEventAll;

            m_TreeView.SelectedNodeChanged +=
                new TreeViewEventHandler(m_TreeView_SelectedNodeChanged);
            m_Errors.Image = Resources.IDI_ERROR.ToBitmap();
            m_Warnings.Image = Resources.IDI_WARNING.ToBitmap();
            m_Information.Image = Resources.IDI_INFO.ToBitmap();

            // The show button stays disabled until m_TreeView_SelectedNodeChanged sees a selected
            // node.
            m_ShowError.Enabled = false;
            m_ShowError.IsDropDown = false;
            m_ShowError.ItemClicked += new ToolStripItemClickedEventHandler(m_ShowError_ItemClicked);
        }

        /// <summary>
        /// Exposed so the host can handle its Click; this control attaches no handler of its own.
        /// </summary>
        public Button Close
        {
            get { return m_Close; }
        }

        /// <summary>
        /// Builds a detached node for one item, with the item kept in Tag so GetItem, filtering and
        /// selection can read it back; a type outside the three cases leaves ImageIndex at its
        /// default, and the selected image copies it so the icon doesn't change on selection.
        /// </summary>
        public TreeNode CreateNode(EventItem item)
        {
            HiddenTreeNode node = new HiddenTreeNode();
            node.Text = item.Title;
            node.Tag = item;
            switch (item.Type)
            {
                case EventType.mxwEventError:
                    node.ImageIndex = m_ImageList.Images.IndexOfKey("ERROR");
                    break;
                case EventType.mxwEventWarning:
                    node.ImageIndex = m_ImageList.Images.IndexOfKey("WARNING");
                    break;
                case EventType.mxwEventInfo:
                    node.ImageIndex = m_ImageList.Images.IndexOfKey("INFO");
                    break;
            }
            node.SelectedImageIndex = node.ImageIndex;

            return node;
        }

        /// <summary>
        /// Runs through Invoke, which blocks until the UI thread has executed it, so any thread may
        /// call it; zeroed counts give texts such as "0" plus the plural string.
        /// </summary>
        public void Clear()
        {
            Func clearView =
            delegate
            {
                m_TreeView.Nodes.Clear();
                m_NumErrors = 0;
                m_NumWarnings = 0;
                m_NumInfo = 0;
                SetButtonText(m_Errors, m_NumErrors, Resources.IDS_ERROR, Resources.IDS_ERRORS);
                SetButtonText(m_Warnings, m_NumWarnings, Resources.IDS_WARNING, Resources.IDS_WARNINGS);
                SetButtonText(m_Information, m_NumInfo, Resources.IDS_MESSAGE, Resources.IDS_MESSAGES);
                DoDefaultSelect();
            };
            this.Invoke(clearView);
        }

        /// <summary>
        /// Replaces the tree in order: remember the selected item, clear the selection, load and
        /// flatten the nodes, recount, filter, relabel the buttons, then restore the selection or
        /// fall back to DoDefaultSelect.
        /// </summary>
        public void SetNodes(List<TreeNode> nodes)
        {
            Func setNodes =
            delegate
            {
                EventItem selectedItem = GetItem(m_TreeView.SelectedNode);
                m_NumErrors = 0;
                m_NumWarnings = 0;
                m_NumInfo = 0;
                // Clearing the selection first means DoDefaultSelect sees null unless the item is
                // found again.
                m_TreeView.SelectedNode = null;
                m_TreeView.Nodes.Clear();
                m_TreeView.Nodes.AddRange(nodes.ToArray());
                // The counts were zeroed above because InitAllNodes only increments them.
                m_AllNodes = InitAllNodes(null);
                foreach (TreeNode node in m_AllNodes)
                {
                    // Every node must be a HiddenTreeNode, as CreateNode makes, or n is null and
                    // the assignment throws; AbsoluteIndex records each node's position within its
                    // parent before any node is hidden.
                    HiddenTreeNode n = node as HiddenTreeNode;
                    n.AbsoluteIndex = node.Index;
                }
                DoViewOnly();

                SetButtonText(m_Errors, m_NumErrors, Resources.IDS_ERROR, Resources.IDS_ERRORS);
                SetButtonText(m_Warnings, m_NumWarnings, Resources.IDS_WARNING, Resources.IDS_WARNINGS);
                SetButtonText(m_Information, m_NumInfo, Resources.IDS_MESSAGE, Resources.IDS_MESSAGES);

                // Only top-level nodes are searched, so a selected child node is not found again
                // and the default selection applies.
                if (selectedItem != EventItem.EmptyItem)
                {
                    foreach (TreeNode node in m_TreeView.Nodes)
                    {
                        if (selectedItem.CompareTo(node.Tag as EventItem) == 0)
                        {
                            m_TreeView.SelectedNode = node;
                            break;
                        }
                    }
                }
                DoDefaultSelect();
            };
            this.Invoke(setNodes);
        }

        EventType ViewOnly
        {
            get { return m_ViewOnly; }
            set
            {
                if (m_ViewOnly != value)
                {
                    m_ViewOnly = value;
                    // Each button is checked when its bit is present; for a mask of Error|Info,
                    // Errors and Information are checked and Warnings is not.
                    m_Errors.Checked = (EventType.mxwEventError == (m_ViewOnly & EventType.mxwEventError));
                    m_Warnings.Checked = (EventType.mxwEventWarning == (m_ViewOnly & EventType.mxwEventWarning));
                    m_Information.Checked = (EventType.mxwEventInfo == (m_ViewOnly & EventType.mxwEventInfo));

                    DoViewOnly();
                }
            }
        }

        /// <summary>
        /// With num 1 the text is "1 " plus the singular string; 0 or 2 and more take the plural.
        /// </summary>
        void SetButtonText(ToolStripButton button, int num, string singleStr, string pluralStr)
        {
            if (num == 1)
                button.Text = num + " " + singleStr;
            else
                button.Text = num + " " + pluralStr;
        }

        /// <summary>
        /// Returns EmptyItem for a null node or null Tag, so callers can read Type without null
        /// checks; a Tag of another type makes the cast throw.
        /// </summary>
        EventItem GetItem(TreeNode node)
        {
            EventItem item = EventItem.EmptyItem;
            if (node != null)
            {
                item = (EventItem)node.Tag;
                if (item == null) item = EventItem.EmptyItem;
            }
            return item;
        }

        /// <summary>
        /// With null it starts from every root; otherwise it adds the node and then its subtree.
        /// For an error root with two warning children the result is root, child, child, with one
        /// error and two warnings counted.
        /// </summary>
        List<TreeNode> InitAllNodes(TreeNode node)
        {
            List<TreeNode> retVal = new List<TreeNode>();

            if (node == null)
            {
                foreach (TreeNode n in m_TreeView.Nodes)
                {
                    retVal.AddRange(InitAllNodes(n));
                }
            }
            else
            {
                retVal.Add(node);
                EventItem item = GetItem(node);
                // The type is compared with ==, so an item whose Type combines several flags is
                // not counted.
                if (item.Type == EventType.mxwEventError) m_NumErrors++;
                else if (item.Type == EventType.mxwEventWarning) m_NumWarnings++;
                else if (item.Type == EventType.mxwEventInfo) m_NumInfo++;
                foreach (TreeNode n in node.Nodes)
                {
                    retVal.AddRange(InitAllNodes(n));
                }
            }

            return retVal;
        }

        /// <summary>
        /// A node is hidden when its type shares no bit with ViewOnly: a warning under a mask of
        /// Error alone gives 0 and is hidden. Nodes without an EventItem in Tag keep their state.
        /// </summary>
        void DoViewOnly()
        {
            foreach (TreeNode node in m_AllNodes)
            {
                EventItem item = node.Tag as EventItem;
                if (item != null)
                {
                    HiddenTreeNode n = node as HiddenTreeNode;
                    n.Hidden = (0 == (ViewOnly & item.Type));
                }
            }

            DoDefaultSelect();
        }

        /// <summary>
        /// Picks the tree's TopNode only when nothing is selected, so an existing selection is
        /// kept.
        /// </summary>
        void DoDefaultSelect()
        {
            if (m_TreeView.SelectedNode == null)
            {
                m_TreeView.SelectedNode = m_TreeView.TopNode;
            }
        }

        /// <summary>
        /// An Unknown value of 0 is treated as having no source to go to.
        /// </summary>
        void DoGoToItemSource(mxwItem item)
        {
            if (GoToItemSource != null && item != null && item.Unknown != 0)
            {
                GoToItemSource(this, item.Unknown);
            }
        }

        private void m_TreeView_SelectedNodeChanged(object sender, TreeViewEventArgs e)
        {
            if (e.Node != null)
            {
                m_ShowError.Enabled = true;
                EventItem item = e.Node.Tag as EventItem;
                m_TextBrowser.Item = item;
                // More than one source turns the show button into a drop-down; with one or none it
                // acts directly.
                m_ShowError.IsDropDown = (item.SourceItems.Count > 1);
            }
            else
            {
                m_TextBrowser.Item = null;
                m_ShowError.Enabled = false;
                m_ShowError.IsDropDown = false;
            }
        }

        /// <summary>
        /// With CheckOnClick the button's Checked state has already flipped when Click fires, so
        /// Checked is the new state.
        /// </summary>
        private void ErrorTypeClick(object sender, EventArgs e)
        {
            ToolStripButton button = sender as ToolStripButton;

            if (button.Checked)
            {
                ViewOnly = ViewOnly | (EventType)(button.Tag);
            }
            else
            {
                ViewOnly = ViewOnly & ~(EventType)(button.Tag);
            }
        }

        private void m_TreeView_DoubleClick(object sender, EventArgs e)
        {
            if (m_TreeView.SelectedNode != null)
            {
                EventItem item = m_TreeView.SelectedNode.Tag as EventItem;
                if (item != null)
                {
                    DoGoToItemSource(item.SourceItem);
                }
            }
        }

        /// <summary>
        /// With several sources the drop-down is rebuilt from SourceItems on each click, each entry
        /// carrying its source in Tag for m_ShowError_ItemClicked; otherwise the primary SourceItem
        /// is used directly.
        /// </summary>
        private void m_ShowError_Click(object sender, EventArgs e)
        {
            if (m_TreeView.SelectedNode != null)
            {
                EventItem item = m_TreeView.SelectedNode.Tag as EventItem;
                if (item.SourceItems.Count > 1)
                {
                    m_ShowError.Items.Clear();
                    foreach (mxwItem source in item.SourceItems)
                    {
                        ToolStripMenuItem menuItem = new ToolStripMenuItem(source.Name);
                        menuItem.Tag = source;
                        m_ShowError.Items.Add(menuItem);
                    }
                }
                else
                {
                    DoGoToItemSource(item.SourceItem);
                }
            }
        }

        /// <summary>
        /// Items that aren't menu items are ignored; a Tag that isn't an mxwItem becomes null,
        /// which DoGoToItemSource ignores.
        /// </summary>
        private void m_ShowError_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            ToolStripMenuItem item = e.ClickedItem as ToolStripMenuItem;
            if (item != null)
            {
                DoGoToItemSource(item.Tag as mxwItem);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ErrorView));
            this.m_ToolStripContainer = new System.Windows.Forms.ToolStripContainer();
            this.m_ShowError = new NationalInstruments.SignalExpress.Plugins.DropDownButton();
            this.m_Close = new System.Windows.Forms.Button();
            this.m_TreeView = new NationalInstruments.SignalExpress.Plugins.ErrorViewTreeView();
            this.m_TextBrowser = new NationalInstruments.SignalExpress.Plugins.WebTextBrowser();
            this.m_ToolStrip = new System.Windows.Forms.ToolStrip();
            this.m_Errors = new System.Windows.Forms.ToolStripButton();
            this.m_Warnings = new System.Windows.Forms.ToolStripButton();
            this.m_Information = new System.Windows.Forms.ToolStripButton();
            this.m_ImageList = new System.Windows.Forms.ImageList(this.components);
            this.m_ShowErrorItems = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.m_ToolStripContainer.ContentPanel.SuspendLayout();
            this.m_ToolStripContainer.TopToolStripPanel.SuspendLayout();
            this.m_ToolStripContainer.SuspendLayout();
            this.m_ToolStrip.SuspendLayout();
            this.SuspendLayout();
            // m_ToolStripContainer
            this.m_ToolStripContainer.BottomToolStripPanelVisible = false;
            // m_ToolStripContainer.ContentPanel
            this.m_ToolStripContainer.ContentPanel.Controls.Add(this.m_ShowError);
            this.m_ToolStripContainer.ContentPanel.Controls.Add(this.m_Close);
            this.m_ToolStripContainer.ContentPanel.Controls.Add(this.m_TreeView);
            this.m_ToolStripContainer.ContentPanel.Controls.Add(this.m_TextBrowser);
            this.m_ToolStripContainer.ContentPanel.Size = new System.Drawing.Size(451, 400);
            this.m_ToolStripContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_ToolStripContainer.LeftToolStripPanelVisible = false;
            this.m_ToolStripContainer.Location = new System.Drawing.Point(0, 0);
            this.m_ToolStripContainer.Name = "m_ToolStripContainer";
            this.m_ToolStripContainer.RightToolStripPanelVisible = false;
            this.m_ToolStripContainer.Size = new System.Drawing.Size(451, 425);
            this.m_ToolStripContainer.TabIndex = 0;
            this.m_ToolStripContainer.Text = "toolStripContainer1";
            // m_ToolStripContainer.TopToolStripPanel
            this.m_ToolStripContainer.TopToolStripPanel.Controls.Add(this.m_ToolStrip);
            // m_ShowError
            this.m_ShowError.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ShowError.Appearance = System.Windows.Forms.Appearance.Button;
            this.m_ShowError.AutoCheck = false;
            this.m_ShowError.AutoSize = true;
            this.m_ShowError.IsDropDown = true;
            this.m_ShowError.Location = new System.Drawing.Point(271, 364);
            this.m_ShowError.Name = "m_ShowError";
            this.m_ShowError.Size = new System.Drawing.Size(79, 23);
            this.m_ShowError.TabIndex = 5;
            this.m_ShowError.Text = Resources.IDS_SHOW_ERROR;
            this.m_ShowError.UseVisualStyleBackColor = true;
            this.m_ShowError.Click += new System.EventHandler(this.m_ShowError_Click);
            // m_Close
            this.m_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_Close.AutoSize = true;
            this.m_Close.Location = new System.Drawing.Point(356, 364);
            this.m_Close.Name = "m_Close";
            this.m_Close.Size = new System.Drawing.Size(75, 23);
            this.m_Close.TabIndex = 5;
            this.m_Close.Text = Resources.IDS_CLOSE;
            this.m_Close.UseVisualStyleBackColor = true;
            // m_TreeView
            this.m_TreeView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_TreeView.FullRowSelect = true;
            this.m_TreeView.HideSelection = false;
            this.m_TreeView.Location = new System.Drawing.Point(16, 3);
            this.m_TreeView.Name = "m_TreeView";
            this.m_TreeView.ShowLines = false;
            this.m_TreeView.ShowRootLines = false;
            this.m_TreeView.Size = new System.Drawing.Size(415, 170);
            this.m_TreeView.TabIndex = 3;
            this.m_TreeView.DoubleClick += new System.EventHandler(this.m_TreeView_DoubleClick);
            // m_TextBrowser
            this.m_TextBrowser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_TextBrowser.Item = null;
            this.m_TextBrowser.Location = new System.Drawing.Point(16, 179);
            this.m_TextBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.m_TextBrowser.Name = "m_TextBrowser";
            this.m_TextBrowser.Size = new System.Drawing.Size(415, 179);
            this.m_TextBrowser.TabIndex = 1;
            // m_ToolStrip
            this.m_ToolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.m_ToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.m_ToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_Errors,
            this.toolStripSeparator1,
            this.m_Warnings,
            this.toolStripSeparator2,
            this.m_Information});
            this.m_ToolStrip.Location = new System.Drawing.Point(0, 0);
            this.m_ToolStrip.Name = "m_ToolStrip";
            this.m_ToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.m_ToolStrip.Size = new System.Drawing.Size(451, 25);
            this.m_ToolStrip.Stretch = true;
            this.m_ToolStrip.TabIndex = 0;
            // m_Errors
            this.m_Errors.CheckOnClick = true;
            this.m_Errors.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_Errors.Name = "m_Errors";
            this.m_Errors.Size = new System.Drawing.Size(40, 22);
            this.m_Errors.Text = Resources.IDS_ERRORS;
            this.m_Errors.Click += new System.EventHandler(this.ErrorTypeClick);
            // m_Warnings
            this.m_Warnings.CheckOnClick = true;
            this.m_Warnings.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_Warnings.Name = "m_Warnings";
            this.m_Warnings.Size = new System.Drawing.Size(56, 22);
            this.m_Warnings.Text = Resources.IDS_WARNINGS;
            this.m_Warnings.Click += new System.EventHandler(this.ErrorTypeClick);
            // m_Information
            this.m_Information.CheckOnClick = true;
            this.m_Information.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_Information.Name = "m_Information";
            this.m_Information.Size = new System.Drawing.Size(58, 22);
            this.m_Information.Text = Resources.IDS_MESSAGES;
            this.m_Information.Click += new System.EventHandler(this.ErrorTypeClick);
            // m_ImageList
            this.m_ImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_ImageList.ImageStream")));
            this.m_ImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.m_ImageList.Images.SetKeyName(0, "ERROR");
            this.m_ImageList.Images.SetKeyName(1, "WARNING");
            this.m_ImageList.Images.SetKeyName(2, "INFO");
            // m_ShowErrorItems
            this.m_ShowErrorItems.Name = "m_ShowErrorItems";
            this.m_ShowErrorItems.Size = new System.Drawing.Size(61, 4);
            // toolStripSeparator1
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // toolStripSeparator2
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // ErrorView
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_ToolStripContainer);
            this.Name = "ErrorView";
            this.Size = new System.Drawing.Size(451, 425);
            this.m_ToolStripContainer.ContentPanel.ResumeLayout(false);
            this.m_ToolStripContainer.ContentPanel.PerformLayout();
            this.m_ToolStripContainer.TopToolStripPanel.ResumeLayout(false);
            this.m_ToolStripContainer.TopToolStripPanel.PerformLayout();
            this.m_ToolStripContainer.ResumeLayout(false);
            this.m_ToolStripContainer.PerformLayout();
            this.m_ToolStrip.ResumeLayout(false);
            this.m_ToolStrip.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
