/*
 * Presents a numeric value on a Thermometer docked to fill the control, built on NumericDataView:
 * the view info is a ThermometerViewInfo from CreateInfo, and Range and Value delegate to the
 * thermometer.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;

namespace NationalInstruments.SignalExpress.Plugins
{
	public class mswThermometer : NumericDataView
	{
        Thermometer m_Thermometer;
        
        public mswThermometer()
		{
			InitializeComponent();
			// Raising the thermometer to child index 0 places it in front of any other child
			// controls.
			Controls.SetChildIndex(m_Thermometer, 0);
		}

		public override DataViewInfo CreateInfo()
		{
            return new ThermometerViewInfo();
		}

        public ThermometerViewInfo ThermometerInfo
        {
            get { return base.Info as ThermometerViewInfo; }
        }

        #region Overriden Properties
        protected override Range Range
        {
            get { return m_Thermometer.Range; }

            set 
            {
                if (m_Thermometer.Range != value)
                    m_Thermometer.Range = value;
            }
        }

        protected override Double Value
        {
            get { return m_Thermometer.Value; }

            set 
            {
                // Only a non-NaN value that differs from the shown one is written, so NaN leaves
                // the last reading in place.
                if (!Double.IsNaN(value) && m_Thermometer.Value != value)
                    m_Thermometer.Value = value;
            }
        }
        #endregion Overriden Properties

	    private void InitializeComponent()
	    {
            this.m_Thermometer = new NationalInstruments.UI.WindowsForms.Thermometer();
            ((System.ComponentModel.ISupportInitialize)(this.m_Thermometer)).BeginInit();
            this.SuspendLayout();
            // 
            // m_Thermometer
            // 
            this.m_Thermometer.CaptionVisible = false;
            this.m_Thermometer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_Thermometer.Location = new System.Drawing.Point(0, 13);
            this.m_Thermometer.Name = "m_Gauge";
            this.m_Thermometer.Size = new System.Drawing.Size(100, 150);
            this.m_Thermometer.TabIndex = 0;
            this.m_Thermometer.MajorDivisions.LabelFormat = new FormatString(FormatStringMode.Numeric, "s0");
            this.m_Thermometer.OutOfRangeMode = NumericOutOfRangeMode.UseOutOfRangeColor;
            // 
            // mswThermometer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.m_Thermometer);
            this.MinimumSize = new System.Drawing.Size(100, 150);
            this.Name = "mswThermometer";
            this.Size = new System.Drawing.Size(100, 150);
            ((System.ComponentModel.ISupportInitialize)(this.m_Thermometer)).EndInit();
            this.ResumeLayout(false);
        }
	}
}
