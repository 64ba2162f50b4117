/*
 * Adapts NumericDataView to a docked Meter: the view info comes from CreateInfo, and the Range and
 * Value overrides read the meter directly and write to it only when the new value differs.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;

namespace NationalInstruments.SignalExpress.Plugins
{
	public class mswMeter : NumericDataView
	{
        Meter m_Meter;

        public mswMeter()
		{
			InitializeComponent();
			Controls.SetChildIndex(m_Meter, 0);
		}

		public override DataViewInfo CreateInfo()
		{
            return new MeterViewInfo();
		}

        public MeterViewInfo MeterInfo
        {
            get { return base.Info as MeterViewInfo; }
        }

        #region Overriden Properties
        protected override Range Range
        {
            get { return m_Meter.Range; }

            set 
            {
                // Skipping equal ranges avoids reassigning the meter's scale on every update.
                if (m_Meter.Range != value)
                    m_Meter.Range = value;
            }
        }

        protected override Double Value
        {
            get { return m_Meter.Value; }

            set 
            {
                // A NaN sample is dropped rather than shown, leaving the needle at the previous
                // value.
                if (!Double.IsNaN(value) && m_Meter.Value != value)
                    m_Meter.Value = value;
            }
        }
        #endregion Overriden Properties

	    private void InitializeComponent()
	    {
            this.m_Meter = new NationalInstruments.UI.WindowsForms.Meter();
            ((System.ComponentModel.ISupportInitialize)(this.m_Meter)).BeginInit();
            this.SuspendLayout();
            // 
            // m_Meter
            // 
            this.m_Meter.CaptionVisible = false;
            this.m_Meter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_Meter.Location = new System.Drawing.Point(0, 13);
            this.m_Meter.Name = "m_Gauge";
            this.m_Meter.Size = new System.Drawing.Size(200, 120);
            this.m_Meter.TabIndex = 0;
            this.m_Meter.MajorDivisions.LabelFormat = new FormatString(FormatStringMode.Numeric, "s0");
            this.m_Meter.OutOfRangeMode = NumericOutOfRangeMode.UseOutOfRangeColor;
            // 
            // mswMeter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.m_Meter);
            this.MinimumSize = new System.Drawing.Size(200, 120);
            this.Name = "mswMeter";
            this.Size = new System.Drawing.Size(200, 120);
            ((System.ComponentModel.ISupportInitialize)(this.m_Meter)).EndInit();
            this.ResumeLayout(false);
        }
	}
}
