/*
 * Designer for the Knob control that builds its smart-tag action list once and hands the same
 * array back on every request.
 */
using System.ComponentModel.Design;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins.Designer.Components
{
	public class mxwKnobDesigner : BaseControlDesigner
	{
		#region Construction
        public mxwKnobDesigner() : base()
		{
		}
		#endregion
		#region Designer Support
		protected override void InitializeDesignerActionList()
		{
			// A control that is not a Knob yields null here, which the assertion reports.
			Knob target = Control as Knob;
            MessageSink.Sink.DebugAssert(target != null, this, "no knob.");
            mxwKnobDesignerActionList<Knob, mxwKnobDesigner> adapter = new mxwKnobDesignerActionList<Knob, mxwKnobDesigner>(target, this);
            m_ActionList = new DesignerActionList[] { adapter };
		}

		protected override DesignerActionList[] GetDesignerActionList()
		{
            // Asserts that InitializeDesignerActionList ran first; otherwise the still-null field
            // is returned.
            MessageSink.Sink.DebugAssert(m_ActionList != null, this, "no actionlist.");
			return m_ActionList;
		}
		#endregion

        #region Utility Member
        DesignerActionList[] m_ActionList = null;
        #endregion
	}
}
