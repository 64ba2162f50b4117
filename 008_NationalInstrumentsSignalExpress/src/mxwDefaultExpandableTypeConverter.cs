using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;

namespace NationalInstruments.SignalExpress.Plugins
{
    /// <summary>
    /// Expandable converter whose subclasses name the type they convert. Like mxwDefaultTypeConverter
    /// it writes a value of exactly that type as its text or as a constructor call.
    /// </summary>
    public abstract class mxwDefaultExpandableTypeConverter : ExpandableObjectConverter
    {
        public abstract Type ConvertType { get; }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || destinationType == typeof(InstanceDescriptor)
                || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            object convertedValue = null;
            if (value != null && value.GetType() == ConvertType)
            {
                if (destinationType == typeof(string))
                    convertedValue = value.ToString();
                else if (destinationType == typeof(InstanceDescriptor))
                    convertedValue = ConvertToInstanceDescriptor(value);
            }
            if (convertedValue == null)
                convertedValue = base.ConvertTo(context, culture, value, destinationType);
            return convertedValue;
        }

        /// <summary>
        /// The parameterless constructor, marked incomplete so the serializer also writes the
        /// properties; override this for types that need constructor arguments.
        /// </summary>
        protected virtual InstanceDescriptor ConvertToInstanceDescriptor(object value)
        {
            ConstructorInfo ctor = ConvertType.GetConstructor(Type.EmptyTypes);
            return new InstanceDescriptor(ctor, null, false);
        }
    }
}
