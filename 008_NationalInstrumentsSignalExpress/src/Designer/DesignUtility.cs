/*
 * Provides helpers that let designer code open a property's modal UITypeEditor without a property
 * grid, and set a property while bracketing the change with notification calls. LaunchEditor
 * builds a TypeDescriptorContextProxy for the component and property and passes it to the editor
 * as both its context and its service provider. The proxy answers IWindowsFormsEditorService
 * itself and forwards every other service request to the component's site. SetPropertyValue,
 * Refresh, GetSite and GetService all resolve services through that same site, so an unsited
 * component gets null services and no refresh.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Collections;
using System.Windows.Forms;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins.Designer
{
    internal class DesignUtility
    {
        #region internal class
        /// <summary>
        /// Gives a UITypeEditor everything it would normally get from a property grid: the instance
        /// and property through ITypeDescriptorContext, a service provider, and an
        /// IWindowsFormsEditorService whose ShowDialog hosts the editor's form.
        /// </summary>
        private class TypeDescriptorContextProxy : System.ComponentModel.ITypeDescriptorContext, IServiceProvider, IWindowsFormsEditorService
        {
            private IComponent _component;
            private PropertyDescriptor _propertyDescriptor;
            private IComponentChangeService _componentChangeService;
            
            public TypeDescriptorContextProxy(IComponent component, PropertyDescriptor propertyDescriptor)
            {
                _component = component;
                _propertyDescriptor = propertyDescriptor;
            }

            #region IServiceProvider Members
            /// <summary>
            /// An editor asking for IWindowsFormsEditorService gets this proxy, so its dialogs go
            /// through ShowDialog below. Every other type is looked up on the component's site, and
            /// the result is null when the component has no site.
            /// </summary>
            public object GetService(Type serviceType)
            {
                object service = null;
                if (serviceType == typeof(IWindowsFormsEditorService))
                    service = this;
                else if (_component.Site != null)
                    service = _component.Site.GetService(serviceType);
                return service;
            }
            #endregion

            #region ITypeDescriptorContext Members
            /// <summary>
            /// Null when the component is not sited.
            /// </summary>
            public IContainer Container
            {
                get
                {
                    IContainer container = null;
                    if (_component.Site != null)
                        container = _component.Site.Container;
                    return container;
                }
            }

            public object Instance
            {
                get { return _component; }
            }

            public PropertyDescriptor PropertyDescriptor
            {
                get { return _propertyDescriptor; }
            }

            /// <summary>
            /// Returns false only when the change service throws CheckoutException.Canceled, which
            /// tells the editor to abandon the edit. Any other CheckoutException propagates to the
            /// caller.
            /// </summary>
            public bool OnComponentChanging()
            {
                bool result = true;
                try
                {
                    ComponentChangeService.OnComponentChanging(Instance, PropertyDescriptor);
                }
                catch (CheckoutException e)
                {
                    if (e == CheckoutException.Canceled)
                        result = false;
                    else
                        throw e;
                }
                return result;
            }

            public void OnComponentChanged()
            {
                ComponentChangeService.OnComponentChanged(Instance, PropertyDescriptor, null, null);
            }

            /// <summary>
            /// Resolved on first use through GetService, and so from the component's site, then
            /// cached for the proxy's lifetime.
            /// </summary>
            private IComponentChangeService ComponentChangeService
            {
                get
                {
                    if (_componentChangeService == null)
                    {
                        _componentChangeService = GetService(typeof(IComponentChangeService)) as IComponentChangeService;
                    }
                    return _componentChangeService;
                }
            }
            #endregion

            #region IWindowsFormsEditorService Members
            /// <summary>
            /// Drop-down hosting is not provided: both drop-down members do nothing.
            /// </summary>
            public void CloseDropDown()
            {
            }

            public void DropDownControl(Control control)
            {
            }


            /// <summary>
            /// A null dialog is reported through the debug sink and yields Abort. Otherwise the
            /// window that has focus is recorded first and given focus again after the dialog
            /// closes, provided a handle was found. When the site offers IUIService the dialog goes
            /// through it, which lets that service choose the owner window; otherwise
            /// Form.ShowDialog runs with no owner.
            /// </summary>
            public DialogResult ShowDialog(Form dialog)
            {
                if (dialog == null)
                {
                    MessageSink.Sink.DebugFail(this, "null dialog for show dialog.");
                    return DialogResult.Abort;
                }

                DialogResult result = DialogResult.OK;


                IUIService uiService = GetService(typeof(IUIService)) as IUIService;
                IntPtr hWnd = Win32Helpers.GetFocus();



                if (uiService != null)
                    result = uiService.ShowDialog(dialog);
                else
                    result = dialog.ShowDialog();

                if (hWnd != IntPtr.Zero)
                    Win32Helpers.SetFocus(new System.Runtime.InteropServices.HandleRef(this, hWnd));


                return result;
            }
            #endregion
        }
        #endregion

        #region Public API

        /// <summary>
        /// Returns without doing anything when the name matches no property, when the property has
        /// no UITypeEditor, or when the editor's style is not Modal. The proxy is passed twice
        /// because it is both the context and the service provider. For read-only or
        /// collection-typed properties the returned value is not assigned, so the object already
        /// held by the property stays in place.
        /// </summary>
        public static void LaunchEditor(IComponent component, string propertyName)
        {
            PropertyDescriptor propertyDescriptor = TypeDescriptor.GetProperties(component)[propertyName];
            if (propertyDescriptor == null)
                return;
            UITypeEditor editor = propertyDescriptor.GetEditor(typeof(UITypeEditor)) as UITypeEditor;
            if (editor == null)
                return;
            TypeDescriptorContextProxy editorContext = new TypeDescriptorContextProxy(component, propertyDescriptor);
            UITypeEditorEditStyle editStyle = editor.GetEditStyle(editorContext);
            if (editStyle != UITypeEditorEditStyle.Modal)
                return;
            object value = propertyDescriptor.GetValue(component);
            object newValue = editor.EditValue(editorContext, editorContext, value);
            if (!propertyDescriptor.IsReadOnly && !typeof(ICollection).IsAssignableFrom(propertyDescriptor.PropertyType))
                propertyDescriptor.SetValue(component, newValue);
        }


        /// <summary>
        /// Order matters: the changing call, then the set, then the changed call, then the
        /// smart-tag refresh, so that the refresh sees the new value.
        /// </summary>
        public static void SetPropertyValue(Object component, string propertyName, object value)
        {
            PropertyDescriptor propertyDescriptor = TypeDescriptor.GetProperties(component)[propertyName];
            OnPropertyValueChanging(component, propertyDescriptor, value);
            propertyDescriptor.SetValue(component, value);
            OnPropertyValueChanged(component, propertyDescriptor, value);
            Refresh(component);
        }

        /// <summary>
        /// Looks up DesignerActionUIService through the component's site. When the component has no
        /// site or the service is missing, nothing is refreshed.
        /// </summary>
        public static void Refresh(Object component)
        {
            DesignerActionUIService actionUIService = GetService(component, typeof(DesignerActionUIService)) as DesignerActionUIService;
            if (actionUIService != null)
            {
                actionUIService.Refresh(component as IComponent);
            }
            
        }

        /// <summary>
        /// Null for objects that are not IComponent, and for components without a site.
        /// </summary>
        public static ISite GetSite(object component)
        {
            ISite site = null;
            if (component is IComponent)
            {
                site = ((IComponent)component).Site;
            }
            return site;
        }

        /// <summary>
        /// Null whenever GetSite finds no site.
        /// </summary>
        public static object GetService(object component, Type serviceType)
        {
            object service = null;
            ISite site = GetSite(component);
            if (site != null)
                service = site.GetService(serviceType);
            return service;
        }

        // Used to explicitly flag a change to a property
        public static void OnPropertyValueChanging(object component, PropertyDescriptor property, object value)
        {
            ISite site = GetSite(component);
            if (site == null)
            {
                IComponentChangeService changeService = GetService(component, typeof(IComponentChangeService)) as IComponentChangeService;
                if (changeService != null)
                {
                    changeService.OnComponentChanging(component, property);
                }                
            }
        }

        public static void OnPropertyValueChanged(object component, PropertyDescriptor property, object value)
        {
            ISite site = GetSite(component);
            if (site == null)
            {
                IComponentChangeService changeService = GetService(component, typeof(IComponentChangeService)) as IComponentChangeService;
                if (changeService != null)
                {
                    changeService.OnComponentChanged(component, property, null, null);
                }
            }
        }

        #endregion


    }
}
