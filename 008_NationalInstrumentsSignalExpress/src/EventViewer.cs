/*
 * A Windows Forms control that keeps a capped log of EventItem objects and shows them in a
 * virtual-mode list, with an optional summary pane that groups events by title. AddEvents moves
 * each batch onto the UI thread and stores it in m_Events, which holds every kept event. Events
 * that pass both the type mask and their title's summary checkbox also go into m_VisibleEvents.
 * The list never holds rows itself: it asks for them by index, and GetItemForIndex maps each index
 * onto m_VisibleEvents, reversed when InvertList is set. Changing the type mask, the log size, the
 * inversion or a summary checkbox calls RefreshView, which empties the stores and replays the kept
 * events through AddEvents, so counts, rows and summary are all rebuilt. Subclasses can override
 * columns, menu contents, row construction and filtering.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;
using Resources = NationalInstruments.SignalExpress.Plugins.Properties.Resources;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins
{
    /// <summary>
    /// A user control for displaying events.
    /// </summary>
    public class EventViewer : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Cap on how many events are kept. It is checked only after a whole batch has been added,
        /// so m_Events can exceed it until RefreshView trims the batch back.
        /// </summary>
        int m_LogSize = 1024;
        private System.Windows.Forms.ListView m_ListView;
        private System.Windows.Forms.ImageList m_ImageList;
        private System.Windows.Forms.ContextMenuStrip m_ContextMenu;
        private System.Windows.Forms.ToolStripMenuItem m_ClearLogMenu;
        protected System.Windows.Forms.ToolStripMenuItem m_ViewOnlyMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_ErrorsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_WarningsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_DataLossMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_AlarmsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_InfoMenuItem;
        private EventType m_ViewOnly;
        private System.Windows.Forms.ToolStripMenuItem m_EventMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_PropertiesMenu;
        private System.Windows.Forms.ToolStripMenuItem m_ViewEventSourceMenu;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        protected System.Windows.Forms.ToolStripMenuItem m_CopyParent;
        private System.Windows.Forms.ToolStripMenuItem m_CopyAllEvents;
        private System.Windows.Forms.ToolStripMenuItem m_CopySelectedEvent;
        /// <summary>
        /// Every kept event, keyed by itself, so the SortedList orders events by EventItem's own
        /// comparison. Adding an item that compares equal to one already present makes
        /// SortedList.Add throw.
        /// </summary>
        private SortedList<EventItem, EventItem> m_Events = new SortedList<EventItem, EventItem>();
        /// <summary>
        /// The subset of m_Events that passed ShouldAddItem, in the same order; virtual list
        /// indices refer to positions in this list.
        /// </summary>
        private SortedList<EventItem, EventItem> m_VisibleEvents = new SortedList<EventItem, EventItem>();
        private EventDetails m_DetailsWnd;
        private EventItem m_RightClickItem;
        private System.Windows.Forms.ListView m_SummaryView;
        private System.Windows.Forms.SplitContainer m_SplitContainer;
        private nint m_Parent;
        private System.Windows.Forms.Label m_SummaryLabel;
        private System.Windows.Forms.Label m_EventsLabel;
        /// <summary>
        /// Events grouped by Title. The first event in each group supplies the type and icon of
        /// that title's summary row, and the group size is shown as its count.
        /// </summary>
        private DictionaryList<string, EventItem> m_SummaryList = new DictionaryList<string, EventItem>();
        /// <summary>
        /// Per-title checkbox state. A title is set to true when first seen. RefreshView keeps this
        /// dictionary, so unchecked titles stay hidden across rebuilds; only Clear empties it.
        /// </summary>
        private Dictionary<string, bool> m_SummaryListVisible = new Dictionary<string, bool>();
        private bool m_HasSummary;
        /// <summary>
        /// Per-type counters. They count every added event, hidden or not, and are used for the
        /// menu labels and GetNumTypeString.
        /// </summary>
        private int m_NumErrors;
        private int m_NumWarnings;
        private int m_NumDataLoss;
        private int m_NumAlarms;
        private int m_NumInfos;
        private int m_NumEvents;
        /// <summary>
        /// Set to null whenever DoAddEvents resizes the list, so that rows built for an earlier set
        /// of visible events are not served again.
        /// </summary>
        private ListViewItem[] myCache; //array to cache items for the virtual list
        private int firstItem; //stores the index of the first item in the cache 
        
        public EventViewer() 
        {
            // Creates the child controls; every line below relies on them existing.
            InitializeComponent();

            // Create the events details wnd.
            m_DetailsWnd = new EventDetails();

            m_ErrorsMenuItem.Image = m_ImageList.Images["Error"];
            // Each filter menu item's Tag holds the EventType bits it toggles;
            // m_ViewOnly_ItemClicked ORs them into or clears them from the mask.
            m_ErrorsMenuItem.Tag = EventType.mxwEventError;
            m_WarningsMenuItem.Image = m_ImageList.Images["Warning"];
            m_WarningsMenuItem.Tag = EventType.mxwEventWarning;
            m_DataLossMenuItem.Image = m_ImageList.Images["DataLoss"];
            m_DataLossMenuItem.Tag = EventType.mxwEventDataLoss;
            m_AlarmsMenuItem.Image = m_ImageList.Images["Alarm"];
            // A single menu entry covers both alarm kinds, so its tag carries both bits and
            // toggling it shows or hides both.
            m_AlarmsMenuItem.Tag = EventType.mxwEventAlarm | EventType.mxwEventAlarmOff;
            m_InfoMenuItem.Image = m_ImageList.Images["Info"];
            m_InfoMenuItem.Tag = EventType.mxwEventInfo;
            m_EventMenuItem.Image = m_ImageList.Images["Event"];
            m_EventMenuItem.Tag = EventType.mxwEvent;
            // Starts with every type shown, which matches the designer setting every filter item
            // to checked.
            m_ViewOnly = EventType.mxwEventAll;
            Icon clipboardIcon = Resources.IDI_CLIPBOARD;
            m_CopyParent.Image = clipboardIcon.ToBitmap();

            m_SummaryLabel.Text = Resources.IDS_SUMMARY;
            m_EventsLabel.Text = Resources.IDS_EVENTS;
            // Virtual calls from the constructor: a subclass override runs before the subclass's
            // own constructor body has run.
            AddColumns();
            InitializeContextMenu();
            // m_HasSummary is still false here, so the summary panel starts collapsed.
            DoHasSummaryChanged();

            // In virtual mode the list only knows VirtualListSize and asks for rows through the
            // two handlers below, so VirtualListSize must track m_VisibleEvents.Count.
            m_ListView.VirtualMode = true;
            m_ListView.RetrieveVirtualItem +=new RetrieveVirtualItemEventHandler(m_ListView_RetrieveVirtualItem);
            m_ListView.CacheVirtualItems +=new CacheVirtualItemsEventHandler(m_ListView_CacheVirtualItems);

            m_SummaryView.ItemCheck += new ItemCheckEventHandler(m_SummaryView_ItemCheck);
            m_ContextMenu.Opening += new CancelEventHandler(m_ContextMenu_Opening);
        }

        /// <summary>
        /// Only affects the index mapping in GetItemForIndex; the setter rebuilds so the rows are
        /// fetched again in the new order.
        /// </summary>
        bool m_InvertList;
        /// <summary>
        /// The property to invert the order of events in the viewer so recent events are at the bottom.
        /// </summary>
        public bool InvertList
        {
            get
            {
                return m_InvertList;
            }
            set
            {
                if (m_InvertList != value)
                {
                    m_InvertList = value;
                    RefreshView();
                }
            }
        }

        /// <summary>
        /// Control.Invoke is synchronous, so a caller on a worker thread waits until the batch has
        /// been added on the UI thread.
        /// </summary>
        public void AddEvents(List<EventItem> items)
        {      
            if(!InvokeRequired)
            {
                DoAddEvents(items);
            }
            else
            {
                this.Invoke((Func)delegate
                {
                    DoAddEvents(items);
                });
            }
        }

        /// <summary>
        /// Files each item into the full store, its title group and, if it passes the filters, the
        /// visible store, then updates the list size and summary once per batch.
        /// </summary>
        private void DoAddEvents(List<EventItem> items)
        {
            foreach (EventItem item in items)
            {
                m_Events.Add(item, item);
                m_SummaryList.AddItem(item.Title, item);
                // This must come before ShouldAddItem, which reads this dictionary by title and
                // would throw KeyNotFoundException for a title it has not seen.
                if (!m_SummaryListVisible.ContainsKey(item.Title))
                {
                    m_SummaryListVisible.Add(item.Title, true);
                }
                if (ShouldAddItem(item))
                {
                    m_VisibleEvents.Add(item, item);
                }
                AddToCount(item);
            }
            // Example: LogSize 1024, 1020 kept and 10 added gives 1030, so RefreshView keeps the
            // first 1024 in sort order and replays them. The replay is within the cap and takes
            // the else branch.
            if (m_Events.Count > m_LogSize) // Limit the log to the maximum size.
            {
                RefreshView();
            }
            else
            {
            
                // The visible set changed, so cached rows may point at the wrong events.
                myCache = null;
                // When the count is unchanged, resetting through 0 makes the list discard and
                // request its rows again instead of keeping the old ones.
                if (m_ListView.VirtualListSize == m_VisibleEvents.Count)
                    m_ListView.VirtualListSize = 0;

                m_ListView.VirtualListSize = m_VisibleEvents.Count;
                // Rebuilds every summary row, so the counts include this batch.
                RefreshSummaryView();
            }
            
        }


        /// <summary>
        /// Matches exact values only. A Type that combines several flags, or one not listed,
        /// changes no counter. Alarm and AlarmOff share one counter.
        /// </summary>
        private void AddToCount(EventItem item)
        {
            switch (item.Type)
            {
                case EventType.mxwEventInfo:
                    m_NumInfos++;
                    break;
                case EventType.mxwEventDataLoss:
                    m_NumDataLoss++;
                    break;
                case EventType.mxwEventWarning:
                    m_NumWarnings++;
                    break;
                case EventType.mxwEventAlarm:
                case EventType.mxwEventAlarmOff:
                    m_NumAlarms++;
                    break;
                case EventType.mxwEventError:
                    m_NumErrors++;
                    break;
                case EventType.mxwEvent:
                    m_NumEvents++;
                    break;
            }
        }

        /// <summary>
        /// Gets number and type formatted into a string for display.
        /// </summary>
        /// <param name="type">The event type to get the number of.</param>
        /// <returns>The number and type formatted into a string for display.</returns>
        public string GetNumTypeString(EventType type)
        {
            // Stays empty for any type not handled below. AlarmOff reports the combined alarm
            // count.
            string ret = "";
            switch (type)
            {
                case EventType.mxwEventInfo:
                    ret = FormatNumericString(m_NumInfos,
                        Resources.IDS_SINGLE_INFO,
                        Resources.IDS_PLURAL_INFOS);
                    break;
                case EventType.mxwEventDataLoss:
                    ret = FormatNumericString(m_NumDataLoss,
                        Resources.IDS_SINGLE_DATALOSS,
                        Resources.IDS_PLURAL_DATALOSS);
                    break;
                case EventType.mxwEventWarning:
                    ret = FormatNumericString(m_NumWarnings,
                        Resources.IDS_SINGLE_WARNING,
                        Resources.IDS_PLURAL_WARNINGS);
                    break;
                case EventType.mxwEventAlarm:
                case EventType.mxwEventAlarmOff:
                    ret = FormatNumericString(m_NumAlarms,
                        Resources.IDS_SINGLE_ALARM,
                        Resources.IDS_PLURAL_ALARMS);
                    break;
                case EventType.mxwEventError:
                    ret = FormatNumericString(m_NumErrors,
                        Resources.IDS_SINGLE_ERROR,
                        Resources.IDS_PLURAL_ERRORS);
                    break;
                case EventType.mxwEvent:
                    ret = FormatNumericString(m_NumEvents,
                        Resources.IDS_SINGLE_EVENT,
                        Resources.IDS_PLURAL_EVENTS);
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Empties everything, including summary groups and per-title check states, so every title
        /// starts visible again. Unlike the menu command, this does not raise ViewCleared.
        /// </summary>
        public void Clear()
        {
            if (this.InvokeRequired)
            {
                this.Invoke((Func)delegate
                {
                    DoClear(true);
                });
            }
            else
            {
                DoClear(true);
            }

        }

        /// <summary>
        /// The list size goes to 0 first so the list cannot request rows from the collections while
        /// they are being emptied. RefreshView passes false so the per-title visibility survives.
        /// </summary>
        protected void DoClear(bool clearSummary)
        {
            m_ListView.VirtualListSize = 0;
            // Blanks the details window so it does not keep showing an event that is no longer in
            // the log.
            m_DetailsWnd.Item = null;
            m_Events.Clear();
            m_VisibleEvents.Clear();
            m_NumErrors = 0;
            m_NumWarnings = 0;
            m_NumDataLoss = 0;
            m_NumAlarms = 0;
            m_NumInfos = 0;
            m_NumEvents = 0;
            if (clearSummary)
            {
                m_SummaryList.Clear();
                m_SummaryListVisible.Clear();
                m_SummaryView.Items.Clear();
            }
        }

        public void ViewProperties()
        {
            if (!InvokeRequired)
            {
                DoViewProperties();
            }
            else
            {
                this.Invoke((Func)delegate
                {
                    DoViewProperties();
                });
            }
        }

        /// <summary>
        /// Does nothing when no row is selected.
        /// </summary>
        protected void DoViewProperties()
        {
            if (this.SelectedItem != null)
            {
                ShowEventDetails(this.SelectedItem);
            }
        }

        /// <summary>
        /// Shows or collapses the summary pane. Only a change of value triggers the layout update.
        /// </summary>
        public bool ShowSummary
        {
            get
            { 
                return m_HasSummary; 
            }
            set
            {
                if (m_HasSummary != value)
                {
                    m_HasSummary = value;
                    if (!InvokeRequired)
                    {
                        DoHasSummaryChanged();
                    }
                    else
                    {
                        this.Invoke((Func)delegate
                        {
                            DoHasSummaryChanged();
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Gets the current parent window of the log viewer.
        /// </summary>
        public nint ParentWnd
        {
            // Native owner handle used when the details window is shown; ShowEventDetails wraps it
            // in ParentWndHelper.
            get { return m_Parent; }
            set { m_Parent = value; }
        }

        /// <summary>
        /// Gets or sets the log size.
        /// </summary>
        public int LogSize
        {
            // The new cap is enforced at once only when the list already shows more rows.
            // Otherwise it takes effect on the next AddEvents batch.
            get { return m_LogSize; }
            set 
            {
                m_LogSize = value;
                // On a virtual list Items.Count reports VirtualListSize, which is the number of
                // visible events, not the number kept.
                if (m_ListView.Items.Count > m_LogSize)
                {
                    if (!InvokeRequired)
                    {
                        RefreshView();
                    }
                    else
                    {
                        this.Invoke((Func)delegate
                        {
                            RefreshView();
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the type of events to view.
        /// </summary>
        public EventType ViewOnly
        {
            // Bit mask of EventType flags. An event is shown when any of its bits are set in the
            // mask.
            get { return m_ViewOnly; }
            set 
            {
                if (m_ViewOnly != value)
                {
                    // Check marks are recomputed from the mask, so setting this in code keeps the
                    // menu in step. Example: clearing mxwEventWarning unticks Warnings, and the
                    // rebuild then drops warnings from the list.
                    m_ViewOnly = value;

                    // Update check marks on context menu.
                    m_ErrorsMenuItem.Checked = (0 != (m_ViewOnly & EventType.mxwEventError));
                    m_WarningsMenuItem.Checked = (0 != (m_ViewOnly & EventType.mxwEventWarning));
                    m_DataLossMenuItem.Checked = (0 != (m_ViewOnly & EventType.mxwEventDataLoss));
                    m_AlarmsMenuItem.Checked = (0 != (m_ViewOnly & (EventType.mxwEventAlarm | EventType.mxwEventAlarmOff)));
                    m_InfoMenuItem.Checked = (0 != (m_ViewOnly & EventType.mxwEventInfo));
                    m_EventMenuItem.Checked = (0 != (m_ViewOnly & EventType.mxwEvent));

                    RefreshView();
                }
            }
        }

        /// <summary>
        /// Gets the number of items selected in the log viewer.
        /// </summary>
        public int SelectedCount
        {
            // MultiSelect is false, so this is 0 or 1.
            get { return m_ListView.SelectedIndices.Count; }
        }

        /// <summary>
        /// Gets a selected EventItem object.
        /// </summary>
        public EventItem SelectedItem
        {
            get 
            {
                // Goes through GetItemForIndex, so the InvertList mapping applies to the selection
                // too.
                if (m_ListView.SelectedIndices.Count > 0)
                {
                    return GetItemForIndex(m_ListView.SelectedIndices[0]);
                }
                return null;
            }
        }

        protected System.Windows.Forms.ListView ListView
        {
            get { return m_ListView; }
        }

        /// <summary>
        /// Event raised when a the user clicks to go to the event source.
        /// </summary>
        public event EventItem.GoToEventSourceHandler GoToItemSource;

        /// <summary>
        /// Event raised when the user invokes the clear log command.
        /// </summary>
        public event EventHandler ViewCleared;

        /// <summary>
        /// Event raised when the user double clicks an event in the view.
        /// </summary>
        public event EventHandler ItemDoubleClicked;

        /// <summary>
        /// Relies on GetListViewItem storing the EventItem in Tag. A row whose Tag is not an
        /// EventItem ignores the double-click.
        /// </summary>
        private void m_ListView_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            System.Windows.Forms.ListViewHitTestInfo hitInfo = 
                m_ListView.HitTest(e.X, e.Y);
            if (hitInfo.Item != null)
            {
                EventItem item = hitInfo.Item.Tag as EventItem;
                if (item != null)
                {
                    OnItemDoubleClicked(item);
                }
            }
        }

        /// <summary>
        /// Returns -1, meaning no image, for types not listed or keys missing from the image list.
        /// Unlike the counters, AlarmOff gets its own icon.
        /// </summary>
        protected int EventTypeToImageIndex(EventType type)
        {
            int ret = -1;
            switch (type)
            {
                case EventType.mxwEventInfo:
                    ret = m_ImageList.Images.IndexOfKey("Info");
                    break;
                case EventType.mxwEventDataLoss:
                    ret = m_ImageList.Images.IndexOfKey("DataLoss");
                    break;
                case EventType.mxwEventWarning:
                    ret = m_ImageList.Images.IndexOfKey("Warning");
                    break;
                case EventType.mxwEventAlarm:
                    ret = m_ImageList.Images.IndexOfKey("Alarm");
                    break;
                case EventType.mxwEventAlarmOff:
                    ret = m_ImageList.Images.IndexOfKey("AlarmOff");
                    break;
                case EventType.mxwEventError:
                    ret = m_ImageList.Images.IndexOfKey("Error");
                    break;
                case EventType.mxwEvent:
                    ret = m_ImageList.Images.IndexOfKey("Event");
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Builds a tab-separated header row from the column titles, then appends each visible
        /// event's clipboard text. Events come in sort order, whatever InvertList is set to.
        /// </summary>
        protected virtual string GetAllEventsClipboardText()
        {
            string text = "";
            foreach (System.Windows.Forms.ColumnHeader column in m_ListView.Columns)
            {
                text += column.Text + "\t";
            }
            // The extra details column appears only when the Properties entry is in the menu; a
            // subclass's InitializeContextMenu can leave it out.
            if (m_ContextMenu.Items.Contains(m_PropertiesMenu))
            {
                text += Resources.IDS_EVENT_DETAILS + "\t";
            }
            text += "\r\n";
            foreach (EventItem item in m_VisibleEvents.Keys)
            {
                text += item.GetClipboardText(true);
            }
            return text;
        }

        protected virtual ListViewItem GetListItemForIndex(int index)
        {
            EventItem item = GetItemForIndex(index);

            return GetListViewItem(item);
        }

        /// <summary>
        /// Maps a list index to a visible event. An index past the end reports a debug failure and
        /// returns null; negative indices are not checked.
        /// </summary>
        protected virtual EventItem GetItemForIndex(int index)
        {
            if (index >= m_VisibleEvents.Count)
            {
                MessageSink.Sink.DebugFail(this, "Invalid item index on virtual event viewer.");
                return null;
            }
            // Example: with 5 visible events and InvertList set, index 0 maps to position 4 and
            // index 4 maps to position 0.
            int invertedIndex = index;
            if (this.InvertList)
                invertedIndex = m_VisibleEvents.Count - index - 1;

            EventItem item = m_VisibleEvents.Values[invertedIndex]; 

            return item;
        }

        /// <summary>
        /// Sub-item order (time, source, title after the type text) must match the columns added in
        /// AddColumns. Tag carries the event back to the mouse handlers.
        /// </summary>
        protected virtual ListViewItem GetListViewItem(EventItem item)
        {
            string type = item.EventTypeAsString();

            ListViewItem lvItem = new ListViewItem(type, this.EventTypeToImageIndex(item.Type))
            {
                Name = item.ID.ToString(),
                Tag = item,
                SubItems ={item.Timestamp, item.SourceItem.Name, item.Title },
                ToolTipText = item.ToString()
            };
            return lvItem;
        }

        /// <summary>
        /// Copies the kept events in sort order, drops any beyond LogSize from the end, empties the
        /// stores but keeps title visibility, then replays what is left. The replay recomputes
        /// counters, visibility and summary from scratch.
        /// </summary>
        private void RefreshView()
        {
            List<EventItem> items = new List<EventItem>(m_Events.Values);
            int overflow = items.Count - m_LogSize;
            if (overflow > 0)
            {
                // Example: 1030 events with LogSize 1024 gives overflow 6, so positions 1024 to
                // 1029 are removed.
                items.RemoveRange(m_LogSize, overflow);
            }
            DoClear(false);
            // DoClear(false) leaves the title groups alone, so they are emptied here; otherwise
            // the replay would count each event twice.
            m_SummaryList.Clear();
            AddEvents(items);
        }

        private void RefreshSummaryView()
        {
            m_SummaryView.Items.Clear();
            foreach (List<EventItem> items in m_SummaryList.Values)
            {
                ListViewItem lvItem = GetSummaryListViewItem(items[0], items.Count);
                // The row's checkbox comes from the stored visibility, so a rebuild keeps the
                // user's choices.
                lvItem.Checked = m_SummaryListVisible[items[0].Title];
                m_SummaryView.Items.Add(lvItem);
            }
        }

        /// <summary>
        /// The title must stay at sub-item index 1, because m_SummaryView_ItemCheck reads it from
        /// there.
        /// </summary>
        protected virtual ListViewItem GetSummaryListViewItem(EventItem item, int count)
        {
            string type = item.EventTypeAsString();

            ListViewItem lvItem = new ListViewItem(type, this.EventTypeToImageIndex(item.Type))
            {
                Name = item.ID.ToString(),
                Tag = item,
                SubItems ={ item.Title, count.ToString() }
            };
            return lvItem;
        }

        /// <summary>
        /// Subscribers receive the EventItem as the sender, not this control. The details window
        /// opens whether or not anyone subscribed.
        /// </summary>
        protected virtual void OnItemDoubleClicked(EventItem item)
        {
            if (ItemDoubleClicked != null)
            {
                ItemDoubleClicked(item, EventArgs.Empty);
            }

            ShowEventDetails(item);
        }

        /// <summary>
        /// The designer adds nothing to m_ContextMenu, so its top-level entries come from here; an
        /// override can choose a different set.
        /// </summary>
        protected virtual void InitializeContextMenu()
        {
            m_ContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                m_ViewOnlyMenuItem,
                m_CopyParent,
                m_ClearLogMenu,
                toolStripSeparator1,
                m_PropertiesMenu,
                m_ViewEventSourceMenu});
        }

        /// <summary>
        /// OnSizeChanged expects summary column 1 to be the title and the last summary column to be
        /// the count.
        /// </summary>
        protected virtual void AddColumns()
        {
            m_ListView.Columns.Add(Resources.IDS_EVENT_TYPE, 115);
            m_ListView.Columns.Add(Resources.IDS_EVENT_TIME, 137);
            m_ListView.Columns.Add(Resources.IDS_EVENT_SOURCE, 95);
            m_ListView.Columns.Add(Resources.IDS_EVENT_TITLE, 297);

            m_SummaryView.Columns.Add(Resources.IDS_EVENT_TYPE, 115);
            m_SummaryView.Columns.Add(Resources.IDS_EVENT_TITLE, 150);
            m_SummaryView.Columns.Add(Resources.IDS_EVENT_COUNT, 100);
            m_SummaryView.Columns[2].TextAlign = HorizontalAlignment.Center;
        }

        /// <summary>
        /// An event is shown only if its type shares a bit with m_ViewOnly and its title is checked
        /// in the summary. The title must already be in m_SummaryListVisible.
        /// </summary>
        protected virtual bool ShouldAddItem(EventItem item)
        {
            bool ret = 0 != (m_ViewOnly & item.Type);
            if (ret)
            {
                ret = m_SummaryListVisible[item.Title];
            }
            return ret;
        }

        /// <summary>
        /// The menu command does not empty the view itself; it only raises ViewCleared with this
        /// control as sender.
        /// </summary>
        private void ClearLog_Click(object sender, System.EventArgs e)
        {
            if (ViewCleared != null)
                ViewCleared(this, EventArgs.Empty);
        }

        /// <summary>
        /// Flips the clicked item's check mark and adds or removes its tag bits through the
        /// ViewOnly property, which rebuilds the list. Example: unchecking Alarms clears both alarm
        /// bits.
        /// </summary>
        private void m_ViewOnly_ItemClicked(object sender, System.EventArgs e)
        {
            System.Windows.Forms.ToolStripMenuItem menuItem = sender as System.Windows.Forms.ToolStripMenuItem;
            if (menuItem != null)
            {
                menuItem.Checked = !menuItem.Checked;
                if (menuItem.Checked)
                {
                    ViewOnly |= (EventType)menuItem.Tag;
                }
                else
                {
                    ViewOnly &= ~((EventType)menuItem.Tag);
                }
            }
        }

        /// <summary>
        /// Records which event was right-clicked, for the Properties entry, and enables menu
        /// entries to match. Any other button clears it, so those entries are disabled.
        /// </summary>
        private void m_ListView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            m_RightClickItem = null;
            if(e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                System.Windows.Forms.ListViewHitTestInfo hitInfo = 
                    m_ListView.HitTest(e.X, e.Y);
                if (hitInfo.Item != null)
                {
                    m_RightClickItem = hitInfo.Item.Tag as EventItem;
                }
            }
            bool isItemSelected = (m_RightClickItem != null);
            m_CopySelectedEvent.Enabled = isItemSelected;
            m_PropertiesMenu.Enabled = isItemSelected;

            bool isSourceValid = false;
            if (isItemSelected)
            {
                // The source entry is enabled only when the clicked event's SourceItem.Unknown is
                // nonzero, the value handed to GoToItemSource.
                if (m_RightClickItem.SourceItem.Unknown != 0)
                {
                    isSourceValid = true;
                }
            }
            m_ViewEventSourceMenu.Enabled = isSourceValid;
        }

        /// <summary>
        /// Acts on the right-clicked event; Copy Selected and View Source act on SelectedItem
        /// instead.
        /// </summary>
        private void m_PropertiesMenu_Click(object sender, System.EventArgs e)
        {
            ShowEventDetails(m_RightClickItem);
        }

        /// <summary>
        /// Reuses the single details window. It is positioned over the parent only when it is not
        /// already visible, and it is brought to the front every time.
        /// </summary>
        protected virtual void ShowEventDetails(EventItem item)
        {   
            m_DetailsWnd.Item = item;
            if (!m_DetailsWnd.Visible)
            {
                // The window is shown modeless, owned by the native handle from ParentWnd.
                IWin32Window parent = new ParentWndHelper(ParentWnd);
                Helpers.CenterParent(m_DetailsWnd, parent);
                m_DetailsWnd.Show(parent);
            }
            m_DetailsWnd.BringToFront();
        }

        /// <summary>
        /// Keeps the details window following the selection, even when it is hidden. The bound
        /// check avoids GetItemForIndex's debug failure during a rebuild.
        /// </summary>
        private void m_ListView_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (m_ListView.SelectedIndices.Count > 0)
            {
                int index = m_ListView.SelectedIndices[0];
                if (index < m_VisibleEvents.Count)
                {
                    m_DetailsWnd.Item = GetItemForIndex(index);
                }
            }
        }

        /// <summary>
        /// Does nothing unless a handler is attached and a row is selected.
        /// </summary>
        private void m_ViewEventSourceMenu_Click(object sender, System.EventArgs e)
        {
            if (GoToItemSource != null)
            {
                EventItem item = this.SelectedItem;
                if (item != null)
                {
                    GoToItemSource(this, item.SourceItem.Unknown);
                }
            }
        }

        private void allEventsToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            Helpers.CopyToClipboard(this, GetAllEventsClipboardText());
        }

        private void selectedEventToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            if (this.SelectedItem != null)
            {
                Helpers.CopyToClipboard(this, this.SelectedItem.GetClipboardText(true));
            }
        }

        /// <summary>
        /// Keeps the last event column filling the width and sizes the summary title column to the
        /// control's width.
        /// </summary>
        protected override void OnSizeChanged(System.EventArgs e)
        {
            base.OnSizeChanged(e);
            if (m_ListView.Columns.Count > 0)
            {
                DotNetCSHelpers.FillLastColumn(m_ListView);
            }
            if (m_SummaryView.Columns.Count > 0)
            {
                // Set the width of the title and text column based on the widht of the window.
                int width = this.Size.Width - 200;
                // Example: a width of 670 gives a title column of 470, while a width of 300 gives
                // 100, which is raised to 200.
                width = Math.Max(width, 200);
                m_SummaryView.Columns[1].Width = width;
                // The count column is sized to its header text.
                m_SummaryView.AutoResizeColumn(m_SummaryView.Columns.Count - 1, ColumnHeaderAutoResizeStyle.HeaderSize);
            }
        }

        protected void DoHasSummaryChanged()
        {
            // Panel1 holds the summary list and its label.
            m_SplitContainer.Panel1Collapsed = !m_HasSummary;
        }

        /// <summary>
        /// Refreshes each filter entry's label with its current count just before the menu appears.
        /// Counts include hidden events.
        /// </summary>
        private void m_ContextMenu_Opening(object sender, CancelEventArgs e)
        {
            m_ErrorsMenuItem.Text = FormatNumericString(m_NumErrors,
                        Resources.IDS_SINGLE_ERROR,
                        Resources.IDS_PLURAL_ERRORS);
            m_WarningsMenuItem.Text = FormatNumericString(m_NumWarnings,
                        Resources.IDS_SINGLE_WARNING,
                        Resources.IDS_PLURAL_WARNINGS);
            m_DataLossMenuItem.Text = FormatNumericString(m_NumDataLoss,
                        Resources.IDS_SINGLE_DATALOSS,
                        Resources.IDS_PLURAL_DATALOSS);
            m_AlarmsMenuItem.Text = FormatNumericString(m_NumAlarms,
                        Resources.IDS_SINGLE_ALARM,
                        Resources.IDS_PLURAL_ALARMS);
            m_InfoMenuItem.Text = FormatNumericString(m_NumInfos,
                        Resources.IDS_SINGLE_INFO,
                        Resources.IDS_PLURAL_INFOS);
            m_EventMenuItem.Text = FormatNumericString(m_NumEvents,
                Resources.IDS_SINGLE_EVENT,
                Resources.IDS_PLURAL_EVENTS);
        }

        /// <summary>
        /// Exactly 1 returns the singular text unchanged. Any other number, 0 included, is put into
        /// the plural text with String.Format; for example, 3 fills the plural text's {0} with "3".
        /// </summary>
        private string FormatNumericString(int number, string singularString, string pluralString)
        {
            if (number == 1)
                return singularString;
            return String.Format(pluralString, number);
        }

        /// <summary>
        /// e.NewValue is the state about to be applied. Comparing it with the stored state skips
        /// the rebuild when nothing changes for that title.
        /// </summary>
        private void m_SummaryView_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // Relies on GetSummaryListViewItem putting the title at sub-item index 1.
            string title = m_SummaryView.Items[e.Index].SubItems[1].Text;
            bool isChecked = (e.NewValue == CheckState.Checked);
            if (m_SummaryListVisible[title] != isChecked)
            {
                m_SummaryListVisible[title] = isChecked;
                // The rebuild replaces the summary rows, so it waits until the list (Mono's among
                // them) has finished checking this row.
                BeginInvoke((Func)RefreshView);
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer-created components, such as the context menu and image list.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EventViewer));
            this.m_ListView = new System.Windows.Forms.ListView();
            this.m_ContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_ImageList = new System.Windows.Forms.ImageList(this.components);
            this.m_ViewOnlyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_ErrorsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_WarningsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_DataLossMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_AlarmsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_InfoMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_EventMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_CopyParent = new System.Windows.Forms.ToolStripMenuItem();
            this.m_CopyAllEvents = new System.Windows.Forms.ToolStripMenuItem();
            this.m_CopySelectedEvent = new System.Windows.Forms.ToolStripMenuItem();
            this.m_ClearLogMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.m_PropertiesMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.m_ViewEventSourceMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.m_SummaryView = new System.Windows.Forms.ListView();
            this.m_SplitContainer = new System.Windows.Forms.SplitContainer();
            this.m_SummaryLabel = new System.Windows.Forms.Label();
            this.m_EventsLabel = new System.Windows.Forms.Label();
            this.m_SplitContainer.Panel1.SuspendLayout();
            this.m_SplitContainer.Panel2.SuspendLayout();
            this.m_SplitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_ListView
            // 
            this.m_ListView.ContextMenuStrip = this.m_ContextMenu;
            this.m_ListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_ListView.FullRowSelect = true;
            this.m_ListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.m_ListView.HideSelection = false;
            this.m_ListView.Location = new System.Drawing.Point(0, 13);
            this.m_ListView.MultiSelect = false;
            this.m_ListView.Name = "m_ListView";
            this.m_ListView.ShowItemToolTips = true;
            this.m_ListView.Size = new System.Drawing.Size(670, 336);
            this.m_ListView.SmallImageList = this.m_ImageList;
            this.m_ListView.TabIndex = 0;
            this.m_ListView.UseCompatibleStateImageBehavior = false;
            this.m_ListView.View = System.Windows.Forms.View.Details;
            this.m_ListView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.m_ListView_MouseDoubleClick);
            this.m_ListView.SelectedIndexChanged += new System.EventHandler(this.m_ListView_SelectedIndexChanged);
            this.m_ListView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_ListView_MouseDown);
            // 
            // m_ContextMenu
            // 
            this.m_ContextMenu.Name = "m_ContextMenu";
            this.m_ContextMenu.Size = new System.Drawing.Size(61, 4);
            // 
            // m_ImageList
            // 
            this.m_ImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_ImageList.ImageStream")));
            this.m_ImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.m_ImageList.Images.SetKeyName(0, "Error");
            this.m_ImageList.Images.SetKeyName(1, "Warning");
            this.m_ImageList.Images.SetKeyName(2, "DataLoss");
            this.m_ImageList.Images.SetKeyName(3, "Alarm");
            this.m_ImageList.Images.SetKeyName(4, "Info");
            this.m_ImageList.Images.SetKeyName(5, "AlarmOff");
            this.m_ImageList.Images.SetKeyName(6, "Event");
            // 
            // m_ViewOnlyMenuItem
            // 
            this.m_ViewOnlyMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_ErrorsMenuItem,
            this.m_WarningsMenuItem,
            this.m_DataLossMenuItem,
            this.m_AlarmsMenuItem,
            this.m_InfoMenuItem,
            this.m_EventMenuItem});
            this.m_ViewOnlyMenuItem.Name = "m_ViewOnlyMenuItem";
            this.m_ViewOnlyMenuItem.Size = new System.Drawing.Size(174, 22);
            this.m_ViewOnlyMenuItem.Text = global::NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_EVENT_VIEW_TYPES;
            // 
            // m_ErrorsMenuItem
            // 
            this.m_ErrorsMenuItem.Checked = true;
            this.m_ErrorsMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_ErrorsMenuItem.Name = "m_ErrorsMenuItem";
            this.m_ErrorsMenuItem.Size = new System.Drawing.Size(141, 22);
            this.m_ErrorsMenuItem.Text = global::NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_ERROR;
            this.m_ErrorsMenuItem.Click += new System.EventHandler(this.m_ViewOnly_ItemClicked);
            // 
            // m_WarningsMenuItem
            // 
            this.m_WarningsMenuItem.Checked = true;
            this.m_WarningsMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_WarningsMenuItem.Name = "m_WarningsMenuItem";
            this.m_WarningsMenuItem.Size = new System.Drawing.Size(141, 22);
            this.m_WarningsMenuItem.Text = global::NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_WARNING;
            this.m_WarningsMenuItem.Click += new System.EventHandler(this.m_ViewOnly_ItemClicked);
            // 
            // m_DataLossMenuItem
            // 
            this.m_DataLossMenuItem.Checked = true;
            this.m_DataLossMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_DataLossMenuItem.Name = "m_DataLossMenuItem";
            this.m_DataLossMenuItem.Size = new System.Drawing.Size(141, 22);
            this.m_DataLossMenuItem.Text = global::NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_EVENT_TYPE_DATALOSS;
            this.m_DataLossMenuItem.Click += new System.EventHandler(this.m_ViewOnly_ItemClicked);
            // 
            // m_AlarmsMenuItem
            // 
            this.m_AlarmsMenuItem.Checked = true;
            this.m_AlarmsMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_AlarmsMenuItem.Name = "m_AlarmsMenuItem";
            this.m_AlarmsMenuItem.Size = new System.Drawing.Size(141, 22);
            this.m_AlarmsMenuItem.Text = global::NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_EVENT_TYPE_ALARM;
            this.m_AlarmsMenuItem.Click += new System.EventHandler(this.m_ViewOnly_ItemClicked);
            // 
            // m_InfoMenuItem
            // 
            this.m_InfoMenuItem.Checked = true;
            this.m_InfoMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_InfoMenuItem.Name = "m_InfoMenuItem";
            this.m_InfoMenuItem.Size = new System.Drawing.Size(141, 22);
            this.m_InfoMenuItem.Text = global::NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_EVENT_TYPE_INFO;
            this.m_InfoMenuItem.Click += new System.EventHandler(this.m_ViewOnly_ItemClicked);

            this.m_EventMenuItem.Checked = true;
            this.m_EventMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_EventMenuItem.Name = "m_EventMenuItem";
            this.m_EventMenuItem.Size = new System.Drawing.Size(141, 22);
            this.m_EventMenuItem.Text = global::NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_EVENT;
            this.m_EventMenuItem.Click += new System.EventHandler(this.m_ViewOnly_ItemClicked);
            // 
            // m_CopyParent
            // 
            this.m_CopyParent.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_CopyAllEvents,
            this.m_CopySelectedEvent});
            this.m_CopyParent.Name = "m_CopyParent";
            this.m_CopyParent.Size = new System.Drawing.Size(174, 22);
            this.m_CopyParent.Text = global::NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_COPY;
            // 
            // m_CopyAllEvents
            // 
            this.m_CopyAllEvents.Name = "m_CopyAllEvents";
            this.m_CopyAllEvents.Size = new System.Drawing.Size(157, 22);
            this.m_CopyAllEvents.Text = global::NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_COPY_ALL;
            this.m_CopyAllEvents.ToolTipText = global::NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_COPY_ALL_TIP;
            this.m_CopyAllEvents.Click += new System.EventHandler(this.allEventsToolStripMenuItem_Click);
            // 
            // m_CopySelectedEvent
            // 
            this.m_CopySelectedEvent.Name = "m_CopySelectedEvent";
            this.m_CopySelectedEvent.Size = new System.Drawing.Size(157, 22);
            this.m_CopySelectedEvent.Text = global::NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_COPY_SELECTED;
            this.m_CopySelectedEvent.ToolTipText = global::NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_COPY_SELECTED_TIP;
            this.m_CopySelectedEvent.Click += new System.EventHandler(this.selectedEventToolStripMenuItem_Click);
            // 
            // m_ClearLogMenu
            // 
            this.m_ClearLogMenu.Image = ((System.Drawing.Image)(global::NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDI_CLEAR_LOG));
            this.m_ClearLogMenu.Name = "m_ClearLogMenu";
            this.m_ClearLogMenu.Size = new System.Drawing.Size(174, 22);
            this.m_ClearLogMenu.Text = global::NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_CLEAR_LOG;
            this.m_ClearLogMenu.Click += new System.EventHandler(this.ClearLog_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(171, 6);
            // 
            // m_PropertiesMenu
            // 
            this.m_PropertiesMenu.Name = "m_PropertiesMenu";
            this.m_PropertiesMenu.Size = new System.Drawing.Size(174, 22);
            this.m_PropertiesMenu.Text = global::NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_PROPERTIES;
            this.m_PropertiesMenu.Click += new System.EventHandler(this.m_PropertiesMenu_Click);
            // 
            // m_ViewEventSourceMenu
            // 
            this.m_ViewEventSourceMenu.Name = "m_ViewEventSourceMenu";
            this.m_ViewEventSourceMenu.Size = new System.Drawing.Size(174, 22);
            this.m_ViewEventSourceMenu.Text = global::NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_VIEW_SOURCE;
            this.m_ViewEventSourceMenu.Click += new System.EventHandler(this.m_ViewEventSourceMenu_Click);
            // 
            // m_SummaryView
            // 
            this.m_SummaryView.CheckBoxes = true;
            this.m_SummaryView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_SummaryView.FullRowSelect = true;
            this.m_SummaryView.HideSelection = false;
            this.m_SummaryView.Location = new System.Drawing.Point(0, 13);
            this.m_SummaryView.MultiSelect = false;
            this.m_SummaryView.Name = "m_SummaryView";
            this.m_SummaryView.ShowItemToolTips = true;
            this.m_SummaryView.Size = new System.Drawing.Size(670, 109);
            this.m_SummaryView.SmallImageList = this.m_ImageList;
            this.m_SummaryView.TabIndex = 1;
            this.m_SummaryView.UseCompatibleStateImageBehavior = false;
            this.m_SummaryView.View = System.Windows.Forms.View.Details;
            // 
            // m_SplitContainer
            // 
            this.m_SplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_SplitContainer.Location = new System.Drawing.Point(0, 0);
            this.m_SplitContainer.Name = "m_SplitContainer";
            this.m_SplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // m_SplitContainer.Panel1
            // 
            this.m_SplitContainer.Panel1.Controls.Add(this.m_SummaryView);
            this.m_SplitContainer.Panel1.Controls.Add(this.m_SummaryLabel);
            // 
            // m_SplitContainer.Panel2
            // 
            this.m_SplitContainer.Panel2.Controls.Add(this.m_ListView);
            this.m_SplitContainer.Panel2.Controls.Add(this.m_EventsLabel);
            this.m_SplitContainer.Size = new System.Drawing.Size(670, 475);
            this.m_SplitContainer.SplitterDistance = 122;
            this.m_SplitContainer.TabIndex = 2;
            // 
            // m_SummaryLabel
            // 
            this.m_SummaryLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_SummaryLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_SummaryLabel.Location = new System.Drawing.Point(0, 0);
            this.m_SummaryLabel.Name = "m_SummaryLabel";
            this.m_SummaryLabel.Size = new System.Drawing.Size(670, 13);
            this.m_SummaryLabel.TabIndex = 2;
            this.m_SummaryLabel.Text = "Summary";
            this.m_SummaryLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_EventsLabel
            // 
            this.m_EventsLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_EventsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_EventsLabel.Location = new System.Drawing.Point(0, 0);
            this.m_EventsLabel.Name = "m_EventsLabel";
            this.m_EventsLabel.Size = new System.Drawing.Size(670, 13);
            this.m_EventsLabel.TabIndex = 3;
            this.m_EventsLabel.Text = "Events";
            this.m_EventsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // EventViewer
            // 
            this.Controls.Add(this.m_SplitContainer);
            this.Name = "EventViewer";
            this.Size = new System.Drawing.Size(670, 475);
            this.m_SplitContainer.Panel1.ResumeLayout(false);
            this.m_SplitContainer.Panel2.ResumeLayout(false);
            this.m_SplitContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Parameterless delegate type needed to cast the anonymous methods and RefreshView for
        /// Invoke and BeginInvoke.
        /// </summary>
        private delegate void Func();

        /// <summary>
        /// If the requested range lies within the cached one, the cache is kept. Otherwise a new
        /// cache is built covering exactly the requested range.
        /// </summary>
        private void m_ListView_CacheVirtualItems(object sender, CacheVirtualItemsEventArgs e)
        {   

            //Check if the cache needs to be refreshed
            if (myCache != null && e.StartIndex >= firstItem && e.EndIndex <= firstItem + myCache.Length) 
            {
                //If the newly requested cache is a subset of the old cache, 
                //no need to rebuild everything, so do nothing.
          
            } 
            else 
            {
                //Cache is empty or doesn't contain enough records, so update
                firstItem = e.StartIndex;
                // Example: StartIndex 20 and EndIndex 39 give a length of 20.
                int length = e.EndIndex - e.StartIndex + 1; //indexes are inclusive
                myCache = new ListViewItem[length];

                for (int i = 0; i < length; i++) 
                { //Fill the cache with the appropriate ListViewItems.
                    // Each row is built through the virtual GetListItemForIndex, so subclass row
                    // overrides apply to cached rows as well.
                    myCache[i] = this.GetListItemForIndex(e.StartIndex + i);
                }
            }
        }

        private void m_ListView_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            // The cache covers firstItem up to, but not including, firstItem plus its length.
            // Example: firstItem 20 with length 20 serves 20 to 39 from the cache, while 19 or 40
            // is built fresh through GetListItemForIndex.
            if (myCache != null && e.ItemIndex >= firstItem && e.ItemIndex < firstItem + myCache.Length) 
            {
                //A cache hit, so get the ListViewItem from the cache instead of making a new one.
                e.Item = myCache[e.ItemIndex - firstItem];
            } 
            else 
            {
                //A cache miss, so create a new ListViewItem and pass it back.
                e.Item = this.GetListItemForIndex(e.ItemIndex);
            }
        }

    }
}
