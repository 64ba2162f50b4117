/*
 * Holds a name and a long value.
 */
namespace NationalInstruments.SignalExpress.Plugins
{
	public class mxwItem
	{
		public static mxwItem EmptyItem
		{
			get
			{
				return m_EmptyItem;
			}
		}

		public string Name
		{
			set
			{
				m_Name = value;
			}
			get 
			{
				return m_Name;
			}
		}

		public long Unknown
		{
			set
			{
				m_Unknown = value;
			}
			get
			{
				return m_Unknown;
			}
		}

		/// <summary>
		/// One shared instance, created with a null name and zero. Its setters are public, so a
		/// change to it is seen by every user.
		/// </summary>
		private static mxwItem m_EmptyItem = new mxwItem();
		private long m_Unknown;
		private string m_Name;
	}
}
