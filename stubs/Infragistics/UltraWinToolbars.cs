// Stand-in for the outside toolbars component (Infragistics.Win.UltraWinToolbars), which can't be had here:
// the manager keeps tools and toolbars, and each dock area shows the toolbars docked at its side as plain
// ToolStrips whose buttons raise the manager's ToolClick.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	public enum DockedPosition
	{
		Top,
		Bottom,
		Left,
		Right,
	}

	/// <summary>
	/// Kept only: this stand-in offers no customizing at run time.
	/// </summary>
	public enum RuntimeCustomizationOptions
	{
		Default,
		None,
	}

	/// <summary>
	/// Kept only: the ToolStrips draw in their own style.
	/// </summary>
	public enum ToolbarStyle
	{
		Default,
		VisualStudio2005,
	}

	public enum GrabHandleStyle
	{
		Default,
		Hidden,
	}

	/// <summary>
	/// Kept only: tools have no images here, so they show their captions.
	/// </summary>
	public enum ToolDisplayStyle
	{
		Default,
		ImageOnlyOnFlat,
	}

	public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);

	public class ToolClickEventArgs : EventArgs
	{
		ToolBase m_Tool;

		public ToolClickEventArgs(ToolBase tool)
		{
			m_Tool = tool;
		}

		public ToolBase Tool { get { return m_Tool; } }
	}

	public class SharedProps
	{
		string m_Caption;

		public string Caption
		{
			get { return m_Caption; }
			set { m_Caption = value; }
		}
	}

	/// <summary>
	/// A tool on a toolbar shares the SharedProps of the manager's tool with the same key.
	/// </summary>
	public abstract class ToolBase
	{
		string m_Key;
		SharedProps m_SharedProps = new SharedProps();

		protected ToolBase(string key)
		{
			m_Key = key;
		}

		public string Key { get { return m_Key; } }
		public SharedProps SharedProps { get { return m_SharedProps; } }
	}

	public class ButtonTool : ToolBase
	{
		public ButtonTool(string key) : base(key)
		{
		}
	}

	public class ToolsCollection
	{
		List<ToolBase> m_Tools = new List<ToolBase>();

		public void AddRange(ToolBase[] tools)
		{
			m_Tools.AddRange(tools);
		}

		internal List<ToolBase> List { get { return m_Tools; } }

		internal ToolBase Find(string key)
		{
			return m_Tools.Find(delegate(ToolBase t) { return t.Key == key; });
		}
	}

	public class UltraToolbar
	{
		string m_Key;
		string m_Text;
		int m_DockedColumn;
		int m_DockedRow;
		ToolsCollection m_NonInheritedTools = new ToolsCollection();

		public UltraToolbar(string key)
		{
			m_Key = key;
		}

		public string Key { get { return m_Key; } }

		public string Text
		{
			get { return m_Text; }
			set { m_Text = value; }
		}

		/// <summary>
		/// Toolbars of one dock area are shown in DockedRow order.
		/// </summary>
		public int DockedRow
		{
			get { return m_DockedRow; }
			set { m_DockedRow = value; }
		}

		public int DockedColumn
		{
			get { return m_DockedColumn; }
			set { m_DockedColumn = value; }
		}

		/// <summary>
		/// Every toolbar here docks at the top.
		/// </summary>
		internal DockedPosition DockedPosition { get { return DockedPosition.Top; } }

		public ToolsCollection NonInheritedTools { get { return m_NonInheritedTools; } }
	}

	public class UltraToolbarsCollection
	{
		List<UltraToolbar> m_Toolbars = new List<UltraToolbar>();

		public void AddRange(UltraToolbar[] toolbars)
		{
			m_Toolbars.AddRange(toolbars);
		}

		internal List<UltraToolbar> List { get { return m_Toolbars; } }
	}

	public class ToolbarSettings
	{
		DefaultableBoolean m_AllowCustomize;
		DefaultableBoolean m_FillEntireRow;
		GrabHandleStyle m_GrabHandleStyle;
		ToolDisplayStyle m_ToolDisplayStyle;

		/// <summary>
		/// Kept only: this stand-in offers no customizing.
		/// </summary>
		public DefaultableBoolean AllowCustomize
		{
			get { return m_AllowCustomize; }
			set { m_AllowCustomize = value; }
		}

		/// <summary>
		/// True stretches a toolbar over its dock area's whole row.
		/// </summary>
		public DefaultableBoolean FillEntireRow
		{
			get { return m_FillEntireRow; }
			set { m_FillEntireRow = value; }
		}

		public GrabHandleStyle GrabHandleStyle
		{
			get { return m_GrabHandleStyle; }
			set { m_GrabHandleStyle = value; }
		}

		public ToolDisplayStyle ToolDisplayStyle
		{
			get { return m_ToolDisplayStyle; }
			set { m_ToolDisplayStyle = value; }
		}
	}

	public class UltraToolbarsManager : Component, ISupportInitialize
	{
		int m_DesignerFlags;
		Control m_DockWithinContainer;
		Type m_DockWithinContainerBaseType;
		RuntimeCustomizationOptions m_RuntimeCustomizationOptions;
		ToolbarStyle m_Style;
		UltraToolbarsCollection m_Toolbars = new UltraToolbarsCollection();
		ToolsCollection m_Tools = new ToolsCollection();
		ToolbarSettings m_ToolbarSettings = new ToolbarSettings();
		List<UltraToolbarsDockArea> m_DockAreas = new List<UltraToolbarsDockArea>();
		bool m_Initializing;

		public event ToolClickEventHandler ToolClick;

		public UltraToolbarsManager(IContainer container)
		{
			container.Add(this);
		}

		public int DesignerFlags
		{
			get { return m_DesignerFlags; }
			set { m_DesignerFlags = value; }
		}

		/// <summary>
		/// The form or control whose dock areas show the toolbars.
		/// </summary>
		public Control DockWithinContainer
		{
			get { return m_DockWithinContainer; }
			set { m_DockWithinContainer = value; }
		}

		public Type DockWithinContainerBaseType
		{
			get { return m_DockWithinContainerBaseType; }
			set { m_DockWithinContainerBaseType = value; }
		}

		public RuntimeCustomizationOptions RuntimeCustomizationOptions
		{
			get { return m_RuntimeCustomizationOptions; }
			set { m_RuntimeCustomizationOptions = value; }
		}

		public ToolbarStyle Style
		{
			get { return m_Style; }
			set { m_Style = value; }
		}

		public UltraToolbarsCollection Toolbars { get { return m_Toolbars; } }

		/// <summary>
		/// The manager's tools; their SharedProps serve the toolbars' tools of the same key.
		/// </summary>
		public ToolsCollection Tools { get { return m_Tools; } }

		public ToolbarSettings ToolbarSettings { get { return m_ToolbarSettings; } }

		public void BeginInit()
		{
			m_Initializing = true;
		}

		/// <summary>
		/// Shows the toolbars in the dock areas.
		/// </summary>
		public void EndInit()
		{
			m_Initializing = false;
			foreach (UltraToolbarsDockArea area in m_DockAreas)
				area.Build();
		}

		internal void AddDockArea(UltraToolbarsDockArea area)
		{
			m_DockAreas.Add(area);
			if (!m_Initializing)
				area.Build();
		}

		internal void RemoveDockArea(UltraToolbarsDockArea area)
		{
			m_DockAreas.Remove(area);
		}

		internal string Caption(ToolBase tool)
		{
			ToolBase shared = m_Tools.Find(tool.Key) ?? tool;
			return shared.SharedProps.Caption ?? tool.SharedProps.Caption ?? tool.Key;
		}

		internal void OnToolClick(ToolBase tool)
		{
			if (ToolClick != null)
				ToolClick(this, new ToolClickEventArgs(tool));
		}
	}

	/// <summary>
	/// A plain control at one side of its container holding a ToolStrip for each toolbar docked there;
	/// it takes their size, or none.
	/// </summary>
	public class UltraToolbarsDockArea : Control
	{
		DockedPosition m_DockedPosition;
		UltraToolbarsManager m_ToolbarsManager;

		public UltraToolbarsDockArea()
		{
			Dock = DockStyle.Top;
		}

		public DockedPosition DockedPosition
		{
			get { return m_DockedPosition; }
			set
			{
				m_DockedPosition = value;
				Dock = value == DockedPosition.Top ? DockStyle.Top : value == DockedPosition.Bottom ? DockStyle.Bottom : value == DockedPosition.Left ? DockStyle.Left : DockStyle.Right;
				if (m_ToolbarsManager != null)
					Build();
			}
		}

		public UltraToolbarsManager ToolbarsManager
		{
			get { return m_ToolbarsManager; }
			set
			{
				if (m_ToolbarsManager != null)
					m_ToolbarsManager.RemoveDockArea(this);
				m_ToolbarsManager = value;
				if (value != null)
					value.AddDockArea(this);
			}
		}

		internal void Build()
		{
			bool vertical = m_DockedPosition == DockedPosition.Left || m_DockedPosition == DockedPosition.Right;
			Controls.Clear();
			int size = 0;
			List<UltraToolbar> toolbars = m_ToolbarsManager.Toolbars.List.FindAll(delegate(UltraToolbar t) { return t.DockedPosition == m_DockedPosition; });
			toolbars.Sort(delegate(UltraToolbar a, UltraToolbar b) { return b.DockedRow.CompareTo(a.DockedRow); });
			ToolbarSettings settings = m_ToolbarsManager.ToolbarSettings;
			foreach (UltraToolbar toolbar in toolbars)
			{
				ToolStrip strip = new ToolStrip();
				strip.Text = toolbar.Text;
				strip.GripStyle = settings.GrabHandleStyle == GrabHandleStyle.Hidden ? ToolStripGripStyle.Hidden : ToolStripGripStyle.Visible;
				strip.Stretch = settings.FillEntireRow == DefaultableBoolean.True;
				if (vertical)
					strip.LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
				foreach (ToolBase tool in toolbar.NonInheritedTools.List)
				{
					ToolBase clicked = tool;
					ToolStripButton button = new ToolStripButton(m_ToolbarsManager.Caption(tool));
					button.Click += delegate { m_ToolbarsManager.OnToolClick(clicked); };
					strip.Items.Add(button);
				}
				// Added last is docked first, so the list was sorted with the first row last.
				strip.Dock = vertical ? DockStyle.Left : DockStyle.Top;
				Controls.Add(strip);
				size += vertical ? strip.PreferredSize.Width : strip.PreferredSize.Height;
			}
			if (vertical)
				Width = size;
			else
				Height = size;
		}
	}
}
