/*
 * Shows the view's signals as waveform plots on a docked graph, where every plot shares one X axis
 * and one Y axis. A signals change rebuilds the plot set, with one plot per signal that holds an
 * AnalogWaveform<double>. A data change redraws those same plots in order without creating new
 * ones.
 */
using System.ComponentModel;
using System.Collections.Generic;

namespace NationalInstruments.SignalExpress.Plugins
{
	public class GraphDataView : DataView
	{
		NationalInstruments.UI.WindowsForms.WaveformGraph m_Graph;
		NationalInstruments.UI.WaveformPlot m_DefaultPlot;
		NationalInstruments.UI.XAxis m_DefaultXAxis;
		NationalInstruments.UI.YAxis m_DefaultYAxis;
		#region Controls & methods
		private System.ComponentModel.IContainer components = null;

		public GraphDataView()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			// Add any initialization after the InitializeComponent() call
			// Turn off immediate updates so we can batch updates and draw them all at once
			m_Graph.ImmediateUpdates = false;
		}

		public NationalInstruments.UI.WindowsForms.WaveformGraph Graph
		{
			get { return m_Graph; }
		}

		public override DataViewInfo CreateInfo()
		{
			return new GraphInfo();
		}

		public GraphInfo MeterInfo
		{
			get
			{
				// Null when Info is not a GraphInfo.
				return this.Info as GraphInfo;
			}
		}

		protected override void DoSignalsChanged()
		{
			base.DoSignalsChanged();
			UpdateGraph(true);
		}

		protected override void DoInfoChanged()
		{
			base.DoInfoChanged();
		}

		protected override void DoDataChanged()
		{
			base.DoDataChanged();
			UpdateGraph(false);
		}

		/// <summary>
		/// With createPlots true, builds a fresh plot per waveform signal. Otherwise it feeds each
		/// waveform to the existing plot at the next index, so it relies on the plots from the last
		/// rebuild lining up with the waveform signals in the same order.
		/// </summary>
		private void UpdateGraph(bool createPlots)
		{
			List<NationalInstruments.UI.WaveformPlot> plotList = new List<NationalInstruments.UI.WaveformPlot>();
			int plotIndex = 0;

			foreach (mxwData data in this.Info.Signals.List)
			{
				NationalInstruments.AnalogWaveform<double> waveform = data.Value as NationalInstruments.AnalogWaveform<double>;
				// Signals of any other type are skipped: they get no plot and don't advance
				// plotIndex. For signals [waveform, number, waveform], the plots used are indices
				// 0 and 1.
				if (waveform != null)
				{
					NationalInstruments.UI.WaveformPlot plot;
					if (createPlots)
					{
						plot = CreatePlot();
						plot.PlotWaveform(waveform);
						plotList.Add(plot);
					}
					else
					{
						plot = m_Graph.Plots[plotIndex++];
						plot.PlotWaveform(waveform);
					}
				}
			}
			if (createPlots)
			{
				// All new plots are built before the old ones, including the designer's
				// m_DefaultPlot, are removed, so the collection is swapped in one step.
				m_Graph.Plots.Clear();
				m_Graph.Plots.AddRange(plotList.ToArray());
			}
		}

		private NationalInstruments.UI.WaveformPlot CreatePlot() 
		{
			// Every plot is bound to the designer's default axes, so all waveforms share one
			// scale.
			NationalInstruments.UI.WaveformPlot plot = new NationalInstruments.UI.WaveformPlot(m_DefaultXAxis, m_DefaultYAxis);
			return plot;
		}

		#endregion Controls & methods

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion Component Designer generated code

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_Graph = new NationalInstruments.UI.WindowsForms.WaveformGraph();
			this.m_DefaultPlot = new NationalInstruments.UI.WaveformPlot();
			this.m_DefaultXAxis = new NationalInstruments.UI.XAxis();
			this.m_DefaultYAxis = new NationalInstruments.UI.YAxis();
			((System.ComponentModel.ISupportInitialize)(this.m_Graph)).BeginInit();
			this.SuspendLayout();
			// 
			// m_Graph
			// 
			this.m_Graph.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_Graph.InteractionMode = ((NationalInstruments.UI.GraphInteractionModes)((((((((NationalInstruments.UI.GraphInteractionModes.ZoomX | NationalInstruments.UI.GraphInteractionModes.ZoomY) 
						| NationalInstruments.UI.GraphInteractionModes.ZoomAroundPoint) 
						| NationalInstruments.UI.GraphInteractionModes.PanX) 
						| NationalInstruments.UI.GraphInteractionModes.PanY) 
						| NationalInstruments.UI.GraphInteractionModes.DragCursor) 
						| NationalInstruments.UI.GraphInteractionModes.DragAnnotationCaption) 
						| NationalInstruments.UI.GraphInteractionModes.EditRange)));
			this.m_Graph.Location = new System.Drawing.Point(0, 0);
			this.m_Graph.Name = "m_Graph";
			this.m_Graph.Plots.AddRange(new NationalInstruments.UI.WaveformPlot[] {
			this.m_DefaultPlot});
			this.m_Graph.Size = new System.Drawing.Size(472, 408);
			this.m_Graph.TabIndex = 0;
			this.m_Graph.XAxes.AddRange(new NationalInstruments.UI.XAxis[] {
			this.m_DefaultXAxis});
			this.m_Graph.YAxes.AddRange(new NationalInstruments.UI.YAxis[] {
			this.m_DefaultYAxis});
			// 
			// m_DefaultPlot
			// 
			this.m_DefaultPlot.XAxis = this.m_DefaultXAxis;
			this.m_DefaultPlot.YAxis = this.m_DefaultYAxis;
			// 
			// GraphDataView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_Graph);
			this.Name = "GraphDataView";
			this.Size = new System.Drawing.Size(472, 408);
			((System.ComponentModel.ISupportInitialize)(this.m_Graph)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion Component Designer generated code
	}
}
