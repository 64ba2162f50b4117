/*
 * Creates HostSurface instances and turns each one into a ready-to-use HostControl loaded from
 * serialized state. Surfaces are parented to this manager's service container, so any service a
 * surface lacks is looked up in the manager's container, which was itself built on the provider
 * given to its constructor.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.ComponentModel.Design.Serialization;

namespace NationalInstruments.SignalExpress.Plugins.Designer
{
    /// <summary>
    /// Manages a collection of HostSurface instances, and controls the ActiveDesignSurface.
    /// </summary>
    public class HostSurfaceManager : DesignSurfaceManager
    {
        public HostSurfaceManager()
            : base()
        {
            ActiveDesignSurfaceChanged += new ActiveDesignSurfaceChangedEventHandler(HostSurfaceManager_ActiveDesignSurfaceChanged);
        }

        public HostSurfaceManager(IServiceProvider parentProvider)
            : base(parentProvider)
        {
            ActiveDesignSurfaceChanged += new ActiveDesignSurfaceChangedEventHandler(HostSurfaceManager_ActiveDesignSurfaceChanged);
        }

        /// <summary>
        /// Makes CreateDesignSurface return HostSurface, which GetNewHost depends on when it casts.
        /// </summary>
        protected override DesignSurface CreateDesignSurfaceCore(IServiceProvider parentProvider)
        {
            return new HostSurface(parentProvider);
        }

        /// <summary>
        /// The steps must run in this order. BeginLoad runs the CodeDomHostLoader over the given
        /// bytes, the loader is then stored so Build and Save can reach it, and Initialize comes
        /// last because it needs the loaded designer host and view. Each call creates a fresh
        /// surface; earlier ones are not reused.
        /// </summary>
        public HostControl GetNewHost(byte[] state)
        {
            HostSurface hs = (HostSurface)CreateDesignSurface(ServiceContainer);
            IDesignerHost host = (IDesignerHost)hs.GetService(typeof(IDesignerHost));

            CodeDomHostLoader loader = new CodeDomHostLoader(state);

            hs.BeginLoad(loader);
            hs.Loader = loader;
            hs.Initialize();

            HostControl hostControl = new HostControl(hs);
            return hostControl;
        }

        /// <summary>
        /// The handler is subscribed but does nothing.
        /// </summary>
        private void HostSurfaceManager_ActiveDesignSurfaceChanged(object sender, ActiveDesignSurfaceChangedEventArgs e)
        {
            
        }

    }
}
