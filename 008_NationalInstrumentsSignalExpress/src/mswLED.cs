/*
 * Shows one boolean signal as a name on the left half and a square LED on the right half, centred
 * vertically. Each info, signal or data change runs DoUpdate, which copies colours and font
 * settings from the LEDInfo and, when a signal exists, its name and value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;

namespace NationalInstruments.SignalExpress.Plugins
{
    public class mswLED : DataView
    {
        public mswLED()
        {
            InitializeComponent();
        }
        
        #region Overiden methods
        /// <summary>
        /// Gives any caller of CreateInfo, such as DataView1OrN, an LEDInfo for this view type.
        /// </summary>
        public override DataViewInfo CreateInfo()
        {
            return new LEDInfo();
        }
        
        public LEDInfo MyInfo
        {
            get 
            {
                return Info as LEDInfo;
            }
        }
        protected bool Value
        {
            get
            {
                return m_LED.Value;
            }
            set
            {
                m_LED.Value = value;
            }
        }
        /// <summary>
        /// Skips layout until an LEDInfo is set. The LED side is the smaller of the height and half
        /// the width: 200 by 50 gives a 50-pixel LED at (100, 0), while 100 by 120 gives a 50-pixel
        /// LED at (50, 35).
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            
            if(MyInfo == null)
            {
                return;
            }
                
            m_Text.Size = new Size(Width/2, Height);
            int width = this.Width / 2;
            int y = 0;
            int size = Math.Min(this.Height, width);
            m_LED.Size = new Size(size, size);
            if(size != this.Height)
            {
                y = (this.Height - size) / 2;
            }
            m_LED.Location = new Point(width, y);		
        }

        protected override void DoSignalsChanged()
        {
            base.DoSignalsChanged();
            DoUpdate();
        }
        
        protected override void DoInfoChanged()
        {
            base.DoInfoChanged();
            DoUpdate();
        }
        
        protected override void DoDataChanged()
        {
            base.DoDataChanged();
            DoUpdate();
        }
        
        /// <summary>
        /// Requires Info to be an LEDInfo, since MyInfo is used here without a null check.
        /// </summary>
        private void DoUpdate()
        {
            if(m_LED.OnColor != MyInfo.TrueColor)
            {
                m_LED.OnColor = MyInfo.TrueColor;
            }
            if(m_LED.OffColor != MyInfo.FalseColor)
            {
                m_LED.OffColor = MyInfo.FalseColor;
            }
            
            if(m_Text.AutoFont != MyInfo.AutoSizeText)
            {
                m_Text.AutoFont = MyInfo.AutoSizeText;
            }
            // An explicit font is applied only with auto-sizing off, since the label sizes its own
            // font otherwise.
            if(!m_Text.AutoFont)
            {
                if(m_Text.Font != MyInfo.Font)
                {
                    m_Text.Font = MyInfo.Font;
                }
            }
            if(Info.HasSignal())
            {
                if(m_Text.Text != Info.FirstSignalName)
                {
                    m_Text.Text = Info.FirstSignalName;
                }
                // The unboxing cast requires the first signal value to be a boxed bool; without a
                // signal the label is cleared but the LED keeps its last state.
                if(m_LED.Value != (bool) Info.FirstSignalValue)
                {
                    m_LED.Value = (bool) Info.FirstSignalValue; 
                }
            }
            else if(m_Text.Text != String.Empty)
            {
                m_Text.Text = String.Empty;
            }
        }
        #endregion
        
        #region Windows Forms Designer generated code
        
        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_LED = new NationalInstruments.UI.WindowsForms.Led();
            ((System.ComponentModel.ISupportInitialize)(this.m_LED)).BeginInit();
            this.SuspendLayout();
            // 
            // m_LED
            // 
            ((NationalInstruments.UI.WindowsForms.ControlBase)(this.m_LED)).CaptionVisible = false;
            this.m_LED.Name = "m_LED";
            // 
            // m_Text
            // 
            this.m_Text = new FillLabel();
            // 
            // mswLed
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.m_LED);
            this.Controls.Add(this.m_Text);
            this.MinimumSize = new System.Drawing.Size(200, 50);
            this.Name = "mswLED";
            this.Size = new System.Drawing.Size(200, 50);
            ((System.ComponentModel.ISupportInitialize)(this.m_LED)).EndInit();
            this.ResumeLayout(false);
        }
        private NationalInstruments.UI.WindowsForms.Led m_LED;
        
        private FillLabel m_Text;
        #endregion
    }
    
}
