/*
 * Adapts NumericDataView to a Tank that fills the control: CreateInfo yields TankViewInfo, and
 * Range and Value pass through to the tank, ignoring writes that repeat the current setting.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;

namespace NationalInstruments.SignalExpress.Plugins
{
	public class mswTank : NumericDataView
	{
        Tank m_Tank;
        
        public mswTank()
		{
			InitializeComponent();
			// Index 0 brings the tank to the front of the child controls.
			Controls.SetChildIndex(m_Tank, 0);
		}

		public override DataViewInfo CreateInfo()
		{
            return new TankViewInfo();
		}

        public TankViewInfo TankInfo
        {
            get { return base.Info as TankViewInfo; }
        }

        #region Overriden Properties
        protected override Range Range
        {
            get { return m_Tank.Range; }

            set 
            {
                if (m_Tank.Range != value)
                    m_Tank.Range = value;
            }
        }

        protected override Double Value
        {
            get { return m_Tank.Value; }

            set 
            {
                // NaN input leaves the fill level unchanged.
                if (!Double.IsNaN(value) && m_Tank.Value != value)
                    m_Tank.Value = value;
            }
        }
        #endregion Overriden Properties

	    private void InitializeComponent()
	    {
            this.m_Tank = new NationalInstruments.UI.WindowsForms.Tank();
            ((System.ComponentModel.ISupportInitialize)(this.m_Tank)).BeginInit();
            this.SuspendLayout();
            // 
            // m_Tank
            // 
            this.m_Tank.CaptionVisible = false;
            this.m_Tank.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_Tank.Location = new System.Drawing.Point(0, 13);
            this.m_Tank.Name = "m_Gauge";
            this.m_Tank.Size = new System.Drawing.Size(75, 175);
            this.m_Tank.TabIndex = 0;
            this.m_Tank.MajorDivisions.LabelFormat = new FormatString(FormatStringMode.Numeric, "s0");
            this.m_Tank.OutOfRangeMode = NumericOutOfRangeMode.UseOutOfRangeColor;
            // 
            // mswTank
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.m_Tank);
            this.MinimumSize = new System.Drawing.Size(75, 175);
            this.Name = "mswTank";
            this.Size = new System.Drawing.Size(75, 175);
            ((System.ComponentModel.ISupportInitialize)(this.m_Tank)).EndInit();
            this.ResumeLayout(false);
        }
	}
}
