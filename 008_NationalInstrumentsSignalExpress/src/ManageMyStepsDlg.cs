using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NationalInstruments.SignalExpress.Shared;
using NationalInstruments.SignalExpress.Plugins;
using Microsoft.Win32;
using System.Drawing;
using NationalInstruments.SignalExpress.Plugins.Properties;

namespace NationalInstruments.SignalExpress.Plugins
{
	public partial class ManageMyStepsDlg : System.Windows.Forms.Form
	{
		private TreeNode m_Root;
        private long m_Task;
        private Form m_HelpForm;

        #region Events

        public event EventHandler<StringEventArgs> ImportClicked;
        public event EventHandler<StringEventArgs> ExportClicked;

        #endregion

        public long  Task
        { 
            get{ return m_Task; }
            set{ m_Task = value; }
        }

		public ManageMyStepsDlg()
		{
			InitializeComponent();

			// fix up text for localization

			m_Cancel.Text = Resources.IDS_CANCEL;
			m_OK.Text = Resources.IDS_OK;
            m_Help.Text = Resources.IDS_HELP;
            m_Help.Click += new EventHandler(m_Help_Click);
			
			m_Picture.Image = NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDI_STAR.ToBitmap();

			Text = Resources.IDS_MANAGE_MY_STEPS;
			m_Details.Text = Resources.IDS_MANAGE_MY_STEPS_HELP;
			m_Delete.Text = Resources.IDS_DELETE;
            m_Delete.Click += new EventHandler(m_Delete_Click);
			m_NewFolder.Text = NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_NEW_FOLDER;
            m_NewFolder.Click += new EventHandler(m_NewFolder_Click);
			m_Rename.Text = Resources.IDS_RENAME;
            m_Rename.Click += new EventHandler(m_Rename_Click);
            m_ToolbarMgr.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(m_ToolbarMgr_ToolClick);

            // For calling Help API's on this form.
            m_HelpForm = new Form();
            // Forces the handle of a hidden form that serves as the parent window for
            // Help.ShowHelp.
            m_HelpForm.CreateControl();

            // ImageList for the images.
            m_Palette.ImageList = new ImageList();
            m_Palette.ImageList.ColorDepth = ColorDepth.Depth32Bit;
            m_Palette.ImageList.ImageSize = new Size(16, 16);
            m_Palette.ImageList.Images.Add(Resources.IDI_FOLDER);
            m_Palette.ImageList.Images.Add(Resources.IDI_STAR);
            // Neither the tree nor the picture box disposes the image list or image it is given;
            // both let go of them when they are disposed, so they are held here. The hidden help
            // form is this dialog's to dispose.
            ImageList images = m_Palette.ImageList;
            Image picture = m_Picture.Image;
            Disposed += delegate { images.Dispose(); picture.Dispose(); m_HelpForm.Dispose(); };

			
			// tree events

			m_Palette.AfterSelect += new TreeViewEventHandler(m_Palette_AfterSelect);
			m_Palette.BeforeLabelEdit += new NodeLabelEditEventHandler(m_Palette_BeforeLabelEdit);
			m_Palette.AfterLabelEdit += new NodeLabelEditEventHandler(m_Palette_AfterLabelEdit);
			m_Palette.ItemDrag += new ItemDragEventHandler(m_Palette_ItemDrag);
			m_Palette.DragOver += new DragEventHandler(m_Palette_DragOver);
			m_Palette.DragDrop += new DragEventHandler(m_Palette_DragDrop);

		}

        #region ToolBar Event Handlers

