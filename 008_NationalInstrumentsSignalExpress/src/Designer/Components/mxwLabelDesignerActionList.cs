/*
 * Smart-tag action list for the label with a single Text entry. Its Text property reads and writes
 * the target's Text through the base descriptor helpers, so each edit raises change notifications
 * and refreshes the panel.
 */
namespace NationalInstruments.SignalExpress.Plugins.Designer.Components
{
	internal class mxwLabelDesignerActionList<TControl, TService> : DesignerActionListBase<TControl>
		where 
		TControl : class, System.ComponentModel.IComponent
	{
        public mxwLabelDesignerActionList(TControl target, TService designerService)
            : base(target)
		{}

		#region DesignerActionListBase<TControl> Members
		protected override void AddActionItems()
		{
            AddPropertyItem(MemberNameText, 
                NationalInstruments.SignalExpress.Plugins.Properties.Resources.PROP_Text, 
                CategoryDefault, 
                NationalInstruments.SignalExpress.Plugins.Properties.Resources.DESC_Text);
		}
		#endregion

        /// <summary>
        /// Must match both this list's Text property and the target's Text property.
        /// </summary>
        protected const string MemberNameText = "Text";

        #region Properties
		public string Text
		{
			get { return GetPropertyValue<string>(MemberNameText);	}
			set	{ SetPropertyValue(MemberNameText, value);	}
		}
		#endregion
	}
}
