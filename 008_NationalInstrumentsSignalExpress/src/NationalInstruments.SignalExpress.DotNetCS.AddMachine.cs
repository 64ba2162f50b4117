/*
 * A small dialog that asks for a machine name or address and is closed by OK or Cancel through
 * their DialogResult values. The same form serves removal as well: DeleteDialog changes only the
 * title. MachineName returns the text box contents as typed, without any checks.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using NationalInstruments.SignalExpress.Shared;
using NationalInstruments.SignalExpress.Plugins.Properties;

namespace NationalInstruments.SignalExpress.Plugins
{
    public class AddMachine : Form
    {
        Label m_Description;
        TextBox m_Name;
        Button m_OK;
        Button m_Cancel;
        private System.ComponentModel.IContainer components = null;

        public AddMachine()
        {
            InitializeComponent();
            Text = Resources.IDS_ADD_MACHINE_TITLE;
            m_Description.Text = Resources.IDS_ADD_MACHINE_DESC;
            m_OK.Text = Resources.IDS_OK;
            m_Cancel.Text = Resources.IDS_CANCEL;
            // Setting DialogResult on the buttons lets ShowDialog return the matching result
            // without click handlers.
            m_OK.DialogResult = DialogResult.OK;
            m_Cancel.DialogResult = DialogResult.Cancel;
        }
        /// <summary>
        /// Write-only; only the window title changes, and the description and buttons stay the
        /// same.
        /// </summary>
        public bool DeleteDialog
        {
            set
            {
                if (value)
                {
                    this.Text = Resources.IDS_REMOVE_MACHINE;
                }
                else
                {
                   this.Text = Resources.IDS_ADD_MACHINE_TITLE;
                }
            }
        }
        public string MachineName
        {
            get { return m_Name.Text; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region " Windows Form Designer generated code "

        /// <summary>
        /// This method is required for Windows Forms designer support
        /// </summary>
        private void InitializeComponent()
        {
            this.m_Description = new System.Windows.Forms.Label();
            this.m_Name = new System.Windows.Forms.TextBox();
            this.m_OK = new System.Windows.Forms.Button();
            this.m_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_Description
            // 
            this.m_Description.AutoSize = true;
            this.m_Description.Location = new System.Drawing.Point(13, 13);
            this.m_Description.Name = "m_Description";
            this.m_Description.Size = new System.Drawing.Size(142, 13);
            this.m_Description.TabIndex = 0;
            this.m_Description.Text = "Machine name or IP address";
            // 
            // m_Name
            // 
            this.m_Name.Location = new System.Drawing.Point(16, 30);
            this.m_Name.Name = "m_Name";
            this.m_Name.Size = new System.Drawing.Size(205, 20);
            this.m_Name.TabIndex = 1;
            // 
            // m_OK
            // 
            this.m_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_OK.AutoSize = true;
            this.m_OK.Location = new System.Drawing.Point(65, 65);
            this.m_OK.Name = "m_OK";
            this.m_OK.Size = new System.Drawing.Size(75, 23);
            this.m_OK.TabIndex = 2;
            this.m_OK.Text = "OK";
            this.m_OK.UseVisualStyleBackColor = true;
            // 
            // m_Cancel
            // 
            this.m_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_Cancel.AutoSize = true;
            this.m_Cancel.Location = new System.Drawing.Point(146, 65);
            this.m_Cancel.Name = "m_Cancel";
            this.m_Cancel.Size = new System.Drawing.Size(75, 23);
            this.m_Cancel.TabIndex = 2;
            this.m_Cancel.Text = "Cancel";
            this.m_Cancel.UseVisualStyleBackColor = true;
            // 
            // AddMachine
            // 
            this.AcceptButton = this.m_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_Cancel;
            this.ClientSize = new System.Drawing.Size(237, 100);
            this.Controls.Add(this.m_Cancel);
            this.Controls.Add(this.m_OK);
            this.Controls.Add(this.m_Name);
            this.Controls.Add(this.m_Description);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "AddMachine";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add Machine";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
