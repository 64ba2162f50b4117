/*
 * Sets ConvertType to the type argument, so a type gets this expandable converter without needing
 * a subclass of its own.
 */
using System;

namespace NationalInstruments.SignalExpress.Plugins
{
    public class mxwDefaultExpandableTypeConverterT<MyType> : mxwDefaultExpandableTypeConverter
    {
        public override Type ConvertType
        {
            get
            {
                return typeof(MyType);
            }
        }
    }
}
