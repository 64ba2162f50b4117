/*
 * A type descriptor that wraps every property the base descriptor returns in a
 * LocalizedPropertyDescriptor. A property stays browsable when the owner does not filter
 * attributes or lists its name in VisibleAttributes. After that, an instance implementing
 * IFilterProperties may change the finished collection.
 */
using System;
using System.ComponentModel;
using System.Resources;

namespace NationalInstruments.SignalExpress.Plugins
{
	public sealed class LocalizedTypeDescriptor : CustomTypeDescriptor
	{
		public LocalizedTypeDescriptor(ICustomTypeDescriptor descriptor, object instance, LocalizedTypeDescriptionProvider owner)
			: base(descriptor)
		{
			if (descriptor == null)
				throw new ArgumentNullException("descriptor");

			this.m_Owner = owner;
			this.m_Instance = instance;
		}
		
		public override PropertyDescriptorCollection GetProperties()
		{
			// Passing null keeps the unfiltered call on the same wrapping path.
			return GetProperties(null);
		}

		public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			PropertyDescriptorCollection coll = new PropertyDescriptorCollection(null);
			foreach (PropertyDescriptor desc in base.GetProperties(attributes))
			{
				LocalizedPropertyDescriptor newDesc = new LocalizedPropertyDescriptor(
					desc, !this.m_Owner.FilterAttributes || this.m_Owner.VisibleAttributes.Contains(desc.Name), m_Instance);
				coll.Add(newDesc);
			}
			
            IFilterProperties filterProperties = m_Instance as IFilterProperties;
            if (filterProperties != null)
                filterProperties.FilterProperties(coll);

			return coll;
		}

		private LocalizedTypeDescriptionProvider m_Owner;
		object m_Instance;
	}
}
