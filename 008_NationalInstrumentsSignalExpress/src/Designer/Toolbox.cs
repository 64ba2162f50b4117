/*
 * Supplies the designer's toolbox and the services around it. Toolbox lists control types in a bar
 * control and registers itself as the task's IToolboxService. It hands a dragged item to the
 * design surface as a DataObject, and the surface reads it back through DeserializeToolboxItem.
 * TreeUITypeEditor edits a parameter binding through a modal tree dialog. TypeResolutionService
 * finds types by full name and caches each hit. UndoEngineImpl keeps designer undo units in a list
 * with a cursor, so that units can be undone and redone.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Reflection;
using System.ComponentModel.Design;
using Infragistics.Win.UltraWinExplorerBar;
using System.Runtime.Serialization.Formatters;
using System.Drawing;
using System.ComponentModel;
using NationalInstruments.SignalExpress.Shared;
using NationalInstruments.SignalExpress.Plugins.Properties;
using Infragistics.Win.UltraWinToolbars;
using NationalInstruments.SignalExpress.Plugins.Designer.Components;

namespace NationalInstruments.SignalExpress.Plugins.Designer
{
    public class Toolbox : UserControl,IToolboxService
    {
        /// <summary>
        /// Set by Init. Every member that reaches DesignerHost reads it, and AddToolboxItem is one
        /// of them, so Init must run before any item is added.
        /// </summary>
        private mxwTask m_Task = null;
        public event EventHandler ActivateMe;
        UltraExplorerBar m_Toolbox;
        private System.ComponentModel.IContainer components = null;

        public Toolbox() 
        {
            InitializeComponent();
            OSVersionInfo osInfo = new OperatingSystemVersion(
                                                          );
            // On systems older than Vista the bar uses the toolbox look. On newer systems it keeps
            // its default style.
            if (osInfo < OSVersionInfo.Vista)
                m_Toolbox.Style = UltraExplorerBarStyle.Toolbox;
        }

        public void Init(long taskUnknown)
        {
            m_Task = TaskManager.Manager.GetTask(taskUnknown);

            // Registers this instance only if the task has no toolbox service yet, so a second
            // Toolbox leaves the first one in place.
            if (m_Task.ServiceContainer.GetService(typeof(IToolboxService)) == null)
                m_Task.ServiceContainer.AddService(typeof(IToolboxService), this);

            // Each item gets its display name from resources and goes into the shared controls
            // category. The first call creates that group.
            ToolboxItem item = new ToolboxItem(typeof(Knob));
            item.DisplayName = Resources.IDS_KNOB;
            AddToolboxItem(item, Resources.IDS_CONTROLS);

            item = new ToolboxItem(typeof(Numeric));
            item.DisplayName = Resources.IDS_NUMERIC_EDIT;
            AddToolboxItem(item, Resources.IDS_CONTROLS);

            item = new ToolboxItem(typeof(Slide));
            item.DisplayName = Resources.IDS_SLIDE;
            AddToolboxItem(item, Resources.IDS_CONTROLS);

            item = new ToolboxItem(typeof(Switch));
            item.DisplayName = Resources.IDS_SWITCH;
            AddToolboxItem(item, Resources.IDS_CONTROLS);

            item = new ToolboxItem(typeof(Ring));
            item.DisplayName = Resources.IDS_RING;
            AddToolboxItem(item, Resources.IDS_CONTROLS);

            item = new ToolboxItem(typeof(Textbox));
            item.DisplayName = Resources.IDS_TEXT;
            AddToolboxItem(item, Resources.IDS_CONTROLS);

            item = new ToolboxItem(typeof(Components.Label));
            item.DisplayName = Resources.IDS_LABEL;
            AddToolboxItem(item, Resources.IDS_CONTROLS);

            // Handlers are hooked up only after the items exist.
            AddEventHandlers();
        }

        public IDesignerHost DesignerHost
        {
            get
            {
                // Returns null when the task has no HostSurfaceManager. Otherwise it returns the
                // designer host of whichever surface is active now.
                HostSurfaceManager manager = (HostSurfaceManager)m_Task.ServiceContainer.GetService(typeof(HostSurfaceManager));
                if (manager != null)
                    return (IDesignerHost)manager.ActiveDesignSurface.GetService(typeof(IDesignerHost));
                else
                    return null;
            }
        }

        public void Activate()
        {
            Helpers.SendEvent(ActivateMe, this, EventArgs.Empty);
        }

        private void AddEventHandlers()
        {
            m_Toolbox.ItemClick += new ItemClickEventHandler(m_Toolbox_ItemClick);
            m_Toolbox.ItemDragging += new ItemDraggingEventHandler(m_Toolbox_ItemDragging);
        }

        private void m_Toolbox_ItemDragging(object sender, CancelableItemEventArgs e)
        {
            // The Tag was set by AddToolboxItem, so every item in the bar carries a
            // ToolboxItemInfo.
            ToolboxItem selectedItem = ((ToolboxItemInfo)e.Item.Tag).Item;

            Object serialized = SerializeToolboxItem(selectedItem);
            // SerializeToolboxItem returns a DataObject, so this cast yields the same object.
            DataObject dataObject = serialized as DataObject;

            try
            {
                // Blocks until the drop ends. Any exception from the drop is shown in a message
                // box and goes no further.
                DoDragDrop(dataObject, DragDropEffects.Copy);
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void m_Toolbox_ItemClick(object sender, ItemEventArgs e)
        {

        }

        public void AddCreator(ToolboxItemCreatorCallback creator, string format, IDesignerHost host)
        {
        }

        public void AddCreator(ToolboxItemCreatorCallback creator, string format)
        {
        }

        public void AddLinkedToolboxItem(ToolboxItem toolboxItem, string category, IDesignerHost host)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void AddLinkedToolboxItem(ToolboxItem toolboxItem, IDesignerHost host)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void AddToolboxItem(ToolboxItem toolboxItem, string category)
        {
            UltraExplorerBarGroup group;
            // Adds the group the first time a category is seen, with the category used as both key
            // and caption. The group is then looked up by key whether or not it was just added.
            if(m_Toolbox.Groups.IndexOf(category) == -1)
                group = m_Toolbox.Groups.Add(category, category);
            group = m_Toolbox.Groups[category];

            // The bar item is keyed by the type name and shows the display name.
            UltraExplorerBarItem item = group.Items.Add(toolboxItem.TypeName, toolboxItem.DisplayName);

            Type itemType = toolboxItem.GetType(DesignerHost);
            // A type with no ToolboxBitmapAttribute gets no image. Its ToolboxItem bitmap is left
            // unchanged.
            ToolboxBitmapAttribute attribute = TypeDescriptor.GetAttributes(itemType)[typeof(ToolboxBitmapAttribute)] as ToolboxBitmapAttribute;
            if (attribute != null)
            {
                toolboxItem.Bitmap = (Bitmap)attribute.GetImage(itemType);

                item.Settings.AppearancesSmall.Appearance.Image = attribute.GetImage(itemType);
            }

            // The ToolboxItemInfo in the Tag is how dragging and GetSelectedToolboxItem get back
            // the ToolboxItem.
            item.Tag = new ToolboxItemInfo(toolboxItem);
        }

        public void AddToolboxItem(ToolboxItem toolboxItem)
        {
        }

        public CategoryNameCollection CategoryNames
        {
            get
            { 
                return null;
            }
        }

        public ToolboxItem DeserializeToolboxItem(Object serializedObject, IDesignerHost host)
        {
            // The object must be a DataObject, such as the one SerializeToolboxItem builds.
            // Anything else throws an InvalidCastException. The host argument isn't used.
            return (ToolboxItem)((DataObject)serializedObject).GetData(typeof(ToolboxItem));
        }

        public ToolboxItem DeserializeToolboxItem(Object serializedObject)
        {
            return DeserializeToolboxItem(serializedObject, DesignerHost);
        }

        public ToolboxItem GetSelectedToolboxItem(IDesignerHost host)
        {
            // The selection is the checked item of the selected group. The host argument isn't
            // read. With no selected group or no checked item, the result is null.
            if (m_Toolbox.SelectedGroup != null)
            {
                UltraExplorerBarItem item = m_Toolbox.SelectedGroup.CheckedItem;

                if(item != null)
                    return ((ToolboxItemInfo)item.Tag).Item;
            }
            return null;

        }

        public ToolboxItem GetSelectedToolboxItem()
        {
            return GetSelectedToolboxItem(null);
        }

        public ToolboxItemCollection GetToolboxItems(string category, IDesignerHost host)
        {
            return null;
        }

        public ToolboxItemCollection GetToolboxItems(string category)
        {
            return null;
        }

        public ToolboxItemCollection GetToolboxItems(IDesignerHost host)
        {
            return null;
        }

        public ToolboxItemCollection GetToolboxItems()
        {
            return null;
        }

        public bool IsSupported(object serializedObject, System.Collections.ICollection filterAttributes)
        {
            return false;
        }

        public bool IsSupported(object serializedObject, IDesignerHost host)
        {
            return false;
        }

        public bool IsToolboxItem(object serializedObject, IDesignerHost host)
        {
            return false;
        }

        public bool IsToolboxItem(object serializedObject)
        {
            return false;
        }

        public void RemoveCreator(string format, IDesignerHost host)
        {
        }

        public void RemoveCreator(string format)
        {
        }

        public void RemoveToolboxItem(ToolboxItem toolboxItem, string category)
        {
        }

        public void RemoveToolboxItem(ToolboxItem toolboxItem)
        {
        }

        public string SelectedCategory
        {
            get
            {
                // Returns the caption of the selected group. That equals the category name,
                // because AddToolboxItem uses the category for both key and text.
                if (m_Toolbox.SelectedGroup == null)
                    return null;
                return m_Toolbox.SelectedGroup.Text;
            }
            set
            {
                // A category that has no group is ignored, and the current selection stays as it
                // is.
                if (m_Toolbox.Groups.IndexOf(value) == -1)
                    return;
                m_Toolbox.SelectedGroup = m_Toolbox.Groups[value];

            }
        }

        public void SelectedToolboxItemUsed()
        {
            if (m_Toolbox.SelectedGroup != null)
            {
                // Unchecks the item once it has been placed, so GetSelectedToolboxItem no longer
                // returns it from this group.
                UltraExplorerBarItem item = m_Toolbox.SelectedGroup.CheckedItem;

                if (item != null)
                    item.Checked = false;
            }
        }

        public object SerializeToolboxItem(ToolboxItem toolboxItem)
        {           
            return new DataObject(toolboxItem);
        }

        public bool SetCursor()
        {
            return false;
        }

        public void SetSelectedToolboxItem(ToolboxItem toolboxItem)
        {
        }

        protected override void Dispose(bool disposing)
        {
            // Removes the task's IToolboxService entry when it is this toolbox.
            if (m_Task != null && m_Task.ServiceContainer.GetService(typeof(IToolboxService)) == this)
                m_Task.ServiceContainer.RemoveService(typeof(IToolboxService));
            // Disposing the task's service entry happens even on the finalizer path. Designer
            // components are released only when disposing is true.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_Toolbox = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar();
            ((System.ComponentModel.ISupportInitialize)(this.m_Toolbox)).BeginInit();
            this.SuspendLayout();
            this.m_Toolbox.ShowDefaultContextMenu = false;
            // 
            // m_Toolbox
            // 
            this.m_Toolbox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_Toolbox.Location = new System.Drawing.Point(0, 0);
            this.m_Toolbox.Name = "m_Toolbox";
            this.m_Toolbox.Size = new System.Drawing.Size(333, 379);
            this.m_Toolbox.TabIndex = 0;
            // 
            // Toolbox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_Toolbox);
            this.Name = "Toolbox";
            this.Size = new System.Drawing.Size(333, 379);
            ((System.ComponentModel.ISupportInitialize)(this.m_Toolbox)).EndInit();
            this.ResumeLayout(false);

        }

    }

    public class TreeUITypeEditor : System.Drawing.Design.UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            // Modal makes the property grid show an ellipsis button that opens the dialog.
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // With no context, instance, provider or editor service, the value comes back
            // unchanged.
            if (context != null && context.Instance != null && provider != null)
            {
                System.Windows.Forms.Design.IWindowsFormsEditorService svc = (System.Windows.Forms.Design.IWindowsFormsEditorService)provider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService));

                if (svc != null)
                {
                    // The task comes from the provider, so the grid's service chain must supply an
                    // mxwTask.
                    mxwTask task = (mxwTask)provider.GetService(typeof(mxwTask));

                    TreeSelector treeSelector = new TreeSelector();

                    ImxwDesignerControl parentDesignerControl = context.Instance as ImxwDesignerControl;

                    mxwProgrammaticParameterBinding programmaticBinding = value as mxwProgrammaticParameterBinding;

                    // The current binding's parameter ID is passed to the tree, so the dialog can
                    // start at the parameter that is bound now.
                    Guid guid = programmaticBinding.ParameterID;

                    treeSelector.Init(task,parentDesignerControl,guid);

                    // Only OK replaces the value: a new binding is built from the chosen parameter
                    // and set up with InitWithoutBind. Cancel returns the original value object.
                    if (svc.ShowDialog(treeSelector) == System.Windows.Forms.DialogResult.OK)
                    {
                        mxwProgrammaticParameterBinding newProgrammaticBinding = new mxwProgrammaticParameterBinding();

                        newProgrammaticBinding.SetBindingParameter(treeSelector.Value);

                        newProgrammaticBinding.InitWithoutBind(task, parentDesignerControl);

                        value = newProgrammaticBinding;
                    }
                    // The dialog is disposed whether or not the user pressed OK.
                    treeSelector.Dispose();
                }
            }
            return value;
        }
    }
    
    //..required by the designer to find type
    public class TypeResolutionService : System.ComponentModel.Design.ITypeResolutionService
    {
        
        /// <summary>
        /// Maps a requested type name to the Type that was found, compared by exact string. Failed
        /// lookups are not stored, so each one searches again.
        /// </summary>
        private System.Collections.Hashtable m_TypeCache = new System.Collections.Hashtable();

        public TypeResolutionService()
        {
        }

        public Assembly GetAssembly(AssemblyName name)
        {
            return GetAssembly(name, true);
        }

        public Assembly GetAssembly(AssemblyName name, bool throwOnErrors)
        {
            // Whatever name is asked for, it returns the assembly that defines UserControl.
            return Assembly.GetAssembly(typeof(UserControl));
        }

        public string GetPathOfAssembly(AssemblyName name)
        {
            return null;
        }

        public Type GetType(string name)
        {
            // The short overloads pass false for throwOnError and ignoreCase, so a name that isn't
            // found gives null.
            return GetType(name, false);
        }

        public Type GetType(string name, bool throwOnError)
        {
            return GetType(name, throwOnError, false);
        }

        public Type GetType(string name, bool throwOnError, bool ignoreCase)
        {
            if (m_TypeCache.ContainsKey(name)) return (Type)m_TypeCache[name];

            // Type.GetType with a name that is not assembly-qualified searches only the calling
            // assembly and the core library. Other types fall through to the scan of references.
            Type t = Type.GetType(name);
            if (t != null) 
            {
                m_TypeCache[name] = t;
                return t;
            }
            else
            {
                //..try to find in references
                AssemblyName[] references = Assembly.GetExecutingAssembly().GetReferencedAssemblies();
                for (int i = 0; i < references.Length; i++)
                {
                    // Each assembly referenced by the executing assembly is loaded and scanned in
                    // order. The first type whose FullName matches exactly wins.
                    Assembly assembly = Assembly.Load(references[i]);
                    Type[] types;
                    // An assembly with types that cannot be loaded still offers the ones that can.
                    try { types = assembly.GetTypes(); }
                    catch (ReflectionTypeLoadException e) { types = e.Types; }
                    foreach (Type type in types)
                    {
                        // Entries in the partial list from ReflectionTypeLoadException can be
                        // null, so they are skipped.
                        if (type != null && type.FullName == name)
                        {
                            m_TypeCache[name] = type;
                            return type;
                        }
                    }
                }
                //..not found
                NationalInstruments.SignalExpress.Shared.MessageSink.Sink.DebugFail(this, "Couldn't find type.");
                // A debug failure is reported before the throw-or-null choice, so every miss is
                // reported.
                if (throwOnError)
                    throw new TypeLoadException("Couldn't find type " + name + ".");
                return null;
            }

        }
  
        public void ReferenceAssembly(AssemblyName name)
        {

        }
        
    }

    //..class used for undo/redo
    public class UndoEngineImpl : System.ComponentModel.Design.UndoEngine
    {
        /// <summary>
        /// Units before currentPos have been applied, and units from currentPos on have been undone
        /// and can be redone.
        /// </summary>
        private List<UndoUnit> m_UndoList;
        public event EventHandler<TextEventArgs> AddAction;

        /// <summary>
        /// Counts the applied units: 0 means nothing is left to undo, and m_UndoList.Count means
        /// nothing is left to redo.
        /// </summary>
        private int currentPos = 0;
        
        public UndoEngineImpl(IServiceProvider provider): base(provider)
        {
            m_UndoList = new List<UndoUnit>();
        }

        public void DoUndo()
        {
            // With three units and currentPos 3, DoUndo undoes index 2 and sets currentPos to 2.
            if (currentPos > 0)
			{
				UndoUnit undoUnit = m_UndoList[currentPos - 1];
				undoUnit.Undo(); 
				currentPos--;
			}
			AfterUndoRedo();
        }   

		public void DoRedo()
		{
			// In the framework, UndoUnit.Undo does either undo or redo depending on the unit's
			// state. So calling it again on the unit at currentPos puts it back. With currentPos 2
			// of 3, index 2 is reapplied and currentPos becomes 3.
			if (currentPos < m_UndoList.Count)
			{
				UndoUnit undoUnit = m_UndoList[currentPos];
				undoUnit.Undo(); 
				currentPos++;
			}
			AfterUndoRedo();
		}
        
        private void AfterUndoRedo()
        {
            // Assigning SelectedObjects to itself makes the grid read the values again after the
            // undo or redo. This runs even when there was nothing to undo or redo.
            mxwPropertyGrid propertyGrid = GetService(typeof(PropertyGrid)) as mxwPropertyGrid;
            if (propertyGrid != null)
            {
                propertyGrid.SelectedObjects = propertyGrid.SelectedObjects;
            }
        }

        protected override void AddUndoUnit(UndoEngine.UndoUnit unit)
        {
            // A new action drops the redo tail. With currentPos 2 and Count 3, one unit is
            // removed, the new one is appended, and currentPos becomes 3.
            m_UndoList.RemoveRange(currentPos, m_UndoList.Count - currentPos);
            
            m_UndoList.Add(unit);
            currentPos = m_UndoList.Count;

            // Subscribers get the unit's name, for example to show it in an undo list.
            if (AddAction != null)
                AddAction(this, new TextEventArgs(unit.Name));
        }
 
        protected override UndoEngine.UndoUnit CreateUndoUnit(string name, bool primary)
        {
            return base.CreateUndoUnit(name, primary);
            
        }

        protected override void DiscardUndoUnit(UndoEngine.UndoUnit unit)
        {
            m_UndoList.Remove(unit);
            base.DiscardUndoUnit(unit);
        }

        protected override void OnUndoing(EventArgs e)
        {
            base.OnUndoing(e);
        }

        protected override void OnUndone(EventArgs e)
        {
            base.OnUndone(e);
        }
    }
    
    public class TextEventArgs : EventArgs
    {
        /// <summary>
        /// Holds the text the event carries, such as an undo unit's name.
        /// </summary>
        private string m_Text;

        public string Text
        {
            get{ return m_Text;}
            set{ m_Text = value;}
         }

        public TextEventArgs(string text)
        {
            m_Text = text;
        }
    }

}
