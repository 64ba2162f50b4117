// Stand-in for the outside library NationalInstruments.UI.WindowsForms: its true/false controls
// (Led, Switch), written from the calls that parts 007-009 make, painted simply.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NationalInstruments.UI.WindowsForms
{
    /// <summary>A control with a true/false value shown in OnColor or OffColor; each change raises ValueChanged.</summary>
    public abstract class BooleanControl : ControlBase
    {
        private bool m_Value;
        private Color m_OnColor = Color.Lime;
        private Color m_OffColor = Color.DarkGreen;

        public event EventHandler ValueChanged;

        public bool Value
        {
            get { return m_Value; }
            set
            {
                if (m_Value == value)
                    return;
                m_Value = value;
                Invalidate();
                if (!IsInitializing)
                    OnValueChanged(EventArgs.Empty);
            }
        }

        public Color OnColor
        {
            get { return m_OnColor; }
            set { m_OnColor = value; Invalidate(); }
        }

        public Color OffColor
        {
            get { return m_OffColor; }
            set { m_OffColor = value; Invalidate(); }
        }

        /// <summary>The colour of the current value.</summary>
        protected Color ValueColor
        {
            get { return m_Value ? m_OnColor : m_OffColor; }
        }

        /// <summary>Raises ValueChanged.</summary>
        protected virtual void OnValueChanged(EventArgs e)
        {
            if (ValueChanged != null)
                ValueChanged(this, e);
        }
    }

    /// <summary>A round lamp, lit in OnColor when the value is true.</summary>
    public class Led : BooleanControl
    {
        protected override void PaintContent(Graphics graphics, Rectangle area)
        {
            int size = Math.Min(area.Width, area.Height) - 2;
            if (size <= 0)
                return;
            Rectangle lamp = new Rectangle(area.X + (area.Width - size) / 2, area.Y + (area.Height - size) / 2, size, size);
            using (Brush brush = new SolidBrush(ValueColor))
                graphics.FillEllipse(brush, lamp);
            graphics.DrawEllipse(SystemPens.ControlDarkDark, lamp);
        }
    }

    /// <summary>A switch that the user turns on or off with a click; it shows ON or OFF on a box in the value's colour.</summary>
    public class Switch : BooleanControl
    {
        public Switch()
        {
            SetStyle(ControlStyles.Selectable, true);
            TabStop = true;
        }

        protected override void PaintContent(Graphics graphics, Rectangle area)
        {
            Rectangle box = Rectangle.Inflate(area, -2, -2);
            if (box.Width <= 0 || box.Height <= 0)
                return;
            using (Brush brush = new SolidBrush(ValueColor))
                graphics.FillRectangle(brush, box);
            ControlPaint.DrawBorder3D(graphics, box, Value ? Border3DStyle.Sunken : Border3DStyle.Raised);
            DrawLabel(graphics, Value ? "ON" : "OFF", box, TextFormatFlags.HorizontalCenter);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            Value = !Value;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Space)
                Value = !Value;
        }
    }
}
