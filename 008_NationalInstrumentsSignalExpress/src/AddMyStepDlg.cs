/*
 * Runs a dialog where the user names a step and picks a folder for it in a tree with one root
 * node. Init fills the name box and builds the folders from each item's backslash-separated
 * StepPath through GetNode, which reuses existing nodes and adds missing ones, then expands
 * everything and selects the root. The user can add folders under the selected node and rename any
 * node except the root. After the dialog closes, StepPath gives the chosen node's path without the
 * root's label, using the selection saved in OnClosing once the tree's handle is gone.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using NationalInstruments.SignalExpress.Plugins.Properties;

namespace NationalInstruments.SignalExpress.Plugins
{
    public partial class AddMyStepDlg : Form
    {
        /// <summary>
        /// The only top-level node: every folder hangs under it, it cannot be renamed, and StepPath
        /// strips its label.
        /// </summary>
        private TreeNode m_Root;
        // Mono's TreeView forgets its selection with its handle, which closing the dialog destroys.
        private TreeNode m_ClosingSelection;
     
        public AddMyStepDlg()
        {
            InitializeComponent();

            m_OK.Text = Resources.IDS_ADD;
            m_Cancel.Text = Resources.IDS_CANCEL;
            m_Picture.Image = Resources.IDI_STAR.ToBitmap();
            Text = Resources.IDS_ADD_TO_MY_STEPS;
            m_Details.Text = Resources.IDS_ADD_TO_MY_STEPS_HELP;
            m_PathLabel.Text = Resources.IDS_CREATE_IN;
            m_StepNameLabel.Text = Resources.IDS_STEP_NAME;
            m_NewFolder.Text = Resources.IDS_NEW_FOLDER;
            m_NewFolder.Click += m_NewFolder_Click;
            // Limits typed step names to 64 characters, the same limit AfterLabelEdit applies to
            // folder names.
            m_StepName.MaxLength = 64;

            // Image 0 is the folder icon and image 1 is the star, which only the root is given
            // below.
            m_Palette.ImageList = new ImageList();
            m_Palette.ImageList.ColorDepth = ColorDepth.Depth32Bit;
            m_Palette.ImageList.ImageSize = new Size(16, 16);
            m_Palette.ImageList.Images.Add(Resources.IDI_FOLDER);
            m_Palette.ImageList.Images.Add(Resources.IDI_STAR);
            // Neither the tree nor the picture box disposes the image list or image it is given;
            // both let go of them when they are disposed, so they are held here.
            ImageList images = m_Palette.ImageList;
            Image picture = m_Picture.Image;
            Disposed += delegate { images.Dispose(); picture.Dispose(); };
            m_Palette.AfterSelect += m_Palette_AfterSelect;
            m_Palette.BeforeLabelEdit += m_Palette_BeforeLabelEdit;
            m_Palette.AfterLabelEdit += m_Palette_AfterLabelEdit;

            m_Root = m_Palette.Nodes.Add(Resources.IDS_MY_STEPS);
            m_Root.ImageIndex = 1;
            m_Root.SelectedImageIndex = 1;
        }

        void m_Palette_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            if (e.Node == m_Root)
            {
                e.CancelEdit = true;
            }
        }

        void m_Palette_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Label is null when the edit is abandoned. A name that is empty or holds the path
            // separator is refused, since StepPath would split the folder into others or drop it.
            // Cancelling and setting Text truncates an overlong name to the same 64 characters as
            // the step name.
            if (e.Label != null && (e.Label.Length == 0 || e.Label.IndexOf('\\') >= 0))
                e.CancelEdit = true;
            else if (e.Label != null && e.Label.Length > 64)
            {
                e.CancelEdit = true;
                e.Node.Text = e.Label.Substring(0, 64);
            }
        }

        /// <summary>
        /// Does nothing when no node is selected. The new folder is selected and its parent
        /// expanded before BeginEdit, so it is visible and in label edit at once, and
        /// AfterLabelEdit checks the name the user types.
        /// </summary>
        void m_NewFolder_Click(object sender, EventArgs e)
        {
            if (m_Palette.SelectedNode != null)
            {
                TreeNode parent = m_Palette.SelectedNode;
                TreeNode folder = m_Palette.SelectedNode.Nodes.Add(Resources.IDS_NEW_FOLDER);
                m_Palette.SelectedNode = folder;
                parent.Expand();
                folder.BeginEdit();
            }
        }

        void m_Palette_AfterSelect(object sender, TreeViewEventArgs e)
        {
        }

        /// <summary>
        /// Duplicate or overlapping paths share nodes: "A\B" and "A\C" give one folder A with
        /// children B and C.
        /// </summary>
        public void Init(List<MyStepTreeItem> items, String defaultStepName)
        {
            StepName = defaultStepName;

            foreach (MyStepTreeItem item in items)
            {
                GetNode(item.StepPath);
            }
            m_Palette.ExpandAll();
            DefaultSelect();
        }

        /// <summary>
        /// The root is the only top-level node, so this selects it.
        /// </summary>
        private void DefaultSelect()
        {
            if (m_Palette.Nodes.Count > 0)
                m_Palette.SelectedNode = m_Palette.Nodes[0];
        }

        /// <summary>
        /// The selection is saved even if a Closing handler cancels the close.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            m_ClosingSelection = m_Palette.SelectedNode;
        }

        /// <summary>
        /// Empty segments are skipped, so "\A\\B" builds the same nodes as "A\B". Returns the
        /// deepest node, or null when the path has no non-empty segment.
        /// </summary>
        TreeNode GetNode(string path)
        {
            TreeNode currentNode = null;
            TreeNodeCollection currentCollection = m_Root.Nodes;

            string[] subNodeArray = path.Split(new char[]{'\\'});
            foreach (String sub in subNodeArray)
            {
                if (sub.Length > 0)
                {
                    currentNode = GetNode(sub, currentCollection);
                    currentCollection = currentNode.Nodes;
                }
            }
            return currentNode;
        }

        /// <summary>
        /// Uses the first node whose text matches exactly, including case, and adds one when none
        /// does.
        /// </summary>
        TreeNode GetNode(string sub, TreeNodeCollection currentCollection)
        {
            foreach (TreeNode n in currentCollection)
            {
                if (n.Text == sub)
                {
                    return n;
                }
            }
            return currentCollection.Add(sub);
        }

        public string StepName
        {
            get { return m_StepName.Text; }
            set { m_StepName.Text = value; }
        }


        public string StepPath
        {
            get
            {
                // Uses the live selection while the tree still has its handle, and the saved one
                // after closing.
                TreeNode selected = m_Palette.IsHandleCreated || m_ClosingSelection == null ? m_Palette.SelectedNode : m_ClosingSelection;
                string path = selected.FullPath;
                // FullPath joins labels with backslashes, so "My Steps\A\B" becomes "A\B". If the
                // root itself is selected, there is no separator and the result is empty.
                int idx = path.IndexOf('\\');
                if (idx > 0)
                {
                    return path.Remove(0, idx + 1);
                }
                return "";
            }
        }
    }
}
