/*
 * Shows the first signal as large "name: value" text in a FillLabel added to the view. Every
 * signals, info or data change runs UpdateText. UpdateText copies the font settings from the
 * LargeDisplayInfo, rebuilds the text and takes the label's minimum size as the view's own.
 */
using System;
using System.ComponentModel;

namespace NationalInstruments.SignalExpress.Plugins
{
	public class LargeDataView : DataView
	{
		FillLabel m_Text;

		#region Controls & methods
		private System.ComponentModel.IContainer components = null;

		public LargeDataView()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			// Add any initialization after the InitializeComponent() call
			// Add our text label
			m_Text = new FillLabel();
			this.Controls.Add(m_Text);
			// Starting floor only; UpdateText later replaces it with the label's minimum size.
			this.MinimumSize = new System.Drawing.Size(20, 20);
		}

		// Override text property to show the text in the label
		public override string Text
		{
			get { return m_Text.Text; }
			set { m_Text.Text = value; }
		}

		public override DataViewInfo CreateInfo()
		{
			return new LargeDisplayInfo();
		}

		public LargeDisplayInfo MyInfo
		{
			get
			{
				// Null when Info is not a LargeDisplayInfo.
				return this.Info as LargeDisplayInfo;
			}
		}

		protected override void DoSignalsChanged()
		{
			base.DoSignalsChanged();
			UpdateText();
		}

		protected override void DoInfoChanged()
		{
			base.DoInfoChanged();
			UpdateText();
		}

		protected override void DoDataChanged()
		{
			base.DoDataChanged();
			UpdateText();
		}

		private void UpdateText()
		{
			// Each label property is assigned only when it differs, so repeated updates leave
			// unchanged settings alone. The info's fixed font is applied only while automatic
			// sizing is off.
			if (m_Text.AutoFont != MyInfo.AutoSizeText)
				m_Text.AutoFont = MyInfo.AutoSizeText;
			if (!m_Text.AutoFont)
				if (m_Text.Font != MyInfo.Font)
					m_Text.Font = MyInfo.Font;
			// Without a signal, the text is emptied instead.
			if (Info.HasSignal())
			{
				string text = Info.FirstSignalName;
				text += ": ";
				object value = Info.FirstSignalValue;
				string output = value.ToString();
				// Strings and booleans are shown through ToString. Anything else is tried as a
				// number: an int 5 becomes 5.0 and is formatted by NumericFormat in Display state.
				if (!(value is string) && !(value is bool))
				{
					// If the conversion or formatting throws, the ToString text is kept.
					try
					{
						double actualValue = Convert.ToDouble(value);
						output = MyInfo.NumericFormat.FormatValue(null, new NationalInstruments.UI.NumericFormatModeArgs(actualValue, NationalInstruments.UI.NumericFormatState.Display));
					}
					catch (Exception) { }
				}
				text += output;
				if (this.Text != text)
					this.Text = text;
			}
			else
				if (this.Text != String.Empty)
				this.Text = String.Empty;
			// The view's minimum size follows the label's after every update.
			if (this.MinimumSize != m_Text.MinimumSize)
				this.MinimumSize = m_Text.MinimumSize;
		}

		#endregion Controls & methods

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion Component Designer generated code

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// LargeDataView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "LargeDataView";
			this.Size = new System.Drawing.Size(20, 20);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion Component Designer generated code
	}
}
