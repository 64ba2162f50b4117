/*
 * Edits the LargeDisplayInfo behind a DataView in the same way LEDTabPage edits an LEDInfo, but
 * without the colors. The constructor checks the Info type, then copies the size-to-fit flag and
 * the font into the controls while m_InSetup is raised. Each handler writes its value back to the
 * info and calls SendChangesForPropertyDialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NationalInstruments.SignalExpress.Plugins
{
    /// <summary>
    /// Property page of a large display (LargeDisplayInfo): text size and font. The font applies
    /// while the text is not sized to fit.
    /// </summary>
    public class LargeDisplayTabPage : TabPageCommon
    {
        private LargeDisplayInfo m_DataViewInfo;
        private System.Windows.Forms.Button fontButton;
        private System.Windows.Forms.TextBox fontString;
        private System.Windows.Forms.FontDialog fontDialog;
        private System.Windows.Forms.CheckBox autoSizeText;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label textFormattingLabel;

        public LargeDisplayTabPage(DataView dataView)
        {
            InitializeComponent();

            m_HelpHTML = "Display_Misc_DB.html";
            m_DataView = dataView;
            // Any Info other than a LargeDisplayInfo, null included, ends in the exception below;
            // a null dataView throws NullReferenceException here.
            m_DataViewInfo = dataView.Info as LargeDisplayInfo;
            if (m_DataViewInfo == null)
            {
                throw new Exception("LargeDisplayTabPage dataView.Info is invalid");
            }

            SetupTabPage();
        }

        private void SetupTabPage()
        {
            m_InSetup = true;

            fontButton.Text = Properties.Resources.IDS_PROPDLG_FONT;
            textFormattingLabel.Text = Properties.Resources.IDS_PROPDLG_TEXTFORMATTING;

            // If the stored value is true, this raises CheckedChanged, so
            // autoSizeText_CheckedChanged runs while m_InSetup is true and writes the unchanged
            // value back.
            autoSizeText.Checked = m_DataViewInfo.AutoSizeText;
            fontButton.Enabled = !autoSizeText.Checked;
            // Presetting the dialog makes it open at the current font; fontString below is built
            // from that same Font, for example a name followed by "12 pt".
            fontDialog.Font = m_DataViewInfo.Font;
            fontString.Text = fontDialog.Font.Name + " " + fontDialog.Font.Size + " pt";

            m_InSetup = false;
        }

        private void fontButton_Click(object sender, EventArgs e)
        {
            // Only Cancel leaves the info and the text box untouched.
            if (fontDialog.ShowDialog() != DialogResult.Cancel)
            {
                fontString.Text = fontDialog.Font.Name + " " + fontDialog.Font.Size + " pt";
                m_DataViewInfo.Font = fontDialog.Font;
                SendChangesForPropertyDialog();
            }
        }

        private void autoSizeText_CheckedChanged(object sender, EventArgs e)
        {
            m_DataViewInfo.AutoSizeText = autoSizeText.Checked;
            fontButton.Enabled = !autoSizeText.Checked;
            SendChangesForPropertyDialog();
        }

        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only fontButton and textFormattingLabel have their literal text replaced later, in
        /// SetupTabPage.
        /// </summary>
        private void InitializeComponent()
        {
            this.fontButton = new System.Windows.Forms.Button();
            this.fontString = new System.Windows.Forms.TextBox();
            this.fontDialog = new System.Windows.Forms.FontDialog();
            this.autoSizeText = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.textFormattingLabel = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // fontButton
            // 
            this.fontButton.Location = new System.Drawing.Point(20, 37);
            this.fontButton.Name = "fontButton";
            this.fontButton.Size = new System.Drawing.Size(75, 23);
            this.fontButton.TabIndex = 1;
            this.fontButton.Text = "Font";
            this.fontButton.UseVisualStyleBackColor = true;
            this.fontButton.Click += new System.EventHandler(this.fontButton_Click);
            // 
            // fontString
            // 
            this.fontString.BackColor = System.Drawing.SystemColors.Window;
            this.fontString.Enabled = false;
            this.fontString.Location = new System.Drawing.Point(101, 39);
            this.fontString.Name = "fontString";
            this.fontString.Size = new System.Drawing.Size(174, 20);
            this.fontString.TabIndex = 3;
            // 
            // autoSizeText
            // 
            this.autoSizeText.AutoSize = true;
            this.autoSizeText.Location = new System.Drawing.Point(20, 76);
            this.autoSizeText.Name = "autoSizeText";
            this.autoSizeText.Size = new System.Drawing.Size(122, 17);
            this.autoSizeText.TabIndex = 5;
            this.autoSizeText.Text = "Size Text to Fit";
            this.autoSizeText.UseVisualStyleBackColor = true;
            this.autoSizeText.CheckedChanged += new System.EventHandler(this.autoSizeText_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.textFormattingLabel);
            this.groupBox1.Controls.Add(this.autoSizeText);
            this.groupBox1.Controls.Add(this.fontString);
            this.groupBox1.Controls.Add(this.fontButton);
            this.groupBox1.Location = new System.Drawing.Point(16, 24);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(430, 167);
            this.groupBox1.TabIndex = 9;
            this.groupBox1.TabStop = false;
            // 
            // textFormattingLabel
            // 
            this.textFormattingLabel.AutoSize = true;
            this.textFormattingLabel.Location = new System.Drawing.Point(17, 0);
            this.textFormattingLabel.Name = "textFormattingLabel";
            this.textFormattingLabel.Size = new System.Drawing.Size(80, 13);
            this.textFormattingLabel.TabIndex = 11;
            this.textFormattingLabel.Text = "Text Formatting";
            // 
            // LargeDisplayTabPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.groupBox1);
            this.Name = "LargeDisplayTabPage";
            this.Size = new System.Drawing.Size(456, 347);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
