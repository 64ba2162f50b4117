// Stand-in for the outside library NationalInstruments.UI: number formats, written from the calls
// that parts 007-009 make. The kinds are the ones the plug-in's property dialog names
// (SimpleDoubleMode, ScientificMode, EngineeringMode, GenericFormatMode, HexadecimalMode,
// BinaryMode); each keeps a format string of letters and an optional digit count:
//   "F<n>"  fixed point, n decimals                "E<n>"/"e<n>"   scientific, n decimals
//   "EE<n>"/"ee<n>" engineering: exponent a multiple of 3, n decimals
//   "s<n>"/"S<n>"   SI prefix (k, M, m, ...), n decimals
//   "G<n>"  general, n significant digits (0: shortest)   "X<n>"/"x<n>", "B<n>": hex, binary, padded to n digits
// Without n the number of decimals is 2, the padding 0.
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;

namespace NationalInstruments.UI
{
    /// <summary>Whether a value is formatted for plain use or for a display.</summary>
    public enum NumericFormatState
    {
        Default,
        Display,
    }

    /// <summary>The value and state handed to NumericFormatMode.FormatValue.</summary>
    public class NumericFormatModeArgs : EventArgs
    {
        private readonly double m_Value;
        private readonly NumericFormatState m_State;

        public NumericFormatModeArgs(double value, NumericFormatState state)
        {
            m_Value = value;
            m_State = state;
        }

        public double Value
        {
            get { return m_Value; }
        }

        public NumericFormatState State
        {
            get { return m_State; }
        }
    }

    /// <summary>
    /// A way of writing numbers. Its text form (ToString, and the property grid) is the format string;
    /// the front-panel designer writes it as a constructor call of the mode's class.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(NumericFormatModeConverter))]
    public abstract class NumericFormatMode
    {
        private readonly string m_FormatString;
        private readonly int m_Digits;

        protected NumericFormatMode(string formatString, int defaultDigits)
        {
            m_FormatString = formatString ?? "";
            int start = m_FormatString.Length;
            while (start > 0 && char.IsDigit(m_FormatString[start - 1]))
                start--;
            m_Digits = start < m_FormatString.Length ? int.Parse(m_FormatString.Substring(start), CultureInfo.InvariantCulture) : defaultDigits;
            Letters = m_FormatString.Substring(0, start);
        }

        /// <summary>The format string this mode was made with.</summary>
        public string FormatString
        {
            get { return m_FormatString; }
        }

        /// <summary>The digit count of the format string, or its default.</summary>
        public int Digits
        {
            get { return m_Digits; }
        }

        /// <summary>The letters of the format string before the digit count.</summary>
        protected string Letters { get; private set; }

        public static NumericFormatMode CreateEngineeringMode(string formatString)
        {
            return new EngineeringMode(formatString);
        }

        /// <summary>Writes the value as this mode says, with the provider's number symbols (the current culture when null).</summary>
        public string FormatValue(IFormatProvider provider, NumericFormatModeArgs args)
        {
            if (args == null)
                throw new ArgumentNullException("args");
            IFormatProvider p = provider ?? CultureInfo.CurrentCulture;
            double value = args.Value;
            if (double.IsNaN(value) || double.IsInfinity(value))
                return value.ToString(p);
            return Format(value, p);
        }

        protected abstract string Format(double value, IFormatProvider provider);

        public override string ToString()
        {
            return m_FormatString;
        }

        /// <summary>The mode that a format string stands for (see the top of this file).</summary>
        internal static NumericFormatMode FromFormatString(string formatString)
        {
            string f = (formatString ?? "").Trim();
            string upper = f.ToUpperInvariant();
            if (upper.StartsWith("EE") || upper.StartsWith("S"))
                return new EngineeringMode(f);
            if (upper.StartsWith("E"))
                return new ScientificMode(f);
            if (upper.StartsWith("F"))
                return new SimpleDoubleMode(f);
            if (upper.StartsWith("G"))
                return new GenericFormatMode(f);
            if (upper.StartsWith("X"))
                return new HexadecimalMode(f);
            if (upper.StartsWith("B"))
                return new BinaryMode(f);
            throw new FormatException("Unknown number format \"" + formatString + "\".");
        }

        /// <summary>
        /// Mantissa and power of ten of value, the power a multiple of step, the mantissa rounded to
        /// digits decimals and below 10^step.
        /// </summary>
        internal static string Mantissa(double value, int step, int digits, IFormatProvider provider, out int exponent)
        {
            exponent = 0;
            if (value != 0)
            {
                exponent = (int)Math.Floor(Math.Log10(Math.Abs(value)) / step) * step;
                if (Math.Round(Math.Abs(value) / Math.Pow(10, exponent), digits) >= Math.Pow(10, step))
                    exponent += step;
            }
            return (value / Math.Pow(10, exponent)).ToString("F" + digits, provider);
        }

