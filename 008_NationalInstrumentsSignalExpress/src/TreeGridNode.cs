using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace NationalInstruments.SignalExpress.Plugins
{
    /// <summary>
    /// A row of a TreeGridView that is also a tree node: its children are sited as rows below it
    /// while it is expanded.
    /// </summary>
    public class TreeGridNode : DataGridViewRow
    {
        internal TreeGridView _grid;
        private TreeGridNodeCollection m_Nodes;

        public TreeGridNode()
        {
            m_Nodes = new TreeGridNodeCollection(this);
        }

        internal TreeGridNode(TreeGridView grid) : this()
        {
            _grid = grid;
        }

        public TreeGridNodeCollection Nodes { get { return m_Nodes; } }
        public TreeGridNode Parent { get; internal set; }
        public bool IsRoot { get; internal set; }
        public bool IsExpanded { get; internal set; }
        public bool IsSited { get; private set; }
        public bool Flattened { get; set; }
        public int ImageIndex { get; set; }

        /// <summary>Depth below the hidden root, which is level 0.</summary>
        public int Level { get { return Parent == null ? 0 : Parent.Level + 1; } }

        /// <summary>Position among the parent's nodes (the grid row is RowIndex).</summary>
        public new int Index { get { return Parent == null ? 0 : Parent.Nodes.IndexOf(this); } }

        public int RowIndex { get { return base.Index; } }

        public bool Expand()
        {
            return _grid.ExpandNode(this);
        }

        public bool Collapse()
        {
            return _grid.CollapseNode(this);
        }

        internal void Sited()
        {
            IsSited = true;
        }

        internal void UnSited()
        {
            IsSited = false;
        }

        public string GetClipboardString()
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// The child nodes of a TreeGridNode. A node added under an expanded parent that is shown
    /// (or under the hidden root) is sited in the grid at once.
    /// </summary>
    public class TreeGridNodeCollection : IEnumerable<TreeGridNode>
    {
        private readonly TreeGridNode m_Owner;
        private readonly List<TreeGridNode> m_List = new List<TreeGridNode>();

        internal TreeGridNodeCollection(TreeGridNode owner)
        {
            m_Owner = owner;
        }

        public int Count { get { return m_List.Count; } }

        public TreeGridNode this[int index] { get { return m_List[index]; } }

        public int IndexOf(TreeGridNode node)
        {
            return m_List.IndexOf(node);
        }

        public TreeGridNode Add(TreeGridNode node)
        {
            node.Parent = m_Owner;
            node._grid = m_Owner._grid;
            m_List.Add(node);
            if (m_Owner._grid != null && m_Owner.IsExpanded && (m_Owner.IsRoot || m_Owner.IsSited))
                m_Owner._grid.SiteNode(node);
            return node;
        }

        public void Clear()
        {
            foreach (TreeGridNode node in m_List)
            {
                if (node._grid != null)
                    node._grid.UnSiteNode(node);
                node.Parent = null;
            }
            m_List.Clear();
        }

        public TreeGridNode[] ToArray()
        {
            return m_List.ToArray();
        }

        public IEnumerator<TreeGridNode> GetEnumerator()
        {
            return m_List.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_List.GetEnumerator();
        }
    }

    /// <summary>The cell of a TreeGridColumn, belonging to one TreeGridNode.</summary>
    public class TreeGridCell : DataGridViewTextBoxCell
    {
        public TreeGridNode OwningNode { get { return OwningRow as TreeGridNode; } }
    }
}
