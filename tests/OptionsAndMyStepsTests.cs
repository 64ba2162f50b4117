using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using NationalInstruments.SignalExpress.Plugins;
using NationalInstruments.SignalExpress.Shared;
using Xunit;

namespace Tests
{
	// Part 008: the options dialog (N7) and My Steps (N8).
	public class OptionsAndMyStepsTests
	{
		static T Find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name,true)[0];
		}

		static PropertyBag Page(string name, PropertySpec spec, object value)
		{
			var bag= new PropertyBag();
			bag.BagName= name;
			bag.Properties.Add(spec);
			bag[spec.Name]= value;
			return bag;
		}

		// Opens a modal dialog and works it from its message loop; a failure there fails the test.
		internal static void InDialog<T>(Action open, Action<T> action) where T : Form
		{
			Exception failure= null;
			var timer= new Timer { Interval= 50 };
			timer.Tick+= delegate
			{
				T form= Application.OpenForms.OfType<T>().LastOrDefault(f => f.Visible && f.Modal);
				if (form == null)
					return;
				timer.Dispose();
				try { action(form); }
				catch (Exception e) { failure= e; form.Close(); }
			};
			timer.Start();
			open();
			if (failure != null)
				ExceptionDispatchInfo.Capture(failure).Throw();
		}

		static string Tree(TreeNodeCollection nodes)
		{
			return string.Join(",",nodes.Cast<TreeNode>().Select(n => n.Text+(n.Nodes.Count > 0 ? "("+Tree(n.Nodes)+")" : "")));
		}

		static string Steps(List<MyStepTreeItem> items)
		{
			return string.Join(",",items.Select(i => i.StepPath+"|"+i.StepName));
		}

		static MyStepTreeItem Step(string path, string name)
		{
			return new MyStepTreeItem(name,SystemIcons.Information,path,Guid.NewGuid());
		}

		static TreeNode Node(TreeView tree, string path)
		{
			TreeNodeCollection nodes= tree.Nodes;
			TreeNode node= null;
			foreach (string part in path.Split('\\'))
			{
				node= nodes.Cast<TreeNode>().First(n => n.Text == part);
				nodes= node.Nodes;
			}
			return node;
		}

		// Drags a node over another, as a mouse drag does: the effect the tree allows there.
		static DragDropEffects Over(TreeView tree, TreeNode dragged, TreeNode target, bool drop= false)
		{
			Point p= tree.PointToScreen(new Point(target.Bounds.X+2,target.Bounds.Y+2));
			var data= new DataObject(dragged);
			var over= new DragEventArgs(data,0,p.X,p.Y,DragDropEffects.Move,DragDropEffects.None);
			Raise(tree,"OnDragOver",over);
			if (drop && over.Effect != DragDropEffects.None)
				Raise(tree,"OnDragDrop",new DragEventArgs(data,0,p.X,p.Y,DragDropEffects.Move,over.Effect));
			return over.Effect;
		}

		static bool Drop(TreeView tree, TreeNode dragged, TreeNode target)
		{
			return Over(tree,dragged,target,true) == DragDropEffects.Move;
		}

		static void Raise(Control control, string method, EventArgs args)
		{
			typeof(Control).GetMethod(method,BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control,new object[]{ args });
		}

		// Types a label into the node's edit box, which the dialog's Rename (or New Folder) opened.
		static void TypeLabel(TreeView tree, string text)
		{
			tree.Controls.OfType<TextBox>().First(t => t.Visible).Text= text;
			tree.SelectedNode.EndEdit(false);
		}

		// Hands a key to the control as the message loop does: first to the key handling of the
		// control and its form, then to the control itself.
		static void Press(Control control, Keys key)
		{
			Message m= Message.Create(control.Handle,0x100,(IntPtr)key,IntPtr.Zero);
			if (!control.PreProcessMessage(ref m))
				control.WindowTarget.OnMessage(ref m);
		}

		static ManageMyStepsDlg ShowManage(params MyStepTreeItem[] items)
		{
			var dlg= new ManageMyStepsDlg();
			dlg.Init(items.ToList());
			dlg.Show();
			return dlg;
		}

		[Fact]
		public void OptionsShowTheirPagesGoToASelectedPropertyAndAskForDefaults()
		{
			var observer= new DotNetObserver();
			var format= new PropertySpec("Logging Format",typeof(string),"Logging","The format.","TDMS","",typeof(StringEnumConverter));
			format.StringVals= new[]{ "TDMS","Other" };
			var general= Page("General Options",new PropertySpec("Show dlgs","System.Int32"),1);
			var logging= Page("Logging Options",format,"TDMS");
			using (var dlg= new OptionsDlg { Observer= observer })
			{
				var tree= Find<TreeView>(dlg,"m_TreeView");
				var grid= Find<PropertyGrid>(dlg,"m_PropertyGrid");
				dlg.InitOptions(new List<PropertyBag>{ general,logging });
				dlg.Show();
				Assert.Equal("General Options,Logging Options",Tree(tree.Nodes));
				Assert.Same(general,grid.SelectedObject);

				dlg.SelectedProperty= format;
				Assert.Equal("Logging Options",tree.SelectedNode.Text);
				Assert.Same(logging,grid.SelectedObject);
				Assert.Equal("Logging Format",grid.SelectedGridItem.Label);

				int restores= 0;
				dlg.OnRestoreDefaults+= delegate { restores++; };
				Find<Button>(dlg,"m_RestoreDefaults").PerformClick();
				Assert.Equal(1,restores);
				Assert.True(dlg.Visible);
			}
		}

		// The host hands new pages in at any time; the page shown stays, else the first is shown,
		// and an edit on a page goes to the dialog's observer.
		[Fact]
		public void NewOptionsKeepTheShownPageAndEditsReachTheObserver()
		{
			var observer= new DotNetObserver();
			var edits= new List<string>();
			using (var dlg= new OptionsDlg { Observer= observer })
			{
				observer.SetValue+= (sender, e) => edits.Add((sender == dlg)+":"+e.Property.Name+"="+e.Value);
				var tree= Find<TreeView>(dlg,"m_TreeView");
				var grid= Find<PropertyGrid>(dlg,"m_PropertyGrid");
				dlg.Show();
				dlg.InitOptions(new List<PropertyBag>{ Page("A",new PropertySpec("x","System.Int32"),1),Page("B",new PropertySpec("y","System.Int32"),2) });
				tree.SelectedNode= tree.Nodes[1];

				var b= Page("B",new PropertySpec("y","System.Int32"),3);
				dlg.InitOptions(new List<PropertyBag>{ Page("A",new PropertySpec("x","System.Int32"),1),b });
				Assert.Equal("B",tree.SelectedNode.Text);
				Assert.Same(b,grid.SelectedObject);

				TypeDescriptor.GetProperties(b)["y"].SetValue(b,4);
				Assert.Equal(new[]{ "True:y=4" },edits);

				var c= Page("C",new PropertySpec("z","System.Int32"),5);
				dlg.InitOptions(new List<PropertyBag>{ c });
				Assert.Equal("C",tree.SelectedNode.Text);
				Assert.Same(c,grid.SelectedObject);
			}
		}

		// The test window's Add and Manage, as a user works them: a step added into a new folder,
		// then moved, renamed and another deleted in the manage dialog; a deletion cancelled.
		[Fact]
		public void StepsAreAddedIntoFoldersAndManaged()
		{
			using (var test= new MyStepTest())
			{
				test.Show();
				var add= test.Controls.OfType<Button>().First(b => b.Text == "Add");
				var manage= test.Controls.OfType<Button>().First(b => b.Text == "Manage");
				InDialog<AddMyStepDlg>(add.PerformClick,dlg =>
				{
					var tree= Find<TreeView>(dlg,"m_Palette");
					Find<Button>(dlg,"m_NewFolder").PerformClick();
					TypeLabel(tree,"Filters");
					dlg.StepName= "Low pass";
					Find<Button>(dlg,"m_OK").PerformClick();
				});
				InDialog<AddMyStepDlg>(add.PerformClick,dlg =>
				{
					Assert.Equal("My Steps(Filters)",Tree(Find<TreeView>(dlg,"m_Palette").Nodes));
					Find<Button>(dlg,"m_OK").PerformClick();
				});

				InDialog<ManageMyStepsDlg>(manage.PerformClick,dlg =>
				{
					var tree= Find<TreeView>(dlg,"m_Palette");
					Assert.Equal("My Steps(Filters(Low pass),NewStep)",Tree(tree.Nodes));
					Assert.True(Drop(tree,Node(tree,"My Steps\\NewStep"),Node(tree,"My Steps\\Filters")));
					tree.SelectedNode= Node(tree,"My Steps\\Filters\\Low pass");
					Find<Button>(dlg,"m_Rename").PerformClick();
					TypeLabel(tree,"Low pass 1 kHz");
					tree.SelectedNode= Node(tree,"My Steps\\Filters\\NewStep");
					Find<Button>(dlg,"m_Delete").PerformClick();
					Assert.Same(tree.Nodes[0],tree.SelectedNode);
					Find<Button>(dlg,"m_OK").PerformClick();
				});
				// A deletion cancelled is not kept.
				InDialog<ManageMyStepsDlg>(manage.PerformClick,dlg =>
				{
					var tree= Find<TreeView>(dlg,"m_Palette");
					tree.SelectedNode= Node(tree,"My Steps\\Filters\\Low pass 1 kHz");
					Find<Button>(dlg,"m_Delete").PerformClick();
					Find<Button>(dlg,"m_Cancel").PerformClick();
				});
				InDialog<ManageMyStepsDlg>(manage.PerformClick,dlg =>
				{
					Assert.Equal("Filters|Low pass 1 kHz",Steps(dlg.Items));
					dlg.Close();
				});
			}
		}

		// Folders take drops, steps don't, and no folder goes into itself; the root is neither
		// dragged, renamed nor deleted; a folder goes with its steps.
		[Fact]
		public void FolderRulesOfTheManageDialog()
		{
			using (var dlg= ShowManage(Step("A\\B","s1"),Step("A","s2"),Step("","s3")))
			{
				var tree= Find<TreeView>(dlg,"m_Palette");
				TreeNode root= tree.Nodes[0], a= Node(tree,"My Steps\\A"), b= Node(tree,"My Steps\\A\\B");
				Assert.Equal("My Steps(A(B(s1),s2),s3)",Tree(tree.Nodes));
				Assert.False(Drop(tree,Node(tree,"My Steps\\s3"),Node(tree,"My Steps\\A\\s2")));
				Assert.Equal(DragDropEffects.None,Over(tree,a,b));
				Assert.Equal(DragDropEffects.None,Over(tree,a,a));
				Assert.True(Drop(tree,b,root));
				Assert.Equal("My Steps(A(s2),s3,B(s1))",Tree(tree.Nodes));

				tree.SelectedNode= root;
				Assert.False(Find<Button>(dlg,"m_Delete").Enabled);
				Assert.False(Find<Button>(dlg,"m_Rename").Enabled);
				Assert.True(Find<Button>(dlg,"m_NewFolder").Enabled);
				tree.SelectedNode= Node(tree,"My Steps\\s3");
				Assert.False(Find<Button>(dlg,"m_NewFolder").Enabled);

				tree.SelectedNode= root;
				Find<Button>(dlg,"m_NewFolder").PerformClick();
				TypeLabel(tree,"C");
				tree.SelectedNode= a;
				Find<Button>(dlg,"m_Delete").PerformClick();
				Assert.Equal("My Steps(s3,B(s1),C)",Tree(tree.Nodes));
				Assert.Equal("|s3,B|s1",Steps(dlg.Items));
			}
		}

		// The Delete key deletes the selected step, but while its label is edited it deletes a
		// character of the label.
		[Fact]
		public void DeleteKeyDeletesTheSelectedStepExceptInItsLabel()
		{
			using (var dlg= ShowManage(Step("","a"),Step("","bc")))
			{
				var tree= Find<TreeView>(dlg,"m_Palette");
				tree.SelectedNode= Node(tree,"My Steps\\bc");
				Find<Button>(dlg,"m_Rename").PerformClick();
				var edit= tree.Controls.OfType<TextBox>().First(t => t.Visible);
				edit.Select(0,0);
				Press(edit,Keys.Delete);
				tree.SelectedNode.EndEdit(false);
				Assert.Equal("My Steps(a,c)",Tree(tree.Nodes));

				tree.SelectedNode= Node(tree,"My Steps\\a");
				Press(tree,Keys.Delete);
				Assert.Equal("My Steps(c)",Tree(tree.Nodes));
			}
		}

		// Names: an empty path is the root, empty segments add no folders, folder names match
		// exactly; labels longer than 64 characters are cut to 64 and the root's label stays.
		[Fact]
		public void NamingRulesOfStepsAndFolders()
		{
			using (var dlg= ShowManage(Step("","a"),Step("\\F\\\\G\\","b"),Step("F\\G","c"),Step("f","d")))
			{
				var tree= Find<TreeView>(dlg,"m_Palette");
				Assert.Equal("My Steps(a,F(G(b,c)),f(d))",Tree(tree.Nodes));
				Assert.Equal("|a,F\\G|b,F\\G|c,f|d",Steps(dlg.Items));

				tree.SelectedNode= Node(tree,"My Steps\\a");
				Find<Button>(dlg,"m_Rename").PerformClick();
				TypeLabel(tree,new string('x',70));
				Assert.Equal(new string('x',64),tree.SelectedNode.Text);

				tree.LabelEdit= true;
				tree.Nodes[0].BeginEdit();
				Assert.False(tree.Nodes[0].IsEditing);
			}

			using (var add= new AddMyStepDlg())
			{
				add.Init(new List<MyStepTreeItem>{ Step("F\\G","b") },"NewStep");
				add.Show();
				var tree= Find<TreeView>(add,"m_Palette");
				Assert.Equal("My Steps(F(G))",Tree(tree.Nodes));
				Assert.Equal("",add.StepPath);
				tree.SelectedNode= Node(tree,"My Steps\\F\\G");
				Assert.Equal("F\\G",add.StepPath);
				Find<Button>(add,"m_NewFolder").PerformClick();
				TypeLabel(tree,new string('y',65));
				Assert.Equal("F\\G\\"+new string('y',64),add.StepPath);
				Assert.Equal(64,Find<TextBox>(add,"m_StepName").MaxLength);
			}
		}

		// Import and Export on the toolbar ask for a file and hand its name on; cancelling hands
		// nothing on.
		[Fact]
		public void ImportAndExportHandOnTheChosenFile()
		{
			string imported= System.IO.Path.GetTempFileName(), exported= imported+".xml";
			using (var dlg= ShowManage(Step("","a")))
			{
				var got= new List<string>();
				dlg.ImportClicked+= (s, e) => got.Add("import "+e.String);
				dlg.ExportClicked+= (s, e) => got.Add("export "+e.String);
				var toolbar= Find<Control>(dlg,"_ManageMyStepsDlg_Toolbars_Dock_Area_Top").Controls.OfType<ToolStrip>().Single();
				foreach (string tool in new[]{ "Import","Export","Import" })
				{
					string file= got.Count == 0 ? imported : got.Count == 1 ? exported : null;
					InDialog<Form>(toolbar.Items.Cast<ToolStripItem>().First(i => i.Text == tool).PerformClick,f =>
					{
						if (file == null)
						{
							((Button)f.CancelButton).PerformClick();
							return;
						}
						f.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text= file;
						((Button)f.AcceptButton).PerformClick();
					});
				}
				Assert.Equal(new[]{ "import "+imported,"export "+exported },got);
			}
			System.IO.File.Delete(imported);
		}
	}
}
