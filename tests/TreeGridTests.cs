using System.Linq;
using System.Windows.Forms;
using NationalInstruments.SignalExpress.Plugins;
using Xunit;

namespace Tests
{
	public class TreeGridTests
	{
		static string Rows(TreeGridView grid)=> string.Join(",",grid.Rows.Cast<DataGridViewRow>().Select(r=> (string)r.Tag));

		static TreeGridNode Node(string name){ var n= new TreeGridNode(); n.Tag= name; return n; }

		// The channel table's tree: top-level nodes show at once, children only while their parent
		// is expanded, each below its parent and in order; collapsing removes the whole subtree.
		[Fact]
		public void ExpandAndCollapseSiteChildRowsBelowTheirParent()
		{
			var grid= new TreeGridView();
			grid.Columns.Add(new TreeGridColumn());
			TreeGridNode dev1= grid.Nodes.Add(Node("Dev1")), dev2= grid.Nodes.Add(Node("Dev2"));
			TreeGridNode ai0= dev1.Nodes.Add(Node("ai0"));
			dev1.Nodes.Add(Node("ai1"));
			ai0.Nodes.Add(Node("ai0.range"));
			dev2.Nodes.Add(Node("ao0"));
			Assert.Equal("Dev1,Dev2",Rows(grid));

			grid.ExpandAll();
			Assert.Equal("Dev1,ai0,ai0.range,ai1,Dev2,ao0",Rows(grid));

			Assert.True(dev1.Collapse());
			Assert.Equal("Dev1,Dev2,ao0",Rows(grid));
			Assert.False(ai0.IsSited);

			dev1.Expand();
			Assert.Equal("Dev1,ai0,ai1,Dev2,ao0",Rows(grid));
			grid.Nodes.Clear();
			Assert.Equal("",Rows(grid));
		}
	}
}
