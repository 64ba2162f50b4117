using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace NationalInstruments.SignalExpress.Plugins
{
#region Event Declarations
    /// <summary>
    /// A delegate defined for handlers of the Expanding event.
    /// </summary>
    public delegate void ExpandingEventHandler(object sender, ExpandingEventArgs e);

    /// <summary>
    /// A delegate defined for handlers of the Expanded event.
    /// </summary>
    public delegate void ExpandedEventHandler(object sender, ExpandedEventArgs e);

    /// <summary>
    /// A delegate defined for handlers of the Collapsing event.
    /// </summary>
    public delegate void CollapsingEventHandler(object sender, CollapsingEventArgs e);

    /// <summary>
    /// A delegate defined for handlers of the Collapsed event.
    /// </summary>
    public delegate void CollapsedEventHandler(object sender, CollapsedEventArgs e);
#endregion Event Declarations

#region Structures
	/// <summary>
    /// A representation of an absolute time. 
	/// </summary>
    [StructLayoutAttribute(LayoutKind.Explicit)]
    public struct AbsTime 
    {
        /// <summary>
        /// Seconds since 1970.
        /// </summary>
        [FieldOffset(8)]
        public Int64 seconds; 

        /// <summary>
        /// Fractions of a second.
        /// </summary>
        [FieldOffset(0)]
        public UInt64 fractions; 
    }
#endregion Structures

#region Enumerations
	/// <summary>
	/// Mxw logging message types
	/// </summary>
	[Flags] public enum EventType 
	{
		/// <summary>
		/// Maps to MXW_EVENT_STATUS_NONE in C
		/// </summary>
		mxwEventStatusNone = 0 /*MXW_EVENT_STATUS_NONE*/,		
		/// <summary>
		/// Maps to MXW_EVENT_INFO in C
		/// </summary>
		mxwEventInfo = 1 /*MXW_EVENT_INFO*/,		
		/// <summary>
        /// Maps to MXW_EVENT_WARNNING in C
		/// </summary>
		mxwEventWarning = 2 /*MXW_EVENT_WARNNING*/,		
		/// <summary>
        /// Maps to MXW_EVENT_DATA_LOSS in C
		/// </summary>
		mxwEventDataLoss = 4 /*MXW_EVENT_DATA_LOSS*/,		
		/// <summary>
        /// Maps to MXW_EVENT_ERROR in C
		/// </summary>
		mxwEventError = 8 /*MXW_EVENT_ERROR*/,		
		/// <summary>
        /// Maps to MXW_EVENT_ALARM in C
		/// </summary>
		mxwEventAlarm = 16 /*MXW_EVENT_ALARM*/,		
		/// <summary>
        /// Maps to MXW_EVENT_ALARM_OFF in C
		/// </summary>
		mxwEventAlarmOff = 32 /*MXW_EVENT_ALARM_OFF*/,		
		/// <summary>
        /// Maps to MXW_EVENT in C
		/// </summary>
		mxwEvent = 64 /*MXW_EVENT*/,		
		/// <summary>
        /// Maps to MXW_EVENT_ALL in C
		/// </summary>
		mxwEventAll = 255 /*MXW_EVENT_ALL*/,		
	}

	/// <summary>
	/// Messages that are returned by mxGetLastErrorCode.
	/// </summary>
	public enum MsgType
	{
		/// <summary>
        /// Maps to MXW_MSG_TYPE_NONE in C
		/// </summary>
		mxwMsgTypeNone = 0 /*MXW_MSG_TYPE_NONE*/,
		/// <summary>
        /// Maps to MXW_MSG_TYPE_HTML_HELP in C
		/// </summary>
		mxwMsgTypeHTMLHelp = 1 /*MXW_MSG_TYPE_HTML_HELP*/,
		/// <summary>
        /// Maps to MXW_MSG_TYPE_HTML_RESOURE in C
		/// </summary>
		mxwMsgTypeHTMLResource = 2 /*MXW_MSG_TYPE_HTML_RESOURE*/,
		/// <summary>
        /// Maps to MXW_MSG_TYPE_HTML_FILE in C
		/// </summary>
		mxwMsgTypeHTMLFile = 3 /*MXW_MSG_TYPE_HTML_FILE*/,
		/// <summary>
        /// Maps to MXW_MSG_TYPE_HTML_STRING in C
		/// </summary>
		mxwMsgTypeHTMLString = 4 /*MXW_MSG_TYPE_HTML_STRING*/,
		/// <summary>
        /// Maps to MXW_MSG_TYPE_TEXT_STRING in C
		/// </summary>
		mxwMsgTypeTextString = 5 /*MXW_MSG_TYPE_TEXT_STRING*/,
	}
#endregion Enumerations 
}
