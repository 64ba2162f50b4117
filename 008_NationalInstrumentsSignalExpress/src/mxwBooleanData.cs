/*
 * Reads the base Value as a bool; unboxing throws unless Value holds a boxed bool.
 */
namespace NationalInstruments.SignalExpress.Plugins
{
	public class mxwBooleanData : mxwData
	{
		public mxwBooleanData(mxwTask task)
			: base(task)
		{
		}

		public bool BooleanValue
		{
			get
			{
				return (bool)this.Value;
			}
		}
	}
}
