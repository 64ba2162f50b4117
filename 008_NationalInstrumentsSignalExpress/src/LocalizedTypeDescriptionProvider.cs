/*
 * A TypeDescriptionProvider that wraps the provider a type had when this one was built. Each
 * descriptor request is passed to that base provider, and the result is wrapped in a
 * LocalizedTypeDescriptor together with a reference to this provider. The descriptor can then read
 * VisibleAttributes and FilterAttributes. While the list is empty, FilterAttributes is false and
 * the descriptor does not filter attributes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace NationalInstruments.SignalExpress.Plugins
{
    /// <summary>
    /// Returns a ICustomTypeDescriptor that filters attributes if the visibleAttributes are set.
    /// </summary>
    public class LocalizedTypeDescriptionProvider : TypeDescriptionProvider
    {
        /// <summary>
        /// The base provider is captured once, in the constructor, and every request is passed to
        /// it.
        /// </summary>
        private TypeDescriptionProvider m_Base;

        /// <summary>
        /// Returns the visible attributes list used to filter attributes.
        /// </summary>
        public List<string> VisibleAttributes { get { return m_VisibleAttributes; } }

        /// <summary>
        /// Returns true whenever there are items in the VisibleAttributes list.
        /// If false, the LocalizedTypeDescriptor won't filter attributes.
        /// </summary>
        public bool FilterAttributes { get { return m_VisibleAttributes.Count > 0; } }

        // those are the list of attributes to show. All others won't be shown.
        private List<string> m_VisibleAttributes = new List<string>(); 

        /// <summary>
        /// construct the TypeDescriptionProvider
        /// </summary>
        /// <param name="type"></param>
        public LocalizedTypeDescriptionProvider(Type type)
        {
            // This is the original TypeDescriptionProvider of the type.
            m_Base = TypeDescriptor.GetProvider(type);
        }

        /// <summary>
        /// Returns a LocalizedTypeDescriptor wrapping the original type descriptor.
        /// </summary>
        /// <param name="objectType"></param>
        /// <param name="instance"></param>
        /// <returns></returns>
        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            // LocalizedTypeDescriptor uses the standard provider and filters attributes based on the VisibleAttributes list.
            return new LocalizedTypeDescriptor(m_Base.GetTypeDescriptor(objectType, instance), instance, this);
        }

        /// <summary>
        /// Returns a LocalizedTypeDescriptor wrapping the original extended type descriptor.
        /// </summary>
        /// <param name="instance"></param>
        /// <returns></returns>
        public override ICustomTypeDescriptor GetExtendedTypeDescriptor(object instance)
        {
            // Extended descriptors are wrapped the same way as regular ones, so the attribute
            // filter also covers extender-provided members.
            return new LocalizedTypeDescriptor(m_Base.GetExtendedTypeDescriptor(instance), instance, this);
        }
    }
}
