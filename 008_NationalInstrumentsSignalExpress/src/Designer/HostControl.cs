/*
 * Hosts the view of a HostSurface: the constructor docks that view to fill this control, and the
 * two properties hand out the surface and the IDesignerHost it serves.
 */
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace NationalInstruments.SignalExpress.Plugins.Designer
{
    /// <summary>
    /// Shows the view of a loaded design surface.
    /// </summary>
    public class HostControl : UserControl
    {
        private HostSurface m_HostSurface;

        public HostControl(HostSurface hostSurface)
        {
            m_HostSurface = hostSurface;
            // The cast throws InvalidCastException if the surface's View is not a Windows Forms
            // control.
            Control view = (Control)hostSurface.View;
            view.Dock = DockStyle.Fill;
            Controls.Add(view);
        }

        public HostSurface HostSurface
        {
            get { return m_HostSurface; }
        }

        public IDesignerHost DesignerHost
        {
            // The surface is asked on every read; the result is not cached.
            get { return (IDesignerHost)m_HostSurface.GetService(typeof(IDesignerHost)); }
        }
    }
}
