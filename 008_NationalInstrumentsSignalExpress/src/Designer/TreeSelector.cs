/*
 * Shows a dialog that lists a task's blocks as a tree of their parameters, so the user can pick
 * one parameter whose type matches the designer control's data type. Init must be called before
 * the dialog is shown. It fills the tree through RecurseAddParams, which prunes every branch that
 * has nothing selectable. While the tree is built, the node whose ID equals the initial value is
 * selected. AfterSelect then records the chosen parameter in Value and turns OK on or off, and the
 * caller reads Value after the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using NationalInstruments.SignalExpress.Shared;
using NationalInstruments.SignalExpress.Plugins.Properties;

namespace NationalInstruments.SignalExpress.Plugins.Designer
{
    public class TreeSelector : Form
    {
        /// <summary>
        /// Compared with each parameter's ID while the tree is built, to preselect the matching
        /// node.
        /// </summary>
        private Guid m_CurrentValue = Guid.Empty;
        private mxwProgrammaticParameter m_Value = null;
        private ImxwDesignerControl m_Ctrl = null;
        /// <summary>
        /// These start empty, so the three-argument Init filters only by type and binding state.
        /// </summary>
        private mxwProgrammaticParameterBindingCollection
            m_AllowCollection = new mxwProgrammaticParameterBindingCollection();
        private mxwProgrammaticParameterBindingCollection
            m_DisallowCollection = new mxwProgrammaticParameterBindingCollection();

        Form m_HelpForm = null;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TreeView m_Tree;
        private System.Windows.Forms.Button m_Cancel;
        private System.Windows.Forms.Button m_OK;
        private System.Windows.Forms.Label m_HelpText;

        public TreeSelector()
        {
            InitializeComponent();

            this.Text = Resources.IDS_SELECT_PP;
            m_HelpText.Text = Resources.IDS_SELECT_PP_HELP;
            this.CancelButton = m_Cancel;
            this.AcceptButton = m_OK;
            m_Tree.ImageList = SharedImageList.GlobalImageList;
            m_Tree.StateImageList = SharedImageList.GlobalImageList;
            m_OK.Enabled = false;
            this.ShowIcon = false;

            // Owns the help window and is disposed of in Dispose, because it is not in components.
            m_HelpForm = new Form();
            // Creating the control now shortens the opening time
            // of the help window.
            m_HelpForm.CreateControl();
        }

        public void Init(mxwTask task, ImxwDesignerControl control, Guid initialValue,
            mxwProgrammaticParameterBindingCollection disallowCollection,
            mxwProgrammaticParameterBindingCollection allowCollection)
        {
            // The collections are assigned before the tree is built, because RecurseAddParams
            // reads them for every parameter.
            m_DisallowCollection = disallowCollection;
            m_AllowCollection = allowCollection;
            Init(task, control, initialValue);
        }

        public void Init(mxwTask task, ImxwDesignerControl control, Guid initialValue)
        {
            m_CurrentValue = initialValue;
            m_Ctrl = control;

            foreach (mxwBlock block in task.Blocks)
            {
                // Block nodes get no Tag, so selecting one leaves Value null and OK disabled.
                TreeNode node = m_Tree.Nodes.Add(block.Unknown.ToString(),
                    block.Name, block.ImageIndex);
                node.SelectedImageIndex = block.ImageIndex;

                // Remove the branch if there are no parameters to show
                if (!RecurseAddParams(node, block.Parameters))
                {
                    m_Tree.Nodes.Remove(node);
                }
            }
        }

        protected override void OnHelpButtonClicked(System.ComponentModel.CancelEventArgs e)
        {
            base.OnHelpButtonClicked(e);
            Help.ShowHelp(m_HelpForm, Helpers.HelpDir +
                Helpers.AppendLang("\\expresswb") +
                ".chm", HelpNavigator.Topic, "Bound_Param_Editor.html");
        }

        /// <summary>
        /// Null when nothing is selected or when the selected node is a step. Kept from AfterSelect,
        /// because Mono's tree view drops its selection when the dialog closes.
        /// </summary>
        public mxwProgrammaticParameter Value
        {
            get { return m_Value; }
        }

        /// <summary>
        /// Recurse through all substructures
        /// </summary>
        protected bool RecurseAddParams(TreeNode parent, mxwPPCollection list)
        {
            // Some (expand) nodes should not be removed even though they do not have
            // any children of the proper type. This flag says whether we need to show
            // the node even though it has no children.
            bool showNode = false;

            foreach (mxwProgrammaticParameter pm in list)
            {
                bool paramValid = false;
  
                string paramName = pm.Name;
                // A parameter that has sub-parameters and a string Value is labelled with that
                // string instead of its name.
                if (pm.Value is string && pm.SubParameters.Count > 0)
                {
                    paramName = (string)(pm.Value);
                }

                TreeNode node = parent.Nodes.Add(pm.Unknown.ToString(), paramName, pm.ImageIndex);
                node.SelectedImageIndex = pm.ImageIndex;
                node.Tag = pm;

                paramValid |= RecurseAddParams(node, pm.SubParameters);
                paramValid |= RecurseAddParams(node, pm.GroupedParameters);

                if (pm.Type == m_Ctrl.DataType)
                {
                    if (!pm.IsBound && pm.CanUseInOI)
                    {
                        // If the parameter has already been bound, filter it
                        // out of the list
                        if (!m_Ctrl.BoundParameters.Contains(pm))
                        {
                            paramValid = true;
                        }
                    }
                }

                // Always show some special ones
                if (m_AllowCollection.Contains(pm))
                {
                    paramValid = true;
                }

                // Always hide some special ones.
                if (m_DisallowCollection.Contains(pm))
                {
                    paramValid = false;
                }

                if (!paramValid)
                {
                    // remove the node
                    parent.Nodes.Remove(node);
                }
                else
                {
                    showNode = true;
                    if (pm.ID == m_CurrentValue)
                    {
                        // Setting SelectedNode raises AfterSelect, so Value and OK reflect the
                        // initial value before the dialog opens. An allowed node of another type
                        // can be preselected here, but OK stays disabled for it.
                        m_Tree.SelectedNode = node;
                    }
                }
            }

            return showNode;
        }

        private void m_Tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node != null)
            {
                mxwProgrammaticParameter pm = e.Node.Tag as mxwProgrammaticParameter;
                m_Value = pm;

                // Nodes shown only because they have valid children, or because they are in the
                // allow list, have another type and keep OK disabled.
                if (pm != null && pm.Type == m_Ctrl.DataType)
                {
                    m_OK.Enabled = true;
                }
                else
                {
                    m_OK.Enabled = false;
                }
            }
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
				m_HelpForm.Dispose();
			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// The title and label text set here are replaced by resource strings in the constructor,
        /// which runs after this method.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_Tree = new System.Windows.Forms.TreeView();
            this.m_Cancel = new System.Windows.Forms.Button();
            this.m_OK = new System.Windows.Forms.Button();
            this.m_HelpText = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_Tree
            // 
            this.m_Tree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_Tree.Location = new System.Drawing.Point(12, 30);
            this.m_Tree.Name = "m_Tree";
            this.m_Tree.Size = new System.Drawing.Size(394, 271);
            this.m_Tree.TabIndex = 0;
            this.m_Tree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.m_Tree_AfterSelect);
            // 
            // m_Cancel
            // 
            this.m_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_Cancel.Location = new System.Drawing.Point(331, 312);
            this.m_Cancel.Name = "m_Cancel";
            this.m_Cancel.Size = new System.Drawing.Size(75, 23);
            this.m_Cancel.TabIndex = 1;
            this.m_Cancel.Text = NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_CANCEL;
            this.m_Cancel.UseVisualStyleBackColor = true;
            // 
            // m_OK
            // 
            this.m_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_OK.Location = new System.Drawing.Point(250, 312);
            this.m_OK.Name = "m_OK";
            this.m_OK.Size = new System.Drawing.Size(75, 23);
            this.m_OK.TabIndex = 1;
            this.m_OK.Text = NationalInstruments.SignalExpress.Plugins.Properties.Resources.IDS_OK;
            this.m_OK.UseVisualStyleBackColor = true;
            // 
            // m_HelpText
            // 
            this.m_HelpText.AutoSize = true;
            this.m_HelpText.Location = new System.Drawing.Point(12, 10);
            this.m_HelpText.Name = "m_HelpText";
            this.m_HelpText.Size = new System.Drawing.Size(84, 13);
            this.m_HelpText.TabIndex = 2;
            this.m_HelpText.Text = "Step parameters";
            // 
            // TreeSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(418, 347);
            this.Controls.Add(this.m_HelpText);
            this.Controls.Add(this.m_OK);
            this.Controls.Add(this.m_Cancel);
            this.Controls.Add(this.m_Tree);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TreeSelector";
            this.ShowInTaskbar = false;
            this.Text = "Bound Parameter Editor";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
