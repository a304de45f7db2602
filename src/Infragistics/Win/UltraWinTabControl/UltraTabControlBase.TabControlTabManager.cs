/*
 * Connects a general tab engine to this tab control through two nested helpers: a manager subclass
 * that overrides the engine's behavior hooks, and a provider that exposes the control's settings
 * through ITabProvider. The manager is built from the owning control's provider and keeps a
 * reference to the control. Most of its overrides read the control's resolved settings,
 * appearances and style roles instead of keeping their own. Clicks on the close and new-tab
 * buttons go back to the control, which raises its add events and closes or selects tabs. Button
 * appearances are built by layering style roles and control appearances in a fixed order. Under
 * ViewStyle.Office2007 with the Office2007Ribbon style, the manager paints some tab borders and
 * hot-track glows itself instead of using the base drawing.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Security.Permissions;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Runtime;
using Infragistics.Win.IGControls;
using Infragistics.Win.Misc;
using Infragistics.Win.Notifications;
using Infragistics.Win.UltraWinTabs;

using ImageList = System.Windows.Forms.ImageList;

namespace Infragistics.Win.UltraWinTabControl
{
	/// <summary>
	/// A Control that enables the creation of tabbed UI.
	/// </summary>
	[DesignerSerializer("Infragistics.Win.UltraWinTabControl.TabControlCodeDomSerializer, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
	[Designer("Infragistics.Win.UltraWinTabControl.Design.UltraTabControlBaseDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb")]
	[DefaultProperty("Tabs")]
	[DefaultEvent("SelectedTabChanged")]
	public abstract partial class UltraTabControlBase : UltraControlBase, IImageListProvider, System.ComponentModel.ISupportInitialize, INotificationBadgeSettingsOwner
	{
		#region Nested Classes
		#region TabControlTabManager
		/// <summary>
		/// Internal, for TabControl usage only. Do not use this method directly.
		/// A derivative of TabManager for determining tab behavior depending on 
		/// the type of tabcontrol.
		/// </summary>
		protected class TabControlTabManager : TabManager
		{
			#region Member Variables

			/// <summary>
			/// The owning control, assigned once in the constructor; most overrides read their
			/// settings from it on every call rather than caching them.
			/// </summary>
			private UltraTabControlBase tabControl;

			#endregion // Member Variables

			#region Constructor

			/// <summary>
			/// Passes the control's TabProvider to the base engine before the field is stored, so
			/// the control must already have created its provider. A null control throws while the
			/// base-call argument is evaluated, before the field is set.
			/// </summary>
			internal TabControlTabManager(UltraTabControlBase tabControl)
				: base(tabControl.TabProvider)
			{
				this.tabControl = tabControl;
			}

			#endregion // Constructor

			#region Base class overrides

			#region CanCloseTab

			/// <summary>
			/// True only when there is an active tab and CanCloseTab allows closing it. With no
			/// active tab the answer is false; it does not fall back to the control-wide
			/// AllowTabClosing setting.
			/// </summary>
			internal bool CanActiveTabBeClosed
			{
				get
				{
					UltraTab activeTab = tabControl.ActiveTab;
					if (activeTab == null)
					 return false;

					return this.CanCloseTab( activeTab );
				}
			}

			#endregion // CanCloseTab

			/// <summary>
			/// The per-tab setting wins over the control setting: a tab whose AllowClosing is True
			/// or False decides alone, and Default defers to the control's AllowTabClosing. For
			/// example, AllowClosing False on the tab with AllowTabClosing true on the control
			/// yields false.
			/// </summary>
			protected internal override bool CanCloseTab(ITabItem tab)
			{

				// A null or non-UltraTab argument falls back to the selected tab item. If that is
				// not an UltraTab either, only the control-wide setting is consulted.
				UltraTab tabAsTab = tab as UltraTab ?? this.SelectedTabItem as UltraTab;

				// If we have a tab and if it's value isn't Default, just use its value
				if ( tabAsTab != null && tabAsTab.AllowClosing != DefaultableBoolean.Default )
					return tabAsTab.AllowClosing == DefaultableBoolean.True;

				// Otherwise, use the property on the tab control itself
				return tabControl.AllowTabClosing;
			}

			#region CloseButtonClick

			/// <summary>
			/// Close buttons do nothing at design time, so clicks in the designer never remove tabs
			/// through this path.
			/// </summary>
			protected internal override void CloseButtonClick(ITabItem tab, TabCloseReason reason)
			{
				if (tabControl.DesignMode)
					return;

				// Uses the same fallback as CanCloseTab: a null tab argument closes the selected
				// tab. If neither the argument nor the selection is an UltraTab, the click is
				// ignored.
				UltraTab tabAsTab = tab as UltraTab ?? this.SelectedTabItem as UltraTab;

				// If we found a tab, close it
				if (tabAsTab != null)
					tabAsTab.Close( reason );
			}

			#endregion // CloseButtonClick

			#region NewTabButtonClick

			/// <summary>
			/// Handles the new-tab button in this order: a cancelable before-event, creating the
			/// tab, selecting it, then the after-event. Each step goes through the control; nothing
			/// happens at design time.
			/// </summary>
			protected internal override void NewTabButtonClick()
			{
				if (tabControl.DesignMode)
					return;

				System.ComponentModel.CancelEventArgs args = new System.ComponentModel.CancelEventArgs();
				// The control itself is passed as the sender. A handler that sets Cancel stops the
				// add before any tab is created, and no after-event is raised.
				tabControl.OnManagerBeforeTabAdded(tabControl, args);
				if (args.Cancel)
					return;

				// AddNewTab may return null; in that case the selection does not change and the
				// after-event is not raised.
				UltraTab addedTab = tabControl.AddNewTab();
				if (addedTab == null)
					return;

				// The tab is selected before the after-event, so that event's handlers already see
				// the new tab as SelectedTab.
				tabControl.SelectedTab = addedTab;

				TabEventArgs e = new TabEventArgs(addedTab);
				tabControl.OnManagerAfterTabAdded(tabControl, e);
			}

			#endregion // NewTabButtonClick

			#region CreateNewTabAreaElement

			/// <summary>
			/// Replaces the base group element with a TabHeaderAreaUIElement tied to the owning
			/// control, so the header area uses the control's own element type.
			/// </summary>
			protected override TabGroupUIElement CreateNewTabAreaElement(UIElement parentElement)
			{
				return new TabHeaderAreaUIElement(parentElement, tabControl);
			}

			#endregion // CreateNewTabAreaElement

            #region DrawTabBorders

            /// <summary>
            /// Paints custom borders only for a tab that is active but not selected, while the
            /// control resolves to ViewStyle.Office2007 with the Office2007Ribbon style; that path
            /// returns true after drawing. Every other tab or style goes to the base implementation
            /// unchanged.
            /// </summary>
            protected internal override bool DrawTabBorders(ITabItem tab, ref UIElementDrawParams drawParams)
            {
                // Both flags come from the provider's state bits, so a tab takes the custom path
                // only when the Active bit is set and the Selected bit is clear.
                bool isActive = (TabProvider.GetTabItemState(tab) & TabState.Active) != 0;
                bool isSelected = (TabProvider.GetTabItemState(tab) & TabState.Selected) != 0;
                if (tabControl.ViewStyleResolved == ViewStyle.Office2007 &&
                    tabControl.StyleResolved ==
                    UltraTabControlStyle.Office2007Ribbon &&
                    isActive &&
                    !isSelected)
                {
                    // The incoming border color is kept as originalColor so the inner side lines
                    // below use the unblended color, even after the border color in drawParams has
                    // been replaced.
                    Color borderColor = drawParams.AppearanceData.BorderColor;

                    Color originalColor = borderColor;

                    // A fresh AppearanceData with only the BorderColor flag requested asks the
                    // control for just the client area's border color.
                    AppearanceData appearance = new AppearanceData();
                    AppearancePropFlags flags = AppearancePropFlags.BorderColor;

                    tabControl.ResolveClientAreaAppearance(ref appearance, ref flags);

                    // An empty client-area color leaves the tab's border color as it is. Otherwise
                    // the two are blended with weights 0.35 for the tab border and 0.65 for the
                    // client-area border, and the result is written back into drawParams.
                    if (appearance.BorderColor != Color.Empty)
                    {
                        borderColor = DrawUtility.CombineRgbColors(
                            borderColor, 35m / 100,
                            appearance.BorderColor, 65m / 100);

                        drawParams.AppearanceData.BorderColor = borderColor;
                    }

                    // Rectangle.Right and Bottom lie one pixel past the last pixel inside the tab,
                    // so the offsets below, such as Right - 2 and Bottom - 1, keep every line
                    // within the tab's bounds.
                    Rectangle rect = drawParams.Element.Rect;

                    // The outer border is drawn first, with the possibly blended color, by the
                    // shared VisualStudio2005 tab routine; the extra lines below are then painted
                    // over it.
                    DrawVisualStudio2005Tab(TabOrientationResolved, rect, ref drawParams, borderColor, tab);

                    // The original, unblended border color draws two lines just inside the tab's
                    // long sides.
                    Pen penSolid = drawParams.GetPen(DrawCache.PenType.Solid, originalColor);

                    // Each orientation places the two lines one pixel inside the long sides and
                    // leaves a two-pixel gap at the tab's outer end. For a top tab with Rect (0,
                    // 0, 60, 20), the lines run at x = 1 and x = 58, from y = 2 down to y = 19.
                    switch (this.TabOrientationResolved)
                    {
                        case TabOrientation.TopLeft:
                        case TabOrientation.TopRight:
                            {
                                drawParams.Graphics.DrawLine(
                                    penSolid,
                                    new Point(rect.Left + 1, rect.Top + 2),
                                    new Point(rect.Left + 1, rect.Bottom - 1));

                                drawParams.Graphics.DrawLine(
                                    penSolid,
                                    new Point(rect.Right - 2, rect.Top + 2),
                                    new Point(rect.Right - 2, rect.Bottom - 1));

                                break;
                            }

                        // Bottom tabs mirror the top case vertically: the lines start at Top and
                        // stop at Bottom - 3, so the gap sits at the bottom edge.
                        case TabOrientation.BottomLeft:
                        case TabOrientation.BottomRight:
                            {
                                drawParams.Graphics.DrawLine(
                                    penSolid,
                                    new Point(rect.Left + 1, rect.Top),
                                    new Point(rect.Left + 1, rect.Bottom - 3));

                                drawParams.Graphics.DrawLine(
                                    penSolid,
                                    new Point(rect.Right - 2, rect.Top),
                                    new Point(rect.Right - 2, rect.Bottom - 3));

                                break;
                            }

                        // Left tabs turn the pattern sideways: horizontal lines at Top + 1 and
                        // Bottom - 2, starting two pixels in from the left edge.
                        case TabOrientation.LeftTop:
                        case TabOrientation.LeftBottom:
                            {
                                drawParams.Graphics.DrawLine(
                                    penSolid,
                                    new Point(rect.Left + 2, rect.Top + 1),
                                    new Point(rect.Right - 1, rect.Top + 1));

                                drawParams.Graphics.DrawLine(
                                    penSolid,
                                    new Point(rect.Left + 2, rect.Bottom - 2),
                                    new Point(rect.Right - 1, rect.Bottom - 2));

                                break;
                            }

                        // Right tabs mirror the left case: the lines begin at Left and end at
                        // Right - 3, leaving the gap on the right.
                        case TabOrientation.RightTop:
                        case TabOrientation.RightBottom:
                            {
                                drawParams.Graphics.DrawLine(
                                    penSolid,
                                    new Point(rect.Left, rect.Top + 1),
                                    new Point(rect.Right - 3, rect.Top + 1));

                                drawParams.Graphics.DrawLine(
                                    penSolid,
                                    new Point(rect.Left, rect.Bottom - 2),
                                    new Point(rect.Right - 3, rect.Bottom - 2));

                                break;
                            }
                    }

                    // color1 is the darker of the two back colors, compared by
                    // Color.GetBrightness. Only the Black color scheme uses it, to paint the
                    // stepped edge lines below.
                    Color color1 =
                        drawParams.AppearanceData.BackColor.GetBrightness() <
                        drawParams.AppearanceData.BackColor2.GetBrightness() ?
                        drawParams.AppearanceData.BackColor :
                        drawParams.AppearanceData.BackColor2;

                    // White with alpha 175 and white with alpha 75 give a stronger and a fainter
                    // translucent highlight line for schemes other than Black.
                    Color highlight = Color.FromArgb(175, Color.White);

                    Color highlight2 = Color.FromArgb(75, Color.White);

                    Pen penHighlight =
                        drawParams.GetPen(DrawCache.PenType.Solid,
                        highlight);

                    // The fainter pen is requested under a different pen type from the stronger
                    // one, so the two highlight pens are fetched separately.
                    Pen penHighlight2 =
                        drawParams.GetPen(DrawCache.PenType.Solid2,
                        highlight2);

                    bool isHot =
                        (TabProvider.GetTabItemState(tab) & TabState.Hot) !=
                        0;

                    // This second pass paints along the tab's outer edge. The Black scheme gets
                    // three stepped lines in color1; every other scheme gets the two white
                    // highlight lines.
                    switch (this.TabOrientationResolved)
                    {
                        case TabOrientation.TopLeft:
                        case TabOrientation.TopRight:
                            {
                                // Black scheme: each row one pixel nearer the outer edge is one
                                // pixel shorter at both ends. With Rect (0, 0, 60, 20), the rows
                                // span x 1 to 58 at y 2, x 2 to 57 at y 1, and x 3 to 56 at y 0.
                                if (Office2007ColorTable
                                    .ColorSchemeResolved ==
                                    Office2007ColorScheme.Black)
                                {
                                    Pen penColor =
                                        drawParams.GetPen(
                                        DrawCache.PenType.Solid,
                                        color1);
                                    drawParams.Graphics.DrawLine(
                                        penColor,
                                        new Point(
                                        rect.Left + 1,
                                        rect.Top + 2),
                                        new Point(
                                        rect.Right - 2,
                                        rect.Top + 2));

                                    drawParams.Graphics.DrawLine(
                                        penColor,
                                        new Point(
                                        rect.Left + 2,
                                        rect.Top + 1),
                                        new Point(
                                        rect.Right - 3,
                                        rect.Top + 1));

                                    drawParams.Graphics.DrawLine(
                                        penColor,
                                        new Point(
                                        rect.Left + 3,
                                        rect.Top),
                                        new Point(
                                        rect.Right - 4,
                                        rect.Top));
                                }
                                else
                                {
                                    // Other schemes: the brighter line runs at Top + 3 from Left +
                                    // 1 to Right - 2. The fainter line sits one row above, at Top
                                    // + 2, and is one pixel shorter at each end.
                                    drawParams.Graphics.DrawLine(
                                        penHighlight,
                                        new Point(
                                        rect.Left + 1,
                                        rect.Top + 3),
                                        new Point(
                                        rect.Right - 2,
                                        rect.Top + 3));

                                    drawParams.Graphics.DrawLine(
                                        penHighlight2,
                                        new Point(
                                        rect.Left + 2,
                                        rect.Top + 2),
                                        new Point(
                                        rect.Right - 3,
                                        rect.Top + 2));
                                }

                                break;
                            }

                        case TabOrientation.BottomLeft:
                        case TabOrientation.BottomRight:
                            {
                                // The same stepped pattern flipped toward the bottom edge: rows at
                                // Bottom - 3, Bottom - 2 and Bottom - 1, each narrower than the
                                // one before.
                                if (Office2007ColorTable
                                    .ColorSchemeResolved ==
                                    Office2007ColorScheme.Black)
                                {
                                    Pen penColor =
                                        drawParams.GetPen(
                                        DrawCache.PenType.Solid,
                                        color1);
                                    drawParams.Graphics.DrawLine(
                                        penColor,
                                        new Point(
                                        rect.Left + 1,
                                        rect.Bottom - 3),
                                        new Point(
                                        rect.Right - 2,
                                        rect.Bottom - 3));

                                    drawParams.Graphics.DrawLine(
                                        penColor,
                                        new Point(
                                        rect.Left + 2,
                                        rect.Bottom - 2),
                                        new Point(
                                        rect.Right - 3,
                                        rect.Bottom - 2));

                                    drawParams.Graphics.DrawLine(
                                        penColor,
                                        new Point(
                                        rect.Left + 3,
                                        rect.Bottom - 1),
                                        new Point(
                                        rect.Right - 4,
                                        rect.Bottom - 1));
                                }
                                else
                                {
                                    // The highlights flip as well: the brighter line at Bottom - 4
                                    // and the fainter one at Bottom - 3.
                                    drawParams.Graphics.DrawLine(
                                        penHighlight,
                                        new Point(
                                        rect.Left + 1,
                                        rect.Bottom - 4),
                                        new Point(
                                        rect.Right - 2,
                                        rect.Bottom - 4));

                                    drawParams.Graphics.DrawLine(
                                        penHighlight2,
                                        new Point(
                                        rect.Left + 2,
                                        rect.Bottom - 3),
                                        new Point(
                                        rect.Right - 3,
                                        rect.Bottom - 3));
                                }

                                break;
                            }

                        case TabOrientation.LeftTop:
                        case TabOrientation.LeftBottom:
                            {
                                // Left tabs: the stepped lines are vertical, moving out from x =
                                // Left + 2 to x = Left and shortening by one pixel at each end per
                                // step.
                                if (Office2007ColorTable
                                    .ColorSchemeResolved ==
                                    Office2007ColorScheme.Black)
                                {
                                    Pen penColor =
                                        drawParams.GetPen(
                                        DrawCache.PenType.Solid,
                                        color1);
                                    drawParams.Graphics.DrawLine(
                                        penColor,
                                        new Point(
                                        rect.Left + 2,
                                        rect.Top + 1),
                                        new Point(
                                        rect.Left + 2,
                                        rect.Bottom - 2));

                                    drawParams.Graphics.DrawLine(
                                        penColor,
                                        new Point(
                                        rect.Left + 1,
                                        rect.Top + 2),
                                        new Point(
                                        rect.Left + 1,
                                        rect.Bottom - 3));

                                    drawParams.Graphics.DrawLine(
                                        penColor,
                                        new Point(
                                        rect.Left,
                                        rect.Top + 3),
                                        new Point(
                                        rect.Left,
                                        rect.Bottom - 4));
                                }
                                else
                                {
                                    // The brighter highlight sits at Left + 3 and the fainter one
                                    // at Left + 2. Here the fainter line extends one pixel further
                                    // at each end, the reverse of the horizontal cases.
                                    drawParams.Graphics.DrawLine(
                                        penHighlight,
                                        new Point(
                                        rect.Left + 3,
                                        rect.Top + 1),
                                        new Point(
                                        rect.Left + 3,
                                        rect.Bottom - 2));

                                    drawParams.Graphics.DrawLine(
                                        penHighlight2,
                                        new Point(
                                        rect.Left + 2,
                                        rect.Top),
                                        new Point(
                                        rect.Left + 2,
                                        rect.Bottom - 1));
                                }

                                break;
                            }

                        case TabOrientation.RightTop:
                        case TabOrientation.RightBottom:
                            {
                                // Right tabs mirror the left case, with stepped lines at Right -
                                // 3, Right - 2 and Right - 1.
                                if (Office2007ColorTable
                                    .ColorSchemeResolved ==
                                    Office2007ColorScheme.Black)
                                {
                                    Pen penColor =
                                        drawParams.GetPen(
                                        DrawCache.PenType.Solid,
                                        color1);
                                    drawParams.Graphics.DrawLine(
                                        penColor,
                                        new Point(
                                        rect.Right - 3,
                                        rect.Top + 1),
                                        new Point(
                                        rect.Right - 3,
                                        rect.Bottom - 2));

                                    drawParams.Graphics.DrawLine(
                                        penColor,
                                        new Point(
                                        rect.Right - 2,
                                        rect.Top + 2),
                                        new Point(
                                        rect.Right - 2,
                                        rect.Bottom - 3));

                                    drawParams.Graphics.DrawLine(
                                        penColor,
                                        new Point(
                                        rect.Right - 1,
                                        rect.Top + 3),
                                        new Point(
                                        rect.Right - 1,
                                        rect.Bottom - 4));
                                }
                                else
                                {
                                    // The brighter highlight sits at Right - 4, and the longer,
                                    // fainter one at Right - 3.
                                    drawParams.Graphics.DrawLine(
                                        penHighlight,
                                        new Point(
                                        rect.Right - 4,
                                        rect.Top + 1),
                                        new Point(
                                        rect.Right - 4,
                                        rect.Bottom - 2));

                                    drawParams.Graphics.DrawLine(
                                        penHighlight2,
                                        new Point(
                                        rect.Right - 3,
                                        rect.Top),
                                        new Point(
                                        rect.Right - 3,
                                        rect.Bottom - 1));
                                }

                                break;
                            }
                    }

                    // Only the custom path returns true unconditionally; the other path returns
                    // whatever the base implementation decides.
                    return true;
                }

                return base.DrawTabBorders(tab, ref drawParams);
            }

            #endregion //DrawTabBorders

            #region ResolveCloseButtonAppearance

            /// <summary>
            /// Maps the resolved close-button location to a style role. Header-area buttons and
            /// per-tab buttons get their own roles, and per-tab buttons also tell selected from
            /// unselected tabs. None, and any location not listed, fall through to the generic
            /// CloseButton role.
            /// </summary>
            StyleUtils.Role GetCloseButtonRole(bool isSelectedTabItem)
			{
				TabCloseButtonLocation location = tabControl.CloseButtonLocationResolved;

				switch ( location )
				{   
					case TabCloseButtonLocation.None:
						break;
					case TabCloseButtonLocation.HeaderArea:
					{
						return StyleUtils.Role.HeaderAreaCloseButton;
					}
					case TabCloseButtonLocation.Tab:
					{
						if ( isSelectedTabItem )
						{
							return StyleUtils.Role.SelectedTabItemCloseButton;
						}
						return StyleUtils.Role.TabItemCloseButton;
					}
					default:
						break;
				}

				return StyleUtils.Role.CloseButton;
			}

			/// <summary>
			/// Builds the close-button appearance in state layers: pressed when the button is
			/// pressed, hot-tracked when it is hot-tracked, then normal. Within each layer,
			/// orderInfo decides whether the style role is consulted before the control appearance,
			/// after it, or both.
			/// </summary>
			protected internal override void ResolveCloseButtonAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, ITabItem tabItem, UIElementButtonState buttonState)
			{
                // The tab is compared by reference against the manager's selected tab item. A null
                // tabItem counts as not selected and gets the non-selected role.
                bool isSelectedTabItem = tabItem != null && tabItem == SelectedTabItem;
				ResolutionOrderInfo orderInfo;
				UIRole tabControlRole = StyleUtils.GetRole(tabControl, GetCloseButtonRole(isSelectedTabItem), out orderInfo);

				// The pressed and hot-tracked checks are separate, so a button state carrying both
				// runs both blocks before the normal layer.
				if ( Utilities.IsPressed(buttonState))
				{
					if (tabControlRole != null && orderInfo.UseStyleBefore)
						tabControlRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Pressed);

					// A control appearance is merged only when orderInfo allows control settings
					// and the matching Has property reports that the appearance exists.
					if (orderInfo.UseControlInfo && tabControl.HasPressedCloseButtonAppearance)
						tabControl.PressedCloseButtonAppearance.MergeData(ref appearance, ref requestedProps);

					if (tabControlRole != null && orderInfo.UseStyleAfter)
						tabControlRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Pressed);
				}

				if (Utilities.IsHotTracked(buttonState))
				{
					if (tabControlRole != null && orderInfo.UseStyleBefore)
						tabControlRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.HotTracked);

					if (orderInfo.UseControlInfo && tabControl.HasHotTrackCloseButtonAppearance)
						tabControl.HotTrackCloseButtonAppearance.MergeData(ref appearance, ref requestedProps);

					if (tabControlRole != null && orderInfo.UseStyleAfter)
						tabControlRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.HotTracked);
				}

                    if (orderInfo.UseStyleBefore && tabControlRole != null)
                        tabControlRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

                    if (orderInfo.UseControlInfo && this.tabControl.HasCloseButtonAppearance)
					    this.tabControl.CloseButtonAppearance.MergeData(ref appearance, ref requestedProps);

                // The provider's scroll-button appearance is merged after the control's normal
                // close-button appearance and before the final style-after role layer.
                this.tabControl.TabProvider.ResolveScrollButtonAppearance(ref appearance, ref requestedProps);

				if (orderInfo.UseStyleAfter && tabControlRole != null)
					tabControlRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);
			}

			#endregion //ResolveCloseButtonAppearance

			#region ResolveNewTabButtonAppearance
			/// <summary>
			/// Uses the same layering as the close button: pressed, then hot-tracked, then normal.
			/// Each layer runs role-before, control appearance, role-after, and the provider's
			/// scroll-button appearance is inserted before the final role layer.
			/// </summary>
			protected internal override void ResolveNewTabButtonAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, UIElementButtonState buttonState)
			{
				ResolutionOrderInfo orderInfo;
				UIRole tabControlRole = StyleUtils.GetRole(this.tabControl, StyleUtils.Role.NewTabButton, out orderInfo);

				if ( Utilities.IsPressed(buttonState))
				{
					if (tabControlRole != null && orderInfo.UseStyleBefore)
						tabControlRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Pressed);

					if (orderInfo.UseControlInfo && this.tabControl.HasPressedNewTabButtonAppearance)
						this.tabControl.PressedNewTabButtonAppearance.MergeData(ref appearance, ref requestedProps);

					if (tabControlRole != null && orderInfo.UseStyleAfter)
						tabControlRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Pressed);
				}

				if (Utilities.IsHotTracked(buttonState))
				{
					if (tabControlRole != null && orderInfo.UseStyleBefore)
						tabControlRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.HotTracked);

					if (orderInfo.UseControlInfo &&  this.tabControl.HasHotTrackNewTabButtonAppearance)
						this.tabControl.HotTrackNewTabButtonAppearance.MergeData(ref appearance, ref requestedProps);

					if (tabControlRole != null && orderInfo.UseStyleAfter)
						tabControlRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.HotTracked);
				}

				if (orderInfo.UseStyleBefore && tabControlRole != null)
					tabControlRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);
				
				if (orderInfo.UseControlInfo && this.tabControl.HasNewTabButtonAppearance)
					this.tabControl.NewTabButtonAppearance.MergeData(ref appearance, ref requestedProps);

                this.tabControl.TabProvider.ResolveScrollButtonAppearance(ref appearance, ref requestedProps);

				if (orderInfo.UseStyleAfter && tabControlRole != null)
					tabControlRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);
			}
			#endregion //ResolveNewTabButtonAppearance

			#region ResolveTabListButtonAppearance
			
			/// <summary>
			/// Only the role supplies pressed and hot-tracked layers for this button; no pressed or
			/// hot-tracked control appearance is consulted.
			/// </summary>
			protected internal override void ResolveTabListButtonAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, UIElementButtonState buttonState)
			{
				ResolutionOrderInfo orderInfo;
				UIRole tabControlRole = StyleUtils.GetRole( tabControl, StyleUtils.Role.TabListButton, out orderInfo );

				// When neither UseStyleBefore nor UseStyleAfter is set, the state-specific role
				// layers are skipped entirely, as they are when the role is null.
				if ( orderInfo.UseStyleBefore || orderInfo.UseStyleAfter )
				{
					if ( tabControlRole != null )
					{
						if ( Utilities.IsPressed( buttonState ) )
							tabControlRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Pressed);

						if ( Utilities.IsHotTracked(buttonState) )
							tabControlRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.HotTracked);
					}
				}

                // The normal state is handed to StyleUtils.ResolveAppearance along with orderInfo.
                // It receives null instead of an appearance when the control has no
                // TabListButtonAppearance.
                StyleUtils.ResolveAppearance(this.tabControl.HasTabListButtonAppearance ? this.tabControl.TabListButtonAppearance : null,
                        tabControlRole, RoleState.Normal, orderInfo, ref appearance, ref requestedProps);
			}
			#endregion //ResolveTabListButtonAppearance

			#region GetCloseButtonAlignment

			/// <summary>
			/// An UltraTab reports its own resolved alignment. Anything else, including null, gets
			/// the control's tabCloseButtonAlignment field.
			/// </summary>
			protected override TabCloseButtonAlignment GetCloseButtonAlignment(ITabItem tab)
			{
				UltraTab tabAsTab = tab as UltraTab;

				return tabAsTab != null ? tabAsTab.CloseButtonAlignmentResolved : tabControl.tabCloseButtonAlignment;
			}

			#endregion // GetCloseButtonAlignment

			#region GetCloseButtonVisibility

			/// <summary>
			/// Same pattern for visibility: the tab's resolved value, or the control's
			/// TabCloseButtonVisibility when the item is not an UltraTab.
			/// </summary>
			protected override TabCloseButtonVisibility GetCloseButtonVisibility(ITabItem tab)
			{
				UltraTab tabAsTab = tab as UltraTab;

				return tabAsTab != null ? tabAsTab.CloseButtonVisibilityResolved : tabControl.TabCloseButtonVisibility;
			}

			#endregion // GetCloseButtonVisibility

			#region GetRole

			/// <summary>
			/// Looks up a role by name on the current ComponentRole, returning null when the
			/// control has no component role.
			/// </summary>
			private UIRole GetRole(string roleName)
			{
				ComponentRole componentRole = this.ComponentRole;

				return componentRole != null ? componentRole.GetRole(roleName) : null;
			}
			
		
			/// <summary>
			/// Translates the engine's TabRole into one of the control's style roles and fetches
			/// that role from the control. Any TabRole not listed returns null without a lookup.
			/// </summary>
			protected internal override UIRole GetRole(TabRole role)
			{
				StyleUtils.Role sruRole;

				switch (role)
				{
					case TabRole.ClientArea:
						{
							// The client-area role depends only on whether the tabs are vertical.
							sruRole = this.IsVerticalTab ? StyleUtils.Role.ClientAreaVertical : StyleUtils.Role.ClientAreaHorizontal;
							break;
						}

					case TabRole.ItemArea:
						{
							// The item-area role follows the control's TabOrientation setting.
							// TopLeft, TopRight and any other value use the horizontal-top role.
							switch (this.tabControl.TabOrientation)
							{
								case TabOrientation.BottomLeft:
								case TabOrientation.BottomRight:
									{
										sruRole = StyleUtils.Role.ItemAreaHorizontalBottom;
										break;
									}

								case TabOrientation.LeftBottom:
								case TabOrientation.LeftTop:
									{
										sruRole = StyleUtils.Role.ItemAreaVerticalLeft;
										break;
									}

								case TabOrientation.RightBottom:
								case TabOrientation.RightTop:
									{
										sruRole = StyleUtils.Role.ItemAreaVerticalRight;
										break;
									}
								
								default:
									{
										sruRole = StyleUtils.Role.ItemAreaHorizontalTop; 
										break;
									}
							}
							break;
						}

					case TabRole.CloseButton:
						{
							// CloseButton and SelectedTabItemCloseButton both go through
							// GetCloseButtonRole and differ only in the selected flag, so both
							// follow CloseButtonLocationResolved.
							sruRole = this.GetCloseButtonRole(false);
							break;
						}

					case TabRole.TabListButton:
						{
							sruRole = StyleUtils.Role.TabListButton;
							break;
						}

					case TabRole.SelectedTabItemCloseButton:
						{
							sruRole = this.GetCloseButtonRole(true);
							break;
						}

					case TabRole.NewTabButton:
						{
							sruRole = StyleUtils.Role.NewTabButton;
							break;
						}

					default:
						{
							return null;
						}

				}

				return StyleUtils.GetRole( this.tabControl, sruRole );
			}

			#endregion // GetRole

			#region GetTabItemRole

			/// <summary>
			/// The role is chosen from the control alone, so all tab items share the same role.
			/// </summary>
			protected internal override UIRole GetTabItemRole(ITabItem item)
			{
				StyleUtils.Role sruRole = StyleUtils.GetTabItemRole( this.tabControl );
				return StyleUtils.GetRole(this.tabControl, sruRole);
			}
			
			#endregion // GetTabItemRole

            #region ShouldDrawGlow

            /// <summary>
            /// Supplies a custom glow only when all of these hold: the control resolves to the
            /// Office2007Ribbon style, and the tab is hot-tracked, neither selected nor active, and
            /// still uses the default non-selected hot-track appearance. All other tabs take the
            /// base glow settings.
            /// </summary>
            protected internal override void ShouldDrawGlow(ITabItem tab, out bool shouldDraw, out Color glowColor, out GlowOrientation glowOrientation, out int circleExtentPercentage, out int firstFalloff, out int secondFalloff, out bool drawAmbientGlow)
            {
                // Hot-track and selection state are read from the control's TabManager property,
                // not from this instance's own members.
                TabManager tabManager = tabControl.TabManager;

                UltraTab tabAsTab = tab as UltraTab;

                if (tabControl.ViewStyleResolved == ViewStyle.Office2007 &&
                    tabControl.StyleResolved ==
                    UltraTabControlStyle.Office2007Ribbon &&
                    tab.HotTrack &&
                    tabManager.HotTrackTabItem == tab &&
                    tabManager.SelectedTabItem != tab &&
                    (TabProvider.GetTabItemState(tab) & TabState.Active) == 0 &&
                    tabAsTab != null &&
                    tabAsTab.IsDefaultNonSelectedHotTrackedAppearance)
                {
                    shouldDraw = true;

                    // The glow color comes from the shared color table whatever the scheme; only
                    // the extent, the falloffs and the ambient flag change per scheme.
                    glowColor = Office2007ColorTable.Colors.TabNonSelectedHotTrackedGlowColor;

                    drawAmbientGlow = false;

                    // The Black scheme takes DefaultMinTabWidth as the circle extent, uses
                    // falloffs 5 and 100, and turns the ambient glow on. Other schemes use 80, 50
                    // and 90 and leave the ambient glow off.
                    if (Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Black)
                    {
                        circleExtentPercentage = Infragistics.Win.UltraWinTabs.TabManager.DefaultMinTabWidth;
                        firstFalloff = 5;
                        secondFalloff = 100;
                        drawAmbientGlow = true;
                    }
                    else
                    {
                        circleExtentPercentage = 80;
                        firstFalloff = 50;
                        secondFalloff = 90;
                    }
                    
                    // Chooses the glow edge per orientation. For Blue and Silver it matches the
                    // tab's outer edge: top tabs glow at the top, bottom tabs at the bottom, and
                    // so on. Every other scheme, Black included, uses the opposite edge; the
                    // default case covers top tabs and any unlisted orientation.
                    switch (tabManager
                        .TabOrientationResolved)
                    {
                        case TabOrientation.BottomLeft:
                        case TabOrientation.BottomRight:
                            {
                                if (Office2007ColorTable.ColorSchemeResolved ==
                                    Office2007ColorScheme.Blue ||
                                    Office2007ColorTable.ColorSchemeResolved ==
                                    Office2007ColorScheme.Silver)
                                {
                                    glowOrientation = GlowOrientation.Bottom;
                                }
                                else
                                {
                                    glowOrientation = GlowOrientation.Top;
                                }

                                break;
                            }

                        case TabOrientation.LeftBottom:
                        case TabOrientation.LeftTop:
                            {
                                if (Office2007ColorTable.ColorSchemeResolved ==
                                    Office2007ColorScheme.Blue ||
                                    Office2007ColorTable.ColorSchemeResolved ==
                                    Office2007ColorScheme.Silver)
                                {
                                    glowOrientation = GlowOrientation.Left;
                                }
                                else
                                {
                                    glowOrientation = GlowOrientation.Right;
                                }

                                break;
                            }

                        case TabOrientation.RightBottom:
                        case TabOrientation.RightTop:
                            {
                                if (Office2007ColorTable.ColorSchemeResolved ==
                                    Office2007ColorScheme.Blue ||
                                    Office2007ColorTable.ColorSchemeResolved ==
                                    Office2007ColorScheme.Silver)
                                {
                                    glowOrientation = GlowOrientation.Right;
                                }
                                else
                                {
                                    glowOrientation = GlowOrientation.Left;
                                }

                                break;
                            }

                        default:
                            {
                                if (Office2007ColorTable.ColorSchemeResolved ==
                                    Office2007ColorScheme.Blue ||
                                    Office2007ColorTable.ColorSchemeResolved ==
                                    Office2007ColorScheme.Silver)
                                {
                                    glowOrientation = GlowOrientation.Top;
                                }
                                else
                                {
                                    glowOrientation = GlowOrientation.Bottom;
                                }

                                break;
                            }
                    }
                }
                else
                {
                    // The base call must assign every out parameter, since none of them is set on
                    // this path.
                    base.ShouldDrawGlow(tab,
                        out shouldDraw, out glowColor,
                        out glowOrientation,
                        out circleExtentPercentage, out firstFalloff,
                        out secondFalloff, out drawAmbientGlow);
                }
            }
            #endregion //ShouldDrawGlow

            #region ShouldSuppressTabHighlightGlow

            /// <summary>
            /// An active tab that is not selected always suppresses the highlight glow; every other
            /// tab defers to the base rule.
            /// </summary>
            protected internal override bool ShouldSuppressTabHighlightGlow(ITabItem tab)
			{
				bool isActive = (TabProvider.GetTabItemState(tab) & TabState.Active) != 0;
				bool isSelected = (TabProvider.GetTabItemState(tab) & TabState.Selected) != 0;

				if (isActive && !isSelected)
					return true;
				
				return base.ShouldSuppressTabHighlightGlow(tab);
			}

			#endregion //ShouldSuppressTabHighlightGlow

			#region Properties

			#region CloseButtonLocation

			/// <summary>
			/// This and the following properties forward the control's settings to the engine on
			/// each access; nothing is cached here.
			/// </summary>
			protected override TabCloseButtonLocation CloseButtonLocation
			{
				get { return tabControl.CloseButtonLocationResolved; }
			}

			#endregion // CloseButtonLocation

			#region ShowPartialTabs

			protected internal override bool ShowPartialTabs
			{
				get { return tabControl.ShowPartialTabsResolved; }
			}

			#endregion // ShowPartialTabs

			#region ShowTabListButton

			protected internal override bool ShowTabListButton
			{
				get { return tabControl.ShowTabListButtonResolved; }
			}

			#endregion // ShowTabListButton

			#region NewTabButtonLocation

			/// <summary>
			/// Unlike most neighboring properties, this forwards the control's NewTabButtonLocation
			/// as set, not a resolved value.
			/// </summary>
			protected internal override NewTabButtonLocation NewTabButtonLocation
			{
				get { return tabControl.NewTabButtonLocation; }
			}

			#endregion // NewTabButtonLocation

			#region ShowNewTabButtonWithoutTabs

			protected internal override bool ShowNewTabButtonWithoutTabs
			{
				get { return this.tabControl.ShowNewTabButtonWithoutTabs; }
			}

			#endregion // ShowNewTabButtonWithoutTabs

			#region TabListContextMenuStyle

			/// <summary>
			/// Maps view style to menu style. Any view style other than VisualStudio2005,
			/// Office2003 and Office2007 yields OfficeXP.
			/// </summary>
			protected override MenuStyle TabListContextMenuStyle
			{
				get
				{
					ViewStyle viewStyleResolved = tabControl.ViewStyleResolved;
				
					if (viewStyleResolved == ViewStyle.VisualStudio2005)
						return MenuStyle.VisualStudio2005;
					else if (viewStyleResolved == ViewStyle.Office2003)
						return MenuStyle.Office2003;
                    else if (viewStyleResolved == ViewStyle.Office2007)
                        return MenuStyle.Office2007;
					else
						return MenuStyle.OfficeXP; 
				}
			}

			#endregion // TabListContextMenuStyle

			#region SpaceAfterTabs

			/// <summary>
			/// A Default value on the control falls back to the base spacing; otherwise the
			/// control's value is used as it is. For example, a set value of 4 yields 4 whatever
			/// the base default is.
			/// </summary>
			internal protected override int SpaceAfterTabs
			{
				get
				{
					return tabControl.SpaceAfterTabs.IsDefault ? base.SpaceAfterTabs : tabControl.SpaceAfterTabs.Value;
				}
			}

			#endregion // SpaceAfterTabs

			#region SpaceBeforeTabs

			/// <summary>
			/// Same fallback rule as SpaceAfterTabs, applied to the control's SpaceBeforeTabs
			/// setting.
			/// </summary>
			internal protected override int SpaceBeforeTabs
			{
				get
				{
					return tabControl.SpaceBeforeTabs.IsDefault ? base.SpaceBeforeTabs : tabControl.SpaceBeforeTabs.Value;
				}
			}

			#endregion // SpaceBeforeTabs
			
			#region TextRenderingMode

			protected override TextRenderingMode TextRenderingMode
			{
				get { return tabControl.TextRenderingMode; }
			}

			#endregion // TextRenderingMode

			#region ComponentRole

			/// <summary>
			/// Resolved from the control through StyleUtils on each access. The private
			/// GetRole(string) looks role names up on this value.
			/// </summary>
			protected override ComponentRole ComponentRole
			{
				get { return StyleUtils.GetComponentRole(this.tabControl); }
			}

			#endregion // ComponentRole

			#region TouchMetricsEnabled

			public override bool TouchMetricsEnabled
			{
				get { return this.tabControl.AreTouchMetricsEnabled; }
			}

			#endregion //TouchMetricsEnabled

			#region RightToLeft

			public override bool RightToLeft
			{
				// Right-to-left is taken from the control's main UI element as
				// RightToLeftResolved, not from a raw control property.
				get { return this.tabControl.UIElement.RightToLeftResolved; }
			}

			#endregion //RightToLeft

			#endregion // Properties


			#endregion // Base class overrides
		} 
		#endregion // TabControlTabManager

		#region TabControlTabProvider

		private partial class TabControlTabProvider : ITabProvider
		{
			#region Member Variables

			/// <summary>
			/// The owning control. Every ITabProvider member below reads its current settings from
			/// it, so the provider holds no other state.
			/// </summary>
			private UltraTabControlBase tabControl;

			#endregion // Member Variables

			#region Constructor

			internal TabControlTabProvider(UltraTabControlBase tabControl)
			{
				this.tabControl = tabControl;
			}

			#endregion // Constructor

			#region ITabProvider Members

			bool ITabProvider.AllowTabMoving
			{
				// Tab moving is always allowed at design time, whatever AllowTabMoving says.
				get { if(tabControl.IsDesignMode) return true; else return tabControl.AllowTabMoving; }
			}

			bool ITabProvider.AutoSelect
			{
				get { return tabControl.AutoSelect; }
			}

			int ITabProvider.AutoSelectDelay
			{
				get { return tabControl.AutoSelectDelay; }
			}

			HotkeyPrefix ITabProvider.HotkeyPrefix
			{
				// When mnemonics resolve to true, hotkey prefixes are shown; otherwise
				// HotkeyPrefix.None turns off hotkey prefix handling for tab text.
				get { return tabControl.UseMnemonicsResolved == true ? HotkeyPrefix.Show : HotkeyPrefix.None; }
			}

			bool ITabProvider.HotTrack
			{
				get { return tabControl.HotTrackResolved; }
			}

			ImageList ITabProvider.ImageList
			{
				get { return tabControl.ImageList; }
			}

			Size ITabProvider.ImageSize
			{
				get { return tabControl.ImageSize; }
			}

			Color ITabProvider.ImageTransparentColor
			{
				// Uses the control's resolved transparent color rather than the raw property.
				get { return tabControl.ImageTransparentColorResolved; }
			}

			#endregion // ITabProvider Members
		}

		#endregion // TabControlTabProvider

		#endregion // Nested Classes
	}
}
