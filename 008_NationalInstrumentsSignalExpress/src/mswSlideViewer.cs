/*
 * Shows a numeric value on a read-only Slide whose size and position are computed rather than
 * docked. UpdateLayout, rerun whenever the view info changes, picks vertical or horizontal
 * placement from SlideInfo.Orientation, fits the slide around the Description and Digital elements
 * inherited from the base, and sets a matching minimum size for the control.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;

namespace NationalInstruments.SignalExpress.Plugins
{
	public class mswSlideViewer : NumericDataView
	{
        Slide m_Slide;
        static readonly int s_DefaultWidth = 60;
        static readonly int s_DefaultLength = 150;

        public mswSlideViewer()
		{
			InitializeComponent();
			// InteractionMode None stops the user from dragging the pointer, so the slide only
			// displays values.
			m_Slide.InteractionMode = LinearNumericPointerInteractionModes.None;
			Controls.SetChildIndex(m_Slide, 0);
		}

		public override DataViewInfo CreateInfo()
		{
            return new SlideViewInfo();
		}

        public SlideViewInfo SlideInfo
        {
            get { return base.Info as SlideViewInfo; }
        }

        #region Overriden Properties
        protected override Range Range
        {
            get { return m_Slide.Range; }

            set
            {
                if (m_Slide.Range != value)
                    m_Slide.Range = value;
            }
        }

        protected override Double Value
        {
            get { return m_Slide.Value; }

            set
            {
                if (!Double.IsNaN(value) && m_Slide.Value != value)
                    m_Slide.Value = value;
            }
        }
        #endregion Overriden Properties

        protected override void DoInfoChanged()
        {
            // The base update runs first, then layout is redone since the orientation may have
            // changed.
            base.DoInfoChanged();
            UpdateLayout();
        }

        protected override void UpdateLayout()
        {
            base.UpdateLayout();
            // Nothing can be placed while the slide or a SlideInfo is missing.
            if (m_Slide == null || SlideInfo == null) return;

            NumericScalePosition slideScalePosition = NumericScalePosition.Left;
            Size slideSize, minSize;
            Point slideLocation;

            if (SlideInfo.Orientation == System.Windows.Forms.Orientation.Vertical)
            {
                slideScalePosition = NumericScalePosition.Right;
                // Vertical: the slide takes the height left after Description and Digital, for
                // example 180 - 13 - 20 = 147, and is 80 wide to fit the scale on the right.
                int height = Height - Description.Height - Digital.Height;
                int width = s_DefaultWidth + 20;
                slideSize = new Size(width, height);
                // This centres the slide using its new width. Math.Max keeps it at 0 when the
                // control is narrower, for example (100 - 80) / 2 = 10.
                int xLocation = (Width - slideSize.Width)/2;
                xLocation = Math.Max(0, xLocation);
                slideLocation = new Point(xLocation, Description.Height);
                minSize = new Size(s_DefaultWidth, s_DefaultLength);
            }
            else
            {
                slideScalePosition = NumericScalePosition.Left;
                // Horizontal: the slide spans the full width at 60 high and is centred vertically,
                // for example (150 - 60) / 2 = 45, clamped at 0 on short controls.
                slideSize = new Size(Width, s_DefaultWidth);
                int yLocation = (Height - slideSize.Height)/2;
                yLocation = Math.Max(0, yLocation);
                slideLocation = new Point(0, yLocation);
                // The minimum height reserves room for the slide plus the Description and Digital
                // heights.
                minSize = new Size(s_DefaultLength, 
                    s_DefaultWidth + Description.Height + Digital.Height);

            }            

            // Each property is assigned only when it differs, so a layout pass that changes
            // nothing sets nothing.
            if (m_Slide.ScalePosition != slideScalePosition)
                m_Slide.ScalePosition = slideScalePosition;

            if (m_Slide.Size != slideSize)
                m_Slide.Size = slideSize;

            if (m_Slide.Location != slideLocation)
                m_Slide.Location = slideLocation;

            if (MinimumSize != minSize)
                MinimumSize = minSize;
        }

	    private void InitializeComponent()
	    {
            this.m_Slide = new NationalInstruments.UI.WindowsForms.Slide();
            ((System.ComponentModel.ISupportInitialize)(this.m_Slide)).BeginInit();
            this.SuspendLayout();
            // 
            // m_Slide
            // 
            this.m_Slide.CaptionVisible = false;
            this.m_Slide.Location = new System.Drawing.Point(0, 13);
            this.m_Slide.Name = "m_Slide";
            this.m_Slide.Size = new System.Drawing.Size(60, 150);
            this.m_Slide.TabIndex = 0;
            this.m_Slide.MajorDivisions.LabelFormat = new FormatString(FormatStringMode.Numeric, "s0");
            this.m_Slide.OutOfRangeMode = NumericOutOfRangeMode.UseOutOfRangeColor;
            // 
            // mswSlideViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.m_Slide);
            this.MinimumSize = new System.Drawing.Size(60, 150);
            this.Name = "mswSlideViewer";
            this.Size = new System.Drawing.Size(60, 150);
            ((System.ComponentModel.ISupportInitialize)(this.m_Slide)).EndInit();
            this.ResumeLayout(false);
        }
	}
}
