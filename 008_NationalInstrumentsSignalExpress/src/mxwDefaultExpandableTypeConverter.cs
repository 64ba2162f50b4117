using System;
using System.ComponentModel;

namespace NationalInstruments.SignalExpress.Plugins
{
    /// <summary>
    /// Expandable converter whose subclasses name the type they convert.
    /// </summary>
    public abstract class mxwDefaultExpandableTypeConverter : ExpandableObjectConverter
    {
        public abstract Type ConvertType { get; }
    }
}
