/*
 * Holds a test form that keeps an in-memory list of step records. Its Add button takes a name and
 * path from AddMyStepDlg, and its Manage button gives the list to ManageMyStepsDlg. The file also
 * holds an event argument that carries one string and a rename dialog whose text box is read and
 * written through NewName.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using NationalInstruments.SignalExpress.Plugins.Properties;

namespace NationalInstruments.SignalExpress.Plugins
{
    /// <summary>
    /// A plain record of a step's name, icon, path and ID, with no checks on any value.
    /// </summary>
    public class MyStepTreeItem
    {
        string m_StepName;
        Icon m_Icon;
        string m_StepPath;
        Guid m_ID;

        public Guid ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }
        public string StepName
        {
            get { return m_StepName; }
            set { m_StepName = value; }
        }
        public Icon Icon
        {
            get { return m_Icon; }
            set { m_Icon = value; }
        }
        public string StepPath
        {
            get { return m_StepPath; }
            set { m_StepPath = value; }
        }

        public MyStepTreeItem(string name, Icon icon, string path, Guid id)
        {
            m_StepName = name;
            m_Icon = icon;
            m_StepPath = path;
            m_ID = id;
        }
    }

    public class MyStepTest : Form
    {
        /// <summary>
        /// The one list passed to both dialogs: Add appends to it and an OK from Manage replaces
        /// it.
        /// </summary>
        List<MyStepTreeItem> items = new List<MyStepTreeItem>();
        /// <summary>
        /// Add keeps the default location; Manage is placed at (50, 50) so the two don't overlap.
        /// </summary>
        public MyStepTest()
        {
            Button b = new Button();
            b.Text = "Add";
            b.Click += new EventHandler(AddClick);
            Controls.Add(b);
            b = new Button();
            b.Text = "Manage";
            b.Location = new System.Drawing.Point(50, 50);
            b.Click += new EventHandler(manage_Click);
            Controls.Add(b);
        }

        void AddClick(object sender, EventArgs e)
        {
            using AddMyStepDlg dlg = new AddMyStepDlg();
            // The dialog gets the current steps and "NewStep" as the proposed name.
            dlg.Init(items, "NewStep");
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Each new step gets a fresh Guid and the shared-variable icon from the resources.
                MyStepTreeItem item =
                    new MyStepTreeItem(dlg.StepName, Properties.Resources.IDI_SHARED_VAR, dlg.StepPath, Guid.NewGuid());
                items.Add(item);
            }
        }

        void manage_Click(object sender, EventArgs e)
        {
            using ManageMyStepsDlg dlg = new ManageMyStepsDlg();
            dlg.Init(items);
            // Only OK replaces this list with the one the dialog exposes; Cancel keeps it.
            if (dlg.ShowDialog() != DialogResult.OK)
                return;
            items.Clear();
            // From here the form holds the dialog's list, so later Add and Manage calls work on
            // it.
            items = dlg.Items;
        }
    }


    /// <summary>
    /// Event data that carries a single string, which handlers may also replace through the setter.
    /// </summary>
    public class StringEventArgs : EventArgs
    {
        private string m_String;

        public string String
        {
            get { return m_String; }
            set { m_String = value; }
        }

        public StringEventArgs(string str)
        {
            m_String = str;
        }
    }

    /// <summary>
    /// OK and Cancel set DialogResult and are the accept and cancel buttons, so Enter or Esc closes
    /// the dialog with that result; the caller then reads NewName, which is at most 64 characters.
    /// </summary>
    public class RenameDlg : System.Windows.Forms.Form
    {

        private System.Windows.Forms.TextBox m_Name;
        private System.Windows.Forms.Button m_OK;
        private System.Windows.Forms.Button m_Cancel;
        private System.Windows.Forms.Label m_Label;
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// Resource strings replace the literal texts set in InitializeComponent, so these are the
        /// texts shown.
        /// </summary>
        public RenameDlg()
        {
            InitializeComponent();

            Text = Properties.Resources.IDS_RENAME_DLG;
            m_Label.Text = Properties.Resources.IDS_RENAME_DESC;
            m_OK.Text = Properties.Resources.IDS_OK;
            m_Cancel.Text = Properties.Resources.IDS_CANCEL;
        }

        /// <summary>
        /// Reads and writes the text box directly; set it before ShowDialog to prefill the current
        /// name.
        /// </summary>
        public string NewName
        {
            get
            {
                return m_Name.Text;
            }
            set
            {
                m_Name.Text = value;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.m_Name = new System.Windows.Forms.TextBox();
            this.m_OK = new System.Windows.Forms.Button();
            this.m_Cancel = new System.Windows.Forms.Button();
            this.m_Label = new System.Windows.Forms.Label();
            this.SuspendLayout();

            // Name
            this.m_Name.Location = new System.Drawing.Point(13, 33);
            this.m_Name.MaxLength = 64;
            this.m_Name.Name = "m_Name";
            this.m_Name.Size = new System.Drawing.Size(224, 20);
            this.m_Name.TabIndex = 0;

            // OK
            this.m_OK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.m_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_OK.Location = new System.Drawing.Point(42, 70);
            this.m_OK.Name = "m_OK";
            this.m_OK.Size = new System.Drawing.Size(75, 23);
            this.m_OK.TabIndex = 1;
            this.m_OK.Text = "OK";
            this.m_OK.UseVisualStyleBackColor = true;

            // Cancel
            this.m_Cancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.m_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_Cancel.Location = new System.Drawing.Point(123, 70);
            this.m_Cancel.Name = "m_Cancel";
            this.m_Cancel.Size = new System.Drawing.Size(75, 23);
            this.m_Cancel.TabIndex = 1;
            this.m_Cancel.Text = "Cancel";
            this.m_Cancel.UseVisualStyleBackColor = true;

            // Name Label
            this.m_Label.AutoSize = true;
            this.m_Label.Location = new System.Drawing.Point(13, 14);
            this.m_Label.Name = "m_Label";
            this.m_Label.Size = new System.Drawing.Size(118, 13);
            this.m_Label.TabIndex = 2;
            this.m_Label.Text = "Enter Data View Name:";
            this.m_Label.UseMnemonic = false;

            // RenameDlg
            this.AcceptButton = this.m_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_Cancel;
            this.ClientSize = new System.Drawing.Size(249, 105);
            this.ControlBox = false;
            this.Controls.Add(this.m_Label);
            this.Controls.Add(this.m_Cancel);
            this.Controls.Add(this.m_OK);
            this.Controls.Add(this.m_Name);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "RenameDlg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "RenameDlg";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
