/*
 * A Windows Forms control designer base that later designers extend. Its only change to the
 * standard designer is to hide the Locked property from the grid. Initialize runs the base setup
 * and then a virtual hook. ActionLists asks a virtual method for the smart-tag lists each time it
 * is read.
 */
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Collections;

namespace NationalInstruments.SignalExpress.Plugins.Designer
{
    /// <summary>
    /// Base control designer. Designer features (Smart tags, etc) can be added here.
    /// </summary>
    public class BaseControlDesigner : ControlDesigner
    {
        /// <summary>
        /// Base control designer constructor.
        /// </summary>
        public BaseControlDesigner()
        {
        }

        /// <summary>
        /// Initializes the specified component with the specified designer.
        /// </summary>
        public override void Initialize(IComponent component)
        {
            // The base call must come first: it attaches the component, so the
            // InitializeDesignerActionList hook that follows can use it.
            base.Initialize(component);
            InitializeDesignerActionList();
        }

        /// <summary>
        /// Performs any control specific designer action initialization.
        /// </summary>
        protected virtual void InitializeDesignerActionList()
        {
        }

        /// <summary>
        /// Gets the design-time action lists supported by the component associated with the designer.
        /// </summary>
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // A new collection is built on every read, so what a subclass returns from
                // GetDesignerActionList is picked up each time.
                DesignerActionListCollection actionLists = new DesignerActionListCollection();
                // The base GetDesignerActionList returns an empty array, so the collection stays
                // empty unless a subclass overrides it.
                actionLists.AddRange(GetDesignerActionList());
                return actionLists;
            }
        }

        /// <summary>
        /// Filters restricted properties.
        /// </summary>
        protected override void PreFilterProperties(IDictionary properties)
        {
            base.PreFilterProperties(properties);

            // Hide Locked property (Mono's designer reads it for the selection rules, so it stays)...
            PropertyDescriptor locked = properties["Locked"] as PropertyDescriptor;
            if (locked != null)
            {
                // The entry is replaced by a copy marked Browsable(false), so the grid does not
                // show it while the property still exists on the component; when the base left no
                // Locked entry, nothing is added.
                properties["Locked"] = TypeDescriptor.CreateProperty(locked.ComponentType, locked, BrowsableAttribute.No);
            }
        }

        /// <summary>
        /// Retrieves the designer action list.
        /// </summary>
        protected virtual DesignerActionList[] GetDesignerActionList()
        {
            return new DesignerActionList[0];
        }
    }
}
