/*
 * Hosts one of two tables that fill the control: a hardware property-bag table created in the
 * constructor, or a shared-variable channel view that is created only the first time it is read.
 * GenerateTable keeps every bag it is given and shows only the bags whose root property belongs to
 * the visible view. Switching VisibleViewType swaps the child control and filters the stored bags
 * again. Validate, export and import are sent to whichever table the current view type selects.
 * Set Task, Observer and PropertyGrid before the shared-variable view is first read, because it
 * copies them when it is built.
 */
using NationalInstruments.SignalExpress.Shared;
using NationalInstruments.SignalExpress.Plugins.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NationalInstruments.SignalExpress.Plugins
{
    public class ChannelView : UserControl
    {
        PropertyBagTable m_HWTable;
        SharedVarChannelView m_SharedVarTable;
        mxwTask m_Task;
        /// <summary>
        /// Both view type names come from resources, and views are matched by plain string
        /// equality, so an owning view name equal to one of them is treated as that view.
        /// </summary>
        public static string s_SharedVarType = Resources.IDS_SHARED_VAR_VIEW;
        public static string s_HWViewType = Resources.IDS_HW_VIEW;

        string m_ViewType = s_HWViewType;
        /// <summary>
        /// Holds the list last passed to GenerateTable, by reference rather than as a copy, so that
        /// a later view switch can filter it again.
        /// </summary>
        List<PropertyBag> m_AllBags = new List<PropertyBag>();
        private System.ComponentModel.IContainer components = null;

        public PropertyBagTable HWTable
        {
            get { return m_HWTable; }
        }
        public mxwTask Task
        {
            get { return m_Task; }
            set { m_Task = value; }
        }
        public SharedVarChannelView SharedVarTable
        {
            get
            {
                if (m_SharedVarTable == null)
                {
                    // Built from the current task and observer. The observer is read from the
                    // hardware table, so it is null if none has been assigned yet.
                    m_SharedVarTable = new SharedVarChannelView(m_Task,Observer);
                    m_SharedVarTable.Dock = DockStyle.Fill;
                    m_SharedVarTable.PropertyGrid = PropertyGrid;
                    // Reports the new control to the observer, which happens only once because
                    // later reads return the cached instance.
                    if (Observer != null)
                        Observer.SendObjectCreated(m_SharedVarTable);
                }
                return m_SharedVarTable;
            }
        }

        /// <summary>
        /// Always starts with the hardware and shared-variable entries, then adds each distinct
        /// non-empty owning view name in first-seen order. For example, root owning names "A", "",
        /// "A", "B" give [hardware, shared var, "A", "B"].
        /// </summary>
        public List<string> AvailableViewTypes
        {
            get
            {
                List<string> types = new List<string>();
                types.Add(s_HWViewType);
                types.Add(s_SharedVarType);
                foreach (PropertyBag pb in m_AllBags)
                {
                    PropertySpec ps = pb.GetRootProperty();
                    if (ps != null && ps.OwningViewName != null && ps.OwningViewName.Length > 0)
                    {
                        if (!types.Contains(ps.OwningViewName))
                            types.Add(ps.OwningViewName);
                    }
                }
                return types;
            }
        }
        public string VisibleViewType
        {
            get { return m_ViewType; }
            set 
            {
                // Setting the same value again does nothing, so the bags are not filtered again.
                if (m_ViewType != value)
                {
                    m_ViewType = value;
                    if (m_ViewType == s_SharedVarType)
                    {
                        Controls.Remove(m_HWTable);
                        Controls.Add(SharedVarTable);
                    }
                    else
                    {
                        // Any value other than the shared-variable type, including a custom view
                        // name, shows the hardware table. Reading SharedVarTable here creates the
                        // shared-variable view if it did not exist yet.
                        Controls.Remove(SharedVarTable);
                        Controls.Add(m_HWTable);
                        // Filters the stored bags again for the new view name.
                        GenerateTable(m_AllBags);
                    }
                }
            }
        }

        public DotNetObserver Observer
        {
            // The hardware table holds the observer. The shared-variable view is updated only if
            // it already exists; otherwise it receives the observer when it is created.
            get { return m_HWTable.Observer; }
            set 
            { 
                m_HWTable.Observer = value;
                if (m_SharedVarTable != null)
                {
                    m_SharedVarTable.Observer = value;
                }
            }
        }

        public mxwPropertyGrid PropertyGrid
        {
            get { return m_HWTable.PropertyGrid; }
            set 
            { 
                m_HWTable.PropertyGrid = value;
                if (m_SharedVarTable != null)
                    m_SharedVarTable.PropertyGrid = value;
            }
        }

        /// <summary>
        /// Hides the base Enabled so the inner hardware table is switched as well. A call from a
        /// non-UI thread is run on the UI thread with Invoke, which blocks until it is done.
        /// </summary>
        public new bool Enabled
        {
            get { return base.Enabled; }
            set
            {
                if (value == base.Enabled) return;
                if (InvokeRequired)
                {
                    Invoke((Func)(delegate()
                    {
                        SetEnabled(value);
                    }));
                }
                else
                {
                    SetEnabled(value);
                }
            }
        }

        void SetEnabled(bool value)
        {
            // Only the hardware table is set directly; the shared-variable view has only the base
            // control's enabled state.
            m_HWTable.Enabled = value;
            base.Enabled = value;
        }
        public ChannelView()
        {
            InitializeComponent();
            m_HWTable = new PropertyBagTable();
            m_HWTable.Dock = DockStyle.Fill;
            Controls.Add(m_HWTable);
        }

        public void ValidateState()
        {
            // Always goes through Invoke, so it runs synchronously on the control's thread and
            // needs the window handle to exist.
            Func validateState = new Func(
                () =>
                {
                    if (m_ViewType == s_SharedVarType)
                        SharedVarTable.ValidateState();
                    else
                        m_HWTable.ValidateState();
                });
            Invoke(validateState);
        }
        public void ExportToExcel()
        {
            if (m_ViewType == s_SharedVarType)
                SharedVarTable.ExportToExcel();
            else
                m_HWTable.ExportToExcel();
        }

        public void ImportFromExcel()
        {
            if (m_ViewType == s_SharedVarType)
                SharedVarTable.ImportFromExcel();
            else
                m_HWTable.ImportFromExcel();
        }
        public void GenerateTable(List<PropertyBag> list)
        {
            m_AllBags = list;
            // In the shared-variable view the list is only stored, and it is filtered later when
            // the hardware view is shown again.
            if (m_ViewType == s_SharedVarType)
            {//Nothing do do, shared var view is created on demand
            }
            else
            {
                // filter out property bags for other views
                List<PropertyBag> thisViewBags = new List<PropertyBag>();
                foreach (PropertyBag pb in list)
                {
                    if (ShowInCurrentView(pb.GetRootProperty()))
                    {
                        thisViewBags.Add(pb);
                    }
                }
                m_HWTable.GenerateTable(thisViewBags);
            }
        }

        /// <summary>
        /// Returns false for a null root property. A bag is shown when its owning view name equals
        /// the current view type; in the hardware view, bags with a null or empty owning name are
        /// also shown. For example, an owning name "B" is hidden in the hardware view and shown in
        /// view "B".
        /// </summary>
        bool ShowInCurrentView(PropertySpec ps)
        {
            if (ps == null)
				return false;
            else if (ps.OwningViewName == m_ViewType ||
                (m_ViewType == s_HWViewType && (ps.OwningViewName == null || ps.OwningViewName.Length == 0)))
            {
                return true;
            }
            else
                return false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region " Windows Form Designer generated code "

        /// <summary>
        /// This method is required for Windows Forms designer support
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        /// <summary>
        /// A parameterless delegate used for the Invoke calls.
        /// </summary>
        private delegate void Func();
        #endregion

    }
}
