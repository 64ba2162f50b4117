/*
 * A DesignSurface that registers its own designer options and menu-command service as soon as it
 * is constructed. It keeps the loader it was loaded with so that callers can build or save through
 * it, and it exposes the first component of its container as the root mxwUserControl.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.ComponentModel.Design.Serialization;
using NationalInstruments.SignalExpress.Plugins.Designer.Components;
using System.Drawing;

namespace NationalInstruments.SignalExpress.Plugins.Designer
{
    public class HostSurface : DesignSurface
    {

        #region Fields
        BasicDesignerLoader m_Loader;
        #endregion

        #region Constructor

        public HostSurface()
        {
            InitializeComponent();
        }

        public HostSurface(IServiceProvider parentProvider)
            : base(parentProvider)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Both constructors call this method, so the option and command services are in place
        /// before any loader starts.
        /// </summary>
        void InitializeComponent()
        {
            AddService(typeof(DesignerOptionService), new mxwDesignerOptionService());
            AddService(typeof(IMenuCommandService), new DesignerCommandService(this));
        }
        #endregion

        #region Designer Surface

        /// <summary>
        /// Does nothing when there is no designer host. Otherwise it sets the design view's
        /// background to white. Any exception thrown while reading View or setting the color is
        /// swallowed, and the background stays as it was.
        /// </summary>
        internal void Initialize()
        {
            Control view = null;

            IDesignerHost host = (IDesignerHost)this.GetService(typeof(IDesignerHost));
            if (host == null)
            {
                return;
            }

            try
            {
                view = this.View as Control;
                view.BackColor = Color.White;
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Set by HostSurfaceManager.GetNewHost right after BeginLoad; it is null until then.
        /// </summary>
        public BasicDesignerLoader Loader
        {
            get { return m_Loader; }
            set { m_Loader = value; }
        }

        #endregion

        #region Public Properties
        /// <summary>
        /// Null when nothing has been loaded or when the first component is not an mxwUserControl.
        /// </summary>
        public mxwUserControl UserControl
        {
            get
            {
                if (this.ComponentContainer != null && this.ComponentContainer.Components.Count > 0)
                {
                    return this.ComponentContainer.Components[0] as mxwUserControl;
                }
                else
                    return null;
            }
        }

        #endregion

        #region Add Service
        /// <summary>
        /// Makes the protected ServiceContainer of DesignSurface reachable from outside, so other
        /// classes can register services on this surface.
        /// </summary>
        public void AddService(System.Type type, object serviceInstance)
        {
            ServiceContainer.AddService(type, serviceInstance);
        }
        #endregion
    }
}
