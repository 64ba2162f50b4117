namespace NationalInstruments.SignalExpress.Plugins
{
    partial class ManageMyStepsDlg
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("m_Toolbar");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Import");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Export");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Import");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Export");
            this.m_Cancel = new System.Windows.Forms.Button();
            this.m_Palette = new System.Windows.Forms.TreeView();
            this.m_Picture = new System.Windows.Forms.PictureBox();
            this.m_Details = new System.Windows.Forms.Label();
            this.m_Delete = new System.Windows.Forms.Button();
            this.m_NewFolder = new System.Windows.Forms.Button();
            this.m_OK = new System.Windows.Forms.Button();
            this.m_Rename = new System.Windows.Forms.Button();
            this.ManageMyStepsDlg_Fill_Panel = new System.Windows.Forms.Panel();
            this.m_Help = new System.Windows.Forms.Button();
            this._ManageMyStepsDlg_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.m_ToolbarMgr = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._ManageMyStepsDlg_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._ManageMyStepsDlg_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._ManageMyStepsDlg_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.m_Picture)).BeginInit();
            this.ManageMyStepsDlg_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_ToolbarMgr)).BeginInit();
            this.SuspendLayout();
            // 
            // m_Cancel
            // 
            this.m_Cancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.m_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_Cancel.Location = new System.Drawing.Point(197, 318);
            this.m_Cancel.Name = "m_Cancel";
            this.m_Cancel.Size = new System.Drawing.Size(85, 23);
            this.m_Cancel.TabIndex = 3;
            this.m_Cancel.Text = "Cancel";
            this.m_Cancel.UseVisualStyleBackColor = true;
            // 
            // m_Palette
            // 
            this.m_Palette.AllowDrop = true;
            this.m_Palette.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_Palette.HideSelection = false;
            this.m_Palette.LabelEdit = true;
            this.m_Palette.Location = new System.Drawing.Point(13, 74);
            this.m_Palette.Name = "m_Palette";
            this.m_Palette.Size = new System.Drawing.Size(360, 188);
            this.m_Palette.TabIndex = 0;
            // 
            // m_Picture
            // 
            this.m_Picture.Location = new System.Drawing.Point(13, 14);
            this.m_Picture.Name = "m_Picture";
            this.m_Picture.Size = new System.Drawing.Size(34, 45);
            this.m_Picture.TabIndex = 7;
            this.m_Picture.TabStop = false;
            // 
            // m_Details
            // 
            this.m_Details.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_Details.Location = new System.Drawing.Point(53, 14);
            this.m_Details.Name = "m_Details";
            this.m_Details.Size = new System.Drawing.Size(320, 57);
            this.m_Details.TabIndex = 6;
            this.m_Details.Text = "Adds this step, and it\'s current configuration, to the My Steps palette.";
            // 
            // m_Delete
            // 
            this.m_Delete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_Delete.Location = new System.Drawing.Point(196, 268);
            this.m_Delete.Name = "m_Delete";
            this.m_Delete.Size = new System.Drawing.Size(85, 23);
            this.m_Delete.TabIndex = 2;
            this.m_Delete.Text = "Delete";
            this.m_Delete.UseVisualStyleBackColor = true;
            // 
            // m_NewFolder
            // 
            this.m_NewFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_NewFolder.Location = new System.Drawing.Point(87, 268);
            this.m_NewFolder.Name = "m_NewFolder";
            this.m_NewFolder.Size = new System.Drawing.Size(102, 23);
            this.m_NewFolder.TabIndex = 1;
            this.m_NewFolder.Text = "New Folder";
            this.m_NewFolder.UseVisualStyleBackColor = true;
            // 
            // m_OK
            // 
            this.m_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_OK.Location = new System.Drawing.Point(104, 318);
            this.m_OK.Name = "m_OK";
            this.m_OK.Size = new System.Drawing.Size(85, 23);
            this.m_OK.TabIndex = 3;
            this.m_OK.Text = "OK";
            this.m_OK.UseVisualStyleBackColor = true;
            // 
            // m_Rename
            // 
            this.m_Rename.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_Rename.Location = new System.Drawing.Point(288, 268);
            this.m_Rename.Name = "m_Rename";
            this.m_Rename.Size = new System.Drawing.Size(85, 23);
            this.m_Rename.TabIndex = 2;
            this.m_Rename.Text = "Rename";
            this.m_Rename.UseVisualStyleBackColor = true;
            // 
            // ManageMyStepsDlg_Fill_Panel
            // 
            this.ManageMyStepsDlg_Fill_Panel.Controls.Add(this.m_Rename);
            this.ManageMyStepsDlg_Fill_Panel.Controls.Add(this.m_Delete);
            this.ManageMyStepsDlg_Fill_Panel.Controls.Add(this.m_NewFolder);
            this.ManageMyStepsDlg_Fill_Panel.Controls.Add(this.m_Palette);
            this.ManageMyStepsDlg_Fill_Panel.Controls.Add(this.m_Picture);
            this.ManageMyStepsDlg_Fill_Panel.Controls.Add(this.m_Details);
            this.ManageMyStepsDlg_Fill_Panel.Controls.Add(this.m_OK);
            this.ManageMyStepsDlg_Fill_Panel.Controls.Add(this.m_Help);
            this.ManageMyStepsDlg_Fill_Panel.Controls.Add(this.m_Cancel);
            this.ManageMyStepsDlg_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.ManageMyStepsDlg_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ManageMyStepsDlg_Fill_Panel.Location = new System.Drawing.Point(0, 24);
            this.ManageMyStepsDlg_Fill_Panel.Name = "ManageMyStepsDlg_Fill_Panel";
            this.ManageMyStepsDlg_Fill_Panel.Size = new System.Drawing.Size(385, 353);
            this.ManageMyStepsDlg_Fill_Panel.TabIndex = 0;
            // 
            // m_Help
            // 
            this.m_Help.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_Help.Location = new System.Drawing.Point(288, 318);
            this.m_Help.Name = "m_Help";
            this.m_Help.Size = new System.Drawing.Size(85, 23);
            this.m_Help.TabIndex = 3;
            this.m_Help.Text = "Help";
            this.m_Help.UseVisualStyleBackColor = true;
            // 
            // _ManageMyStepsDlg_Toolbars_Dock_Area_Left
            // 
            this._ManageMyStepsDlg_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._ManageMyStepsDlg_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
            this._ManageMyStepsDlg_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._ManageMyStepsDlg_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ManageMyStepsDlg_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 24);
            this._ManageMyStepsDlg_Toolbars_Dock_Area_Left.Name = "_ManageMyStepsDlg_Toolbars_Dock_Area_Left";
            this._ManageMyStepsDlg_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 353);
            this._ManageMyStepsDlg_Toolbars_Dock_Area_Left.ToolbarsManager = this.m_ToolbarMgr;
            // 
            // m_ToolbarMgr
            // 
            this.m_ToolbarMgr.DesignerFlags = 1;
            this.m_ToolbarMgr.DockWithinContainer = this;
            this.m_ToolbarMgr.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
            this.m_ToolbarMgr.RuntimeCustomizationOptions = Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.None;
            this.m_ToolbarMgr.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.VisualStudio2005;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 0;
            ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            buttonTool2});
            ultraToolbar1.Text = "m_Toolbar";
            this.m_ToolbarMgr.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1});
            this.m_ToolbarMgr.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            this.m_ToolbarMgr.ToolbarSettings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
            this.m_ToolbarMgr.ToolbarSettings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.Hidden;
            this.m_ToolbarMgr.ToolbarSettings.ToolDisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnFlat;
            buttonTool3.SharedProps.Caption = NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_IMPORT_TOOLBAR;
            buttonTool4.SharedProps.Caption = NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_EXPORT_TOOLBAR;
            this.m_ToolbarMgr.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool3,
            buttonTool4});
            // 
            // _ManageMyStepsDlg_Toolbars_Dock_Area_Right
            // 
            this._ManageMyStepsDlg_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._ManageMyStepsDlg_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
            this._ManageMyStepsDlg_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._ManageMyStepsDlg_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ManageMyStepsDlg_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(385, 24);
            this._ManageMyStepsDlg_Toolbars_Dock_Area_Right.Name = "_ManageMyStepsDlg_Toolbars_Dock_Area_Right";
            this._ManageMyStepsDlg_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 353);
            this._ManageMyStepsDlg_Toolbars_Dock_Area_Right.ToolbarsManager = this.m_ToolbarMgr;
            // 
            // _ManageMyStepsDlg_Toolbars_Dock_Area_Top
            // 
            this._ManageMyStepsDlg_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._ManageMyStepsDlg_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
            this._ManageMyStepsDlg_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._ManageMyStepsDlg_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ManageMyStepsDlg_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._ManageMyStepsDlg_Toolbars_Dock_Area_Top.Name = "_ManageMyStepsDlg_Toolbars_Dock_Area_Top";
            this._ManageMyStepsDlg_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(385, 24);
            this._ManageMyStepsDlg_Toolbars_Dock_Area_Top.ToolbarsManager = this.m_ToolbarMgr;
            // 
            // _ManageMyStepsDlg_Toolbars_Dock_Area_Bottom
            // 
            this._ManageMyStepsDlg_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._ManageMyStepsDlg_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
            this._ManageMyStepsDlg_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._ManageMyStepsDlg_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ManageMyStepsDlg_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 377);
            this._ManageMyStepsDlg_Toolbars_Dock_Area_Bottom.Name = "_ManageMyStepsDlg_Toolbars_Dock_Area_Bottom";
            this._ManageMyStepsDlg_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(385, 0);
            this._ManageMyStepsDlg_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.m_ToolbarMgr;
            // 
            // ManageMyStepsDlg
            // 
            this.AcceptButton = this.m_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_Cancel;
            this.ClientSize = new System.Drawing.Size(385, 377);
            this.Controls.Add(this.ManageMyStepsDlg_Fill_Panel);
            this.Controls.Add(this._ManageMyStepsDlg_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._ManageMyStepsDlg_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._ManageMyStepsDlg_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._ManageMyStepsDlg_Toolbars_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ManageMyStepsDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ManageMyStepsDlg";
            ((System.ComponentModel.ISupportInitialize)(this.m_Picture)).EndInit();
            this.ManageMyStepsDlg_Fill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_ToolbarMgr)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button m_Cancel;
        private System.Windows.Forms.TreeView m_Palette;
        private System.Windows.Forms.PictureBox m_Picture;
        private System.Windows.Forms.Label m_Details;
        private System.Windows.Forms.Button m_Delete;
        private System.Windows.Forms.Button m_NewFolder;
        private System.Windows.Forms.Button m_OK;
        private System.Windows.Forms.Button m_Rename;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager m_ToolbarMgr;
        private System.Windows.Forms.Panel ManageMyStepsDlg_Fill_Panel;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ManageMyStepsDlg_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ManageMyStepsDlg_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ManageMyStepsDlg_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ManageMyStepsDlg_Toolbars_Dock_Area_Bottom;
        private System.Windows.Forms.Button m_Help;
    }
}
