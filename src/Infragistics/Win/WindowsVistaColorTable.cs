using System;
using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// The colour table of the WindowsVista display style (neutral system colours).
	/// </summary>
	public class WindowsVistaColorTable : MicrosoftColorTable
	{
		private static readonly WindowsVistaColorTable colors = new WindowsVistaColorTable();

		private WindowsVistaColorTable()
		{
		}

		/// <summary>
		/// The shared instance of the table.
		/// </summary>
		public static WindowsVistaColorTable Colors
		{
			get { return colors; }
		}

		/// <summary>
		/// Occurs when the colours of the table change. The table's colours are neutral system colours that
		/// follow no scheme, so nothing raises it here; the toolbars manager listens to it as it does to the
		/// Office schemes' notifiers.
		/// </summary>
		public static event EventHandler ColorSchemeChanged;

		/// <summary>
		/// The light end of a selected node's gradient.
		/// </summary>
		public Color TreeNodeSelectedBackColorLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		/// <summary>
		/// The dark end of a selected node's gradient.
		/// </summary>
		public Color TreeNodeSelectedBackColorDark
		{
			get { return SystemColors.GradientActiveCaption; }
		}

		/// <summary>
		/// The outer border of a selected node.
		/// </summary>
		public Color TreeNodeSelectedBorderColorOuter
		{
			get { return SystemColors.Highlight; }
		}

		/// <summary>
		/// The inner border of a selected node.
		/// </summary>
		public Color TreeNodeSelectedBorderColorInner
		{
			get { return SystemColors.Window; }
		}

		/// <summary>
		/// The light end of a selected node's gradient while the tree has no focus.
		/// </summary>
		public Color TreeNodeSelectedNoFocusBackColorLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		/// <summary>
		/// The dark end of a selected node's gradient while the tree has no focus.
		/// </summary>
		public Color TreeNodeSelectedNoFocusBackColorDark
		{
			get { return SystemColors.Control; }
		}

		/// <summary>
		/// The outer border of a selected node while the tree has no focus.
		/// </summary>
		public Color TreeNodeSelectedNoFocusBorderColorOuter
		{
			get { return SystemColors.ControlDark; }
		}

		/// <summary>
		/// The inner border of a selected node while the tree has no focus.
		/// </summary>
		public Color TreeNodeSelectedNoFocusBorderColorInner
		{
			get { return SystemColors.Window; }
		}

		/// <summary>
		/// The light end of a hot tracked node's gradient.
		/// </summary>
		public Color TreeNodeHotTrackBackColorLight
		{
			get { return SystemColors.Window; }
		}

		/// <summary>
		/// The dark end of a hot tracked node's gradient.
		/// </summary>
		public Color TreeNodeHotTrackBackColorDark
		{
			get { return SystemColors.ControlLight; }
		}

		/// <summary>
		/// The outer border of a hot tracked node.
		/// </summary>
		public Color TreeNodeHotTrackBorderColorOuter
		{
			get { return SystemColors.GradientActiveCaption; }
		}

		/// <summary>
		/// The inner border of a hot tracked node.
		/// </summary>
		public Color TreeNodeHotTrackBorderColorInner
		{
			get { return SystemColors.Window; }
		}

		/// <summary>
		/// The light end of a hot tracked selected node's gradient.
		/// </summary>
		public Color TreeNodeHotTrackSelectedBackColorLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		/// <summary>
		/// The dark end of a hot tracked selected node's gradient.
		/// </summary>
		public Color TreeNodeHotTrackSelectedBackColorDark
		{
			get { return SystemColors.GradientActiveCaption; }
		}

		/// <summary>
		/// The outer border of a hot tracked selected node.
		/// </summary>
		public Color TreeNodeHotTrackSelectedBorderColorOuter
		{
			get { return SystemColors.Highlight; }
		}

		/// <summary>
		/// The inner border of a hot tracked selected node.
		/// </summary>
		public Color TreeNodeHotTrackSelectedBorderColorInner
		{
			get { return SystemColors.Window; }
		}
	}
}
