/*
 * Generic base for smart-tag action lists. It keeps one item collection and rebuilds it on each
 * request from the default items and the subclass's AddActionItems. It reads and writes target
 * properties by name through TypeDescriptor. Writes raise changing and changed notices for unsited
 * components and then refresh the panel. The constructor also subscribes to component changes, so
 * outside edits to the context refresh the panel.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace NationalInstruments.SignalExpress.Plugins.Designer
{
    internal abstract class DesignerActionListBase<TControl> : DesignerActionList, IServiceProvider, IDesignerActionContextService
        where TControl : class, IComponent
    {
        #region Construction
        public DesignerActionListBase(TControl target )
            : base(target)
        {
            m_Target = target;
            _list = new DesignerActionItemCollection();
            // The panel is not opened automatically when the component is added.
            AutoShow = false;
			// Subscription happens only if the change service is available at construction;
			// without it, outside changes never refresh this list.
			IComponentChangeService svc = GetService(typeof(IComponentChangeService)) as IComponentChangeService;
			if (svc != null)
			{
				svc.ComponentChanged += new ComponentChangedEventHandler(OnComponentChanged);
			}

        }

        protected abstract void AddActionItems();
        #endregion

        #region Properties
        internal TControl Target
        {
            get
            {
                return m_Target;
            }
        }
        #endregion

        #region DesignerActionList
        /// <summary>
        /// Sealed, so default items always come before the subclass's items. The same collection
        /// instance is cleared and refilled, so earlier results see the new contents.
        /// </summary>
        public sealed override DesignerActionItemCollection GetSortedActionItems()
        {
            _list.Clear();

            AddDefaultItems();
            AddActionItems();

            return _list;
        }
		/// <summary>
		/// Only changes to Context, which is the target unless overridden, refresh the panel; an
		/// ObjectDisposedException during that refresh is swallowed.
		/// </summary>
		private void OnComponentChanged(object sender, ComponentChangedEventArgs e)
		{
			try
			{
				if (e.Component == Context)
				{
					Refresh();
				}
			}
			catch (ObjectDisposedException)
            {
                //In certain scenarios this exception is being thrown as is in bug SE-16382
            }
		}
        #endregion

        #region Protected API
        public void AddTextItem(string displayName, string category)
        {
            _list.Add(new DesignerActionTextItem(displayName, category));
        }

        public void AddHeaderItem(string displayName)
        {
            _list.Add(new DesignerActionHeaderItem(displayName));
        }

		public void AddAppearanceHeaderItem()
        {
            AddHeaderItem(NationalInstruments.SignalExpress.Plugins.Properties.Resources.CAT_Appearance);
        }

		public void AddBehaviorHeaderItem()
        {
            AddHeaderItem(NationalInstruments.SignalExpress.Plugins.Properties.Resources.CAT_Behavior);
        }

        public void AddMethodItem(string memberName, string displayName, string category, string description, bool includeAsDesignerVerb)
        {
            _list.Add(new DesignerActionMethodItem(this, memberName, displayName, category, description, includeAsDesignerVerb));
        }
        
        /// <summary>
        /// Uses the member name as the display name, the default category, and the target
        /// property's DescriptionAttribute text.
        /// </summary>
        public void AddPropertyItem(string memberName)
        {
            AddPropertyItem(memberName, memberName);
        }

        public void AddPropertyItem(string memberName, string displayName)
        {
            AddPropertyItem(memberName, displayName, CategoryDefault, GetPropertyDescription(memberName));
        }

        public void AddPropertyItem(string memberName, string displayName, string category, string description)
        {
            _list.Add(new DesignerActionPropertyItem(memberName, displayName, category, description));
        }

        public void AddPropertyItem(object component, string memberName, string displayName, string category)
        {
            _list.Add(new DesignerActionPropertyItem(memberName, displayName, category, GetPropertyDescription(component, memberName)));
        }

        /// <summary>
        /// The description comes from descriptionMemberName, so an item can be bound to one member
        /// and described by another.
        /// </summary>
        public void AddPropertyItem(object component, string memberName, string displayName, string descriptionMemberName, string category)
        {
            _list.Add(new DesignerActionPropertyItem(memberName, displayName, category, GetPropertyDescription(component, descriptionMemberName)));
        }

        protected DesignerActionItemCollection Items
        {
            get
            {
                return _list;
            }
        }

        protected virtual void AddDefaultItems()
        {
        }

        public string ID
        {
            // A target with no ID property reads as null here and cannot be set.
            get { return GetPropertyValue<string>(MemberNameID); }
            set { SetPropertyValue(MemberNameID, value); }
        }

        #region Utility
        protected string GetPropertyDescription(string propertyName)
        {
            return GetPropertyDescription(Target, propertyName);
        }

        /// <summary>
        /// Returns an empty string when the component has no such property or the property carries
        /// no DescriptionAttribute.
        /// </summary>
        protected string GetPropertyDescription(object component, string propertyName)
        {
            PropertyDescriptor pd = TypeDescriptor.GetProperties(component)[propertyName];
            if (pd != null)
            {
                DescriptionAttribute da = pd.Attributes[typeof(DescriptionAttribute)] as DescriptionAttribute;
                if (da != null)
                {
                    return da.Description;
                }
            }

            return string.Empty;
        }

        protected TProperty GetPropertyValue<TProperty>(string propertyName)
        {
            return GetPropertyValue<TProperty>(Target, propertyName);
        }

        /// <summary>
        /// Yields default(TProperty) when the property is missing or its value is not a TProperty;
        /// for example, an int property read as double gives 0.0, since a boxed int is not a
        /// double.
        /// </summary>
        protected TProperty GetPropertyValue<TProperty>(object component, string propertyName)
        {
            PropertyDescriptor pd = TypeDescriptor.GetProperties(component)[propertyName];
            object value = null;
            TProperty result = default(TProperty);
            if (pd != null)
            {
                value = pd.GetValue(component);
                if (value is TProperty)
                {
                    result = (TProperty)value;
                }
            }

            return result;
        }

        protected void SetPropertyValue(string propertyName, object value)
        {
            SetPropertyValue(Target, propertyName, value);
        }

        /// <summary>
        /// The property must exist, because a missing name leaves pd null and SetValue throws. The
        /// order is the changing notice, the write, the changed notice, then the panel refresh.
        /// </summary>
        protected void SetPropertyValue(object component, string propertyName, object value)
        {
            PropertyDescriptor pd = TypeDescriptor.GetProperties(component)[propertyName];
            OnPropertyValueChanging(component, pd, value);
            pd.SetValue(component, value);
            OnPropertyValueChanged(component, pd, value);

            Refresh();
        }

        protected virtual void Refresh()
        {
            // Does nothing when the smart-tag UI service is unavailable.
            DesignerActionUIService designerActionUISvc = GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;
            if (designerActionUISvc != null)
            {
                designerActionUISvc.Refresh(this.Component);
            }
        }

        protected ISite GetSite(object component)
        {
            ISite site = null;
            if (component is IComponent)
            {
                site = ((IComponent)component).Site;
            }

            return site;
        }

        protected virtual void OnPropertyValueChanging(object component, PropertyDescriptor property, object value)
        {
            // The changing notice is raised only for components without a site; a sited component
            // gets no notice from here.
            ISite site = GetSite(component);
            if (site == null)
            {
                IComponentChangeService svc = GetService(typeof(IComponentChangeService)) as IComponentChangeService;
                if (svc != null)
                {
                    svc.OnComponentChanging(component, property);
                }
            }
        }

        protected virtual void OnPropertyValueChanged(object component, PropertyDescriptor property, object value)
        {
            ISite site = GetSite(component);
            if (site == null)
            {
                IComponentChangeService svc = GetService(typeof(IComponentChangeService)) as IComponentChangeService;
                if (svc != null)
                {
                    // Old and new values are passed as null, so listeners learn which property
                    // changed but not its values.
                    svc.OnComponentChanged(component, property, null, null);
                }
            }
        }

        /// <summary>
        /// Virtual, so a subclass can replace the lookup used by the constructor, Refresh and the
        /// notification methods.
        /// </summary>
        public virtual object GetService(Type serviceType)
        {
            return base.GetService(serviceType);
        }

        #endregion

        public virtual object Context
        {
            get { return Target; }
        }

        #endregion


        #region Protected Member
        /// <summary>
        /// Shared category given to items that are not assigned one of their own.
        /// </summary>
        protected static readonly string CategoryDefault = string.Empty;
        protected const string MemberNameID = "ID";
        #endregion

        #region Private member
        private TControl m_Target = null;
        /// <summary>
        /// Reused across calls to GetSortedActionItems and exposed to subclasses through Items.
        /// </summary>
        private DesignerActionItemCollection _list;
        #endregion
    }

}
