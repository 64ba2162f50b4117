/*
 * A property-dialog tab page for editing a data view's two titles, the display title and the data
 * view title. The constructor keeps dataView.Info, refuses a null one, and fills both text boxes
 * from it in SetupTabPage. Edits are written back to that info object and announced through
 * SendChangesForPropertyDialog only when a text box loses focus, not on every keystroke.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using NationalInstruments.SignalExpress.Plugins;

namespace NationalInstruments.SignalExpress.Plugins
{
    public class TitleTabPage : TabPageCommon
    {
        private DataViewInfo m_DataViewInfo;
        private System.Windows.Forms.TextBox displayTitle;
        private System.Windows.Forms.TextBox dataViewTitle;
        private System.Windows.Forms.Label displayTitleLabel;
        private System.Windows.Forms.Label dataViewTitleLabel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;

        public TitleTabPage(DataView dataView)
        {
            InitializeComponent();

            m_HelpHTML = "Display_Title_DB.html";
            m_DataView = dataView;

            // A null Info is refused up front because SetupTabPage and both focus handlers
            // dereference m_DataViewInfo.
            if (dataView.Info != null)
            {
                m_DataViewInfo = dataView.Info;
            }
            else
            {
                throw new Exception("TitleTabPage dataView.Info is invalid");
            }

            SetupTabPage();
        }

        private void SetupTabPage()
        {
            // Raised while the text boxes are filled; assigning Text raises TextChanged, not
            // LostFocus, so no change is sent from this setup.
            m_InSetup = true;

            displayTitleLabel.Text = Properties.Resources.IDS_PROPDLG_DISPTITLE;
            dataViewTitleLabel.Text = Properties.Resources.IDS_PROPDLG_DATAVIEWTITLE;

            displayTitle.Text = m_DataViewInfo.DisplayTitle;
            dataViewTitle.Text = m_DataViewInfo.DataViewTitle;

            m_InSetup = false;
        }

        private void displayTitle_LostFocus(object sender, EventArgs e)
        {
            // The text is copied whole, so a box left empty stores an empty title, and leaving the
            // box unchanged still sends a change notice.
            m_DataViewInfo.DisplayTitle = displayTitle.Text;
            SendChangesForPropertyDialog();
        }

        private void dataViewTitle_LostFocus(object sender, EventArgs e)
        {
            m_DataViewInfo.DataViewTitle = dataViewTitle.Text;
            SendChangesForPropertyDialog();
        }

        #region Windows Form Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.displayTitle = new System.Windows.Forms.TextBox();
            this.dataViewTitle = new System.Windows.Forms.TextBox();
            this.displayTitleLabel = new System.Windows.Forms.Label();
            this.dataViewTitleLabel = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // displayTitle
            // 
            this.displayTitle.Location = new System.Drawing.Point(20, 37);
            this.displayTitle.Name = "displayTitle";
            this.displayTitle.Size = new System.Drawing.Size(247, 20);
            this.displayTitle.TabIndex = 0;
            this.displayTitle.LostFocus += new System.EventHandler(this.displayTitle_LostFocus);
            // 
            // dataViewTitle
            // 
            this.dataViewTitle.Location = new System.Drawing.Point(15, 38);
            this.dataViewTitle.Name = "dataViewTitle";
            this.dataViewTitle.Size = new System.Drawing.Size(247, 20);
            this.dataViewTitle.TabIndex = 0;
            this.dataViewTitle.LostFocus += new System.EventHandler(this.dataViewTitle_LostFocus);
            // 
            // displayTitleLabel
            // 
            this.displayTitleLabel.AutoSize = true;
            this.displayTitleLabel.Location = new System.Drawing.Point(17, 20);
            this.displayTitleLabel.Name = "displayTitleLabel";
            this.displayTitleLabel.Size = new System.Drawing.Size(64, 13);
            this.displayTitleLabel.TabIndex = 1;
            this.displayTitleLabel.Text = "Display Title";
            // 
            // dataViewTitleLabel
            // 
            this.dataViewTitleLabel.AutoSize = true;
            this.dataViewTitleLabel.Location = new System.Drawing.Point(12, 21);
            this.dataViewTitleLabel.Name = "dataViewTitleLabel";
            this.dataViewTitleLabel.Size = new System.Drawing.Size(79, 13);
            this.dataViewTitleLabel.TabIndex = 1;
            this.dataViewTitleLabel.Text = "Data View Title";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.displayTitleLabel);
            this.groupBox1.Controls.Add(this.displayTitle);
            this.groupBox1.Location = new System.Drawing.Point(16, 24);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(430, 167);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.dataViewTitleLabel);
            this.groupBox2.Controls.Add(this.dataViewTitle);
            this.groupBox2.Location = new System.Drawing.Point(16, 207);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(430, 112);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            // 
            // TitleTabPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "TitleTabPage";
            this.Size = new System.Drawing.Size(456, 347);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
