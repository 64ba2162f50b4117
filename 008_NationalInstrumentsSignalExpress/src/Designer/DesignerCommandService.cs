/*
 * A menu command service for the form designer that builds a new ContextMenuStrip each time a
 * context menu is requested and shows it over the active design surface. Cut, Copy, Paste, Delete,
 * Properties and Toolbox are single items created once and reused. Each edit item's Tag is set to
 * its registered MenuCommand just before the menu is shown, and OnMenuClicked invokes whatever
 * command the Tag holds. Properties and Toolbox instead activate windows found through the service
 * provider. Undo and Redo are registered as commands that call the host's undo engine.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins.Designer
{
    /// <summary>
    /// This class overrides the ShowContextMenu method to show a context menu strip. 
    /// It also adds undo and redo commands and lets the Properties and Toolbox items activate their windows.
    /// </summary>
    public class DesignerCommandService : MenuCommandService
    {
        /// <summary>
        /// These items are created once and reused in every menu, which is why ShowContextMenu
        /// detaches them before disposing the old menu.
        /// </summary>
        private ToolStripMenuItem m_Cut, m_Copy, m_Paste, m_Delete, m_Properties, m_Toolbox;
        /// <summary>
        /// The context menu shown last; it is disposed when the next one is built.
        /// </summary>
        private ContextMenuStrip m_Menu;

        /// <summary>
        /// Initializes a new instance of the <see cref="DesignerCommandService"/> class.
        /// </summary>
        /// <param name="serviceProvider">The service provider to query.</param>
        public DesignerCommandService(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
            this.m_Cut = new ToolStripMenuItem();
            this.m_Copy = new ToolStripMenuItem();
            this.m_Paste = new ToolStripMenuItem();
            this.m_Delete = new ToolStripMenuItem();
            this.m_Properties = new ToolStripMenuItem();
            this.m_Toolbox = new ToolStripMenuItem();
            

        
            this.m_Cut.Text = NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_CUT;
            // The four edit items share one handler that runs the command stored in the clicked
            // item's Tag, so the Tag set when the menu is built decides what a click does.
            this.m_Cut.Click += new EventHandler(OnMenuClicked);
            this.m_Copy.Text = NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_COPY;
            this.m_Copy.Click += new EventHandler(OnMenuClicked);
            this.m_Paste.Text = NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_PASTE;
            this.m_Paste.Click += new EventHandler(OnMenuClicked);
            this.m_Delete.Text = NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_DELETE;
            this.m_Delete.Click += new EventHandler(OnMenuClicked);
            this.m_Properties.Text = NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_PROPERTIES;
            this.m_Properties.Click += new EventHandler(OnPropertiesClicked);
            this.m_Toolbox.Text = NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_TOOLBOX;
            this.m_Toolbox.Click += new EventHandler(OnToolboxClick);

            this.m_Cut.Image = NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDI_CUT.ToBitmap();
            this.m_Copy.Image = NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDI_COPY.ToBitmap();
            this.m_Paste.Image = NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDI_CLIPBOARD.ToBitmap();
            this.m_Delete.Image = NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDI_DELETE.ToBitmap();
            this.m_Properties.Image = NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDI_PROPERTIES.ToBitmap();
            this.m_Toolbox.Image = NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDI_TOOLBOX.ToBitmap();

            // Undo and Redo are registered through AddCommand so that invoking
            // StandardCommands.Undo or Redo on this service runs the handlers below.
            MenuCommand undo = new MenuCommand(
                new EventHandler(this.ExecuteUndo), StandardCommands.Undo);
            this.AddCommand(undo);
            MenuCommand redo = new MenuCommand(
                new EventHandler(this.ExecuteRedo), StandardCommands.Redo);
            this.AddCommand(redo);

        }

        /// <summary>
        /// Shows a <see cref="ContextMenuStrip"/> using the specified command ID at the specified coordinates.
        /// </summary>
        /// <param name="menuID">A <see cref="CommandID"/> for the menu to display.</param>
        /// <param name="x">The x-coordinate at which to display the context menu.</param>
        /// <param name="y">The y-coordinate at which to display the context menu.</param>
        public override void ShowContextMenu(CommandID menuID, int x, int y)
        {
            // The reused items are taken off the old menu first, so they are not disposed with it.
            if (m_Menu != null)
            {
                m_Menu.Items.Clear();
                m_Menu.Dispose();
            }
            ContextMenuStrip cms = m_Menu = new ContextMenuStrip();

            // The surface menu gets Paste only when a paste command is registered, with its
            // enabled state copied. Toolbox and Properties follow in every case.
            if (menuID == MenuCommands.ContainerMenu)
            {
                MenuCommand mc = FindCommand(StandardCommands.Paste);
                if (mc != null)
                {
                    this.m_Paste.Tag = mc;
                    this.m_Paste.Enabled = mc.Enabled;
                    cms.Items.Add(this.m_Paste);
                    cms.Items.Add(new ToolStripSeparator());
                }
                
                cms.Items.Add(this.m_Toolbox);

                cms.Items.Add(this.m_Properties);
            }
            else if (menuID == MenuCommands.SelectionMenu)
            {
                // Verbs come first. A DesignerVerb is a MenuCommand, so OnMenuClicked invokes it
                // through the Tag just like the edit commands.
                foreach (DesignerVerb v in this.Verbs)
                {
                    ToolStripMenuItem tsmi = new ToolStripMenuItem(v.Text, null, this.OnMenuClicked);
                    tsmi.Tag = v;
                    cms.Items.Add(tsmi);
                }

                ToolStripMenuItem[] editItems = this.GetSelectionMenuItems();

                if (editItems.Length > 0)
                {
                    // A separator goes between the verbs and the edit items only when both exist.
                    if (cms.Items.Count > 0)
                    {
                        cms.Items.Add(new ToolStripSeparator());
                    }

                    foreach (ToolStripMenuItem item in editItems)
                        cms.Items.Add(item);

                    // Properties is added to the selection menu only when at least one edit
                    // command was found.
                    cms.Items.Add(new ToolStripSeparator());
                    cms.Items.Add(this.m_Properties);
                }
            }

            // An empty menu is not shown, and nothing is shown unless there is an active surface
            // whose View is a Control.
            if (cms.Items.Count > 0)
            {
                HostSurfaceManager hsm = this.GetService(typeof(HostSurfaceManager)) as HostSurfaceManager;
                if (hsm != null && hsm.ActiveDesignSurface != null && hsm.ActiveDesignSurface.View != null)
                {
                    Control view = hsm.ActiveDesignSurface.View as Control;
                    if (view != null)
                    {
                        // x and y are screen coordinates, and PointToClient turns them into the
                        // view's own coordinates for Show.
                        cms.Show(view, view.PointToClient(new System.Drawing.Point(x, y)));
                    }
                }
            }
        }

        private ToolStripMenuItem[] GetSelectionMenuItems()
        {
            List<ToolStripMenuItem> list = new List<ToolStripMenuItem>();
            bool showDefaultSelectionMenu = true;

            ISelectionService svc = this.GetService(typeof(ISelectionService)) as ISelectionService;
            if (svc != null)
            {
                foreach (object component in svc.GetSelectedComponents())
                { }
            }

            if (showDefaultSelectionMenu)
            {
                // The map ties each standard command to its reused item, so one loop can fill Tag
                // and Enabled for all four.
                Dictionary<CommandID, ToolStripMenuItem> map = new Dictionary<CommandID, ToolStripMenuItem>();
                map.Add(StandardCommands.Cut, this.m_Cut);
                map.Add(StandardCommands.Copy, this.m_Copy);
                map.Add(StandardCommands.Paste, this.m_Paste);
                map.Add(StandardCommands.Delete, this.m_Delete);

                foreach (CommandID cid in map.Keys)
                {
                    // A command the designer has not registered leaves its item out. If none are
                    // registered, the returned array is empty.
                    MenuCommand mc = FindCommand(cid);
                    if (mc != null)
                    {
                        ToolStripMenuItem tsmi = map[cid];
                        tsmi.Enabled = mc.Enabled;
                        tsmi.Tag = mc;
                        list.Add(tsmi);
                    }
                }
            }

            return list.ToArray();
        }

        private void OnMenuClicked(object sender, EventArgs e)
        {
            ToolStripMenuItem tsmi = sender as ToolStripMenuItem;
            // Items whose Tag holds no MenuCommand are ignored.
            if (tsmi != null && tsmi.Tag is MenuCommand)
            {
                MenuCommand mc = tsmi.Tag as MenuCommand;
                mc.Invoke();
            }
        }

        /// <summary>
        /// Opens and gives focus to the Toolbox if this service is available.
        /// </summary>
        private void OnToolboxClick(object sender, EventArgs e)
        {
            // The service is requested as IToolboxService but used only if it is this Toolbox
            // type.
            Toolbox tbox =
            this.GetService(typeof(IToolboxService)) as Toolbox;
            if (tbox != null)
            {
                tbox.Activate();
            }
        }

        /// <summary>
        /// Opens and gives focus to the mxwPropertyGrid if 
        /// this service is available.
        /// </summary>
        private void OnPropertiesClicked(object sender, EventArgs e)
        {
            // The grid is looked up under the PropertyGrid type and used only when it is an
            // mxwPropertyGrid.
            mxwPropertyGrid pg =
                this.GetService(typeof(PropertyGrid)) as mxwPropertyGrid;
            if (pg != null)
            {
                pg.Activate();
            }
        }

        private void ExecuteUndo(object sender, EventArgs e)
        {
            // The engine is requested under UndoEngine, and the call happens only if it is an
            // UndoEngineImpl; otherwise Undo does nothing.
            UndoEngineImpl ue = this.GetService(typeof(UndoEngine)) as UndoEngineImpl;
            if (ue != null)
                ue.DoUndo();
        }
        private void ExecuteRedo(object sender, EventArgs e)
        {
            // This is the same lookup as in ExecuteUndo, but it calls DoRedo.
            UndoEngineImpl ue = this.GetService(typeof(UndoEngine)) as UndoEngineImpl;
            if (ue != null)
                ue.DoRedo();
        }
    }
}
