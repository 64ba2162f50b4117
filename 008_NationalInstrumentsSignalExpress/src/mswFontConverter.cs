/*
 * Lets a Font property be shown and edited in a property grid. The converter turns a Font into
 * text with the IDS_FONT_STRING resource format, passing the font's name and its size in points,
 * and leaves every other conversion to the base converter. The editor opens a modal FontDialog
 * seeded with the current value and returns the chosen font on OK.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Drawing.Text;
using System.Drawing;
using System.Drawing.Design;
using System.Resources;
using System.Windows.Forms.Design;
using System.Windows.Forms;

namespace NationalInstruments.SignalExpress.Plugins
{
	public class mswFontConverter : mxwDefaultTypeConverter
	{
        public override Type ConvertType
        {
            get
            {
                return typeof(System.Drawing.Font);
            }
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            object result = null;
            // Only a value of exact type Font converted to string is handled here. A null result
            // sends the call to the base converter.
            if (value != null && value.GetType() == ConvertType)
            {
                System.Drawing.Font font = value as System.Drawing.Font;
                if (destinationType == typeof(string))
                {
                    if (font != null)
                    {
                        result = string.Format(Properties.Resources.IDS_FONT_STRING, font.Name, font.SizeInPoints);
                    }
                }
            }

            if (result == null)
                result = base.ConvertTo(context, culture, value, destinationType);
            return result;
        }
    }

    public class mswFontEditor : System.Drawing.Design.UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // The value comes back unchanged when the context, its instance, the provider or the
            // editor service is missing, and on any dialog answer other than OK.
            if (context != null && context.Instance != null && provider != null)
            {
                IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

                if (edSvc != null)
                {
                    FontDialog dlg = new FontDialog();

                    Font font = value as Font;
                    dlg.Font = font;
                    if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        value = dlg.Font;
                    }
                    dlg.Dispose();

                }
            }
            return value;
        }
    }
}
