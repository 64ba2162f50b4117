/*
 * Collects settings for adding signals: a signal count, a data type chosen in a combo box, and an
 * update rate in seconds. The OK button is both the accept button and carries DialogResult.OK, so
 * Enter or a click closes the form with OK. Callers then read NumSignals, DataType and UpdateRate,
 * which read the controls' current values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NationalInstruments;
using NationalInstruments.SignalExpress.Shared;
using NationalInstruments.SignalExpress;
namespace NationalInstruments.SignalExpress.Plugins
{
	public class subViewerAddSignal : System.Windows.Forms.Form
	{
		public subViewerAddSignal()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			AcceptButton = m_OK;
		}

		public int NumSignals
		{
			// NumericEdit.Value is a double, and the cast truncates toward zero, so 2.7 gives 2.
			get {return(int)m_NumSignals.Value;}
		}

		public Guid DataType
		{
			get
			{
				// Blank or unmatched combo text falls back to the double type. Matching is exact
				// and case-sensitive, so typed text such as "string" also yields the double type.
				Guid type = Helpers.g_LVDoubleType;
				if(m_Type.Text == "Double")
					type = Helpers.g_LVDoubleType;
				else if(m_Type.Text == "Boolean")
					type = Helpers.g_LVBooleanType;
				else if(m_Type.Text == "DoubleArray")
					type = Helpers.g_LVDoubleArrayType;
				else if(m_Type.Text == "String")
					type = Helpers.g_LVStringType;
				else if(m_Type.Text == "Waveform")
					type = Helpers.g_LVWaveformType;
				else if(m_Type.Text == "WaveformArray")
					type = Helpers.g_LVWaveformArrayType;
				return type;
			}
		}

		public double UpdateRate
		{
			// Held between 0.001 and int.MaxValue / 1000 seconds (an update timer's 1 ms to
			// int.MaxValue ms), starting at 1.
			get {return m_UpdateRate.Value;}
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.m_NumSignals = new NationalInstruments.UI.WindowsForms.NumericEdit();
			this.m_OK = new System.Windows.Forms.Button();
			this.m_Type = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.m_UpdateRate = new NationalInstruments.UI.WindowsForms.NumericEdit();
			((System.ComponentModel.ISupportInitialize)(this.m_NumSignals)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_UpdateRate)).BeginInit();
			this.SuspendLayout();
			// 
			// m_NumSignals
			// 
			this.m_NumSignals.Location = new System.Drawing.Point(13, 13);
			this.m_NumSignals.Name = "m_NumSignals";
			this.m_NumSignals.Size = new System.Drawing.Size(120, 20);
			this.m_NumSignals.TabIndex = 0;
			// 
			// m_OK
			// 
			this.m_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_OK.Location = new System.Drawing.Point(188, 231);
			this.m_OK.Name = "m_OK";
			this.m_OK.Size = new System.Drawing.Size(75, 23);
			this.m_OK.TabIndex = 1;
			this.m_OK.Text = "OK";
			this.m_OK.UseVisualStyleBackColor = true;
			// 
			// m_Type
			// 
			this.m_Type.FormattingEnabled = true;
			this.m_Type.Items.AddRange(new object[] {
            "Double",
            "Boolean",
            "String",
            "DoubleArray",
            "Waveform",
            "WaveformArray"});
			this.m_Type.Location = new System.Drawing.Point(13, 55);
			this.m_Type.Name = "m_Type";
			this.m_Type.Size = new System.Drawing.Size(121, 21);
			this.m_Type.TabIndex = 2;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(13, 94);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(68, 13);
			this.label1.TabIndex = 3;
			this.label1.Text = "Update Rate";
			// 
			// m_UpdateRate
			// 
			this.m_UpdateRate.Location = new System.Drawing.Point(12, 110);
			this.m_UpdateRate.Name = "m_UpdateRate";
			this.m_UpdateRate.Range = new NationalInstruments.UI.Range(0.001, int.MaxValue / 1000);
			this.m_UpdateRate.Size = new System.Drawing.Size(120, 20);
			this.m_UpdateRate.TabIndex = 0;
			this.m_UpdateRate.Value = 1;
			// 
			// subViewerAddSignal
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.m_Type);
			this.Controls.Add(this.m_OK);
			this.Controls.Add(this.m_UpdateRate);
			this.Controls.Add(this.m_NumSignals);
			this.Name = "subViewerAddSignal";
			this.Text = "subViewerAddSignal";
			((System.ComponentModel.ISupportInitialize)(this.m_NumSignals)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_UpdateRate)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		private NationalInstruments.UI.WindowsForms.NumericEdit m_NumSignals;
		private System.Windows.Forms.Button m_OK;
		private System.Windows.Forms.ComboBox m_Type;
		private System.Windows.Forms.Label label1;
		private NationalInstruments.UI.WindowsForms.NumericEdit m_UpdateRate;
		/// <summary>
		/// This stays null unless components are added to it, which is why Dispose checks it first.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
	}
}
