/*
 * Serves as a base control for tab pages, holding a data view, a help text and a setup flag.
 * SendChangesForPropertyDialog informs the data view's observer of changes only while m_InSetup is
 * false, so changes made during setup stay silent.
 */
using System.Windows.Forms;
using NationalInstruments.SignalExpress.Shared;
using NationalInstruments.SignalExpress.Plugins.Properties;

namespace NationalInstruments.SignalExpress.Plugins
{
    /// <summary>
    /// Summary description for TabPageCommon.
    /// </summary>
    public class TabPageCommon : UserControl
    {
        protected DataView m_DataView = null;
        /// <summary>
        /// GetHTMLHelpFile returns this unless a subclass replaces the text or the method.
        /// </summary>
        protected string m_HelpHTML = "not implemented";
        protected bool m_InSetup = false;

        public TabPageCommon()
        {
        }


        public virtual string GetHTMLHelpFile()
        {
            return m_HelpHTML;
        }

        protected virtual void SendChangesForPropertyDialog()
        {
            if(!m_InSetup)
            {
                // m_DataView must be set by this point, because the base class never assigns it.
                m_DataView.Observer.SendChangesEventForPropertyDialog();
            } 
        }
    }
}
