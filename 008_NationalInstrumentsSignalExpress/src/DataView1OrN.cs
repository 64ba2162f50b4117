/*
 * Hosts a row or column of child DataViews, all built by reflection from ViewerType, and shows as
 * many signals from its own Info as fit, one per child, with a scrollbar choosing the window when
 * they do not all fit. The first child doubles as the prototype: its MinimumSize sets how many
 * slots fit, and its Info supplies the orientation and new Info objects. Change notifications flow
 * down: DoInfoChanged hands each child a clone of this Info carrying its own signal, DoDataChanged
 * forwards DataChanged, and both end in UpdateLayout, which adds or disposes children and
 * reassigns signals from the scroll position. Autoscaled numeric children share one range, which
 * is rebuilt on the first update and every 150 incremental updates and only widened in between.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins
{
    public class DataView1OrN : DataView
    {
        public DataView1OrN()
        {
            InitializeComponent();
            
            // Either scrollbar can be the active one depending on orientation, so both route to
            // the same relayout handler.
            m_HScrollbar.Scroll += new ScrollEventHandler(m_Scrollbar_Scroll);    
            m_VScrollbar.Scroll += new ScrollEventHandler(m_Scrollbar_Scroll);    
            // Equal bounds mark the autoscale range as not yet computed, which makes
            // InitializeAutoscale do a full recompute on its first call.
            m_MinRange = 0;
            m_MaxRange = 0;		
        }
        
        /// <summary>
        /// Read live from the first child's Info, falling back to Vertical when there is no child
        /// or its Info is not a GroupableViewInfo; UpdateLayout caches this value into Orientation.
        /// </summary>
        public Orientation DataViewOrientation
        {
            get
            {
                if(DataViewInst != null)
                {
                    GroupableViewInfo gInfo = DataViewInst.Info as GroupableViewInfo;
                    if(gInfo != null)
                    {
                        return gInfo.Orientation;
                    }
                }
                return Orientation.Vertical;
            }
        }
        
        private Type m_ViewerType;
        public Type ViewerType
        {
            get
            {
                return m_ViewerType;
            }
            // Setting the type builds the first child at once: its CreateInfo becomes this view's
            // Info, and that child then receives a clone of the same Info, so container and child
            // start with matching settings. The type needs a public parameterless constructor and
            // must derive from DataView, or the calls below fail.
            set
            {
                m_ViewerType = value;
                System.Reflection.ConstructorInfo constructor = m_ViewerType.GetConstructor(Type.EmptyTypes);
                DataView dv = constructor.Invoke(new object[] {}) as DataView;
                Info = dv.CreateInfo();
                InitializeDataView(dv);
                AddView(dv);
                UpdateLayout();
            }
        }
        /// <summary>
        /// Keeps m_Views and Controls in step; the removal loop in UpdateLayout undoes both.
        /// </summary>
        private void AddView(DataView view)
        {
            m_Views.Add(view);
            this.Controls.Add(view);	
        }
        
        /// <summary>
        /// Calls the base handler directly, bypassing this class's empty override.
        /// </summary>
        private void view_DoubleClick(object sender, EventArgs e)
        {
            base.OnDoubleClick(sender, e);
        }
        private void view_MouseClick(object sender, MouseEventArgs e)
        {
            base.OnMouseClick(sender, e);
        }        
        
        #region Overriden methods
        
        /// <summary>
        /// Left empty so clicks on the container itself are ignored; clicks on a child still reach
        /// the base through view_DoubleClick and view_MouseClick.
        /// </summary>
        protected override void OnDoubleClick(object sender, EventArgs e)
        {
        }

        protected override void OnMouseClick(object sender, MouseEventArgs args)
        {
        }
        
        /// <summary>
        /// Returns a fresh Info in the child type's format: from the first child when one exists,
        /// otherwise from a temporary instance given this Task, and a plain DataViewInfo when no
        /// type is set.
        /// </summary>
        public override DataViewInfo CreateInfo()
        {
            if(DataViewInst != null)
            {
                return DataViewInst.CreateInfo();
            }
            else if(m_ViewerType != null)
            {
            	// Okay...so it's ugly...but this is the way to make sure
            	// we create a new view type even if we don't acutally keep
            	// a copy around
                System.Reflection.ConstructorInfo constructor = m_ViewerType.GetConstructor(Type.EmptyTypes);
                DataView dv = constructor.Invoke(new object[] {}) as DataView;
                dv.Task = Task;
                return dv.CreateInfo();
            }
            else
            {
                return new DataViewInfo();	
            }
        }
        /// <summary>
        /// A change in signal count can change how many children are needed, so the shared range is
        /// updated before relayout.
        /// </summary>
        protected override void DoSignalsChanged()
        {
            base.DoSignalsChanged();
            DoAutoScaleUpdate();
            UpdateLayout();
        }
        
        protected override void DoInfoChanged()
        {
            base.DoInfoChanged();
            
            DoAutoScaleUpdate();
            foreach(DataView dv in Views)
            {
                mxwData signal = dv.Info.FirstSignal;
                // Each child gets a fresh clone of the container's settings but keeps the signal
                // it was showing, so setting changes reach every child without reshuffling
                // signals.
                DataViewInfo info = (DataViewInfo) Info.Clone();
                info.SetData(signal);
                dv.Info = info;
            }
            // Forced because the fresh clones carry the container's Range rather than the shared
            // autoscale range; applying it after the loop keeps the clones from replacing it.
            m_UpdateRanges = true;
            UpdateRanges();
            UpdateLayout();
        }
        
        protected override void DoDataChanged()
        {
            // Sizing is suspended during data updates so children keep their slots and
            // UpdateLayout only reassigns signals; the flag is cleared afterwards so later layout
            // passes resize again.
            m_DisableResizeControls = true;
            base.DoDataChanged();
            
             DoAutoScaleUpdate();
            foreach(DataView dv in Views)
            {
                dv.DataChanged();
            }
            UpdateLayout();
            m_DisableResizeControls = false;
        }
        
        /// <summary>
        /// WinForms calls this when a child gains focus; returning the current position keeps the
        /// container from scrolling to that child.
        /// </summary>
        protected override Point ScrollToControl(Control activeControl)
        {
            return this.AutoScrollPosition;
        }
        #endregion
        
        #region Autoscaling code
        /// <summary>
        /// Shared range applied to every autoscaled numeric child; null until the first successful
        /// recompute.
        /// </summary>
        private NationalInstruments.UI.Range m_AutoScaleRange;
        /// <summary>
        /// Bounds of the last computed range; while they are equal (both start at zero)
        /// InitializeAutoscale rebuilds from scratch.
        /// </summary>
        private double m_MaxRange;
        private double m_MinRange;
        /// <summary>
        /// Set whenever m_AutoScaleRange changes; UpdateRanges pushes the range to the children and
        /// clears it.
        /// </summary>
        private bool m_UpdateRanges;
        /// <summary>
        /// Counts incremental updates since the last full recompute; at 150 the range is rebuilt,
        /// which is the only way it can shrink.
        /// </summary>
        private int m_UpdatesSinceRecompute;
        /// <summary>
        /// Makes SizeView a no-op while data updates or scrolling relayout, so only signal
        /// assignment happens.
        /// </summary>
        private bool m_DisableResizeControls;
        
        /// <summary>
        /// Scrolling changes which signals are shown but not the slot geometry, so sizing is
        /// switched off around the relayout.
        /// </summary>
        private void m_Scrollbar_Scroll(object sender, ScrollEventArgs e)
        {
            m_DisableResizeControls = true;
            UpdateLayout();
            m_DisableResizeControls = false;
        }
        
        /// <summary>
        /// Stacked (Horizontal) layouts scroll vertically and side-by-side (Vertical) layouts
        /// scroll horizontally; OtherScrollbar is the unused one, which UpdateLayout hides.
        /// </summary>
        private ScrollBar Scrollbar
        {
            get 
            {
                if(Orientation == Orientation.Horizontal)
                    return m_VScrollbar;
                else
                    return m_HScrollbar;
            }
        }
        private ScrollBar OtherScrollbar
        {
            get 
            {
                if(Orientation == Orientation.Horizontal)
                    return m_HScrollbar;
                else
                    return m_VScrollbar;
            }
        }
        
        
        /// <summary>
        /// Leaves the range alone unless at least one child is an autoscaled numeric view; then it
        /// either rebuilds the range or only widens it, and finally applies any pending change.
        /// </summary>
        private void DoAutoScaleUpdate()
        {
            bool hasScale = false;
            foreach(DataView dv in Views)
            {
                NumericViewInfo nv = dv.Info as NumericViewInfo;
                if(nv != null && nv.AutoScale == true)
                {
                    hasScale = true;
                    break;
                }
            }
        
            if(hasScale == true)
            {
                if(InitializeAutoscale() == false)
                {
                    UpdateMinMaxBounds();
                }		
            }	
            UpdateRanges();
        }
        
        /// <summary>
        /// Children that are not autoscaled keep their own Range; the flag makes repeated calls do
        /// nothing until the range changes again.
        /// </summary>
        private void UpdateRanges()
        {
            if(m_UpdateRanges == true)
            {
                foreach(DataView dv in Views)
                {
                    NumericViewInfo nv = dv.Info as NumericViewInfo;
                    if(nv != null && nv.AutoScale == true)
                    {
                        nv.Range = m_AutoScaleRange;
                    }
                }
                m_UpdateRanges = false;
            }	
        }
        
        /// <summary>
        /// Returns true when it took the full-recompute path, whether or not that succeeded, so the
        /// caller skips widening; otherwise it counts one more incremental update. Example: after a
        /// recompute, the next 150 calls return false and widen, and the call after them rebuilds.
        /// </summary>
        private bool InitializeAutoscale()
        {
            if(m_MinRange == m_MaxRange ||
               m_UpdatesSinceRecompute >= 150)
            {
                try
                {				
                    m_UpdatesSinceRecompute = 0;	
                    
                    double _min;
                    double _max;
                    GetAutoScaleRange(out _min, out _max);
                    
                    m_MinRange = _min;
                    m_MaxRange = _max;
                    
                    m_AutoScaleRange = new NationalInstruments.UI.Range(_min, _max);
                    m_UpdateRanges = true;
                }
                catch(Exception)
                {
                    // On failure m_AutoScaleRange keeps its previous value and children are not
                    // flagged for an update.
                    MessageSink.Sink.DebugFail(0, "NaN values?");
                }
                return true;
            }
            m_UpdatesSinceRecompute ++;
            return false;
        }
        
        /// <summary>
        /// Computes a fresh rounded range and grows the shared one to cover both, never shrinking
        /// it. Example: shared 0..10 and fresh 2..12 give 0..12; fresh 2..8 leaves 0..10 untouched
        /// and sets no flag.
        /// </summary>
        private void UpdateMinMaxBounds()
        {
            double _min;
            double _max;
            NationalInstruments.UI.Range newRange = new NationalInstruments.UI.Range(0,1);
            
            GetAutoScaleRange(out _min, out _max);
            
            if(_min < m_AutoScaleRange.Minimum ||
               _max > m_AutoScaleRange.Maximum)
            {
                newRange = new NationalInstruments.UI.Range(Math.Min(_min, m_AutoScaleRange.Minimum),
                                                            Math.Max(_max, m_AutoScaleRange.Maximum));
                m_AutoScaleRange = newRange;
                m_UpdateRanges = true;
            }
        }
        
        /// <summary>
        /// Takes the smallest and largest first-signal value over autoscaled numeric children, pads
        /// each bound outward by 20% and rounds both to a power of ten of the padded span. Example:
        /// values 3.2 and 7.5 pad to 2.56 and 9.0, the span 6.44 gives step 1, so the range is 2 to
        /// 9. With no autoscaled children it returns 0 to 1 and leaves m_MinRange and m_MaxRange
        /// untouched.
        /// </summary>
        private void GetAutoScaleRange(out double _min, out double _max)
        {
            double min = 0;
            double max = 1;
            List<double> allValues = new List<double>();
            foreach(DataView dv in Views)
            {
                NumericViewInfo nv = dv.Info as NumericViewInfo;
                if(nv != null && nv.AutoScale == true)
                {
                    allValues.Add(Convert.ToDouble(nv.FirstSignalValue));
                }
            }
            if(allValues.Count > 0)
            {
                allValues.Sort();
                min = allValues[0];
                max = allValues[allValues.Count - 1];
                // All zeros would leave a zero span, for which the power-of-ten step in the
                // rounding helpers is zero; falling back to 0..1 yields 0 to 2 after padding and
                // rounding.
                if(min == 0 && max == 0)
                {
                    min = 0;
                    max = 1;
                }
         
                // A NaN or infinite minimum becomes 0 and such a maximum becomes 1, so the range
                // stays finite.
                if(double.IsInfinity(min) || double.IsNaN(min))
                {
                    min = 0;
                }
                if(double.IsInfinity(max) || double.IsNaN(max))
                {
                    max = 1;		
                }
                min = GetNewMinBoundUnrounded(min);
                max = GetNewMaxBoundUnrounded(max);
                
                // Both bounds are rounded from the unrounded pair, so they share the same span
                // step.
                double roundedMin = GetNewMinBound(min, max);
                max = GetNewMaxBound(min, max);
                min = roundedMin;
                
                // Recording the bounds here means a later InitializeAutoscale sees them unequal
                // and stops forcing full recomputes.
                m_MinRange = min;
                m_MaxRange = max;
            }
            _min = min;
            _max = max;
        }
        
        /// <summary>
        /// Rounds max up to a multiple of the largest power of ten not exceeding the span, which
        /// must be positive. Example: min 12, max 480, span 468, log10 about 2.67, floor 2, step
        /// 100, 4.8 rounds up to 5, result 500.
        /// </summary>
        private double GetNewMaxBound(double min, double max)
        {	
            double step = max - min;

            step = Math.Log10(step);
            step = Math.Floor(step);
            step = Math.Pow(10, step);

            double retVal = max /step;
            retVal = Math.Ceiling(retVal);
            retVal*=step;
            return retVal ;
        }
        
        /// <summary>
        /// Uses the same step as GetNewMaxBound but rounds min down: with min 12 and max 480,
        /// 12/100 = 0.12 floors to 0.
        /// </summary>
        private double GetNewMinBound(double min, double max)
        {
            double step = max - min;
            step = Math.Log10(step);
            step = Math.Floor(step);
            step = Math.Pow(10, step);
            
            double retVal = min / step;
            retVal = Math.Floor(retVal);
            retVal *= step;
            return retVal;	
        }
        
        /// <summary>
        /// Raises the bound by 20% of its magnitude: 5 becomes 6, -5 becomes -4, and 0 stays 0.
        /// </summary>
        private double GetNewMaxBoundUnrounded(double newVal)
        {
            double retVal = 0;			
            if(newVal >= 0)
            {
                retVal = newVal*1.2;
            }
            else
            {
                retVal = newVal*.8;
            }
            return retVal;
        }
        
        /// <summary>
        /// Lowers the bound by 20% of its magnitude: 5 becomes 4, -5 becomes -6, and 0 stays 0.
        /// </summary>
        private double GetNewMinBoundUnrounded(double newVal)
        {
            double retVal = 0;			
            if(newVal >= 0)
            {
                retVal = newVal*.8;
            }
            else
            {
                retVal = newVal*1.2;
            }
            return retVal;
        }	
        #endregion
        
        #region Layout Changing code
        
        protected override void UpdateLayout()
        {
            base.UpdateLayout();
            // Nothing can be laid out until a viewer type, an Info and a first child exist, and a
            // zero width would give no slots.
            if(m_ViewerType == null ||
               Info == null ||
               DataViewInst == null  ||
               Size.Width == 0)
                return;

            // A call made while a pass is running returns at once, so passes never nest.
            if(m_InUpdateLayout)
                return;
                
            m_InUpdateLayout = true;
            
            try
            {
                // First calculate how many graphs we can fit on the view
                Size minSize = DataViewInst.MinimumSize + new Size(Border, Border);
                // Each slot needs the prototype child's MinimumSize plus one Border, at least 20
                // pixels per side. Example: a 150 by 150 minimum gives 166 by 166 slots, so a
                // 500-pixel-wide vertical layout fits 3.
                if(minSize.Width < 20)
                {
                    minSize.Width = 20;
                }
                if(minSize.Height < 20)
                {
                    minSize.Height = 20;
                }
                
                // Cached before counting because Scrollbar, OtherScrollbar and SizeView all read
                // the cached Orientation.
                m_Orientation = DataViewOrientation;
                int numberOfGraphs = Size.Width / minSize.Width;
                if(Orientation == Orientation.Horizontal)
                {
                    numberOfGraphs = Size.Height / minSize.Height;
                }
                
                // When every signal fits, the count shrinks to the number of signals (at least
                // one); otherwise the thumb covers the visible fraction of the 0..100 scale
                // UpdateViewsToScrollbar uses, e.g. 3 slots for 10 signals give a LargeChange of
                // 30.
                if(numberOfGraphs >= NumSignals)
                {
                    Scrollbar.Visible = false;
                    numberOfGraphs = Math.Max(NumSignals, 1);
                }
                else
                {
                    Scrollbar.Visible = true;
                    Scrollbar.LargeChange = (int) ((100.0 * numberOfGraphs) / NumSignals);
                }
                OtherScrollbar.Visible = false;
                
                // Keeps at least one child even when the control is smaller than one slot.
                numberOfGraphs = Math.Max(numberOfGraphs, 1);
                // Now perform any updating which is necessary
                
                for(int i = m_Views.Count; i < numberOfGraphs; ++ i)
                {
                    // Need to create...
                    System.Reflection.ConstructorInfo constructor = m_ViewerType.GetConstructor(Type.EmptyTypes);
                    DataView dv = constructor.Invoke(new object[] {}) as DataView;
                    InitializeDataView(dv);
                    AddView(dv);
                }
                // Surplus children are removed from the end, dropped from both m_Views and
                // Controls, and disposed.
                for(int i = m_Views.Count; i > numberOfGraphs; --i)
                {
                    DataView dv = m_Views[i - 1];
                    m_Views.Remove(dv);
                    Controls.Remove(dv);
                    dv.Dispose();
                }
                UpdateViewsToScrollbar();
            }
            catch(Exception)
            {
            }
            
            // Reset after the catch so an exception during a pass does not leave later passes
            // blocked.
            m_InUpdateLayout = false;
        }
        
        /// <summary>
        /// Gives a new child this view's Task and a separate clone of Info, so edits to one child's
        /// Info stay with that child, and routes its clicks to the base handlers.
        /// </summary>
        private void InitializeDataView(DataView view)
        {
            view.Task = Task;
            view.Info = (DataViewInfo) Info.Clone();
            // A child added later joins the range its autoscaled siblings share.
            NumericViewInfo nv = view.Info as NumericViewInfo;
            if(nv != null && nv.AutoScale && m_AutoScaleRange != null)
            {
                nv.Range = m_AutoScaleRange;
            }
            view.MouseClick += new MouseEventHandler(view_MouseClick);
            view.DoubleClick += new EventHandler(view_DoubleClick);
        }
        
        private bool m_InUpdateLayout;
        
        /// <summary>
        /// Pixels added to each slot's minimum and subtracted around each child in SizeView.
        /// </summary>
        private readonly int Border = 16;
        
        /// <summary>
        /// Signal count taken from the container's Info; each child shows one of them.
        /// </summary>
        private int NumSignals
        {
            get
            {
                return Info.NumberOfDataPoints;
            }
        }
        
        private int NumGraphs
        {
            get 
            {
                return m_Views.Count;
            }
        }
        
        /// <summary>
        /// Maps the scroll value (0..100) to the first visible signal and assigns consecutive
        /// signals to the children in order. Example: 10 signals, 3 children and value 50 give
        /// index 5, so the children show signals 5, 6 and 7; a value that would pass index 7 is
        /// clamped there.
        /// </summary>
        private void UpdateViewsToScrollbar()
        {
            int scrollIndex = (int) (((double) NumSignals * Scrollbar.Value) / 100.0);
            scrollIndex = Math.Min(scrollIndex, NumSignals - NumGraphs);
            
            // Negative only when there are fewer signals than children, which happens with no
            // signals and the single forced child; that child is cleared and sized.
            if(scrollIndex < 0)
            {
                if(DataViewInst != null)
                {
                    DataViewInst.Info.SetData((mxwData) null);
                    SizeView(DataViewInst);
                }
            }
            else
            {
                foreach(DataView dv in Views)
                {
                    SizeView(dv);
                    
                    if(scrollIndex >= NumSignals)
                    {
                        return;
                    }
                    
                    mxwData data;
                    int signal;
                    Info.GetDataFromIndex(scrollIndex ++, out data, out signal);
                    dv.Info.SetData(data, signal);
                }
            }
        }
        
        /// <summary>
        /// Splits the length along the orientation into equal slots, one per child, leaving Border
        /// gaps; the cross length is the full size less two Borders. Example: width 300 with 3
        /// children gives step 84, children at left 0, 100 and 200, each 68 wide.
        /// </summary>
        private void SizeView(DataView view)
        {
            if(m_DisableResizeControls)
                return;
                
            int idx = m_Views.IndexOf(view);
            int step = this.Width / NumGraphs;
            if(Orientation == Orientation.Horizontal)
            {
                step = this.Height / NumGraphs;
            }
            step -= Border;
            
            if(Orientation == Orientation.Vertical)
            {
                view.Left = idx * (step + Border);
                view.Top = 0;
                view.Height = this.Height - (2 * Border);
                view.Width = step - Border;
            }
            else
            {
                view.Left = 0;
                view.Top = idx * (step + Border);
                view.Width = this.Width - (2 * Border);
                view.Height = step - Border;
            }
        }
        #endregion
        
        /// <summary>
        /// Returns a copy of the child list, so loops over it are not affected by changes to
        /// m_Views while they run.
        /// </summary>
        private DataView[] Views
        {
            get
            {
                return m_Views.ToArray();
            }
        }
        
        /// <summary>
        /// First child, used as the prototype for MinimumSize, orientation and CreateInfo; null
        /// until ViewerType creates it.
        /// </summary>
        private DataView DataViewInst
        {
            get
            {
                if(m_Views.Count > 0)
                    return m_Views[0];
                else
                    return null;
             }
        }
        /// <summary>
        /// Cached copy of DataViewOrientation, refreshed only at the start of each UpdateLayout
        /// pass.
        /// </summary>
        private Orientation m_Orientation = Orientation.Vertical;
        public Orientation Orientation
        {
            get
            {
                return m_Orientation;
            }
        }
        private List<DataView> m_Views = new List<DataView>();
          
        #region Component Designer generated code
        
        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_HScrollbar = new System.Windows.Forms.HScrollBar();
            this.m_VScrollbar = new System.Windows.Forms.VScrollBar();
            this.SuspendLayout();
            // 
            // m_HScrollbar
            // 
            this.m_HScrollbar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_HScrollbar.Location = new System.Drawing.Point(0, 139);
            this.m_HScrollbar.Name = "m_HScrollbar";
            this.m_HScrollbar.Size = new System.Drawing.Size(239, 17);
            this.m_HScrollbar.TabIndex = 0;
            this.m_HScrollbar.Visible = false;
            // 
            // m_VScrollbar
            // 
            this.m_VScrollbar.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_VScrollbar.Location = new System.Drawing.Point(239, 0);
            this.m_VScrollbar.Name = "m_VScrollbar";
            this.m_VScrollbar.Size = new System.Drawing.Size(17, 25);
            this.m_VScrollbar.TabIndex = 0;
            this.m_VScrollbar.Visible = false;
            // 
            // DataView1OrN
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.m_HScrollbar);
            this.Controls.Add(this.m_VScrollbar);
            this.AutoScroll = true;
            this.DoubleBuffered = true;
            this.Name = "DataView1OrN";
            this.Size = new System.Drawing.Size(256, 156);
            this.ResumeLayout(false);
        }
        /// <summary>
        /// Docked bottom and right and hidden at first; UpdateLayout shows at most the one matching
        /// the orientation.
        /// </summary>
        private System.Windows.Forms.HScrollBar m_HScrollbar;
        private System.Windows.Forms.VScrollBar m_VScrollbar;
        
        #endregion
    }
}
