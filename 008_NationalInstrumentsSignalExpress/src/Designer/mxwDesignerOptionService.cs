/*
 * Supplies the Windows Forms designer options used on every HostSurface: smart tags shown
 * automatically when an object is bound, snap lines, snap to grid, and a hidden grid. These are
 * set on a DesignerOptions object that is exposed under WindowsFormsDesigner, General.
 */
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;

namespace NationalInstruments.SignalExpress.Plugins.Designer
{
    class mxwDesignerOptionService : DesignerOptionService
    {
        public mxwDesignerOptionService()
        {
        }

        protected override void PopulateOptionCollection(System.ComponentModel.Design.DesignerOptionService.DesignerOptionCollection options)
        {
            // Only populate the options if the root parent options is null
            // Otherwise methods will called twice
            if (options.Parent == null)
            {
                // The properties of this object become the option values under the General
                // collection created below.
                DesignerOptions generalOptions = new DesignerOptions();
                generalOptions.UseSmartTags = true;
                generalOptions.UseSnapLines = true;
                generalOptions.SnapToGrid = true;
                generalOptions.ShowGrid = false;
                generalOptions.ObjectBoundSmartTagAutoShow = true;

                // WindowsFormsDesigner
                DesignerOptionService.DesignerOptionCollection windowsFormsCollection = CreateOptionCollection(options, "WindowsFormsDesigner", null);
                // General
                DesignerOptionService.DesignerOptionCollection generalCollection = CreateOptionCollection(windowsFormsCollection, "General", generalOptions);

            }
        }
    }
}
