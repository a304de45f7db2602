/*
 * Exposes the Office 2003 palette as static properties, each forwarding one read to the single
 * Office2003ColorTable instance. No state lives here: every getter dereferences the table's shared
 * Colors field at call time and returns the member of the same name, so the values always match
 * what that table reports. The table's private constructor and static readonly field mean there is
 * exactly one instance, set by a static field initializer.
 */
using System;
using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// The Office 2003 colours by name: the colours of <see cref="Office2003ColorTable.Colors"/>.
	/// </summary>
	internal static class Office2003Colors
	{
		/// <summary>
		/// Color is a value type, so callers receive a copy; altering the returned value cannot
		/// change the table or what later reads return.
		/// </summary>
		public static Color HighlightMouseDownGradientDark
		{
			get { return Office2003ColorTable.Colors.HighlightMouseDownGradientDark; }
		}

		public static Color HighlightMouseDownGradientLight
		{
			get { return Office2003ColorTable.Colors.HighlightMouseDownGradientLight; }
		}

		public static Color HighlightNotPressedGradientDark
		{
			get { return Office2003ColorTable.Colors.HighlightNotPressedGradientDark; }
		}

		public static Color HighlightNotPressedGradientLight
		{
			get { return Office2003ColorTable.Colors.HighlightNotPressedGradientLight; }
		}

		public static Color HighlightPressedGradientDark
		{
			get { return Office2003ColorTable.Colors.HighlightPressedGradientDark; }
		}

		public static Color HighlightPressedGradientLight
		{
			get { return Office2003ColorTable.Colors.HighlightPressedGradientLight; }
		}

		/// <summary>
		/// Each getter names the table member directly, so renaming or removing a member on the
		/// table or on its MicrosoftColorTable base breaks compilation here until the matching
		/// property is changed.
		/// </summary>
		public static Color PressedGradientDark
		{
			get { return Office2003ColorTable.Colors.PressedGradientDark; }
		}

		public static Color PressedGradientLight
		{
			get { return Office2003ColorTable.Colors.PressedGradientLight; }
		}

		/// <summary>
		/// ToolBorder stands alone without a Dark/Light partner, while the Dark and Light members
		/// elsewhere come in pairs that forward to the matching pair on the table.
		/// </summary>
		public static Color ToolBorder
		{
			get { return Office2003ColorTable.Colors.ToolBorder; }
		}

		public static Color ToolbarGradientDark
		{
			get { return Office2003ColorTable.Colors.ToolbarGradientDark; }
		}

		public static Color ToolbarGradientLight
		{
			get { return Office2003ColorTable.Colors.ToolbarGradientLight; }
		}

		/// <summary>
		/// The OutlookNavPane members make up most of the class and forward exactly like the
		/// toolbar colours; no fallback is applied, so a default or empty colour from the table is
		/// returned unchanged.
		/// </summary>
		public static Color OutlookNavPaneBorder
		{
			get { return Office2003ColorTable.Colors.OutlookNavPaneBorder; }
		}

		public static Color OutlookNavPaneCurrentGroupHeaderForecolor
		{
			get { return Office2003ColorTable.Colors.OutlookNavPaneCurrentGroupHeaderForecolor; }
		}

		public static Color OutlookNavPaneCurrentGroupHeaderGradientDark
		{
			get { return Office2003ColorTable.Colors.OutlookNavPaneCurrentGroupHeaderGradientDark; }
		}

		public static Color OutlookNavPaneCurrentGroupHeaderGradientLight
		{
			get { return Office2003ColorTable.Colors.OutlookNavPaneCurrentGroupHeaderGradientLight; }
		}

		public static Color OutlookNavPaneGroupHeaderForecolor
		{
			get { return Office2003ColorTable.Colors.OutlookNavPaneGroupHeaderForecolor; }
		}

		public static Color OutlookNavPaneGroupHeaderGradientDark
		{
			get { return Office2003ColorTable.Colors.OutlookNavPaneGroupHeaderGradientDark; }
		}

		public static Color OutlookNavPaneGroupHeaderGradientLight
		{
			get { return Office2003ColorTable.Colors.OutlookNavPaneGroupHeaderGradientLight; }
		}

		/// <summary>
		/// Hot, Pressed and Selected variants exist for both group headers and overflow buttons,
		/// each a separate table read, so the caller picks the state itself; nothing here chooses
		/// by mouse state.
		/// </summary>
		public static Color OutlookNavPaneHotGroupHeaderForecolor
		{
			get { return Office2003ColorTable.Colors.OutlookNavPaneHotGroupHeaderForecolor; }
		}

		public static Color OutlookNavPaneHotGroupHeaderGradientDark
		{
			get { return Office2003ColorTable.Colors.OutlookNavPaneHotGroupHeaderGradientDark; }
		}

		public static Color OutlookNavPaneHotGroupHeaderGradientLight
		{
			get { return Office2003ColorTable.Colors.OutlookNavPaneHotGroupHeaderGradientLight; }
		}

		public static Color OutlookNavPaneHotOverflowButtonGradientDark
		{
			get { return Office2003ColorTable.Colors.OutlookNavPaneHotOverflowButtonGradientDark; }
		}

		public static Color OutlookNavPaneHotOverflowButtonGradientLight
		{
			get { return Office2003ColorTable.Colors.OutlookNavPaneHotOverflowButtonGradientLight; }
		}

		public static Color OutlookNavPaneItemAreaBackcolor
		{
			get { return Office2003ColorTable.Colors.OutlookNavPaneItemAreaBackcolor; }
		}

		public static Color OutlookNavPaneItemWithNoImageForeColor
		{
			get { return Office2003ColorTable.Colors.OutlookNavPaneItemWithNoImageForeColor; }
		}

		public static Color OutlookNavPaneLabelItemGradientDark
		{
			get { return Office2003ColorTable.Colors.OutlookNavPaneLabelItemGradientDark; }
		}

		public static Color OutlookNavPaneLabelItemGradientLight
		{
			get { return Office2003ColorTable.Colors.OutlookNavPaneLabelItemGradientLight; }
		}

		public static Color OutlookNavPaneOverflowButtonBackcolor
		{
			get { return Office2003ColorTable.Colors.OutlookNavPaneOverflowButtonBackcolor; }
		}

		/// <summary>
		/// These Pressed members are read independently of the HighlightPressed pair near the top;
		/// the two sets come from different table members and neither is derived from the other
		/// here.
		/// </summary>
		public static Color OutlookNavPanePressedGroupHeaderForecolor
		{
			get { return Office2003ColorTable.Colors.OutlookNavPanePressedGroupHeaderForecolor; }
		}

		public static Color OutlookNavPanePressedGroupHeaderGradientDark
		{
			get { return Office2003ColorTable.Colors.OutlookNavPanePressedGroupHeaderGradientDark; }
		}

		public static Color OutlookNavPanePressedGroupHeaderGradientLight
		{
			get { return Office2003ColorTable.Colors.OutlookNavPanePressedGroupHeaderGradientLight; }
		}

		public static Color OutlookNavPanePressedOverflowButtonGradientDark
		{
			get { return Office2003ColorTable.Colors.OutlookNavPanePressedOverflowButtonGradientDark; }
		}

		public static Color OutlookNavPanePressedOverflowButtonGradientLight
		{
			get { return Office2003ColorTable.Colors.OutlookNavPanePressedOverflowButtonGradientLight; }
		}

		public static Color OutlookNavPaneSelectedGroupHeaderForecolor
		{
			get { return Office2003ColorTable.Colors.OutlookNavPaneSelectedGroupHeaderForecolor; }
		}

		public static Color OutlookNavPaneSelectedGroupHeaderGradientDark
		{
			get { return Office2003ColorTable.Colors.OutlookNavPaneSelectedGroupHeaderGradientDark; }
		}

		public static Color OutlookNavPaneSelectedGroupHeaderGradientLight
		{
			get { return Office2003ColorTable.Colors.OutlookNavPaneSelectedGroupHeaderGradientLight; }
		}

		public static Color OutlookNavPaneSelectedOverflowButtonGradientDark
		{
			get { return Office2003ColorTable.Colors.OutlookNavPaneSelectedOverflowButtonGradientDark; }
		}

		public static Color OutlookNavPaneSelectedOverflowButtonGradientLight
		{
			get { return Office2003ColorTable.Colors.OutlookNavPaneSelectedOverflowButtonGradientLight; }
		}

		/// <summary>
		/// The splitter has both a gradient pair and a separate Dark/Light square pair; all four
		/// are read from the table independently, so none is computed from another in this class.
		/// </summary>
		public static Color OutlookNavPaneSplitterDarkSquare
		{
			get { return Office2003ColorTable.Colors.OutlookNavPaneSplitterDarkSquare; }
		}

		public static Color OutlookNavPaneSplitterGradientDark
		{
			get { return Office2003ColorTable.Colors.OutlookNavPaneSplitterGradientDark; }
		}

		public static Color OutlookNavPaneSplitterGradientLight
		{
			get { return Office2003ColorTable.Colors.OutlookNavPaneSplitterGradientLight; }
		}

		public static Color OutlookNavPaneSplitterLightSquare
		{
			get { return Office2003ColorTable.Colors.OutlookNavPaneSplitterLightSquare; }
		}

		/// <summary>
		/// As members of an internal class, these names are reachable only from within this
		/// assembly.
		/// </summary>
		public static Color PopupMenuBorder
		{
			get { return Office2003ColorTable.Colors.PopupMenuBorder; }
		}
	}
}
