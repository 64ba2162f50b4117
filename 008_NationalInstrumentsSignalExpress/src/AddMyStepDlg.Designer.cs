namespace NationalInstruments.SignalExpress.Plugins
{
    public partial class AddMyStepDlg : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button m_Cancel;
        private System.Windows.Forms.Button m_OK;
        private System.Windows.Forms.TextBox m_StepName;
        private System.Windows.Forms.Label m_Details;
        private System.Windows.Forms.PictureBox m_Picture;
        private System.Windows.Forms.Label m_StepNameLabel;
        private System.Windows.Forms.Label m_PathLabel;
        private System.Windows.Forms.Button m_NewFolder;
        private System.Windows.Forms.TreeView m_Palette;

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
            this.m_Cancel = new System.Windows.Forms.Button();
            this.m_OK = new System.Windows.Forms.Button();
            this.m_StepName = new System.Windows.Forms.TextBox();
            this.m_Details = new System.Windows.Forms.Label();
            this.m_Picture = new System.Windows.Forms.PictureBox();
            this.m_StepNameLabel = new System.Windows.Forms.Label();
            this.m_PathLabel = new System.Windows.Forms.Label();
            this.m_NewFolder = new System.Windows.Forms.Button();
            this.m_Palette = new System.Windows.Forms.TreeView();
            ((System.ComponentModel.ISupportInitialize)(this.m_Picture)).BeginInit();
            this.SuspendLayout();
            // 
            // m_Cancel
            // 
            this.m_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_Cancel.Location = new System.Drawing.Point(301, 259);
            this.m_Cancel.Name = "m_Cancel";
            this.m_Cancel.Size = new System.Drawing.Size(75, 23);
            this.m_Cancel.TabIndex = 0;
            this.m_Cancel.Text = "Cancel";
            this.m_Cancel.UseVisualStyleBackColor = true;
            // 
            // m_OK
            // 
            this.m_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_OK.Location = new System.Drawing.Point(209, 259);
            this.m_OK.Name = "m_OK";
            this.m_OK.Size = new System.Drawing.Size(75, 23);
            this.m_OK.TabIndex = 0;
            this.m_OK.Text = "Add";
            this.m_OK.UseVisualStyleBackColor = true;
            // 
            // m_StepName
            // 
            this.m_StepName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_StepName.Location = new System.Drawing.Point(90, 64);
            this.m_StepName.Name = "m_StepName";
            this.m_StepName.Size = new System.Drawing.Size(284, 20);
            this.m_StepName.TabIndex = 0;
            // 
            // m_Details
            // 
            this.m_Details.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_Details.Location = new System.Drawing.Point(87, 13);
            this.m_Details.Name = "m_Details";
            this.m_Details.Size = new System.Drawing.Size(287, 45);
            this.m_Details.TabIndex = 2;
            this.m_Details.Text = "Adds this step, and it\'s current configuration, to the My Steps palette.";
            // 
            // m_Picture
            // 
            this.m_Picture.Location = new System.Drawing.Point(12, 13);
            this.m_Picture.Name = "m_Picture";
            this.m_Picture.Size = new System.Drawing.Size(69, 45);
            this.m_Picture.TabIndex = 3;
            this.m_Picture.TabStop = false;
            // 
            // m_StepNameLabel
            // 
            this.m_StepNameLabel.AutoSize = true;
            this.m_StepNameLabel.Location = new System.Drawing.Point(9, 67);
            this.m_StepNameLabel.Name = "m_StepNameLabel";
            this.m_StepNameLabel.Size = new System.Drawing.Size(61, 13);
            this.m_StepNameLabel.TabIndex = 4;
            this.m_StepNameLabel.Text = "Step name:";
            // 
            // m_PathLabel
            // 
            this.m_PathLabel.AutoSize = true;
            this.m_PathLabel.Location = new System.Drawing.Point(9, 92);
            this.m_PathLabel.Name = "m_PathLabel";
            this.m_PathLabel.Size = new System.Drawing.Size(52, 13);
            this.m_PathLabel.TabIndex = 4;
            this.m_PathLabel.Text = "Create in:";
            // 
            // m_NewFolder
            // 
            this.m_NewFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_NewFolder.Location = new System.Drawing.Point(90, 259);
            this.m_NewFolder.Name = "m_NewFolder";
            this.m_NewFolder.Size = new System.Drawing.Size(102, 23);
            this.m_NewFolder.TabIndex = 0;
            this.m_NewFolder.Text = "New Folder";
            this.m_NewFolder.UseVisualStyleBackColor = true;
            // 
            // m_Palette
            // 
            this.m_Palette.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_Palette.HideSelection = false;
            this.m_Palette.LabelEdit = true;
            this.m_Palette.Location = new System.Drawing.Point(90, 90);
            this.m_Palette.Name = "m_Palette";
            this.m_Palette.Size = new System.Drawing.Size(285, 157);
            this.m_Palette.TabIndex = 5;
            // 
            // AddMyStepDlg
            // 
            this.AcceptButton = this.m_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_Cancel;
            this.ClientSize = new System.Drawing.Size(388, 294);
            this.Controls.Add(this.m_Palette);
            this.Controls.Add(this.m_PathLabel);
            this.Controls.Add(this.m_StepNameLabel);
            this.Controls.Add(this.m_Picture);
            this.Controls.Add(this.m_Details);
            this.Controls.Add(this.m_StepName);
            this.Controls.Add(this.m_OK);
            this.Controls.Add(this.m_NewFolder);
            this.Controls.Add(this.m_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddMyStepDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "AddMyStepDlg";
            ((System.ComponentModel.ISupportInitialize)(this.m_Picture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
