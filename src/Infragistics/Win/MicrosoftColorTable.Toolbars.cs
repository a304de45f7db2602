/*
 * Supplies, as one piece of the partial class MicrosoftColorTable, the colours of the ribbon,
 * application menus, button groups, menus, galleries, pager buttons, quick customize, tabs and
 * task pane. Each getter returns a System.Drawing.SystemColors member. There are no fields and no
 * state, so nothing is cached and no call order matters. Each read asks SystemColors again, so the
 * result follows the user's current Windows colour scheme. Every property is virtual: a style's
 * subclass changes one colour by overriding just that getter, and drawing code keeps reading the
 * same name.
 */
using System;
using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// The colours the toolbars manager's ribbon, application menu, tabs, pager buttons, galleries, floating toolbars and
	/// task pane draw with. The styles' own values are unknown here: each is a neutral system colour (a text colour for
	/// the fore colours, the dark control colour for borders, the light ones for the light ends of gradients and hot tracking).
	/// </summary>
	public partial class MicrosoftColorTable
	{
		/// <summary>
		/// The add/remove highlight pair ends at ControlLightLight here and at ControlLight in the
		/// "2" variant below, so a two-colour fill drawn from them runs between those two system
		/// shades.
		/// </summary>
		public virtual Color AddRemoveHighlight
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color AddRemoveHighlight2
		{
			get { return SystemColors.ControlLight; }
		}

		/// <summary>
		/// The open state returns the same ControlLightLight as the plain highlight, so opening the
		/// add/remove menu changes nothing here unless a subclass overrides one of the two.
		/// </summary>
		public virtual Color AddRemoveOpenHighlight
		{
			get { return SystemColors.ControlLightLight; }
		}

		/// <summary>
		/// The 2010 application menu colours below keep one scheme. Borders are ControlDark and
		/// resting fills run Control to ControlLightLight. Hot tracked fills run ControlLight to
		/// ControlLightLight, and pressed fills run ControlDark to ControlLight.
		/// </summary>
		public virtual Color ApplicationMenu2010BorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color ApplicationMenu2010ButtonBackColorGradientDark
		{
			get { return SystemColors.Control; }
		}

		public virtual Color ApplicationMenu2010ButtonBackColorGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		/// <summary>
		/// Hot tracking moves only the dark end, from Control to ControlLight, while the light end
		/// stays ControlLightLight. A light-to-dark fill therefore runs
		/// ControlLightLight→ControlLight instead of ControlLightLight→Control.
		/// </summary>
		public virtual Color ApplicationMenu2010ButtonHotTrackedBackColorGradientDark
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color ApplicationMenu2010ButtonHotTrackedBackColorGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		/// <summary>
		/// Inner ControlLightLight against outer ControlDark gives the button a two-tone edge, with
		/// a light line just inside a dark one.
		/// </summary>
		public virtual Color ApplicationMenu2010ButtonInnerBorder
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color ApplicationMenu2010ButtonOuterBorder
		{
			get { return SystemColors.ControlDark; }
		}

		/// <summary>
		/// Pressing shifts both ends one step toward dark. The pair becomes ControlDark and
		/// ControlLight, against Control and ControlLightLight at rest and ControlLight and
		/// ControlLightLight when hot tracked.
		/// </summary>
		public virtual Color ApplicationMenu2010ButtonPressedGradientDark
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color ApplicationMenu2010ButtonPressedGradientLight
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color ApplicationMenu2010ContentAreaBackGroundColor
		{
			get { return SystemColors.Control; }
		}

		public virtual Color ApplicationMenu2010FooterGradientDark
		{
			get { return SystemColors.Control; }
		}

		public virtual Color ApplicationMenu2010FooterGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		/// <summary>
		/// The separator's back is ControlDark and its fore is ControlText, two distinct system
		/// colours, so a separator drawn with both keeps two tones wherever the scheme gives them
		/// different values.
		/// </summary>
		public virtual Color ApplicationMenu2010MenuSeparatorBackColor
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color ApplicationMenu2010MenuSeparatorForeColor
		{
			get { return SystemColors.ControlText; }
		}

		public virtual Color ApplicationMenu2010NavigationAreaItemForeColor
		{
			get { return SystemColors.ControlText; }
		}

		/// <summary>
		/// Disabled navigation items switch from the ControlText of enabled items to GrayText.
		/// </summary>
		public virtual Color ApplicationMenu2010NavigationAreaItemForeColorDisabled
		{
			get { return SystemColors.GrayText; }
		}

		public virtual Color ApplicationMenu2010NavigationAreaItemHotTrackBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		/// <summary>
		/// The hot track background is ControlLight and the pressed background is ControlDark. Both
		/// states share the same ControlDark border.
		/// </summary>
		public virtual Color ApplicationMenu2010NavigationAreaItemHotTrackColor
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color ApplicationMenu2010NavigationAreaItemPressedBackgroundColor
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color ApplicationMenu2010NavigationAreaItemPressedBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		/// <summary>
		/// Active and inactive selected items both return HighlightText, so the text of a selected
		/// item looks the same whether or not the menu is active.
		/// </summary>
		public virtual Color ApplicationMenu2010NavigationAreaItemSelectedActiveForeColor
		{
			get { return SystemColors.HighlightText; }
		}

		public virtual Color ApplicationMenu2010NavigationAreaItemSelectedForeColor
		{
			get { return SystemColors.HighlightText; }
		}

		/// <summary>
		/// The selected item gradient uses the same Control→ControlLightLight pair as the resting
		/// 2010 button, so a selected item and a resting button fill alike.
		/// </summary>
		public virtual Color ApplicationMenu2010NavigationAreaSelectedItemGradientDark
		{
			get { return SystemColors.Control; }
		}

		public virtual Color ApplicationMenu2010NavigationAreaSelectedItemGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		/// <summary>
		/// Both border colours return ControlDark, so a border drawn as two lines from this and
		/// ApplicationMenuBorderColor2 shows as one colour. The main area, button group, menu
		/// header, ribbon group and pager "2" border pairs behave the same way.
		/// </summary>
		public virtual Color ApplicationMenuBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color ApplicationMenuBorderColor2
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color ApplicationMenuButtonBackColorGradientDark
		{
			get { return SystemColors.Control; }
		}

		public virtual Color ApplicationMenuButtonBackColorGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color ApplicationMenuButtonBorder
		{
			get { return SystemColors.ControlDark; }
		}

		/// <summary>
		/// These return the same ControlLight→ControlLightLight hot track pair as the 2010 button.
		/// They are separate getters, so overriding one set leaves the other unchanged.
		/// </summary>
		public virtual Color ApplicationMenuButtonHotTrackedBackColorGradientDark
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color ApplicationMenuButtonHotTrackedBackColorGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color ApplicationMenuFooterToolGradientDark
		{
			get { return SystemColors.Control; }
		}

		public virtual Color ApplicationMenuFooterToolGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		/// <summary>
		/// The ControlDark bottom border closes the Control→ControlLightLight header gradient above
		/// it with a darker line.
		/// </summary>
		public virtual Color ApplicationMenuHeaderBorderBottom
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color ApplicationMenuHeaderGradientDark
		{
			get { return SystemColors.Control; }
		}

		public virtual Color ApplicationMenuHeaderGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color ApplicationMenuMainAreaBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color ApplicationMenuMainAreaBorderColor2
		{
			get { return SystemColors.ControlDark; }
		}

		/// <summary>
		/// The left and right backgrounds both return Control, so the two columns of the main area
		/// are not told apart by colour in this table.
		/// </summary>
		public virtual Color ApplicationMenuMainAreaLeftBackColor
		{
			get { return SystemColors.Control; }
		}

		public virtual Color ApplicationMenuMainAreaRightBackColor
		{
			get { return SystemColors.Control; }
		}

		public virtual Color ApplicationMenuSideStripGradientDark
		{
			get { return SystemColors.Control; }
		}

		public virtual Color ApplicationMenuSideStripGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color ButtonGroupBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color ButtonGroupBorderColor2
		{
			get { return SystemColors.ControlDark; }
		}

		/// <summary>
		/// The inner border is ControlLightLight, inside the ControlDark outer border, giving the
		/// same light-within-dark edge as the 2010 application menu button.
		/// </summary>
		public virtual Color ButtonGroupBorderInner
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color ButtonGroupGradientDark
		{
			get { return SystemColors.Control; }
		}

		public virtual Color ButtonGroupGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		/// <summary>
		/// The dark side is ControlDark and the light side is ControlLightLight, so two adjacent
		/// lines drawn from this pair give an etched separator.
		/// </summary>
		public virtual Color ButtonGroupSeparatorDark
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color ButtonGroupSeparatorLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		/// <summary>
		/// Returns a fixed ControlLight, not a colour computed from another one. Nothing among
		/// these getters blends or lightens colours.
		/// </summary>
		public virtual Color ButtonHighlightLightenColor
		{
			get { return SystemColors.ControlLight; }
		}

		/// <summary>
		/// Every contextual tab colour in this group returns ControlText: client area, group backs
		/// second to sixth, captions and selected border. Contextual groups are therefore not told
		/// apart by colour. Only ContextualTabGroupBackColorFirstDefault, declared with the tab
		/// colours of the class, returns Highlight.
		/// </summary>
		public virtual Color ContextualTabClientAreaGradientDark
		{
			get { return SystemColors.ControlText; }
		}

		public virtual Color ContextualTabClientAreaGradientLight
		{
			get { return SystemColors.ControlText; }
		}

		public virtual Color ContextualTabGroupBackColorFifthDefault
		{
			get { return SystemColors.ControlText; }
		}

		public virtual Color ContextualTabGroupBackColorFourthDefault
		{
			get { return SystemColors.ControlText; }
		}

		public virtual Color ContextualTabGroupBackColorSecondDefault
		{
			get { return SystemColors.ControlText; }
		}

		public virtual Color ContextualTabGroupBackColorSixthDefault
		{
			get { return SystemColors.ControlText; }
		}

		public virtual Color ContextualTabGroupBackColorThirdDefault
		{
			get { return SystemColors.ControlText; }
		}

		/// <summary>
		/// The caption and hot tracked caption gradients have ControlText at both ends, so either
		/// gradient paints one flat colour and hot tracking a caption changes nothing here.
		/// </summary>
		public virtual Color ContextualTabGroupCaptionGradientDark
		{
			get { return SystemColors.ControlText; }
		}

		public virtual Color ContextualTabGroupCaptionGradientLight
		{
			get { return SystemColors.ControlText; }
		}

		public virtual Color ContextualTabGroupCaptionHotTrackGradientDark
		{
			get { return SystemColors.ControlText; }
		}

		public virtual Color ContextualTabGroupCaptionHotTrackGradientLight
		{
			get { return SystemColors.ControlText; }
		}

		public virtual Color ContextualTabSelectedBorderColor
		{
			get { return SystemColors.ControlText; }
		}

		/// <summary>
		/// The dock area fill runs Control→ControlLightLight, the same pair as most resting fills
		/// in this group.
		/// </summary>
		public virtual Color DockAreaGradientDark
		{
			get { return SystemColors.Control; }
		}

		public virtual Color DockAreaGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color FloatingControlContainerToolbar
		{
			get { return SystemColors.Control; }
		}

		/// <summary>
		/// The floating caption uses ActiveCaption, while its text, the next property, uses
		/// ControlText.
		/// </summary>
		public virtual Color FloatingToolbarCaption
		{
			get { return SystemColors.ActiveCaption; }
		}

		public virtual Color FloatingToolbarCaptionText
		{
			get { return SystemColors.ControlText; }
		}

		public virtual Color GalleryPreview
		{
			get { return SystemColors.Control; }
		}

		/// <summary>
		/// The preview border is ControlDark and the preview button area uses the usual
		/// Control→ControlLightLight resting pair.
		/// </summary>
		public virtual Color GalleryPreviewBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color GalleryPreviewButtonAreaGradientDark
		{
			get { return SystemColors.Control; }
		}

		public virtual Color GalleryPreviewButtonAreaGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		/// <summary>
		/// The resting header runs Control→ControlLightLight and the hot tracked header runs
		/// ControlLight→ControlLightLight. The group box borders, ControlDark and
		/// ControlLightLight, are declared with the desktop alert and pager colours of the class.
		/// </summary>
		public virtual Color GroupBoxHeaderAreaGradientDark
		{
			get { return SystemColors.Control; }
		}

		public virtual Color GroupBoxHeaderAreaGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color GroupBoxHotTrackedHeaderAreaGradientDark
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color GroupBoxHotTrackedHeaderAreaGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color GroupCaptionForeColor
		{
			get { return SystemColors.ControlText; }
		}

		/// <summary>
		/// The pressed and not-pressed navigation buttons both return ControlDark, so the two
		/// states are not told apart by this colour.
		/// </summary>
		public virtual Color HighlightNotPressedTaskPaneNavigationAreaButton
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color HighlightPressedTaskPaneNavigationAreaButton
		{
			get { return SystemColors.ControlDark; }
		}

		/// <summary>
		/// The floating highlight is a single ControlLight. The docked highlight runs
		/// ControlLight→ControlLightLight, the same pair as other hot tracked fills.
		/// </summary>
		public virtual Color HighlightQuickCustomizeFloating
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color HighlightQuickCustomizeGradientDark
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color HighlightQuickCustomizeGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		/// <summary>
		/// The light end is ControlLightLight. The dark end, MainMenuBarGradientDark, is declared
		/// with the group box colours and returns Control, so the bar runs
		/// ControlLightLight→Control.
		/// </summary>
		public virtual Color MainMenuBarGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		/// <summary>
		/// Disabled tools use GrayText. The plain, highlighted and highlighted-pressed getters all
		/// return ControlText, so a tool's text colour does not change on hover or press.
		/// </summary>
		public virtual Color MainMenuToolDisabledForecolor
		{
			get { return SystemColors.GrayText; }
		}

		public virtual Color MainMenuToolForecolor
		{
			get { return SystemColors.ControlText; }
		}

		public virtual Color MainMenuToolHighlightForecolor
		{
			get { return SystemColors.ControlText; }
		}

		public virtual Color MainMenuToolHighlightPressedForecolor
		{
			get { return SystemColors.ControlText; }
		}

		public virtual Color MenuExpandButtonGradientDark
		{
			get { return SystemColors.Control; }
		}

		public virtual Color MenuExpandButtonGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		/// <summary>
		/// The menu header uses a Control back, ControlDark for both border lines and ControlText
		/// text, so it shows against its border and text, not through any gradient.
		/// </summary>
		public virtual Color MenuHeaderBackColor
		{
			get { return SystemColors.Control; }
		}

		public virtual Color MenuHeaderBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color MenuHeaderBorderColor2
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color MenuHeaderForeColor
		{
			get { return SystemColors.ControlText; }
		}

		/// <summary>
		/// MenuIconAreaBorderColor and MenuIconAreaBorderDark both return ControlDark, while the
		/// light border is ControlLightLight.
		/// </summary>
		public virtual Color MenuIconAreaBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color MenuIconAreaBorderDark
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color MenuIconAreaBorderLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		/// <summary>
		/// The expanded icon area runs Control→ControlLightLight. MenuIconAreaGradientDark and
		/// MenuIconAreaGradientLight return ControlLight and Control instead.
		/// </summary>
		public virtual Color MenuIconAreaExpandedGradientDark
		{
			get { return SystemColors.Control; }
		}

		public virtual Color MenuIconAreaExpandedGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		/// <summary>
		/// The plain border highlight is ControlLightLight and the "2" variant is ControlDark, so a
		/// highlighted item drawn with both gets a light and a dark edge.
		/// </summary>
		public virtual Color MenuItemBorderHighlight
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color MenuItemBorderHighlight2
		{
			get { return SystemColors.ControlDark; }
		}

		/// <summary>
		/// Both overlay colours return ControlLight, so a second overlay drawn over the first adds
		/// no new shade.
		/// </summary>
		public virtual Color MenuItemHighlightOverlayColor
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color MenuItemHighlightOverlayColor2
		{
			get { return SystemColors.ControlLight; }
		}

		/// <summary>
		/// The pager buttons keep three states. Resting runs Control→ControlLightLight, hot tracked
		/// runs ControlLight→ControlLightLight and pressed runs ControlDark→ControlLight. The main
		/// borders, declared with the misc colours, return ControlDark, Highlight and
		/// ControlDarkDark, while every "2" border here is ControlDark.
		/// </summary>
		public virtual Color PagerButtonBorderColor2
		{
			get { return SystemColors.ControlDark; }
		}

		/// <summary>
		/// The inner border is ControlLightLight in the resting, hot tracked and pressed states
		/// alike, so only the outer borders and fills mark the state.
		/// </summary>
		public virtual Color PagerButtonBorderInner
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color PagerButtonGradientDark
		{
			get { return SystemColors.Control; }
		}

		public virtual Color PagerButtonGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color PagerButtonHotTrackedBorderColor2
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color PagerButtonHotTrackedBorderInner
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color PagerButtonHotTrackedGradientDark
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color PagerButtonHotTrackedGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color PagerButtonPressedBorderColor2
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color PagerButtonPressedBorderInner
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color PagerButtonPressedGradientDark
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color PagerButtonPressedGradientLight
		{
			get { return SystemColors.ControlLight; }
		}

		/// <summary>
		/// The popup gallery uses the table's usual roles: ControlDark for borders, Control for
		/// backs, ControlText for text and ControlLight/ControlLightLight for hot tracked fills.
		/// </summary>
		public virtual Color PopupGalleryControlBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color PopupGalleryFilterBarBackColor
		{
			get { return SystemColors.Control; }
		}

		public virtual Color PopupGalleryFilterBarBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		/// <summary>
		/// The filter bar text is ControlText both at rest and hot tracked, so only its gradient,
		/// Control→ControlLightLight at rest and ControlLight→ControlLightLight hot tracked,
		/// changes on hover.
		/// </summary>
		public virtual Color PopupGalleryFilterBarForeColor
		{
			get { return SystemColors.ControlText; }
		}

		public virtual Color PopupGalleryFilterBarGradientDark
		{
			get { return SystemColors.Control; }
		}

		public virtual Color PopupGalleryFilterBarGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color PopupGalleryFilterBarHotTrackedForeColor
		{
			get { return SystemColors.ControlText; }
		}

		public virtual Color PopupGalleryFilterBarHotTrackedGradientDark
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color PopupGalleryFilterBarHotTrackedGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		/// <summary>
		/// The group area and header backs both return Control, so a header stands out from its
		/// area through its ControlDark borders and ControlText text, not its fill.
		/// </summary>
		public virtual Color PopupGalleryGroupAreaBackColor
		{
			get { return SystemColors.Control; }
		}

		public virtual Color PopupGalleryGroupHeaderBackColor
		{
			get { return SystemColors.Control; }
		}

		public virtual Color PopupGalleryGroupHeaderBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color PopupGalleryGroupHeaderBorderColor2
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color PopupGalleryGroupHeaderForeColor
		{
			get { return SystemColors.ControlText; }
		}

		public virtual Color PopupGalleryItemForeColor
		{
			get { return SystemColors.ControlText; }
		}

		public virtual Color PopupGalleryItemHotTrackedBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color PopupGalleryItemHotTrackedGradientDark
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color PopupGalleryItemHotTrackedGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		/// <summary>
		/// Hot tracked-and-selected returns the same three colours as hot tracked alone: a
		/// ControlDark border and a ControlLight→ControlLightLight fill. A selected item under the
		/// mouse looks like any hot tracked item.
		/// </summary>
		public virtual Color PopupGalleryItemHotTrackedSelectedBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color PopupGalleryItemHotTrackedSelectedGradientDark
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color PopupGalleryItemHotTrackedSelectedGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		/// <summary>
		/// The image highlight is a ControlLight fill with a ControlDark border, the same pair as a
		/// hot tracked item's dark end and border.
		/// </summary>
		public virtual Color PopupGalleryItemImageHighlightBackColor
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color PopupGalleryItemImageHighlightBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		/// <summary>
		/// A pressed item runs ControlDark→ControlLight, one step darker at each end than a hot
		/// tracked item.
		/// </summary>
		public virtual Color PopupGalleryItemPressedBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color PopupGalleryItemPressedGradientDark
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color PopupGalleryItemPressedGradientLight
		{
			get { return SystemColors.ControlLight; }
		}

		/// <summary>
		/// A selected item at rest runs Control→ControlLightLight, so it differs from a hot tracked
		/// item only at the dark end.
		/// </summary>
		public virtual Color PopupGalleryItemSelectedBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color PopupGalleryItemSelectedGradientDark
		{
			get { return SystemColors.Control; }
		}

		public virtual Color PopupGalleryItemSelectedGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color PopupGalleryPreviewBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color PopupGalleryPreviewItemAreaBackColor
		{
			get { return SystemColors.Control; }
		}

		/// <summary>
		/// The hot tracked preview area is ControlLight against a resting Control, a single-colour
		/// change with no gradient.
		/// </summary>
		public virtual Color PopupGalleryPreviewItemAreaHotTrackedBackColor
		{
			get { return SystemColors.ControlLight; }
		}

		/// <summary>
		/// The resize handle has a ControlDark border and the resting Control→ControlLightLight
		/// fill.
		/// </summary>
		public virtual Color PopupGalleryResizeHandleBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color PopupGalleryResizeHandleGradientDark
		{
			get { return SystemColors.Control; }
		}

		public virtual Color PopupGalleryResizeHandleGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		/// <summary>
		/// Scroll items keep three states with one shared ControlDark border colour. Resting runs
		/// Control→ControlLightLight, hot tracked runs ControlLight→ControlLightLight and pressed
		/// runs ControlDark→ControlLight.
		/// </summary>
		public virtual Color PopupMenuScrollItemBorder
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color PopupMenuScrollItemGradientDark
		{
			get { return SystemColors.Control; }
		}

		public virtual Color PopupMenuScrollItemGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color PopupMenuScrollItemHotTrackedBorder
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color PopupMenuScrollItemHotTrackedGradientDark
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color PopupMenuScrollItemHotTrackedGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color PopupMenuScrollItemPressedBorder
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color PopupMenuScrollItemPressedGradientDark
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color PopupMenuScrollItemPressedGradientLight
		{
			get { return SystemColors.ControlLight; }
		}

		/// <summary>
		/// The open popup tool uses the resting Control→ControlLightLight pair, not a hot or
		/// pressed pair.
		/// </summary>
		public virtual Color PopupMenuToolOpenGradientDark
		{
			get { return SystemColors.Control; }
		}

		public virtual Color PopupMenuToolOpenGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		/// <summary>
		/// Popup ribbon group buttons return the same values as the RibbonGroupButton getters
		/// further down. Overriding one set does not change the other.
		/// </summary>
		public virtual Color PopupRibbonGroupButtonBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color PopupRibbonGroupButtonBorderColor2
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color PopupRibbonGroupButtonGradientDark
		{
			get { return SystemColors.Control; }
		}

		public virtual Color PopupRibbonGroupButtonGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color PopupRibbonGroupButtonHotTrackedBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color PopupRibbonGroupButtonHotTrackedBorderColor2
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color PopupRibbonGroupButtonHotTrackedGradientDark
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color PopupRibbonGroupButtonHotTrackedGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color PopupRibbonGroupButtonPressedBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color PopupRibbonGroupButtonPressedBorderColor2
		{
			get { return SystemColors.ControlDark; }
		}

		/// <summary>
		/// The pressed dark end is ControlDark, matching RibbonGroupButtonPressedGradientDark.
		/// </summary>
		public virtual Color PopupRibbonGroupButtonPressedGradientDark
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color QuickCustomizeForecolor
		{
			get { return SystemColors.ControlText; }
		}

		public virtual Color QuickCustomizeGradientDark
		{
			get { return SystemColors.Control; }
		}

		public virtual Color QuickCustomizeGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		/// <summary>
		/// The open floating colour is Control. The open gradient equals the closed
		/// Control→ControlLightLight gradient, so opening quick customize does not change its fill.
		/// </summary>
		public virtual Color QuickCustomizeOpenFloating
		{
			get { return SystemColors.Control; }
		}

		public virtual Color QuickCustomizeOpenGradientDark
		{
			get { return SystemColors.Control; }
		}

		public virtual Color QuickCustomizeOpenGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		/// <summary>
		/// Inner ControlLightLight over outer ControlDark gives the caption area a light line above
		/// a dark one along its bottom.
		/// </summary>
		public virtual Color RibbonCaptionAreaBottomInnerBorder
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color RibbonCaptionAreaBottomOuterBorder
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color RibbonGroupBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color RibbonGroupBorderColor2
		{
			get { return SystemColors.ControlDark; }
		}

		/// <summary>
		/// Ribbon group buttons keep the three-state scheme. Borders are ControlDark throughout,
		/// with fills at rest Control→ControlLightLight, hot tracked ControlLight→ControlLightLight
		/// and pressed ControlDark→ControlLight.
		/// </summary>
		public virtual Color RibbonGroupButtonBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color RibbonGroupButtonBorderColor2
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color RibbonGroupButtonForeColor
		{
			get { return SystemColors.ControlText; }
		}

		public virtual Color RibbonGroupButtonGradientDark
		{
			get { return SystemColors.Control; }
		}

		public virtual Color RibbonGroupButtonGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color RibbonGroupButtonHotTrackedBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color RibbonGroupButtonHotTrackedBorderColor2
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color RibbonGroupButtonHotTrackedGradientDark
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color RibbonGroupButtonHotTrackedGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color RibbonGroupButtonPressedBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color RibbonGroupButtonPressedBorderColor2
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color RibbonGroupButtonPressedGradientDark
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color RibbonGroupButtonPressedGradientLight
		{
			get { return SystemColors.ControlLight; }
		}

		/// <summary>
		/// The dialog box launcher edge pairs an inner ControlLightLight with an outer ControlDark.
		/// </summary>
		public virtual Color RibbonGroupDialogBoxLauncherInnerBorderColor
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color RibbonGroupDialogBoxLauncherOuterBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color RibbonGroupDropDownBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color RibbonGroupDropDownGradientDark
		{
			get { return SystemColors.Control; }
		}

		public virtual Color RibbonGroupDropDownGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		/// <summary>
		/// The hot tracked ribbon group keeps the ControlDark borders of the resting group and
		/// lightens only its content area, to ControlLight→ControlLightLight.
		/// </summary>
		public virtual Color RibbonGroupHotTrackedBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color RibbonGroupHotTrackedBorderColor2
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color RibbonGroupHotTrackedContentAreaGradientDark
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color RibbonGroupHotTrackedContentAreaGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		/// <summary>
		/// The top and bottom quick access toolbars return the same values: Control backs,
		/// Control→ControlLightLight gradients and ControlDark borders. They are not told apart by
		/// colour.
		/// </summary>
		public virtual Color RibbonQATBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color RibbonQATBottomBackColor
		{
			get { return SystemColors.Control; }
		}

		public virtual Color RibbonQATBottomBackColorGradientDark
		{
			get { return SystemColors.Control; }
		}

		public virtual Color RibbonQATBottomBackColorGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color RibbonQATBottomBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		/// <summary>
		/// The glyph pair is Control and ControlLightLight, the same as the toolbar's resting
		/// gradient, so a glyph drawn over that gradient may blend into it.
		/// </summary>
		public virtual Color RibbonQATGlyphDark
		{
			get { return SystemColors.Control; }
		}

		public virtual Color RibbonQATGlyphLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color RibbonQATLowerBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color RibbonQATTopBackColor
		{
			get { return SystemColors.Control; }
		}

		public virtual Color RibbonQATTopBackColorGradientDark
		{
			get { return SystemColors.Control; }
		}

		public virtual Color RibbonQATTopBackColorGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		/// <summary>
		/// The dark end is Control. The light end, RibbonTabAreaBackColorGradientLight, declared
		/// with the tab colours, is also Control, so the tab area gradient paints flat Control.
		/// </summary>
		public virtual Color RibbonTabAreaBackColorGradientDark
		{
			get { return SystemColors.Control; }
		}

		/// <summary>
		/// The tab separators pair ControlDark with ControlLightLight, giving the same etched look
		/// as the button group separators.
		/// </summary>
		public virtual Color RibbonTabItemSeparatorDark
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color RibbonTabItemSeparatorLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		/// <summary>
		/// SeparatorLight is ControlLightLight. SeparatorDark, declared with the tool border
		/// colours, is ControlDark.
		/// </summary>
		public virtual Color SeparatorLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color SplitButtonExtraHightlightOverlayColor
		{
			get { return SystemColors.Control; }
		}

		public virtual Color TabForeColor
		{
			get { return SystemColors.ControlText; }
		}

		public virtual Color TabGlowBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		/// <summary>
		/// TabHotTrackedBorderColor and its "2" variant return ControlDark, and the Light variant
		/// returns ControlLightLight. TabHotTrackedBorderColor1, declared with the tab colours,
		/// returns Highlight, so only that border picks up the selection colour.
		/// </summary>
		public virtual Color TabHotTrackedBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color TabHotTrackedBorderColor2
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color TabHotTrackedBorderColorLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		/// <summary>
		/// Both non-selected hot tracked backs return ControlLight, so a fill between them is flat.
		/// </summary>
		public virtual Color TabNonSelectedHotTrackedBackColor
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color TabNonSelectedHotTrackedBackColor2
		{
			get { return SystemColors.ControlLight; }
		}

		/// <summary>
		/// A selected tab has a Control back and a ControlDark border.
		/// </summary>
		public virtual Color TabSelectedBackColor
		{
			get { return SystemColors.Control; }
		}

		public virtual Color TabSelectedBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		/// <summary>
		/// The active caption runs Control→ControlLightLight. The border is ControlDark, and the
		/// content and navigation areas are both flat Control.
		/// </summary>
		public virtual Color TaskPaneActiveCaptionDark
		{
			get { return SystemColors.Control; }
		}

		public virtual Color TaskPaneActiveCaptionLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color TaskPaneBorder
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color TaskPaneContentArea
		{
			get { return SystemColors.Control; }
		}

		public virtual Color TaskPaneNavigationArea
		{
			get { return SystemColors.Control; }
		}

		/// <summary>
		/// Disabled tools use GrayText, against the ControlText of ToolForecolor.
		/// </summary>
		public virtual Color ToolDisabledForecolor
		{
			get { return SystemColors.GrayText; }
		}

		/// <summary>
		/// Dark and Medium both return ControlDark and Light returns ControlLightLight, so a corner
		/// shadow drawn in three steps shows only two tones.
		/// </summary>
		public virtual Color ToolbarCornerShadowDark
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color ToolbarCornerShadowLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color ToolbarCornerShadowMedium
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color ToolbarUnderline
		{
			get { return SystemColors.ControlDark; }
		}
	}
}
