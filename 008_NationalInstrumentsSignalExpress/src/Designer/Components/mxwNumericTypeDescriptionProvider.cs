/*
 * Describes the Numeric type through the localized provider base. It registers the Numeric
 * property names to expose, from border, alignment and colors to coercion, format, range and
 * BoundParameters.
 */
namespace NationalInstruments.SignalExpress.Plugins.Designer.Components
{
	public class mxwNumericTypeDescriptionProvider
		: 
        LocalizedTypeDescriptionProvider
	{


		#region Construction
		public mxwNumericTypeDescriptionProvider() : base(typeof(Numeric))
		{
			//these this that should be accessible from the property grid at runtime go here
			VisibleAttributes.Add("BorderStyle");
            VisibleAttributes.Add("TextAlign");
            VisibleAttributes.Add("UpDownAlign");
            VisibleAttributes.Add("Value");
			VisibleAttributes.Add("ForeColor");
			VisibleAttributes.Add("BackColor");
			VisibleAttributes.Add("CoercionMode");
			VisibleAttributes.Add("CoercionInterval");
			VisibleAttributes.Add("InteractionMode");
			VisibleAttributes.Add("FormatMode");
			// These refer to Numeric's own Minimum and Maximum, which read Range and rebuild it.
			VisibleAttributes.Add("Minimum");
			VisibleAttributes.Add("Maximum");
			VisibleAttributes.Add("BoundParameters");
		}
		#endregion

	}
}
