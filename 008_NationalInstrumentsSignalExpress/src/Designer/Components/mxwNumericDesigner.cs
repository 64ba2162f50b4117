/*
 * Designer for the Numeric control that builds its smart-tag action list once and hands the same
 * array back on every request.
 */
using System.ComponentModel.Design;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins.Designer.Components
{
	public class mxwNumericDesigner : BaseControlDesigner
	{
		#region Construction
		public mxwNumericDesigner() : base()
		{
		}
		#endregion
		#region Designer Support
		protected override void InitializeDesignerActionList()
		{
			// A control that is not a Numeric yields null here, which the assertion reports.
			Numeric target = Control as Numeric;
            MessageSink.Sink.DebugAssert(target !=null, this, "no Numeric.");
            mxwNumericDesignerActionList<Numeric, mxwNumericDesigner> adapter = new mxwNumericDesignerActionList<Numeric, mxwNumericDesigner>(target, this);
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
