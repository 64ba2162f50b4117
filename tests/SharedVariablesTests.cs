/*
 * Drives the shared-variable features end to end. DotNetCSHelpers creates processes and variables
 * and writes values. SharedVarChannelView shows what it browses for a task in a TreeGridView whose
 * row tags are SharedVarInfo objects. SharedVarManager keeps acquire and rate per path, and
 * mxwSharedVariableView edits a step's path list and sample period. Because browse results come
 * back through the message loop, facts use WaitFor to pump it until the rows they expect appear.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using NationalInstruments.NetworkVariable;
using NationalInstruments.SignalExpress.Plugins;
using NationalInstruments.SignalExpress.Shared;
using Xunit;

namespace Tests
{
	// Job N9: shared variables of the in-memory registry, browsed in the channel view's shared-variable
	// table, configured in a step's shared-variable view and made, written and deleted by DotNetCSHelpers.
	public class SharedVariablesTests
	{
		/// <summary>
		/// Relies on the tree grid being the view's first control.
		/// </summary>
		static TreeGridView Grid(SharedVarChannelView view)=> (TreeGridView)view.Controls[0];

		/// <summary>
		/// Row names in display order joined by commas, e.g. localhost,SvProc,Flow,Pressure once
		/// the local machine has been browsed.
		/// </summary>
		static string Rows(SharedVarChannelView view)=> string.Join(",",Grid(view).Rows.Cast<DataGridViewRow>().Select(r=> ((SharedVarInfo)r.Tag).Name));

		static DataGridViewRow Row(SharedVarChannelView view, string name)=> Grid(view).Rows.Cast<DataGridViewRow>().Single(r=> ((SharedVarInfo)r.Tag).Name==name);

		// The machines are browsed on a worker thread and answer through the window's message loop.
		static void WaitFor(Func<bool> done)
		{
			// Pumps messages every 10 ms for up to about five seconds, then asserts the condition
			// one last time.
			for (int i=0; i<500 && !done(); i++) { Application.DoEvents(); Thread.Sleep(10); }
			Assert.True(done());
		}

		static SharedVarChannelView BrowsedView(long task)
		{
			// A Windows Forms context lets results posted from the browsing thread be handled when
			// Application.DoEvents runs.
			SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
			// With the first flag true an existing variable is returned rather than refused, so
			// each fact can call this again.
			DotNetCSHelpers.CreateVariable("SvProc","Pressure",true,false);
			DotNetCSHelpers.CreateVariable("SvProc","Flow",true,false);
			mxwTask t= TaskManager.Manager.GetTask(task);
			var view= new SharedVarChannelView(t,t.Observer);
			view.RefreshView();
			WaitFor(()=> Rows(view).Contains("SvProc"));
			return view;
		}

		[Fact]
		public void ChannelViewListsMachinesWithTheirProcessesAndVariablesAndAddsAndRemovesMachines()
		{
			var view= BrowsedView(901);
			Assert.StartsWith("localhost,",Rows(view));
			Assert.Contains(",SvProc,Flow,Pressure",Rows(view));
			// Cell 3 of a variable row holds its full network path.
			Assert.Equal(@"\\localhost\SvProc\Flow",Row(view,"Flow").Cells[3].Value);

			// A machine that cannot be reached is listed with nothing below it and the error image.
			view.AddMachine(" farhost ");
			// The name is stored trimmed; its row is the second top-level node, and image index 4
			// marks it once its browse has failed.
			WaitFor(()=> Rows(view).Contains("SvProc") && Grid(view).Nodes[1].ImageIndex==4);
			Assert.EndsWith(",farhost",Rows(view));

			// Removal matches regardless of case, so FARHOST removes the row added as farhost.
			view.RemoveMachine("FARHOST");
			WaitFor(()=> Rows(view).Contains("SvProc"));
			Assert.DoesNotContain("farhost",Rows(view));
		}

		[Fact]
		public void ChannelViewLeavesOutEmptyPathOrListedMachineNamesAndUnknownRemovals()
		{
			var view= BrowsedView(902);
			// Whitespace, a path and a name already listed in another case are all refused, and
			// removing an unknown machine changes nothing, so only localhost remains.
			foreach (string name in new[] { "  ", @"\\farhost\SvProc", "LocalHost" })
				view.AddMachine(name);
			view.RemoveMachine("nowhere");
			Assert.Equal(1,Grid(view).Nodes.Count);
			Assert.Equal("localhost",((SharedVarInfo)Grid(view).Nodes[0].Tag).Name);
		}

		// As the property grid sets it: a variable holding a value acquires, and its row shows it with
		// its rate; one that never got a value fails to connect and stays off.
		[Fact]
		public void AcquiringAVariableShowsInItsRowAndOneWithoutDataIsRefused()
		{
			var view= BrowsedView(903);
			// Pressure gets a value and can connect; Flow never gets one.
			DotNetCSHelpers.WriteToSharedVar(@"\\localhost\SvProc\Pressure",2.5);
			SharedVarManager manager= SharedVarManager.GetManager(TaskManager.Manager.GetTask(903));

			((SharedVarInfo)Row(view,"Pressure").Tag).Acquire= true;
			// Cell 1 shows the acquire flag and cell 2 the update rate, 0.1 here once acquiring.
			Assert.Equal(true,Row(view,"Pressure").Cells[1].Value);
			Assert.Equal(0.1,Row(view,"Pressure").Cells[2].Value);

			var flow= (SharedVarInfo)Row(view,"Flow").Tag;
			// Without data the connection fails: Acquire reads false again, the Failure result is
			// recorded, the variable joins ConnectionFailures and only Pressure counts as
			// acquired.
			flow.Acquire= true;
			Assert.False(flow.Acquire);
			Assert.Equal(false,Row(view,"Flow").Cells[1].Value);
			Assert.Null(Row(view,"Flow").Cells[2].Value);
			Assert.Equal(SharedVarInfo.ConnectionResult.Failure,flow.LastConnectionResult);
			Assert.Contains(flow,manager.ConnectionFailures);
			Assert.Equal(new[] { "Pressure" },manager.GetAcquiredVars().Select(i=> i.Name));
			((SharedVarInfo)Row(view,"Pressure").Tag).SetAcquire(false);
		}

		// Acquire set in the property view brings the rate it now acquires at into the view at once.
		[Fact]
		public void AcquireSetInThePropertyViewShowsTheRateThereAtOnce()
		{
			var view= BrowsedView(905);
			DotNetCSHelpers.WriteToSharedVar(@"\\localhost\SvProc\Pressure",2.5);
			var propertyGrid= new mxwPropertyGrid();
			view.PropertyGrid= propertyGrid;
			var form= new Form();
			form.Controls.AddRange(new Control[]{view,propertyGrid});
			form.Show();
			try
			{
				Grid(view).ClearSelection();
				// Selecting the row brings the variable's properties into the grid, and UpdateRate
				// is not among them while Acquire is false.
				Row(view,"Pressure").Selected= true;
				GridItem root= propertyGrid.SelectedGridItem;
				while (root.Parent!=null)
					root= root.Parent;
				Assert.Null(ChannelViewTests.Item(root,"UpdateRate"));
				GridItem acquire= ChannelViewTests.Item(root,"Acquire");
				propertyGrid.SelectedGridItem= acquire;
				object[] args= { true, null };
				// Calls the grid item's non-public SetValue by reflection, as an edit in the grid
				// would, passing true and a null second argument; it returns true when the value
				// is accepted.
				Assert.True((bool)acquire.GetType().GetMethod("SetValue",System.Reflection.BindingFlags.Instance|System.Reflection.BindingFlags.Public|System.Reflection.BindingFlags.NonPublic).Invoke(acquire,args));
				// The grid rebuilds its items after the edit, so the root is found again before
				// UpdateRate is looked up.
				root= propertyGrid.SelectedGridItem;
				while (root.Parent!=null)
					root= root.Parent;
				Assert.Equal(0.1,ChannelViewTests.Item(root,"UpdateRate").Value);
				((SharedVarInfo)Row(view,"Pressure").Tag).SetAcquire(false);
			}
			finally { form.Dispose(); }
		}

		[Fact]
		public void ManagerSetsAcquireAndRateByPathAndKeepsThemForAPathThatDoesNotExist()
		{
			DotNetCSHelpers.CreateVariable("SvRates","Level",true,false);
			DotNetCSHelpers.WriteToSharedVar(@"\\localhost\SvRates\Level",1.0);
			SharedVarManager manager= SharedVarManager.GetManager(TaskManager.Manager.GetTask(904));
			manager.Observer= new DotNetObserver();

			// Sets acquire and rate by path and returns the variable's SharedVarInfo.
			SharedVarInfo level= manager.SetSharedVarValues(@"\\localhost\SvRates\Level",true,0.5);
			Assert.True(level.Acquire);
			Assert.Equal(0.5,level.UpdateRate);

			Assert.Null(manager.GetSharedVar(@"\\localhost\SvRates\Missing"));
			// A path with no variable still gets an entry that keeps the settings, but
			// IsSharedVariable is false and it is not counted among acquired variables.
			SharedVarInfo missing= manager.SetSharedVarValues(@"\\localhost\SvRates\Missing",true,2);
			Assert.True(missing.Acquire);
			Assert.Equal(2,missing.UpdateRate);
			Assert.False(missing.IsSharedVariable());
			Assert.Equal(new[] { level },manager.GetAcquiredVars());
		}

		[Fact]
		public void HelpersCreateWriteAndDeleteVariablesAndProcesses()
		{
			string path= @"\\localhost\SvHelpers\Speed";
			Assert.NotNull(DotNetCSHelpers.CreateVariable("SvHelpers","Speed",true,false));
			DotNetCSHelpers.WriteToSharedVar(path,4.5);
			var subscriber= new NetworkVariableBufferedSubscriber<object>(path);
			subscriber.Connect();
			Assert.Equal(4.5,subscriber.ReadData().GetValue());

			// An existing variable is returned, refused, or made anew without its value.
			Assert.NotNull(DotNetCSHelpers.CreateVariable("SvHelpers","Speed",true,true));
			// With both flags false an existing variable is refused with null; false then true
			// makes it anew without a value, so reading it throws.
			Assert.Null(DotNetCSHelpers.CreateVariable("SvHelpers","Speed",false,false));
			Assert.NotNull(DotNetCSHelpers.CreateVariable("SvHelpers","Speed",false,true));
			var fresh= new NetworkVariableBufferedSubscriber<object>(path);
			fresh.Connect();
			Assert.Throws<NetworkVariableException>(()=> fresh.ReadData());

			// The process goes with its last variable, or as a whole.
			DotNetCSHelpers.CreateVariable("SvHelpers","Torque",true,false);
			// Deleting a variable removes its process only with its last variable; DeleteProcess
			// removes the process along with its variables.
			DotNetCSHelpers.DeleteVariable("SvHelpers","Speed");
			Assert.True(ServerProcess.Exists("SvHelpers"));
			DotNetCSHelpers.DeleteVariable("SvHelpers","Torque");
			Assert.False(ServerProcess.Exists("SvHelpers"));
			DotNetCSHelpers.CreateVariable("SvHelpers","Torque",true,false);
			DotNetCSHelpers.DeleteProcess("SvHelpers");
			Assert.False(ServerProcess.Exists("SvHelpers"));
		}

		[Fact]
		public void WritingToAVariableThatDoesNotExistIsADebugFailure()
		{
			var failures= new List<string>();
			// The exception message names the missing process; the handler is taken off in finally
			// so later facts on the same sink are unaffected.
			MessageSink.DebugFailHandler onFail= (s,e)=> failures.Add(e.Exception.Message);
			MessageSink.Sink.mxwDebugFail+= onFail;
			try { DotNetCSHelpers.WriteToSharedVar(@"\\localhost\SvNowhere\Speed",1.0); }
			finally { MessageSink.Sink.mxwDebugFail-= onFail; }
			Assert.Equal(new[] { "The process 'SvNowhere' does not exist." },failures);
		}

		// The step's view: paths are added once each and removed, the sample period is validated,
		// and each committed change raises ApplyEvent.
		[Fact]
		public void SharedVariableViewAddsAndRemovesPathsAndValidatesTheSamplePeriod()
		{
			var view= new mxwSharedVariableView();
			var form= new Form();
			form.Controls.Add(view);
			form.Show();
			try
			{
				int applied= 0;
				view.ApplyEvent+= delegate { applied++; };
				// Controls are found by name, searching nested children too.
				var path= view.Controls.Find("Network path",true).OfType<ComboBox>().Single();
				var add= (Button)view.Controls.Find("Add",true).Single();
				var list= view.Controls.Find("Network Paths",true).OfType<ListView>().Single();
				var rate= view.Controls.Find("Sample period (s)",true).OfType<TextBox>().Single();

				path.Text= @"\\localhost\SvProc\Flow";
				add.PerformClick();
				// The same path twice adds one entry and raises ApplyEvent once, so two different
				// paths leave applied at 2.
				add.PerformClick();
				path.Text= @"\\localhost\SvProc\Pressure";
				add.PerformClick();
				Assert.Equal(new[] { @"\\localhost\SvProc\Flow", @"\\localhost\SvProc\Pressure" },view.NetworkPathList);
				Assert.Equal(2,applied);

				list.Items[0].Selected= true;
				((Button)view.Controls.Find("Remove path",true).Single()).PerformClick();
				Assert.Equal(new[] { @"\\localhost\SvProc\Pressure" },view.NetworkPathList);
				Assert.Equal(3,applied);

				rate.Text= "abc";
				// A non-number is reset to 0 without raising ApplyEvent; a valid 2.5 becomes
				// UpdateRate and raises it.
				view.validateView();
				Assert.Equal("0",rate.Text);
				Assert.Equal(3,applied);
				rate.Text= "2.5";
				view.validateView();
				Assert.Equal(2.5,view.UpdateRate);
				Assert.Equal(4,applied);
			}
			finally { form.Dispose(); }
		}
	}
}
