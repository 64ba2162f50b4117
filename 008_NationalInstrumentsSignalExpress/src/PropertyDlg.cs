/*
 * Shows a fixed-size properties dialog for one data view, with a title tab always first and
 * further tabs chosen by the type of the view's Info. Each tab hosts a single page control. The
 * numeric format page writes its edits into the view as they happen, so the OK button only closes
 * the dialog. The Help button opens the compiled help file at the topic given by the page on the
 * selected tab, using a hidden owner form created in the constructor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NationalInstruments.SignalExpress.Plugins
{
	/// <summary>
	/// Summary description for PropertyDlg.
	/// </summary>
	public class PropertyDlg : System.Windows.Forms.Form
	{
        private System.Windows.Forms.Form m_HelpForm;            // empty form for HTML Help.

        private System.Windows.Forms.Button helpButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.TabControl propertyTabControl;
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public PropertyDlg(DataView dataView)
        {
            InitializeComponent();

            // The help owner form is built after setup. CreateControl forces its window to exist
            // so it can serve as the parent of the help window.
            SetupDialog(dataView);
            
            //  Owner form used for showing HTML Help.
            m_HelpForm = new Form();
            m_HelpForm.CreateControl();
        }
        /// <summary>
        /// The type checks run top to bottom and the first match wins, so an Info matching none of
        /// them gets only the title tab. NumericFormatTabPage accepts only a NumericViewInfo,
        /// LargeDisplayInfo or TableViewInfo and throws for anything else.
        /// </summary>
        private void SetupDialog(DataView dataView)
        {
            this.Text = Properties.Resources.IDS_PROPDLG_TITLE;
            okButton.Text = Properties.Resources.IDS_OK;
            helpButton.Text = Properties.Resources.IDS_HELP;

            ControlBox = false;     // Remove the control box

            TabPage tabPage = new TabPage(Properties.Resources.IDS_PROPDLG_TITLETAB);
            tabPage.Controls.Add(new TitleTabPage(dataView));
            propertyTabControl.TabPages.Add(tabPage);
            
            if (dataView.Info as SlideViewInfo != null || dataView.Info as TankViewInfo != null ||
                dataView.Info as ThermometerViewInfo != null || dataView.Info as MeterViewInfo != null ||
                dataView.Info as GaugeViewInfo != null)
            {
                tabPage = new TabPage(Properties.Resources.IDS_PROPDLG_NUMERICFORMATTAB);
                tabPage.BackColor = System.Drawing.SystemColors.Control;
                tabPage.Controls.Add(new NumericFormatTabPage(dataView));
                propertyTabControl.TabPages.Add(tabPage);

                tabPage = new TabPage(Properties.Resources.IDS_PROPDLG_MISCTAB);
                tabPage.BackColor = System.Drawing.SystemColors.Control;
                tabPage.Controls.Add(new ScalarTabPage(dataView));
                propertyTabControl.TabPages.Add(tabPage);
            }
            else if (dataView.Info as TableViewInfo != null)
            {
                tabPage = new TabPage(Properties.Resources.IDS_PROPDLG_NUMERICFORMATTAB);
                tabPage.BackColor = System.Drawing.SystemColors.Control;
                tabPage.Controls.Add(new NumericFormatTabPage(dataView));
                propertyTabControl.TabPages.Add(tabPage);
            }
            else if (dataView.Info as LargeDisplayInfo != null)
            {
                tabPage = new TabPage(Properties.Resources.IDS_PROPDLG_NUMERICFORMATTAB);
                tabPage.BackColor = System.Drawing.SystemColors.Control;
                tabPage.Controls.Add(new NumericFormatTabPage(dataView));
                propertyTabControl.TabPages.Add(tabPage);

                tabPage = new TabPage(Properties.Resources.IDS_PROPDLG_MISCTAB);
                tabPage.BackColor = System.Drawing.SystemColors.Control;
                tabPage.Controls.Add(new LargeDisplayTabPage(dataView));
                propertyTabControl.TabPages.Add(tabPage);
            }
            else if (dataView.Info as LEDInfo != null)
            {
                tabPage = new TabPage(Properties.Resources.IDS_PROPDLG_MISCTAB);
                tabPage.BackColor = System.Drawing.SystemColors.Control;
                tabPage.Controls.Add(new LEDTabPage(dataView));
                propertyTabControl.TabPages.Add(tabPage);
            }
        }

        private void okButton_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void helpButton_Click(object sender, System.EventArgs e)
        {
            // Each tab page holds exactly one control, added in SetupDialog, so Controls[0] is the
            // page whose help topic is wanted.
            string helpFile = (propertyTabControl.TabPages[propertyTabControl.SelectedIndex].Controls[0] as TabPageCommon).GetHTMLHelpFile();

            // The path is the help directory, then the language-adjusted expresswb base name, then
            // .chm.
            Help.ShowHelp(m_HelpForm,
                            SignalExpress.Shared.Helpers.HelpDir + 
                            SignalExpress.Shared.Helpers.AppendLang("\\expresswb")
                            + ".chm", HelpNavigator.Topic, helpFile);
        }

		/// <summary>
        /// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				// The help owner form is not in components, so it is disposed here.
				m_HelpForm.Dispose();
			}
			base.Dispose( disposing );
		}

        #region Windows Form Designer generated code

		private void InitializeComponent()
		{
            this.helpButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.propertyTabControl = new System.Windows.Forms.TabControl();
            this.SuspendLayout();
            // 
            // helpButton
            // 
            this.helpButton.Location = new System.Drawing.Point(381, 385);
            this.helpButton.Name = "helpButton";
            this.helpButton.Size = new System.Drawing.Size(85, 22);
            this.helpButton.TabIndex = 1;
            this.helpButton.Text = "Help";
            this.helpButton.UseVisualStyleBackColor = true;
            this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(285, 385);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(85, 22);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // propertyTabControl
            // 
            this.propertyTabControl.Location = new System.Drawing.Point(3, 3);
            this.propertyTabControl.Name = "propertyTabControl";
            this.propertyTabControl.SelectedIndex = 0;
            this.propertyTabControl.Size = new System.Drawing.Size(464, 373);
            this.propertyTabControl.TabIndex = 2;
            // 
            // PropertyDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(476, 413);
            this.Controls.Add(this.propertyTabControl);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.helpButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "PropertyDlg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Display Properties";
            this.ResumeLayout(false);
        }
        #endregion

    }
}
