using System;
using System.Drawing;
using System.Windows.Forms;

namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
    partial class AnalyzerDebugView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_TextBox = new System.Windows.Forms.TextBox();
            this.m_ContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.showBlocksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showRulesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.writeDebugInfoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_ContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_TextBox
            // 
            this.m_TextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TextBox.Location = new System.Drawing.Point(0, 0);
            this.m_TextBox.Multiline = true;
            this.m_TextBox.Name = "m_TextBox";
            this.m_TextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.m_TextBox.Size = new System.Drawing.Size(382, 311);
            this.m_TextBox.TabIndex = 0;
            // 
            // m_ContextMenu
            // 
            this.m_ContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showBlocksToolStripMenuItem,
            this.showRulesToolStripMenuItem,
            this.writeDebugInfoToolStripMenuItem});
            this.m_ContextMenu.Name = "m_ContextMenu";
            this.m_ContextMenu.Size = new System.Drawing.Size(169, 70);
            // 
            // showBlocksToolStripMenuItem
            // 
            this.showBlocksToolStripMenuItem.Name = "showBlocksToolStripMenuItem";
            this.showBlocksToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.showBlocksToolStripMenuItem.Text = "Show Blocks";
            this.showBlocksToolStripMenuItem.Click += new System.EventHandler(this.showBlocksToolStripMenuItem_Click);
            // 
            // showRulesToolStripMenuItem
            // 
            this.showRulesToolStripMenuItem.Name = "showRulesToolStripMenuItem";
            this.showRulesToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.showRulesToolStripMenuItem.Text = "Add Rule";
            this.showRulesToolStripMenuItem.Click += new System.EventHandler(this.showRulesToolStripMenuItem_Click);
            // 
            // writeDebugInfoToolStripMenuItem
            // 
            this.writeDebugInfoToolStripMenuItem.Name = "writeDebugInfoToolStripMenuItem";
            this.writeDebugInfoToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.writeDebugInfoToolStripMenuItem.Text = "Write Debug Info";
            this.writeDebugInfoToolStripMenuItem.Click += new System.EventHandler(this.writeDebugInfoToolStripMenuItem_Click);
            // 
            // AnalyzerDebugView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(382, 311);
            this.Controls.Add(this.m_TextBox);
            this.MaximumSize = new System.Drawing.Size(1000, 1000);
            this.Name = "AnalyzerDebugView";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AnalyzerDebugView_FormClosing);
            this.m_ContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox m_TextBox;
        private System.Windows.Forms.ContextMenuStrip m_ContextMenu;
        private System.Windows.Forms.ToolStripMenuItem showBlocksToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showRulesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem writeDebugInfoToolStripMenuItem;
    }
}
