/*
 * A collection editor that finds the named child controls of the standard editor form and lets a
 * cancelled edit be undone. While the form is open it listens to the component change service.
 * OnComponentChanging keeps the old value of a property, and OnComponentChanged files the first
 * change of each item property in a ComponentChangeCache. When the form closes, it keeps the
 * dialog result and a snapshot of the items. When EditValue returns from a cancelled dialog, items
 * that are no longer in the collection are destroyed and the cached old values are written back.
 * After an accepted dialog the cache is simply cleared.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections;
using System.Windows.Forms;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins.Designer
{
    /// <summary>
    /// Collection Editor
    /// </summary>
    internal class CollectionEditorBase : CollectionEditor
    {
        /// <summary>
        /// Starts out as OK, so the edit counts as accepted unless a closing form reports a
        /// different result.
        /// </summary>
        private const DialogResult DefaultDialogResult = DialogResult.OK;
        /// <summary>
        /// Holds the old property values for one editing session; it is emptied either by a
        /// rollback or by ClearChanges.
        /// </summary>
        private ComponentChangeCache _componentCache;
        /// <summary>
        /// A single slot filled by OnComponentChanging and used by the next OnComponentChanged, so
        /// it relies on each changing event being followed by its changed event.
        /// </summary>
        private object _previousValue;
        private DialogResult _result;
        /// <summary>
        /// The collection as it was when the form closed, used by DestroyInstances to tell which
        /// items were created during the edit.
        /// </summary>
        private object[] _newItems;
        private CollectionForm m_Form;
        private PropertyGrid m_Grid;
        private Button m_RemoveButton, m_UpButton, m_DownButton;
        private ListBox m_Listbox;
        /// <summary>
        /// CollectionEditorBase
        /// </summary>
        /// <param name="type"></param>
        public CollectionEditorBase(Type type) : base(type)
        {
            _componentCache = new ComponentChangeCache();
            _previousValue = null;
            _result = DefaultDialogResult;
        }

        /// <summary>
        /// UpButton
        /// </summary>
        protected Button UpButton
        {
            get { return m_UpButton; }
            set { m_UpButton = value; }
        }

        /// <summary>
        /// DownButton
        /// </summary>
        protected Button DownButton
        {
            get { return m_DownButton; }
            set { m_DownButton = value; }
        }

        /// <summary>
        /// Listbox
        /// </summary>
        protected ListBox Listbox
        {
            get { return m_Listbox; }
            set { m_Listbox = value; }
        }

        /// <summary>
        /// Form
        /// </summary>
        protected CollectionForm Form
        {
            get { return m_Form; }
            set { m_Form = value; }
        }

        /// <summary>
        /// Grid
        /// </summary>
        protected PropertyGrid Grid
        {
            get { return m_Grid; }
            set { m_Grid = value; }
        }

        /// <summary>
        /// RemoveButton
        /// </summary>
        protected Button RemoveButton
        {
            get { return m_RemoveButton; }
            set { m_RemoveButton = value; }
        }

        /// <summary>
        /// HelpTopic
        /// </summary>
        protected override string HelpTopic
        {
            get
            {
                // Help is looked up by the item type's full name, for example the
                // namespace-qualified name of the items being edited.
                return CollectionItemType.FullName;
            }
        }

        /// <summary>
        /// Instance
        /// </summary>
        protected object Instance
        {
            get
            {
                if (Context != null && Context.Instance != null)
                {
                    return Context.Instance;
                }
                return null;
            }
        }

        /// <summary>
        /// CollectionItems
        /// </summary>
        protected object[] CollectionItems
        {
            get
            {
                if (Context != null && Context.Instance != null)
                {
                    // Reads the current collection property from the edited instance, and GetItems
                    // turns it into an array. With no context the result is empty.
                    object value = Context.PropertyDescriptor.GetValue(Context.Instance);
                    return GetItems(value);
                }
                return new object[0];
            }
        }

        /// <summary>
        /// Creates the Window form.
        /// </summary>
        protected override CollectionForm CreateCollectionForm()
        {
            
            m_Form = base.CreateCollectionForm();
            
            // The child controls are looked up by name across all nesting levels. A missing
            // control leaves its field null and only reports a debug failure, so subclasses must
            // check the fields for null.
            Control[] controls = m_Form.Controls.Find("propertyBrowser", true);
            if (controls.Length > 0)
            {
                m_Grid = controls[0] as PropertyGrid;
            }
            if (m_Grid == null)
            {
                    MessageSink.Sink.DebugFail(this, "couldn't find property browser.");
            }
            else
            {
                // Hides the toolbar of the embedded property grid.
                m_Grid.ToolbarVisible = false; 
            }

            controls = m_Form.Controls.Find("removeButton", true);
            if (controls.Length > 0)
            {
                m_RemoveButton = controls[0] as Button;
            }
            if (m_RemoveButton == null)
            {
                    MessageSink.Sink.DebugFail(this, "couldn't find remove button.");
            }
            else
            {
                // Hooks the virtual OnRemoveClick, so subclasses can react to the Remove button.
                RemoveButton.Click += new EventHandler(OnRemoveClick);
                
            }

            controls = m_Form.Controls.Find("listbox", true);
            if (controls.Length > 0)
            {
                m_Listbox = controls[0] as ListBox;
            }
            MessageSink.Sink.DebugAssert(m_Listbox != null, this, "couldn't find listbox.");

            controls = m_Form.Controls.Find("upButton", true);
            if (controls.Length > 0)
            {
                m_UpButton = controls[0] as Button;
            }
            MessageSink.Sink.DebugAssert(m_UpButton != null, this, "couldn't find up button.");

            controls = m_Form.Controls.Find("downButton", true);
            if (controls.Length > 0)
            {
                m_DownButton = controls[0] as Button;
            }
            MessageSink.Sink.DebugAssert(m_DownButton != null, this, "couldn't find down button.");

            // Change tracking is switched on by Load and off by Closed, so only changes made while
            // the form is open are recorded.
            m_Form.Load += new EventHandler(OnCollectionFormLoad);
            m_Form.Closed += new EventHandler(OnCollectionFormClosed);

            return m_Form;
        }

        /// <summary>
        /// OnRemoveClick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void OnRemoveClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// OnCollectionFormLoad
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void OnCollectionFormLoad(object sender, EventArgs e)
        {
            IComponentChangeService componentChangeService =
                GetService(typeof(IComponentChangeService)) as IComponentChangeService;
            if (componentChangeService != null)
            {
                componentChangeService.ComponentChanging += new ComponentChangingEventHandler(OnComponentChanging);
                componentChangeService.ComponentChanged += new ComponentChangedEventHandler(OnComponentChanged);
                // Clears any value left over from an earlier session.
                _previousValue = null;
            }
        }

        /// <summary>
        /// OnCollectionFormClosed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCollectionFormClosed(object sender, EventArgs e)
        {
            IComponentChangeService componentChangeService =
                GetService(typeof(IComponentChangeService)) as IComponentChangeService;
            if (componentChangeService != null)
            {
                // Unsubscribing here means later property changes made outside this editor are not
                // tracked.
                componentChangeService.ComponentChanging -= new ComponentChangingEventHandler(OnComponentChanging);
                componentChangeService.ComponentChanged -= new ComponentChangedEventHandler(OnComponentChanged);
            }

            Form form = sender as Form;
            if (form != null)
            _result = form.DialogResult;
            // Snapshot taken when the form closes. It can include items that were added and then
            // dropped when the cancel restored the collection.
            _newItems = CollectionItems;
        }

        /// <summary>
        /// Called when components are changing. This is one place to set
        /// the old value for the component's property.
        /// </summary>
        private void OnComponentChanging(object sender, ComponentChangingEventArgs e)
        {
            // If a property of a component is changing, remember its
            // current value so that it can be rolled back later.
            if (e.Component != null && e.Member != null &&
                e.Member is PropertyDescriptor)
                _previousValue = ((PropertyDescriptor)e.Member).GetValue(e.Component);
        }

        /// <summary>
        /// This is used to store the current value of certain
        /// properties. This is used in the cancel edit scenario.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnComponentChanged(object sender, ComponentChangedEventArgs e)
        {
            // try to record the changes if possible
            PropertyDescriptor property = e.Member as PropertyDescriptor;
            // Only property changes are recorded; other member kinds and events without a member
            // are ignored.
            if (property != null)
            {
                // Only writable, non-collection properties of the edited item type are tracked;
                // changes to the owning component or to nested collections are left alone.
                if (e.Component != null &&
                    CollectionItemType.IsAssignableFrom(e.Component.GetType()) &&
                    !typeof(ICollection).IsAssignableFrom(property.PropertyType) &&
                    !property.IsReadOnly)
                {
                    _componentCache.TrackChange(e.Component,
                                                e.Member,
                                                _previousValue,
                                                e.NewValue);
                    // When a change is filtered out above, the value is not cleared here; the next
                    // changing event overwrites it.
                    _previousValue = null;
                }
            }
        }

        /// <summary>
        /// Handles the cancel changes action on the designer.
        /// </summary>
        protected override void CancelChanges()
        {
            base.CancelChanges();

            // DesignerHost checks only the root component for ISupportInitialize, this means that
            // we cannot take advantage of the Begin / End init methods if our root component is not
            // a control. Since this is currently the case, we need to take matters into our own 
            // hands and roll back any changes to the collection that were made on this form.
            bool rootIsControl = true;
            // With no designer host, rootIsControl stays true and no rollback happens here.
            IDesignerHost host = GetService(typeof(IDesignerHost)) as IDesignerHost;
            if (host != null)
                rootIsControl = typeof(Control).IsAssignableFrom(host.RootComponent.GetType());

            // RollbackChanges empties the cache afterwards, so the rollback that EditValue runs
            // after a cancel has nothing left to restore.
            if (!rootIsControl)
                RollbackChanges(Instance);
        }

        /// <summary>
        /// Rolls back all the changes on the given instance.
        /// </summary>
        private void RollbackChanges(object instance)
        {
            //
            // try to BeginUpdate / EndUpdate during rollback
            //
            ISupportUpdate supportUpdate = null;
            // The edited instance can offer ISupportUpdate through IServiceProvider. Otherwise, or
            // when the instance is null, values are restored without Begin/EndUpdate.
            IServiceProvider serviceProvider = instance as IServiceProvider;
            if (serviceProvider != null)
                supportUpdate = serviceProvider.GetService(typeof(ISupportUpdate)) as ISupportUpdate;
            try
            {
                if (supportUpdate != null)
                    supportUpdate.BeginUpdate();

                _componentCache.RollbackChanges();
            }
            finally
            {
                // In finally, so EndUpdate still runs after BeginUpdate when restoring a value
                // throws.
                if (supportUpdate != null)
                    supportUpdate.EndUpdate();
            }
        }

        /// <summary>
        /// Edits the value; when the edit is cancelled, new instances are destroyed
        /// and the changes are rolled back.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="provider"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // The base shows the form modally, so when it returns, the Closed handler has already
            // set _result and _newItems.
            object retEditValue = base.EditValue(context, provider, value);

            // see if we want to destroy any created instances or rollback the users changes.
            if (_result == DialogResult.Cancel)
            {
                // Destroying comes first because DestroyInstance marks each item as destroyed, and
                // the rollback that follows then skips its properties.
                DestroyInstances();
                RollbackChanges(context.Instance);
            }
            else
            {
                // An accepted edit keeps its changes, so the recorded old values are thrown away.
                _componentCache.ClearChanges();
            }

            return retEditValue;
        }

        /// <summary>
        /// Determines which items are new and calls DestroyInstance() on them.  This should
        /// only be called if the user cancels the editing.
        /// </summary>
        private void DestroyInstances()
        {
            // Items present when the form closed but missing from the collection now are treated
            // as created during this edit. Example: closed with {A, B, C}, now {A, C}, gives {B}.
            object[] removedItems = GetRemovedItems(_newItems, CollectionItems);
            // GetRemovedItems always returns an array, so this test is always true; an empty array
            // simply destroys nothing.
            if (removedItems != null)
            {
                foreach (object instance in removedItems)
                    DestroyInstance(instance);
            }
        }

        /// <summary>
        /// Destroys the given instance.
        /// </summary>
        protected override void DestroyInstance(object instance)
        {
            //
            // track the destroyed instance so we don't have to rollback properties on 
            // something that's going to get removed.
            //
            _componentCache.TrackDestroyedInstance(instance);
            // Registered before the base destroys it, so the cache still skips the instance if the
            // base call throws.
            base.DestroyInstance(instance);
        }

        /// <summary>
        /// Calculates which items of the newItems list are not in the original items list.
        /// </summary>
        protected object[] GetRemovedItems(object[] newItems, object[] originalItems)
        {
            bool notInOriginal;
            ArrayList removedItems = new ArrayList();

            // Compares by reference (object ==), not by Equals, and is O(n·m). A duplicated new
            // item is reported once for each time it appears.
            foreach (object newItem in newItems)
            {
                notInOriginal = true;
                foreach (object oldItem in originalItems)
                {
                    if (newItem == oldItem)
                    {
                        notInOriginal = false;
                        break;
                    }
                }
                if (notInOriginal)
                {
                    removedItems.Add(newItem);
                }
            }
            return removedItems.ToArray();
        }
    } // end of class CollectionEditorBase

    /// <summary>
    /// Component changes cache.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class ComponentChangeCache
    {
        /// <summary>
        /// Maps each changed component to a Hashtable from property name to its first
        /// ComponentChangeCacheEntry.
        /// </summary>
        private Hashtable _componentTable;
        /// <summary>
        /// Used as a set: the keys are destroyed components and the values are always null.
        /// </summary>
        private Hashtable _destroyedInstances;

        private class ComponentChangeCacheEntry
        {
            private MemberDescriptor _member;
            private object _oldValue;
            private object _newValue;

            public ComponentChangeCacheEntry(MemberDescriptor member, object oldValue, object newValue)
            {
                _member = member;
                _oldValue = oldValue;
                _newValue = newValue;
            }

            public MemberDescriptor Member
            {
                get { return _member; }
            }

            public object OldValue
            {
                get { return _oldValue; }
            }

            public object NewValue
            {
                get { return _newValue; }
            }
        }

        /// <summary>
        /// Constructor for ComponentChangeCache,
        /// instantiates the hashtables.
        /// </summary>
        public ComponentChangeCache()
        {
            _componentTable = new Hashtable();
            _destroyedInstances = new Hashtable();
        }

        /// <summary>
        /// Returns true if no changes are tracked.
        /// </summary>
        public bool Empty
        {
            // Counts components only; a component with an empty property table would still count
            // as a change.
            get { return (_componentTable.Count == 0); }
        }

        /// <summary>
        /// Records the first change of a member of the given component.
        /// </summary>
        public void TrackChange(object component, MemberDescriptor member, object oldValue, object newValue)
        {
            // Components are keys in a Hashtable, so two components that are Equal with the same
            // hash share one entry.
            if (!_componentTable.ContainsKey(component))
                _componentTable.Add(component, new Hashtable());

            Hashtable componentTable = (Hashtable)_componentTable[component];
            // Only the first change per property name is kept. For Text changed from "a" to "b"
            // and then to "c", the entry keeps old "a", so a rollback goes back to the value from
            // before the session.
            if (!componentTable.ContainsKey(member.Name))
                componentTable.Add(member.Name, new ComponentChangeCacheEntry(member, oldValue, newValue));
        }

        /// <summary>
        /// Records a destroyed instance so that its changes are not rolled back.
        /// </summary>
        public void TrackDestroyedInstance(object component)
        {
            if (!_destroyedInstances.ContainsKey(component))
                _destroyedInstances.Add(component, null);
        }

        /// <summary>
        /// Restores the old property values of all tracked components that were not destroyed.
        /// </summary>
        public void RollbackChanges()
        {
            Hashtable propertyTable;
            // Hashtable order is not defined, so properties across components are restored in no
            // set order.
            foreach (object component in _componentTable.Keys)
            {
                if (_destroyedInstances.ContainsKey(component))
                {
                    continue;
                }

                propertyTable = (Hashtable)_componentTable[component];
                foreach (ComponentChangeCacheEntry entry in propertyTable.Values)
                {
                    // Only property members can be restored; other member kinds are left as they
                    // are.
                    if (entry.Member is PropertyDescriptor)
                        ((PropertyDescriptor)entry.Member).SetValue(component, entry.OldValue);
                }
            }

            // Both tables are cleared after restoring, so a second rollback restores nothing.
            ClearChanges();
        }

        /// <summary>
        /// Clears the hashtables.
        /// </summary>
        public void ClearChanges()
        {
            _componentTable.Clear();
            _destroyedInstances.Clear();
        }
    }
}
