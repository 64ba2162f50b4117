/*
 * Hosts one task's front-panel design surface and can swap it for a compiled, running instance of
 * the same panel. Init finds the task, then gets or creates the HostSurfaceManager shared through
 * the task's service container. InitializeHost builds a HostControl from the stored serialized
 * bytes and installs the UI, undo and type-filter services on it, then hooks selection and
 * component-change events. Run compiles the loader's code and puts the resulting UserControl in
 * place of the host, and Design reverses the swap. Selection changes are pushed into the task's
 * property grid, and Deserialize before Init only stores bytes for Init to use later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.IO;
using System.CodeDom.Compiler;
using System.ComponentModel.Design;
using NationalInstruments.SignalExpress.Plugins.Designer.Components;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins.Designer
{
    public class DesignerView : System.Windows.Forms.UserControl, ImxwDesignerManager
    {

        #region Events
        public event System.EventHandler PreInitializeControl;
        public event System.EventHandler PostInitializeControl;
        public event System.EventHandler TitleChanged;
        #endregion

        #region Properties

        public UserControl RunningControl
        {
            get { return m_RunningControl; }
        }

        /// <summary>
        /// TitleChanged is raised only when the new value differs from the current one.
        /// </summary>
        public string Title
        {
            get
            { 
                return m_Title;
            }
            set
            {
                if (m_Title != value)
                {
                    m_Title = value;
                    if (TitleChanged != null)
                    {
                        TitleChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Requires Init to have run, because m_HostControl is only created in InitializeHost.
        /// </summary>
        public mxwUserControl DesignerControl
        {
            get
            {
                return m_HostControl.HostSurface.UserControl;
            }
        }

        public UndoEngineImpl UndoEngine
        {
            get
            {
                return m_UndoEngine;
            }
        }

        public bool Running
        {
            get
            {
                return m_Running;
            }
        }

        public HostSurfaceManager HostSurfaceMgr
        {
            get
            {
                return m_HostSurfaceMgr;
            }
        }

        #endregion

        #region fields
        private HostSurfaceManager m_HostSurfaceMgr;
        private bool m_Running;
        mxwTask m_Task;
        private UndoEngineImpl m_UndoEngine = null;
        private HostControl m_HostControl;
        private UserControl m_RunningControl;
        /// <summary>
        /// Serialized panel state handed to GetNewHost. It is kept so that bytes given to
        /// Deserialize before Init are still applied when Init builds the host.
        /// </summary>
        private byte[] m_Data;
        private System.ComponentModel.IContainer components = null;
        private ISelectionService m_SelectionService;
        /// <summary>
        /// The type-filter service the host had before InitializeHost replaced it; it is passed
        /// into the replacement mxwUserControlFilterService.
        /// </summary>
        private ITypeDescriptorFilterService m_OldService;
        private string m_Title;
        #endregion
        
        public DesignerView()
        {
           InitializeComponent();
        }

        /// <summary>
        /// Must run before Run, Design, Serialize or DoSelect, since the task, the manager and the
        /// host are all created from here.
        /// </summary>
        public void Init(long taskUnknown)
        {
            
            m_Task = TaskManager.Manager.GetTask(taskUnknown);
            CustomInitialize();
           
        }

        /// <summary>
        /// Does nothing while already running. The build goes to a per-task folder in the temp
        /// directory, so a task whose Unknown is 42 builds into &lt;temp&gt;\FrontPanel42. If there
        /// are compile errors, the view stays in design mode and nothing is reported. The compiled
        /// type must be a UserControl that implements ImxwDesignerControl, because
        /// InitializeRunningControl calls Init on it. The host is removed from Controls but not
        /// disposed, so Design can add it back.
        /// </summary>
        public void Run()
        {
            if (!Running)
            {
                HostSurface hs = (HostSurface)HostSurfaceMgr.ActiveDesignSurface;
                //Build the project
                string tempPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "FrontPanel" + m_Task.Unknown.ToString());
                string typeName;
                CompilerResults results = ((CodeDomHostLoader)hs.Loader).Build(tempPath, out typeName);
                if (!results.Errors.HasErrors)
                {
                    m_Running = true;
                    m_RunningControl = (UserControl)results.CompiledAssembly.CreateInstance(typeName);
                    InitializeRunningControl();
                    this.Controls.Remove(m_HostControl);
                    m_RunningControl.Dock = DockStyle.Fill;
                    this.Controls.Add(m_RunningControl);
                }
            }
        }

        public void Undo()
        {
            GlobalInvoke(StandardCommands.Undo);
        }

        public void Redo()
        {
            GlobalInvoke(StandardCommands.Redo);
        }

        /// <summary>
        /// Does nothing in design mode. The running control is removed and finalized before it is
        /// disposed, and the same host instance is added back, so design state is kept across runs.
        /// </summary>
        public void Design()
        {
            if (Running)
            {
                this.Controls.Remove(m_RunningControl);
                FinalizeRunningControl();
                m_RunningControl.Dispose();
                this.Controls.Add(m_HostControl);
                m_Running = false;
            }
        }

        /// <summary>
        /// Saves through the active surface's CodeDomHostLoader. The result is the byte form that
        /// Deserialize and GetNewHost accept.
        /// </summary>
        public byte[] Serialize()
        {
            HostSurface hs = (HostSurface)HostSurfaceMgr.ActiveDesignSurface;
            return ((CodeDomHostLoader)hs.Loader).Save();
        }

        /// <summary>
        /// Before Init there is no manager yet, so the bytes are only stored. After Init the whole
        /// host is rebuilt from them.
        /// </summary>
        public void Deserialize(byte[] bytes)
        {
            m_Data = bytes;
            if (m_HostSurfaceMgr != null)
            {
                InitializeHost();
            }
        }

        /// <summary>
        /// While the panel runs, focus is taken away from a Numeric control if one holds it.
        /// </summary>
        public void ValidateState()
        {
           
            if (m_Running && m_RunningControl != null)
            {
                if (m_RunningControl.ActiveControl is Numeric)
                {
                    m_RunningControl.ActiveControl = null;
                }
            }
        }

        /// <summary>
        /// Routes the command through the active host's IMenuCommandService; Undo and Redo reach
        /// the undo engine this way.
        /// </summary>
        public void GlobalInvoke(CommandID command)
        {
            IMenuCommandService menuService = (IMenuCommandService)m_HostControl.HostSurface.GetService(typeof(IMenuCommandService));
            menuService.GlobalInvoke(command);
        }

        #region Private Properties
        private mxwTask Task
        {
            get { return m_Task; }
        }
        #endregion

        #region Private Methods
        #region Event Methods
        private void p_AfterChangeValue(object sender, NationalInstruments.UI.AfterChangeNumericValueEventArgs e)
        {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion

        #region Running
        private void InitializeRunningControl()
        {
            ImxwDesignerControl mxwControl = m_RunningControl as ImxwDesignerControl;
            mxwControl.Init(m_Task, this);
        }

        private void FinalizeRunningControl()
        {
            ImxwDesignerControl mxwControl = m_RunningControl as ImxwDesignerControl;
            mxwControl.mxwFinalize();
        }
        #endregion

        #region Designing
        /// <summary>
        /// One HostSurfaceManager is shared per task service container: the first view for a task
        /// creates and registers it, and later views reuse it.
        /// </summary>
        private void CustomInitialize()
        {        
            m_HostSurfaceMgr = (HostSurfaceManager)Task.ServiceContainer.GetService(typeof(HostSurfaceManager));
            if (m_HostSurfaceMgr == null)
            {
                m_HostSurfaceMgr = new HostSurfaceManager(Task.ServiceContainer);
                Task.ServiceContainer.AddService(typeof(HostSurfaceManager),m_HostSurfaceMgr);
            }

            InitializeHost();
        }

        /// <summary>
        /// Can run more than once. Any earlier host is removed and disposed first, and every
        /// service and event hookup is then redone on the new host. The undo engine stays disabled
        /// from its creation until all setup is finished, so that Init on the root control, the
        /// filter-service swap and the event wiring are not recorded as undoable changes.
        /// </summary>
        private void InitializeHost()
        {
            if (m_HostControl != null)
            {
                this.Controls.Remove(m_HostControl);
                m_HostControl.Dispose();
            }
            m_HostControl = m_HostSurfaceMgr.GetNewHost(m_Data);

            m_HostControl.Dock = DockStyle.Fill;
            // Made the active surface before its services are queried, so commands and selection
            // refer to this host.
            m_HostSurfaceMgr.ActiveDesignSurface = m_HostControl.HostSurface;
            m_HostControl.DesignerHost.AddService(typeof(IUIService), new DesignerUIService(this.ParentForm));
            

            m_SelectionService = (ISelectionService)m_HostControl.HostSurface.GetService(typeof(ISelectionService));
            m_SelectionService.SelectionChanged += new EventHandler(selectionService_SelectionChanged);

            // Pushes the selection the new host starts with into the property grid.
            DoSelect();

            IServiceContainer serviceContainer = m_HostControl.DesignerHost.GetService(typeof(ServiceContainer)) as IServiceContainer;

            m_UndoEngine = new UndoEngineImpl(serviceContainer);
            m_UndoEngine.Enabled = false;
            m_HostControl.DesignerHost.AddService(typeof(UndoEngine), m_UndoEngine);

            IComponentChangeService componentChangeService = (IComponentChangeService)m_HostControl.HostSurface.GetService(typeof(IComponentChangeService));

            // Configure Control
            mxwUserControl control = m_HostControl.HostSurface.UserControl;
            // The root panel gets the task and this manager as soon as the host is loaded, the
            // same way components added later are initialized in cs_ComponentAdded.
            control.Init(m_Task,this);
            control.TitleChanged += new EventHandler(c_TitleChanged);

            // The original filter service is taken out and a mxwUserControlFilterService built
            // around it is registered in its place; RemoveService comes first because a service
            // type can be registered only once.
            m_OldService = (ITypeDescriptorFilterService)m_HostControl.DesignerHost.GetService(typeof(ITypeDescriptorFilterService));
            m_HostControl.DesignerHost.RemoveService(typeof(ITypeDescriptorFilterService));
            m_HostControl.DesignerHost.AddService(typeof(ITypeDescriptorFilterService), new mxwUserControlFilterService(m_OldService));

            // These handlers are where ImxwDesignerControl components dropped on the surface get
            // Init, and where removed ones get mxwFinalize.
            componentChangeService.ComponentAdded += new ComponentEventHandler(cs_ComponentAdded);
            componentChangeService.ComponentRemoving += new ComponentEventHandler(cs_ComponentRemoving);
            componentChangeService.ComponentChanging += new ComponentChangingEventHandler(cs_ComponentChanging);
            componentChangeService.ComponentChanged += new ComponentChangedEventHandler(cs_ComponentChanged);

            m_UndoEngine.Enabled = true;

            // Added last, so the surface appears only once it is fully configured. While the
            // panel runs, Design adds it instead.
            if (!m_Running)
                this.Controls.Add(m_HostControl);

        }

        /// <summary>
        /// The view's title follows the root panel's Name.
        /// </summary>
        void c_TitleChanged(object sender, EventArgs e)
        {
            Title = m_HostControl.HostSurface.UserControl.Name;
        }

        /// <summary>
        /// Only components that implement ImxwDesignerControl are told about a change to
        /// themselves.
        /// </summary>
        private void cs_ComponentChanged(object sender, ComponentChangedEventArgs e)
        {
            ImxwDesignerControl control = e.Component as ImxwDesignerControl;
            if (control != null)
            {
                control.ComponentChanged(sender, e);
            }
        }

        private void cs_ComponentChanging(object sender, ComponentChangingEventArgs e)
        {
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);

        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
        }

        private void selectionService_SelectionChanged(object sender, EventArgs e)
        {
            DoSelect();
        }

        /// <summary>
        /// Order for each new ImxwDesignerControl: PreInitializeControl, then Init with the task
        /// and this manager, then PostInitializeControl. Both events receive the new control as
        /// sender.
        /// </summary>
        private void cs_ComponentAdded(object sender, ComponentEventArgs e)
        {
            ImxwDesignerControl newControl = e.Component as ImxwDesignerControl;
            if (newControl != null)
            {
                if (PreInitializeControl != null)
                {
                    PreInitializeControl(newControl, EventArgs.Empty);
                }
                newControl.Init(Task, this);
                if (PostInitializeControl != null)
                {
                    PostInitializeControl(newControl, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Gives the control a chance to release what Init set up before the designer removes it.
        /// </summary>
        private void cs_ComponentRemoving(object sender, ComponentEventArgs e)
        {
            ImxwDesignerControl control = e.Component as ImxwDesignerControl;
            if (control != null)
            {
                control.mxwFinalize();
            }
        }

        /// <summary>
        /// Fills an array that parallels the selection, replacing each mxwUserControl with its
        /// Properties object so that the grid edits that object instead of the control. For
        /// example, selecting the root panel and one other component gives [root.Properties,
        /// component]. The grid and observer come from the task's service container, and nothing
        /// happens before InitializeHost has set the selection service.
        /// </summary>
        public void DoSelect()
        {

            if (m_SelectionService != null)
            {
                ICollection components = m_SelectionService.GetSelectedComponents();
                mxwPropertyGrid grid = (mxwPropertyGrid)Task.ServiceContainer.GetService(typeof(PropertyGrid));
                DotNetObserver observer = (DotNetObserver)Task.ServiceContainer.GetService(typeof(DotNetObserver));
                object[] selectedObjects = new object[components.Count];
                int index = 0;

                foreach (Object selected in components)
                {
                    mxwUserControl control = selected as mxwUserControl;
                    if (control != null)
                    {
                        selectedObjects[index] = control.Properties;


                    }
                    else
                    {
                        selectedObjects[index] = selected;
                    }
                    index++;
                }
                grid.SetSelectedObjects(observer, selectedObjects,false);
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// The manager counts as being in design mode exactly when the panel is not running.
        /// </summary>
        bool ImxwDesignerManager.IsInDesignMode()
        {
            return !Running;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Removes the shared manager, so a later view for this task creates a new one; a view
            // that Init never reached has none.
            if (m_Task != null)
                m_Task.ServiceContainer.RemoveService(typeof(HostSurfaceManager));
            // A running panel is finalized and the design host put back, so the host is disposed
            // with the other controls.
            if (disposing && m_Running)
                Design();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.SuspendLayout();
            // 
            // DesignerView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "DesignerView";
            this.Size = new System.Drawing.Size(395, 387);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
