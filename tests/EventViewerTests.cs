/*
 * Reaches named child controls and non-public members by reflection and docks each viewer in a
 * shown form before feeding it events. The list, the summary and the error tree are rendered as
 * strings, so each assertion fixes the order and the filters. The tests follow the event list
 * through ordering, trimming to LogSize, inverting and filtering by type or by title. The error
 * list is filled with its demo nodes by the first item of its context menu, then its kind buttons,
 * its source drop-down and its selection after a new node list are checked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NationalInstruments.SignalExpress.Plugins;
using Xunit;

namespace Tests
{
	// Part 008: the event viewer and its log form (N1), the error list (N2).
	public class EventViewerTests
	{
		static T Find<T>(Control parent, string name) where T : Control
		{
			// Searches all descendants and takes the first match; a missing name throws on the [0]
			// index.
			return (T)parent.Controls.Find(name,true)[0];
		}

		static object Call(object target, string method, params object[] args)
		{
			Type type= target.GetType();
			// Climbs the base types until one declares or inherits a method of that name at any
			// visibility. If none does, the type becomes null and the next GetMethod throws.
			while (type.GetMethod(method,BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public) == null)
				type= type.BaseType;
			return type.GetMethod(method,BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target,args);
		}

		static T Field<T>(object target, Type type, string name)
		{
			// GetField with these flags does not find a private field of a base class, so the type
			// that declares the field is passed in.
			return (T)type.GetField(name,BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
		}

		static EventItem Item(int id, EventType type, string time, string tag, string details, MsgType msg= MsgType.mxwMsgTypeTextString, long source= 1)
		{
			return new EventItem(id,source,type,time,"DAQ",tag,details,msg);
		}

		// The viewer in a shown window, as the host docks it.
		static T Host<T>(Form form, params EventItem[] items) where T : EventViewer, new()
		{
			var viewer= new T { Dock= DockStyle.Fill };
			form.Controls.Add(viewer);
			// ParentWnd is set before the form is shown; the details window is later owned by this
			// form.
			viewer.ParentWnd= form.Handle;
			form.Show();
			viewer.AddEvents(items.ToList());
			return viewer;
		}

		// Each visible row as its columns joined by '|', top row first.
		static string Rows(EventViewer viewer)
		{
			var list= Find<ListView>(viewer,"m_ListView");
			// The list is virtual, so the rows are counted by VirtualListSize and fetched one
			// index at a time.
			return string.Join(",",Enumerable.Range(0,list.VirtualListSize)
				.Select(i => string.Join("|",list.Items[i].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))));
		}

		static string Titles(EventViewer viewer)
		{
			var list= Find<ListView>(viewer,"m_ListView");
			return string.Join(",",Enumerable.Range(0,list.VirtualListSize).Select(i => ((EventItem)list.Items[i].Tag).Title));
		}

		static string Summary(EventViewer viewer)
		{
			// Subitem 1 is the title and subitem 2 its count; an unchecked title is marked " off".
			return string.Join(",",Find<ListView>(viewer,"m_SummaryView").Items.Cast<ListViewItem>()
				.Select(i => i.SubItems[1].Text+"="+i.SubItems[2].Text+(i.Checked ? "" : " off")));
		}

		static EventItem[] Sample()
		{
			// Five events, one hour apart, oldest first. Two share the title "Alarm!" (alarm on
			// and alarm off), and the last holds HTML details.
			return new[]{
				Item(1,EventType.mxwEventWarning,"11/14/2006 10:00:00","Crazy Warning","Long\nwarning"),
				Item(2,EventType.mxwEventInfo,"11/14/2006 11:00:00","Important Info!","Info"),
				Item(3,EventType.mxwEventAlarm,"11/14/2006 12:00:00","Alarm!","Alarm on"),
				Item(4,EventType.mxwEventAlarmOff,"11/14/2006 13:00:00","Alarm!","Alarm off"),
				Item(5,EventType.mxwEventInfo,"11/14/2006 14:00:00","More info","<p>Some <b>bold</b> &amp; more</p>",MsgType.mxwMsgTypeHTMLString)};
		}

		[Fact]
		public void EventViewerListsEventsNewestFirstAndShowsAnEventsDetailsOverItsOwner()
		{
			using (var form= new Form { Size= new System.Drawing.Size(800,500) })
			{
				EventViewer viewer= Host<EventViewer>(form,Sample());
				Assert.Equal("More info,Alarm!,Alarm!,Important Info!,Crazy Warning",Titles(viewer));
				Assert.StartsWith("Information|11/14/2006 14:00:00|DAQ|More info",Rows(viewer));
				var list= Find<ListView>(viewer,"m_ListView");
				// The columns fill the list's client width exactly.
				Assert.Equal(list.ClientSize.Width,list.Columns.Cast<ColumnHeader>().Sum(c => c.Width));

				list.SelectedIndices.Add(0);
				viewer.ViewProperties();
				var details= Field<EventDetails>(viewer,typeof(EventViewer),"m_DetailsWnd");
				Assert.True(details.Visible);
				Assert.Same(form,details.Owner);
				// The details window is centred over the form horizontally: its left edge is
				// form.X + (form.Width − details.Width) / 2.
				Assert.Equal(form.Bounds.X+(form.Width-details.Width)/2,details.Left);
				// HTML details are shown as plain text, with the tags removed and &amp; turned
				// back into &.
				Assert.Equal("Some bold & more",Find<RichTextBox>(details,"m_TextBox").Text);

				Assert.StartsWith("Type\tTime\tSource\tTitle\tDetails\t\r\n"
					+"Information\t11/14/2006 14:00:00\tDAQ\tMore info\t(These details cannot be copied as text.)\t\r\n",
					(string)Call(viewer,"GetAllEventsClipboardText"));
				details.Dispose();
			}
		}

		// An event built through its properties has no source: its row and its copy show an empty one.
		[Fact]
		public void EventWithoutSourceListsAndCopiesWithAnEmptySource()
		{
			using (var form= new Form())
			{
				var item= new EventItem{ ID= 7,Type= EventType.mxwEventInfo,Timestamp= "11/14/2006 10:00:00",Tag= "Bare",Details= "No source",MsgType= MsgType.mxwMsgTypeTextString };
				EventViewer viewer= Host<EventViewer>(form,item);
				Assert.Equal("Information|11/14/2006 10:00:00||Bare",Rows(viewer));
				Assert.EndsWith("\r\nInformation\t11/14/2006 10:00:00\t\tBare\tNo source\t\r\n",(string)Call(viewer,"GetAllEventsClipboardText"));
			}
		}

		[Fact]
		public void LogEventViewerShowsLoggedEventsOldestFirstWithTheirDetails()
		{
			using (var form= new Form())
			{
				LogEventViewer log= Host<LogEventViewer>(form,Sample()[0],Sample()[1]);
				// The log shows Type, Time and Details, oldest first, with the details raw,
				// newline included.
				Assert.Equal("Warning|11/14/2006 10:00:00|Long\nwarning,Information|11/14/2006 11:00:00|Info",Rows(log));
			}
		}

		// Only the newest LogSize events stay: a smaller size trims at once when more rows show,
		// otherwise at the next add; the counts and the summary follow the trimmed log.
		[Fact]
		public void LogSizeKeepsTheNewestEventsAndRecountsThem()
		{
			using (var form= new Form())
			{
				EventViewer viewer= Host<EventViewer>(form,Sample());
				viewer.LogSize= 3;
				Assert.Equal("More info,Alarm!,Alarm!",Titles(viewer));
				// Alarm and alarm-off events count together, so both Alarm! events give "2
				// Alarms".
				Assert.Equal("2 Alarms",viewer.GetNumTypeString(EventType.mxwEventAlarm));
				Assert.Equal("0 Warnings",viewer.GetNumTypeString(EventType.mxwEventWarning));
				Assert.Equal("Alarm!=2,More info=1",string.Join(",",Summary(viewer).Split(',').OrderBy(s => s)));

				viewer.ViewOnly= EventType.mxwEventInfo;
				// Of the three kept events only "More info" is information, so it is the only row.
				// Showing all types again gives two rows, which trims the log to "More info,
				// Alarm!", and the next add pushes out the older Alarm!.
				viewer.LogSize= 2;
				Assert.Equal("More info",Titles(viewer));
				viewer.ViewOnly= EventType.mxwEventAll;
				Assert.Equal("More info,Alarm!",Titles(viewer));
				viewer.AddEvents(new List<EventItem>{ Item(6,EventType.mxwEventError,"11/14/2006 15:00:00","Bad","Error") });
				Assert.Equal("Bad,More info",Titles(viewer));
			}
		}

		[Fact]
		public void InvertListTurnsTheRowOrderAround()
		{
			using (var form= new Form())
			{
				EventViewer viewer= Host<EventViewer>(form,Sample());
				viewer.InvertList= true;
				Assert.Equal("Crazy Warning,Important Info!,Alarm!,Alarm!,More info",Titles(viewer));
				// Early (09:00) is the oldest timestamp, and it appears first while inverted and
				// last otherwise, so rows follow the timestamps rather than the order of adding.
				viewer.AddEvents(new List<EventItem>{ Item(6,EventType.mxwEvent,"11/14/2006 09:00:00","Early","Event") });
				Assert.Equal("Early,Crazy Warning,Important Info!,Alarm!,Alarm!,More info",Titles(viewer));
				viewer.InvertList= false;
				Assert.Equal("More info,Alarm!,Alarm!,Important Info!,Crazy Warning,Early",Titles(viewer));
			}
		}

		// The view-only menu hides types (one entry for both alarm types), the summary hides
		// titles; both together can hide every event, and Clear empties list, counts and summary.
		[Fact]
		public void TypeFiltersAndSummaryTitlesHideEvents()
		{
			using (var form= new Form())
			{
				EventViewer viewer= Host<EventViewer>(form,Sample());
				viewer.ShowSummary= true;
				var menu= Field<ToolStripMenuItem>(viewer,typeof(EventViewer),"m_ViewOnlyMenuItem");
				ToolStripItem alarms= menu.DropDownItems["m_AlarmsMenuItem"], infos= menu.DropDownItems["m_InfoMenuItem"];
				alarms.PerformClick();
				Assert.Equal("More info,Important Info!,Crazy Warning",Titles(viewer));
				// The alarms entry clears both the alarm and the alarm-off bits.
				Assert.Equal(EventType.mxwEventAll & ~(EventType.mxwEventAlarm | EventType.mxwEventAlarmOff),viewer.ViewOnly);

				ListView summary= Find<ListView>(viewer,"m_SummaryView");
				summary.Items.Cast<ListViewItem>().First(i => i.SubItems[1].Text == "Crazy Warning").Checked= false;
				// Pending messages are processed before the list is read again.
				Application.DoEvents();
				Assert.Equal("More info,Important Info!",Titles(viewer));
				Assert.Contains("Crazy Warning=1 off",Summary(viewer));

				// With information and alarms hidden and Crazy Warning's title unchecked, no event
				// is left.
				infos.PerformClick();
				Assert.Equal("",Titles(viewer));
				Assert.False(((ToolStripMenuItem)infos).Checked);
				alarms.PerformClick();
				// Turning alarms back on shows only the two alarms, since information stays hidden
				// and the warning's title stays off.
				Assert.Equal("Alarm!,Alarm!",Titles(viewer));

				viewer.Clear();
				Assert.Equal("",Titles(viewer));
				// Clear also empties the summary and the counts; the next add starts the summary
				// again at 1.
				Assert.Equal("",Summary(viewer));
				Assert.Equal("0 Information",viewer.GetNumTypeString(EventType.mxwEventInfo));
				viewer.AddEvents(new List<EventItem>{ Sample()[0] });
				Assert.Equal("Crazy Warning=1",Summary(viewer));
			}
		}

		[Fact]
		public void SummaryCountsEventsPerTitleAndTypeCountsSpeakSingularOrPlural()
		{
			using (var form= new Form())
			{
				EventViewer viewer= Host<EventViewer>(form,Sample());
				Assert.Equal("Alarm!=2,Crazy Warning=1,Important Info!=1,More info=1",string.Join(",",Summary(viewer).Split(',').OrderBy(s => s)));
				Assert.Equal("2 Alarms",viewer.GetNumTypeString(EventType.mxwEventAlarmOff));
				// Information has no plural form, while the other types take an "s" unless the
				// count is 1.
				Assert.Equal("2 Information",viewer.GetNumTypeString(EventType.mxwEventInfo));
				Assert.Equal("1 Warning",viewer.GetNumTypeString(EventType.mxwEventWarning));
				Assert.Equal("0 Errors",viewer.GetNumTypeString(EventType.mxwEventError));
				// mxwEventAll names no single type, so its text is empty.
				Assert.Equal("",viewer.GetNumTypeString(EventType.mxwEventAll));
			}
		}

		static ErrorViewDlg DemoErrorList(List<long> sources)
		{
			var dlg= new ErrorViewDlg();
			// The non-public Debug flag is set before the first context-menu item is clicked; that
			// click fills the list with its demo nodes.
			typeof(ErrorViewDlg).GetProperty("Debug",BindingFlags.Instance | BindingFlags.NonPublic).SetValue(dlg,true);
			dlg.ErrorView.GoToItemSource+= delegate(object sender, long source) { sources.Add(source); };
			dlg.Show();
			dlg.ErrorView.ContextMenuStrip.Items[0].PerformClick();
			return dlg;
		}

		static string Nodes(ErrorView view)
		{
			return string.Join(",",Find<TreeView>(view,"m_TreeView").Nodes.Cast<TreeNode>().Select(n => n.Text));
		}

		static string Buttons(ErrorView view)
		{
			return string.Join(",",Find<ToolStrip>(view,"m_ToolStrip").Items.OfType<ToolStripButton>().Select(b => b.Text));
		}

		[Fact]
		public void ErrorListShowsItsDemoNodesWithDetailsAndGoesToTheSource()
		{
			var sources= new List<long>();
			using (ErrorViewDlg dlg= DemoErrorList(sources))
			{
				ErrorView view= dlg.ErrorView;
				var tree= Find<TreeView>(view,"m_TreeView");
				Assert.Equal("Crazy Warning,Important Info!,More info,SuperBad Error",Nodes(view));
				// Each kind button shows its count, in the singular for 1.
				Assert.Equal("1 Error,1 Warning,2 Messages",Buttons(view));
				Assert.Equal("Crazy Warning",tree.SelectedNode.Text);
				Assert.Equal("This is a long details string.\nIt goes on several line",Find<RichTextBox>(view,"m_TextBox").Text);

				tree.SelectedNode= tree.Nodes[3];
				Assert.Equal("Error batman!\nERROR!",Find<RichTextBox>(view,"m_TextBox").Text);
				// A double-click on the error reports no source.
				Call(view,"m_TreeView_DoubleClick",tree,EventArgs.Empty);
				Assert.Empty(sources);

				tree.SelectedNode= tree.Nodes[0];
				Call(view,"m_TreeView_DoubleClick",tree,EventArgs.Empty);
				var show= Find<DropDownButton>(view,"m_ShowError");
				// The warning's Show button becomes a drop-down offering two sources. The sources
				// collected end as 17 and then 72, the last from picking "Create Signal".
				Assert.True(show.IsDropDown);
				Call(show,"OnClick",EventArgs.Empty);
				Assert.Equal("DAQ,Create Signal",string.Join(",",show.Items.Cast<ToolStripItem>().Select(i => i.Text)));
				Call(view,"m_ShowError_ItemClicked",show,new ToolStripItemClickedEventArgs(show.Items[1]));
				Assert.Equal(new long[]{ 17,72 },sources);
			}
		}

		// Each kind button hides or shows its nodes; shown again they return to their places, and
		// a new node list keeps the selected item while Clear empties the list and its counts.
		[Fact]
		public void ErrorListKindButtonsHideTheirNodes()
		{
			using (ErrorViewDlg dlg= DemoErrorList(new List<long>()))
			{
				ErrorView view= dlg.ErrorView;
				ToolStripItemCollection buttons= Find<ToolStrip>(view,"m_ToolStrip").Items;
				// Hiding messages leaves only the warning and the error.
				buttons["m_Information"].PerformClick();
				Assert.Equal("Crazy Warning,SuperBad Error",Nodes(view));
				buttons["m_Errors"].PerformClick();
				buttons["m_Warnings"].PerformClick();
				Assert.Equal("",Nodes(view));
				// With every node hidden, the show-source button is disabled.
				Assert.False(Find<DropDownButton>(view,"m_ShowError").Enabled);
				buttons["m_Errors"].PerformClick();
				buttons["m_Information"].PerformClick();
				// Nodes shown again go back to their places in the list, not to its end.
				Assert.Equal("Important Info!,More info,SuperBad Error",Nodes(view));
				buttons["m_Warnings"].PerformClick();
				Assert.Equal("Crazy Warning,Important Info!,More info,SuperBad Error",Nodes(view));

				var tree= Find<TreeView>(view,"m_TreeView");
				tree.SelectedNode= tree.Nodes[3];
				view.SetNodes(new List<TreeNode>{ view.CreateNode(Item(9,EventType.mxwEventInfo,"","Other","x")),
					view.CreateNode(Item(10,EventType.mxwEventError,"","SuperBad Error","<P>Error batman!</P><P>ERROR!</P>")) });
				// The new list has a node with the selected node's text, and that node stays
				// selected; the counts are recounted from the two new nodes.
				Assert.Equal("SuperBad Error",tree.SelectedNode.Text);
				Assert.Equal("1 Error,0 Warnings,1 Message",Buttons(view));
				view.Clear();
				Assert.Equal("",Nodes(view));
				Assert.Equal("0 Errors,0 Warnings,0 Messages",Buttons(view));
			}
		}
	}
}
