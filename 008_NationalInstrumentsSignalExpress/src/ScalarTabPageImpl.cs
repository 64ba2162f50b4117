/*
 * Adapts five kinds of scalar display to one settings contract. Each subclass takes a DataView,
 * keeps its Info object cast to the matching view-info type, and forwards every get and set
 * straight to that object, so edits change the data view's own settings rather than a copy.
 * Callers work through the abstract base and should use the orientation pair only on the slider
 * variant, since the others inherit the throwing defaults.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NationalInstruments.SignalExpress.Plugins
{
	/// <summary>
	/// Font and the two visibility flags are abstract, so every variant must supply them;
	/// orientation is virtual with a failing default, so a variant that has no orientation need not
	/// implement it.
	/// </summary>
	public abstract class ScalarTabPageImpl
	{
		/// <summary>
		/// The defaults throw a plain System.Exception rather than doing nothing, so asking a
		/// non-slider page for orientation fails at once; check the concrete type or catch before
		/// calling these.
		/// </summary>
		public virtual void SetOrientation(Orientation orientation) { throw new System.Exception("The method SetOrientation is not implemented."); }
		public virtual Orientation GetOrientation() { throw new System.Exception("The method GetOrientation is not implemented."); }
		public abstract void SetFont(Font font);
		public abstract Font GetFont();
		public abstract void SetShowSignalName(bool val);
		public abstract bool GetShowSignalName();
		public abstract void SetShowSignalValue(bool val);
		public abstract bool GetShowSignalValue();
		public abstract string GetHelpHTMLFile();
	}

	public class ScalarTabPageImpl_Gauge : ScalarTabPageImpl
	{
		#region Data

		/// <summary>
		/// Refers to the same object as dataView.Info, because an as cast to a reference type does
		/// not copy; it is null if Info was not a GaugeViewInfo.
		/// </summary>
		private GaugeViewInfo  m_DataViewInfo;
		private string         m_HelpHTML;

		#endregion

		#region Constructor

		public ScalarTabPageImpl_Gauge(DataView dataView)
		{
			// A mismatched Info type is not rejected here: the field becomes null and the first
			// accessor call then throws NullReferenceException.
			m_DataViewInfo = dataView.Info as GaugeViewInfo;
			m_HelpHTML     = "Display_Misc_DB.html";
		}

		#endregion

		#region Overrides

		public override void SetFont(Font font)     { m_DataViewInfo.Font = font;                   }
		public override Font GetFont()              { return m_DataViewInfo.Font;                   }
		public override void SetShowSignalName(bool val)  { m_DataViewInfo.ShowSignalName     = val;    }
		public override bool GetShowSignalName()    { return m_DataViewInfo.ShowSignalName;         }
		/// <summary>
		/// The page's signal-value flag is stored in the view info's ShowNumericValue property.
		/// </summary>
		public override void SetShowSignalValue(bool val) { m_DataViewInfo.ShowNumericValue    = val;    }
		public override bool GetShowSignalValue()    { return m_DataViewInfo.ShowNumericValue;       }

		/// <summary>
		/// Returns the help page name fixed in the constructor, which is the same for all five
		/// variants.
		/// </summary>
		public override string GetHelpHTMLFile()
		{
			return m_HelpHTML;
		}

		#endregion
	}

	public class ScalarTabPageImpl_Meter : ScalarTabPageImpl
	{
		#region Data

		private MeterViewInfo  m_DataViewInfo;
		private string         m_HelpHTML;

		#endregion

		#region Constructor

		public ScalarTabPageImpl_Meter(DataView dataView)
		{
			// Same pattern as the gauge: an Info that is not a MeterViewInfo leaves the field null
			// until an accessor fails.
			m_DataViewInfo = dataView.Info as MeterViewInfo;
			m_HelpHTML     = "Display_Misc_DB.html";
		}

		#endregion

		#region Overrides

		public override void SetFont(Font font)     { m_DataViewInfo.Font = font;                   }
		public override Font GetFont()              { return m_DataViewInfo.Font;                   }
		public override void SetShowSignalName(bool val)  { m_DataViewInfo.ShowSignalName     = val;    }
		public override bool GetShowSignalName()    { return m_DataViewInfo.ShowSignalName;         }
		public override void SetShowSignalValue(bool val) { m_DataViewInfo.ShowNumericValue    = val;    }
		public override bool GetShowSignalValue()    { return m_DataViewInfo.ShowNumericValue;       }

		public override string GetHelpHTMLFile()
		{
			return m_HelpHTML;
		}

		#endregion
	}

	public class ScalarTabPageImpl_Slider : ScalarTabPageImpl
	{
		#region Data

		private SlideViewInfo  m_DataViewInfo;
		private string         m_HelpHTML;

		#endregion

		#region Constructor

		public ScalarTabPageImpl_Slider(DataView dataView)
		{
			// The slider's Info must be a SlideViewInfo, whose Orientation the overrides below
			// read and write.
			m_DataViewInfo = dataView.Info as SlideViewInfo;
			m_HelpHTML     = "Display_Misc_DB.html";
		}

		#endregion

		#region Overrides

		public override void SetFont(Font font)      { m_DataViewInfo.Font = font;                    }
		public override Font GetFont()               { return m_DataViewInfo.Font;                    }
		public override void SetShowSignalName(bool val)   { m_DataViewInfo.ShowSignalName     = val; }
		public override bool GetShowSignalName()     { return m_DataViewInfo.ShowSignalName;          }
		public override void SetShowSignalValue(bool val)  { m_DataViewInfo.ShowNumericValue    = val; }
		public override bool GetShowSignalValue()    { return m_DataViewInfo.ShowNumericValue;        }

		public override string GetHelpHTMLFile()
		{
			return m_HelpHTML;
		}

		/// <summary>
		/// Only this variant overrides the orientation pair, passing the value straight to the view
		/// info, so the base-class exceptions are never reached for sliders.
		/// </summary>
		public override void SetOrientation(Orientation orientation) { m_DataViewInfo.Orientation = orientation;    }
		public override Orientation GetOrientation()                 { return m_DataViewInfo.Orientation;           }

		#endregion
	}

	public class ScalarTabPageImpl_Tank : ScalarTabPageImpl
	{
		#region Data

		private TankViewInfo   m_DataViewInfo;
		private string         m_HelpHTML;

		#endregion

		#region Constructor

		public ScalarTabPageImpl_Tank(DataView dataView)
		{
			// An Info that is not a TankViewInfo yields null here, and the failure is deferred to
			// the first get or set.
			m_DataViewInfo = dataView.Info as TankViewInfo;
			m_HelpHTML     = "Display_Misc_DB.html";
		}

		#endregion

		#region Overrides

		public override void SetFont(Font font)      { m_DataViewInfo.Font = font;                    }
		public override Font GetFont()               { return m_DataViewInfo.Font;                    }
		public override void SetShowSignalName(bool val)   { m_DataViewInfo.ShowSignalName     = val; }
		public override bool GetShowSignalName()     { return m_DataViewInfo.ShowSignalName;          }
		public override void SetShowSignalValue(bool val)  { m_DataViewInfo.ShowNumericValue    = val; }
		public override bool GetShowSignalValue()    { return m_DataViewInfo.ShowNumericValue;        }

		public override string GetHelpHTMLFile()
		{
			return m_HelpHTML;
		}

		#endregion
	}

	public class ScalarTabPageImpl_Thermometer : ScalarTabPageImpl
	{
		#region Data

		private ThermometerViewInfo  m_DataViewInfo;
		private string               m_HelpHTML;

		#endregion

		#region Constructor

		public ScalarTabPageImpl_Thermometer(DataView dataView)
		{
			// Same cast rule as the other variants: any Info other than a ThermometerViewInfo
			// leaves the field null.
			m_DataViewInfo = dataView.Info as ThermometerViewInfo;
			m_HelpHTML     = "Display_Misc_DB.html";
		}

		#endregion
		
		#region Overrides

		public override void SetFont(Font font)      { m_DataViewInfo.Font = font;                    }
		public override Font GetFont()               { return m_DataViewInfo.Font;                    }
		public override void SetShowSignalName(bool val)   { m_DataViewInfo.ShowSignalName     = val; }
		public override bool GetShowSignalName()     { return m_DataViewInfo.ShowSignalName;          }
		/// <summary>
		/// As in the other variants, the value flag maps to ShowNumericValue.
		/// </summary>
		public override void SetShowSignalValue(bool val)  { m_DataViewInfo.ShowNumericValue    = val; }
		public override bool GetShowSignalValue()    { return m_DataViewInfo.ShowNumericValue;        }

		public override string GetHelpHTMLFile()
		{
			return m_HelpHTML;
		}

		#endregion
	}
}
