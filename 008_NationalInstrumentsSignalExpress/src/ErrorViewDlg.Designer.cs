namespace NationalInstruments.SignalExpress.Plugins
{
    partial class ErrorViewDlg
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
            this.m_ContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_Demo1 = new System.Windows.Forms.ToolStripMenuItem();
            this.m_ErrorView = new ErrorView();
            this.m_ContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_ContextMenu
            // 
            this.m_ContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_Demo1});
            this.m_ContextMenu.Name = "m_ContextMenu";
            this.m_ContextMenu.Size = new System.Drawing.Size(119, 26);
            // 
            // m_Demo1
            // 
            this.m_Demo1.Name = "m_Demo1";
            this.m_Demo1.Size = new System.Drawing.Size(118, 22);
            this.m_Demo1.Text = "Demo1";
            this.m_Demo1.Click += new System.EventHandler(this.m_Demo1_Click);
            // 
            // m_ErrorView
            // 
            this.m_ErrorView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_ErrorView.Location = new System.Drawing.Point(0, 0);
            this.m_ErrorView.Name = "m_ErrorView";
            this.m_ErrorView.Size = new System.Drawing.Size(296, 379);
            this.m_ErrorView.TabIndex = 0;
            // 
            // ErrorViewDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(296, 379);
            this.Controls.Add(this.m_ErrorView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MinimumSize = new System.Drawing.Size(250, 300);
            this.Name = "ErrorViewDlg";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = global::NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_ERROR_LIST;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ErrorViewDlg_FormClosing);
            this.m_ContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private ErrorView m_ErrorView;
        private System.Windows.Forms.ContextMenuStrip m_ContextMenu;
        private System.Windows.Forms.ToolStripMenuItem m_Demo1;
    }
}
