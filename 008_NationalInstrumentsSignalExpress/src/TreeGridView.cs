namespace NationalInstruments.SignalExpress.Plugins
{	
	#region Namespace Imports.

	#region System Namespaces
	using System;
	using System.Collections;
	using System.Collections.Generic;
    using System.ComponentModel;
	using System.ComponentModel.Design;
    using System.Drawing;
    using System.Globalization;
    using System.Runtime.InteropServices;
	using System.Windows.Forms;
	
	#endregion

	#region NI Namespace
    using NationalInstruments.SignalExpress.Shared;
    using NationalInstruments.SignalExpress.Plugins.Properties;
	#endregion
	
	#endregion

	/// <summary>
	/// TreeGridView
	/// 
	/// Children are collections of TreeGridNodes.  
	/// 
	/// </summary>
	/// <remarks>
	/// There's nothing really special about TreeGridNode - it's just a DataGridViewRow with some added properties and CollectionBase.
	/// TreeGridView is just a DataGridView with a bunch of overrides and events added; theoretically the RowFlow extension is not specific to 
	/// TreeGridNode and should work with any DataGridViewRow.
	/// </remarks>
	/// 
	/// 
	[System.Windows.Forms.Docking(DockingBehavior.Ask), ComplexBindingProperties()]
	[Designer(typeof(System.Windows.Forms.Design.ControlDesigner))]
	public class TreeGridView :	DataGridView 	
	{
        private DotNetObserver m_Observer;

        public event EventHandler BeforeImport;
        public event EventHandler AfterImport;
        public event EventHandler BeforeExport;
        public event EventHandler AfterExport;

		private TreeGridNode _root;			
		private bool _inExpandCollapse = false;
		//this accounts for sendmessage traffic triggering the scrollbar to jump around - basically this is used to disable mouse move processing while inExpandCollapse == false;
		internal bool _inExpandCollapseMouseCapture = false; 
		internal ImageList _imageList;
		private Control m_HideVerticalScrollBarControl;
		private bool m_FlattenTable;
        private mxwPropertyGrid m_PropertyGrid;
		private bool _showLines = true;
		private bool _virtualNodes = false;


		/// <summary>
		/// Initializes a new instance of the TreeGridView class.
		/// </summary>
		public TreeGridView() : base()
		{
            // The context menu is built before the other settings. Its handlers call ExpandAll,
            // CollapseAll, import and export.
            InitializeContextMenu();

			this.DoubleBuffered		            = true;
            this.AllowUserToAddRows             = false;
            this.AllowUserToDeleteRows          = false;
            this.AllowUserToOrderColumns        = false;
            this.AllowUserToResizeColumns       = false;
            this.AllowUserToResizeRows          = false;
            this.RowHeadersVisible              = false;
            this.ColumnHeadersHeightSizeMode    = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.EditMode                       = DataGridViewEditMode.EditOnEnter;
            this.SelectionMode                  = DataGridViewSelectionMode.FullRowSelect;
            this.BackgroundColor                = System.Drawing.SystemColors.Window;
            // Automatic column sizing is off, so the widths stay as AutoResizeColumn sets them.
            // Users also cannot resize columns themselves.
            this.AutoSizeColumnsMode            = DataGridViewAutoSizeColumnsMode.None;

            DataGridViewCellStyle columnCellStyle   = new DataGridViewCellStyle();
            columnCellStyle.Alignment               = DataGridViewContentAlignment.MiddleCenter;
            columnCellStyle.BackColor               = System.Drawing.SystemColors.Control;
            columnCellStyle.Font                    = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            columnCellStyle.ForeColor               = System.Drawing.SystemColors.WindowText;
            columnCellStyle.SelectionBackColor      = System.Drawing.SystemColors.Highlight;
            columnCellStyle.SelectionForeColor      = System.Drawing.SystemColors.HighlightText;
            columnCellStyle.WrapMode                = DataGridViewTriState.False;
            this.ColumnHeadersDefaultCellStyle      = columnCellStyle;

            DataGridViewCellStyle cellStyle         = new DataGridViewCellStyle();
            cellStyle.Alignment                     = DataGridViewContentAlignment.MiddleCenter;
            cellStyle.BackColor                     = System.Drawing.SystemColors.Window;
            cellStyle.Font                          = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            cellStyle.ForeColor                     = System.Drawing.SystemColors.ControlText;
            cellStyle.SelectionBackColor            = System.Drawing.SystemColors.Highlight;
            cellStyle.SelectionForeColor            = System.Drawing.SystemColors.HighlightText;
            cellStyle.WrapMode                      = DataGridViewTriState.False;
            this.DefaultCellStyle                   = cellStyle;

            //defined our own row - this helps to turn off the grid lines
			//it's a goofy little hack, but it does remove the annoying vertical line in the collapser
            this.RowTemplate = new TreeGridNode();											

			//the hidden root
			_root				= new TreeGridNode(this);
			// The hidden root starts expanded, which is why ExpandNode never needs to be called on
			// it.
			_root.IsRoot		= true;
			_root.IsExpanded	= true;
			m_FlattenTable      = false;

			this.Rows.CollectionChanged += delegate(object sender, System.ComponentModel.CollectionChangeEventArgs e)
			{
			};
		}


		#region Overrides
		/// <summary>
		/// For TreeGridView, this is always null.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new object DataSource
		{
			get
			{ 
				return null;
			}
			set
			{
				// Rows come only from the node tree, so binding is refused. The getter always
				// returns null.
				throw new NotSupportedException("The TreeGridView does not support databinding");
			}
		}

		/// <summary>
		/// Required to be the workhorse of a virtual TreeGridView, exposes the hidden TreeGridView._root (the hidden root node).
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TreeGridNode Root {	get { return _root; } }

		/// <summary>
		/// For TreeGridView, this is always null.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new object DataMember
		{
			get
			{ 
				return null;
			}
			set
			{
				throw new NotSupportedException("The TreeGridView does not support databinding");
			}
		}
		

		/// <summary>
		/// Hide rows - we do this to manage rows internally using SiteNode()
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new DataGridViewRowCollection Rows {	get { return base.Rows; } }


		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new bool VirtualMode
		{
			get { return false; }
			// The getter always returns false. Setting it always throws.
			set { throw new NotSupportedException("The TreeGridView does not support virtual mode"); }
		}

		/// <summary>
		/// Hide RowTemplate = we use our own to create TreeGridNodes specifically.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new DataGridViewRow RowTemplate
		{
			get	{ return base.RowTemplate; }
			set	{ base.RowTemplate = value;	}
		}
		#endregion
		
		#region Public Methods
		/// <summary>
		/// Causes the CurrentCell to accept its values if it is dirty.
		/// </summary>
		public void ValidateState()
		{
			// Commits the edit only when the current cell has uncommitted changes. Otherwise
			// nothing is done.
			if(IsCurrentCellDirty)
				EndEdit();
		}
		
		/// <summary>
		/// Expands all nodes in the tree
		/// </summary>
		public virtual void ExpandAll()
		{
			// The root is already expanded, so ExpandNode does nothing for it and the recursion
			// starts with the top-level nodes. Column 0 is refit because the set of visible rows
			// has changed.
			ExpandNodeRecursive(Root);
			AutoResizeColumn(0);
		}
		
		/// <summary>
		/// Collapses all nodes in the tree
		/// </summary>
		public virtual void CollapseAll()
		{
			// CollapseNode skips the root, so top-level rows stay visible and only their
			// descendants are removed.
			CollapseNodeRecursive(Root);
			AutoResizeColumn(0);
		}

        /// <summary>
        /// Enables the user to resize a particular column width to 
        /// fit columnIndex content.
        /// In the DataGridView, this method is only effective 
        /// if the column AutoSizeMode property is set to 
        /// DataGridViewAutoSizeColumnMode.None.
        /// </summary>
        /// <param name="columnIndex">
        /// The column that need to be resized.
        /// </param>
        public void AutoResizeColumn(int columnIndex)
        {
            // A columnIndex at or past Columns.Count is ignored. base.AutoResizeColumn sets the
            // fitted width first, so the extra 6 pixels do not build up over repeated calls.
            if (this.Columns.Count > columnIndex)
            {
                base.AutoResizeColumn(columnIndex);

                //AutoSize doesn't correctly size combobox columns so we need to hack it here
                this.Columns[columnIndex].Width += 6;
                // Every item in a combo box column must be a string, because the foreach casts
                // each item to string. The width only grows: if the widest item measures 80
                // pixels, the width becomes 95 unless it is already wider. With no items, maxWidth
                // stays -1 and the width is left alone.
                if (this.Columns[columnIndex] is DataGridViewComboBoxColumn)
                {
                    int maxWidth = -1;
                    DataGridViewComboBoxColumn comboCol = this.Columns[columnIndex] as DataGridViewComboBoxColumn;
                    using (Graphics graphics = this.CreateGraphics())
                    {
                        foreach (string item in comboCol.Items)
                        {
                            float itemWidth = graphics.MeasureString(item, this.DefaultCellStyle.Font).Width;
                            if (itemWidth > maxWidth) {maxWidth = (int)itemWidth;}
                        }
                    }

                    if (maxWidth > 0 && maxWidth + 15 > comboCol.Width)
                    {
                        comboCol.Width = maxWidth + 15;
                    }
                }
            }
        }

		/// <summary>
		/// Exports the grid contents to Excel.
		/// </summary>
		public void ExportToExcel()
		{
            // Inform 
            Helpers.SendEvent(BeforeExport, this);

            // Copy the data to clipboard.
            Helpers.CopyToExcel(this, GetClipboardString(true), Resources.IDS_CHANNEL_VIEW);

            // Inform.
            Helpers.SendEvent(AfterExport, this);
		}
		
		/// <summary>
		/// Imports values from an Excel file chosen by the user.
		/// </summary>
		public void ImportFromExcel()
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = Resources.IDS_IMPORT_EXCEL_FILE_FILTER;
            if (openFileDialog.ShowDialog(Form.ActiveForm) == DialogResult.Cancel)
            {
                return;
            }

            // Inform before import.
            Helpers.SendEvent(BeforeImport, this);

            // Every late-bound Excel call is made with this English culture rather than the user's
            // current culture.
            const string UsEnglish  = "en";
		    CultureInfo culture     = new CultureInfo(UsEnglish);
			object[,] cellValues    = null;

			object excelApp         = null;
            object books            = null;
            object book             = null;
            object activeSheet      = null;
            object usedRange        = null;

            try
            {
                // Excel is bound late through its ProgID, so no interop assembly is referenced. If
                // Excel cannot be created, the exception lands in the catch and the error message
                // is shown.
                Type excelApplicationType = Type.GetTypeFromProgID("Excel.Application");
                excelApp = Activator.CreateInstance(excelApplicationType);
                object[] openFileParam = { openFileDialog.FileName };

                books = excelApp.GetType().InvokeMember("Workbooks", System.Reflection.BindingFlags.GetProperty,
                    null, excelApp, null, culture);

                book = books.GetType().InvokeMember("Open", System.Reflection.BindingFlags.InvokeMethod, null,
                    books, openFileParam, culture);

                activeSheet = book.GetType().InvokeMember("ActiveSheet", System.Reflection.BindingFlags.GetProperty,
                    null, book, null, culture);

                usedRange = activeSheet.GetType().InvokeMember("UsedRange", System.Reflection.BindingFlags.GetProperty,
                    null, activeSheet, null, culture);

                // Value2 returns raw cell values with no currency or date formatting applied. A
                // multi-cell range comes back as a 1-based two-dimensional array.
                cellValues = (object[,])usedRange.GetType().InvokeMember("Value2", System.Reflection.BindingFlags.GetProperty,
                    null, usedRange, null, culture);
            }
            catch (Exception)
            {
                MessageBox.Show(this, Resources.IDS_COPY_EXCEL_ERROR, Resources.IDS_ERROR, 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                // This return also skips AfterImport and ImportExcelValues, so listeners see
                // BeforeImport without a matching AfterImport.
                return;
            }
            finally
            {
                // The finally block runs on success and on failure. Each COM reference that was
                // obtained is released, and Excel is told to Quit before its own reference is
                // released.
                if (book != null)
                {
                    Marshal.ReleaseComObject(book);
                }
                if (books != null)
                {
                    Marshal.ReleaseComObject(books);
                }
                if (activeSheet != null)
                {
                    Marshal.ReleaseComObject(activeSheet);
                }
                if (usedRange != null)
                {
                    Marshal.ReleaseComObject(usedRange);
                }
                if (excelApp != null)
                {
                    excelApp.GetType().InvokeMember("Quit", System.Reflection.BindingFlags.InvokeMethod,
                        null, excelApp, null, culture);
                    Marshal.ReleaseComObject(excelApp);
                }
            }

            // We're gonna do import, so force process all pending events.
            Application.DoEvents();

			// The base ImportExcelValues throws, so a derived grid must override it to apply the
			// values.
			this.ImportExcelValues(cellValues);
		}
				
		/// <summary>
		/// Gets the grid contents as tab separated text for delivery to the clipboard.
		/// </summary>
		public string GetClipboardString(bool forExcel)
		{
			// The text is tab separated with a trailing tab on each header row. For example,
			// columns Name and Value produce "Name\tValue\t\r\n". When forExcel is set, an extra
			// header line is written first.
			string text = "";

            if (forExcel)
            {
                text += Resources.IDS_EXPORT_EXCEL_HEADER;
                text += "\t";
                text += Resources.IDS_EXPORT_EXCEL_HEADER_INFO;
                text += "\r\n";
            }

            //output headers
			foreach(DataGridViewColumn col in Columns)
				text += col.HeaderText + "\t";
			text += "\r\n";
			
			//get the text
			List<TreeGridNode> nodes = GetNodesRecursive(Root);
			foreach(TreeGridNode node in nodes)
				text += node.GetClipboardString();
			
			return(text);
		}
		
		
		/// <summary>
		/// This is used for getting the node located at a given rowindex - this is because the DataGridView model does not provide and named/typed indexer for this.
		/// </summary>
		/// <param name="row"></param>
		/// <returns></returns>
		[System.ComponentModel.Description("Returns the TreeGridNode for the given DataGridViewRow")]
		public TreeGridNode GetNodeForRow(DataGridViewRow row)
		{
			// Returns null for a row that is not a TreeGridNode.
			return(row as TreeGridNode);
		}
		
		/// <summary>
		/// This is used for getting the node located at a given rowindex - this is because the DataGridView model does not provide and named/typed indexer for this.
		/// </summary>
		/// <param name="row"></param>
		/// <returns></returns>
		[System.ComponentModel.Description("Returns the TreeGridNode for the given DataGridViewRow")]
		public TreeGridNode GetNodeForRow(int index)
		{
			// An index outside Rows throws from the Rows indexer.
			return GetNodeForRow(Rows[index]);
		}
		#endregion

        #region Public Properties
        public DotNetObserver Observer
        {
            get
            {
                return m_Observer;
            }
            set
            {
                m_Observer = value;
            }
        }
        public mxwPropertyGrid PropertyGrid
        {
            get
            {
                return m_PropertyGrid;
            }
            set
            {
                m_PropertyGrid = value;
            }            
        }

		/// <summary>
		/// Gets the collection of TreeGridNodes that are assigned to this TreeGridView.
		/// </summary>
		[Description("The collection of root nodes in the treelist."),
		Category("Data"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Editor(typeof(System.ComponentModel.Design.CollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public TreeGridNodeCollection Nodes { get {	return _root.Nodes; }	}

		public TreeGridNode CurrentRow 
		{ 
			// Null when there is no current row or it is not a TreeGridNode.
			get { return base.CurrentRow as TreeGridNode; }
		}

		/// <summary>
		/// Virutal nodes display as expandable yet have no collection. Node collections are populate at the time of NodeExpanding.
		/// </summary>
        [DefaultValue(false),
		Description("Causes nodes to always show as expandable. Use the NodeExpanding event to add nodes.")]
		public bool VirtualNodes
		{
			get{ return _virtualNodes;	} 
			set{_virtualNodes = value;}
		}
		
		public TreeGridNode CurrentNode
		{
			get{return(CurrentRow);}
		}

        [DefaultValue(true)]
		public bool ShowLines 
		{ 
			get{return(_showLines);} 
			set
			{
				// Repaints only when the value actually changes.
				if(value!=_showLines)
				{
					_showLines = value;
					this.Invalidate();
				}
			}
		}

		public ImageList ImageList
		{
			get{ return(_imageList); }
			set{ _imageList = value; }
		}

		#endregion

		#region Flatten hiding
		/// <summary>
		/// The getter counts only top-level nodes, not displayed rows. The setter adds value new
		/// nodes to whatever is already there: setting 3 when 2 exist leaves 5.
		/// </summary>
		public int RowCount
		{
			get{return(Nodes.Count);}
			set{for(int i=0; i<value; i++) Nodes.Add(new TreeGridNode());}
		}
		
		/// <summary>
		/// Toggles hiding, indenting, and icon display for flat tables.
		/// </summary>
		public bool FlattenTable
		{
			get { return m_FlattenTable; }
			// Line drawing is turned off while the table is flattened. The Flattened flag is set
			// on every node, including ones that are not currently shown.
			set 
			{
                if (value != m_FlattenTable)
				{
                    m_FlattenTable = value;
					this.ShowLines = !value;

					//loop through and set Flatten attribute on all nodes recursively
					List<TreeGridNode> nodes = this.GetNodesRecursive(this.Root);
					foreach(TreeGridNode node in nodes)
						node.Flattened = value;
				}
			}
		}
		#endregion
		
		#region Virtual & Reflection methods
		/// <summary>
		/// Returns nodes in pre-order, parent before children, leaving out the root. Collapsed and
		/// unsited nodes are included.
		/// </summary>
		internal List<TreeGridNode> GetNodesRecursive(TreeGridNode n)
		{
			List<TreeGridNode> list = new List<TreeGridNode>();
			if(n!=Root)
				list.Add(n);
			foreach(TreeGridNode t in n.Nodes)
				list.AddRange(GetNodesRecursive(t));
			return(list);
		}
		
		/// <summary>
		/// Required to render proper indentation cells for TreeGridNodes
		/// </summary>
		/// <param name="e"></param>
		protected override void OnRowsAdded(DataGridViewRowsAddedEventArgs e)
		{
			base.OnRowsAdded (e);
			// Every added row that is a TreeGridNode is told it is now sited. Rows of any other
			// type are skipped.
			for(int i=e.RowCount-1; i>=0; i--)
				(Rows[e.RowIndex+i] as TreeGridNode)?.Sited();
		}

		/// <summary>
		/// UnSites all nodes.
		/// </summary>
		protected internal void UnSiteAll()
		{
			UnSiteNode(_root);
		}
		
		/// <summary>
		/// Unsites a node - removes it from the grid display and fires the UnSited event on the node.
		/// </summary>
		/// <param name="node"></param>
		protected internal virtual void UnSiteNode(TreeGridNode node)
		{
			// The root is processed even though it is never sited, so UnSiteAll clears every
			// top-level node. Each node is left collapsed, so it shows collapsed when sited again.
			// The root itself is never removed from Rows.
			if(node.IsSited || node.IsRoot)
			{
				foreach(TreeGridNode child in node.Nodes)
					UnSiteNode(child);
				node.IsExpanded = false;
				if(!node.IsRoot) 
				{
					// Only removes the node when it is actually in the display, so nodes that were
					// never shown are still marked unsited.
					if(Rows.Contains(node))
						Rows.Remove(node);
					node.UnSited();
				}
			}
		}
		
		/// <summary>
		/// This is the same as CollapseNode except that it recursively collapses child nodes until all children are collapsed.
		/// </summary>
		/// <param name="node"></param>
		protected internal virtual void CollapseNodeRecursive(TreeGridNode node)
		{
			// Children are collapsed before their parent, so each level's descendants are removed
			// from Rows before the parent unsites its direct children.
			foreach(TreeGridNode child in node.Nodes)
				CollapseNodeRecursive(child);
			CollapseNode(node);
		}
		
		/// <summary>
		/// This is a lot like TreeView - collapses a node by setting node.IsExpanded == false.  SuspendLayout() is used to prevent multiple events from being flipped.
		/// This is called from GridTreeCell.MouseDown().
		/// </summary>
		/// <param name="node"></param>
		/// <returns></returns>
		protected internal virtual bool CollapseNode(TreeGridNode node)
		{
			// The root can never be collapsed. This returns false for the root, for a node that is
			// already collapsed, or when a NodeCollapsing handler cancels. It returns true only
			// when the collapse happened.
			if(node.IsExpanded && node!=Root)
			{
				// Let the users cancel this operation.
				CollapsingEventArgs args = new CollapsingEventArgs(node);
				OnNodeCollapsing(args);
				if(!args.Cancel)
				{
					//reduce the layout penalty
					this.SuspendLayout();
					// While this flag is set, LockVerticalScrollBarUpdate does nothing, so the
					// scroll bar is not moved between parents in the middle of a collapse.
					_inExpandCollapse = true;
					node.IsExpanded = false;
						
					// loop through all childrent and unsite them - first and foremost we want to remove them from the Display collection, forcing the datagrid to update itself properly.
					foreach(TreeGridNode child in node.Nodes)
					{
						//remove any orphaned child nodes (ala virtual nodes)
						UnSiteNode(child);
					}

					//fire the actual collapsed event - since IsExpanded = false, it shouldn't do in yours either.
					CollapsedEventArgs collapsedArgs = new CollapsedEventArgs(node);
					OnNodeCollapsed(collapsedArgs);
					
					_inExpandCollapse = false;
					this.ResumeLayout(true);
					InvalidateCell(node.Cells[0]);
				}
				return(!args.Cancel);
			}
			else
				return(false);
		}

		/// <summary>		
		/// This is the other overload used in siting nodes - this version calculates the proper index to pass down to the derived overload.  This routine
		/// calcuates an appropriate index to site the node at by moving sequentially through each all ancestor nodes attempting to find the next sibing.
		/// If no sibiling if found, the next child of the parent node or parent's nearest ancestoris then located and therefore the new node is 
		/// added immediately afterwards.  
		/// </summary>
		/// <param name="node"></param>
		protected internal virtual void SiteNode(TreeGridNode node)
		{
			// Works out the display row for a node that is being shown. A first child goes
			// directly under its parent. A later child starts at its previous sibling and walks
			// down past every row at the same or a deeper level. It stops at the first shallower
			// row or at the last row. The node's _grid is set before anything else because the row
			// lookups below depend on it.
			int index = -1;
			
			//if you get an exception here, you've probably got a dupliate node or cycled root node in the heirarchy.
			node._grid = this;

			//get previous node - will be used to site the new node
			TreeGridNode prev;
			// A parent that is the hidden root has no row of its own. So the first top-level node
			// has no previous row and is placed at index 0.
			if(node.Parent!=null && !node.Parent.IsRoot)
			{
				if(node.Index>0)
					prev = node.Parent.Nodes[node.Index-1];	//return the previous sibling
				else
					prev = node.Parent;						//return parent since we are deeper than any existing nodes (since index == 0, we are the first in the list of a parent)
			}
			else
			{
				if(node.Index>0)
					prev = node.Parent.Nodes[node.Index-1];
				else
					prev = null;
			}

			//if the node has siblings, find out where the last one is and "itterate" to the next available row
			if(prev!=null)
			{
				//needs to check last display node that is not a descendant
				//at this level (node.Level is with default(0)-based indexing, so here Level+1 is actually checking to see if it's the same level as me.
				while(prev.Level >= node.Level)
				{
					//break on last valid row
					if(prev.RowIndex<Rows.Count-1)
						prev = Rows[prev.RowIndex+1] as TreeGridNode;
					else
						break;			
				}

				//prev node should now be pointed to the last node placed - since we haven't siteded the new node
				//we can assume that the new node should be sited after the last node, therefore prev.RowIndex + 1

				//two exceptions to the above:
				//1. If the current row is the last row, back up the nodes (which includes parent nodes) to find a suitable row index since there are no other nodes in the collection
				//2. if the current row is not the parent row (which I do below), increment by one
				
				//if current node is parent, we've already includes everything up to myself, since we do +=1 to RowIndex, this adds us at the first possible position
				if(prev==node.Parent)
					index = prev.RowIndex+1;
				//if the node we found is of lesser value (less deeper/nested), we should place the node immediately after this "first" lesser-level node
				else if(prev.Level<node.Level)					
					index = prev.RowIndex;
				else
					index = prev.RowIndex+1;
			}
			//else place index = 0, which will place it immediately after the root, which is considered the parent, that's why it's hidden 
			else
				index = 0;			
			// Worked example for a node at level 2: the previous sibling is at row 5, its expanded
			// children are at rows 6 and 7, and row 8 is one level up. The walk stops at row 8,
			// which is shallower, so the node is inserted at index 8 and row 8 moves down. If the
			// walk stops on a first-child's parent at row 3, the index is 4.
			SiteNode(node,index);
		}
		
		/// <summary>
		/// This is used by the ExpandNodeRecursive() method for Siting multiple nodes at once.  This calls the other overload in most cases 
		/// (there are some differences internally).  This is probably the faster of the two means for siting node, but if you're not certain 
		/// about deterministic siting, you should use the version above.
		/// </summary>
		/// <param name="node"></param>
		/// <param name="index"></param>
		protected internal virtual void SiteNodes(TreeGridNodeCollection nodes, int index)
		{
            // Inserts the whole collection as one contiguous block at index. Any index at or past
            // Rows.Count appends instead.
            if (index < Rows.Count)
            {
                //shift it
                Rows.InsertRange(index, nodes.ToArray());
            }
            else
            {
                //can't shift it
                Rows.AddRange(nodes.ToArray());
            }
        
			// This runs after the whole block is inserted, and RowIndex is read again for each
			// node. Children inserted under an earlier sibling push later siblings down, and each
			// node's current position already counts those rows.
			foreach(TreeGridNode node in nodes)
				if(node.IsExpanded)
					SiteNodes(node.Nodes,node.RowIndex+1);
        
		}
		
		/// <summary>
		/// This is what's called from the recursive siting method above - it is NOT the same as CollapseNode/Expand.  This is the "lowest" level routine  
		/// for siting individual nodes - the siting routine above stages the node for siting and is ultimately what calls this "lower" level siting routine.
		/// </summary>
		/// <param name="node"></param>
		/// <param name="index"></param>
		protected internal virtual void SiteNode(TreeGridNode node, int index)
		{
            // An index at or past Rows.Count appends the node at the end.
            if (index < Rows.Count)
            {
                //shift it
				Rows.Insert(index,node);
            }
            else
            {
                //can't shift it
				Rows.Add(node);
            }
        }

		/// <summary>
		/// Expands a node and all the children - this calls the ExpandNode recursively such that each node is allowed to load prior to expanding child nodes.
		/// </summary>
		/// <param name="node"></param>
		protected internal virtual void ExpandNodeRecursive(TreeGridNode node)
		{
			// The child list is read only after ExpandNode, so nodes added by a NodeExpanding
			// handler are expanded too. DoEvents lets pending window messages run between nodes.
			ExpandNode(node);
			Application.DoEvents();
			foreach(TreeGridNode child in node.Nodes)
				ExpandNodeRecursive(child);
		}

		/// <summary>
		/// Works a lot like the TreeView - this sets node.IsExpanded == true and fires the node_expanded event. SuspendLayout() is called to prevent layout penalty.
		/// This is called from GridTreeCell.MouseDown().
		/// </summary>
		/// <param name="node"></param>
		/// <returns></returns>
		protected internal virtual bool ExpandNode(TreeGridNode node)
		{
			//virtual nodes are excluded from the IsExpanded test
			if(!node.IsExpanded || _virtualNodes)
			{
				//allow cancel	
				ExpandingEventArgs args = new ExpandingEventArgs(node);
				OnNodeExpanding(args);
				if(!args.Cancel)
				{
					//layout performance tweak
					this.SuspendLayout();
					_inExpandCollapse = true;
					// IsExpanded is set before the children are sited so that the rows are placed
					// below an expanded parent.
					node.IsExpanded = true;
					//loop through node.Nodes and copy all nodes to displaynodes
					foreach(TreeGridNode child in node.Nodes)
						this.SiteNode(child); 
					ExpandedEventArgs expandedArgs = new ExpandedEventArgs(node);
					OnNodeExpanded(expandedArgs);
					_inExpandCollapse = false;
					this.ResumeLayout(true);		
					InvalidateCell(node.Cells[0]);
				}
				return(!args.Cancel);
			}
			else
				return(false);
		}
		#endregion
		
		#region Switcher Delegates ***************
		/// <summary>
		/// The object/instance of the data that's displayed/bound.
		/// </summary>
		public virtual object[] SelectedObjects 
		{
			get
			{
				// Returns each selected row's Tag in SelectedRows order. A row without a Tag gives
				// a null entry.
				object[] items = new object[SelectedRows.Count];
				int i = 0;
				foreach (DataGridViewRow r in SelectedRows)
					items[i++] = r.Tag;
					
				return items;
			}
		}
		#endregion
 
		#region Keyboard Navigation
		protected override void OnKeyDown(KeyEventArgs e)
		{			
			// The arrow keys expand and collapse only when the current cell is a TreeGridCell. In
			// any other cell, they keep the normal grid navigation.
			TreeGridCell cell = this.CurrentCell as TreeGridCell;
			switch(e.KeyCode)
			{
				case Keys.Right:
					if(cell!=null)
					{
						cell.OwningNode.Expand();
						e.Handled = true;
					}
					else 
						base.OnKeyDown (e);
					break;
				case Keys.Left:
					if(cell!=null)
					{
						cell.OwningNode.Collapse();
						e.Handled = true;
					}
					else
						base.OnKeyDown (e);
					break;
				default:
					base.OnKeyDown (e);
					break;
			}
		}


		#endregion
		
		#region Mouse APIs ***********************
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown (e);
		}
		
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp (e);
			// Mouse moves stay ignored until the button is released after an expand or collapse
			// click.
			_inExpandCollapseMouseCapture = false;
		}
		
		protected override void OnMouseMove(MouseEventArgs e)
		{
			//capture no moves of the mouse from the original MouseDown event that triggered the expand/collapse event - scrollbar jumps around otherwise
			if(!_inExpandCollapseMouseCapture)
				base.OnMouseMove (e);
		}
		#endregion
		
		#region Node Events and Event Handlers
		/// <summary>
		/// Fires before a node expands. You can cancel the event before the node decides itself
		/// to expand or not.
		/// </summary>
		public event ExpandingEventHandler NodeExpanding;
		
		/// <summary>
		/// Fires when the node has expanded.
		/// </summary>
		public event ExpandedEventHandler NodeExpanded;
		
		/// <summary>
		/// Fires when the node is about to collapse.
		/// </summary>
		public event CollapsingEventHandler NodeCollapsing;
		
		/// <summary>
		/// Fires when the node has collapsed.
		/// </summary>
		public event CollapsedEventHandler NodeCollapsed;

		/// <summary>
		/// Generates the NodeExpanding event.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnNodeExpanding(ExpandingEventArgs e)
		{
			if(NodeExpanding!=null)
				NodeExpanding(this,e);
		}
		
		/// <summary>
		/// Generates the NodeExpanded event.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnNodeExpanded(ExpandedEventArgs e)
		{
			if(NodeExpanded!=null)
				NodeExpanded(this,e);
		}
		
		/// <summary>
		/// Generates the NodeCollapsing event.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnNodeCollapsing(CollapsingEventArgs e)
		{
			if(NodeCollapsing!=null)
				NodeCollapsing(this,e);
		}
		
		/// <summary>
		/// Generates the NodeCollapsed event.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnNodeCollapsed(CollapsedEventArgs e)
		{
			if(NodeCollapsed!=null)
				NodeCollapsed(this,e);
		}
		
		#endregion

		#region Form and Control cleanup
		protected override void Dispose(bool disposing)
		{
			// Clean up any resources being used.
			base.Dispose(disposing);
		}
		#endregion

		#region Virtual methods for event firing
		protected virtual void OnAfterImport()
		{
			if(AfterImport!=null) AfterImport(this,EventArgs.Empty);
		}

		#region Event Handlers	

		protected virtual void ImportExcelValues(object[,] values)
		{
			throw new Exception("The method or operation is not implemented.");
		}
		#endregion

		#endregion

		#region Selection handling

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			// This hidden, disabled control only serves as a parent for the vertical scroll bar,
			// so the bar disappears while it is parked there.
			m_HideVerticalScrollBarControl = new Control();
			m_HideVerticalScrollBarControl.Visible = false;
			m_HideVerticalScrollBarControl.Enabled = false;
			m_HideVerticalScrollBarControl.TabStop = false;
			this.Controls.Add(m_HideVerticalScrollBarControl);
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus (e);
			// Focus pushes the current selection to the property grid without refreshing the edit
			// control.
			Reselect(false);
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus (e);
		}

		protected override void OnRowEnter(DataGridViewCellEventArgs e)
		{
			base.OnRowEnter (e);

			// Make this always FullRowSelect
			if(SelectionMode == DataGridViewSelectionMode.CellSelect ||
               (SelectionMode == DataGridViewSelectionMode.FullRowSelect &&
                !Rows[e.RowIndex].Selected))
			{
				SelectionMode = DataGridViewSelectionMode.FullRowSelect;
				Rows[e.RowIndex].Selected = true;
			}
		}

		protected void LockVerticalScrollBarUpdate(bool lockUpdate)
		{
			// Skipped during an expand or collapse. Otherwise, locking moves the scroll bar onto
			// the hidden control, and unlocking gives it back to the grid.
			if (!_inExpandCollapse)
			{
				if(lockUpdate)
					this.VerticalScrollBar.Parent = m_HideVerticalScrollBarControl;
				else
					this.VerticalScrollBar.Parent = this;
			}
		}

		protected virtual void Reselect(bool refreshEdit)
		{
			if(refreshEdit)
				RefreshEdit();
			// Nothing happens when no PropertyGrid is attached. The grid receives the Observer and
			// the row Tags from SelectedObjects.
			if(PropertyGrid != null)
				PropertyGrid.SetSelectedObjects(Observer, SelectedObjects, !Enabled, this);
		}

        #region Context Menu
        protected virtual void InitializeContextMenu()
        {
            this.ContextMenuStrip = new ContextMenuStrip();
            m_ExpandAllMenu = new ToolStripMenuItem();
            m_CollapseAllMenu = new ToolStripMenuItem();
            m_ExportToMenu = new ToolStripMenuItem();
            m_ImportFromMenu = new ToolStripMenuItem();
            m_ImportFromExcelMenu = new ToolStripMenuItem();
            m_ExportExcelMenu = new ToolStripMenuItem();
            m_ExportClipboardMenu = new ToolStripMenuItem();
            m_PropertiesMenu = new ToolStripMenuItem();

            this.ContextMenuStrip.SuspendLayout();
            this.ContextMenuStrip.Items.AddRange(new ToolStripItem[] {
                m_ExpandAllMenu,
                m_CollapseAllMenu,
                new ToolStripSeparator(),
                m_ExportToMenu,
                m_ImportFromMenu,
                new ToolStripSeparator(),
                m_PropertiesMenu});
            this.ContextMenuStrip.Name = "m_TableContextMenu";
            this.ContextMenuStrip.Size = new System.Drawing.Size(292, 70);
            // 
            // m_ExpandAllMenu
            // 
            m_ExpandAllMenu.Text = Resources.IDS_EXPAND_ALL;
            m_ExpandAllMenu.Click += new System.EventHandler(m_ExpandAllMenu_Click);
            // 
            // m_CollapseAllMenu
            // 
            m_CollapseAllMenu.Text = Resources.IDS_COLLAPSE_ALL;
            m_CollapseAllMenu.Click += new System.EventHandler(m_CollapseAllMenu_Click);
            // 
            // m_ExportToMenu
            // 
            m_ExportToMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            m_ExportExcelMenu,
            m_ExportClipboardMenu});
            m_ExportToMenu.Name = "m_ExportToMenu";
            m_ExportToMenu.Size = new System.Drawing.Size(291, 22);
            m_ExportToMenu.Text = Resources.IDS_EXPORT_TO;            
            // 
            // m_ExportExcelMenu
            // 
            m_ExportExcelMenu.Name = "m_ExportExcelMenu";
            m_ExportExcelMenu.Size = new System.Drawing.Size(163, 22);
            m_ExportExcelMenu.Text = Resources.IDS_EXCEL;
            m_ExportExcelMenu.Click += new System.EventHandler(m_ExportExcelMenu_Click);
            // 
            // m_ImportFromMenu
            // 
            m_ImportFromMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            m_ImportFromExcelMenu});
            m_ImportFromMenu.Name = "m_ImportFromMenu";
            m_ImportFromMenu.Size = new System.Drawing.Size(291, 22);
            m_ImportFromMenu.Text = Resources.IDS_IMPORT_FROM;            
            // 
            // m_ImportFromExcelMenu
            // 
            m_ImportFromExcelMenu.Name = "m_ImportFromExcelMenu";
            m_ImportFromExcelMenu.Size = new System.Drawing.Size(163, 22);
            m_ImportFromExcelMenu.Text = Resources.IDS_EXCEL;
            m_ImportFromExcelMenu.Click += new System.EventHandler(m_ImportFromExcelMenu_Click);
            // 
            // m_ExportClipboardMenu
            // 
            m_ExportClipboardMenu.Name = "m_ExportClipboardMenu";
            m_ExportClipboardMenu.Size = new System.Drawing.Size(163, 22);
            m_ExportClipboardMenu.Text = Resources.IDS_CLIPBOARD;
            m_ExportClipboardMenu.Click += new System.EventHandler(m_ExportClipboardMenu_Click);
            // 
            // m_PropertiesMenu
            // 
            m_PropertiesMenu.Text = Resources.IDS_PROPERTIES;
            m_PropertiesMenu.Click += new EventHandler(OnPropertiesClicked);
            this.ContextMenuStrip.ResumeLayout(false);      

            // Images are set after ResumeLayout. The Excel import and export items get separate
            // bitmaps made from the same icon.
            m_ExportClipboardMenu.Image = Resources.IDI_CLIPBOARD.ToBitmap();
            m_ExportExcelMenu.Image = Resources.IDI_EXCEL.ToBitmap();
            m_ImportFromExcelMenu.Image = Resources.IDI_EXCEL.ToBitmap();
        }

        private void m_CollapseAllMenu_Click(object sender, System.EventArgs e)
        {
             CollapseAll();
        }

        private void m_ExpandAllMenu_Click(object sender, System.EventArgs e)
        {
            ExpandAll();
        }

        private void m_ImportFromExcelMenu_Click(object sender, System.EventArgs e)
        {
            ImportFromExcel();
        }

        private void m_ExportExcelMenu_Click(object sender, System.EventArgs e)
        {
            ExportToExcel();
        }

        private void m_ExportClipboardMenu_Click(object sender, System.EventArgs e)
        {
            Helpers.CopyToClipboard(this, GetClipboardString(false));
        }

        private void OnPropertiesClicked(object sender, EventArgs e)
        {            
            // The Properties item does nothing when no PropertyGrid is attached.
            if(PropertyGrid!=null)
                PropertyGrid.Activate();
        }
        #endregion

        #region ContextMenuStrip
        private System.Windows.Forms.ToolStripMenuItem m_ExpandAllMenu;
        private System.Windows.Forms.ToolStripMenuItem m_CollapseAllMenu;
        private System.Windows.Forms.ToolStripMenuItem m_ExportToMenu;
        private System.Windows.Forms.ToolStripMenuItem m_ExportClipboardMenu;
        private System.Windows.Forms.ToolStripMenuItem m_ExportExcelMenu;
        private System.Windows.Forms.ToolStripMenuItem m_ImportFromMenu;
        private System.Windows.Forms.ToolStripMenuItem m_ImportFromExcelMenu;
        private System.Windows.Forms.ToolStripMenuItem m_PropertiesMenu;
        #endregion
		#endregion
	}
}
