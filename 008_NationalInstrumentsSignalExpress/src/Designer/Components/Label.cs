/*
 * Wraps the Windows Forms label as a designer control that sizes itself to its text, takes focus
 * when clicked, and routes its Font through the shared font converter and editor. Init only stores
 * the task and manager it is handed. The finalize, component-change and property-filter hooks do
 * nothing, DataType reports Guid.Empty, and the help lookup always succeeds with a fixed path.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;

using NationalInstruments.UI.WindowsForms;
using NationalInstruments.UI;
using NationalInstruments.SignalExpress.Shared;
using System.Drawing;
using System.Drawing.Design;

namespace NationalInstruments.SignalExpress.Plugins.Designer.Components
{
    [ToolboxBitmap(typeof(System.Windows.Forms.Label))]
    [TypeDescriptionProvider(typeof(mxwLabelTypeDescriptionProvider))]
    [Designer(typeof(mxwLabelDesigner))]
    public class Label : System.Windows.Forms.Label, ImxwDesignerControl, IFilterProperties
    {
        [TypeConverter(typeof(mswFontConverter))]
        [Editor(typeof(mswFontEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
            }
        }

        public Label()
        {
            // Starts auto-sized, so the label grows and shrinks with its Text instead of keeping a
            // fixed box.
            this.AutoSize = true;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // Focus is taken after the base handling has raised Click, so Click handlers run
            // before the label becomes focused.
            this.Focus();
        }

        #region BoundParameters Member

        public mxwProgrammaticParameterBindingCollection BoundParameters
        {
            get
            {
                // Each read builds a new collection, so entries added through one read are not
                // seen by the next read.
                return new mxwProgrammaticParameterBindingCollection();
            }
        }

        #endregion

        #region ImxwDesignerControl Members

        private mxwTask m_Task;
        private ImxwDesignerManager m_Mgr;

        public void Init(mxwTask task, ImxwDesignerManager mgr)
        {
            m_Task = task;
            m_Mgr = mgr;
        }

        public void mxwFinalize()
        {
           
        }

        public void ComponentChanged(object sender, ComponentChangedEventArgs args)
        {
            
        }

        public Guid DataType
        {
            get { return Guid.Empty; }
        }

        #endregion

        #region IFilterProperties Members

        public void FilterProperties(PropertyDescriptorCollection props)
        {
            
        }

        #endregion

        #region IFileInteraction Members

        public bool GetHelpPath(out string path)
        {
            path = @"OI_";
            return true;
        }

        #endregion


    }
}
