namespace NationalInstruments.SignalExpress.Plugins
{
    partial class EventDetails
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
            this.m_TextForm = new WebTextBrowser();
            this.SuspendLayout();
            // 
            // m_TextForm
            // 
            this.m_TextForm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TextForm.Location = new System.Drawing.Point(0, 0);
            this.m_TextForm.MinimumSize = new System.Drawing.Size(20, 20);
            this.m_TextForm.Name = "m_TextForm";
            this.m_TextForm.Size = new System.Drawing.Size(433, 373);
            this.m_TextForm.TabIndex = 0;
            // 
            // EventDetails
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(433, 373);
            this.Controls.Add(this.m_TextForm);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EventDetails";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = global::NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_EVENT_PROPERTIES;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EventDetails_FormClosing);
            this.ResumeLayout(false);

        }

        #endregion

        private WebTextBrowser m_TextForm;


    }
}
