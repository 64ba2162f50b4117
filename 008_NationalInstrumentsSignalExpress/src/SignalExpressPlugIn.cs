/*
 * Declares internal classes without members that make up two hierarchies. LVEventManager is the
 * root of the item types (LVItem) and the view types (LVView). FrontPanelWrapperWnd is the
 * separate root for the window types. With no members, the classes provide only type identities
 * and the inheritance between them.
 */
using System.Resources;
using System.Windows.Forms;
using System.Drawing.Design;

namespace NationalInstruments.SignalExpress.Plugins
{
    internal class LVEventManager
    {
    }

    internal class LVItem : LVEventManager
    {
    }

    internal class LVView : LVEventManager
    {
    }

    internal class BaseBlock : LVItem
    {
    }

    internal class LVBlockView : LVView
    {
    }
    
    /// <summary>
    /// Does not derive from LVEventManager, so a window type is never an LVView or an LVItem.
    /// </summary>
    internal class FrontPanelWrapperWnd
    {
    }

    internal class LVParametersView : FrontPanelWrapperWnd
    {
    }

    internal class LVDataWnd : FrontPanelWrapperWnd
    {
    }
    internal class LVToolWnd : FrontPanelWrapperWnd
    {
    }

    internal class LVStyleView : LVView
    {
    }
    internal class LVToolView : LVView
    {
    }
    internal class LVStyleWnd : FrontPanelWrapperWnd
    {
    }
    internal class LVSessionItemView : LVView
    {
    }

    internal class LVSessionItemWnd : FrontPanelWrapperWnd
    {
    }

    internal class LVDataView : LVView
    {
    }

    internal class LVPreviewView : FrontPanelWrapperWnd
    {
    }

    internal class LVSessionItem : LVItem
    {
    }

    internal class LVTool : LVItem
    {
    }

    internal class LVStyle : LVItem
    {
    }

    internal class LVModifyWizard : LVItem
    {
    }
    internal class LVData : LVItem
    {
    }
}
