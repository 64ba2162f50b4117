/*
 * A label that keeps its size equal to its parent's and, while AutoFont is set, chooses its own
 * font size from its text. It follows the parent by moving its SizeChanged subscription whenever
 * ParentChanged fires. Each size or text change reruns UpdateLabel. With AutoFont off, the font is
 * left alone and only the minimum height follows the measured text.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace NationalInstruments.SignalExpress.Plugins
{
	public class FillLabel : Label
	{
		public FillLabel()
			:
			base()
		{
			this.TextAlign = ContentAlignment.MiddleCenter;
			this.AutoSize = false;
			this.ParentChanged += new EventHandler(FillLabel_ParentChanged);
			this.AutoEllipsis = true;
			this.MinimumSize = new Size(20, 20);
		}

		void FillLabel_ParentChanged(object sender, EventArgs e)
		{
			// The former parent's resizes no longer reach the label.
			if (m_Parent != null)
				m_Parent.SizeChanged -= new EventHandler(Parent_SizeChanged);
			m_Parent = this.Parent;
			if (this.Parent != null)
			{
				this.Size = this.Parent.Size;
				this.Parent.SizeChanged += new EventHandler(Parent_SizeChanged);
			}
		}

		/// <summary>
		/// Reads this.Parent rather than the sender, so it relies on the handler being moved
		/// whenever the parent changes.
		/// </summary>
		void Parent_SizeChanged(object sender, EventArgs e)
		{
			this.Size = this.Parent.Size;
		}

		/// <summary>
		/// The parent that holds the current subscription. It is kept because this.Parent already
		/// names the new parent when ParentChanged fires.
		/// </summary>
		Control m_Parent;

		#region Properties
		public bool AutoFont
		{
			get
			{
				return m_AutoFont;
			}
			set
			{
				// Only a real change reruns UpdateLabel.
				if (m_AutoFont != value)
				{
					m_AutoFont = value;
					UpdateLabel();
				}
			}
		}

		private bool m_AutoFont = true;

		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				base.Text = value;
				UpdateLabel();
			}
		}

		#endregion

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			UpdateLabel();
		}

		private void UpdateLabel()
		{
			using (Graphics g = this.CreateGraphics())
			{
				// The search is skipped for empty text. It is also skipped while another search is
				// in progress, which m_InFontChange marks for the span in which this.Font is being
				// set.
				if (this.m_AutoFont && !this.m_InFontChange && this.Text.Length > 0)
				{
					m_InFontChange = true;
					string[] words = this.Text.Split(new char[] { ' ' });
					// Starts at 10 points and grows 2 points per pass while the words, stacked one
					// per line, fit inside Height-10 and Width-40 at the larger size. A pass that
					// leaves the size unchanged ends the loop. For example, at Height 100 the summed
					// line heights must stay under 90.
					Font font = new Font(this.Font.FontFamily, 10);
					float fontSize = 0;
					while (font.Size != fontSize)
					{
						fontSize = font.Size;
						Font next = new Font(font.FontFamily, font.Size + 2);
						float totalHeight = 0;
						float maxWidth = 0;
						foreach (string word in words)
						{
							SizeF size = g.MeasureString(word, next);
							maxWidth = Math.Max(size.Width, maxWidth);
							totalHeight += size.Height;
						}
						if (totalHeight < (this.Height - 10) && maxWidth < (this.Width - 40))
						{
							font.Dispose();
							font = next;
						}
						else
							next.Dispose();
					}
					// The label never gets less than 10 points, even when the words do not fit at
					// that size.
					this.Font = font;
					m_InFontChange = false;
				}
				if (!this.m_AutoFont)
				{
					SizeF size = g.MeasureString(this.Text, this.Font);
					// Example: a measured height of 14.7 truncates to 14 and is raised to 20,
					// while 33.2 gives 33. The width stays 20, and MinimumSize is assigned only
					// when the value differs.
					int height = Math.Max(20, (int)size.Height);
					Size min = new Size(20,height);
					if (min != this.MinimumSize)
					{
						this.MinimumSize = new Size(20, height);
					}
				}
				else
				{
					this.MinimumSize = new Size(20, 20);
				}
			}
		}

		bool m_InFontChange;

	}
}
