/*
 * Describes the Label type through the localized provider base, registering six property names to
 * expose: colors, border, font, Text and AutoSize.
 */
namespace NationalInstruments.SignalExpress.Plugins.Designer.Components
{
    public class mxwLabelTypeDescriptionProvider
        :
        LocalizedTypeDescriptionProvider
    {
        #region Construction
        public mxwLabelTypeDescriptionProvider() : base(typeof(Label))
        {
            VisibleAttributes.Add("ForeColor");
            VisibleAttributes.Add("BackColor");
            VisibleAttributes.Add("BorderStyle");
            VisibleAttributes.Add("Font");
            VisibleAttributes.Add("Text");
            VisibleAttributes.Add("AutoSize");
        }
        #endregion
    }
}
