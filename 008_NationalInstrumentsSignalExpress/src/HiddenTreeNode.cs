/*
 * Lets a tree node be taken out of its tree view and later put back in order. Hiding saves the
 * parent node and tree view, then removes the node; unhiding reinserts it before the first sibling
 * with a larger AbsoluteIndex.
 */
using System;
using System.Windows.Forms;

namespace NationalInstruments.SignalExpress.Plugins
{
	public class HiddenTreeNode : TreeNode
	{
		//
		// Class Members
		//
		private HiddenTreeNode m_HiddenParent;
		private bool m_Hidden = false;
		/// <summary>
		/// Sort key used only when the node is reinserted among its siblings.
		/// </summary>
		private long m_AbsoluteIndex;
		private TreeView m_HiddenTreeView;
		
		//
		// Constructor
		//
		public HiddenTreeNode()
		{
			
		}

		//
		// Properties
		//
		public long AbsoluteIndex
		{
			get
			{
				return m_AbsoluteIndex;
			}
			set
			{
				m_AbsoluteIndex = value;
			}
		}
		public HiddenTreeNode HiddenParent
		{
			get
			{
				return m_HiddenParent;
			}
			set
			{
				m_HiddenParent = value;
			}
		}
		public bool Hidden
		{
			get
			{
				return m_Hidden;
			}
			set
			{
				if (m_Hidden != value)
				{
					m_Hidden = value;
					//
					// Remove or Insert into tree view
					//
					if (m_Hidden == true)
					{ 
						// Parent and TreeView are read before Remove, which detaches the node; a
						// null parent means a root node, restored through the saved tree view.
						HiddenParent = Parent as HiddenTreeNode;
						m_HiddenTreeView = TreeView;
						this.Remove();
					}
					else
					{
						bool inserted = false;
                        TreeNodeCollection ParentList;
                        if (HiddenParent == null)
                        {
                            ParentList = m_HiddenTreeView.Nodes;
                        }
                        else
                        {
                            ParentList = HiddenParent.Nodes;
                        }
                        foreach (TreeNode tn in ParentList)
                        {
                            HiddenTreeNode sibling = tn as HiddenTreeNode;
                            // With sibling indexes 1, 3 and 7, a node with index 5 goes before 7.
                            if (sibling.AbsoluteIndex > AbsoluteIndex)
                            {
                                ParentList.Insert(sibling.Index, this);
                                inserted=true;
                                break;
                            }
                        }
                        // No sibling has a larger index, so the node goes last.
                        if (inserted == false)
                        {
                            ParentList.Add(this);
                        }
					}
				}
			}
		}


	}

}
