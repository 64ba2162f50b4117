/*
 * A property-dialog tab page that edits the display settings scalar views share: the label font,
 * whether the signal name and value are shown, and, for sliders only, the orientation. The
 * constructor picks a ScalarTabPageImpl subclass from the runtime type of the DataView's Info and
 * keeps it in m_Impl, through which every read and write goes. SetupTabPage then fills the
 * controls from m_Impl. After that, each control's event handler writes its new value back through
 * m_Impl and calls SendChangesForPropertyDialog. InitializeComponent must run before SetupTabPage,
 * because setup assigns to the controls it creates.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using NationalInstruments.SignalExpress.Plugins;

namespace NationalInstruments.SignalExpress.Plugins
{
    public class ScalarTabPage : TabPageCommon
    {
        /// <summary>
        /// Type-specific editor chosen in the constructor; every getter and setter call on this
        /// page goes through it.
        /// </summary>
        private ScalarTabPageImpl m_Impl;
        private System.Windows.Forms.Button fontButton;
        private System.Windows.Forms.TextBox fontString;
        private System.Windows.Forms.FontDialog fontDialog;

        private System.Windows.Forms.CheckBox showSignalName;
        private System.Windows.Forms.CheckBox showSignalValue;
        private System.Windows.Forms.Label orientationLabel;
        private System.Windows.Forms.ListBox orientationListBox;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label textFormattingLabel;

        public ScalarTabPage(DataView dataView)
        {
            InitializeComponent();

            m_HelpHTML = "Display_Misc_DB.html";
            m_DataView = dataView;

            // The checks run in order and the first match wins; Info must be one of these five
            // types, since nothing else assigns m_Impl and SetupTabPage reads from it straight
            // away.
            if (dataView.Info as GaugeViewInfo != null)
            {
                m_Impl = new ScalarTabPageImpl_Gauge(dataView);
            }
            else if (dataView.Info as MeterViewInfo != null)
            {
                m_Impl = new ScalarTabPageImpl_Meter(dataView);
            }
            else if (dataView.Info as TankViewInfo != null)
            {
                m_Impl = new ScalarTabPageImpl_Tank(dataView);
            }
            else if (dataView.Info as ThermometerViewInfo != null)
            {
                m_Impl = new ScalarTabPageImpl_Thermometer(dataView);
            }
            else if (dataView.Info as SlideViewInfo != null)
            {
                m_Impl = new ScalarTabPageImpl_Slider(dataView);
            }

            SetupTabPage();
        }

        private void SetupTabPage()
        {
            // Held true while the controls are filled, because assigning Checked or SelectedIndex
            // below can raise the change handlers.
            m_InSetup = true;

            // Set the text descriptions
            fontButton.Text = Properties.Resources.IDS_PROPDLG_FONT;
            showSignalName.Text = Properties.Resources.IDS_PROPDLG_SHOWSIGNALNAME;
            showSignalValue.Text = Properties.Resources.IDS_PROPDLG_SHOWSIGNALVALUE;
            orientationLabel.Text = Properties.Resources.IDS_PROPDLG_ORIENTATION;
            textFormattingLabel.Text = Properties.Resources.IDS_PROPDLG_TEXTFORMATTING;

            // populate the fields that are for scalar info object types
            if (m_DataView.Info as SlideViewInfo != null)
            {
                // populate the orientation list only for slider controls , donot show it for gauge controls 
                orientationLabel.Enabled = true;
                orientationListBox.Enabled = true;

                // Keep these items in this order: index 0 is read as Vertical and any other index
                // as Horizontal, both here and in orientationListBox_SelectedIndexChanged.
                orientationListBox.Items.Add (Properties.Resources.IDS_PROPDLG_ORIENTATION_VERTICAL);
                orientationListBox.Items.Add(Properties.Resources.IDS_PROPDLG_ORIENTATION_HORIZONTAL);

                if (m_Impl.GetOrientation() == Orientation.Vertical)
                {
                    orientationListBox.SelectedIndex = 0;
                }
                else
                {
                    orientationListBox.SelectedIndex = 1;
                }
            }
            else
            {
                // For non-slider views the whole orientation group is hidden, and the list stays
                // empty and disabled as the designer created it.
                groupBox2.Hide();
                orientationLabel.Hide();
                orientationListBox.Hide();
            }

            showSignalName.Checked = m_Impl.GetShowSignalName ();
            showSignalValue.Checked = m_Impl.GetShowSignalValue ();

            fontDialog.Font = m_Impl.GetFont();
            // A 10-point Arial font shows as "Arial 10 pt"; the size is a float, so a fractional
            // size such as 8.25 appears in full.
            fontString.Text = fontDialog.Font.Name + " " + fontDialog.Font.Size + " pt";

            m_InSetup = false;
        }

        public override string GetHTMLHelpFile()
        {
            // Help comes from m_Impl, so this override does not return the file the constructor
            // stored in m_HelpHTML.
            return m_Impl.GetHelpHTMLFile();
        }

        private void fontButton_Click(object sender, EventArgs e)
        {
            // Only Cancel is ignored; any other result updates the read-only font text, passes the
            // font to m_Impl and notifies the dialog.
            if (fontDialog.ShowDialog() != DialogResult.Cancel)
            {
                fontString.Text = fontDialog.Font.Name + " " + fontDialog.Font.Size + " pt";
                m_Impl.SetFont(fontDialog.Font);
                SendChangesForPropertyDialog();
            }
        }

        private void showSignalName_CheckedChanged(object sender, EventArgs e)
        {
            m_Impl.SetShowSignalName(showSignalName.Checked);
            SendChangesForPropertyDialog();
        }

        private void showSignalValue_CheckedChanged(object sender, EventArgs e)
        {
            m_Impl.SetShowSignalValue(showSignalValue.Checked);
            SendChangesForPropertyDialog();
        }

        private void orientationListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListControl listBox = sender as ListControl;
            // Index 0 maps to Vertical; every other index, including -1 when nothing is selected,
            // maps to Horizontal.
            if (listBox.SelectedIndex.Equals (0))
            {
                m_Impl.SetOrientation(Orientation.Vertical);
            }
            else
            {
                m_Impl.SetOrientation(Orientation.Horizontal);
            }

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
            // Owned components are released only on an explicit Dispose, not when called from a
            // finalizer.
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
            this.fontButton = new System.Windows.Forms.Button();
            this.fontString = new System.Windows.Forms.TextBox();
            this.fontDialog = new System.Windows.Forms.FontDialog();
            this.showSignalName = new System.Windows.Forms.CheckBox();
            this.showSignalValue = new System.Windows.Forms.CheckBox();
            this.orientationLabel = new System.Windows.Forms.Label();
            this.orientationListBox = new System.Windows.Forms.ListBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.textFormattingLabel = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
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
            // showSignalName
            // 
            this.showSignalName.AutoSize = true;
            this.showSignalName.Location = new System.Drawing.Point(20, 76);
            this.showSignalName.Name = "showSignalName";
            this.showSignalName.Size = new System.Drawing.Size(122, 17);
            this.showSignalName.TabIndex = 5;
            this.showSignalName.Text = "Show Signal Name?";
            this.showSignalName.UseVisualStyleBackColor = true;
            this.showSignalName.CheckedChanged += new System.EventHandler(this.showSignalName_CheckedChanged);
            // 
            // showSignalValue
            // 
            this.showSignalValue.AutoSize = true;
            this.showSignalValue.Location = new System.Drawing.Point(20, 99);
            this.showSignalValue.Name = "showSignalValue";
            this.showSignalValue.Size = new System.Drawing.Size(121, 17);
            this.showSignalValue.TabIndex = 6;
            this.showSignalValue.Text = "Show Signal Value?";
            this.showSignalValue.UseVisualStyleBackColor = true;
            this.showSignalValue.CheckedChanged += new System.EventHandler(this.showSignalValue_CheckedChanged);
            // 
            // orientationLabel
            // 
            this.orientationLabel.AutoSize = true;
            this.orientationLabel.Enabled = false;
            this.orientationLabel.Location = new System.Drawing.Point(17, 0);
            this.orientationLabel.Name = "orientationLabel";
            this.orientationLabel.Size = new System.Drawing.Size(58, 13);
            this.orientationLabel.TabIndex = 8;
            this.orientationLabel.Text = "Orientation";
            // 
            // orientationListBox
            // 
            this.orientationListBox.Enabled = false;
            this.orientationListBox.FormattingEnabled = true;
            this.orientationListBox.Location = new System.Drawing.Point(20, 43);
            this.orientationListBox.Name = "orientationListBox";
            this.orientationListBox.Size = new System.Drawing.Size(101, 30);
            this.orientationListBox.TabIndex = 7;
            this.orientationListBox.SelectedIndexChanged += new System.EventHandler(this.orientationListBox_SelectedIndexChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.textFormattingLabel);
            this.groupBox1.Controls.Add(this.showSignalValue);
            this.groupBox1.Controls.Add(this.showSignalName);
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
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.orientationLabel);
            this.groupBox2.Controls.Add(this.orientationListBox);
            this.groupBox2.Location = new System.Drawing.Point(16, 211);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(430, 122);
            this.groupBox2.TabIndex = 10;
            this.groupBox2.TabStop = false;
            // 
            // ScalarTabPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "ScalarTabPage";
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
