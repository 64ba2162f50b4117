/*
 * Presents a tab page that edits how a data view formats its numbers. The chosen list row, the
 * digit count and the exponent-in-multiples-of-3 box are turned into a NumericFormatMode and
 * written straight into the view's info object. The constructor picks which of three info types
 * backs the page, and SetupTabPage reads the stored format back into the controls by parsing it
 * into a type name, a digit count and a multiple-of-3 flag. After setup, every change to the list,
 * the digits or the checkbox goes through ResetFormatMode, which rebuilds the format and calls
 * SendChangesForPropertyDialog. The autoscale and min/max controls edit the numeric info's
 * AutoScale and Range directly.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NationalInstruments.UI;

namespace NationalInstruments.SignalExpress.Plugins
{
	/// <summary>
	/// Summary description for NumericFormatTabPage.
	/// </summary>
	public class NumericFormatTabPage : TabPageCommon
	{
        private System.Windows.Forms.ListBox typeListBox;
        /// <summary>
        /// At most one of these three info references is non-null. ResetFormatMode writes to
        /// whichever is set, and the numeric one also decides whether the autoscale and range
        /// controls are shown.
        /// </summary>
        private NumericViewInfo m_NumericViewInfo = null;
        private LargeDisplayInfo m_LargeDisplayViewInfo = null;
        private TableViewInfo m_TableViewInfo = null;
        /// <summary>
        /// Records which info reference the constructor found, so SetupTabPage can read the format
        /// from the matching one.
        /// </summary>
        private enum InfoType { Numeric, Large, Table };
        private InfoType m_InfoType;
        /// <summary>
        /// Working format. SetupTabPage replaces this initial value with the stored format, and
        /// ResetFormatMode keeps the last one it built when the selected row gives no format type.
        /// </summary>
        private NumericFormatMode m_FormatMode = NumericFormatMode.CreateEngineeringMode("s");
        private NumericFormatMode m_TestingFormatMode = NumericFormatMode.CreateEngineeringMode("EE4");
        private System.Windows.Forms.NumericUpDown digitsNumeric;
        private System.Windows.Forms.CheckBox multipleOf3;
        private System.Windows.Forms.CheckBox autoscale;
        private NationalInstruments.UI.WindowsForms.NumericEdit maxVal;
        private NationalInstruments.UI.WindowsForms.NumericEdit minVal;
        private System.Windows.Forms.Label minValLabel;
        private System.Windows.Forms.Label maxValLabel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label digitsStyleLabel;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent must run first because the later steps touch controls it creates.
        /// </summary>
        public NumericFormatTabPage(DataView dataView)
        {
            InitializeComponent();

            m_HelpHTML = "Display_FormPrec_DB.html";
            m_DataView = dataView;
            
            // The checks run in this order and the first match wins. A null Info or any other type
            // reaches the throw below, so the page cannot be built for such a view.
            if (dataView.Info as NumericViewInfo != null)
            {
                m_NumericViewInfo = dataView.Info as NumericViewInfo;
                m_InfoType = InfoType.Numeric;
            }
            else if (dataView.Info as LargeDisplayInfo != null)
            {
                m_LargeDisplayViewInfo = dataView.Info as LargeDisplayInfo;
                m_InfoType = InfoType.Large;
            }
            else if (dataView.Info as TableViewInfo != null)
            {
                m_TableViewInfo = dataView.Info as TableViewInfo;
                m_InfoType = InfoType.Table;
            }
            else
            {
                throw new Exception("NumericFormatTabPage constructor has invalid dataView.Info detection");
            }
            
            // DrawItem is raised only when DrawMode is not Normal. The separator and greyed rows
            // depend on typeListBox_DrawItem.
            typeListBox.DrawMode = DrawMode.OwnerDrawFixed;

            // Setup runs last, after DrawMode is set and the info reference is chosen, because the
            // selection it makes raises handlers that read both.
            SetupTabPage();
        }

        /// <summary>
        /// Fills the list rows and copies the stored settings into the controls. Setting
        /// digitsNumeric.Value, multipleOf3.Checked and typeListBox.SelectedIndex raises their
        /// change handlers whenever the value differs, so ResetFormatMode can run during setup and
        /// write the format back.
        /// </summary>
        private void SetupTabPage()
        {
            // Stays true until the end of this method, so it covers every control change made
            // here.
            m_InSetup = true;
            multipleOf3.Text = Properties.Resources.IDS_PROPDLG_EXPIN3;
            autoscale.Text = Properties.Resources.IDS_PROPDLG_AUTOSCALE;
            minValLabel.Text = Properties.Resources.IDS_PROPDLG_MINVALUE;
            maxValLabel.Text = Properties.Resources.IDS_PROPDLG_MAXVALUE;
            // Row indices are used directly elsewhere: 0 floating point, 1 scientific/engineering,
            // 2 automatic, 3 SI, 4 separator, 5 hex, 6 octal, 7 binary, 8 separator, 9 absolute
            // time. Moving a row means updating SetupTabPage, both index switches and
            // typeListBox_DrawItem.
            typeListBox.Items.Add(Properties.Resources.IDS_PROPDLG_FLOATINGPOINT);
            typeListBox.Items.Add(Properties.Resources.IDS_PROPDLG_SCIENTIFIC);
            typeListBox.Items.Add(Properties.Resources.IDS_PROPDLG_AUTOMATIC);
            typeListBox.Items.Add(Properties.Resources.IDS_PROPDLG_SINOTATION);
            typeListBox.Items.Add(String.Empty);
            typeListBox.Items.Add(Properties.Resources.IDS_PROPDLG_HEXADECIMAL);
            typeListBox.Items.Add(Properties.Resources.IDS_PROPDLG_OCTAL);
            typeListBox.Items.Add(Properties.Resources.IDS_PROPDLG_BINARY);
            typeListBox.Items.Add(String.Empty);
            typeListBox.Items.Add(Properties.Resources.IDS_PROPDLG_ABSOLUTETIME);     

            // Autoscale and min/max apply only to NumericViewInfo. For the other types they are
            // hidden, which keeps their handlers unreachable when m_NumericViewInfo is null.
            if (m_NumericViewInfo != null)
            {
                //Auto-scale check box
                autoscale.Checked = m_NumericViewInfo.AutoScale;
                if (autoscale.Checked)
                {
                    maxVal.Enabled = false;
                    maxValLabel.Enabled = false;
                    minVal.Enabled = false;
                    minValLabel.Enabled = false;
                }
                else 
                {
                    maxVal.Enabled = true;
                    maxValLabel.Enabled = true;
                    minVal.Enabled = true;
                    minValLabel.Enabled = true;
                }
                //Maximum Value
                maxVal.Value = m_NumericViewInfo.Range.Maximum;                    
                //Minimum Value
                minVal.Value = m_NumericViewInfo.Range.Minimum;
            }
            else
            {
                autoscale.Hide();
                maxVal.Hide();
                maxValLabel.Hide();
                minVal.Hide();
                minValLabel.Hide();
            }
            
            // Reset the internal format
            switch (m_InfoType)
            {
                case InfoType.Numeric:
                    // Only the reference matching m_InfoType is non-null, so each case reads an
                    // object that is set.
                    m_FormatMode = m_NumericViewInfo.NumericFormat;
                    break;
                case InfoType.Large:
                    m_FormatMode = m_LargeDisplayViewInfo.NumericFormat;
                    break;
                case InfoType.Table:
                    m_FormatMode = m_TableViewInfo.NumericFormat;
                    break;
            }
            
            string formatType = "";
            bool multipleThree = true;
            decimal numDigits = 0;

            // The out values replace the defaults above. formatType picks the list row below,
            // numDigits goes to the digits box, and multipleThree decides between the engineering
            // row and the SI row.
            DataViewInfo.ParseNumericFormatMode(m_FormatMode, out formatType, out numDigits, out multipleThree);
            digitsNumeric.Value = numDigits;
            // A false flag leaves the box in its designer state, disabled and unchecked. Selecting
            // row 1 below enables it again.
            if (multipleThree)
            {
                multipleOf3.Enabled = true;
                multipleOf3.Checked = true;
            }
            // A type name not listed here leaves the list selection untouched.
            switch (formatType)
            {
                case "BinaryMode":
                    // Binary
                    typeListBox.SelectedIndex = 7; 
                    break;
                // For example, an engineering format with the flag set selects row 1 with the box
                // checked, and ResetFormatMode rebuilds EngineeringMode from that. With the flag
                // clear it selects row 3, where the box is disabled, so the rebuilt format also
                // has the flag false.
                case "EngineeringMode":
                    if (multipleThree)
                    {
                        typeListBox.SelectedIndex = 1; 
                        //Engineering
                    }
                    else
                    {
                        typeListBox.SelectedIndex = 3; 
                        // SI notation
                    }
                    break;
                case "GenericFormatMode":
                     // Generic
                    typeListBox.SelectedIndex = 2; 
                    break;
                case "ScientificMode":
                      // Scientific
                    typeListBox.SelectedIndex = 1; 
                    break; 
                case "SimpleDoubleMode":
                     // Floating point
                    typeListBox.SelectedIndex = 0; 
                    break;
                case "HexadecimalMode":
                     // Hex
                    typeListBox.SelectedIndex = 5; 
                    break;
            }
            m_InSetup = false;
        }

        /// <summary>
        /// Adjusts the controls for the chosen row, moves the selection off rows that cannot be
        /// chosen, then rebuilds the format. Rows 0 to 3 label the digits box as precision, and hex
        /// and binary label it as padding.
        /// </summary>
        private void typeListBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ListControl listBox = sender as ListControl;
            if (listBox != null)
            {
                switch (listBox.SelectedIndex)
                {
                    case 0: // Floating point
                        multipleOf3.Enabled = false;
                        digitsStyleLabel.Text = Properties.Resources.IDS_PROPDLG_DIGITSOFPRECISION;
                        break;
                    case 1: // Scientific
                        multipleOf3.Enabled = true;
                        digitsStyleLabel.Text = Properties.Resources.IDS_PROPDLG_DIGITSOFPRECISION;
                        break;
                    case 2: // Auto
                        multipleOf3.Enabled = false;
                        digitsStyleLabel.Text = Properties.Resources.IDS_PROPDLG_DIGITSOFPRECISION;
                        break;
                    case 3: // SI notation
                        multipleOf3.Enabled = false;
                        digitsStyleLabel.Text = Properties.Resources.IDS_PROPDLG_DIGITSOFPRECISION;
                        break;
                    // Selecting separator row 4 moves the selection to hex row 5. That assignment
                    // raises this handler again for row 5, which updates the controls and calls
                    // ResetFormatMode. This call then finishes and calls ResetFormatMode once more
                    // with the same row.
                    case 4:
                    case 5: // Hex
                        if (listBox.SelectedIndex == 4)
                        {
                            listBox.SelectedIndex = listBox.SelectedIndex + 1;
                        }
                        multipleOf3.Enabled = false;
                        digitsStyleLabel.Text = Properties.Resources.IDS_PROPDLG_PADDING;
                        break;
                    // Row 6 is drawn greyed and is moved to row 7. The nested event for row 7 sets
                    // the controls.
                    case 6:
                        listBox.SelectedIndex = 7;
                        break;
                    case 7: // Binary
                        multipleOf3.Enabled = false;
                        digitsStyleLabel.Text = Properties.Resources.IDS_PROPDLG_PADDING;
                        break;
                    // Separator row 8 and greyed row 9 are likewise moved to row 7.
                    case 8:
                    case 9:
                        listBox.SelectedIndex = 7;
                        break;
                }
                ResetFormatMode();
            }
        }

        /// <summary>
        /// Maps the selected row to a format type name. When there is one, it builds a new format
        /// from that name, the digits value and the multiple-of-3 flag. It then stores the format
        /// in the active info and notifies the dialog.
        /// </summary>
        private void ResetFormatMode()
        {
            string formatType = "";

            switch (typeListBox.SelectedIndex)
            {
                case 0:                                                      // Floating point
                    formatType = "SimpleDoubleMode";
                    break;
                // Row 1 is the only row that enables multipleOf3, so it is the only row where the
                // box state changes the result.
                case 1:                                                      // Engineering or Scientific
                    if (multipleOf3.Checked)
                    {
                        formatType = "EngineeringMode";                      // Engineering
                    }
                    else
                    {
                        formatType = "ScientificMode";                       // Scientific
                    }
                    break;
                case 2:                                                      // Auto
                    formatType = "GenericFormatMode";
                    break;
                case 3:                                                      // SI notation
                    formatType = "EngineeringMode";
                    break;
                case 4:                                                      // Not an option 
                    break;
                case 5:                                                      // Hexadecimal
                    formatType = "HexadecimalMode";
                    break;
                case 6:                                                      // Not an option    
                    break;
                case 7:                                                      // Binary
                    formatType = "BinaryMode";
                    break;
                case 8:                                                      // Not an option
                    break;
                case 9:                                                      // Not an option
                    break;
            }

            // Rows 4, 6, 8 and 9, and the case of no selection, leave formatType empty, so the
            // previous m_FormatMode is written back unchanged.
            if (formatType != "")
            {
               // The flag counts only while the box is enabled, so a checked box left over from
               // row 1 does not affect other rows.
               m_FormatMode = DataViewInfo.CreateFormatMode(formatType, digitsNumeric.Value, (multipleOf3.Checked && multipleOf3.Enabled));
            }

            if (m_NumericViewInfo != null)
            {
                m_NumericViewInfo.NumericFormat = m_FormatMode;
            }
            else if (m_LargeDisplayViewInfo != null)
            {
                m_LargeDisplayViewInfo.NumericFormat = m_FormatMode;
            }
            else if (m_TableViewInfo != null)
            {
                m_TableViewInfo.NumericFormat = m_FormatMode;
            }
            // Called even when the format was not rebuilt.
            SendChangesForPropertyDialog();
        }

        private void digitsNumeric_ValueChanged(object sender, System.EventArgs e)
        {
            ResetFormatMode();
        }

        private void multipleOf3_CheckedChanged(object sender, System.EventArgs e)
        {
            ResetFormatMode();
        }

        private void uppercase_CheckedChanged(object sender, System.EventArgs e)
        {
            ResetFormatMode();
        }

        /// <summary>
        /// Reached only when m_NumericViewInfo is set, because the box is hidden otherwise.
        /// SetupTabPage raises this when the stored AutoScale is true; the info already matches
        /// then, so nothing is sent.
        /// </summary>
        private void autoscale_CheckedChanged(object sender, System.EventArgs e)
        {
            if (m_NumericViewInfo.AutoScale != autoscale.Checked)
            {
                m_NumericViewInfo.AutoScale = autoscale.Checked;
                SendChangesForPropertyDialog(); //only want to do this if there was an actual change
            }

            //update the displayed controls
            if (autoscale.Checked)
            {
                maxVal.Enabled = false;
                maxValLabel.Enabled = false;
                minVal.Enabled = false;
                minValLabel.Enabled = false;
            }
            else
            {
                maxVal.Enabled = true;
                maxValLabel.Enabled = true;
                minVal.Enabled = true;
                minValLabel.Enabled = true;
                // initialize the min/max values
                maxVal.Value = m_NumericViewInfo.Range.Maximum;
                minVal.Value = m_NumericViewInfo.Range.Minimum;
            }
        }

        /// <summary>
        /// Both range handlers build the range from the two boxes together, so a change to either
        /// one sends the full current pair. Both boxes are hidden unless m_NumericViewInfo is set.
        /// </summary>
        private void minVal_AfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            m_NumericViewInfo.Range = new NationalInstruments.UI.Range(minVal.Value, maxVal.Value);
            SendChangesForPropertyDialog();
        }

        private void maxVal_AfterChangeValue(object sender, AfterChangeNumericValueEventArgs e)
        {
            m_NumericViewInfo.Range = new NationalInstruments.UI.Range(minVal.Value, maxVal.Value);
            SendChangesForPropertyDialog();
        }

        /// <summary>
        /// Draws each row itself. Separator rows 4 and 8 get a horizontal line across the middle of
        /// the row, rows 6 and 9 get grey text, and every other row uses the normal text color plus
        /// a focus rectangle.
        /// </summary>
        private void typeListBox_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            e.DrawBackground();
            Brush brush;

            switch (e.Index)
            {
                case 4:
                case 8:
                    brush = new SolidBrush(SystemColors.InactiveCaption);
                    // For example, a row 16 pixels high at Y 32 gets its line at Y 40.
                    Point start = new Point(e.Bounds.X, e.Bounds.Y + e.Bounds.Height / 2);
                    Point end = new Point(e.Bounds.X + e.Bounds.Size.Width, e.Bounds.Y + e.Bounds.Height / 2);
                    using (Pen pen = new Pen(brush))
                        e.Graphics.DrawLine(pen, start, end);
                    break;
                case 6:
                case 9:
                    brush = new SolidBrush(SystemColors.InactiveCaption);
                    break;
                default:
                    brush = new SolidBrush(e.ForeColor);
                    e.DrawFocusRectangle();
                    break;
            }

            // Separator rows hold empty strings, so only the line shows for them.
            e.Graphics.DrawString(typeListBox.Items[e.Index].ToString(), e.Font, brush, e.Bounds, StringFormat.GenericDefault);
            // Each call creates its own brush and disposes it here.
            brush.Dispose();
        }

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.typeListBox = new System.Windows.Forms.ListBox();
            this.digitsNumeric = new System.Windows.Forms.NumericUpDown();
            this.multipleOf3 = new System.Windows.Forms.CheckBox();
            this.autoscale = new System.Windows.Forms.CheckBox();
            this.maxVal = new NationalInstruments.UI.WindowsForms.NumericEdit();
            this.minVal = new NationalInstruments.UI.WindowsForms.NumericEdit();
            this.minValLabel = new System.Windows.Forms.Label();
            this.maxValLabel = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.digitsStyleLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.digitsNumeric)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxVal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minVal)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // typeListBox
            // 
            this.typeListBox.FormattingEnabled = true;
            this.typeListBox.Location = new System.Drawing.Point(17, 41);
            this.typeListBox.Name = "typeListBox";
            this.typeListBox.Size = new System.Drawing.Size(154, 147);
            this.typeListBox.TabIndex = 0;
            this.typeListBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.typeListBox_DrawItem);
            this.typeListBox.SelectedIndexChanged += new System.EventHandler(this.typeListBox_SelectedIndexChanged);
            // 
            // digitsNumeric
            // 
            this.digitsNumeric.Location = new System.Drawing.Point(184, 41);
            this.digitsNumeric.Name = "digitsNumeric";
            this.digitsNumeric.Size = new System.Drawing.Size(47, 20);
            this.digitsNumeric.TabIndex = 1;
            this.digitsNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.digitsNumeric.ValueChanged += new System.EventHandler(this.digitsNumeric_ValueChanged);
            // 
            // multipleOf3
            // 
            this.multipleOf3.AutoSize = true;
            this.multipleOf3.Enabled = false;
            this.multipleOf3.Location = new System.Drawing.Point(184, 73);
            this.multipleOf3.Name = "multipleOf3";
            this.multipleOf3.Size = new System.Drawing.Size(119, 17);
            this.multipleOf3.TabIndex = 14;
            this.multipleOf3.Text = "Exp in multiples of 3";
            this.multipleOf3.UseVisualStyleBackColor = true;
            this.multipleOf3.CheckedChanged += new System.EventHandler(this.multipleOf3_CheckedChanged);
            // 
            // autoscale
            // 
            this.autoscale.AutoSize = true;
            this.autoscale.Location = new System.Drawing.Point(184, 97);
            this.autoscale.Name = "autoscale";
            this.autoscale.Size = new System.Drawing.Size(73, 17);
            this.autoscale.TabIndex = 15;
            this.autoscale.Text = "Autoscale";
            this.autoscale.UseVisualStyleBackColor = true;
            this.autoscale.CheckedChanged += new System.EventHandler(this.autoscale_CheckedChanged);
            // 
            // maxVal
            // 
            this.maxVal.Enabled = false;
            this.maxVal.Location = new System.Drawing.Point(288, 134);
            this.maxVal.Name = "maxVal";
            this.maxVal.Size = new System.Drawing.Size(55, 20);
            this.maxVal.TabIndex = 16;
            this.maxVal.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.maxVal_AfterChangeValue);
            // 
            // minVal
            // 
            this.minVal.Enabled = false;
            this.minVal.Location = new System.Drawing.Point(218, 134);
            this.minVal.Name = "minVal";
            this.minVal.Size = new System.Drawing.Size(55, 20);
            this.minVal.TabIndex = 16;
            this.minVal.AfterChangeValue += new NationalInstruments.UI.AfterChangeNumericValueEventHandler(this.minVal_AfterChangeValue);
            // 
            // minValLabel
            // 
            this.minValLabel.AutoSize = true;
            this.minValLabel.Enabled = false;
            this.minValLabel.Location = new System.Drawing.Point(215, 117);
            this.minValLabel.Name = "minValLabel";
            this.minValLabel.Size = new System.Drawing.Size(42, 13);
            this.minValLabel.TabIndex = 17;
            this.minValLabel.Text = "Min Val";
            // 
            // maxValLabel
            // 
            this.maxValLabel.AutoSize = true;
            this.maxValLabel.Enabled = false;
            this.maxValLabel.Location = new System.Drawing.Point(285, 117);
            this.maxValLabel.Name = "maxValLabel";
            this.maxValLabel.Size = new System.Drawing.Size(45, 13);
            this.maxValLabel.TabIndex = 18;
            this.maxValLabel.Text = "Max Val";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.digitsStyleLabel);
            this.groupBox1.Controls.Add(this.maxValLabel);
            this.groupBox1.Controls.Add(this.minValLabel);
            this.groupBox1.Controls.Add(this.minVal);
            this.groupBox1.Controls.Add(this.maxVal);
            this.groupBox1.Controls.Add(this.autoscale);
            this.groupBox1.Controls.Add(this.multipleOf3);
            this.groupBox1.Controls.Add(this.digitsNumeric);
            this.groupBox1.Controls.Add(this.typeListBox);
            this.groupBox1.Location = new System.Drawing.Point(16, 24);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(430, 282);
            this.groupBox1.TabIndex = 29;
            this.groupBox1.TabStop = false;
            // 
            // digitsStyleLabel
            // 
            this.digitsStyleLabel.AutoSize = true;
            this.digitsStyleLabel.Location = new System.Drawing.Point(237, 43);
            this.digitsStyleLabel.Name = "digitsStyleLabel";
            this.digitsStyleLabel.Size = new System.Drawing.Size(101, 13);
            this.digitsStyleLabel.TabIndex = 19;
            this.digitsStyleLabel.Text = "<-- thingy desciption";
            // 
            // NumericFormatTabPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.groupBox1);
            this.Name = "NumericFormatTabPage";
            this.Size = new System.Drawing.Size(456, 347);
            ((System.ComponentModel.ISupportInitialize)(this.digitsNumeric)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxVal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minVal)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion
	}
}
