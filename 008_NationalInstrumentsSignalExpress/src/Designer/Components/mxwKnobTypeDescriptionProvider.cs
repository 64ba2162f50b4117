/*
 * Describes the Knob type through the localized provider base. It registers the names of the Knob
 * properties to expose, covering appearance, scale, coercion, range and BoundParameters settings.
 */
namespace NationalInstruments.SignalExpress.Plugins.Designer.Components
{
    public class mxwKnobTypeDescriptionProvider
        :
        LocalizedTypeDescriptionProvider
    {
        #region Construction
        public mxwKnobTypeDescriptionProvider() : base(typeof(Knob))
        {
            //these this that should be accessible from the property grid at runtime go here
            VisibleAttributes.Add("KnobStyle");
            // Each entry is a property name held as a string, so renaming a Knob property means
            // changing the matching entry here.
            VisibleAttributes.Add("Border");
            VisibleAttributes.Add("Value");
            VisibleAttributes.Add("PointerColor");
            VisibleAttributes.Add("ForeColor");
            VisibleAttributes.Add("BackColor");
            VisibleAttributes.Add("DialColor");
            VisibleAttributes.Add("CoercionMode");
            VisibleAttributes.Add("CoercionInterval");
            VisibleAttributes.Add("InteractionMode");
            VisibleAttributes.Add("BoundParameters");
            VisibleAttributes.Add("ScaleBaseLineColor");
            VisibleAttributes.Add("ScaleType");
            VisibleAttributes.Add("ScaleBaseLineVisible");
            VisibleAttributes.Add("ScaleVisible");
            VisibleAttributes.Add("ScaleArc");
            // Minimum and Maximum appear here and also as entries in the knob's smart-tag list.
            VisibleAttributes.Add("Minimum");
            VisibleAttributes.Add("Maximum"); 
        }
        #endregion
    }
}
