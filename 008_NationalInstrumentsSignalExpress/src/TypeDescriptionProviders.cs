/*
 * Supplies component-model helpers for plugin types. A generic provider fixes the localized
 * description provider's target type through a type argument. A converter turns instances of one
 * exact type into strings or into designer-serialization descriptors built from a parameterless
 * constructor, and a generic subclass fixes that type. VerbHelper is its own component, site,
 * service provider and menu command service: it answers menu-command service requests with itself,
 * ignores command registration and lists no verbs unless a subclass overrides Verbs.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Reflection;

using System.Windows.Forms;

namespace NationalInstruments.SignalExpress.Plugins
{   
    /// <summary>
    /// Passes typeof(T) to the base constructor, so the described type comes from the type argument
    /// and this class takes no constructor arguments.
    /// </summary>
    public class LocalizedTypeDescriptionProviderT<T> : LocalizedTypeDescriptionProvider
    {
        public LocalizedTypeDescriptionProviderT() : base(typeof(T))
        {

        }
    } 

    public abstract class mxwDefaultTypeConverter : TypeConverter
    {
        public abstract Type ConvertType { get; }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            bool canConvert = false;

            // String and InstanceDescriptor targets are always reported as convertible; every
            // other target type is left to the base converter.
            if ((destinationType == typeof(string)) || (destinationType == typeof(InstanceDescriptor)))
                canConvert = true;
            else
                canConvert = base.CanConvertTo(context, destinationType);

            return canConvert;
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            object convertedValue = null;

            // The check is for an exact type match, so a null value or an instance of a subclass
            // of ConvertType skips this branch and goes to the base converter.
            if (value != null && value.GetType() == this.ConvertType)
            {
                if (destinationType == typeof(string))
                    convertedValue = value.ToString();
                else if (destinationType == typeof(InstanceDescriptor))
                    convertedValue = ConvertToInstanceDescriptor(value);
            }

            // Reached when the value was not of ConvertType, the target was neither handled type,
            // or ToString returned null.
            if (convertedValue == null)
                convertedValue = base.ConvertTo(context, culture, value, destinationType);

            return convertedValue;
        }

        /// <summary>
        /// Describes the value as a call to ConvertType's public parameterless constructor with no
        /// arguments. A false isComplete means the call alone does not recreate the value's state.
        /// </summary>
        protected virtual InstanceDescriptor ConvertToInstanceDescriptor(object value)
        {
            ConstructorInfo ctor = ConvertType.GetConstructor(Type.EmptyTypes);
            return new InstanceDescriptor(ctor, null, false);
        }
    }

    public class mxwDefaultTypeConverterT<MyType> : mxwDefaultTypeConverter
    {
        public override Type ConvertType
        {
            get
            {
                return typeof(MyType);
            }
        }
    }


    [Serializable]
    public class VerbHelper : IComponent, IDisposable, ISite, IServiceProvider, IMenuCommandService
    {
        public VerbHelper()
        {
        }

        public event System.EventHandler Disposed;

        /// <summary>
        /// Not serialized, so after deserialization it is null and the Container getter creates a
        /// new one.
        /// </summary>
        [NonSerialized]
        private System.ComponentModel.Container mContainer = null;

        #region IComponent Members
        [Browsable(false)]
        public ISite Site
        {
            get
            {
                // The object is its own site, so Site.Component also returns this same instance.
                return this;
            }
            set
            {
                // A new site is never accepted; assignment throws.
                throw new System.Exception("I hope this is never called!");
            }
        }

        [Browsable(false)]
        public IComponent Component
        {
            get
            {
                return this;
            }
        }
        #endregion

        #region IContainer Members
        [Browsable(false)]
        public IContainer Container
        {
            get
            {
                if (mContainer == null)
                    mContainer = new System.ComponentModel.Container();

                return mContainer;
            }
        }
        #endregion
        #region ISite Members
        [Browsable(false)]
        public bool DesignMode
        {
            get
            {
                // Always reports run-time mode, never design mode.
                return false;
            }
        }

        [Browsable(false)]
        string ISite.Name 
        {
            get
            {
                return "My Name";
            }
            set
            {
                // Do nothing
            }
        }
        #endregion

        #region IServiceProvider Members
        /// <summary>
        /// Only IMenuCommandService resolves, to this object; any other service type yields null.
        /// </summary>
        public object GetService(Type serviceType)
        {
            if (serviceType == typeof(IMenuCommandService))
                return this;
            else 
                return null;
        }
        #endregion
        #region IDisposable Members

        /// <summary>
        /// Only raises Disposed; the lazily created container is not disposed here.
        /// </summary>
        public void Dispose()
        {
            if (Disposed != null)
                Disposed(this, EventArgs.Empty);
        }
        #endregion

        #region IMenuCommandService Members

        /// <summary>
        /// Commands are not stored, so FindCommand always returns null and GlobalInvoke always
        /// returns false.
        /// </summary>
        public void AddCommand(MenuCommand command)
        {
            // Do nothing
        }

        public void RemoveVerb(DesignerVerb verb)
        {
            // Do nothing
        }

        public void RemoveCommand(MenuCommand command)
        {
            // Do nothing
        }

        public MenuCommand FindCommand(CommandID commandID)
        {
            return null;
        }

        public bool GlobalInvoke(CommandID commandID)
        {
            return false;
        }

        public void ShowContextMenu(CommandID menuID, int x, int y)
        {
            // Do nothing
        }

        public void AddVerb(DesignerVerb verb)
        {
            // Do nothing
        }

        /// <summary>
        /// Virtual so a derived class can supply verbs. This version builds a new, empty collection
        /// on each read.
        /// </summary>
        [Browsable(false)]
        public virtual DesignerVerbCollection Verbs
        {
            get
            {
                return new DesignerVerbCollection();
            }
        }
        #endregion
    }
}
