// Stand-in for the outside library's browse dialog (NationalInstruments.NetworkVariable.WindowsForms), which
// can't be had here: a plain dialog over Browser that shows this machine's processes and variables as a
// tree and returns the chosen variable paths.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NationalInstruments.NetworkVariable.WindowsForms
{
	/// <summary>
	/// Keeps the dialog's settings, and each ShowDialog builds a fresh BrowserForm whose chosen
	/// paths are copied back only on OK. The form fills its tree lazily: each node that is not a
	/// variable gets an empty placeholder child, which Fill swaps for the Browser's subitems on the
	/// first expansion, or for an error message when the lookup fails. On opening, the form expands
	/// along the starting path. OK takes the checked variables, or else the typed path, and closes
	/// only when each names an existing variable.
	/// </summary>
	public class NetworkVariableBrowserDialog : Component
	{
		bool m_MultipleSelect;
		string m_SelectedLocation = "";
		string[] m_SelectedLocations = new string[0];

		public NetworkVariableBrowserDialog(IContainer container)
		{
			container.Add(this);
		}

		/// <summary>
		/// With it, the tree has check boxes and every checked variable is returned.
		/// </summary>
		public bool MultipleSelect
		{
			get { return m_MultipleSelect; }
			set { m_MultipleSelect = value; }
		}

		/// <summary>
		/// The path the dialog opens at, and after OK the first path chosen.
		/// </summary>
		public string SelectedLocation
		{
			get { return m_SelectedLocation; }
			set { m_SelectedLocation = value ?? ""; }
		}

		public string[] SelectedLocations { get { return m_SelectedLocations; } }

		public void Reset()
		{
			m_MultipleSelect = false;
			m_SelectedLocation = "";
			m_SelectedLocations = new string[0];
		}

		/// <summary>
		/// OK closes the dialog only when every chosen path names an existing variable.
		/// </summary>
		public DialogResult ShowDialog(IWin32Window owner)
		{
			using (BrowserForm form = new BrowserForm(m_MultipleSelect, m_SelectedLocation))
			{
				Control ownerControl = owner == null ? null : Control.FromHandle(owner.Handle);
				DialogResult result = ownerControl == null ? form.ShowDialog() : form.ShowDialog(ownerControl);
				if (result == DialogResult.OK)
				{
					m_SelectedLocations = form.Locations.ToArray();
					m_SelectedLocation = m_SelectedLocations[0];
				}
				return result;
			}
		}
	}

	internal class BrowserForm : Form
	{
		Browser m_Browser = new Browser();
		TreeView m_Tree = new TreeView();
		TextBox m_Location = new TextBox();
		internal List<string> Locations = new List<string>();

		internal BrowserForm(bool multipleSelect, string location)
		{
			Text = "Browse for Variable";
			ClientSize = new Size(400, 420);
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = false;
			ShowInTaskbar = false;

			m_Tree.SetBounds(10, 10, 380, 330);
			m_Tree.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			m_Tree.CheckBoxes = multipleSelect;
			m_Tree.HideSelection = false;
			m_Tree.BeforeExpand += delegate(object sender, TreeViewCancelEventArgs e) { Fill(e.Node); };
			m_Tree.AfterSelect += delegate(object sender, TreeViewEventArgs e)
			{
				if (e.Node.Tag != null)
					m_Location.Text = ((BrowserItem)e.Node.Tag).Path;
			};
			m_Location.SetBounds(10, 350, 380, 20);
			m_Location.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			m_Location.Text = location;

			Button ok = new Button();
			ok.Text = "OK";
			ok.SetBounds(230, 385, 75, 23);
			ok.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			ok.Click += delegate { Accept(); };
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds(315, 385, 75, 23);
			cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			AcceptButton = ok;
			CancelButton = cancel;
			Controls.AddRange(new Control[] { m_Tree, m_Location, ok, cancel });

			AddMachine("localhost");
			try
			{
				string[] parts = Registry.Split(location);
				TreeNode node = Registry.IsThisMachine(parts[0]) ? m_Tree.Nodes[0] : AddMachine(parts[0]);
				for (int i = 1; i < parts.Length && node != null; i++)
				{
					node.Expand();
					node = Find(node.Nodes, parts[i]);
				}
				m_Tree.SelectedNode = node;
			}
			catch (NetworkVariableException)
			{
				m_Tree.Nodes[0].Expand();
			}
		}

		TreeNode AddMachine(string machine)
		{
			return AddNode(m_Tree.Nodes, m_Browser.GetItem(@"\\" + machine));
		}

		static TreeNode Find(TreeNodeCollection nodes, string name)
		{
			foreach (TreeNode node in nodes)
				if (string.Equals(node.Text, name, StringComparison.OrdinalIgnoreCase))
					return node;
			return null;
		}

		static TreeNode AddNode(TreeNodeCollection nodes, BrowserItem item)
		{
			TreeNode node = nodes.Add(item.Name);
			node.Tag = item;
			// A placeholder child makes the node expandable; Fill replaces it on the first expansion.
			if (!item.IsVariable)
				node.Nodes.Add("");
			return node;
		}

		void Fill(TreeNode node)
		{
			if (node.Nodes.Count != 1 || node.Nodes[0].Tag != null || node.Nodes[0].Text != "")
				return;
			node.Nodes.Clear();
			try
			{
				foreach (BrowserItem item in m_Browser.GetSubitems((BrowserItem)node.Tag))
					AddNode(node.Nodes, item);
			}
			catch (NetworkVariableException e)
			{
				node.Nodes.Add(e.Message);
			}
		}

		void CollectChecked(TreeNodeCollection nodes)
		{
			foreach (TreeNode node in nodes)
			{
				BrowserItem item = node.Tag as BrowserItem;
				if (node.Checked && item != null && item.IsVariable)
					Locations.Add(item.Path);
				CollectChecked(node.Nodes);
			}
		}

		void Accept()
		{
			Locations.Clear();
			if (m_Tree.CheckBoxes)
				CollectChecked(m_Tree.Nodes);
			if (Locations.Count == 0)
				Locations.Add(m_Location.Text.Trim());
			foreach (string location in Locations)
			{
				string error = null;
				try
				{
					if (!m_Browser.GetItem(location).IsVariable)
						error = "'" + location + "' is not a variable.";
				}
				catch (NetworkVariableException e)
				{
					error = e.Message;
				}
				if (error != null)
				{
					MessageBox.Show(this, error, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
			}
			DialogResult = DialogResult.OK;
		}
	}
}
