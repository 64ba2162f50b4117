// Stand-in for the outside explorer-bar control (Infragistics.Win.UltraWinExplorerBar), which can't be had
// here: a plain TreeView of groups and their items. Clicking an item checks it (one checked item a group)
// and raises ItemClick; dragging an item with the mouse raises ItemDragging.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// In the Toolbox style only the selected group stays expanded.
	/// </summary>
	public enum UltraExplorerBarStyle
	{
		ExplorerBar,
		Toolbox,
	}

	public delegate void ItemClickEventHandler(object sender, ItemEventArgs e);
	public delegate void ItemDraggingEventHandler(object sender, CancelableItemEventArgs e);

	public class ItemEventArgs : EventArgs
	{
		UltraExplorerBarItem m_Item;

		public ItemEventArgs(UltraExplorerBarItem item)
		{
			m_Item = item;
		}

		public UltraExplorerBarItem Item { get { return m_Item; } }
	}

	public class CancelableItemEventArgs : CancelEventArgs
	{
		UltraExplorerBarItem m_Item;

		public CancelableItemEventArgs(UltraExplorerBarItem item)
		{
			m_Item = item;
		}

		public UltraExplorerBarItem Item { get { return m_Item; } }
	}

	public class UltraExplorerBar : Control, ISupportInitialize
	{
		TreeView m_Tree = new TreeView();
		UltraExplorerBarGroupsCollection m_Groups;
		UltraExplorerBarGroup m_SelectedGroup;
		UltraExplorerBarStyle m_Style;
		bool m_ShowDefaultContextMenu = true;

		public event ItemClickEventHandler ItemClick;
		public event ItemDraggingEventHandler ItemDragging;

		public UltraExplorerBar()
		{
			m_Groups = new UltraExplorerBarGroupsCollection(this);
			m_Tree.Dock = DockStyle.Fill;
			m_Tree.HideSelection = false;
			m_Tree.ImageList = new ImageList();
			m_Tree.ImageList.ColorDepth = ColorDepth.Depth32Bit;
			// Index 0 stays blank for the groups and the items without an image.
			m_Tree.ImageList.Images.Add(new Bitmap(16, 16));
			m_Tree.AfterSelect += new TreeViewEventHandler(m_Tree_AfterSelect);
			m_Tree.NodeMouseClick += new TreeNodeMouseClickEventHandler(m_Tree_NodeMouseClick);
			m_Tree.ItemDrag += new ItemDragEventHandler(m_Tree_ItemDrag);
			Controls.Add(m_Tree);
		}

		internal TreeView Tree { get { return m_Tree; } }

		public UltraExplorerBarStyle Style
		{
			get { return m_Style; }
			set { m_Style = value; SelectedGroup = m_SelectedGroup; }
		}

		/// <summary>
		/// Kept only: this stand-in has no context menu of its own.
		/// </summary>
		public bool ShowDefaultContextMenu
		{
			get { return m_ShowDefaultContextMenu; }
			set { m_ShowDefaultContextMenu = value; }
		}

		public UltraExplorerBarGroupsCollection Groups { get { return m_Groups; } }

		/// <summary>
		/// The first group added, until another is set or one of its items is clicked.
		/// </summary>
		public UltraExplorerBarGroup SelectedGroup
		{
			get { return m_SelectedGroup; }
			set
			{
				m_SelectedGroup = value;
				if (value == null)
					return;
				value.Node.Expand();
				if (m_Style == UltraExplorerBarStyle.Toolbox)
				{
					foreach (TreeNode node in m_Tree.Nodes)
						if (node != value.Node)
							node.Collapse();
				}
			}
		}

		public void BeginInit()
		{
			SuspendLayout();
		}

		public void EndInit()
		{
			ResumeLayout();
		}

		void m_Tree_AfterSelect(object sender, TreeViewEventArgs e)
		{
			UltraExplorerBarItem item = e.Node.Tag as UltraExplorerBarItem;
			if (item != null)
				Check(item);
		}

		void Check(UltraExplorerBarItem item)
		{
			item.Checked = true;
			if (m_SelectedGroup != item.Group)
				SelectedGroup = item.Group;
		}

		void m_Tree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			UltraExplorerBarItem item = e.Node.Tag as UltraExplorerBarItem;
			if (e.Button != MouseButtons.Left)
				return;
			if (item == null)
				SelectedGroup = (UltraExplorerBarGroup)e.Node.Tag;
			else
			{
				Check(item);
				if (ItemClick != null)
					ItemClick(this, new ItemEventArgs(item));
			}
		}

		void m_Tree_ItemDrag(object sender, ItemDragEventArgs e)
		{
			UltraExplorerBarItem item = ((TreeNode)e.Item).Tag as UltraExplorerBarItem;
			// Cancel, if a handler sets it, is never read after this call, so in this stub it
			// stops nothing. In Infragistics, cancelling ItemDragging keeps the item from being
			// dragged.
			if (item != null && ItemDragging != null)
				ItemDragging(this, new CancelableItemEventArgs(item));
		}
	}

	public class UltraExplorerBarGroupsCollection
	{
		UltraExplorerBar m_Bar;
		List<UltraExplorerBarGroup> m_Groups = new List<UltraExplorerBarGroup>();

		internal UltraExplorerBarGroupsCollection(UltraExplorerBar bar)
		{
			m_Bar = bar;
		}

		/// <summary>
		/// Throws when the key is taken.
		/// </summary>
		public UltraExplorerBarGroup Add(string key, string text)
		{
			if (IndexOf(key) != -1)
				throw new ArgumentException("A group with the key '" + key + "' exists already.");
			UltraExplorerBarGroup group = new UltraExplorerBarGroup(m_Bar, key, text);
			m_Groups.Add(group);
			if (m_Bar.SelectedGroup == null)
				m_Bar.SelectedGroup = group;
			return group;
		}

		public int IndexOf(string key)
		{
			return m_Groups.FindIndex(delegate(UltraExplorerBarGroup g) { return g.Key == key; });
		}

		public UltraExplorerBarGroup this[string key]
		{
			get
			{
				int index = IndexOf(key);
				if (index == -1)
					throw new KeyNotFoundException("No group has the key '" + key + "'.");
				return m_Groups[index];
			}
		}
	}

	public class UltraExplorerBarGroup
	{
		UltraExplorerBar m_Bar;
		string m_Key;
		TreeNode m_Node;
		UltraExplorerBarItemsCollection m_Items;
		internal UltraExplorerBarItem m_CheckedItem;

		internal UltraExplorerBarGroup(UltraExplorerBar bar, string key, string text)
		{
			m_Bar = bar;
			m_Key = key;
			m_Node = bar.Tree.Nodes.Add(text);
			m_Node.Tag = this;
			m_Items = new UltraExplorerBarItemsCollection(this);
		}

		internal UltraExplorerBar Bar { get { return m_Bar; } }
		internal TreeNode Node { get { return m_Node; } }
		public string Key { get { return m_Key; } }

		public string Text
		{
			get { return m_Node.Text; }
			set { m_Node.Text = value; }
		}

		public UltraExplorerBarItemsCollection Items { get { return m_Items; } }

		/// <summary>
		/// The item last checked in this group, or null once it is unchecked.
		/// </summary>
		public UltraExplorerBarItem CheckedItem { get { return m_CheckedItem; } }
	}

	public class UltraExplorerBarItemsCollection
	{
		UltraExplorerBarGroup m_Group;
		List<UltraExplorerBarItem> m_Items = new List<UltraExplorerBarItem>();

		internal UltraExplorerBarItemsCollection(UltraExplorerBarGroup group)
		{
			m_Group = group;
		}

		public UltraExplorerBarItem Add(string key, string text)
		{
			if (m_Items.Exists(delegate(UltraExplorerBarItem i) { return i.Key == key; }))
				throw new ArgumentException("An item with the key '" + key + "' exists already.");
			UltraExplorerBarItem item = new UltraExplorerBarItem(m_Group, key, text);
			m_Items.Add(item);
			return item;
		}
	}

	public class UltraExplorerBarItem
	{
		UltraExplorerBarGroup m_Group;
		string m_Key;
		TreeNode m_Node;
		object m_Tag;
		UltraExplorerBarItemSettings m_Settings = new UltraExplorerBarItemSettings();

		internal UltraExplorerBarItem(UltraExplorerBarGroup group, string key, string text)
		{
			m_Group = group;
			m_Key = key;
			m_Node = group.Node.Nodes.Add(text);
			m_Node.Tag = this;
			m_Settings.AppearancesSmall.Appearance.Changed += new EventHandler(Appearance_Changed);
		}

		internal UltraExplorerBarGroup Group { get { return m_Group; } }
		public string Key { get { return m_Key; } }

		public string Text
		{
			get { return m_Node.Text; }
			set { m_Node.Text = value; }
		}

		public object Tag
		{
			get { return m_Tag; }
			set { m_Tag = value; }
		}

		public UltraExplorerBarItemSettings Settings { get { return m_Settings; } }

		/// <summary>
		/// Checking an item unchecks the group's other item and selects it in the tree; unchecking
		/// clears the tree's selection.
		/// </summary>
		public bool Checked
		{
			get { return m_Group.m_CheckedItem == this; }
			set
			{
				TreeView tree = m_Group.Bar.Tree;
				if (value)
				{
					m_Group.m_CheckedItem = this;
					if (tree.SelectedNode != m_Node)
						tree.SelectedNode = m_Node;
				}
				else if (Checked)
				{
					m_Group.m_CheckedItem = null;
					if (tree.SelectedNode == m_Node)
						tree.SelectedNode = null;
				}
			}
		}

		void Appearance_Changed(object sender, EventArgs e)
		{
			Image image = m_Settings.AppearancesSmall.Appearance.Image;
			ImageList images = m_Group.Bar.Tree.ImageList;
			string imageKey = m_Group.Key + "\\" + m_Key;
			images.Images.RemoveByKey(imageKey);
			if (image == null)
				m_Node.ImageIndex = m_Node.SelectedImageIndex = 0;
			else
			{
				images.Images.Add(imageKey, image);
				m_Node.ImageKey = m_Node.SelectedImageKey = imageKey;
			}
		}
	}

	public class UltraExplorerBarItemSettings
	{
		ItemAppearances m_AppearancesSmall = new ItemAppearances();

		public ItemAppearances AppearancesSmall { get { return m_AppearancesSmall; } }
	}

	public class ItemAppearances
	{
		Appearance m_Appearance = new Appearance();

		public Appearance Appearance { get { return m_Appearance; } }
	}
}
