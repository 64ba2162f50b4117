namespace NationalInstruments.SignalExpress.Shared
{
	partial class ViewWrapper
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

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ViewWrapper));
            this.m_View = new AxExpressWorkbenchControls.AxexwbWndWrapper();
            ((System.ComponentModel.ISupportInitialize)(this.m_View)).BeginInit();
            this.SuspendLayout();
            // 
            // m_View
            // 
            this.m_View.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_View.Enabled = true;
            this.m_View.Location = new System.Drawing.Point(0, 0);
            this.m_View.Name = "m_View";
            this.m_View.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("m_View.OcxState")));
            this.m_View.Size = new System.Drawing.Size(534, 413);
            this.m_View.TabIndex = 0;
            // 
            // ViewWrapper
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_View);
            this.Name = "ViewWrapper";
            this.Size = new System.Drawing.Size(534, 413);
            ((System.ComponentModel.ISupportInitialize)(this.m_View)).EndInit();
            this.ResumeLayout(false);

		}

		#endregion

        private AxExpressWorkbenchControls.AxexwbWndWrapper m_View;



	}
}
