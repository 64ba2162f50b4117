// Stand-in for the outside library NationalInstruments.UI.WindowsForms: its numeric controls
// (Gauge, Meter, Tank, Thermometer, Slide, Knob), written from the calls that parts 007-009 make.
// Each keeps a value and a range and paints them simply: a bar filled up to the value, with the
// range's ends as labels.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NationalInstruments.UI.WindowsForms
{
    /// <summary>
    /// A control with a double value inside a range. OutOfRangeMode decides whether a value outside
    /// the range is clamped; each change raises AfterChangeValue (held back between BeginInit and
    /// EndInit, where the value is clamped at EndInit).
    /// </summary>
    public abstract class NumericControl : ControlBase
    {
        private double m_Value;
        private Range m_Range;
        private NumericOutOfRangeMode m_OutOfRangeMode;

        public event AfterChangeNumericValueEventHandler AfterChangeValue;

        protected NumericControl(Range range)
        {
            m_Range = range;
        }

        /// <summary>The range of the value; setting it clamps the value when OutOfRangeMode says so.</summary>
        public Range Range
        {
            get { return m_Range; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                m_Range = value;
                SetValue(m_Value);
                Invalidate();
            }
        }

        public NumericOutOfRangeMode OutOfRangeMode
        {
            get { return m_OutOfRangeMode; }
            set
            {
                m_OutOfRangeMode = value;
                SetValue(m_Value);
                Invalidate();
            }
        }

        /// <summary>The value. Declared after Range and OutOfRangeMode, so that generated code sets it after them.</summary>
        public double Value
        {
            get { return m_Value; }
            set { SetValue(value); }
        }

        /// <summary>True when the value lies outside the range.</summary>
        protected bool IsOutOfRange
        {
            get { return m_Value < m_Range.Minimum || m_Value > m_Range.Maximum; }
        }

        private void SetValue(double value)
        {
            if (!IsInitializing && m_OutOfRangeMode != NumericOutOfRangeMode.UseOutOfRangeColor && !double.IsNaN(value))
                value = Math.Min(Math.Max(value, m_Range.Minimum), m_Range.Maximum);
            if (value.Equals(m_Value))
                return;
            double oldValue = m_Value;
            m_Value = value;
            OnValueShownChanged();
            Invalidate();
            if (!IsInitializing)
                OnAfterChangeValue(new AfterChangeNumericValueEventArgs(oldValue, value));
        }

        protected override void OnEndInit()
        {
            SetValue(m_Value);
            base.OnEndInit();
        }

        /// <summary>Called when the value has changed, before AfterChangeValue is raised.</summary>
        protected virtual void OnValueShownChanged()
        {
        }

        /// <summary>Raises AfterChangeValue.</summary>
        protected virtual void OnAfterChangeValue(AfterChangeNumericValueEventArgs e)
        {
            if (AfterChangeValue != null)
                AfterChangeValue(this, e);
        }
    }

    /// <summary>The major divisions of a scale: the format of their labels.</summary>
    public sealed class ScaleDivisions
    {
        private FormatString m_LabelFormat = new FormatString(FormatStringMode.Numeric, "G5");

        public FormatString LabelFormat
        {
            get { return m_LabelFormat; }
            set { m_LabelFormat = value ?? new FormatString(FormatStringMode.Numeric, "G5"); }
        }
    }

    /// <summary>
    /// A numeric control drawn as a bar (vertical when taller than wide) filled from the range's
    /// minimum up to the value, in red when the value is outside the range and
    /// OutOfRangeMode is UseOutOfRangeColor. Where the user may change the value, dragging or
    /// clicking on the bar sets it.
    /// </summary>
    public abstract class ScaleNumericControl : NumericControl
    {
        private readonly ScaleDivisions m_MajorDivisions = new ScaleDivisions();
        private Color m_FillColor = Color.SteelBlue;
        private Color m_PointerColor = Color.Black;
        private readonly Color m_OutOfRangeColor = Color.Red;

        protected ScaleNumericControl()
            : base(new Range(0, 10))
        {
        }

        /// <summary>The labels of the scale.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ScaleDivisions MajorDivisions
        {
            get { return m_MajorDivisions; }
        }

        public Color FillColor
        {
            get { return m_FillColor; }
            set { m_FillColor = value; Invalidate(); }
        }

        /// <summary>The colour of the line drawn at the value.</summary>
        public Color PointerColor
        {
            get { return m_PointerColor; }
            set { m_PointerColor = value; Invalidate(); }
        }

        /// <summary>Whether the user may set the value with the mouse.</summary>
        protected virtual bool UserCanChangeValue
        {
            get { return false; }
        }

        private bool IsVertical
        {
            get { return DisplayRectangle.Height > DisplayRectangle.Width; }
        }

        /// <summary>The bar: the display area less a label line at each end (vertical) or below (horizontal).</summary>
        private Rectangle BarBounds
        {
            get
            {
                Rectangle r = DisplayRectangle;
                int lh = Font.Height;
                if (IsVertical)
                    return new Rectangle(r.X + r.Width / 3, r.Y + lh, Math.Max(1, r.Width / 3), r.Height - 2 * lh);
                return new Rectangle(r.X + 4, r.Y + (r.Height - lh) / 3, r.Width - 8, Math.Max(1, (r.Height - lh) / 3));
            }
        }

        /// <summary>Where value lies in the range, from 0 (minimum) to 1 (maximum).</summary>
        private double Fraction(double value)
        {
            double span = Range.Maximum - Range.Minimum;
            if (!(span > 0) || double.IsInfinity(span) || double.IsNaN(value))
                return 0;
            return Math.Min(1, Math.Max(0, (value - Range.Minimum) / span));
        }

        protected override void PaintContent(Graphics graphics, Rectangle area)
        {
            Rectangle bar = BarBounds;
            if (bar.Width <= 0 || bar.Height <= 0)
                return;
            bool vertical = IsVertical;
            double f = Fraction(Value);
            int length = (int)Math.Round(f * (vertical ? bar.Height : bar.Width));
            Rectangle fill = vertical ? new Rectangle(bar.X, bar.Bottom - length, bar.Width, length) : new Rectangle(bar.X, bar.Y, length, bar.Height);
            graphics.FillRectangle(SystemBrushes.Window, bar);
            Color fillColor = IsOutOfRange && OutOfRangeMode == NumericOutOfRangeMode.UseOutOfRangeColor ? m_OutOfRangeColor : m_FillColor;
            using (Brush brush = new SolidBrush(fillColor))
                graphics.FillRectangle(brush, fill);
            using (Pen pen = new Pen(m_PointerColor, 2))
            {
                if (vertical)
                    graphics.DrawLine(pen, bar.X, fill.Y, bar.Right, fill.Y);
                else
                    graphics.DrawLine(pen, fill.Right, bar.Y, fill.Right, bar.Bottom);
            }
            graphics.DrawRectangle(SystemPens.ControlDark, bar);

            string minText = MajorDivisions.LabelFormat.FormatDouble(Range.Minimum);
            string maxText = MajorDivisions.LabelFormat.FormatDouble(Range.Maximum);
            int lh = Font.Height;
            if (vertical)
            {
                DrawLabel(graphics, maxText, new Rectangle(area.X, bar.Y - lh, area.Width, lh), TextFormatFlags.HorizontalCenter);
                DrawLabel(graphics, minText, new Rectangle(area.X, bar.Bottom + 1, area.Width, lh), TextFormatFlags.HorizontalCenter);
            }
            else
            {
                Rectangle labels = new Rectangle(bar.X, bar.Bottom + 2, bar.Width, lh);
                DrawLabel(graphics, minText, labels, TextFormatFlags.Left);
                DrawLabel(graphics, maxText, labels, TextFormatFlags.Right);
            }
        }

        /// <summary>The value at a point of the bar.</summary>
        private double ValueAt(Point point)
        {
            Rectangle bar = BarBounds;
            double f = IsVertical ? (bar.Bottom - point.Y) / (double)bar.Height : (point.X - bar.X) / (double)bar.Width;
            f = Math.Min(1, Math.Max(0, f));
            double span = Range.Maximum - Range.Minimum;
            return double.IsInfinity(span) ? Value : Range.Minimum + f * span;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (UserCanChangeValue && CanFocus)
                Focus();
            base.OnMouseDown(e);
        }

        /// <summary>While the left button is held, the value follows the mouse.</summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (UserCanChangeValue && e.Button == MouseButtons.Left)
                Value = ValueAt(e.Location);
        }

        /// <summary>Releasing the left button sets the value where the mouse is.</summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (UserCanChangeValue && e.Button == MouseButtons.Left)
                Value = ValueAt(e.Location);
            base.OnMouseUp(e);
        }
    }

    /// <summary>A gauge showing a value (the user cannot change it).</summary>
    public class Gauge : ScaleNumericControl
    {
    }

    /// <summary>A meter showing a value (the user cannot change it).</summary>
    public class Meter : ScaleNumericControl
    {
    }

    /// <summary>A tank filled up to a value (the user cannot change it).</summary>
    public class Tank : ScaleNumericControl
    {
    }

    /// <summary>A thermometer showing a value (the user cannot change it).</summary>
    public class Thermometer : ScaleNumericControl
    {
        public Thermometer()
        {
            FillColor = Color.Firebrick;
        }
    }

    /// <summary>A knob whose value the user sets with the mouse.</summary>
    public class Knob : ScaleNumericControl
    {
        protected override bool UserCanChangeValue
        {
            get { return true; }
        }
    }

    /// <summary>A slide whose value the user sets with the mouse unless InteractionMode is None.</summary>
    public class Slide : ScaleNumericControl
    {
        private NumericScalePosition m_ScalePosition = NumericScalePosition.Left;
        private LinearNumericPointerInteractionModes m_InteractionMode = LinearNumericPointerInteractionModes.DragPointer;

        public NumericScalePosition ScalePosition
        {
            get { return m_ScalePosition; }
            set { m_ScalePosition = value; }
        }

        public LinearNumericPointerInteractionModes InteractionMode
        {
            get { return m_InteractionMode; }
            set { m_InteractionMode = value; }
        }

        protected override bool UserCanChangeValue
        {
            get { return (m_InteractionMode & LinearNumericPointerInteractionModes.DragPointer) != 0; }
        }
    }
}
