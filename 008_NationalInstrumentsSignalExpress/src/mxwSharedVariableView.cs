/*
 * Edits a list of network variable paths and a sample period, raising ApplyEvent when the user
 * changes either and MouseEnterEvent with a control's Name when the pointer enters it. Paths come
 * from the combo box (Add button or Enter) or from the browser dialog, and all pass through doAdd,
 * which skips empty strings and keys already in the list; removal goes through doRemove. The
 * period box is checked while typing, on Validating, Validated, Enter and loss of focus, and
 * m_OldUpdateRateValue holds the last recorded text so ApplyEvent fires only when the text really
 * changes. Clicks on the view, its top-level children and the two labels ask the period label to
 * take focus.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NationalInstruments.NetworkVariable.WindowsForms;
using NationalInstruments.NetworkVariable;
using NationalInstruments.SignalExpress.Shared;
using NationalInstruments.SignalExpress.Plugins.Properties;
using System.IO;

namespace NationalInstruments.SignalExpress.Plugins
{
	public class mxwSharedVariableView : UserControl
    {
        /// <summary>
        /// The string is the hovered control's Name, which the constructor sets to display strings.
        /// </summary>
        public delegate void MouseEnterEventHandler(object sender, string s);
        public event MouseEnterEventHandler MouseEnterEvent;
        /// <summary>
        /// Raised with EventArgs.Empty after a path is added, removed or renamed, or when the
        /// period text differs from the last recorded value.
        /// </summary>
        public event EventHandler ApplyEvent;

        /// <summary>
        /// Text of the period box as last recorded; starts as "0" and is compared with the current
        /// text before ApplyEvent is raised.
        /// </summary>
        private string m_OldUpdateRateValue;
        /// <summary>
        /// Label of the selected item captured before an in-place edit, so the edit raises
        /// ApplyEvent only if the label changed.
        /// </summary>
        private string m_OldNetworkPath;
        /// <summary>
        /// Window handle wrapped by ParentWndHelper as the owner of the browser dialog.
        /// </summary>
        private IntPtr m_ParentWnd;

        public IntPtr ParentWnd
        {
            
            get
            {
                return m_ParentWnd;
            }
            set
            {
                m_ParentWnd = value;
            }
        }

        /// <summary>
        /// The getter rewrites an empty box to "0" as a side effect; other text goes to
        /// double.Parse, which throws on text that never passed validation. The setter also records
        /// the text as the old value, so a value set here raises no ApplyEvent on the next
        /// validation.
        /// </summary>
        public double UpdateRate
        {
              
            get
            {
                if (m_UpdateRateTextbox.Text.Equals(""))
                {
                    m_UpdateRateTextbox.Text = "0";
                    return 0;
                }
                else
                    return double.Parse(m_UpdateRateTextbox.Text);
            }
            set
            {
                m_UpdateRateTextbox.Text = value.ToString();
                m_OldUpdateRateValue = m_UpdateRateTextbox.Text;
            }
        }

        /// <summary>
        /// The getter builds a new list of item texts in display order; the setter replaces the
        /// list view and the combo history and raises no ApplyEvent.
        /// </summary>
        public List<string> NetworkPathList
        {
            get 
            {
                return GetStringListFromListView();
            }
            set 
            { 
                SetListViewFromStringList(value);
            }
        }

        /// <summary>
        /// Empty text becomes "0", text too large to parse becomes double.MaxValue in "R" form, and
        /// unparsable text becomes "0". Example: old value "0", box holds "abc": it is reset to
        /// "0", matches the old value, and no event is raised.
        /// </summary>
        public void validateView()
        {
            if (m_UpdateRateTextbox.Text.Equals(""))
            {
                m_UpdateRateTextbox.Text = "0";
            }
            try
            {
                double d = double.Parse(m_UpdateRateTextbox.Text);
            }
            catch (OverflowException)
            {
                m_UpdateRateTextbox.Text = double.MaxValue.ToString("R");
            }
            catch (FormatException)
            {
                m_UpdateRateTextbox.Text = "0";
            }

            if (!m_UpdateRateTextbox.Text.Equals(m_OldUpdateRateValue))
            {
                if (ApplyEvent != null)
                {
                    ApplyEvent(this, EventArgs.Empty);
                }
            }

            m_OldUpdateRateValue = m_UpdateRateTextbox.Text;
        }

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Created with the components container, so it is disposed along with it.
        /// </summary>
        private NetworkVariableBrowserDialog m_NetworkVariableBrowserDialog;
        private Button m_OpenNetworkBrowserButton;
        private Label m_LocationLabel;
        private GroupBox m_SharedVariableGroupBox;
        private PictureBox m_PictureBox;
        private ComboBox m_LocationComboBox;
        private Button m_AddButton;
        private GroupBox m_StepConfigGroupBox;
        private ListView m_VariablesListView;
        private ColumnHeader m_PathColumn;
        private GroupBox m_PathGroupBox;
        private Button m_RemoveButton;
        private TextBox m_UpdateRateTextbox;
        private Label m_UpdateRateLabel;

        public mxwSharedVariableView()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // The box text and its old value start equal, so a first validation with no edit
            // raises nothing.
            m_UpdateRateTextbox.Text = "0";
            m_OldUpdateRateValue = "0";
            m_OldNetworkPath = ""; 
            SetLocalizedText();

            // These Names replace the designer names and are what Ctrl_MouseEnter reports; the
            // period label and box share one string, as do the list view and path group box.
            m_OpenNetworkBrowserButton.Name = "Browse";
            m_AddButton.Name = "Add";
            m_LocationComboBox.Name = "Network path";
            m_UpdateRateLabel.Name = "Sample period (s)";
            m_UpdateRateTextbox.Name = "Sample period (s)";
            m_VariablesListView.Name = "Network Paths";
            m_PathGroupBox.Name = "Network Paths";
            m_RemoveButton.Name = "Remove path";

            m_LocationComboBox.TextChanged += new EventHandler(m_LocationComboBox_TextChanged);
            m_RemoveButton.MouseEnter += new EventHandler(Ctrl_MouseEnter);
            m_AddButton.MouseEnter += new EventHandler(Ctrl_MouseEnter);
            m_LocationComboBox.MouseEnter += new EventHandler(Ctrl_MouseEnter);
            m_VariablesListView.MouseEnter += new EventHandler(Ctrl_MouseEnter);
            m_OpenNetworkBrowserButton.MouseEnter += new EventHandler(Ctrl_MouseEnter);
            m_UpdateRateTextbox.MouseEnter += new EventHandler(Ctrl_MouseEnter);
            m_UpdateRateLabel.MouseEnter += new EventHandler(Ctrl_MouseEnter);

            // Leaving the period box validates it and may raise ApplyEvent.
            m_UpdateRateTextbox.LostFocus += new EventHandler(m_UpdateRateTextbox_LostFocus);

            // When the user clicks any Control on this view, use the click as a way of notifying the parent to validate.
            foreach (Control c in this.Controls)
            {
                // At this point Controls holds only the four top-level children from
                // InitializeComponent; controls nested in the group boxes are not wired here,
                // which is why the two labels are wired below.
                c.Click += new EventHandler(OnClick);
            }
            m_LocationLabel.Click += new EventHandler(OnClick);
            m_UpdateRateLabel.Click += new EventHandler(OnClick);
            this.Click += new EventHandler(OnClick);
        }
        
        /// <summary>
        /// This can run after the period box's own LostFocus handler; the second run finds the text
        /// equal to the old value and raises nothing.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            validateView();
            base.OnLostFocus(e);
        }


		/// <summary>
		/// Replaces the designer's text with resource strings; the location label and the path
		/// column use the same resource.
		/// </summary>
		private void SetLocalizedText()
		{
			m_LocationLabel.Text = Properties.Resources.IDS_NETWORK_PATH;
			m_SharedVariableGroupBox.Text = Properties.Resources.IDS_SHARED_VAR_GROUPBOX;
			m_AddButton.Text = Properties.Resources.IDS_ADD;
			m_UpdateRateLabel.Text = Properties.Resources.IDS_UPDATE_RATE;
			m_StepConfigGroupBox.Text = Properties.Resources.IDS_STEP_CONFIG;
			m_PathColumn.Text = Properties.Resources.IDS_NETWORK_PATH;
			m_PathGroupBox.Text = Properties.Resources.IDS_NETWORK_PATHS;
			m_RemoveButton.Text = Properties.Resources.IDS_REMOVE_PATH;
			m_OpenNetworkBrowserButton.Text = Properties.Resources.IDS_BROWSE;
		}

        

        private List<string> GetStringListFromListView()
        {
            List<string> theList = new List<string>();
            foreach (ListViewItem item in m_VariablesListView.Items)
            {
                theList.Add(item.Text);
            }
            return theList;
        }

        /// <summary>
        /// The combo history is rebuilt from the same list, in the same order.
        /// </summary>
        private void SetListViewFromStringList(List<string> theList)
        {
            m_VariablesListView.Items.Clear();
            m_LocationComboBox.Items.Clear();
            foreach (string path in theList)
            {
                // The path serves as both key and text; doAdd's duplicate check looks up this key.
                m_VariablesListView.Items.Add(path, path, "");
                m_LocationComboBox.Items.Add(path);
            }
        }

        /// <summary>
        /// The last selected location is saved across Reset so the dialog reopens there. The dialog
        /// is modal and owned by ParentWnd; each chosen location goes through doAdd, so every new
        /// path raises its own ApplyEvent.
        /// </summary>
        private void openNetworkBrowserButton_Click(object sender, EventArgs e)
        {
            try
            {
                string location = m_NetworkVariableBrowserDialog.SelectedLocation;
                m_NetworkVariableBrowserDialog.Reset();
                m_NetworkVariableBrowserDialog.MultipleSelect = true;
                m_NetworkVariableBrowserDialog.SelectedLocation = location;
                DialogResult result = m_NetworkVariableBrowserDialog.ShowDialog(new ParentWndHelper(ParentWnd));

                if (result == DialogResult.OK)
                {
                    foreach (string s in m_NetworkVariableBrowserDialog.SelectedLocations)
                    {
                        doAdd(s);
                    }
                }
            }

            catch (NetworkVariableException)
            {
                // should not throw exception since NVBDialog will prevent users from entering wrong type and not exists
                MessageSink.Sink.DebugFail(this, new Exception("Exception occurred while browsing for network variables."));
            }
        }

        /// <summary>
        /// Puts the path first in the combo list as the most recent; if present it is removed first
        /// so it appears only once, and the combo text is set to it.
        /// </summary>
        private void addRecentPathToComboBox(string path)
        {
            if (m_LocationComboBox.Items.Contains(path))
            {
                m_LocationComboBox.Items.Remove(path);
                m_LocationComboBox.Text = path;
            }
            m_LocationComboBox.Items.Insert(0, path);
        }

        /// <summary>
        /// Example: adding "a" twice: the first call adds the item, puts it first in the history
        /// and raises ApplyEvent; the second finds key "a" and does nothing.
        /// </summary>
        private void doAdd(string path)
        {
            // not sure why one of the items was an empty string...
            if(!path.Equals(""))
            {
                // don't let them add duplicates!  '.Values.Contains' is slow and will
                // only partially solve this problem.  (CAR 96442)
                if (!m_VariablesListView.Items.ContainsKey(path))
                {
                    m_VariablesListView.Items.Add(path, path, "");
                    addRecentPathToComboBox(path);

                    if (ApplyEvent != null)
                    {
                        ApplyEvent(this, EventArgs.Empty);
                    }
                }
            }
        }


        /// <summary>
        /// Raises ApplyEvent once however many items were selected, and not at all with no
        /// selection; the combo history keeps removed paths.
        /// </summary>
        private void doRemove()
        {
            if (m_VariablesListView.SelectedItems.Count > 0)
            {
                foreach (ListViewItem item in m_VariablesListView.SelectedItems)
                {
                    m_VariablesListView.Items.Remove(item);
                }

                if (ApplyEvent != null)
                {
                    ApplyEvent(this, EventArgs.Empty);
                }
            }
        }

        private void removeButton_Click(object sender, EventArgs e)
        {
            doRemove();
        }

        /// <summary>
        /// Runs only when Validating did not cancel, then records the text as the old value whether
        /// or not an event was raised.
        /// </summary>
        private void updateRateTextbox_Validated(object sender, EventArgs e)
        {
            if (!m_UpdateRateTextbox.Text.Equals(m_OldUpdateRateValue))
            {
                // validation errors are handled elsewhere, like in the validating event
                // if the value is still errenous here, will just record it
                if (ApplyEvent != null)
                {
                    ApplyEvent(this, EventArgs.Empty);
                }
            }

            m_OldUpdateRateValue = m_UpdateRateTextbox.Text;
        }

        /// <summary>
        /// Rejects a key when the current text with the key appended at its end fails to parse;
        /// caret position and selection are ignored. Example: "1" plus "." gives "1.", which
        /// parses; "1" plus "a" fails and the key is dropped. Backspace (8) always passes.
        /// </summary>
        private void updateRateTextbox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != 8) // backspace
            {
                try
                {
                    double d = double.Parse(m_UpdateRateTextbox.Text + e.KeyChar);
                }
                catch (OverflowException)
                {
                    e.Handled = true;
                }

                catch (FormatException)
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Validates and asks the label to take focus; focus events that follow find the text
        /// already recorded and raise nothing more.
        /// </summary>
        private void updateRateTextbox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                validateView();
                m_UpdateRateLabel.Focus();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Remove is enabled only while items are selected; with exactly one selected, its path is
        /// copied into the combo box.
        /// </summary>
        private void variablesListView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (m_VariablesListView.SelectedItems.Count > 0)
            {
                m_RemoveButton.Enabled = true; 
                
                if (m_VariablesListView.SelectedItems.Count == 1)
                {
                    m_LocationComboBox.Text = m_VariablesListView.SelectedItems[0].Text;
                }
        }
            else
            {
                m_RemoveButton.Enabled = false;
            }
        }

        /// <summary>
        /// A null Label means the edit was cancelled. Name is set together with Text so the renamed
        /// item's key still matches its path for doAdd's check.
        /// </summary>
        private void variablesListView_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            if (e.Label != null)
            {
                if (!e.Label.Equals(m_OldNetworkPath))
                {
                    m_VariablesListView.SelectedItems[0].Text = e.Label;
                    m_VariablesListView.SelectedItems[0].Name = e.Label;
                    if (ApplyEvent != null)
                    {
                        ApplyEvent(this, EventArgs.Empty);
                    }
                }
            }
        }

        private void variablesListView_BeforeLabelEdit(object sender, LabelEditEventArgs e)
        {
            m_OldNetworkPath = m_VariablesListView.SelectedItems[0].Text;
        }

        private void locationComboBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                doAdd(m_LocationComboBox.Text);
                e.Handled = true;
            }
        }

        private void variablesListView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                doRemove();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Cancelling keeps the invalid or replaced text and stops Validated from running; empty
        /// text becomes "0" without cancelling.
        /// </summary>
        private void updateRateTextbox_Validating(object sender, CancelEventArgs e)
        {
            if (m_UpdateRateTextbox.Text.Equals(""))
            {
                m_UpdateRateTextbox.Text = "0";
            }
            try
            {
                double d = double.Parse(m_UpdateRateTextbox.Text);
            }

            catch (OverflowException)
            {
                m_UpdateRateTextbox.Text = double.MaxValue.ToString("R");
                e.Cancel = true;
                return;
            }

            catch (FormatException)
            {
                e.Cancel = true;
                return;
            }
        }

        private void addButton_Click(object sender, EventArgs e)
        {
            doAdd(m_LocationComboBox.Text);
        }

        /// <summary>
        /// Reports the sender's Name, so the strings set in the constructor decide what listeners
        /// receive.
        /// </summary>
        private void Ctrl_MouseEnter(object sender, EventArgs e)
        {
            Control ctrl = sender as Control;
            if (MouseEnterEvent != null)
            {
                MouseEnterEvent(sender, ctrl.Name);
            }
        }

        /// <summary>
        /// Add starts disabled in the designer and is enabled only while the combo box holds text.
        /// </summary>
        private void m_LocationComboBox_TextChanged(object sender, EventArgs e)
        {
            m_AddButton.Enabled = m_LocationComboBox.Text.Length > 0;
        }
 
        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(mxwSharedVariableView));
            this.m_NetworkVariableBrowserDialog = new NationalInstruments.NetworkVariable.WindowsForms.NetworkVariableBrowserDialog(this.components);
            this.m_OpenNetworkBrowserButton = new System.Windows.Forms.Button();
            this.m_LocationLabel = new System.Windows.Forms.Label();
            this.m_SharedVariableGroupBox = new System.Windows.Forms.GroupBox();
            this.m_AddButton = new System.Windows.Forms.Button();
            this.m_LocationComboBox = new System.Windows.Forms.ComboBox();
            this.m_PictureBox = new System.Windows.Forms.PictureBox();
            this.m_StepConfigGroupBox = new System.Windows.Forms.GroupBox();
            this.m_UpdateRateTextbox = new System.Windows.Forms.TextBox();
            this.m_UpdateRateLabel = new System.Windows.Forms.Label();
            this.m_VariablesListView = new System.Windows.Forms.ListView();
            this.m_PathColumn = new System.Windows.Forms.ColumnHeader();
            this.m_PathGroupBox = new System.Windows.Forms.GroupBox();
            this.m_RemoveButton = new System.Windows.Forms.Button();
            this.m_SharedVariableGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_PictureBox)).BeginInit();
            this.m_StepConfigGroupBox.SuspendLayout();
            this.m_PathGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_NetworkVariableBrowserDialog
            // 
            this.m_NetworkVariableBrowserDialog.MultipleSelect = true;
            // 
            // m_OpenNetworkBrowserButton
            // 
            this.m_OpenNetworkBrowserButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_OpenNetworkBrowserButton.AutoSize = true;
            this.m_OpenNetworkBrowserButton.Location = new System.Drawing.Point(416, 48);
            this.m_OpenNetworkBrowserButton.Name = "m_OpenNetworkBrowserButton";
            this.m_OpenNetworkBrowserButton.Size = new System.Drawing.Size(75, 23);
            this.m_OpenNetworkBrowserButton.TabIndex = 1;
            this.m_OpenNetworkBrowserButton.Text = "Browse";
            this.m_OpenNetworkBrowserButton.UseVisualStyleBackColor = true;
            this.m_OpenNetworkBrowserButton.Click += new System.EventHandler(this.openNetworkBrowserButton_Click);
            // 
            // m_LocationLabel
            // 
            this.m_LocationLabel.AutoSize = true;
            this.m_LocationLabel.Location = new System.Drawing.Point(16, 28);
            this.m_LocationLabel.Name = "m_LocationLabel";
            this.m_LocationLabel.Size = new System.Drawing.Size(146, 13);
            this.m_LocationLabel.TabIndex = 3;
            this.m_LocationLabel.Text = "Network shared variable path";
            // 
            // m_SharedVariableGroupBox
            // 
            this.m_SharedVariableGroupBox.Controls.Add(this.m_AddButton);
            this.m_SharedVariableGroupBox.Controls.Add(this.m_LocationComboBox);
            this.m_SharedVariableGroupBox.Controls.Add(this.m_LocationLabel);
            this.m_SharedVariableGroupBox.Controls.Add(this.m_OpenNetworkBrowserButton);
            this.m_SharedVariableGroupBox.Location = new System.Drawing.Point(13, 104);
            this.m_SharedVariableGroupBox.Name = "m_SharedVariableGroupBox";
            this.m_SharedVariableGroupBox.Size = new System.Drawing.Size(512, 120);
            this.m_SharedVariableGroupBox.TabIndex = 1;
            this.m_SharedVariableGroupBox.TabStop = false;
            this.m_SharedVariableGroupBox.Text = "Network Shared Variables";
            // 
            // m_AddButton
            // 
            this.m_AddButton.Enabled = false;
            this.m_AddButton.Location = new System.Drawing.Point(416, 83);
            this.m_AddButton.Name = "m_AddButton";
            this.m_AddButton.Size = new System.Drawing.Size(75, 23);
            this.m_AddButton.TabIndex = 2;
            this.m_AddButton.Text = "Add";
            this.m_AddButton.UseVisualStyleBackColor = true;
            this.m_AddButton.Click += new System.EventHandler(this.addButton_Click);
            // 
            // m_LocationComboBox
            // 
            this.m_LocationComboBox.FormattingEnabled = true;
            this.m_LocationComboBox.Location = new System.Drawing.Point(17, 49);
            this.m_LocationComboBox.Name = "m_LocationComboBox";
            this.m_LocationComboBox.Size = new System.Drawing.Size(381, 21);
            this.m_LocationComboBox.TabIndex = 0;
            this.m_LocationComboBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.locationComboBox_KeyDown);
            // 
            // m_PictureBox
            // 
            this.m_PictureBox.Image = global::NationalInstruments.SignalExpress.Plugins.Properties.Resources.LV_shared_variable_icon;
            this.m_PictureBox.InitialImage = ((System.Drawing.Image)(resources.GetObject("m_PictureBox.InitialImage")));
            this.m_PictureBox.Location = new System.Drawing.Point(13, 3);
            this.m_PictureBox.Name = "m_PictureBox";
            this.m_PictureBox.Size = new System.Drawing.Size(365, 87);
            this.m_PictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.m_PictureBox.TabIndex = 5;
            this.m_PictureBox.TabStop = false;
            // 
            // m_StepConfigGroupBox
            // 
            this.m_StepConfigGroupBox.Controls.Add(this.m_UpdateRateTextbox);
            this.m_StepConfigGroupBox.Controls.Add(this.m_UpdateRateLabel);
            this.m_StepConfigGroupBox.Location = new System.Drawing.Point(384, 3);
            this.m_StepConfigGroupBox.Name = "m_StepConfigGroupBox";
            this.m_StepConfigGroupBox.Size = new System.Drawing.Size(141, 87);
            this.m_StepConfigGroupBox.TabIndex = 0;
            this.m_StepConfigGroupBox.TabStop = false;
            this.m_StepConfigGroupBox.Text = "Step Configuration";
            // 
            // m_UpdateRateTextbox
            // 
            this.m_UpdateRateTextbox.Location = new System.Drawing.Point(28, 48);
            this.m_UpdateRateTextbox.Name = "m_UpdateRateTextbox";
            this.m_UpdateRateTextbox.Size = new System.Drawing.Size(72, 20);
            this.m_UpdateRateTextbox.TabIndex = 0;
            this.m_UpdateRateTextbox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.m_UpdateRateTextbox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.updateRateTextbox_KeyPress);
            this.m_UpdateRateTextbox.Validated += new System.EventHandler(this.updateRateTextbox_Validated);
            this.m_UpdateRateTextbox.Validating += new System.ComponentModel.CancelEventHandler(this.updateRateTextbox_Validating);
            this.m_UpdateRateTextbox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.updateRateTextbox_KeyDown);
            // 
            // m_UpdateRateLabel
            // 
            this.m_UpdateRateLabel.Location = new System.Drawing.Point(25, 16);
            this.m_UpdateRateLabel.Name = "m_UpdateRateLabel";
            this.m_UpdateRateLabel.Size = new System.Drawing.Size(110, 29);
            this.m_UpdateRateLabel.TabIndex = 0;
            this.m_UpdateRateLabel.Text = "Sample period (s)";
            this.m_UpdateRateLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // m_VariablesListView
            // 
            this.m_VariablesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_PathColumn});
            this.m_VariablesListView.LabelEdit = true;
            this.m_VariablesListView.Location = new System.Drawing.Point(10, 26);
            this.m_VariablesListView.Name = "m_VariablesListView";
            this.m_VariablesListView.Size = new System.Drawing.Size(491, 141);
            this.m_VariablesListView.TabIndex = 0;
            this.m_VariablesListView.UseCompatibleStateImageBehavior = false;
            this.m_VariablesListView.View = System.Windows.Forms.View.Details;
            this.m_VariablesListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.variablesListView_KeyDown);
            this.m_VariablesListView.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.variablesListView_ItemSelectionChanged);
            this.m_VariablesListView.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.variablesListView_AfterLabelEdit);
            this.m_VariablesListView.BeforeLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.variablesListView_BeforeLabelEdit);
            // 
            // m_PathColumn
            // 
            this.m_PathColumn.Text = "Network Path";
            this.m_PathColumn.Width = 353;
            // 
            // m_PathGroupBox
            // 
            this.m_PathGroupBox.Controls.Add(this.m_RemoveButton);
            this.m_PathGroupBox.Controls.Add(this.m_VariablesListView);
            this.m_PathGroupBox.Location = new System.Drawing.Point(13, 230);
            this.m_PathGroupBox.Name = "m_PathGroupBox";
            this.m_PathGroupBox.Size = new System.Drawing.Size(522, 217);
            this.m_PathGroupBox.TabIndex = 2;
            this.m_PathGroupBox.TabStop = false;
            this.m_PathGroupBox.Text = "Network Paths";
            // 
            // m_RemoveButton
            // 
            this.m_RemoveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_RemoveButton.AutoSize = true;
            this.m_RemoveButton.Enabled = false;
            this.m_RemoveButton.Location = new System.Drawing.Point(416, 173);
            this.m_RemoveButton.Name = "m_RemoveButton";
            this.m_RemoveButton.Size = new System.Drawing.Size(83, 25);
            this.m_RemoveButton.TabIndex = 1;
            this.m_RemoveButton.Text = "Remove path";
            this.m_RemoveButton.UseVisualStyleBackColor = true;
            this.m_RemoveButton.Click += new System.EventHandler(this.removeButton_Click);
            // 
            // mxwSharedVariableView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_PathGroupBox);
            this.Controls.Add(this.m_StepConfigGroupBox);
            this.Controls.Add(this.m_PictureBox);
            this.Controls.Add(this.m_SharedVariableGroupBox);
            this.Name = "mxwSharedVariableView";
            this.Size = new System.Drawing.Size(540, 450);
            this.m_SharedVariableGroupBox.ResumeLayout(false);
            this.m_SharedVariableGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_PictureBox)).EndInit();
            this.m_StepConfigGroupBox.ResumeLayout(false);
            this.m_StepConfigGroupBox.PerformLayout();
            this.m_PathGroupBox.ResumeLayout(false);
            this.m_PathGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Attached to clicks on the view, its top-level children and both labels.
        /// </summary>
        private void OnClick(Object sender, EventArgs e)
        {
            // This may cause the TextBox to be in focus and hence visible so that we can call MustValidate on mxwPropertyView
            m_UpdateRateLabel.Focus();
        }

        /// <summary>
        /// Wired in the constructor, apart from the designer's Validating and Validated handlers.
        /// </summary>
        private void m_UpdateRateTextbox_LostFocus(object sender, EventArgs e)
        {
            validateView();
        }
    }
}
