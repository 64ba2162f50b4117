/*
 * Hosts data views and the named owners they belong to. OwningView keeps one shared instance per
 * Guid in a static dictionary, created on first lookup and held until RemoveView, and raises
 * DataViewNameChanged only when its name actually changes. DataView is a base control that holds a
 * DataViewInfo, saves and loads it as binary, and re-raises clicks, double-clicks and mouse-enter
 * from any child control as its own. Its public entry points marshal onto the UI thread and then
 * call empty virtual Do* hooks for subclasses to fill in.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using NationalInstruments.SignalExpress.Shared;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization;

namespace NationalInstruments.SignalExpress.Plugins
{
	public class OwningView
	{
		/// <summary>
		/// Returns the instance already registered for this id, or creates and registers one, so
		/// repeated calls with the same id yield the same object until RemoveView drops it.
		/// </summary>
		public static OwningView GetView(Guid id)
		{
			OwningView view = null;
			if (!s_ViewList.TryGetValue(id, out view))
			{
				view = new OwningView(id);
				s_ViewList.Add(id, view);
			}

			return view;
		}

		/// <summary>
		/// Removing an id that is not registered does nothing, and a later GetView for it builds a
		/// fresh instance with no name.
		/// </summary>
		public static void RemoveView(Guid id)
		{
			s_ViewList.Remove(id);
		}

		public event EventHandler DataViewNameChanged;

		private Guid m_ID;
		public Guid ID
		{
			get
			{
				return m_ID;
			}
		}

		private string m_Name = null;
		public string Name
		{
			get
			{
				return m_Name;
			}
			set
			{
				if (m_Name != value)
				{
					m_Name = value;
					SignalExpress.Shared.Helpers.SendEvent(DataViewNameChanged, this);
				}
			}
		}

		private OwningView(Guid id)
		{
			m_ID = id;
		}

		private static Dictionary<Guid, OwningView> s_ViewList = new Dictionary<Guid, OwningView>();
	}

	public class DataView : UserControl
	{
		public event EventHandler DataViewStateChanged;
		public event MouseEventHandler MouseClick;
		public event EventHandler DoubleClick;
		public event EventHandler MouseEnter;
		public event EventHandler SaveProperties;
		private DataViewInfo m_Info = null;
        private mxwTask m_Task;
        private DotNetObserver m_Observer;

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// CreateInfo is virtual and is called here, so a subclass override runs before that
		/// subclass's own constructor body.
		/// </summary>
		public DataView()
		{
			InitializeComponent();
			m_Info = CreateInfo();
			InitInfo();

            // Value changes reported by the observer lead to DoInfoChanged, which refreshes the
            // property grid and raises DataViewStateChanged.
            m_Observer = new DotNetObserver();
            m_Observer.ValueChanged += new EventHandler(m_Observer_ValueChanged);
		}

        public mxwTask Task
        {
            get { return m_Task; }
            set { m_Task = value; }
        }

        public DotNetObserver Observer
        {
            get { return m_Observer; }
        }

		public virtual DataViewInfo Info
		{
			get
			{
				return m_Info;
			}
			// Handlers are moved from the old info to the new one, so only the current info's
			// SignalsChanged and SaveProperties reach this view.
			set
			{
				if (m_Info != null)
				{
					UninitInfo();
				}

				m_Info = value;
				InitInfo();
				DoInfoChanged();
			}
		}

		public void Serialize(out byte[] bytes)
		{
			MemoryStream ms = Shared.Helpers.SerializeBinary(Info);
			bytes = ms.GetBuffer();
		}

		public void Deserialize(byte[] bytes, bool clearSignals)
		{
			if (InvokeRequired)
				Invoke(new Func(delegate{ DoDeserialize(bytes, clearSignals); }));
			else
				DoDeserialize(bytes, clearSignals);
		}

		/// <summary>
		/// Null bytes reset the view to a default info from CreateInfo. On a read failure the error
		/// goes to DebugFail and the current Info is kept.
		/// </summary>
		private void DoDeserialize(byte[] bytes, bool clearSignals)
		{
            if (bytes == null)
            {
                Info = CreateInfo();
            }
            else
            {
                try
                {
                    MemoryStream ms = new MemoryStream(bytes);
                    // The task travels in the streaming context so that objects being deserialized
                    // can reach it.
                    var streamingContext = new StreamingContext(StreamingContextStates.All, new DataViewStreamingContext(m_Task));
                    DataViewInfo info = Shared.Helpers.DeSerializeBinary(ms, streamingContext) as DataViewInfo;
                    // Signals are cleared before the info is assigned, so the Info setter and
                    // DoInfoChanged never see the loaded signals.
                    if (clearSignals)
                    {
                        info.Signals.Clear();
                    }
                    Info = info;
                }
                catch (Exception ex)
                {
                    Shared.MessageSink.Sink.DebugFail(this, ex);
                }
            }
		}

		public virtual DataViewInfo CreateInfo()
		{
			return new DataViewInfo();
		}

		public void CommitChanges()
		{
			if(InvokeRequired)
				Invoke(new Func(delegate(){ DoCommitChanges(); }));
			else
				DoCommitChanges();
		}

		public void SyncToState()
		{
			if(InvokeRequired)
				Invoke(new Func(delegate(){ DoSyncToState(); }));
			else
				DoSyncToState();
		}

        public void DataChanged()
        {
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();
            if (InvokeRequired)
                Invoke(new Func(delegate() { DoDataChanged(); }));
            else
                DoDataChanged();
        }

		public void ValidateState()
		{
			if(InvokeRequired)
				Invoke(new Func(delegate(){ DoValidateState(); }));
			else
				DoValidateState();
		}

		/// <summary>
		/// Hooks every child control so that input on it is re-raised from this view.
		/// OnControlRemoved unhooks it, because a new delegate with the same target and method
		/// compares equal and is removed.
		/// </summary>
		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			e.Control.DoubleClick += new EventHandler(Control_DoubleClick);
			e.Control.MouseClick += new MouseEventHandler(Control_MouseClick);
			e.Control.MouseEnter += new EventHandler(Control_MouseEnter);
		}

		void Control_MouseEnter(object sender, EventArgs e)
		{
			OnMouseEnter(this, EventArgs.Empty);
		}

		protected override void OnControlRemoved(ControlEventArgs e)
		{
			base.OnControlRemoved(e);
			e.Control.DoubleClick -= new EventHandler(Control_DoubleClick);
			e.Control.MouseClick -= new MouseEventHandler(Control_MouseClick);
			e.Control.MouseEnter -= new EventHandler(Control_MouseEnter);
		}

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
        }

		void Control_DoubleClick(object sender, EventArgs e)
		{
			OnDoubleClick(this, e);
		}

		/// <summary>
		/// Converts the child-relative location to screen coordinates, matching the OnMouseClick
		/// override below, so MouseClick subscribers always receive screen positions.
		/// </summary>
		protected void Control_MouseClick(object sender, MouseEventArgs e)
		{
			Control c = sender as Control;
			Point p = c.PointToScreen(e.Location);
			MouseEventArgs args = new MouseEventArgs(e.Button, e.Clicks, p.X, p.Y, e.Delta);
			OnMouseClick(this, args);
		}

		protected virtual void OnDoubleClick(object sender, EventArgs e)
		{
			Shared.Helpers.SendEvent(DoubleClick, sender, e);
		}

		protected virtual void OnMouseClick(object sender, MouseEventArgs e)
		{
			Shared.Helpers.SendEvent(MouseClick, sender, e);
		}

		protected virtual void OnMouseEnter(object sender, EventArgs e)
		{
			Shared.Helpers.SendEvent(MouseEnter, sender, e);
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			OnMouseEnter(this, e);
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			Point p = PointToScreen(e.Location);
			MouseEventArgs args = new MouseEventArgs(e.Button, e.Clicks, p.X, p.Y, e.Delta);
			OnMouseClick(this, args);
		}

		/// <summary>
		/// The grid is refreshed only when this view is its current owner, so another view's
		/// selection is left alone.
		/// </summary>
		protected virtual void DoInfoChanged()
		{
            if (PropertyGrid != null &&
                PropertyGrid.CurrentOwner == this)
            {
                PropertyGrid.SetSelectedObjects(Observer, new object[] { Info }, false, this);
            }

            Shared.Helpers.SendEvent(DataViewStateChanged, this);
		}

		protected virtual void DoSignalsChanged()
		{

		}

		protected virtual void DoSyncToState()
		{

		}

		protected virtual void DoCommitChanges()
		{

		}

		protected virtual void DoValidateState()
		{

		}

		protected virtual void DoDataChanged()
        {
			
        }

        /// <summary>
        /// Looked up from the task on every access, and it may be null, so callers check it before
        /// use.
        /// </summary>
        protected mxwPropertyGrid PropertyGrid
        {
            get
            {
                return mxwPropertyGrid.GetPropertyGrid(m_Task);
            }
        }

		/// <summary>
		/// Layout is updated before the base raises SizeChanged, so handlers see the new layout.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e)
		{
			UpdateLayout();
			base.OnSizeChanged(e);
		}

		protected virtual void UpdateLayout()
		{

		}

		/// <summary>
		/// Info events can arrive on any thread, so the subclass hook is marshalled onto the UI
		/// thread first.
		/// </summary>
		void m_Info_SignalsChanged(object sender, EventArgs e)
		{
			if(InvokeRequired)
				Invoke(new Func(delegate(){ DoSignalsChanged(); }));
			else
				DoSignalsChanged();
		}

		void m_Observer_ValueChanged(object sender, EventArgs e)
		{
			if(InvokeRequired)
				Invoke(new Func(delegate(){ DoInfoChanged(); }));
			else
				DoInfoChanged();
		}

		private void InitInfo()
		{
			m_Info.SignalsChanged += new EventHandler(m_Info_SignalsChanged);
			m_Info.SaveProperties += new EventHandler(m_Info_SaveProperties);
		}

		private void UninitInfo()
		{
			m_Info.SignalsChanged -= new EventHandler(m_Info_SignalsChanged);
			m_Info.SaveProperties -= new EventHandler(m_Info_SaveProperties);
		}

		void m_Info_SaveProperties(object sender, EventArgs e)
		{
			Shared.Helpers.SendEvent(SaveProperties, sender, e);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// DataView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "DataView";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// A parameterless delegate type that lets anonymous methods be passed to Invoke.
		/// </summary>
		private delegate void Func();
	}

}
