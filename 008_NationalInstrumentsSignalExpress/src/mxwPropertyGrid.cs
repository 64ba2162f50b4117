using System;
using System.Windows.Forms;
using NationalInstruments.SignalExpress.Plugins;
using NationalInstruments.SignalExpress.Shared;
using System.ComponentModel.Design;
using NationalInstruments.SignalExpress.Plugins.Designer;

namespace NationalInstruments.SignalExpress.Plugins
{
    /// <summary>
    /// Class Name: mxwPropertyGrid
    /// Provides a .NET PropertyGrid control that's specially designed for displaying Express task objects.
    /// </summary>
    public class mxwPropertyGrid : PropertyGrid
    {
        #region Fields
        /// <summary>
        /// Stays null until set or first read; the Observer getter then falls back to the task's
        /// observer.
        /// </summary>
        DotNetObserver m_Observer;
        /// <summary>
        /// Set only while the SelectedObjects setter runs, so value-change events raised during
        /// reselection are not reported as edits.
        /// </summary>
        bool m_ChangingObjects = false;
        mxwTask m_Task;
        #endregion

        #region Events
        EventHandler m_ActivateMe;
        /// <summary>
        /// Fires when someone calls the Activate method.
        /// </summary>
        public event EventHandler ActivateMe
        {
            // Synchronized add and remove lock the instance, so concurrent subscribers cannot lose
            // each other's handlers in the combined delegate.
            [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
            add { m_ActivateMe += value; }
            [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
            remove { m_ActivateMe -= value; }
        }

        #endregion
        #region Constructor and Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="mxwPropertyGrid"/> class.
        /// </summary>
        public mxwPropertyGrid()
        {
            // Help pane and toolbar are hidden and properties are grouped by category; the grid's
            // name is fixed to "Properties".
            this.HelpVisible = false;
            this.Name = "Properties";
            this.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.ToolbarVisible = false;
        }
        /// <summary>
        /// Initializes the PropertyGrid with the task.
        /// </summary>
        public void Init( mxwTask task )
        {
            m_Task = task;
        }

        /// <summary>
        /// Returns the propertygrid with the specified task.
        /// </summary>
        public static mxwPropertyGrid GetPropertyGrid( mxwTask task )
        {
            if ( task != null )
            {
                // The cast assumes the task's container registered an mxwPropertyGrid under the
                // PropertyGrid type; a different grid type there throws InvalidCastException.
                return (mxwPropertyGrid)task.ServiceContainer.GetService( typeof( System.Windows.Forms.PropertyGrid ) );
            }
            else
                return null;
        }
        #endregion
        #region Methods

        /// <summary>
        /// Fires the ActivateMe event.
        /// </summary>
        public void Activate()
        {
            // The handler is read twice, so a handler removed between the check and the call on
            // another thread can cause a NullReferenceException.
            if ( m_ActivateMe != null )
                m_ActivateMe( this, EventArgs.Empty );
        }
        #endregion
        #region ActiveX stuff

        /// <summary>
        /// Owner passed to the four-argument SetSelectedObjects; the three-argument overload clears
        /// it to null.
        /// </summary>
        public object CurrentOwner
        {
            get { return m_CurrentOwner; }
        }

        /// <summary>
        /// True if user is currently changing the selected objects.
        /// </summary>
        public bool ChangingObjects
        {
            get { return m_ChangingObjects; }
        }
        /// <summary>
        /// Returns the host containing the property grid.
        /// </summary>
        public IDesignerHost DesignerHost
        {
            get
            {
                // Returns null when Init has not been called, the task has no HostSurfaceManager
                // or no design surface is active.
                if ( m_Task != null )
                {
                    // Always return designer surface for UI.
                    HostSurfaceManager hSurfaceManager = ( (HostSurfaceManager)m_Task.ServiceContainer.GetService( typeof( HostSurfaceManager ) ) );
                    if ( hSurfaceManager != null
                        && hSurfaceManager.ActiveDesignSurface != null )
                    {
                        // The host is resolved again on each read, so it follows whichever design
                        // surface is currently active.
                        return (IDesignerHost)hSurfaceManager.ActiveDesignSurface.GetService( typeof( IDesignerHost ) );
                    }
                }

                return null;
            }
        }
        /// <summary>
        /// Selected objects in the PropertyGrid.
        /// </summary>
        public new object[] SelectedObjects
        {
            get
            {
                return base.SelectedObjects;
            }
            set
            {
                // If base.SelectedObjects throws, the flag stays true and later value edits stop
                // being reported.
                m_ChangingObjects = true;
                base.SelectedObjects = value;
                m_ChangingObjects = false;
            }
        }

        /// <summary>
        /// This method is to be used when the propertypage wants to set its own objects
        /// other than the task (or task's block object as is the case with OwnBlock).
        /// </summary>
        public void SetSelectedObjects( DotNetObserver observer, object[] objects, bool readOnly )
        {
            // The owner is cleared first so a selection set without an owner never keeps the
            // previous one.
            m_CurrentOwner = null;
            this.Observer = observer;
            this.SelectedObjects = objects;
            this.Enabled = !readOnly;
        }
        /// <summary>
        /// This method is to be used when the propertypage wants to set its own objects
        /// other than the task (or task's block object as is the case with OwnBlock).
        /// </summary>
        public void SetSelectedObjects( DotNetObserver observer, object[] objects, bool readOnly, object owner )
        {
            // The owner is set after the call because the three-argument overload resets it to
            // null.
            SetSelectedObjects( observer, objects, readOnly );
            m_CurrentOwner = owner;
        }

        private object m_CurrentOwner = null;

        /// <summary>
        /// Allows you to select a property displayed in this PropertyGrid.
        /// </summary>
        public void SetSelectedProperty( string name )
        {
            //find the label of the visual studio grid item
            GridItem selectedLabel = this.SelectedGridItem;

            // Needs an existing selected item as the entry point into the grid tree; with nothing
            // selected, the call does nothing.
            if ( selectedLabel != null )
            {
                // The search climbs to the root first, so it covers every category rather than
                // only the selected item's branch.
                selectedLabel = GetParentGridItem( selectedLabel );
                // The first item whose label matches exactly, searched depth-first, is selected;
                // duplicate labels in later branches are never reached.
                selectedLabel = FindGridItem( name, selectedLabel );

                if ( selectedLabel != null )
                {
                    // expand out any parents we need to in order to see the selected item.
                    for ( GridItem parent = selectedLabel.Parent;
                        parent != null; parent = parent.Parent )
                    {
                        // Collapsed categories would otherwise hide the item being selected.
                        parent.Expanded = true;
                    }
                    this.SelectedGridItem = selectedLabel;
                }
            }
        }
        /// <summary>
        /// Observer for the selected object.
        /// </summary>
        [System.ComponentModel.Browsable( false ),
        System.ComponentModel.DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Hidden ),
        System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
        public DotNetObserver Observer
        {
            get
            {
                if ( m_Observer == null )
                {
                    // Throws NullReferenceException if no observer was set and Init has not
                    // supplied a task.
                    m_Observer = this.m_Task.Observer;
                }
                return m_Observer;
            }
            set
            {
                m_Observer = value;
            }
        }

        /// <summary>
        /// Raises the OnPropertyValueChanged event.
        /// </summary>
        protected override void OnPropertyValueChanged( PropertyValueChangedEventArgs e )
        {
            base.OnPropertyValueChanged( e );
            // Changes made during a SelectedObjects swap are not user edits, so they are ignored.
            if ( !m_ChangingObjects )
            {
                // An edit that leaves the value unchanged, such as re-entering the same number,
                // sends no end-changes event. Mono's grid passes the new value as OldValue, but
                // raises this event only for a value that changed.
                if ( !object.Equals( e.OldValue, e.ChangedItem.Value ) || Type.GetType( "Mono.Runtime" ) != null )
                {
                    this.Observer.SendEndChangesEventForPropertyGrid();
                }
            }
        }
        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.PropertyGrid.SelectedGridItemChanged"></see> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.SelectedGridItemChangedEventArgs"></see> containing the old and new <see cref="T:System.Windows.Forms.GridItem"></see>.</param>
        protected override void OnSelectedGridItemChanged( SelectedGridItemChangedEventArgs e )
        {
            base.OnSelectedGridItemChanged( e );
        }
        #region Static Methods
        /// <summary>	Finds the top most category of the given GridItem.</summary> 
        /// <param name="gItem">The GridItem whose parent you want to find.</param>
        /// <returns>The GridItem that is the top most parent of the given GridItem.</returns>
        private static GridItem GetParentGridItem( GridItem gItem )
        {
            // Walks up to the root, so for an item three levels deep the loop runs three times and
            // returns the item whose Parent is null.
            GridItem gParent = gItem;
            GridItem gTopParent = null;

            while ( gParent != null )
            {
                gTopParent = gParent;
                gParent = gParent.Parent;
            }

            return gTopParent;
        }

        /// <summary>
        /// Find the GridItem with the specified label.
        /// </summary>
        /// <param name="sLabel">The GridItem you want to find.</param>
        /// <param name="gridItemToSearch">The start point for for your search of the GriItem</param>
        /// <returns>If the GridItem label with the label is found is returned,
        /// otherwise it returns null</returns>
        private static GridItem FindGridItem( string sLabel, GridItem gridItemToSearch )
        {
            // The comparison is case-sensitive and exact.
            if ( gridItemToSearch.Label == sLabel )
                return gridItemToSearch;
            else //if not found, search its child GridItems
            {
                if ( gridItemToSearch.GridItems.Count > 0 )
                {
                    // Depth-first: each child's whole subtree is searched before the next sibling.
                    for ( int iCount = 0; iCount < gridItemToSearch.GridItems.Count; iCount++ )
                    {
                        GridItem gItem = FindGridItem( sLabel, gridItemToSearch.GridItems[iCount] );  //if found return the GridItem 
                        if ( gItem != null )
                            return gItem;
                    }
                }

                return null; //GridItem not found
            }
        }
        #endregion

        /// <summary>
        /// Gets the service object of the specified type.
        /// </summary>
        protected override object GetService( Type service )
        {
            // Asking for mxwPropertyGrid returns this grid itself, before the designer host is
            // consulted.
            if ( service == typeof( mxwPropertyGrid ) )
            {
                return this;
            }
            else
            {
                // Services from the active designer take priority over the grid's own; the base
                // lookup is used only when the host is absent or returns null.
                IDesignerHost dhost = this.DesignerHost;
                if ( dhost != null )
                {
                    object serv = this.DesignerHost.GetService( service );
                    if ( serv != null )
                    {
                        return serv;
                    }
                }
            }
            return base.GetService( service );
        }

        #endregion
    }
}
