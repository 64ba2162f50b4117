using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NationalInstruments.SignalExpress.Plugins;
using NationalInstruments.SignalExpress.Shared;
using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;
using Xunit;

namespace Tests
{
	/// <summary>Data viewers (DataView1OrN and the views it holds, graph, table) and the display property dialog.</summary>
	public class DataViewerTests
	{
		static long s_Task = 1100;

		static mxwTask NewTask()=> TaskManager.Manager.GetTask(s_Task++);

		static List<mxwData> Signals(mxwTask task, Guid type, params object[] values)
		{
			mxwBlock block= task.GetBlock(1, "Create Signal", Guid.NewGuid(), Guid.NewGuid(), 0);
			var list= new List<mxwData>();
			for (int i= 0; i < values.Length; i++)
			{
				mxwData d= block.GetData(i, "Dev1_ai" + i, type, Guid.NewGuid(), 0);
				d.Value= values[i];
				list.Add(d);
			}
			return list;
		}

		static DataView1OrN Viewer(Type viewerType, mxwTask task, int width)
		{
			var view= new DataView1OrN { Task= task, Size= new Size(width, 400) };
			view.ViewerType= viewerType;
			return view;
		}

		static List<DataView> Children(DataView1OrN view)=> view.Controls.OfType<DataView>().ToList();

		static T Find<T>(Control parent, string name= null) where T : Control
			=> parent.Controls.Cast<Control>().SelectMany(c=> new[] { c as T }.Concat(new[] { Find<T>(c, name) }))
				.FirstOrDefault(c=> c != null && (name == null || c.Name == name));

		static string Shown(DataView child)=> child is LargeDataView ? child.Text
			: child is mswLED ? Find<Led>(child).Value.ToString() : Find<NumericControl>(child).Value.ToString();

		// Gauges, one per signal as far as they fit, show their signal and share one autoscaled range
		// (widened by new data), also gauges added when the view grows; fewer signals remove gauges,
		// and with none the one gauge left shows no signal.
		[Fact]
		public void GaugesFollowTheSignalsAndShareTheAutoscaledRange()
		{
			mxwTask task= NewTask();
			List<mxwData> signals= Signals(task, Helpers.g_LVDoubleType, 5.0, 10.0, 7.0);
			DataView1OrN view= Viewer(typeof(mswGauge), task, 200);
			view.Info.SetData(signals);
			view.DataChanged();
			Assert.Single(Children(view));
			view.Size= new Size(600, 400);

			List<DataView> gauges= Children(view);
			Assert.Equal(new[] { "Dev1_ai0", "Dev1_ai1", "Dev1_ai2" }, gauges.Select(g=> g.Info.FirstSignalName));
			Assert.Equal(new[] { 5.0, 10.0, 7.0 }, gauges.Select(g=> Find<Gauge>(g).Value));
			Assert.All(gauges, g=> Assert.Equal(new NationalInstruments.UI.Range(0, 6), Find<Gauge>(g).Range));
			view.DataChanged();
			Assert.All(gauges, g=> Assert.Equal(new NationalInstruments.UI.Range(0, 12), Find<Gauge>(g).Range));
			Assert.Equal("10.00", Find<Label>(gauges[1], "m_Digital").Text);

			view.Info.SetData(signals.Take(1).ToList());
			Assert.Single(Children(view));
			view.Info.SetData(new List<mxwData>());
			DataView empty= Children(view).Single();
			Assert.False(empty.Info.HasSignal());
			Assert.Equal("", Find<Label>(empty, "m_Description").Text);
			Assert.Equal("", Find<Label>(empty, "m_Digital").Text);
		}

