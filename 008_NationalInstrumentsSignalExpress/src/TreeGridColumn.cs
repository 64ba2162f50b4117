/*
 * Provides a DataGridView text-box column whose cells are built from a TreeGridCell template and
 * which holds a default node image, plus event-argument types for a TreeGridNode collapsing,
 * collapsed, expanding and expanded. The collapsing and expanding arguments derive from
 * CancelEventArgs, so a handler can set Cancel. The collapsed and expanded arguments share
 * TreeGridNodeEventBase, which only holds the node.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace NationalInstruments.SignalExpress.Plugins
{
    ///<summary>
    ///A Grid Column whose cells are TreeGridCells</summary>
    public class TreeGridColumn : DataGridViewTextBoxColumn
    {
        internal Image _defaultNodeImage;

        public TreeGridColumn() : base()
        {
            // Cells the grid creates for this column are copies of this template, so they are
            // TreeGridCell instances rather than plain text-box cells.
            base.CellTemplate = new TreeGridCell();
        }

        ///<summary>
        ///Returns a clone of the TreeGridColumn</summary>
        ///<returns>Object</returns>
        public override object Clone()
        {
            TreeGridColumn clone = (TreeGridColumn)base.Clone();
            // base.Clone does not know about this added field, so it is copied by hand; both
            // columns then refer to the same Image object.
            clone._defaultNodeImage = this._defaultNodeImage;
            return clone;
        }

        ///<summary>
        ///Gets or sets the default image that appears in the node of the column</summary>
        ///<value>Image</value>
        public Image DefaultNodeImage
        {
            get
            {
                return _defaultNodeImage;
            }
            set
            {
                _defaultNodeImage = value;
            }
        }
    }

    public class TreeGridNodeEventBase
    {
        private TreeGridNode _node;

        public TreeGridNodeEventBase(TreeGridNode node)
        {
            _node = node;
        }

        public TreeGridNode Node { get { return _node; } }
    }

    public class CollapsingEventArgs : CancelEventArgs
    {
        private TreeGridNode _node;

        /// <summary>
        /// Being private, this constructor means outside code can only create these arguments by
        /// passing a node.
        /// </summary>
        private CollapsingEventArgs() { }

        public CollapsingEventArgs(TreeGridNode node)
        {
            _node = node;
        }

        public TreeGridNode Node { get { return _node; } }
    }

    public class CollapsedEventArgs : TreeGridNodeEventBase
    {
        public CollapsedEventArgs(TreeGridNode node) : base(node) { }
    }

    public class ExpandingEventArgs : CancelEventArgs
    {
        private TreeGridNode _node;

        private ExpandingEventArgs() { }

        public ExpandingEventArgs(TreeGridNode node)
        {
            _node = node;
        }

        public TreeGridNode Node { get { return _node; } }
    }

    public class ExpandedEventArgs : TreeGridNodeEventBase
    {
        public ExpandedEventArgs(TreeGridNode node) : base(node) { }
    }


}
