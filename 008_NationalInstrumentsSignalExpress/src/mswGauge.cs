/*
 * Displays one numeric value on a Gauge that fills the control by adapting NumericDataView:
 * CreateInfo supplies the gauge's view info, and the Range and Value overrides forward to the
 * gauge.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;
using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;

namespace NationalInstruments.SignalExpress.Plugins
{
	public class mswGauge : NumericDataView
	{
        Gauge m_Gauge;

        public mswGauge()
		{
			InitializeComponent();
			// Puts the gauge at child index 0, the top of the z-order, so it draws above other
			// child controls.
			Controls.SetChildIndex(m_Gauge, 0);
		}

		public override DataViewInfo CreateInfo()
		{
            return new GaugeViewInfo();
		}

        public GaugeViewInfo GaugeInfo
        {
            get { return base.Info as GaugeViewInfo; }
        }

        #region Overriden Properties
        protected override Range Range
        {
            get { return m_Gauge.Range; }

            set 
            {
                if (m_Gauge.Range != value)
                    m_Gauge.Range = value;
            }
        }

        protected override Double Value
        {
            get { return m_Gauge.Value; }

            set 
            {
                // NaN is ignored, so the gauge keeps its last reading.
                if (!Double.IsNaN(value) && m_Gauge.Value != value)
                    m_Gauge.Value = value;
            }
        }
        #endregion Overriden Properties


	    private void InitializeComponent()
	    {
            this.m_Gauge = new NationalInstruments.UI.WindowsForms.Gauge();
            ((System.ComponentModel.ISupportInitialize)(this.m_Gauge)).BeginInit();
            this.SuspendLayout();
            // 
            // m_Gauge
            // 
            this.m_Gauge.CaptionVisible = false;
            this.m_Gauge.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_Gauge.Location = new System.Drawing.Point(0, 13);
            this.m_Gauge.Name = "m_Gauge";
            this.m_Gauge.Size = new System.Drawing.Size(150, 154);
            this.m_Gauge.TabIndex = 0;
            this.m_Gauge.MajorDivisions.LabelFormat = new FormatString(FormatStringMode.Numeric, "s0");
            this.m_Gauge.OutOfRangeMode = NumericOutOfRangeMode.UseOutOfRangeColor;
            // 
            // mswGauge
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.m_Gauge);
            this.MinimumSize = new System.Drawing.Size(150, 150);
            this.Name = "mswGauge";
            this.Size = new System.Drawing.Size(150, 180);
            ((System.ComponentModel.ISupportInitialize)(this.m_Gauge)).EndInit();
            this.ResumeLayout(false);
        }
	}
}