		[Theory]
		[InlineData(typeof(mswMeter), "2.5", "5")]
		[InlineData(typeof(mswThermometer), "2.5", "5")]
		[InlineData(typeof(mswTank), "2.5", "5")]
		[InlineData(typeof(mswSlideViewer), "2.5", "5")]
		[InlineData(typeof(LargeDataView), "Dev1_ai0: 2.50", "Dev1_ai1: 5.00")]
		[InlineData(typeof(mswLED), "True", "False")]
		public void EachViewerTypeShowsItsSignals(Type viewerType, string first, string second)
		{
			mxwTask task= NewTask();
			bool boolean= viewerType == typeof(mswLED);
			DataView1OrN view= Viewer(viewerType, task, 900);
			view.Info.SetData(boolean ? Signals(task, Helpers.g_LVBooleanType, true, false) : Signals(task, Helpers.g_LVDoubleType, 2.5, 5.0));
			view.DataChanged();
			Assert.Equal(new[] { first, second }, Children(view).Select(Shown));
		}

		// The large display's text takes the largest font that fits its label: 2 points more and the
		// words, stacked one per line, would not fit.
		[Fact]
		public void LargeDisplayTakesTheLargestFontThatFits()
		{
			mxwTask task= NewTask();
			DataView1OrN view= Viewer(typeof(LargeDataView), task, 300);
			view.Info.SetData(Signals(task, Helpers.g_LVDoubleType, 2.5));
			FillLabel label= Find<FillLabel>(view);
			Func<float, bool> fits= size=>
			{
				using (Graphics g= label.CreateGraphics())
				using (var font= new Font(label.Font.FontFamily, size))
				{
					SizeF[] words= label.Text.Split(' ').Select(w=> g.MeasureString(w, font)).ToArray();
					return words.Sum(w=> w.Height) < label.Height - 10 && words.Max(w=> w.Width) < label.Width - 40;
				}
			};
			Assert.True(label.Font.Size > 10);
			Assert.True(fits(label.Font.Size));
			Assert.False(fits(label.Font.Size + 2));
		}

		// A label taken out of its parent no longer follows the parent's size.
		[Fact]
		public void FillLabelOutOfItsParentKeepsItsSize()
		{
			using (var parent= new Panel { Size= new Size(200, 100) })
			{
				var label= new FillLabel();
				parent.Controls.Add(label);
				parent.Controls.Remove(label);
				parent.Size= new Size(300, 150);
				Assert.Equal(new Size(200, 100), label.Size);
			}
		}

		// One plot per waveform signal; signals of other types get none.
		[Fact]
		public void GraphPlotsEachWaveformSignal()
		{
			mxwTask task= NewTask();
			List<mxwData> waves= Signals(task, Helpers.g_LVWaveformType, null, null);
			waves.ForEach(w=> w.Value= w.GetExampleData());
			waves.AddRange(Signals(task, Helpers.g_LVDoubleType, 1.0));
			var graph= new GraphDataView { Task= task };
			graph.Info.SetData(waves);
			graph.DataChanged();
			Assert.Equal(2, graph.Graph.Plots.Count);
		}

		// An empty table shows; then a row per data point: array elements by index, each value in the
		// table's number format.
		[Fact]
		public void TableListsEveryDataPointInItsFormat()
		{
			mxwTask task= NewTask();
			var table= new TableView { Task= task };
			using (var window= new Form())
			{
				window.Show();
				window.Controls.Add(table);
				Assert.Same(window, table.Parent);
				ListView list= Find<ListView>(table);
				((TableViewInfo)table.Info).NumericFormat= new SimpleDoubleMode("F1");
				table.Info.SetData(Signals(task, Helpers.g_LVDoubleArrayType, new[] { 1.0, 2.0, 3.0 }).Concat(Signals(task, Helpers.g_LVDoubleType, 4.0)).ToList());
				Assert.Equal(4, list.VirtualListSize);
				Assert.Equal(new[] { "Dev1_ai0[0]", "Dev1_ai0[1]", "Dev1_ai0[2]", "Dev1_ai0" }, Enumerable.Range(0, 4).Select(i=> list.Items[i].Text));
				Assert.Equal("4.0", list.Items[3].SubItems[1].Text);
			}
			mxwData data; int precision; string name, value;
			Assert.False(table.Info.GetDataFromIndex(4, new SimpleDoubleMode("F1"), out data, out precision, out name, out value));
		}

