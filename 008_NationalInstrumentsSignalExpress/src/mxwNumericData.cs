/*
 * Reads the base Value as a double; unboxing throws unless Value holds exactly a double.
 */
namespace NationalInstruments.SignalExpress.Plugins
{
	public class mxwNumericData : mxwData
	{
		public mxwNumericData(mxwTask task)
			: base(task)
		{
		}

		public double NumericValue
		{
			get
			{
				return (double)this.Value;
			}
		}
	}
}
