// Stand-in for the outside library NationalInstruments.UI.WindowsForms: the base of its controls,
// written from the calls that parts 007-009 make. Plain Windows Forms controls that keep their
// settings and paint them simply; no renderer of the real controls is rebuilt.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NationalInstruments.UI.WindowsForms
{
    /// <summary>
    /// A control with an optional caption drawn along its top; the rest (DisplayRectangle) is left
    /// to PaintContent. Between BeginInit and EndInit value events are held back.
    /// </summary>
    public abstract class ControlBase : Control, ISupportInitialize
    {
        private string m_Caption = "";
        private bool m_CaptionVisible = true;
        private int m_InitCount;

        protected ControlBase()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
                | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
        }

        /// <summary>The size a control has when the designer places it.</summary>
        protected override Size DefaultSize
        {
            get { return new Size(100, 100); }
        }

        /// <summary>The text shown above the control when CaptionVisible is true.</summary>
        public string Caption
        {
            get { return m_Caption; }
            set
            {
                m_Caption = value ?? "";
                PerformLayout();
                Invalidate();
            }
        }

        public bool CaptionVisible
        {
            get { return m_CaptionVisible; }
            set
            {
                m_CaptionVisible = value;
                PerformLayout();
                Invalidate();
            }
        }

        /// <summary>The client area below the caption.</summary>
        public override Rectangle DisplayRectangle
        {
            get
            {
                Rectangle r = ClientRectangle;
                if (m_CaptionVisible && m_Caption.Length > 0)
                {
                    int h = Math.Min(Font.Height, r.Height);
                    r = new Rectangle(r.X, r.Y + h, r.Width, r.Height - h);
                }
                return r;
            }
        }

        protected bool IsInitializing
        {
            get { return m_InitCount > 0; }
        }

        public void BeginInit()
        {
            m_InitCount++;
        }

        public void EndInit()
        {
            if (m_InitCount > 0 && --m_InitCount == 0)
                OnEndInit();
        }

        /// <summary>Called when the last EndInit has run.</summary>
        protected virtual void OnEndInit()
        {
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (m_CaptionVisible && m_Caption.Length > 0)
            {
                Rectangle strip = new Rectangle(0, 0, ClientSize.Width, DisplayRectangle.Top);
                TextRenderer.DrawText(e.Graphics, m_Caption, Font, strip, ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.EndEllipsis);
            }
            PaintContent(e.Graphics, DisplayRectangle);
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            Invalidate();
        }

        /// <summary>Paints the control's value into area.</summary>
        protected abstract void PaintContent(Graphics graphics, Rectangle area);

        /// <summary>Draws text centred in area, or at its near or far end.</summary>
        protected void DrawLabel(Graphics graphics, string text, Rectangle area, TextFormatFlags alignment)
        {
            TextRenderer.DrawText(graphics, text, Font, area, ForeColor, alignment | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding);
        }
    }
}
