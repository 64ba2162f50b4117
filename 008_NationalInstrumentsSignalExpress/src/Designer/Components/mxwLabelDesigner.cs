/*
 * Designer for the Label control that builds its smart-tag action list once and returns that same
 * array on every later request.
 */
using System.ComponentModel.Design;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins.Designer.Components
{
	public class mxwLabelDesigner : BaseControlDesigner
	{
		#region Construction
        public mxwLabelDesigner() : base()
		{
		}
        #endregion

		#region Designer Support
		protected override void InitializeDesignerActionList()
		{
			// A control that is not a Label yields null here, which the assertion reports.
			Label target = Control as Label;
            MessageSink.Sink.DebugAssert(target != null, this, "no Text.");
			mxwLabelDesignerActionList<Label, mxwLabelDesigner> adapter = new mxwLabelDesignerActionList<Label, mxwLabelDesigner>(target, this);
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
