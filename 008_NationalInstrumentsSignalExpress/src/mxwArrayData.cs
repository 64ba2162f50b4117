/*
 * Presents the base Value as an Array whose elements count as separate values: GetNumValues gives
 * the element count, GetName adds "[index]", and GetValue returns that element. When there is no
 * array, or the index is past its end, the base behaviour is used.
 */
using System;

namespace NationalInstruments.SignalExpress.Plugins
{
	public class mxwArrayData : mxwData
	{
		public mxwArrayData(mxwTask task)
			: base(task)
		{
		}

		public Array ArrayValue
		{
			get
			{
				return (Array)this.Value;
			}
		}

		public override object GetValue(int index)
		{
			if (this.ArrayValue != null)
			{
				if (this.ArrayValue.Length > index)
				{
					return this.ArrayValue.GetValue(index); 
				}
			}
			return base.GetValue(index);
		}

		public override string GetName(int index)
		{
			string name = this.Name;
			if (this.ArrayValue != null && this.ArrayValue.Length > index)
			{
				name = name + "[" + index + "]";
			}

			return name;
		}

		public override int GetNumValues()
		{
			// With no array, the data counts as one value, which matches GetValue's fallback to
			// the base.
			int numValues = 1;
			if (this.ArrayValue != null)
			{
				numValues = this.ArrayValue.Length;
			}
			return numValues;
		}
	}
}
