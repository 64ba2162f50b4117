/*
 * Exercises the shared infrastructure. It covers the MessageSink debug-failure channel and
 * DotNetObserver change sessions, which gather SetValue events and deliver them as batches on
 * another thread. It also covers PropertyBag and PropertySpec as TypeDescriptor and the property
 * grid see them, bag schemas, merging and sorting, and the Win32Helpers window calls. Bag builds
 * the bags most facts share, and Batches lets a fact block on a semaphore until an asynchronous
 * batch has arrived before it asserts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using NationalInstruments.SignalExpress.Shared;
using Xunit;

namespace Tests
{
	// Part 009: debug failures, change batching, property bags shown in a property grid.
	public class SharedTests
	{
		/// <summary>
		/// Name is added first with Weight -2 and Rate second, so Name is the root property that
		/// GetRootProperty returns and that MergeLists and Sort key on; children are attached with
		/// AddChild in argument order.
		/// </summary>
		static PropertyBag Bag(string name, double rate, params PropertyBag[] children)
		{
			var bag= new PropertyBag();
			var spec= new PropertySpec("Name",typeof(string),"Info","Name.",name);
			spec.Weight= -2;
			bag.Properties.Add(spec);
			bag.Properties.Add(new PropertySpec("Rate",typeof(double),"Clock","Rate.",rate));
			foreach (var child in children)
				bag.AddChild(child);
			return bag;
		}

		/// <summary>
		/// Reads the bag's Name through its indexer; it also serves as a Select projection over
		/// children.
		/// </summary>
		static string Name(PropertyBag bag)
		{
			return (string)bag["Name"];
		}

		// Collects what an observer hands to its SetValues listeners (on a pool thread).
		class Batches
		{
			/// <summary>
			/// Each batch is stored as Name=Value strings, e.g. Rate with 1.0 gives Rate=1; the
			/// list is locked because the listener runs off the test thread.
			/// </summary>
			public readonly List<string[]> Received= new List<string[]>();
			/// <summary>
			/// Released once per delivered batch, so Next can block until a delivery happens.
			/// </summary>
			readonly SemaphoreSlim m_Arrived= new SemaphoreSlim(0);

			public Batches(DotNetObserver observer)
			{
				observer.SetValues+= (sender, list) => { lock (Received) Received.Add(list.Select(a => a.Property.Name+"="+a.Value).ToArray()); m_Arrived.Release(); };
			}

			public string[] Next()
			{
				// Waits up to five seconds for one release, then returns the most recent batch
				// rather than the next in order, so each batch should be read before another can
				// arrive.
				Assert.True(m_Arrived.Wait(5000),"no batch arrived");
				lock (Received) return Received[Received.Count-1];
			}
		}

		[Fact]
		public void DebugFailuresSentToTheSinkReachTheLastCreatedSinksHandler()
		{
			var got= new List<string>();
			// The sink created last becomes MessageSink.Sink, as the Same assertion shows, so this
			// handler receives the calls made through the static.
			var sink= new MessageSink();
			sink.mxwDebugFail+= (sender, args) => got.Add(sender+":"+(args.Exception == null ? "none" : args.Exception.Message));
			MessageSink.Sink.DebugFail("a","text");
			MessageSink.Sink.DebugFail("b",new InvalidOperationException("boom"));
			MessageSink.Sink.DebugFail("c",(Exception)null);
			// A true condition raises nothing, so only e reaches the handler; a string argument
			// arrives as an exception whose Message is that text, and a null exception is recorded
			// as none.
			MessageSink.Sink.DebugAssert(true,"d","holds");
			MessageSink.Sink.DebugAssert(false,"e","broken");
			Assert.Same(sink,MessageSink.Sink);
			Assert.Equal(new[]{"a:text","b:boom","c:none","e:broken"},got);
		}

		[Fact]
		public void ObserverBatchesSetValuesUntilTheOutermostEndChanges()
		{
			var observer= new DotNetObserver();
			var batches= new Batches(observer);
			int begins= 0, ends= 0;
			observer.BeginChanges+= (s, e) => begins++;
			observer.EndChanges+= (s, e) => ends++;
			var spec= new PropertySpec("Rate","System.Double");

			// Only the outer Begin raises BeginChanges; the first End returns false because one
			// session level is still open, and the second returns true and delivers both edits as
			// one batch.
			observer.SendBeginChangesEvent(this);
			observer.SendBeginChangesEvent(this);
			observer.SendSetValueEvent(this,new PropertySpecEventArgs(spec,1.0));
			Assert.False(observer.SendEndChangesEvent(this));
			observer.SendSetValueEvent(this,new PropertySpecEventArgs(spec,2.0));
			Assert.True(observer.SendEndChangesEvent(this));
			Assert.Equal(new[]{"Rate=1","Rate=2"},batches.Next());
			Assert.Equal(1,begins);
			Assert.Equal(1,ends);

			// A new session starts an empty batch; a session without edits ends with no batch.
			observer.SendBeginChangesEvent(this);
			observer.SendSetValueEvent(this,new PropertySpecEventArgs(spec,3.0));
			Assert.True(observer.SendEndChangesEvent(this));
			Assert.Equal(new[]{"Rate=3"},batches.Next());
			// A session with no SetValue returns false yet still raises EndChanges, making ends 3
			// while Received stays at 2 batches.
			observer.SendBeginChangesEvent(this);
			Assert.False(observer.SendEndChangesEvent(this));
			Assert.Equal(3,ends);
			Assert.Equal(2,batches.Received.Count);

			// A listener still at work keeps its session's batch while the next session edits.
			var gate= new ManualResetEventSlim();
			// The first listener on held blocks on the gate, so delivery of the Rate=4 batch is
			// still under way when the next session adds Rate=5; once the gate opens the batch
			// must still hold only Rate=4.
			var held= new DotNetObserver();
			held.SetValues+= (s, list) => gate.Wait(5000);
			var heldBatches= new Batches(held);
			held.SendBeginChangesEvent(this);
			held.SendSetValueEvent(this,new PropertySpecEventArgs(spec,4.0));
			Assert.True(held.SendEndChangesEvent(this));
			held.SendBeginChangesEvent(this);
			held.SendSetValueEvent(this,new PropertySpecEventArgs(spec,5.0));
			gate.Set();
			Assert.Equal(new[]{"Rate=4"},heldBatches.Next());
		}

		[Fact]
		public void GridSessionCountsRepeatedBeginsOnceAndItsEndAlwaysRaisesValueChanged()
		{
			var observer= new DotNetObserver();
			int begins= 0, ends= 0, changed= 0;
			observer.BeginChanges+= (s, e) => begins++;
			observer.EndChanges+= (s, e) => ends++;
			observer.ValueChanged+= (s, e) => changed++;
			// Two begins and two ends give one BeginChanges and one EndChanges, but every grid End
			// raises ValueChanged, so changed is 2.
			observer.SendBeginChangesEventForPropertyGrid();
			observer.SendBeginChangesEventForPropertyGrid();
			observer.SendEndChangesEventForPropertyGrid();
			observer.SendEndChangesEventForPropertyGrid();
			Assert.Equal(new[]{1,1,2},new[]{begins,ends,changed});
		}

		[Fact]
		public void ValueSetThroughTheTypeDescriptorRaisesSetValueInsideAGridSession()
		{
			var observer= new DotNetObserver();
			var batches= new Batches(observer);
			var bag= Bag("Dev1",10.0);
			bag.Observer= observer;
			var raised= new List<PropertySpecEventArgs>();
			// Forwards each edit the bag raises to the observer, as a listener on the bag's
			// SetValue would.
			bag.SetValue+= (sender, e) => { Assert.Same(bag,sender); raised.Add(e); observer.SendSetValueEvent(sender,e); };
			var rate= TypeDescriptor.GetProperties(bag)["Rate"];

			Assert.IsType<PropertyBag.PropertySpecDescriptor>(rate);
			Assert.Equal(typeof(double),rate.PropertyType);
			Assert.Equal("Clock",rate.Category);
			Assert.Equal(10.0,rate.GetValue(bag));
			// Setting the value the spec already holds raises no SetValue event.
			rate.SetValue(bag,10.0);
			Assert.Empty(raised);

			// A real change updates the bag and raises SetValue with the bag's own spec and the
			// new value.
			rate.SetValue(bag,20.0);
			Assert.Equal(20.0,bag["Rate"]);
			Assert.Same(bag.Properties.Find("Rate"),raised.Single().Property);
			Assert.Equal(20.0,raised.Single().Value);
			// The grid ends the session it opened: the edit arrives as a batch.
			observer.SendEndChangesEventForPropertyGrid();
			Assert.Equal(new[]{"Rate=20"},batches.Next());
		}

		[Fact]
		public void GridSeesReadOnlyAttributesRangesAndChoicesButNoFakeProperties()
		{
			var bag= Bag("Dev1",1.0);
			// ReadOnlyAttribute.Yes in the spec's attributes makes the Name descriptor read-only.
			bag.Properties[0].Attributes= new Attribute[]{ReadOnlyAttribute.Yes};
			var gain= new PropertySpec("Gain","System.Int32");
			// With a 0 to 10 range, 50 set through the descriptor clamps to 10 and -3 set through
			// the indexer clamps to 0, while 4 is stored unchanged as an int.
			gain.SetMinMax(0,10);
			bag.Properties.Add(gain);
			var type= new PropertySpec("Type",typeof(string),"Settings","Kind.","Voltage","",typeof(StringEnumConverter));
			type.StringVals= new[]{"Voltage","Current"};
			bag.Properties.Add(type);
			// A FakeProperty spec is left out of the TypeDescriptor list, so only four descriptors
			// appear.
			bag.Properties.Add(new PropertySpec("Column",typeof(string),"Info","Child column.") { FakeProperty= true });

			var props= TypeDescriptor.GetProperties(bag);
			Assert.Equal(new[]{"Name","Rate","Gain","Type"},props.Cast<PropertyDescriptor>().Select(p => p.Name));
			Assert.True(props["Name"].IsReadOnly);
			Assert.False(props["Rate"].IsReadOnly);
			props["Gain"].SetValue(bag,50);
			Assert.Equal(10.0,Convert.ToDouble(bag["Gain"]));
			bag["Gain"]= -3;
			Assert.Equal(0.0,Convert.ToDouble(bag["Gain"]));
			bag["Gain"]= 4;
			Assert.Equal(4,bag["Gain"]);
			var converter= props["Type"].Converter;
			Assert.IsType<StringEnumConverter>(converter);
			// The converter offers a spec's StringVals as its standard values and offers none for
			// a spec without them; the context supplies only the descriptor.
			Assert.Equal(new[]{"Voltage","Current"},converter.GetStandardValues(new Context(props["Type"])).Cast<string>());
			Assert.Empty(converter.GetStandardValues(new Context(props["Rate"])).Cast<string>());
			// Assigning through the indexer to a name the bag lacks throws KeyNotFoundException.
			Assert.Throws<KeyNotFoundException>(() => bag["Missing"]= 1);
		}

		/// <summary>
		/// Only PropertyDescriptor carries data here, and that is all the converter reads.
		/// </summary>
		class Context : ITypeDescriptorContext
		{
			public Context(PropertyDescriptor pd) { PropertyDescriptor= pd; }
			public PropertyDescriptor PropertyDescriptor { get; }
			public IContainer Container => null;
			public object Instance => null;
			public void OnComponentChanged() { }
			public bool OnComponentChanging() => true;
			public object GetService(Type serviceType) => null;
		}

		[Fact]
		public void SchemaCopiesTheFirstSpecOfEachNameOnTheLeaves()
		{
			var ai0= Bag("Dev1/ai0",1.0);
			var min= new PropertySpec("Min",typeof(double),"Channel","Min.",-5.0) { SortableCol= true };
			ai0.Properties.Add(min);
			var ai1= Bag("Dev1/ai1",2.0);
			ai1.Properties.Add(new PropertySpec("Min",typeof(double),"Channel","Min.",-1.0));
			var dev= Bag("Dev1",3.0,ai0,ai1);
			dev.Properties.Add(new PropertySpec("DeviceOnly",typeof(int),"Device","Only on the device."));
			var lone= Bag("Dev2",4.0);
			lone.Properties.Add(new PropertySpec("Serial",typeof(string),"Device","Serial.","123"));

			// LeavesOfProvided takes dev's leaves, ai0 and ai1, and the childless lone bag, so
			// DeviceOnly is left out and Serial is included; for Min the spec from ai0, the first
			// leaf, is taken, and false leaves every value null.
			var schema= PropertyBag.CreateInternalPropertyBagSchema(new List<PropertyBag>{dev,lone},PropertyBag.PropertyBagCreateType.LeavesOfProvided,false);
			Assert.Equal(new[]{"Name","Rate","Min","Serial"},schema.Properties.Select(p => p.Name));
			Assert.All(schema.Properties,p => Assert.Null(p.Value));
			var copy= schema.Properties.Find("Min");
			// The schema holds copies: SortableCol carries over, but changing the copy leaves the
			// source spec alone.
			Assert.NotSame(min,copy);
			Assert.True(copy.SortableCol);
			copy.FakeProperty= true;
			Assert.False(min.FakeProperty);
			Assert.Equal("Name",schema.GetRootProperty().Name);
			Assert.Null(new PropertyBag().GetRootProperty());

			// With true the values come from the first leaf carrying each name, so ai0 supplies
			// Dev1/ai0, 1.0 and -5.0.
			var withValues= PropertyBag.CreateInternalPropertyBagSchema(new List<PropertyBag>{dev},PropertyBag.PropertyBagCreateType.LeavesOfProvided,true);
			Assert.Equal(new object[]{"Dev1/ai0",1.0,-5.0},withValues.Properties.Select(p => p.Value));
			// RecurseGetChildren(true) lists the bag itself before its descendants;
			// RecurseGetLeaves lists only childless ones.
			Assert.Equal(new[]{dev,ai0,ai1},dev.RecurseGetChildren(true));
			Assert.Equal(new[]{ai0,ai1},dev.RecurseGetLeaves());
		}

		[Fact]
		public void MergeMatchesBagsByRootValueTakesValuesAndAppendsTheRest()
		{
			var ai0= Bag("Dev1/ai0",1.0);
			var dev1= Bag("Dev1",1.0,ai0);
			var existing= new List<PropertyBag>{dev1};
			var newDev1= Bag("Dev1",2.0,Bag("Dev1/ai0",5.0),Bag("Dev1/ai1",6.0));
			newDev1.Properties.Add(new PropertySpec("Serial",typeof(string),"Device","Serial.","123"));
			var dev2= Bag("Dev2",3.0);
			var nameless= new PropertyBag();

			// newDev1 matches dev1 by the root value Dev1, so dev1 stays in place and takes Rate
			// 2.0 and the new Serial spec; its child ai0 is kept and updated to 5.0, Dev1/ai1 is
			// appended, and the unmatched dev2 and nameless bags join the end of the list.
			PropertyBag.MergeLists(existing,new List<PropertyBag>{newDev1,dev2,nameless});
			Assert.Equal(new[]{dev1,dev2,nameless},existing);
			Assert.Equal(2.0,dev1["Rate"]);
			Assert.Equal("123",dev1["Serial"]);
			Assert.Same(ai0,dev1.Children[0]);
			Assert.Equal(5.0,ai0["Rate"]);
			Assert.Equal(new[]{"Dev1/ai0","Dev1/ai1"},dev1.Children.Select(Name));

			var list= new List<PropertyBag>{Bag("b",0),nameless,Bag("a",0)};
			// Sorting orders by root value and puts a bag without a root property first.
			list.Sort();
			Assert.Equal(new[]{null,"a","b"},list.Select(b => b.GetRootProperty() == null ? null : Name(b)));
		}

		// A view that answers the size message, as a host view does.
		internal class View : Control
		{
			protected override void WndProc(ref Message m)
			{
				// Answers the size-to-contents message with 1, so SendMessage returns a nonzero
				// result for this view.
				if (m.Msg == Win32Helpers.s_SizeToContentsMsg)
					m.Result= new IntPtr(1);
				else
					base.WndProc(ref m);
			}
		}

		[Fact]
		public void WindowCallsReachTheControlBehindTheHandle()
		{
			using var view= new View { Size= new System.Drawing.Size(120,80) };
			// The message goes through the window handle and reaches this control's WndProc, so
			// the call returns 1.
			Assert.Equal(1,Win32Helpers.SendMessage(view.Handle,Win32Helpers.s_SizeToContentsMsg,0,0));
			var rect= new Win32Helpers.RECT();
			Assert.True(Win32Helpers.GetClientRect(view.Handle,ref rect));
			// The client rectangle starts at the origin and has the size given to the control, 120
			// by 80.
			Assert.Equal(new System.Drawing.Rectangle(0,0,120,80),Win32Helpers.ConvertRect(rect));
			using var other= new Control();
			// A plain control and a null handle both yield 0, and GetClientRect fails on the null
			// handle.
			Assert.Equal(0,Win32Helpers.SendMessage(other.Handle,Win32Helpers.s_SizeToContentsMsg,0,0));
			Assert.Equal(0,Win32Helpers.SendMessage(IntPtr.Zero,Win32Helpers.s_SizeToContentsMsg,0,0));
			Assert.False(Win32Helpers.GetClientRect(IntPtr.Zero,ref rect));
		}
	}
}
