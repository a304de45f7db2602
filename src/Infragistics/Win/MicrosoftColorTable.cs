/*
 * Supplies the rest of MicrosoftColorTable's colours: Outlook navigation pane, toolbox, buttons,
 * colour boxes, context and popup menus, drop-downs, size grips, editors with their spin and
 * drop-down buttons, two scrollbar families, tabs, toolbars and task pane scroll buttons. The
 * constructor is protected, so only the class and its subclasses create tables. With no fields,
 * instances differ only where a subclass overrides a virtual getter. Most getters return a
 * SystemColors member read afresh on each call, so colours follow the current Windows scheme. The
 * status bar grip squares are the exceptions: one forwards to GrabHandleDarkSquare and one returns
 * fixed white.
 */
using System;
using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// The colours the Office and Visual Studio display styles draw with, one table per style (the
	/// subclasses, each with its shared <c>Colors</c> instance). The styles' own colour values are
	/// unknown here: every colour is a neutral system colour.
	/// </summary>
	public partial class MicrosoftColorTable
	{
		/// <summary>
		/// Creates a colour table.
		/// </summary>
		protected MicrosoftColorTable()
		{
		}

		/// <summary>
		/// The Explorer bar border returns ControlDark, the colour used for most borders in this
		/// table.
		/// </summary>
		public virtual Color ExplorerBarBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color OutlookNavPaneBorder
		{
			get { return SystemColors.ControlDark; }
		}

		/// <summary>
		/// The collapsed group area is Control at rest and ControlLight when pressed or selected.
		/// Pressed and selected return the same value, so those two states share one fill.
		/// </summary>
		public virtual Color OutlookNavPaneCollapsedGroupAreaBackColor
		{
			get { return SystemColors.Control; }
		}

		public virtual Color OutlookNavPaneCollapsedGroupAreaPressedBackColor
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color OutlookNavPaneCollapsedGroupAreaSelectedBackColor
		{
			get { return SystemColors.ControlLight; }
		}

		/// <summary>
		/// Every group header text colour returns ControlText: current, plain, hot, pressed and
		/// selected. Header text does not change with state; only the fills do.
		/// </summary>
		public virtual Color OutlookNavPaneCurrentGroupHeaderForecolor
		{
			get { return SystemColors.ControlText; }
		}

		/// <summary>
		/// The current, hot and selected header gradients all run ControlLight→ControlLightLight,
		/// the plain one Control→ControlLightLight and the pressed one ControlDark→ControlLight.
		/// Current, hot and selected headers therefore fill alike.
		/// </summary>
		public virtual Color OutlookNavPaneCurrentGroupHeaderGradientDark
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color OutlookNavPaneCurrentGroupHeaderGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		/// <summary>
		/// The expansion button text is ControlText. Its hot pair, ControlLight→ControlLightLight,
		/// and pressed pair, ControlDark→ControlLight, follow the group header pattern.
		/// </summary>
		public virtual Color OutlookNavPaneExpansionButtonForeColor
		{
			get { return SystemColors.ControlText; }
		}

		public virtual Color OutlookNavPaneExpansionButtonHotGradientDark
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color OutlookNavPaneExpansionButtonHotGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color OutlookNavPaneExpansionButtonPressedGradientDark
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color OutlookNavPaneExpansionButtonPressedGradientLight
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color OutlookNavPaneGroupHeaderForecolor
		{
			get { return SystemColors.ControlText; }
		}

		public virtual Color OutlookNavPaneGroupHeaderGradientDark
		{
			get { return SystemColors.Control; }
		}

		public virtual Color OutlookNavPaneGroupHeaderGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color OutlookNavPaneHotGroupHeaderForecolor
		{
			get { return SystemColors.ControlText; }
		}

		public virtual Color OutlookNavPaneHotGroupHeaderGradientDark
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color OutlookNavPaneHotGroupHeaderGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		/// <summary>
		/// The overflow button is a flat Control at rest. Hot and selected both run
		/// ControlLight→ControlLightLight, and pressed runs ControlDark→ControlLight.
		/// </summary>
		public virtual Color OutlookNavPaneHotOverflowButtonGradientDark
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color OutlookNavPaneHotOverflowButtonGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		/// <summary>
		/// The item area returns Window, not the Control-based fills around it, so items sit on the
		/// scheme's window background.
		/// </summary>
		public virtual Color OutlookNavPaneItemAreaBackcolor
		{
			get { return SystemColors.Window; }
		}

		public virtual Color OutlookNavPaneItemWithNoImageForeColor
		{
			get { return SystemColors.ControlText; }
		}

		public virtual Color OutlookNavPaneLabelItemGradientDark
		{
			get { return SystemColors.Control; }
		}

		public virtual Color OutlookNavPaneLabelItemGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color OutlookNavPaneOverflowButtonBackcolor
		{
			get { return SystemColors.Control; }
		}

		public virtual Color OutlookNavPanePressedGroupHeaderForecolor
		{
			get { return SystemColors.ControlText; }
		}

		public virtual Color OutlookNavPanePressedGroupHeaderGradientDark
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color OutlookNavPanePressedGroupHeaderGradientLight
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color OutlookNavPanePressedOverflowButtonGradientDark
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color OutlookNavPanePressedOverflowButtonGradientLight
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color OutlookNavPaneSelectedGroupHeaderForecolor
		{
			get { return SystemColors.ControlText; }
		}

		public virtual Color OutlookNavPaneSelectedGroupHeaderGradientDark
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color OutlookNavPaneSelectedGroupHeaderGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color OutlookNavPaneSelectedOverflowButtonGradientDark
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color OutlookNavPaneSelectedOverflowButtonGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		/// <summary>
		/// The splitter draws ControlDark and ControlLightLight squares over a
		/// Control→ControlLightLight gradient. The light square equals the gradient's light end, so
		/// it shows only against the darker end.
		/// </summary>
		public virtual Color OutlookNavPaneSplitterDarkSquare
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color OutlookNavPaneSplitterGradientDark
		{
			get { return SystemColors.Control; }
		}

		public virtual Color OutlookNavPaneSplitterGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color OutlookNavPaneSplitterLightSquare
		{
			get { return SystemColors.ControlLightLight; }
		}

		/// <summary>
		/// The toolbox group header has a flat Control back, and ControlLightLight is the light end
		/// of its gradient.
		/// </summary>
		public virtual Color ToolboxGroupHeaderBackColor
		{
			get { return SystemColors.Control; }
		}

		public virtual Color ToolboxGroupHeaderGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color ToolboxItemAreaGradientDark
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color ToolboxItemAreaGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color ToolboxItemBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		/// <summary>
		/// The checked, hot tracked and hot-tracked-and-checked backs all return ControlLight, so a
		/// checked item under the mouse looks like either state alone.
		/// </summary>
		public virtual Color ToolboxItemCheckedBackColor
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color ToolboxItemHotTrackingAndCheckedBackColor
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color ToolboxItemHotTrackingBackColor
		{
			get { return SystemColors.ControlLight; }
		}

		/// <summary>
		/// The enabled and disabled button backs both return Control. A disabled button differs
		/// only through ButtonForeColorDisabled's GrayText text.
		/// </summary>
		public virtual Color ButtonBackColor
		{
			get { return SystemColors.Control; }
		}

		/// <summary>
		/// The outer border is ControlDark and the inner border is ControlLightLight: a dark frame
		/// with a light line inside.
		/// </summary>
		public virtual Color ButtonBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color ButtonBorderColorInner
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color ButtonDisabledBackColor
		{
			get { return SystemColors.Control; }
		}

		public virtual Color ButtonHighlightBackColor
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color ButtonHighlightBorderColorInner
		{
			get { return SystemColors.ControlLightLight; }
		}

		/// <summary>
		/// The pressed back is ControlDark with a ControlLight inner border, the darkest fill among
		/// the button colours.
		/// </summary>
		public virtual Color ButtonPressedBackColor
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color ButtonPressedBorderColorInner
		{
			get { return SystemColors.ControlLight; }
		}

		/// <summary>
		/// The checked outer border, inner border and border gradient dark end all return
		/// ControlDark, so a checked button's frame is one colour.
		/// </summary>
		public virtual Color ButtonCheckedBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color ButtonCheckedBorderGradientDark
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color ButtonCheckedBorderInner
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color ButtonCheckedGradientDark
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color ButtonCheckedGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		/// <summary>
		/// Button text uses ControlText normally, GrayText when disabled and HighlightText when
		/// highlighted.
		/// </summary>
		public virtual Color ButtonForeColor
		{
			get { return SystemColors.ControlText; }
		}

		public virtual Color ButtonForeColorDisabled
		{
			get { return SystemColors.GrayText; }
		}

		public virtual Color ButtonForeColorHighlight
		{
			get { return SystemColors.HighlightText; }
		}

		/// <summary>
		/// All four highlight border getters return ControlDark, so a highlight border drawn as a
		/// gradient paints flat and the inner line matches the outer one.
		/// </summary>
		public virtual Color ButtonHighlightBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color ButtonHighlightBorderGradientDark
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color ButtonHighlightBorderGradientLight
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color ButtonHighlightBorderInner
		{
			get { return SystemColors.ControlDark; }
		}

		/// <summary>
		/// Highlighted-and-checked borders repeat the plain highlight values: all ControlDark, with
		/// a ControlLight→ControlLightLight fill.
		/// </summary>
		public virtual Color ButtonHighlightCheckedBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color ButtonHighlightCheckedBorderGradientDark
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color ButtonHighlightCheckedBorderGradientLight
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color ButtonHighlightCheckedBorderInner
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color ButtonHighlightCheckedGradientDark
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color ButtonHighlightCheckedGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		/// <summary>
		/// The glow is ControlLightLight, the same as the highlight gradient's light end.
		/// </summary>
		public virtual Color ButtonHighlightGlow
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color ButtonHighlightGradientDark
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color ButtonHighlightGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		/// <summary>
		/// All four pressed border getters return ControlDark, the same as the highlight borders.
		/// </summary>
		public virtual Color ButtonPressedBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color ButtonPressedBorderGradientDark
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color ButtonPressedBorderGradientLight
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color ButtonPressedBorderInner
		{
			get { return SystemColors.ControlDark; }
		}

		/// <summary>
		/// The pressed gradient returns the same ControlLight→ControlLightLight pair as the
		/// highlight and checked gradients. A pressed button differs from a highlighted one only
		/// where ButtonPressedBackColor's ControlDark is drawn.
		/// </summary>
		public virtual Color ButtonPressedGradientDark
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color ButtonPressedGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		/// <summary>
		/// The plain, hot tracked and selected colour box borders all return ControlDark, so a
		/// swatch's state is not shown by its border colour.
		/// </summary>
		public virtual Color ColorBoxBorder
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color ColorBoxHotTrackedBorder1
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color ColorBoxHotTrackedBorder2
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color ColorBoxSelectedBorder1
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color ColorBoxSelectedBorder2
		{
			get { return SystemColors.ControlDark; }
		}

		/// <summary>
		/// Context menu text is ControlText, highlighted text is HighlightText, and images sit on a
		/// Control back inside a ControlDark border.
		/// </summary>
		public virtual Color ContextMenuForeColor
		{
			get { return SystemColors.ControlText; }
		}

		public virtual Color ContextMenuHighlightForeColor
		{
			get { return SystemColors.HighlightText; }
		}

		public virtual Color ContextMenuImageBackColor
		{
			get { return SystemColors.Control; }
		}

		public virtual Color ContextMenuImageBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		/// <summary>
		/// The dark end is ControlLight and the light end is Control. The resize handle, editor and
		/// spin buttons, menu icon area, toolbar and several scrollbar pairs repeat this pair, each
		/// as its own virtual getter.
		/// </summary>
		public virtual Color DropDownButtonGradientDark
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color DropDownButtonGradientLight
		{
			get { return SystemColors.Control; }
		}

		public virtual Color DropDownResizeAreaHandleBackGradientDark
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color DropDownResizeAreaHandleBackGradientLight
		{
			get { return SystemColors.Control; }
		}

		public virtual Color DropDownResizeAreaHandleBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		/// <summary>
		/// The drop-down grip squares are ControlDark and Control. They do not read
		/// GrabHandleDarkSquare, so overriding that leaves these unchanged.
		/// </summary>
		public virtual Color DropdownResizeGrabHandleDarkSquare
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color DropdownResizeGrabHandleLightSquare
		{
			get { return SystemColors.Control; }
		}

		/// <summary>The dark squares of a size grip.</summary>
		public virtual Color GrabHandleDarkSquare
		{
			// StatusBarGrabHandleDarkSquare reads this getter through a virtual call. A subclass
			// that overrides it changes the status bar grip too, unless it also overrides
			// StatusBarGrabHandleDarkSquare.
			get { return SystemColors.ControlDark; }
		}

		/// <summary>The dark squares of a status bar's size grip.</summary>
		public virtual Color StatusBarGrabHandleDarkSquare
		{
			// Reading through this makes the value come from the most derived GrabHandleDarkSquare
			// override. With neither getter overridden, the result is ControlDark.
			get { return this.GrabHandleDarkSquare; }
		}

		/// <summary>The light squares of a status bar's size grip.</summary>
		public virtual Color StatusBarGrabHandleLightSquare
		{
			// Color.White is a fixed colour, not a system colour, so the light squares stay white
			// whatever the Windows scheme.
			get { return Color.White; }
		}

		/// <summary>
		/// The editor back is Window. When disabled, the back switches to Control and the text
		/// switches from ControlText to GrayText.
		/// </summary>
		public virtual Color EditorBackColor
		{
			get { return SystemColors.Window; }
		}

		public virtual Color EditorBackColorDisabled
		{
			get { return SystemColors.Control; }
		}

		public virtual Color EditorBorder
		{
			get { return SystemColors.ControlDark; }
		}

		/// <summary>
		/// The active editor button has ControlDark for both borders and a
		/// ControlLight→ControlLightLight fill. The pressed button further down returns the same
		/// four values.
		/// </summary>
		public virtual Color EditorButtonActiveBorder
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color EditorButtonActiveBorderInner
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color EditorButtonActiveGradientDark
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color EditorButtonActiveGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		/// <summary>
		/// The resting editor button uses the ControlLight/Control pair, so its fill changes at
		/// both ends when the button turns active or hot tracked.
		/// </summary>
		public virtual Color EditorButtonGradientDark
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color EditorButtonGradientLight
		{
			get { return SystemColors.Control; }
		}

		/// <summary>
		/// The hot tracked editor uses a ControlDark border and a ControlLight→ControlLightLight
		/// fill, the same as the active button.
		/// </summary>
		public virtual Color EditorButtonHotTrackEditorBorder
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color EditorButtonHotTrackEditorGradientDark
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color EditorButtonHotTrackEditorGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color EditorButtonPressedBorder
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color EditorButtonPressedBorderInner
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color EditorButtonPressedGradientDark
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color EditorButtonPressedGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		/// <summary>
		/// The drop-down arrow, both spin arrows and the editor text all return ControlText, so the
		/// active spin arrow looks like the resting one.
		/// </summary>
		public virtual Color EditorDropDownButtonArrow
		{
			get { return SystemColors.ControlText; }
		}

		public virtual Color EditorForeColor
		{
			get { return SystemColors.ControlText; }
		}

		public virtual Color EditorForeColorDisabled
		{
			get { return SystemColors.GrayText; }
		}

		public virtual Color EditorSpinButtonActiveArrow
		{
			get { return SystemColors.ControlText; }
		}

		public virtual Color EditorSpinButtonArrow
		{
			get { return SystemColors.ControlText; }
		}

		/// <summary>
		/// The spin down and spin up buttons return the same ControlLight/Control pair, so the two
		/// halves fill alike.
		/// </summary>
		public virtual Color EditorSpinDownButtonGradientDark
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color EditorSpinDownButtonGradientLight
		{
			get { return SystemColors.Control; }
		}

		public virtual Color EditorSpinUpButtonGradientDark
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color EditorSpinUpButtonGradientLight
		{
			get { return SystemColors.Control; }
		}

		/// <summary>
		/// The mouse-down, not-pressed and pressed highlight gradients all return
		/// ControlLight→ControlLightLight, so these three states share one fill.
		/// </summary>
		public virtual Color HighlightMouseDownGradientDark
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color HighlightMouseDownGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color HighlightNotPressedGradientDark
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color HighlightNotPressedGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color HighlightPopupMenuItem
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color HighlightPressedGradientDark
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color HighlightPressedGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		/// <summary>
		/// The dropped menu back and the menu item back both return Control.
		/// </summary>
		public virtual Color MenuDroppedBackColor
		{
			get { return SystemColors.Control; }
		}

		/// <summary>
		/// The icon area runs ControlLight/Control with a ControlDark separator line.
		/// </summary>
		public virtual Color MenuIconAreaGradientDark
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color MenuIconAreaGradientLight
		{
			get { return SystemColors.Control; }
		}

		public virtual Color MenuIconAreaSeparator
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color MenuItemBackColor
		{
			get { return SystemColors.Control; }
		}

		/// <summary>
		/// The checkmark is ControlText normally and HighlightText when highlighted. Both checkmark
		/// borders stay ControlDark.
		/// </summary>
		public virtual Color MenuItemCheckmark
		{
			get { return SystemColors.ControlText; }
		}

		public virtual Color MenuItemCheckmarkBorder
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color MenuItemCheckmarkHighlight
		{
			get { return SystemColors.HighlightText; }
		}

		public virtual Color MenuItemCheckmarkHighlightBorder
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color MenuItemForeColor
		{
			get { return SystemColors.ControlText; }
		}

		public virtual Color MenuItemForeColorDisabled
		{
			get { return SystemColors.GrayText; }
		}

		/// <summary>
		/// A highlighted menu item has a ControlDark border and a ControlLight→ControlLightLight
		/// fill.
		/// </summary>
		public virtual Color MenuItemHighlightBorder
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color MenuItemHighlightGradientDark
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color MenuItemHighlightGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color OutlookScrollbarBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color OutlookScrollbarButtonForeColor
		{
			get { return SystemColors.ControlText; }
		}

		/// <summary>
		/// The highlight, pressed and semi-highlight button gradients all return
		/// ControlLight→ControlLightLight, so these button states share one fill.
		/// </summary>
		public virtual Color OutlookScrollbarButtonHighlightGradientDark
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color OutlookScrollbarButtonHighlightGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color OutlookScrollbarButtonHotTrackBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color OutlookScrollbarButtonPressedGradientDark
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color OutlookScrollbarButtonPressedGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color OutlookScrollbarButtonSemiHighlightGradientDark
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color OutlookScrollbarButtonSemiHighlightGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color OutlookScrollbarThumbBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		/// <summary>
		/// The horizontal and vertical thumbs return identical values in each state. At rest they
		/// run ControlLight/Control; hot tracked and pressed both run
		/// ControlLight→ControlLightLight.
		/// </summary>
		public virtual Color OutlookScrollbarThumbHorizontalGradientDark
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color OutlookScrollbarThumbHorizontalGradientLight
		{
			get { return SystemColors.Control; }
		}

		public virtual Color OutlookScrollbarThumbHorizontalHotTrackGradientDark
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color OutlookScrollbarThumbHorizontalHotTrackGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color OutlookScrollbarThumbHorizontalPressedGradientDark
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color OutlookScrollbarThumbHorizontalPressedGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color OutlookScrollbarThumbHotTrackBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color OutlookScrollbarThumbVerticalGradientDark
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color OutlookScrollbarThumbVerticalGradientLight
		{
			get { return SystemColors.Control; }
		}

		public virtual Color OutlookScrollbarThumbVerticalHotTrackGradientDark
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color OutlookScrollbarThumbVerticalHotTrackGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color OutlookScrollbarThumbVerticalPressedGradientDark
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color OutlookScrollbarThumbVerticalPressedGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		/// <summary>
		/// The track runs ControlLight/Control at rest and ControlLight→ControlLightLight when
		/// pressed.
		/// </summary>
		public virtual Color OutlookScrollbarTrackGradientDark
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color OutlookScrollbarTrackGradientLight
		{
			get { return SystemColors.Control; }
		}

		public virtual Color OutlookScrollbarTrackPressedGradientDark
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color OutlookScrollbarTrackPressedGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color PopupMenuBorder
		{
			get { return SystemColors.ControlDark; }
		}

		/// <summary>
		/// The generic pressed pair is ControlLight→ControlLightLight, the same as the pressed
		/// button gradient.
		/// </summary>
		public virtual Color PressedGradientDark
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color PressedGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		/// <summary>
		/// The ScrollBar members, with a capital B, and the Scrollbar members, lower case, are
		/// separate virtual getters. Where they correspond, such as both borders being ControlDark,
		/// they return the same colour, but overriding one does not change the other.
		/// </summary>
		public virtual Color ScrollBarBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color ScrollBarButtonForeColor
		{
			get { return SystemColors.ControlText; }
		}

		public virtual Color ScrollBarButtonHighlightBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color ScrollBarButtonPressedBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		/// <summary>
		/// The horizontal thumb is Control and ControlLight at rest, ControlLightLight and
		/// ControlLight when highlighted, and the same when pressed. The vertical thumb below
		/// returns the same six values.
		/// </summary>
		public virtual Color ScrollBarThumbHorizontalBackColor
		{
			get { return SystemColors.Control; }
		}

		public virtual Color ScrollBarThumbHorizontalBackColor2
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color ScrollBarThumbHorizontalHighlightBackColor
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color ScrollBarThumbHorizontalHighlightBackColor2
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color ScrollBarThumbHorizontalPressedBackColor
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color ScrollBarThumbHorizontalPressedBackColor2
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color ScrollBarThumbVerticalBackColor
		{
			get { return SystemColors.Control; }
		}

		public virtual Color ScrollBarThumbVerticalBackColor2
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color ScrollBarThumbVerticalHighlightBackColor
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color ScrollBarThumbVerticalHighlightBackColor2
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color ScrollBarThumbVerticalPressedBackColor
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color ScrollBarThumbVerticalPressedBackColor2
		{
			get { return SystemColors.ControlLight; }
		}

		/// <summary>
		/// The plain, horizontal and vertical track backs are Control, and the "2" variants are
		/// ControlLight.
		/// </summary>
		public virtual Color ScrollBarTrackBackColor
		{
			get { return SystemColors.Control; }
		}

		public virtual Color ScrollBarTrackHorizontalBackColor
		{
			get { return SystemColors.Control; }
		}

		public virtual Color ScrollBarTrackHorizontalBackColor2
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color ScrollBarTrackPressedGradientDark
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color ScrollBarTrackPressedGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		/// <summary>
		/// The track section runs ControlLight/Control, the resting pair shared with the thumb and
		/// drop-down buttons.
		/// </summary>
		public virtual Color ScrollBarTrackSectionGradientDark
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color ScrollBarTrackSectionGradientLight
		{
			get { return SystemColors.Control; }
		}

		public virtual Color ScrollBarTrackVerticalBackColor
		{
			get { return SystemColors.Control; }
		}

		public virtual Color ScrollBarTrackVerticalBackColor2
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color ScrollbarBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color ScrollbarButtonForeColor
		{
			get { return SystemColors.ControlText; }
		}

		/// <summary>
		/// A disabled button arrow uses GrayText instead of ControlText.
		/// </summary>
		public virtual Color ScrollbarButtonForeColorDisabled
		{
			get { return SystemColors.GrayText; }
		}

		/// <summary>
		/// A hot tracked button has ControlDark outer and inner borders and a
		/// ControlLight→ControlLightLight fill. The pressed and "scrollbar hot tracked" getters
		/// below return the same values.
		/// </summary>
		public virtual Color ScrollbarButtonHotTrackedBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color ScrollbarButtonHotTrackedGradientDark
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color ScrollbarButtonHotTrackedGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color ScrollbarButtonHotTrackedInnerBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color ScrollbarButtonPressedBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color ScrollbarButtonPressedGradientDark
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color ScrollbarButtonPressedGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color ScrollbarButtonPressedInnerBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color ScrollbarButtonScrollbarHotTrackedBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color ScrollbarButtonScrollbarHotTrackedGradientDark
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color ScrollbarButtonScrollbarHotTrackedGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		/// <summary>
		/// The thumb has a ControlDark border both at rest and hot tracked, and a
		/// ControlLight/Control fill at rest.
		/// </summary>
		public virtual Color ScrollbarThumbBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color ScrollbarThumbGradientDark
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color ScrollbarThumbGradientLight
		{
			get { return SystemColors.Control; }
		}

		public virtual Color ScrollbarThumbHotTrackBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		/// <summary>
		/// The pressed track is ControlLightLight, lighter than the resting Control track.
		/// </summary>
		public virtual Color ScrollbarTrackPressedBackColor
		{
			get { return SystemColors.ControlLightLight; }
		}

		/// <summary>
		/// SeparatorDark, paired with SeparatorLight's ControlLightLight, gives an etched line.
		/// </summary>
		public virtual Color SeparatorDark
		{
			get { return SystemColors.ControlDark; }
		}

		/// <summary>
		/// The tool border returns ControlDark both at rest and on mouse down, so pressing a tool
		/// does not change its border.
		/// </summary>
		public virtual Color ToolBorder
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color ToolBorderMouseDown
		{
			get { return SystemColors.ControlDark; }
		}

		/// <summary>
		/// The light end, like RibbonTabAreaBackColorGradientDark, is Control, so the ribbon tab
		/// area fills flat.
		/// </summary>
		public virtual Color RibbonTabAreaBackColorGradientLight
		{
			get { return SystemColors.Control; }
		}

		public virtual Color TabBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		/// <summary>
		/// Only this hot tracked tab border returns Highlight. TabHotTrackedBorderColor and its "2"
		/// variant return ControlDark.
		/// </summary>
		public virtual Color TabHotTrackedBorderColor1
		{
			get { return SystemColors.Highlight; }
		}

		public virtual Color TabItemSeparatorColor
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color TabItemSeparatorColor2
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color TabNonSelectedInnerGlowBorderColor
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color TabSelectedInnerBorderColorLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		/// <summary>
		/// The first contextual group defaults to Highlight, while the second to sixth return
		/// ControlText.
		/// </summary>
		public virtual Color ContextualTabGroupBackColorFirstDefault
		{
			get { return SystemColors.Highlight; }
		}

		public virtual Color TabHeaderAreaBackColor
		{
			get { return SystemColors.Control; }
		}

		/// <summary>
		/// Non-selected and selected tab text both return ControlText, so selection does not change
		/// tab text colour.
		/// </summary>
		public virtual Color TabNonSelectedForeColor
		{
			get { return SystemColors.ControlText; }
		}

		/// <summary>
		/// A hot tracked non-selected tab gets a Highlight border and a ControlLightLight glow.
		/// </summary>
		public virtual Color TabNonSelectedHotTrackedBorderColor
		{
			get { return SystemColors.Highlight; }
		}

		public virtual Color TabNonSelectedHotTrackedGlowColor
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color TabSelectedForeColor
		{
			get { return SystemColors.ControlText; }
		}

		public virtual Color TabSelectedGradientDark
		{
			get { return SystemColors.Control; }
		}

		public virtual Color TabSelectedGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		/// <summary>
		/// TabSelectedInnerBorderColor and TabSelectedInnerBorderColorLight both return
		/// ControlLightLight.
		/// </summary>
		public virtual Color TabSelectedInnerBorderColor
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color ToolForecolor
		{
			get { return SystemColors.ControlText; }
		}

		/// <summary>
		/// The toolbar uses the ControlLight/Control pair, unlike the dock area's
		/// Control→ControlLightLight.
		/// </summary>
		public virtual Color ToolbarGradientDark
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color ToolbarGradientLight
		{
			get { return SystemColors.Control; }
		}

		/// <summary>
		/// At rest the scroll button is Control with a ControlDark border. When highlighted it
		/// becomes ControlLight with a border from the next getter.
		/// </summary>
		public virtual Color TaskPaneScrollButton
		{
			get { return SystemColors.Control; }
		}

		public virtual Color TaskPaneScrollButtonBorder
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color HighlightTaskPaneScrollButton
		{
			get { return SystemColors.ControlLight; }
		}

		/// <summary>
		/// The highlighted border uses ControlDarkDark, not the ControlDark of the resting border.
		/// </summary>
		public virtual Color HighlightTaskPaneScrollButtonBorder
		{
			get { return SystemColors.ControlDarkDark; }
		}
	}
}
