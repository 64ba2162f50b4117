// Stand-in for the outside control library Infragistics.Win (shared types of its controls), which can't be
// had here: the three-state boolean and the appearance that the explorer bar and toolbars take.
using System;
using System.Drawing;

namespace Infragistics.Win
{
	public enum DefaultableBoolean
	{
		Default,
		True,
		False,
	}

	public class Appearance
	{
		Image m_Image;

		internal event EventHandler Changed;

		public Image Image
		{
			get { return m_Image; }
			set
			{
				m_Image = value;
				if (Changed != null)
					Changed(this, EventArgs.Empty);
			}
		}
	}
}