		// Serialize keeps the settings and the signals by ID; Deserialize finds the signals again in
		// the view's task and the same owning view, or leaves them out when asked to.
		[Fact]
		public void SerializeAndDeserializeRoundTripAViewer()
		{
			mxwTask task= NewTask();
			List<mxwData> signals= Signals(task, Helpers.g_LVDoubleType, 0.5, -0.5);
			DataView1OrN view= Viewer(typeof(mswGauge), task, 600);
			view.Info.SetData(signals);
			var info= (GaugeViewInfo)view.Info;
			info.OwningView= OwningView.GetView(Guid.NewGuid());
			info.DataViewTitle= "Voltages";
			info.DisplayTitle= "Inputs";
			info.AutoScale= false;
			info.Range= new NationalInstruments.UI.Range(-1, 1);
			info.NumericFormat= new ScientificMode("E3");
			info.Font= new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold);
			info.Orientation= Orientation.Horizontal;
			byte[] bytes;
			view.Serialize(out bytes);

			DataView1OrN copy= Viewer(typeof(mswGauge), task, 600);
			copy.Deserialize(bytes, false);
			var copied= (GaugeViewInfo)copy.Info;
			Assert.Equal(signals, copied.Signals.List);
			Assert.Same(info.OwningView, copied.OwningView);
			Assert.Equal(new object[] { "Voltages", "Inputs", false, info.Range, "E3", info.Font, Orientation.Horizontal },
				new object[] { copied.DataViewTitle, copied.DisplayTitle, copied.AutoScale, copied.Range, copied.NumericFormat.ToString(), copied.Font, copied.Orientation });
			Assert.Equal(new[] { "5.000E-1", "-5.000E-1" }, Children(copy).Select(g=> Find<Label>(g, "m_Digital").Text));
			Assert.Equal(Orientation.Horizontal, copy.Orientation);

			DataView1OrN defaults= Viewer(typeof(mswGauge), task, 600);
			defaults.Deserialize(bytes, true);
			Assert.False(defaults.Info.HasSignal());
			Assert.Equal("E3", ((GaugeViewInfo)defaults.Info).NumericFormat.ToString());
		}

		// Bytes that are no view settings are reported to the message sink; the view keeps its settings.
		[Fact]
		public void DeserializingBadBytesIsReportedAndChangesNothing()
		{
			var failures= new List<Exception>();
			var sink= new MessageSink();
			sink.mxwDebugFail += (sender, args)=> failures.Add(args.Exception);
			DataView1OrN view= Viewer(typeof(mswGauge), NewTask(), 600);
			DataViewInfo before= view.Info;
			view.Deserialize(new byte[] { 1, 2, 3 }, false);
			Assert.Single(failures);
			Assert.Same(before, view.Info);
		}

		// A test window on task 5 anew, as TestMain opens each.
		static TestViewers NewTestViewers()
		{
			TaskManager.Manager.ReleaseTask(5);
			return new TestViewers();
		}

