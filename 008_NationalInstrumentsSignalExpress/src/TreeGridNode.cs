using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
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
        /// <summary>Index in the grid's ImageList; -1 shows the column's DefaultNodeImage.</summary>
        public int ImageIndex { get; set; } = -1;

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

        /// <summary>The node's line of the table's text: each cell's value followed by a tab.</summary>
        public string GetClipboardString()
        {
            string line = "";
            foreach (DataGridViewCell cell in Cells)
                line += Convert.ToString(cell.Value) + "\t";
            return line + "\r\n";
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

    /// <summary>
    /// The cell of a TreeGridColumn, belonging to one TreeGridNode. Each level indents it by
    /// IndentWidth; the last indent holds the expand glyph (a click on it expands or collapses
    /// the node) and the tree lines, then comes the node's image, then the text. A flattened node
    /// is drawn as a plain text cell.
    /// </summary>
    public class TreeGridCell : DataGridViewTextBoxCell
    {
        const int IndentWidth = 16;
        const int GlyphSize = 8;

        public TreeGridNode OwningNode { get { return OwningRow as TreeGridNode; } }

        /// <summary>The grid's ImageList when it holds the node's image; else the column's DefaultNodeImage is shown.</summary>
        ImageList NodeImages(TreeGridNode node)
        {
            ImageList list = node._grid == null ? null : node._grid.ImageList;
            return list != null && node.ImageIndex >= 0 && node.ImageIndex < list.Images.Count ? list : null;
        }

        Image DefaultImage
        {
            get { TreeGridColumn column = OwningColumn as TreeGridColumn; return column == null ? null : column.DefaultNodeImage; }
        }

        /// <summary>Width left of the text: the indents and the image.</summary>
        int TextIndent(TreeGridNode node)
        {
            if (node == null || node.Flattened)
                return 0;
            ImageList list = NodeImages(node);
            int imageWidth = list != null ? list.ImageSize.Width : DefaultImage != null ? DefaultImage.Width : -2;
            return node.Level * IndentWidth + imageWidth + 2;
        }

        protected override Size GetPreferredSize(Graphics graphics, DataGridViewCellStyle cellStyle, int rowIndex, Size constraintSize)
        {
            Size size = base.GetPreferredSize(graphics, cellStyle, rowIndex, constraintSize);
            size.Width += TextIndent(OwningNode);
            return size;
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates cellState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            TreeGridNode node = OwningNode;
            DataGridViewCellStyle style = new DataGridViewCellStyle(cellStyle);
            int indent = TextIndent(node);
            style.Padding = new Padding(cellStyle.Padding.Left + indent, cellStyle.Padding.Top, cellStyle.Padding.Right, cellStyle.Padding.Bottom);
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, style, advancedBorderStyle, paintParts);
            if (indent == 0)
                return;

            GraphicsState state = graphics.Save();
            graphics.SetClip(cellBounds, CombineMode.Intersect);
            int middle = cellBounds.Top + cellBounds.Height / 2;
            int glyphX = cellBounds.Left + (node.Level - 1) * IndentWidth + IndentWidth / 2;
            if (node._grid.ShowLines)
            {
                using (Pen pen = new Pen(SystemColors.ControlDark) { DashStyle = DashStyle.Dot })
                {
                    bool last = node.Index == node.Parent.Nodes.Count - 1;
                    graphics.DrawLine(pen, glyphX, cellBounds.Top, glyphX, last ? middle : cellBounds.Bottom);
                    graphics.DrawLine(pen, glyphX, middle, glyphX + IndentWidth / 2, middle);
                    // An ancestor with a later sibling continues its line through this row.
                    int x = glyphX;
                    for (TreeGridNode ancestor = node.Parent; ancestor != null && !ancestor.IsRoot; ancestor = ancestor.Parent)
                    {
                        x -= IndentWidth;
                        if (ancestor.Index < ancestor.Parent.Nodes.Count - 1)
                            graphics.DrawLine(pen, x, cellBounds.Top, x, cellBounds.Bottom);
                    }
                }
            }
            if (node.Nodes.Count > 0 || node._grid.VirtualNodes)
            {
                Rectangle glyph = new Rectangle(glyphX - GlyphSize / 2, middle - GlyphSize / 2, GlyphSize, GlyphSize);
                graphics.FillRectangle(SystemBrushes.Window, glyph);
                graphics.DrawRectangle(SystemPens.ControlDark, glyph);
                graphics.DrawLine(SystemPens.ControlText, glyph.Left + 2, middle, glyph.Right - 2, middle);
                if (!node.IsExpanded)
                    graphics.DrawLine(SystemPens.ControlText, glyphX, glyph.Top + 2, glyphX, glyph.Bottom - 2);
            }
            ImageList images = NodeImages(node);
            int imageLeft = cellBounds.Left + node.Level * IndentWidth;
            if (images != null)
                images.Draw(graphics, imageLeft, middle - images.ImageSize.Height / 2, node.ImageIndex);
            else if (DefaultImage != null)
                graphics.DrawImage(DefaultImage, imageLeft, middle - DefaultImage.Height / 2, DefaultImage.Width, DefaultImage.Height);
            graphics.Restore(state);
        }

        /// <summary>A left click on a node's expand glyph expands or collapses it and refits the Name column.</summary>
        protected override void OnMouseDown(DataGridViewCellMouseEventArgs e)
        {
            TreeGridNode node = OwningNode;
            int glyphLeft = node == null ? 0 : (node.Level - 1) * IndentWidth;
            if (node != null && !node.Flattened && e.Button == MouseButtons.Left && e.X >= glyphLeft && e.X < glyphLeft + IndentWidth
                && (node.Nodes.Count > 0 || node._grid.VirtualNodes))
            {
                node._grid._inExpandCollapseMouseCapture = true;
                if (node.IsExpanded)
                    node.Collapse();
                else
                    node.Expand();
                // As Expand All does, the Name column is refit to the rows now shown.
                node._grid.AutoResizeColumn(0);
                return;
            }
            base.OnMouseDown(e);
        }
    }
}
