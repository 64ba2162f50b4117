/*
 * A modal-style progress dialog tied to a data grid during an import. Its table is read-only and
 * reports to the observer of the task the task manager returns for -1. The Done button is disabled
 * each time the form is shown and is enabled again only when the grid raises AfterImport. Clicking
 * Done empties the table and closes the form. The form has no control box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using NationalInstruments.SignalExpress.Shared;
using NationalInstruments.SignalExpress.Plugins.Properties;

namespace NationalInstruments.SignalExpress.Plugins
{
    public class ImportProgress : Form
    {
        mxwDataGrid m_Owner;
        Label m_ImportInfo;
        PropertyBagTable m_ImportTable;
        Button m_Done;
        private System.ComponentModel.IContainer components = null;

        public ImportProgress(mxwDataGrid owner)
        {
            InitializeComponent();
            m_Owner = owner;
            // Kept subscribed until Dispose, so the grid holds a reference to this form until
            // then.
            m_Owner.AfterImport += new System.EventHandler(m_Owner_AfterImport);
            m_ImportTable.EnableEditing = false;
            mxwTask task = TaskManager.Manager.GetTask(-1);
            m_ImportTable.Observer = task.Observer;
            m_Done.Click += new EventHandler(m_Done_Click);
            m_ImportInfo.Text = Resources.IDS_IMPORT_INFO;
            m_Done.Text = Resources.IDS_DONE;
            this.Text = Resources.IDS_IMPORT_TITLE;

        }
        void m_Done_Click(object sender, EventArgs e)
        {
            // Generating from an empty list clears the rows before the form closes.
            m_ImportTable.GenerateTable(new List<PropertyBag>());
            Close();
        }
        void m_Owner_AfterImport(object sender, EventArgs e)
        {
            m_Done.Enabled = true;
        }
        public PropertyBagTable ImportTable
        {
            get {
                return m_ImportTable;
            }
        }

        protected override void OnShown(EventArgs e)
        {
            // Reset on every show, so a reused form waits for the next AfterImport before it can
            // be dismissed.
            m_Done.Enabled = false;
            base.OnShown(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                m_Owner.AfterImport -= new System.EventHandler(m_Owner_AfterImport);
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportProgress));
            this.m_ImportInfo = new System.Windows.Forms.Label();
            this.m_ImportTable = new NationalInstruments.SignalExpress.Plugins.PropertyBagTable();
            this.m_Done = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_ImportInfo
            // 
            this.m_ImportInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ImportInfo.Location = new System.Drawing.Point(12, 9);
            this.m_ImportInfo.Name = "m_ImportInfo";
            this.m_ImportInfo.Size = new System.Drawing.Size(724, 93);
            this.m_ImportInfo.TabIndex = 0;
            this.m_ImportInfo.Text = "label1";
            // 
            // m_ImportTable
            // 
            this.m_ImportTable.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ImportTable.AutoSize = true;
            this.m_ImportTable.CanChangeVisibleColumns = true;
            this.m_ImportTable.EnableEditing = true;
            this.m_ImportTable.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_ImportTable.HasFilterByActiveBlock = true;
            this.m_ImportTable.InvisibleColumns = ((System.Collections.Generic.List<string>)(resources.GetObject("m_ImportTable.InvisibleColumns")));
            this.m_ImportTable.Location = new System.Drawing.Point(15, 115);
            this.m_ImportTable.MultiSelect = true;
            this.m_ImportTable.Name = "m_ImportTable";
            this.m_ImportTable.PropertyGrid = null;
            this.m_ImportTable.SelectedBlock = ((ushort)(0));
            this.m_ImportTable.Size = new System.Drawing.Size(721, 277);
            this.m_ImportTable.TabIndex = 1;
            this.m_ImportTable.ViewOnlySelectedBlock = false;
            this.m_ImportTable.VisibleColumns = ((System.Collections.Generic.List<string>)(resources.GetObject("m_ImportTable.VisibleColumns")));
            // 
            // m_Done
            // 
            this.m_Done.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_Done.Location = new System.Drawing.Point(661, 420);
            this.m_Done.Name = "m_Done";
            this.m_Done.Size = new System.Drawing.Size(75, 23);
            this.m_Done.TabIndex = 2;
            this.m_Done.Text = "Done";
            this.m_Done.UseVisualStyleBackColor = true;
            // 
            // ImportProgress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(748, 455);
            this.ControlBox = false;
            this.Controls.Add(this.m_Done);
            this.Controls.Add(this.m_ImportTable);
            this.Controls.Add(this.m_ImportInfo);
            this.Name = "ImportProgress";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ImportProgress";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
