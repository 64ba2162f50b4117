/*
 * Smart-tag action list for the knob that shows editable Value, Minimum and Maximum entries plus a
 * command that opens the BoundParameters editor. Each entry is tied by member name to a property
 * on this list. Each of those properties reads or writes the same-named property on the target
 * through the base helpers, so edits raise change notifications and refresh the panel.
 */
namespace NationalInstruments.SignalExpress.Plugins.Designer.Components
{
	internal class mxwKnobDesignerActionList<TControl, TService> : DesignerActionListBase<TControl>
		where 
		TControl : class, System.ComponentModel.IComponent
	{
        public mxwKnobDesignerActionList(TControl target, TService designerService)
            : base(target)
		{}

		#region DesignerActionListBase<TControl> Members
		protected override void AddActionItems()
		{
            AddPropertyItem(MemberNameValue, 
                NationalInstruments.SignalExpress.Plugins.Properties.Resources.PROP_Value, 
                CategoryDefault, 
                NationalInstruments.SignalExpress.Plugins.Properties.Resources.DESC_Value);

            AddPropertyItem(MemberNameMinimum, 
                NationalInstruments.SignalExpress.Plugins.Properties.Resources.PROP_Minimum, 
                CategoryDefault, 
                NationalInstruments.SignalExpress.Plugins.Properties.Resources.DESC_Minimum);

            AddPropertyItem(MemberNameMaximum, 
                NationalInstruments.SignalExpress.Plugins.Properties.Resources.PROP_Maximum, 
                CategoryDefault, 
                NationalInstruments.SignalExpress.Plugins.Properties.Resources.DESC_Maximum);

            // Not offered as a designer verb; its description is the DescriptionAttribute text of
            // the target's BoundParameters property, or empty when it has none.
            AddMethodItem("EditBoundParameters", 
                NationalInstruments.SignalExpress.Plugins.Properties.Resources.VERB_BoundParameters, 
                CategoryDefault, 
                GetPropertyDescription(MemberNameBoundParameters), 
                false);

		}
		#endregion

        public void EditBoundParameters()
        {
            // The item list is emptied before the editor is launched on the target's
            // BoundParameters property.
            this.Items.Clear();
            DesignUtility.LaunchEditor(Target, MemberNameBoundParameters);
        }

        /// <summary>
        /// Each name must match both a property declared on this list and the target's own
        /// property, because the same string is used for the item binding and for the descriptor
        /// lookup.
        /// </summary>
        protected const string MemberNameBoundParameters = "BoundParameters";
        protected const string MemberNameValue = "Value";
        protected const string MemberNameMinimum = "Minimum";
        protected const string MemberNameMaximum = "Maximum";

        #region Properties		
        public double Value
        {
            get { return GetPropertyValue<double>(MemberNameValue); }
            set { SetPropertyValue(MemberNameValue, value); }
        }

        public double Minimum
        {
            get { return GetPropertyValue<double>(MemberNameMinimum); }
            set { SetPropertyValue(MemberNameMinimum, value); }
        }

        public double Maximum
        {
            get { return GetPropertyValue<double>(MemberNameMaximum); }
            set { SetPropertyValue(MemberNameMaximum, value); }
        }

        #endregion
	}
}
