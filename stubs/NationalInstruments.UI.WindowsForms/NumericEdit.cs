// Stand-in for the outside library NationalInstruments.UI.WindowsForms: the NumericEdit control,
// written from the calls that parts 007-009 make. A plain box that shows its value in its format
// and takes typed numbers.
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace NationalInstruments.UI.WindowsForms
{
    /// <summary>
    /// Shows the value written by FormatMode. When it has the focus, typing replaces the text;
    /// Enter or leaving the control sets the value from the typed number (text that is no number
    /// is dropped), Escape drops the typing. The range is unbounded unless set.
    /// </summary>
    public class NumericEdit : NumericControl
    {
        private NumericFormatMode m_FormatMode = new GenericFormatMode("G");
        private HorizontalAlignment m_TextAlign = HorizontalAlignment.Left;
        private BorderStyle m_BorderStyle = BorderStyle.Fixed3D;
        private string m_Typed;

        public NumericEdit()
            : base(new Range(double.NegativeInfinity, double.PositiveInfinity))
        {
            SetStyle(ControlStyles.Selectable, true);
            TabStop = true;
            BackColor = SystemColors.Window;
        }

        protected override Size DefaultSize
        {
            get { return new Size(120, 20); }
        }

        public NumericFormatMode FormatMode
        {
            get { return m_FormatMode; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                m_FormatMode = value;
                Invalidate();
            }
        }

        public HorizontalAlignment TextAlign
        {
            get { return m_TextAlign; }
            set { m_TextAlign = value; Invalidate(); }
        }

        public BorderStyle BorderStyle
        {
            get { return m_BorderStyle; }
            set { m_BorderStyle = value; Invalidate(); }
        }

        /// <summary>The text shown: what is being typed, else the formatted value.</summary>
        private string ShownText
        {
            get { return m_Typed ?? m_FormatMode.FormatValue(null, new NumericFormatModeArgs(Value, NumericFormatState.Display)); }
        }

        protected override void PaintContent(Graphics graphics, Rectangle area)
        {
            if (m_BorderStyle == BorderStyle.Fixed3D)
                ControlPaint.DrawBorder3D(graphics, area, Border3DStyle.Sunken);
            else if (m_BorderStyle == BorderStyle.FixedSingle)
                ControlPaint.DrawBorder(graphics, area, SystemColors.WindowFrame, ButtonBorderStyle.Solid);
            Rectangle text = Rectangle.Inflate(area, -3, -1);
            TextFormatFlags align = m_TextAlign == HorizontalAlignment.Center ? TextFormatFlags.HorizontalCenter
                : m_TextAlign == HorizontalAlignment.Right ? TextFormatFlags.Right : TextFormatFlags.Left;
            Color color = Enabled ? ForeColor : SystemColors.GrayText;
            TextRenderer.DrawText(graphics, ShownText + (Focused && m_Typed != null ? "|" : ""), Font, text, color,
                align | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding | TextFormatFlags.SingleLine);
            if (Focused)
                ControlPaint.DrawFocusRectangle(graphics, text);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (CanFocus)
                Focus();
            base.OnMouseDown(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (e.Handled)
                return;
            if (e.KeyChar == '\b')
                m_Typed = string.IsNullOrEmpty(m_Typed) ? "" : m_Typed.Substring(0, m_Typed.Length - 1);
            else if (!char.IsControl(e.KeyChar))
                m_Typed = (m_Typed ?? "") + e.KeyChar;
            else
                return;
            e.Handled = true;
            Invalidate();
        }

        /// <summary>Enter sets the typed value and Escape drops it; both then go on to the form (accept or cancel button).</summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Enter)
                CommitTyped();
            else if (keyData == Keys.Escape && m_Typed != null)
            {
                m_Typed = null;
                Invalidate();
            }
            return base.ProcessDialogKey(keyData);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            CommitTyped();
            base.OnLostFocus(e);
            Invalidate();
        }

        private void CommitTyped()
        {
            string typed = m_Typed;
            m_Typed = null;
            double value;
            if (typed != null && double.TryParse(typed, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
                Value = value;
            Invalidate();
        }
    }
}
