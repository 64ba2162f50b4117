/*
 * Holds a toolbox item together with a name and a type in settable properties, so they can be
 * passed around as one object. The constructor sets only the item, so the name and the type stay
 * null until they are assigned.
 */
using System;

using System.Drawing.Design;
using System.Windows.Forms;

namespace NationalInstruments.SignalExpress.Plugins.Designer
{
    public class ToolboxItemInfo
    {
        private ToolboxItem m_Item = null;
        private String m_Name = null;
        private Type m_Type = null;

        public ToolboxItemInfo(ToolboxItem toolboxItem)
        {
            m_Item = toolboxItem;
        }

        public ToolboxItem Item
        {
            get
            {
                return m_Item;
            }
            set
            {
                m_Item = value;
            }
        }

        public String Name
        {
            get
            {
                return m_Name;
            }
            set
            {
                m_Name = value;
            }
        }

        public Type Type
        {
            get
            {
                return m_Type;
            }
            set
            {
                m_Type = value;
            }
        }
    }
}
