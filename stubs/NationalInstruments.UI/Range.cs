// Stand-in for the outside library NationalInstruments.UI: the Range type, written from the calls
// that parts 007-009 make. Serializable (the display settings that hold it are serialized) and
// converted to a constructor call when the front-panel designer generates code.
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;

namespace NationalInstruments.UI
{
    /// <summary>An immutable range of values from Minimum to Maximum; two ranges are equal when both ends are.</summary>
    [Serializable]
    [TypeConverter(typeof(RangeConverter))]
    public sealed class Range
    {
        private readonly double m_Minimum;
        private readonly double m_Maximum;

        /// <summary>Throws ArgumentException when an end is NaN.</summary>
        public Range(double minimum, double maximum)
        {
            if (double.IsNaN(minimum) || double.IsNaN(maximum))
                throw new ArgumentException("A range end cannot be NaN.");
            m_Minimum = minimum;
            m_Maximum = maximum;
        }

        public double Minimum
        {
            get { return m_Minimum; }
        }

        public double Maximum
        {
            get { return m_Maximum; }
        }

        public override bool Equals(object obj)
        {
            Range other = obj as Range;
            return other != null && other.m_Minimum == m_Minimum && other.m_Maximum == m_Maximum;
        }

        public override int GetHashCode()
        {
            return m_Minimum.GetHashCode() ^ (m_Maximum.GetHashCode() * 31);
        }

        public static bool operator ==(Range left, Range right)
        {
            return ReferenceEquals(left, null) ? ReferenceEquals(right, null) : left.Equals(right);
        }

        public static bool operator !=(Range left, Range right)
        {
            return !(left == right);
        }

        public override string ToString()
        {
            return ToString(CultureInfo.CurrentCulture);
        }

        internal string ToString(CultureInfo culture)
        {
            return m_Minimum.ToString(culture) + culture.TextInfo.ListSeparator + " " + m_Maximum.ToString(culture);
        }
    }

    /// <summary>Converts a Range to and from "minimum, maximum" text and to its constructor call.</summary>
    public class RangeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(InstanceDescriptor) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            if (text == null)
                return base.ConvertFrom(context, culture, value);
            culture = culture ?? CultureInfo.CurrentCulture;
            string[] parts = text.Split(new string[] { culture.TextInfo.ListSeparator }, StringSplitOptions.None);
            if (parts.Length != 2)
                throw new FormatException("A range is written as \"minimum" + culture.TextInfo.ListSeparator + " maximum\".");
            return new Range(double.Parse(parts[0], culture), double.Parse(parts[1], culture));
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            Range range = value as Range;
            if (range != null && destinationType == typeof(InstanceDescriptor))
                return new InstanceDescriptor(typeof(Range).GetConstructor(new Type[] { typeof(double), typeof(double) }),
                    new object[] { range.Minimum, range.Maximum });
            if (range != null && destinationType == typeof(string))
                return range.ToString(culture ?? CultureInfo.CurrentCulture);
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
