/*
 * Base for controls that show one numeric signal: a subclass draws it through the abstract Range
 * and Value, while this class owns a name label docked on top and a formatted value label docked
 * at the bottom. Every info, signal or data change runs UpdateSignal, which pushes range, value
 * and label text from the NumericViewInfo and then relays out. The layout pass sizes each label to
 * its measured text height, or collapses it to zero when that label is turned off.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;
using NationalInstruments.SignalExpress;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins
{
    public abstract class NumericDataView : DataView
    {
        public NumericDataView()
        {
            InitializeComponent();
        }
        
        protected abstract NationalInstruments.UI.Range Range
        {
            get;
            set;
        }
        
        protected Label Digital
        {
            get
            {
                return m_Digital;
            }
        }
        protected Label Description 
        {
            get
            {
                return m_Description;
            }
        }
        /// <summary>
        /// Null when Info is not a NumericViewInfo; UpdateSignal uses it without a check, while
        /// SizeLabels returns early.
        /// </summary>
        protected NumericViewInfo NumericInfo
        {
            get
            {
                return Info as NumericViewInfo;
            }
        }
        protected abstract double Value
        {
            get;
            set;
        }       
        
        #region on changing events

         
        protected override void DoInfoChanged()
        {
            base.DoInfoChanged();
            UpdateSignal();
        }
        protected override void DoSignalsChanged()
        {
            base.DoSignalsChanged();
            UpdateSignal();
        }
        protected override void DoDataChanged()
        {
            base.DoDataChanged();
            UpdateSignal();
        }
        
        /// <summary>
        /// With no first signal the value is zeroed and both labels cleared; otherwise the first
        /// signal value is converted to double and shown, and the digital text is refreshed only
        /// while ShowNumericValue is on, so a hidden label keeps its last text.
        /// </summary>
        protected virtual void UpdateSignal()
        {
            Range = NumericInfo.Range;
            if(m_Digital.Visible != NumericInfo.ShowNumericValue)
            {
                m_Digital.Visible = NumericInfo.ShowNumericValue;
            }
            mxwData signal = NumericInfo.FirstSignal;
            if(signal == null)
            {
                Value = 0;
                DescriptionText = String.Empty;
                DigitalText = String.Empty;
            }
            else
            {
                double value = Convert.ToDouble(NumericInfo.FirstSignalValue);
                SetNewValue(value);
                DescriptionText = NumericInfo.FirstSignalName;
                if(NumericInfo.ShowNumericValue)
                {
                    // The text follows the info's NumericFormat, given the value and a default
                    // format state.
                    DigitalText = NumericInfo.NumericFormat.FormatValue(null, new NumericFormatModeArgs(value, default(NumericFormatState)));
                }
            }
            UpdateLayout();
        }
        
        private void SetNewValue(double newVal)
        {
            Value = newVal;
        }
        
        private string DigitalText
        {
            get
            {
                return m_Digital.Text;
            }
            set
            {
                // Assigning only on change avoids redundant Label updates on every data change.
                if(m_Digital.Text != value)
                {
                    m_Digital.Text = value;
                }
            }
        }
        
        private string DescriptionText
        {
            get
            {
                return m_Description.Text;
            }
            set
            {
                if(m_Description.Text != value)
                {
                    m_Description.Text = value;
                }
            }
        }
        #endregion
        
        #region Layout updating routine
        
        protected override void UpdateLayout()
        {
            base.UpdateLayout();
            SizeLabels();
        }
        
        /// <summary>
        /// Heights come from MeasureString wrapped to the label width plus 2 pixels, e.g. a
        /// measured 15.4 becomes 17; a label that is turned off gets height 0, so its docked strip
        /// takes no room.
        /// </summary>
        private void SizeLabels()
        {                
            if(NumericInfo == null)
            {
                return;
            }
            using(Graphics g = this.CreateGraphics())
            {
                if(NumericInfo.ShowSignalName)
                {
                    if(m_Description.Font != NumericInfo.Font)
                    {
                        m_Description.Font = NumericInfo.Font;
                    }
                    
                    StringFormat sf = new StringFormat();                
                    sf.Trimming = StringTrimming.None;	
                    int desiredSize = (int) g.MeasureString(m_Description.Text, NumericInfo.Font, m_Description.Width, sf).Height + 2;
                    sf.Dispose();
                    
                    if(m_Description.Height != desiredSize)
                    {
                        m_Description.Height = desiredSize;
                    }
                }
                else
                {
                    if(m_Description.Height != 0)
                    {
                        m_Description.Height = 0;
                    }
                }
                
                
                if(NumericInfo.ShowNumericValue)
                {
                    if(m_Digital.Font != NumericInfo.Font)
                    {
                        m_Digital.Font = NumericInfo.Font;
                    }
                    // The value label is measured 10 pixels narrower than its width, so its text
                    // wraps slightly earlier than the name label's.
                    int desiredSize = (int) g.MeasureString(m_Digital.Text, NumericInfo.Font, m_Digital.Width - 10).Height + 2;
                    if(m_Digital.Height != desiredSize)
                    {
                        m_Digital.Height = desiredSize;
                    }			
                }
                else
                {
                    if(m_Digital.Height != 0)
                    {
                        m_Digital.Height =  0;
                    }		
                }
            }
        }
        #endregion
        
        #region Component Designer generated code
        
        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_Digital = new System.Windows.Forms.Label();
            this.m_Description = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_Digital
            // 
            this.m_Digital.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_Digital.Location = new System.Drawing.Point(0, 167);
            this.m_Digital.Name = "m_Digital";
            this.m_Digital.Size = new System.Drawing.Size(150, 13);
            this.m_Digital.TabIndex = 1;
            this.m_Digital.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // m_Description
            // 
            this.m_Description.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_Description.Location = new System.Drawing.Point(0, 0);
            this.m_Description.Name = "m_Description";
            this.m_Description.Size = new System.Drawing.Size(150, 13);
            this.m_Description.TabIndex = 2;
            this.m_Description.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // NumericDataView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.m_Description);
            this.Controls.Add(this.m_Digital);
            this.MinimumSize = new System.Drawing.Size(150, 150);
            this.Name = "NumericDataView";
            this.Size = new System.Drawing.Size(150, 180);
            this.ResumeLayout(false);
        }
        private System.Windows.Forms.Label m_Digital;
        private System.Windows.Forms.Label m_Description;
        #endregion
    }
    
}
