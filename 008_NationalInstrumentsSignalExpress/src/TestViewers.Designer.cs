#pragma warning disable 1591 

namespace NationalInstruments.SignalExpress.Plugins
{
    partial class TestViewers
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.setNumSignalsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.serializeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deserializeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gaugeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.meterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.thermometerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tankToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.waveformToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.largeDisplayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lEDsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sliderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tableViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.setNumSignalsToolStripMenuItem,
            this.serializeToolStripMenuItem,
            this.deserializeToolStripMenuItem,
            this.createToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(156, 136);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(155, 22);
            this.toolStripMenuItem1.Text = "ShowSize";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // setNumSignalsToolStripMenuItem
            // 
            this.setNumSignalsToolStripMenuItem.Name = "setNumSignalsToolStripMenuItem";
            this.setNumSignalsToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.setNumSignalsToolStripMenuItem.Text = "SetNumSignals";
            this.setNumSignalsToolStripMenuItem.Click += new System.EventHandler(this.setNumSignalsToolStripMenuItem_Click);
            // 
            // serializeToolStripMenuItem
            // 
            this.serializeToolStripMenuItem.Name = "serializeToolStripMenuItem";
            this.serializeToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.serializeToolStripMenuItem.Text = "Serialize";
            this.serializeToolStripMenuItem.Click += new System.EventHandler(this.serializeToolStripMenuItem_Click);
            // 
            // deserializeToolStripMenuItem
            // 
            this.deserializeToolStripMenuItem.Name = "deserializeToolStripMenuItem";
            this.deserializeToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.deserializeToolStripMenuItem.Text = "Deserialize";
            this.deserializeToolStripMenuItem.Click += new System.EventHandler(this.deserializeToolStripMenuItem_Click);
            // 
            // createToolStripMenuItem
            // 
            this.createToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.gaugeToolStripMenuItem,
            this.meterToolStripMenuItem,
            this.thermometerToolStripMenuItem,
            this.tankToolStripMenuItem,
            this.waveformToolStripMenuItem,
            this.largeDisplayToolStripMenuItem,
            this.lEDsToolStripMenuItem,
            this.sliderToolStripMenuItem,
            this.tableViewToolStripMenuItem});
            this.createToolStripMenuItem.Name = "createToolStripMenuItem";
            this.createToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.createToolStripMenuItem.Text = "Create";
            // 
            // gaugeToolStripMenuItem
            // 
            this.gaugeToolStripMenuItem.Name = "gaugeToolStripMenuItem";
            this.gaugeToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.gaugeToolStripMenuItem.Text = "Gauge";
            this.gaugeToolStripMenuItem.Click += new System.EventHandler(this.gaugeToolStripMenuItem_Click);
            // 
            // meterToolStripMenuItem
            // 
            this.meterToolStripMenuItem.Name = "meterToolStripMenuItem";
            this.meterToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.meterToolStripMenuItem.Text = "Meter";
            this.meterToolStripMenuItem.Click += new System.EventHandler(this.meterToolStripMenuItem_Click);
            // 
            // thermometerToolStripMenuItem
            // 
            this.thermometerToolStripMenuItem.Name = "thermometerToolStripMenuItem";
            this.thermometerToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.thermometerToolStripMenuItem.Text = "Thermometer";
            this.thermometerToolStripMenuItem.Click += new System.EventHandler(this.thermometerToolStripMenuItem_Click);
            // 
            // tankToolStripMenuItem
            // 
            this.tankToolStripMenuItem.Name = "tankToolStripMenuItem";
            this.tankToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.tankToolStripMenuItem.Text = "Tank";
            this.tankToolStripMenuItem.Click += new System.EventHandler(this.tankToolStripMenuItem_Click);
            // 
            // waveformToolStripMenuItem
            // 
            this.waveformToolStripMenuItem.Name = "waveformToolStripMenuItem";
            this.waveformToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.waveformToolStripMenuItem.Text = "Waveform";
            this.waveformToolStripMenuItem.Click += new System.EventHandler(this.waveformToolStripMenuItem_Click);
            // 
            // largeDisplayToolStripMenuItem
            // 
            this.largeDisplayToolStripMenuItem.Name = "largeDisplayToolStripMenuItem";
            this.largeDisplayToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.largeDisplayToolStripMenuItem.Text = "Large Display";
            this.largeDisplayToolStripMenuItem.Click += new System.EventHandler(this.largeDisplayToolStripMenuItem_Click);
            // 
            // lEDsToolStripMenuItem
            // 
            this.lEDsToolStripMenuItem.Name = "lEDsToolStripMenuItem";
            this.lEDsToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.lEDsToolStripMenuItem.Text = "LEDs";
            this.lEDsToolStripMenuItem.Click += new System.EventHandler(this.lEDsToolStripMenuItem_Click);
            // 
            // sliderToolStripMenuItem
            // 
            this.sliderToolStripMenuItem.Name = "sliderToolStripMenuItem";
            this.sliderToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.sliderToolStripMenuItem.Text = "Slider";
            this.sliderToolStripMenuItem.Click += new System.EventHandler(this.sliderToolStripMenuItem_Click);
            // 
            // tableViewToolStripMenuItem
            // 
            this.tableViewToolStripMenuItem.Name = "tableViewToolStripMenuItem";
            this.tableViewToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.tableViewToolStripMenuItem.Text = "Table View";
            this.tableViewToolStripMenuItem.Click += new System.EventHandler(this.tableViewToolStripMenuItem_Click);
            // 
            // TestViewers
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(644, 512);
            this.Name = "TestViewers";
            this.Text = "TestViewers";
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
              
        #endregion

        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem setNumSignalsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem serializeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deserializeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem createToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem gaugeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem meterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem thermometerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tankToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem waveformToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem largeDisplayToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lEDsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sliderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tableViewToolStripMenuItem;
    }
}
#pragma warning restore 1591