        internal static string Exponent(int exponent, bool upper, IFormatProvider provider)
        {
            return (upper ? "E" : "e") + exponent.ToString(provider);
        }
    }

    /// <summary>Fixed point: "F&lt;decimals&gt;", e.g. 1234.5 with "F2" gives 1234.50.</summary>
    [Serializable]
    public sealed class SimpleDoubleMode : NumericFormatMode
    {
        public SimpleDoubleMode(string formatString) : base(formatString, 2) { }

        protected override string Format(double value, IFormatProvider provider)
        {
            return value.ToString("F" + Digits, provider);
        }
    }

    /// <summary>Scientific: "E&lt;decimals&gt;", e.g. 1234.5 with "E2" gives 1.23E3.</summary>
    [Serializable]
    public sealed class ScientificMode : NumericFormatMode
    {
        public ScientificMode(string formatString) : base(formatString, 2) { }

        protected override string Format(double value, IFormatProvider provider)
        {
            int exponent;
            string mantissa = Mantissa(value, 1, Digits, provider, out exponent);
            return mantissa + Exponent(exponent, !Letters.StartsWith("e"), provider);
        }
    }

    /// <summary>
    /// Engineering: "EE&lt;decimals&gt;" writes a power of ten that is a multiple of 3 (1234.5 with "EE2"
    /// gives 1.23E3); "s&lt;decimals&gt;" writes an SI prefix instead (1234.5 with "s2" gives 1.23k,
    /// 0.0015 with "s0" gives 2m).
    /// </summary>
    [Serializable]
    public sealed class EngineeringMode : NumericFormatMode
    {
        private const string s_Prefixes = "yzafpn\u00b5m kMGTPEZY";

        public EngineeringMode(string formatString) : base(formatString, 2) { }

        /// <summary>True when the mode writes SI prefixes ("s"), false for powers of ten ("EE").</summary>
        public bool UsesSIPrefix
        {
            get { return Letters.StartsWith("s") || Letters.StartsWith("S"); }
        }

        protected override string Format(double value, IFormatProvider provider)
        {
            int exponent;
            string mantissa = Mantissa(value, 3, Digits, provider, out exponent);
            if (!UsesSIPrefix)
                return mantissa + Exponent(exponent, !Letters.StartsWith("e"), provider);
            if (exponent < -24 || exponent > 24)
                return mantissa + Exponent(exponent, true, provider);
            return mantissa + s_Prefixes[exponent / 3 + 8].ToString().Trim();
        }
    }

    /// <summary>General: "G&lt;significant digits&gt;", the shorter of fixed and scientific; "G" alone is the shortest exact form.</summary>
    [Serializable]
    public sealed class GenericFormatMode : NumericFormatMode
    {
        public GenericFormatMode(string formatString) : base(formatString, 0) { }

        protected override string Format(double value, IFormatProvider provider)
        {
            return value.ToString(Digits == 0 ? "G" : "G" + Digits, provider);
        }
    }

    /// <summary>Hexadecimal: "X&lt;padding&gt;" ("x" for lower case) of the value rounded to an integer, e.g. 255 with "X4" gives 00FF.</summary>
    [Serializable]
    public sealed class HexadecimalMode : NumericFormatMode
    {
        public HexadecimalMode(string formatString) : base(formatString, 0) { }

        protected override string Format(double value, IFormatProvider provider)
        {
            double rounded = Math.Round(value);
            if (Math.Abs(rounded) >= long.MaxValue)
                return value.ToString(provider);
            return ((long)rounded).ToString((Letters.StartsWith("x") ? "x" : "X") + Digits, provider);
        }
    }

    /// <summary>Binary: "B&lt;padding&gt;" of the value rounded to an integer, e.g. 5 with "B8" gives 00000101.</summary>
    [Serializable]
    public sealed class BinaryMode : NumericFormatMode
    {
        public BinaryMode(string formatString) : base(formatString, 0) { }

        protected override string Format(double value, IFormatProvider provider)
        {
            double rounded = Math.Round(value);
            if (Math.Abs(rounded) >= long.MaxValue)
                return value.ToString(provider);
            return Convert.ToString((long)rounded, 2).PadLeft(Digits, '0');
        }
    }

    /// <summary>Converts a NumericFormatMode to and from its format string and to its constructor call.</summary>
    public class NumericFormatModeConverter : TypeConverter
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
            return text != null ? NumericFormatMode.FromFormatString(text) : base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            NumericFormatMode mode = value as NumericFormatMode;
            if (mode != null && destinationType == typeof(InstanceDescriptor))
                return new InstanceDescriptor(mode.GetType().GetConstructor(new Type[] { typeof(string) }), new object[] { mode.FormatString });
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
