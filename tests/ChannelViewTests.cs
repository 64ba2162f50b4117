/*
 * Builds small trees of property bags, gives the controls real window handles without showing
 * them, and drives the channel table through its public members and through protected ones opened
 * by the Grid subclass. Edits are followed through Batches, which waits for SetValues batches
 * raised on another thread and keeps the latest one. One bag tree from Devices serves most tests:
 * it is cut to its first two devices where the separate view type of Scope1 is not wanted.
 * Assertions read rows back as strings, so each one names the rows shown and their order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NationalInstruments.SignalExpress.Plugins;
using NationalInstruments.SignalExpress.Shared;
using Xunit;

namespace Tests
{
	// Part 008: the channel view (ChannelView, PropertyBagTable, mxwDataGrid over the tree
	// grid) and the property view (PropertyView, mxwPropertyGrid).
	public class ChannelViewTests
	{
		/// <summary>
		/// Name sorts first (weight -2) and is read-only. Device is hidden by default, offered for
		/// grouping, and taken from the text before the first '/', so "Dev1/ai0" gets "Dev1". Rate
		/// starts at 1.0, and the block number is what SelectedBlock later matches.
		/// </summary>
		static PropertyBag Bag(string name, int block, params PropertyBag[] children)
		{
			var bag= new PropertyBag { IOwningPtr= block };
			var spec= new PropertySpec("Name",typeof(string),"Info","Logical name.",name) { Weight= -2, Attributes= new Attribute[]{ReadOnlyAttribute.Yes} };
			bag.Properties.Add(spec);
			bag.Properties.Add(new PropertySpec("Device",typeof(string),"Info","Owning device.",name.Split('/')[0]) { DefaultVisible= false, SortableCol= true });
			bag.Properties.Add(new PropertySpec("Rate",typeof(double),"Clock","Rate.",1.0));
			foreach (var child in children)
				bag.AddChild(child);
			return bag;
		}

		/// <summary>
		/// Dev1 (block 1, two channels) and Dev2 (block 2, one channel) belong to the hardware
		/// view. Scope1 (block 3) names its own view "Other", so it is left out of the default
		/// view.
		/// </summary>
		static List<PropertyBag> Devices()
		{
			var scope= Bag("Scope1",3);
			scope.GetRootProperty().OwningViewName= "Other";
			return new List<PropertyBag>{ Bag("Dev1",1,Bag("Dev1/ai0",1),Bag("Dev1/ai1",1)), Bag("Dev2",2,Bag("Dev2/ai0",2)), scope };
		}

		/// <summary>
		/// Gives the first cell of each visible row, top to bottom. Children of a collapsed node
		/// have no rows at all, so only expanded branches add names.
		/// </summary>
		static string Shown(DataGridView grid)=> string.Join(",",grid.Rows.Cast<DataGridViewRow>().Where(r => r.Visible).Select(r => r.Cells[0].Value));

		// Creates the window handles (the table calls Invoke) without showing a window.
		static T Created<T>(T control) where T : Control
		{
			// Reading Handle forces its creation; the recursion gives nested child controls
			// handles too.
			IntPtr handle= control.Handle;
			foreach (Control child in control.Controls)
				Created(child);
			return control;
		}

		// Collects what an observer hands to its SetValues listeners (on a pool thread).
		class Batches
		{
			/// <summary>
			/// Counted from EndChanges without a lock; it is read only after Next has waited for
			/// the matching batch.
			/// </summary>
			public int Ends;
			readonly List<string> m_Received= new List<string>();
			readonly SemaphoreSlim m_Arrived= new SemaphoreSlim(0);

			public Batches(DotNetObserver observer)
			{
				observer.EndChanges+= (s, e) => Ends++;
				// The lock is needed because the listener runs on a pool thread; each batch
				// releases the semaphore once.
				observer.SetValues+= (sender, list) => { lock (m_Received) m_Received.Add(string.Join(";",list.Select(a => a.Property.Name+"="+a.Value))); m_Arrived.Release(); };
			}

			/// <summary>
			/// Each call uses up one release and fails after 5 seconds without one, so call it once
			/// for each batch you expect. It returns the latest batch received.
			/// </summary>
			public string Next()
			{
				Assert.True(m_Arrived.Wait(5000),"no batch arrived");
				lock (m_Received) return m_Received[m_Received.Count-1];
			}
		}

		static ToolStripMenuItem MenuItem(ToolStripItemCollection items, string name)=> items.OfType<ToolStripMenuItem>().Single(i => i.Name == name);

		[Fact]
		public void ChannelViewShowsTheBagsOfTheVisibleViewAndCopiesTheWholeTable()
		{
			var view= Created(new ChannelView { Task= TaskManager.Manager.GetTask(9001) });
			view.Observer= new DotNetObserver();
			var grid= view.HWTable.DataGrid;
			view.GenerateTable(Devices());

			Assert.Equal("Dev1,Dev2",Shown(grid));
			Assert.Equal(new[]{"Name","Device","Rate"},grid.Columns.Cast<DataGridViewColumn>().Select(c => c.Name));
			Assert.IsType<TreeGridColumn>(grid.Columns[0]);
			Assert.False(grid.Columns["Device"].Visible);
			// Skip(2) passes over the first two view types; the only one after them is "Other",
			// which Scope1 brings.
			Assert.Equal(new[]{"Other"},view.AvailableViewTypes.Skip(2));

			// Collapsed channels are copied too, one line per node below the header line.
			Assert.Equal("Name\tDevice\tRate\t\r\nDev1\tDev1\t1\t\r\nDev1/ai0\tDev1\t1\t\r\nDev1/ai1\tDev1\t1\t\r\nDev2\tDev2\t1\t\r\nDev2/ai0\tDev2\t1\t\r\n",
				grid.GetClipboardString(false));

			// Changing the view type swaps the bags in the grid, and switching back shows the
			// hardware bags again.
			view.VisibleViewType= "Other";
			Assert.Equal("Scope1",Shown(grid));
			view.VisibleViewType= ChannelView.s_HWViewType;
			Assert.Equal("Dev1,Dev2",Shown(grid));
		}

		[Fact]
		public void ViewByGroupsTheChannelsAndOnlySelectedBlockKeepsTheirDevices()
		{
			var table= Created(new PropertyBagTable());
			table.Observer= new DotNetObserver();
			var grid= table.DataGrid;
			table.GenerateTable(Devices().Take(2).ToList());
			var viewBy= MenuItem(grid.ContextMenuStrip.Items,"m_ViewByItem");
			// Device is the only column marked SortableCol, so it is the only grouping offered.
			Assert.Equal(new[]{"Device"},viewBy.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));

			// Grouping builds Dev1 and Dev2 group nodes; their order is not checked, hence the
			// OrderBy.
			MenuItem(viewBy.DropDownItems,"Device").PerformClick();
			Assert.Equal("Dev1,Dev2",string.Join(",",grid.Nodes.Select(n => n.Cells[0].Value).OrderBy(v => v)));
			TreeGridNode dev1= grid.Nodes.Single(n => (string)n.Cells[0].Value == "Dev1");
			// The Dev1 group holds only the two channel bags, in their original order; the device
			// bag itself is not among them.
			Assert.Equal(new[]{"Dev1/ai0","Dev1/ai1"},dev1.Nodes.Select(n => ((PropertyBag)n.Tag)["Name"]));
			Assert.True(MenuItem(viewBy.DropDownItems,"Device").Checked);
			// Clicking the checked grouping again removes it.
			MenuItem(viewBy.DropDownItems,"Device").PerformClick();
			Assert.Equal("Dev1,Dev2",Shown(grid));

			// With no block chosen nothing shows. Block 2 matches Dev2's IOwningPtr. Block 9
			// matches no bag and leaves the grid with no rows and no columns.
			table.ViewOnlySelectedBlock= true;
			Assert.Equal("",Shown(grid));
			table.SelectedBlock= 2;
			Assert.Equal("Dev2",Shown(grid));
			grid.ExpandAll();
			Assert.Equal("Dev2,Dev2/ai0",Shown(grid));
			table.SelectedBlock= 9;
			Assert.Empty(grid.Rows.Cast<DataGridViewRow>());
			Assert.Equal(0,grid.ColumnCount);
		}

		/// <summary>
		/// Depth-first search of the item tree that returns the first item whose label matches, or
		/// null.
		/// </summary>
		internal static GridItem Item(GridItem item, string label)
		{
			if (item.Label == label)
				return item;
			return item.GridItems.Cast<GridItem>().Select(i => Item(i,label)).FirstOrDefault(i => i != null);
		}

		[Fact]
		public void PropertyViewShowsTheSelectedRowsAndEditsThereOrInTheTableReachTheBagInOneBatch()
		{
			mxwTask task= TaskManager.Manager.GetTask(9009);
			var propertyGrid= new mxwPropertyGrid();
			propertyGrid.Init(task);
			// Because the grid is registered as the task's PropertyGrid service, Init gives the
			// view this grid instead of a grid of its own.
			task.ServiceContainer.AddService(typeof(PropertyGrid),propertyGrid);
			var view= new PropertyView();
			view.Init(task.Unknown);
			Assert.Same(propertyGrid,view.PropertyGrid);
			var table= new PropertyBagTable();
			var form= new Form();
			form.Controls.AddRange(new Control[]{table,view});
			form.Show();
			try
			{
				var batches= new Batches(task.Observer);
				// The table and every bag share the task's observer, so an edit made on either
				// side reaches the same listeners.
				table.Observer= task.Observer;
				table.PropertyGrid= propertyGrid;
				var bags= Devices().Take(2).ToList();
				foreach (var bag in bags.SelectMany(b => b.RecurseGetChildren(true)))
					bag.Observer= task.Observer;
				table.GenerateTable(bags);
				var grid= table.DataGrid;
				PropertyBag dev2= bags.Single(b => (string)b["Name"] == "Dev2");
				// Row 1 is Dev2 because Dev1's channels are collapsed; selecting it hands Dev2 to
				// the property grid and makes the data grid its owner.
				grid.Rows[1].Selected= true;
				Assert.Equal(new object[]{dev2},propertyGrid.SelectedObjects);
				Assert.Same(grid,propertyGrid.CurrentOwner);

				// An edit in the property grid (its help shows the plain-text description).
				GridItem root= propertyGrid.SelectedGridItem;
				// The search starts at the root so it covers every category, not only the branch
				// that is selected.
				while (root.Parent != null)
					root= root.Parent;
				GridItem rate= Item(root,"Rate");
				propertyGrid.SelectedGridItem= rate;
				object[] args= { 5.0, null };
				// Reflection finds a SetValue method on the item's runtime type, public or not; it
				// takes the value plus one more argument and returns whether the value was
				// accepted.
				Assert.True((bool)rate.GetType().GetMethod("SetValue",BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic).Invoke(rate,args));
				Assert.Equal("Rate=5",batches.Next());
				Assert.Equal(5.0,dev2["Rate"]);
				Assert.Equal(5.0,grid.Rows[1].Cells["Rate"].Value);

				// An edit in the table.
				grid.Rows[1].Cells["Rate"].Value= 7.0;
				Assert.Equal("Rate=7",batches.Next());
				Assert.Equal(7.0,dev2["Rate"]);
				// Each edit closes with one EndChanges, so two edits give 2.
				Assert.Equal(2,batches.Ends);
			}
			finally
			{
				form.Dispose();
			}
		}

		/// <summary>
		/// Opens protected members of the grid. ClickCell sends a left button press at x inside the
		/// first cell of the node's row, 5 pixels down.
		/// </summary>
		class Grid : mxwDataGrid
		{
			public void Import(object[,] values)=> ImportExcelValues(values);
			public void ClickCell(TreeGridNode node, int x)=> OnCellMouseDown(new DataGridViewCellMouseEventArgs(0,node.RowIndex,x,5,new MouseEventArgs(MouseButtons.Left,1,x,5,0)));
		}

		/// <summary>
		/// Adds each bag and its direct children between BeginAdd and EndAdd; grandchildren are not
		/// added.
		/// </summary>
		static Grid Filled(List<PropertyBag> bags)
		{
			var grid= new Grid();
			grid.BeginAdd();
			foreach (var bag in bags)
			{
				TreeGridNode node= grid.Add(bag,null);
				foreach (var child in bag.Children)
					grid.Add(child,node);
			}
			grid.EndAdd();
			return grid;
		}

		// The channel table's tree: top-level nodes show at once, children only while their parent
		// is expanded, each below its parent and in order; collapsing removes the whole subtree.
		[Fact]
		public void ExpandAndCollapseSiteChildRowsBelowTheirParent()
		{
			var grid= new TreeGridView();
			grid.Columns.Add(new TreeGridColumn());
			TreeGridNode dev1= grid.Nodes.Add(new TreeGridNode { Tag= "Dev1" }), dev2= grid.Nodes.Add(new TreeGridNode { Tag= "Dev2" });
			TreeGridNode ai0= dev1.Nodes.Add(new TreeGridNode { Tag= "ai0" });
			dev1.Nodes.Add(new TreeGridNode { Tag= "ai1" });
			ai0.Nodes.Add(new TreeGridNode { Tag= "ai0.range" });
			dev2.Nodes.Add(new TreeGridNode { Tag= "ao0" });
			Func<string> rows= () => string.Join(",",grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Tag));
			Assert.Equal("Dev1,Dev2",rows());
			// Levels start at 1 for top-level nodes and grow by one for each step down.
			Assert.Equal(new[]{1,2,3},new[]{dev1.Level,ai0.Level,ai0.Nodes[0].Level});

			grid.ExpandAll();
			Assert.Equal("Dev1,ai0,ai0.range,ai1,Dev2,ao0",rows());

			Assert.True(dev1.Collapse());
			// Collapse returns true only when it changes the state, so the second call returns
			// false.
			Assert.False(dev1.Collapse());
			Assert.Equal("Dev1,Dev2,ao0",rows());
			Assert.False(ai0.IsSited);

			dev1.Expand();
			// ai0 comes back collapsed, so ai0.range stays hidden.
			Assert.Equal("Dev1,ai0,ai1,Dev2,ao0",rows());
			grid.Nodes.Clear();
			Assert.Equal("",rows());
		}

		[Fact]
		public void AClickOnTheExpandGlyphOfALevelTogglesItsNode()
		{
			var grid= Filled(Devices().Take(2).ToList());
			grid.Nodes[0].Expand();
			TreeGridNode dev2= grid.Nodes[1], ai0= dev2.Nodes[0];
			// With the Name column only 5 wide, x = 4 lands on a top-level node's glyph and x = 40
			// lies outside it.
			grid.Columns[0].Width= 5;
			grid.ClickCell(dev2,4);
			Assert.True(dev2.IsExpanded);
			// The Name column is refit to the rows now shown, as Expand All refits it.
			int width= grid.Columns[0].Width;
			// Resizing again leaves the width unchanged, which shows the click had already refit
			// the column.
			grid.AutoResizeColumn(0);
			Assert.NotEqual(5,width);
			Assert.Equal(grid.Columns[0].Width,width);
			grid.ClickCell(dev2,40);
			Assert.True(dev2.IsExpanded);
			// A channel's glyph column is one indent further in, and it has no glyph.
			grid.ClickCell(ai0,20);
			Assert.False(ai0.IsExpanded);
			grid.ClickCell(dev2,4);
			Assert.False(dev2.IsExpanded);
			// Collapsing Dev2 also takes its channel's row away.
			Assert.False(ai0.IsSited);
		}

		[Fact]
		public void ColumnsFollowWeightAndUserChoiceAndFakeCellsAreReadOnly()
		{
			var bags= Devices().Take(2).ToList();
			// Weight -1 puts Serial between Name (-2) and the weightless columns. It is shown
			// although DefaultVisible is false, because RequiredCol is set.
			var extra= new PropertySpec("Serial",typeof(string),"Info","Serial.","42") { Weight= -1, DefaultVisible= false, RequiredCol= true };
			bags[0].Properties.Add(extra);
			bags[0].Properties.Add(new PropertySpec("Min",typeof(double),"Info","Min.",-5.0) { FakeProperty= true });
			var grid= Filled(bags);
			Assert.Equal(new[]{"Name","Serial","Device","Rate","Min"},grid.Columns.Cast<DataGridViewColumn>().Select(c => c.Name));
			Assert.Equal(new[]{true,true,false,true,true},grid.Columns.Cast<DataGridViewColumn>().Select(c => c.Visible));

			grid.InvisibleColumns= new List<string>{"Rate","Serial","Name"};
			grid.VisibleColumns= new List<string>{"Device"};
			// Only Rate is hidden: Name and Serial stay visible although they are listed as
			// invisible, and Device shows as asked.
			Assert.Equal(new[]{true,true,true,false,true},grid.Columns.Cast<DataGridViewColumn>().Select(c => c.Visible));

			DataGridViewRow dev1= grid.Rows[0], dev2= grid.Rows[1];
			Assert.Equal(new object[]{"Dev1","42","Dev1",1.0,-5.0},dev1.Cells.Cast<DataGridViewCell>().Select(c => c.Value));
			// Read-only are Name (ReadOnlyAttribute) and Min (FakeProperty); Dev2 has no Serial
			// property, so its cell is empty and read-only.
			Assert.Equal(new[]{true,false,false,false,true},dev1.Cells.Cast<DataGridViewCell>().Select(c => c.ReadOnly));
			Assert.Null(dev2.Cells["Serial"].Value);
			Assert.True(dev2.Cells["Serial"].ReadOnly);
			// A missing Serial and a missing Min each leave an empty field between the tabs.
			Assert.Equal("Dev2\t\tDev2\t1\t\t\r\n",((TreeGridNode)dev2).GetClipboardString());
		}

		[Fact]
		public void FilterKeepsMatchingNodesWithTheirAncestorsAndDescendants()
		{
			var grid= Filled(Devices().Take(2).ToList());
			grid.ExpandAll();
			// Matching ignores case, since "AI1" finds "Dev1/ai1". A match keeps its ancestors,
			// and a match on Dev2 keeps its channel. Collapsing and expanding again keeps the
			// filter, and null removes it.
			grid.Filter= "AI1";
			Assert.Equal("Dev1,Dev1/ai1",Shown(grid));
			grid.Filter= "dev2";
			Assert.Equal("Dev2,Dev2/ai0",Shown(grid));
			grid.Nodes[0].Collapse();
			grid.Nodes[0].Expand();
			Assert.Equal("Dev2,Dev2/ai0",Shown(grid));
			grid.Filter= "nothing like it";
			Assert.Equal("",Shown(grid));
			grid.Filter= null;
			Assert.Equal("Dev1,Dev1/ai0,Dev1/ai1,Dev2,Dev2/ai0",Shown(grid));
		}

		[Fact]
		public void ImportedSheetSetsTheWritableValuesOfTheNamedBagsOnceThereAreBags()
		{
			var observer= new DotNetObserver();
			var batches= new Batches(observer);
			var bags= Devices().Take(2).ToList();
			// As the table that shows them does, the bags pass their edits on to the observer.
			foreach (var bag in bags.SelectMany(b => b.RecurseGetChildren(true)))
			{
				bag.Observer= observer;
				bag.SetValue+= observer.SendSetValueEvent;
			}
			var grid= Filled(bags);
			int imported= 0;
			grid.AfterImport+= (s, e) => imported++;
			// A 1-based 4×4 array, laid out as an Excel sheet would be: a title row, a header row,
			// then one row of values per channel.
			var sheet= (object[,])Array.CreateInstance(typeof(object),new[]{4,4},new[]{1,1});
			// Only Dev1/ai1's Rate becomes 50. The second Name column cannot rename it because
			// Name is read-only, "Unknown" matches no property, and "Missing" matches no bag.
			object[] cells= { "Channel table", "", "", "",  "Name", "Rate", "Name", "Unknown",  "Dev1/ai1", 50.0, "Renamed", 1.0,  "Missing", 9.0, "", "" };
			for (int i= 0; i < cells.Length; i++)
				sheet[i/4+1,i%4+1]= cells[i];

			// With no RootBag the values are kept: the grid stays importing and AfterImport is not
			// raised.
			grid.Import(sheet);
			Assert.True(grid.IsImporting);
			Assert.Equal(0,imported);

			grid.RootBag= new PropertyBag();
			grid.RootBag.AddChildren(bags);
			// Once the root bag holds the bags, ImportBags applies the values kept earlier, ends
			// the import and raises AfterImport once.
			grid.ImportBags();
			Assert.False(grid.IsImporting);
			Assert.Equal(1,imported);
			Assert.Equal("Rate=50",batches.Next());
			PropertyBag ai1= bags[0].Children[1];
			Assert.Equal(new object[]{"Dev1/ai1",50.0},new[]{ai1["Name"],ai1["Rate"]});
			Assert.Equal(50.0,grid.Nodes[0].Nodes[1].Cells[grid.Columns["Rate"].Index].Value);
		}
	}
}
