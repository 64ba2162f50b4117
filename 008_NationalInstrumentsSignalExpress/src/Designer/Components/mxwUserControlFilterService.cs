/*
 * Type descriptor filter that wraps an earlier filter service and passes each request to it first.
 * Whenever the properties of an mxwUserControl are filtered, it then forces that control's Locked
 * property to true.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections;

using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;

namespace NationalInstruments.SignalExpress.Plugins.Designer.Components
{
	public class mxwUserControlFilterService : ITypeDescriptorFilterService
	{
		public ITypeDescriptorFilterService m_OldService = null;

		public mxwUserControlFilterService()
		{
		}

		public 	mxwUserControlFilterService( ITypeDescriptorFilterService oldService )
		{
			m_OldService = oldService;
		}


		#region ITypeDescriptorFilterService Members

		public bool FilterAttributes(IComponent component, IDictionary attributes)
		{
			if( m_OldService != null )
				return m_OldService.FilterAttributes( component, attributes );

			return true;
		}

		public bool FilterEvents(IComponent component, IDictionary events)
		{
			if( m_OldService != null )
				m_OldService.FilterEvents( component, events );
			// Events and properties report true whatever the wrapped service returned, which marks
			// the filtered results as cacheable; attributes pass on the wrapped service's answer.
			return true;
		}

		public bool FilterProperties(IComponent component, IDictionary properties)
		{
			if( m_OldService != null )
				m_OldService.FilterProperties( component, properties );

			if (component as mxwUserControl != null) 
			{
				if (properties.Contains("Locked")) 
				{
					PropertyDescriptor prop = (PropertyDescriptor)properties["Locked"];
					// The value is written to the component through the descriptor, so each
					// filtering pass locks the control again.
					prop.SetValue(component, true);
				}
			}
			

			return true;
		}
		#endregion
	}
}
