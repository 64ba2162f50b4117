/*
 * Checks that the API helpers pass selected objects and their owner through the grid a task holds,
 * and report a task without a grid once per call through the message sink. It also checks that
 * ViewWrapper, handed only a window handle, takes that control into itself and sizes to it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NationalInstruments.SignalExpress.Plugins;
using NationalInstruments.SignalExpress.Shared;
using Xunit;

namespace Tests
{
	// Part 007's API on a task's property grid, and part 009's ViewWrapper around the host's window wrapper.
	public class ApiHelpersTests
	{
		[Fact]
		public void ObjectsSetThroughTheApiShowInTheTasksGridAndComeBack()
		{
			// Registering gives task 1401 a grid and Init hands that same grid to the view, so the
			// helpers and the view work on one grid, as the last assertion below confirms.
			PropertyView.RegisterWithTask(1401);
			var view= new PropertyView();
			view.Init(1401);
			var bag= new PropertyBag();
			bag.Properties.Add(new PropertySpec("Rate",typeof(double),"Clock","Rate.",1000.0));
			var owner= new object();

			// The owner goes in with the objects and comes back from GetSelectedObjects as the
			// very same instance.
			NationalInstruments.SignalExpress.API.Helpers.SetSelectedObjects(1401,new object[]{bag},owner);
			Assert.Equal(new object[]{bag},view.PropertyGrid.SelectedObjects);
			Assert.True(view.PropertyGrid.Enabled);
			Assert.Same(view.PropertyGrid,mxwPropertyGrid.GetPropertyGrid(TaskManager.Manager.GetTask(1401)));

			NationalInstruments.SignalExpress.API.Helpers.GetSelectedObjects(1401,out object[] objects,out object back);
			Assert.Equal(new object[]{bag},objects);
			Assert.Same(owner,back);
		}

		// TaskManager creates a task for any number, so an unknown number comes to a task without a grid.
		[Fact]
		public void AnUnknownTaskNumberReportsTheMissingGridThroughTheSink()
		{
			// The sink is reached through a static member, so the handler is removed in finally;
			// otherwise it would keep collecting failures from later tests.
			var failures= new List<string>();
			MessageSink.DebugFailHandler onFail= (s,e)=> failures.Add(e.Exception.Message);
			MessageSink.Sink.mxwDebugFail+= onFail;
			try
			{
				NationalInstruments.SignalExpress.API.Helpers.SetSelectedObjects(1402,new object[]{new object()},null);
				NationalInstruments.SignalExpress.API.Helpers.GetSelectedObjects(1402,out object[] objects,out object owner);
				Assert.Null(objects);
				Assert.Null(owner);
			}
			finally { MessageSink.Sink.mxwDebugFail-= onFail; }
			// One failure per call, in call order: the Set call reports first, then the Get call,
			// and task 1402 still has no grid afterwards.
			Assert.Equal(new[]{"Could not get grid for SetSelectedObjects","Could not get grid for GetSelectedObjects"},failures);
			Assert.Null(mxwPropertyGrid.GetPropertyGrid(TaskManager.Manager.GetTask(1402)));
		}

		[Fact]
		public void ViewWrapperShowsTheViewItSwitchesToAndSizesToIt()
		{
			using var form= new Form { ClientSize= new Size(300,200) };
			var wrapper= new ViewWrapper { Dock= DockStyle.Fill };
			form.Controls.Add(wrapper);
			var first= new SharedTests.View();
			var second= new Control();
			form.Show();

			// SwitchTo takes the handle as an int and puts the view inside the wrapper's first
			// child, not straight into the wrapper.
			wrapper.SwitchTo(first.Handle.ToInt32());
			Assert.Same(wrapper.Controls[0],first.Parent);
			Assert.True(first.Visible);
			// For this view SizeToContent returns 1, with a rectangle at the origin as large as
			// the view's client area, and the wrapper takes that size; for a plain Control it
			// returns 0 and an empty rectangle.
			Assert.Equal(1,wrapper.SizeToContent(out Rectangle rect));
			Assert.Equal(new Rectangle(Point.Empty,first.ClientSize),rect);
			Assert.Equal(wrapper.ClientSize,rect.Size);

			wrapper.SwitchTo(second.Handle.ToInt32());
			Assert.False(first.Visible);
			Assert.True(second.Visible);
			Assert.Equal(0,wrapper.SizeToContent(out rect));
			Assert.Equal(Rectangle.Empty,rect);
		}
	}
}
