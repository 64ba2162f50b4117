using System;
using System.Windows.Forms;

namespace NationalInstruments.SignalExpress.Plugins
{
	/// <remarks>
	///	I added this class because I wanted the current node to trigger go-to-source actions.
	///	Clicking on the tool button should maintain the current node.  Double-clicking lets
	///	you go to the source item.  TreeView only provides an AfterSelect event.
	///	
	/// I've tried other means of making this work, but this seems to be the best option.
	/// </remarks>
	internal class ErrorViewTreeView : System.Windows.Forms.TreeView
	{
		//
		// Events
		//

		public event TreeViewEventHandler SelectedNodeChanged;

		//
		// Methods
		//

		public new TreeNode SelectedNode
		{
			// Setting through this property raises SelectedNodeChanged even when the node is
			// unchanged, so reselecting the current node still notifies listeners;
			// base.SelectedNode alone would not.
			get { return base.SelectedNode; }
			set
			{
				base.SelectedNode = value;

				if (SelectedNodeChanged != null)
					SelectedNodeChanged(this, new TreeViewEventArgs(value));
			}
		}

		protected override void OnAfterSelect(TreeViewEventArgs e)
		{
			base.OnAfterSelect (e);

			// Routing user selection through the new setter makes mouse and keyboard selection
			// raise SelectedNodeChanged too.
			SelectedNode = e.Node;
		}
	}
}