		// SetNumSignals holds an update rate of 0 to the timer's 1 ms.
		[Fact]
		public void SetNumSignalsHoldsTheUpdateRateToOneMillisecondAtLeast()
		{
			using (var window= NewTestViewers())
			{
				window.Initialize(new DataView1OrN(), typeof(mswGauge));
				ToolStripItem setNumSignals= window.Controls.OfType<PropertyView>().Single().ContextMenuStrip.Items["setNumSignalsToolStripMenuItem"];
				OptionsAndMyStepsTests.InDialog<subViewerAddSignal>(setNumSignals.PerformClick, dlg=>
				{
					Find<NumericEdit>(dlg, "m_UpdateRate").Value= 0;
					Find<Button>(dlg, "m_OK").PerformClick();
				});
				var timer= (Timer)typeof(TestViewers).GetField("m_UpdateTimer", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(window);
				Assert.Equal(1, timer.Interval);
				timer.Stop();
			}
		}

		// The settings' Save Properties command, as a property grid finds it, makes them the defaults
		// of the next viewer the test window creates, and writes them to the settings file.
		[Fact]
		public void SavePropertiesMakesTheDefaultsOfTheNextViewer()
		{
			string file= System.IO.Path.Combine(System.IO.Path.GetTempPath(), "t.tmp");
			System.IO.File.Delete(file);
			using (var window= NewTestViewers())
			{
				window.Initialize(new DataView1OrN(), typeof(mswTank));
				var info= (NumericViewInfo)window.Controls.OfType<DataView1OrN>().Single().Info;
				info.NumericFormat= new SimpleDoubleMode("F4");
				var commands= (IMenuCommandService)((IComponent)info).Site.GetService(typeof(IMenuCommandService));
				commands.Verbs.Cast<DesignerVerb>().Single().Invoke();
				Assert.True(System.IO.File.Exists(file));

				window.Initialize(new DataView1OrN(), typeof(mswTank));
				Assert.Equal("F4", ((NumericViewInfo)window.Controls.OfType<DataView1OrN>().Single().Info).NumericFormat.ToString());
			}
		}

		[Theory]
		[InlineData(typeof(mswGauge), "TitleTabPage NumericFormatTabPage ScalarTabPage")]
		[InlineData(typeof(mswSlideViewer), "TitleTabPage NumericFormatTabPage ScalarTabPage")]
		[InlineData(typeof(LargeDataView), "TitleTabPage NumericFormatTabPage LargeDisplayTabPage")]
		[InlineData(typeof(mswLED), "TitleTabPage LEDTabPage")]
		[InlineData(typeof(TableView), "TitleTabPage NumericFormatTabPage")]
		[InlineData(typeof(GraphDataView), "TitleTabPage")]
		public void PropertyDialogShowsThePagesOfTheView(Type viewType, string pages)
		{
			DataView view= viewType == typeof(TableView) || viewType == typeof(GraphDataView)
				? (DataView)Activator.CreateInstance(viewType) : Viewer(viewType, NewTask(), 600);
			using (var dialog= new PropertyDlg(view))
				Assert.Equal(pages, string.Join(" ", Find<TabControl>(dialog).TabPages.Cast<TabPage>().Select(p=> p.Controls[0].GetType().Name)));
		}

		// Changes made in the dialog reach the gauges: the number format, signal name shown, titles.
		[Fact]
		public void PropertyDialogChangesReachTheGauges()
		{
			mxwTask task= NewTask();
			DataView1OrN view= Viewer(typeof(mswGauge), task, 600);
			view.Info.SetData(Signals(task, Helpers.g_LVDoubleType, 2.5, 5.0));
			view.Info.OwningView= OwningView.GetView(Guid.NewGuid());
			using (var dialog= new PropertyDlg(view))
			{
				Find<NumericUpDown>(dialog, "digitsNumeric").Value= 3;
				Find<ListBox>(dialog, "typeListBox").SelectedIndex= 0;
				Assert.Equal(new[] { "2.500", "5.000" }, Children(view).Select(g=> Find<Label>(g, "m_Digital").Text));

				Find<CheckBox>(dialog, "showSignalName").Checked= false;
				Assert.All(Children(view), g=> Assert.Equal(0, Find<Label>(g, "m_Description").Height));

				TextBox title= Find<TextBox>(dialog, "dataViewTitle");
				title.Text= "Voltages";
				typeof(Control).GetMethod("OnLostFocus", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(title, new object[] { EventArgs.Empty });
				Assert.Equal("Voltages", view.Info.OwningView.Name);
			}
		}

		// The slide's orientation turns the slides and stacks them; an LED's text stops sizing itself.
		[Fact]
		public void PropertyDialogOrientationAndTextSizeReachTheViews()
		{
			mxwTask task= NewTask();
			DataView1OrN slides= Viewer(typeof(mswSlideViewer), task, 600);
			slides.Info.SetData(Signals(task, Helpers.g_LVDoubleType, 1.0, 2.0));
			using (var dialog= new PropertyDlg(slides))
				Find<ListBox>(dialog, "orientationListBox").SelectedIndex= 1;
			Assert.Equal(Orientation.Horizontal, slides.Orientation);
			Assert.All(Children(slides), s=> Assert.Equal(NumericScalePosition.Left, Find<Slide>(s).ScalePosition));

			DataView1OrN leds= Viewer(typeof(mswLED), task, 600);
			leds.Info.SetData(Signals(task, Helpers.g_LVBooleanType, true));
			using (var dialog= new PropertyDlg(leds))
				Find<CheckBox>(dialog, "autoSizeText").Checked= false;
			Assert.False(Find<FillLabel>(Children(leds)[0]).AutoFont);
		}

		// CreateFormatMode and ParseNumericFormatMode undo each other for every kind the dialog lists;
		// an engineering format with multiples of 3 writes powers of ten, without it SI prefixes.
		[Fact]
		public void NumericFormatsAreCreatedAndParsedBackAlike()
		{
			foreach (string kind in new[] { "SimpleDoubleMode", "ScientificMode", "EngineeringMode", "GenericFormatMode", "HexadecimalMode", "BinaryMode" })
				foreach (bool multipleOf3 in new[] { false, true })
				{
					string type; decimal digits; bool parsedMultipleOf3;
					DataViewInfo.ParseNumericFormatMode(DataViewInfo.CreateFormatMode(kind, 3, multipleOf3), out type, out digits, out parsedMultipleOf3);
					Assert.Equal(new object[] { kind, 3m, multipleOf3 && kind == "EngineeringMode" }, new object[] { type, digits, parsedMultipleOf3 });
				}
			var value= new NumericFormatModeArgs(1234.5, NumericFormatState.Default);
			Assert.Equal("1.23E3", DataViewInfo.CreateFormatMode("EngineeringMode", 2, true).FormatValue(null, value));
			Assert.Equal("1.23k", DataViewInfo.CreateFormatMode("EngineeringMode", 2, false).FormatValue(null, value));
			Assert.Throws<ArgumentException>(()=> DataViewInfo.CreateFormatMode("OctalMode", 2, false));
		}

		// The format page reads the format it is opened on back into the same format.
		[Theory]
		[InlineData("F3")]
		[InlineData("E3")]
		[InlineData("EE3")]
		[InlineData("s3")]
		[InlineData("G3")]
		[InlineData("X3")]
		[InlineData("B3")]
		public void FormatPageKeepsTheFormatItOpensOn(string format)
		{
			var table= new TableView();
			var info= (TableViewInfo)table.Info;
			info.NumericFormat= (NumericFormatMode)TypeDescriptor.GetConverter(typeof(NumericFormatMode)).ConvertFrom(format);
			using (new NumericFormatTabPage(table))
				Assert.Equal(format, info.NumericFormat.ToString());
		}

		[Fact]
		public void FormatPageRefusesAViewWithoutNumbers()
		{
			var error= Assert.Throws<Exception>(()=> new NumericFormatTabPage(new GraphDataView()));
			Assert.Contains("invalid dataView.Info", error.Message);
		}

		// A repaint of part of the error list's drop-down button draws there what a full paint draws:
		// the glyph keeps its place at the button's right edge.
		[Fact]
		public void DropDownButtonGlyphStaysInPlaceInAPartialRepaint()
		{
			using (var button= new DropDownButton { Size= new Size(100, 24) })
			{
				Func<Rectangle, Bitmap> paint= clip=>
				{
					var bitmap= new Bitmap(100, 24);
					using (Graphics g= Graphics.FromImage(bitmap))
					{
						g.SetClip(clip);
						typeof(Control).GetMethod("OnPaint", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(button, new object[] { new PaintEventArgs(g, clip) });
					}
					return bitmap;
				};
				var part= new Rectangle(40, 0, 50, 24);
				Bitmap full= paint(button.ClientRectangle), partial= paint(part);
				var points= Enumerable.Range(part.Left, part.Width).SelectMany(x=> Enumerable.Range(part.Top, part.Height).Select(y=> new Point(x, y)));
				Assert.DoesNotContain(points, p=> full.GetPixel(p.X, p.Y) != partial.GetPixel(p.X, p.Y));
			}
		}
	}
}