        /// <summary>
        /// Keys must match the tool keys given in InitializeComponent. Only the chosen file name is
        /// passed on; reading or writing the file is left to the event subscribers.
        /// </summary>
        private void m_ToolbarMgr_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "Import":
                    OpenFileDialog openFileDialog = new OpenFileDialog();
                    openFileDialog.Filter = Resources.IDS_IMPORT_EXPORT_FAVS_FILTER;
                    if (openFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        Helpers.SendEvent(ImportClicked, this, new StringEventArgs(openFileDialog.FileName));
                    }
                    break;
                case "Export":
                    SaveFileDialog saveFileDialog = new SaveFileDialog();
                    saveFileDialog.Filter = Resources.IDS_IMPORT_EXPORT_FAVS_FILTER;
                    if (saveFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        Helpers.SendEvent(ExportClicked, this, new StringEventArgs(saveFileDialog.FileName));
                    }
                    break;
            }
        }

        #endregion
        #region OnHelp event Handler
        protected override void OnHelpButtonClicked(System.ComponentModel.CancelEventArgs e)
        {
            base.OnHelpButtonClicked(e);

            // Invoke help topic
            Help.ShowHelp(m_HelpForm, 
						  Helpers.HelpDir + Helpers.AppendLang(@"\expresswb") + ".chm", 
						  HelpNavigator.Topic, 
						  "manage_favorites_db.html");
        }

        private void m_Help_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(m_HelpForm, 
						  Helpers.HelpDir + Helpers.AppendLang(@"\expresswb") + ".chm", 
						  HelpNavigator.Topic, 
						  "manage_favorites_db.html");
        }

        #endregion

        #region OnProcessCmdKey event handler

        /// <summary>
        /// Delete acts like the Delete button on the selected node, except while that node's label
        /// is being edited, where the key is the editor's; it still goes on to the base handling.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Delete && (m_Palette.SelectedNode == null || !m_Palette.SelectedNode.IsEditing))
                m_Delete_Click(null, null);
            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion

        #region Event handlers

        private void m_Palette_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
			// cancel long names

			if (e.Label != null)
			{
				// A folder name that is empty or holds the path separator is refused, since the
				// next Init would split the folder into others or drop it.
				if (!(e.Node.Tag is MyStepTreeItem) && (e.Label.Length == 0 || e.Label.IndexOf('\\') >= 0))
					e.CancelEdit = true;
				else if (e.Label.Length > 64)
				{
					// Over-long names are cut to 64 characters rather than rejected: the edit is
					// cancelled and the text is set directly. A null Label means the edit was
					// abandoned.
					e.CancelEdit = true;
					e.Node.Text = e.Label.Substring(0, 64);
				}
			}
		}

		/// <summary>
		/// DragOver already refuses drops onto steps, onto the dragged node and into its subtree. A
		/// drop is only delivered when DragOver set an effect, so this handler rechecks only the
		/// target.
		/// </summary>
		private void m_Palette_DragDrop(object sender, DragEventArgs e)
		{
			// We get the node being drug, convert the coodinates to the tree's client coordinates,
			// get the node at the location in the tree and if the node is not a step and is not
			// the node being dragged, make the dragged node a child of the target node.

			if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode", true)) 
			{ 
				Point pt; 
				TreeNode ndDrop;
				TreeNode ndDrag;
            
				pt = m_Palette.PointToClient(new Point(e.X, e.Y)); 
				ndDrop = m_Palette.GetNodeAt(pt);

				if (ndDrop != null)
				{
					// A non-null Tag marks a step. Folders and the root carry no Tag, so only they
					// accept drops.
					if (ndDrop.Tag != null)
						return;
				}
				else
					return;

				ndDrag = (TreeNode)e.Data.GetData("System.Windows.Forms.TreeNode");
				// A node can belong to only one collection, so it must leave its old parent before
				// being added. Dropping it on its current folder moves it to the end.
				ndDrag.Remove();
				ndDrop.Nodes.Add(ndDrag);
				ndDrop.Expand();                        
			}  
		}

		private void m_Palette_DragOver(object sender, DragEventArgs e)
		{
			// We get the node being drug, convert the coodinates to the tree's client coordinates,
			// get the node at the location in the tree and if the node is not a step and is not
			// the node being dragged and is not a descendant of the node being dragged, allow
			// the node being dragged to be dropped.

			e.Effect = DragDropEffects.None;

			if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode", true)) 
			{ 
				TreeNode ndTarget;
				TreeNode ndDrag;
				bool bOk;

				Point p = m_Palette.PointToClient(new Point(e.X, e.Y)); 
            
				ndTarget = m_Palette.GetNodeAt(p);
				if (ndTarget != null)
				{
					if (ndTarget.Tag != null)
						return;
				}
				else
					return;

				// determine whether or not this is a valid drop target

				ndDrag = (TreeNode)e.Data.GetData("System.Windows.Forms.TreeNode");

				bOk = true;

				// Walking up from the target to the root rejects dropping a folder onto itself or
				// into its own subtree, which would cut it out of the tree.
				while (ndTarget != null) 
				{
					if (ndTarget == ndDrag)
					{
						bOk = false; 
						break;
					}
					ndTarget = ndTarget.Parent;
				}

				if (bOk)
					e.Effect = DragDropEffects.Move;
			}  
		}

		private void m_Palette_ItemDrag(object sender, ItemDragEventArgs e)
		{
			// If this a tree node, and is not the root node, drag it
			// So you can drag to folders but not steps

			TreeNode node;


			node = e.Item as TreeNode;
			if (node != null)
			{
				if (node != m_Root) 
					DoDragDrop(e.Item, DragDropEffects.Move); 
			}
		}

		private void m_Palette_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
			// You can't edit the root

			if (e.Node == m_Root)
				e.CancelEdit = true;
		}

		#endregion

		#region Get the values

		/// <summary>
		/// Requires Init to have run, since m_Root is set there. Items come back in depth-first
		/// order, each rebuilt from the node's current text and folder while keeping the original
		/// Icon and ID.
		/// </summary>
		public List<MyStepTreeItem> Items
		{
			get
			{
				List<MyStepTreeItem> items = new List<MyStepTreeItem>();
				GetItems(m_Root.Nodes, ref items);
				return items;
			}
		}

        /// <summary>
        /// Returns the step's folder path without the root's name, in the form GetNode(string)
        /// parses. Example: parent FullPath "Root\A\B" gives "A\B", and a step directly under the
        /// root gives "". It assumes the node has a parent, which holds for every step Init
        /// creates.
        /// </summary>
        private string GetTreeItemPath(TreeNode n)
        {
            string path;
            int i;

            path = n.Parent.FullPath;

            // remove upper level (A\B -> B)

            i = path.IndexOf('\\');
            if (i > 0)
                path = path.Remove(0, i + 1);
            else
                path = "";
            return path;
        }

		private void GetItems(TreeNodeCollection collection, ref List<MyStepTreeItem> items)
		{
			// add all step nodes to output list

			MyStepTreeItem item;

			// look for steps, drill down for folders

			foreach (TreeNode n in collection)
			{
				if (n.Tag is MyStepTreeItem)
				{
                    item = n.Tag as MyStepTreeItem;
                    MyStepTreeItem newItem = new MyStepTreeItem(n.Text, item.Icon, GetTreeItemPath(n), item.ID);
					items.Add(newItem);
				}

                GetItems(n.Nodes, ref items);
			}
		}
		#endregion
		
		#region Commands

		private void m_Rename_Click(object sender, EventArgs e)
		{
			// start edit

			if (m_Palette.SelectedNode != null)
			{
				if (m_Palette.SelectedNode != m_Root)
					m_Palette.SelectedNode.BeginEdit();
			}
		}

		/// <summary>
		/// Removing a folder also removes every step inside it. Selection then returns to the root.
		/// </summary>
		private void m_Delete_Click(object sender, EventArgs e)
		{
			// remove selection, then select default

			if (m_Palette.SelectedNode != null)
			{
				if (m_Palette.SelectedNode != m_Root)
				{
					m_Palette.SelectedNode.Remove();
					DefaultSelect();
				}
			}
		}

		/// <summary>
		/// Steps cannot hold folders, and the root can be neither deleted nor renamed.
		/// </summary>
		private void m_Palette_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// Based on type (step/root/folder), enable or disable commands

			m_NewFolder.Enabled = !(e.Node.Tag is MyStepTreeItem);
			m_Delete.Enabled = !(e.Node == m_Root);
			m_Rename.Enabled = !(e.Node == m_Root);
		}

		private void m_NewFolder_Click(object sender, EventArgs e)
		{
			// start edit

			TreeNode parent;
			TreeNode folder;


			if (m_Palette.SelectedNode != null)
			{
				parent = m_Palette.SelectedNode;
				folder = m_Palette.SelectedNode.Nodes.Add(Resources.IDS_NEW_FOLDER);
				
				m_Palette.SelectedNode = folder;
				parent.Expand();
				
				folder.BeginEdit();
			}
		}

		#endregion

		#region Initialiation

		public void Init(List<MyStepTreeItem> items)
		{
			// clean start

			m_Palette.Nodes.Clear();

			// The root is the only top-level node, which DefaultSelect and the root checks rely
			// on.
			m_Root = m_Palette.Nodes.Add(Resources.IDS_MY_STEPS);
			m_Root.ImageIndex = 1;
			m_Root.SelectedImageIndex = 1;

			TreeNode folder;
			TreeNode step;
			Guid key;

			foreach (MyStepTreeItem item in items)
			{
				folder = GetNode(item.StepPath);
				step = folder.Nodes.Add(item.StepName);
				step.Tag = item;
				// Each step icon gets a unique key so its index can be looked up after the add.
				// Indexes 0 and 1 are the folder and star images added in the constructor.
				key = Guid.NewGuid();
				m_Palette.ImageList.Images.Add(key.ToString(), item.Icon);
				step.ImageIndex = m_Palette.ImageList.Images.IndexOfKey(key.ToString());
				step.SelectedImageIndex = step.ImageIndex; 
			}

			m_Palette.ExpandAll();

			DefaultSelect();
		}

		private void DefaultSelect()
		{
            if (m_Palette.Nodes.Count > 0)
    			// select first folder
	    		m_Palette.SelectedNode = m_Palette.Nodes[0];
	    }

	    /// <summary>
	    /// Maps a backslash-separated folder path to a folder under the root, creating any missing
	    /// folders. An empty path means the root. Empty segments are skipped, so doubled or
	    /// trailing separators resolve like single ones.
	    /// </summary>
	    private TreeNode GetNode(string path)
	    {
		    TreeNode n;
		    string[] substrings;
		    TreeNodeCollection collection;


		    // folder could be root

		    if (path.Length == 0)
			    return m_Root;

		    n = null;

		    // start at root

		    collection = m_Root.Nodes;

		    // resolve folder hierarchy

		    substrings = path.Split('\\');

		    foreach (string sub in substrings)
		    {
			    if (sub.Length > 0)
			    {
				    n = GetNode(sub, collection);
				    collection = n.Nodes;
			    }
		    }

		    return n;
		}

		private TreeNode GetNode(string sub, TreeNodeCollection currentCollection)
		{
			// find it

			foreach (TreeNode node in currentCollection)
			{
				// Names match exactly and case-sensitively. If sibling folders share a name, the
				// first one wins, so their steps end up together after the next Init.
				if (node.Text == sub)
					return node;
			}

			// or add it

			return currentCollection.Add(sub); 
		}
		#endregion
	}
}
