/*
 * Wraps a property descriptor, passing value reads, writes, resets and type queries straight to
 * it, and replaces its category, description and display name with localized strings. The strings
 * are looked up once, on the first read of any of the three. The keys are built from the property:
 * "CAT_" plus the category, the name plus "Description", and "PROP_" plus the name. A lookup that
 * returns null falls back to the wrapped descriptor's own text. The browsable flag given at
 * construction can hide a property but never shows one the base hides.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Resources;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins
{
	public sealed class LocalizedPropertyDescriptor : PropertyDescriptor
	{
		public LocalizedPropertyDescriptor(PropertyDescriptor baseDescriptor, bool browsable, object instance)
			:
			base(baseDescriptor)
		{
			if (baseDescriptor == null)
				throw new ArgumentNullException("baseDescriptor");

			this.m_Descriptor = baseDescriptor;
			this.m_Browsable = browsable;
			this.m_OwningInstance = instance;
		}

		private void GetResources(ResourceManager manager)
		{
			// While DebugFeatures.DebugOIProperties is set, m_GotResources stays false and every
			// read retries, so the unlocalized text shows until the flag clears.
			if (!m_GotResources && !DebugFeatures.DebugOIProperties)
			{
				m_GotResources = true;
				IFilterProperties filterProperties = m_OwningInstance as IFilterProperties;
				string propName = this.m_Descriptor.Name;
				m_LocalCategory = manager.GetString("CAT_" + m_Descriptor.Category);
				m_LocalDescription = manager.GetString(propName + "Description");
				// When there is no resource description and the owner implements IFilterProperties
				// and returns a topic path, the description becomes a help-file path. For a
				// property Gain and a topic path "steps/", the path ends in
				// ".chm::steps/Gain.html".
				if (m_LocalDescription == null)
				{
					string topicPath;
					if (filterProperties != null && filterProperties.GetHelpPath(out topicPath))
					{
						string chmName = Helpers.AppendLang("sigxtools");
						chmName += ".chm";
						m_LocalDescription = Helpers.HelpDir + @"\" + chmName + @"::" + topicPath + propName + ".html";
					}
				}
				m_LocalDisplayName = manager.GetString("PROP_" + propName);
			}
		}

		public override string Category
		{
			get
			{
				GetResources(Properties.Resources.ResourceManager);
				return (m_LocalCategory != null) ? m_LocalCategory : this.m_Descriptor.Category;
			}
		}

		public override string Description
		{
			get
			{
				GetResources(Properties.Resources.ResourceManager);
				return (m_LocalDescription != null) ? m_LocalDescription : this.m_Descriptor.Description;
			}
		}

		public override string DisplayName
		{
			get
			{
				GetResources(Properties.Resources.ResourceManager);
				return (m_LocalDisplayName != null) ? m_LocalDisplayName : this.m_Descriptor.DisplayName;
			}
		}

		public override bool IsBrowsable
		{
			get
			{
				return m_Browsable && base.IsBrowsable;
			}
		}

		protected override void FillAttributes(IList attributeList)
		{
			base.FillAttributes (attributeList);
			// These attributes make attribute-based filters hide the property as well, not only
			// IsBrowsable.
			if (!m_Browsable)
			{
				attributeList.Add(new EditorBrowsableAttribute(EditorBrowsableState.Never));
				attributeList.Add(new BrowsableAttribute(false));
			}
		}


		public override Type ComponentType
		{
			get
			{
				return this.m_Descriptor.ComponentType;
			}
		}

		public override bool IsReadOnly
		{
			get
			{
				return this.m_Descriptor.IsReadOnly;
			}
		}

		public override Type PropertyType
		{
			get
			{
				return this.m_Descriptor.PropertyType;
			}
		}

		public override bool CanResetValue(object component)
		{
			return this.m_Descriptor.CanResetValue(component);
		}

		public override object GetValue(object component)
		{
			return this.m_Descriptor.GetValue(component);
		}

		public override void ResetValue(object component)
		{
			this.m_Descriptor.ResetValue(component);
		}

		public override void SetValue(object component, object value)
		{
			this.m_Descriptor.SetValue(component, value);
		}

		public override bool ShouldSerializeValue(object component)
		{
			return this.m_Descriptor.ShouldSerializeValue(component);
		}

		private PropertyDescriptor m_Descriptor;
		private string m_LocalCategory;
		private string m_LocalDescription;
		private string m_LocalDisplayName;
		private bool m_Browsable;
		private bool m_GotResources;
		private object m_OwningInstance;
	}
}
