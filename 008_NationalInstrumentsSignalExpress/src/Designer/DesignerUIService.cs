/*
 * Implements IUIService for the design host. Every dialog and message box is parented to one main
 * form: either the form passed in, or the form that was active when the service was constructed.
 * Component editors and tool windows are not supported, and those methods return false; SetUIDirty
 * does nothing. All three ShowError overloads ignore the exception and message they are given and
 * show the same generic error text from resources.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;
using NationalInstruments.SignalExpress.Plugins.Properties;

namespace NationalInstruments.SignalExpress.Plugins.Designer
{
    public class DesignerUIService : System.Windows.Forms.Design.IUIService
    {
        private Form m_MainForm = null;
        private Hashtable m_Styles = null;

        /// <summary>
        /// Form.ActiveForm is read only once, here, so the owner never changes afterwards; it can
        /// itself be null if no form is active at construction.
        /// </summary>
        public DesignerUIService(System.Windows.Forms.Form mainForm)
        {
            if (mainForm == null)
            {
                m_MainForm = Form.ActiveForm;
            }
            else
            {
                m_MainForm = mainForm;
            }

            // DialogFont and HighlightColor are the Styles keys that designer UI reads through
            // IUIService.Styles. The table is fixed at construction, and callers can modify it
            // because it is returned directly.
            m_Styles = new Hashtable();
            m_Styles.Add("DialogFont", new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Regular));
            m_Styles.Add("HighlightColor", Color.FromArgb(255, 251, 233));
        }

        public bool CanShowComponentEditor(object component)
        {
            return false;
        }

        public IWin32Window GetDialogOwnerWindow()
        {
            return m_MainForm;
        }

        public void SetUIDirty()
        {

        }

        public bool ShowComponentEditor(object component, IWin32Window parent)
        {
            return false;
        }

        public DialogResult ShowDialog(Form form)
        {
            return form.ShowDialog(m_MainForm);
        }

        public void ShowError(Exception ex, string message)
        {
            MessageBox.Show(m_MainForm, Resources.IDS_UNSPECIFIED_ERROR, Resources.IDS_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// An ArgumentOutOfRangeException is dropped silently. Every other exception produces the
        /// generic error box.
        /// </summary>
        public void ShowError(Exception ex)
        {
            if (ex is ArgumentOutOfRangeException)
            {
                return;
            }

            MessageBox.Show(m_MainForm, Resources.IDS_UNSPECIFIED_ERROR, Resources.IDS_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public void ShowError(string message)
        {
            MessageBox.Show(m_MainForm, Resources.IDS_UNSPECIFIED_ERROR, Resources.IDS_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// This overload is the only ShowMessage variant that sets an icon (Information). The
        /// others use MessageBox defaults.
        /// </summary>
        public DialogResult ShowMessage(string message, string caption, MessageBoxButtons buttons)
        {
            return MessageBox.Show(m_MainForm, message, caption, buttons, MessageBoxIcon.Information);
        }

        public void ShowMessage(string message, string caption)
        {
            MessageBox.Show(m_MainForm, message, caption);
        }

        public void ShowMessage(string message)
        {
            MessageBox.Show(m_MainForm, message);
        }

        public bool ShowToolWindow(Guid toolWindow)
        {
            return false;
        }

        public IDictionary Styles
        {
            get { return m_Styles; }
        }
    }
}
