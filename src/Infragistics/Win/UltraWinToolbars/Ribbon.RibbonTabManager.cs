using System;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Security;
using System.Security.Permissions;
using System.Collections;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using Infragistics.Win.FormattedLinkLabel;
using Infragistics.Win.Misc;
using Infragistics.Win.AppStyling;
using Infragistics.Win.Touch;
using Infragistics.Win.Notifications;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Windows.Automation.Provider;
using System.Windows.Forms.VisualStyles;
using Infragistics.Win.UIAutomation.Stubs;
using Infragistics.Win.UIAutomation;
using Microsoft.Win32;
using System.Diagnostics.CodeAnalysis;
using Infragistics.Win.Layout;
using Infragistics.Win.Serialization;
using Infragistics.Win.UltraWinTabs;
namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Represents a ribbon object which displays tabs and associated tools.
	/// </summary>
	/// <remarks>
	/// <p class="body">The Ribbon can be thought of as a panel where the user can work with <see cref="RibbonTab"/> objects and their associated <see cref="RibbonGroup"/> objects.</p>
	/// <p class="body">The container is accessed through the <see cref="UltraToolbarsManager.Ribbon">UltraToolbarsManager.Ribbon</see> property. For more information <a href="ms-help://Infragistics.v10.1/WinForms/UltraWinToolbars/Ribbon_Overview.html">Click Here.</a></p>
	/// </remarks>
	public partial class Ribbon : Infragistics.Shared.SubObjectBase, System.Runtime.Serialization.ISerializable, System.Runtime.Serialization.IDeserializationCallback, IKeyTipContainer, INotificationBadgeSettingsOwner, IProvideUIAutomation
	{
		#region CaptionButtonsAppearances Helpers

		#region GetCaptionButtonsAppearances

		/// <summary>
		/// Slots are created lazily, one per index, and each new object is hooked to
		/// SubObjectPropChangeHandler so its changes reach the ribbon. An out-of-range index
		/// returns null and nothing is allocated.
		/// </summary>
		private CaptionButtonsAppearances GetCaptionButtonsAppearances(int index)
		{
			int propertyCount = this.CaptionButtonsAppearancesPropertyCount;

			if (index < 0 || index >= propertyCount)
				return null;

			this.CreateCaptionButtonsAppearancesHolderArray(propertyCount);

			if (this.captionButtonsAppearancesHolder[index] == null)
			{
				this.captionButtonsAppearancesHolder[index] = new CaptionButtonsAppearances(this.ToolbarsManager);
				this.captionButtonsAppearancesHolder[index].SubObjectPropChanged += this.SubObjectPropChangeHandler;
			}

			return this.captionButtonsAppearancesHolder[index];
		}

		#endregion //GetCaptionButtonsAppearances

		#region CreateCaptionButtonsAppearancesHolderArray

		/// <summary>
		/// The array is allocated only once, using the count at the time of the first call.
		/// CaptionButtonsAppearancesPropertyCount must therefore stay constant for an instance, or
		/// later indexes can fall outside the array.
		/// </summary>
		internal void CreateCaptionButtonsAppearancesHolderArray(int propertyCount)
		{
			if (this.captionButtonsAppearancesHolder == null)
				this.captionButtonsAppearancesHolder = new CaptionButtonsAppearances[propertyCount];
		}

		#endregion //CreateCaptionButtonsAppearancesHolderArray

		#region GetHasCaptionButtonsAppearances

		/// <summary>
		/// This never allocates. A Tag counts as a setting, so an appearances object with only a
		/// Tag set is still reported as present.
		/// </summary>
		internal bool GetHasCaptionButtonsAppearances(int index)
		{
			int propertyCount = this.CaptionButtonsAppearancesPropertyCount;

			if (index < 0 || index >= propertyCount)
				return false;

			if (this.captionButtonsAppearancesHolder == null)
				return false;

			CaptionButtonsAppearances appearances = this.captionButtonsAppearancesHolder[index];

			if (appearances == null)
				return false;

			return appearances.HasCloseButtonAppearances ||
				appearances.HasContextHelpButtonAppearances ||
				appearances.HasDefaultButtonAppearances ||
				appearances.HasMaximizeButtonAppearances ||
				appearances.HasMinimizeButtonAppearances ||
				appearances.HasRestoreButtonAppearances ||
				appearances.HasRibbonDisplayOptionsButtonAppearances ||
				appearances.Tag != null;
		}

		#endregion //GetHasCaptionButtonsAppearances

		#region GetShouldSerializeCaptionButtonsAppearances

		internal bool GetShouldSerializeCaptionButtonsAppearances(int index)
		{
			int propertyCount = this.CaptionButtonsAppearancesPropertyCount;

			if (index < 0 || index >= propertyCount)
				return false;

			// Indexes whose slot was never created, or holds nothing, are reported as not
			// serializable without creating an object.
			if (this.GetHasCaptionButtonsAppearances(index))
				return this.captionButtonsAppearancesHolder[index].ShouldSerialize();

			return false;
		}

		#endregion //GetShouldSerializeCaptionButtonsAppearances

		#region ResetCaptionButtonsAppearances

		internal void ResetCaptionButtonsAppearances(int index)
		{
			int propertyCount = this.CaptionButtonsAppearancesPropertyCount;

			if (index < 0 || index >= propertyCount)
				return;

			// Reset touches only existing, non-empty slots. It never creates one.
			if (this.GetHasCaptionButtonsAppearances(index))
				this.captionButtonsAppearancesHolder[index].Reset();
		}

		#endregion //ResetCaptionButtonsAppearances

		#region DisposeCaptionButtonsAppearances

		/// <summary>
		/// Each handler is removed before Dispose so the disposed object no longer calls into the
		/// ribbon. Clearing the slot lets a later Get create a fresh object. The array itself is
		/// kept.
		/// </summary>
		internal void DisposeCaptionButtonsAppearances()
		{
			if (this.captionButtonsAppearancesHolder == null)
				return;

			int propertyCount = this.CaptionButtonsAppearancesPropertyCount;

			for (int i = 0; i < propertyCount; i++)
			{
				CaptionButtonsAppearances appearances = this.captionButtonsAppearancesHolder[i];

				if (appearances != null)
				{
					appearances.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					appearances.Dispose();
					this.captionButtonsAppearancesHolder[i] = null;
				}
			}
		}

		#endregion //DisposeCaptionButtonsAppearances

		#region CaptionButtonsAppearancesPropertyCount

		/// <summary>
		/// Derived types may override this value, but it must be constant. See
		/// CreateCaptionButtonsAppearancesHolderArray.
		/// </summary>
		protected internal virtual int CaptionButtonsAppearancesPropertyCount
		{
			get { return 3; }
		}

		#endregion //CaptionButtonsAppearancesPropertyCount

		#endregion //CaptionButtonsAppearances Helpers

		#region IProvideUIAutomation Members

		IRawElementProviderFragment IProvideUIAutomation.UIAutomationProvider
		{
			get
			{
				// The stub is created only once the ribbon has a UI element. Until then this
				// returns null and tries again on the next request.
				if (this.uiaProviderStub == null)
				{
					UIElement element = this.UIElement;

					if (element != null)
						this.uiaProviderStub = new RibbonUiaProviderStub(element);
				}

				if (this.uiaProviderStub == null)
					return null;

				return this.uiaProviderStub.Provider;
			}
		}

		#endregion //IProvideUIAutomation Members

		#region RibbonTabManager class

		internal class RibbonTabManager : TabManager
		{
			private Ribbon      ribbon;

			internal const int MaxSizeToFitAdjustment = 18;

			internal RibbonTabManager(Ribbon ribbon) : base(ribbon.TabProvider)
			{
				this.ribbon = ribbon;
			}

			#region AfterMouseDownTab

            protected internal override bool AfterMouseDownTab(UIElement element, ITabItem tab, MouseEventArgs e)
			{
				// The base result is ignored, and true is always returned.
				base.AfterMouseDownTab(element, tab, e);

				return true;
			}
			#endregion //AfterMouseDownTab

			#region CreateNewTabAreaElement

			protected override TabGroupUIElement CreateNewTabAreaElement(UIElement parentElement)
			{
				return new RibbonTabItemAreaUIElement(parentElement, this.ribbon);
			}
			#endregion //CreateNewTabAreaElement

			#region DoubleClickTab

			protected internal override void DoubleClickTab(UIElement element, ITabItem tab)
			{
				// Double-clicking a tab toggles the minimized state only at run time, and never in
				// AutoHide display mode. The base handling runs in all cases.
				if (false == this.ribbon.ToolbarsManager.IsDesignMode && 
					this.ribbon.DisplayModeResolved != RibbonDisplayMode.AutoHide)
					this.ribbon.IsMinimized_Legacy = !this.ribbon.IsMinimized_Legacy;

				base.DoubleClickTab(element, tab);
			}
			#endregion //DoubleClickTab

			#region DrawTabBorders

			protected internal override bool DrawTabBorders(ITabItem tab, ref UIElementDrawParams drawParams)
			{
				bool isActive = 0 != (TabProvider.GetTabItemState(tab) & TabState.Active);

				if (isActive && ribbon.ToolbarsManager.StyleResolved == ToolbarStyle.Office2007)
					return true;
		
				return base.DrawTabBorders(tab, ref drawParams);
			}
			#endregion //DrawTabBorders

			#region GetGroupId

			/// <summary>
			/// Tabs are grouped by their contextual tab group. Ordinary tabs return a null group.
			/// </summary>
			protected override object GetGroupId(ITabItem tabItem)
			{
				RibbonTab ribbonTab = tabItem as RibbonTab;

				if (null != ribbonTab)
					return ribbonTab.ContextualTabGroup;

				return base.GetGroupId(tabItem);
			}

			#endregion //GetGroupId

			#region GetGroupPreferredExtent

			protected override int GetGroupPreferredExtent(object groupId)
			{
				// This should only ever be a ContextualTabGroup object, however if this changes and it's not
				// we will at least handle it successfully
				ContextualTabGroup contextualGroup = groupId as ContextualTabGroup;

				if (null != contextualGroup)
					return contextualGroup.CalculatePreferredWidth();

				return base.GetGroupPreferredExtent(groupId);
			}
			#endregion //GetGroupPreferredExtent
			
			#region GetTabItemUIElement

			protected internal override UIElement GetTabItemUIElement(ITabItem tab, UIElement parentElement, UIElement previousElement, TabState state)
			{
				RibbonTab ribbonTab = tab as RibbonTab;

				// An existing RibbonTabItemUIElement is reused instead of creating a new element
				// on each layout pass.
				RibbonTabItemUIElement ret = previousElement as RibbonTabItemUIElement;

				if (null == ret)
					ret = new RibbonTabItemUIElement(parentElement, ribbonTab);

                return ret;
			}

			#endregion //GetTabItemUIElement

			#region GetTabItemUIElementType

			protected internal override Type GetTabItemUIElementType(ITabItem tab)
			{
				return typeof(RibbonTabItemUIElement);
			}

			#endregion //GetTabItemUIElementType

			#region IsPriorityTab
			/// <summary>
			/// Indicates whether the specified tab should be considered a priority tab in regards to layout
			/// behavior (like the tab width algorithm). When a tab is a priority tab, the TabManager will
			/// attempt to preserve its preferred size.
			/// </summary>
			/// <param name="tab">A tab item</param>
			/// <returns>True if the specified tab should be considered a priority tab.</returns>
			protected override bool IsPriorityTab(ITabItem tab)
			{
				RibbonTab ribbonTab = tab as RibbonTab;
				// Contextual tabs are priority tabs, so the size-to-fit layout tries to keep their
				// preferred width when space is short.
				return ribbonTab != null && ribbonTab.ContextualTabGroup != null;
			}
			#endregion //IsPriorityTab

			#region MaximumSizeToFitAdjustment

			protected override int MaximumSizeToFitAdjustment
			{
				get { return MaxSizeToFitAdjustment; }
			}

			#endregion //MaximumSizeToFitAdjustment
			
			#region MouseLeaveTab

			protected internal override void MouseLeaveTab(ITabItem tab)
			{
				base.MouseLeaveTab(tab);

				// The fade runs after the base call, once the tab has left the hot state.
				bool isTransitionEnabled = this.ribbon.AreTransitionsEnabled;

				if (isTransitionEnabled)
				{
					UIElement element = this.GetUIElement(tab);

					if (element != null)
					{
						element.InitiateTransition(UltraToolbarsManager.DefaultTransitionSettings, UIElementTransitionType.Fade);
					}
				}
			}
			#endregion //MouseLeaveTab

			#region ResolveTabLineAppearance

			protected internal override void ResolveTabLineAppearance(ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps)
			{
				RibbonStyle style = this.ribbon.Style;

				if (style == RibbonStyle.Scenic || style == RibbonStyle.Office2010)
				{
					if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
					{
						// In high contrast the tab line border is made transparent.
						if (Utilities.IsHighContrast)
						{
							appearanceData.BorderColor = Color.Transparent;

							// We've resolved the BorderColor property, no need to resolve it further.
							requestedProps ^= AppearancePropFlags.BorderColor;
						}
						else
						{
							RibbonTab selectedTab = this.ribbon.SelectedTab;
							ContextualTabGroup contextualTabGroup = selectedTab == null ? null : selectedTab.ContextualTabGroup;

							// A non-contextual selected tab, or no selection, leaves BorderColor
							// requested, and the base class resolves it.
							if (contextualTabGroup != null)
							{
								appearanceData.BorderColor = contextualTabGroup.GetScenicTabPageBorderColor();

								// We've resolved the BorderColor property, no need to resolve it further.
								requestedProps ^= AppearancePropFlags.BorderColor;
							}
						}
					}
				}

				base.ResolveTabLineAppearance(ref appearanceData, ref requestedProps);
			}

			#endregion //ResolveTabLineAppearance

			#region ShouldDrawGlow

			/// <summary>
			/// Every out parameter must be assigned on every path, including the early returns. The
			/// Office2007 branch assigns its defaults first and then overwrites them by color
			/// scheme.
			/// </summary>
			protected internal override void ShouldDrawGlow(ITabItem tab, 
				out bool shouldDraw, 
				out Color glowColor, 
				out GlowOrientation glowOrientation,
				out int circleExtentPercentage, 
				out int firstFalloff, 
				out int secondFalloff,
				out bool drawAmbientGlow)
			{
				// The highlight overlay glow on the tabs could be off if the user invoked the help tab
				// because the glow looks at the tab positions to direct its direction. We'll 
				// avoid hit testing and drawing during gestures.
				//
				if (this.ribbon.ToolbarsManager.GestureInProgress)
				{
					shouldDraw = false;
					glowColor = Color.Empty;
					glowOrientation = GlowOrientation.Bottom;
					circleExtentPercentage = 0;
					firstFalloff = 0;
					secondFalloff = 0;
					drawAmbientGlow = false;
					return;
				}

				if (ribbon.ToolbarsManager.StyleResolved == ToolbarStyle.Office2007 &&
					tab.HotTrack &&
					(TabState.Hot == (TabProvider.GetTabItemState(tab) & (TabState.Selected | TabState.Hot))) &&
					0 == (TabProvider.GetTabItemState(tab) &  TabState.Active))
				{
					// Set the initial default that will be used if we use the base method
					shouldDraw = true;
					glowColor = Office2007ColorTable.Colors.TabNonSelectedHotTrackedGlowColor;

					RibbonTab ribbonTab = tab as RibbonTab;

					bool isTabSelected = 0 != (TabProvider.GetTabItemState(tab) & TabState.Selected);

					drawAmbientGlow = false;

					// If SampleOverride property of appearance is set OR high contrast in effect, simply use the base class
					// method.
					if (!ribbonTab.IsDefaultNonSelectedHotTrackedAppearance || Utilities.IsHighContrast)
					{
						base.ShouldDrawGlow(tab, out shouldDraw, out glowColor, out glowOrientation, out circleExtentPercentage, 
							out firstFalloff, out secondFalloff, out drawAmbientGlow);
						return;
					}

					// isContextualTab is true only for a contextual tab in the Silver scheme.
					bool isContextualTab = false;

					if (Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Silver &&
						null != ribbonTab &&
						null != ribbonTab.ContextualTabGroup)
					{
						isContextualTab = true;
					}

					// For the Black color scheme or the Silver color scheme for a non-contextual tab
					// we need to do something special.
					if (Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Black ||
						isContextualTab)
					{
						// If this is a contextual tab, just get rid of glow altogether because the nuance of the black glow is lost with the default
						// glow colors defined, and in the silver theme no glow is desired for contextual tabs.
						if (ribbonTab != null && 
							ribbonTab.ContextualTabGroup != null)
						{
							shouldDraw = false;
							glowColor = Color.Empty;
							glowOrientation = GlowOrientation.Bottom;
							circleExtentPercentage = 0;
							firstFalloff = 0;
							secondFalloff = 0;
							return;
						}
						// Otherwise, here we want to use a subtler pattern glow with a semi-transparent gold center
						// rather than a blob where the falloff to the gold extends all the way to behind the caption text.
						else
						{
							// Black non-contextual tabs use a tighter glow: 40% circle extent with
							// falloffs at 5 and 100. The diffuse branch below uses 80 with 50 and
							// 90.
							circleExtentPercentage = 40;
							firstFalloff = 5;
							secondFalloff = 100;

							// If the tab is not selected, we also want ambient glow
							if (Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Black && !isTabSelected)
								drawAmbientGlow = true;;
						}
					}
					else
					{
						// At this point we KNOW that the glow is a blue or silver glow which require the 
						// more diffuse type of glow effect, so set it as we reverse the orientation.
						circleExtentPercentage = 80;
						firstFalloff = 50;
						secondFalloff = 90;
					}

					// The Blue scheme, the Silver scheme and contextual tabs glow toward the edge
					// where the tab area lies. Any other scheme, such as Black, glows toward the
					// opposite edge.
					TabOrientation resolvedOrientation = this.TabOrientationResolved;

					switch (resolvedOrientation)
					{
						// The tab areas are along the bottom
						case TabOrientation.BottomLeft:
						case TabOrientation.BottomRight:
						{
							if (Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Blue)
								 glowOrientation = GlowOrientation.Bottom;
							else
							{
								if (isContextualTab || Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Silver)
									glowOrientation = GlowOrientation.Bottom;
								else glowOrientation = GlowOrientation.Top;
							}
							break;
						}
						// The tabs areas are along the Right
						case TabOrientation.RightBottom:
						case TabOrientation.RightTop:
						{
							if (Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Blue)
								glowOrientation = GlowOrientation.Left;
							else
							{
								if (isContextualTab || Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Silver)
									glowOrientation = GlowOrientation.Left;
								else glowOrientation = GlowOrientation.Right;
							}
							break;
						}
						// The tabs area are along the left
						case TabOrientation.LeftBottom:
						case TabOrientation.LeftTop:
						{
							if (Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Blue)
								glowOrientation = GlowOrientation.Right;
							else
							{
								if (isContextualTab || Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Silver)
									 glowOrientation = GlowOrientation.Right;
								else glowOrientation = GlowOrientation.Left;
							}
							break;
						}
						// The tabs area are along the top
						case TabOrientation.TopLeft:
						case TabOrientation.TopRight:
						default:
						{
							if (Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Blue)
								glowOrientation = GlowOrientation.Top;
							else
							{
								if (isContextualTab || Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Silver)
									glowOrientation = GlowOrientation.Top;
								else 
									glowOrientation = GlowOrientation.Bottom;
							}
							break;
						}
					}
				}
				else
				{
					base.ShouldDrawGlow(tab, out shouldDraw, out glowColor, out glowOrientation, out circleExtentPercentage, 
						out firstFalloff, out secondFalloff, out drawAmbientGlow);
				}
			}
			#endregion //ShouldDrawGlow

			#region ShouldSuppressTabHighlightGlow

			protected internal override bool ShouldSuppressTabHighlightGlow(ITabItem tab)
			{
				// The highlight overlay glow on the tabs could be off if the user invoked the help tab
				// because the glow looks at the tab positions to direct its direction. We'll 
				// avoid hit testing and drawing during gestures.
				//
				if (this.ribbon.ToolbarsManager.GestureInProgress)
					return true;

				// Suppress the tab "glow" for a selected tab associated with a contextual tab group, or for an active tab.
				RibbonTab ribbonTab = tab as RibbonTab;

				// && binds tighter than ||. The glow is suppressed for a selected contextual tab,
				// or for any active tab.
				if (ribbonTab != null && ribbonTab.ContextualTabGroup != null && 0 != (this.GetTabItemState(tab) & TabState.Selected) ||
					0 != (this.GetTabItemState(tab) & TabState.Active))
				{
					return true;
				}

				return base.ShouldSuppressTabHighlightGlow(tab);
			}
			#endregion //ShouldSuppressTabHighlightGlow

			#region ShowTabSeparators

			protected internal override bool ShowTabSeparators
			{
				get
				{
					// The Office2007 and Office2010 ribbon tab styles always show separators.
					// Other styles defer to the base class.
					if (TabProvider.Style != TabStyle.Office2007Ribbon &&
						TabProvider.Style != TabStyle.Office2010Ribbon)
					{
						return base.ShowTabSeparators;
					}

					return true;
				}
			}

			#endregion //ShowTabSeparators

			#region TabClick

			protected internal override void TabClick(ITabItem tab)
			{
				// While the ribbon is minimized and the 2010 application menu is open, a tab click
				// only closes the menu; it does not select the tab or open the tab popup.
				if (this.ribbon.IsMinimized_Legacy && this.ribbon.ApplicationMenu2010.IsOpen)
				{
					this.ribbon.ApplicationMenu2010.CloseUp();
					return;
				}

				//this ribbon.DropDown is done inside so that we can
				//determine if the the new clicked tab is the same as the current tab
				//but the tab popup has been closed, which is toggled open below.
				this.ribbon.pendingDropDownSplitMonitorAction = SplitMonitorAction.UseMonitorWithCursor;
				// beginningChange is true only when the popup was already open for this same tab
				// before the click.
				bool beginningChange = false;
				if (ribbon.IsTabPopupOpen)
				{
					beginningChange = ribbon.SelectedTab == (RibbonTab)tab;
				}
				base.TabClick(tab);

				// When minimized, the before and after states decide whether to call DropDown.
				// Popup closed before and after: DropDown is called so the popup opens. Open for
				// this tab before, closed after: no call, so the click closes it. Open for another
				// tab before, open for this tab after: no call, because the base click already
				// switched it.
				if (this.ribbon.IsMinimized_Legacy)
				{
					bool endingChange = false;
					if (ribbon.IsTabPopupOpen)
					{
						endingChange = ribbon.SelectedTab == (RibbonTab)tab;
					}
					if (beginningChange == endingChange)
					{
						this.ribbon.DropDown();
					}
				}

				this.ribbon.pendingDropDownSplitMonitorAction = SplitMonitorAction.UseMonitorWithLargerDropRectPortion;

			}

			#endregion //TabClick

			#region TabItemSeparatorColor

			protected override Color TabItemSeparatorColor
			{
				get 
				{
					// Office2010 is detected by the tab style, while Office2013 is detected by the
					// ribbon style. Everything else uses the Office2007 colors.
					if (this.StyleResolved == TabStyle.Office2010Ribbon)
						return Office2010ColorTable.Colors.TabItemSeparatorColor;

					if (this.ribbon.Style == RibbonStyle.Office2013)
						return Office2013ColorTable.Colors.TabItemSeparatorColor;

					return Office2007ColorTable.Colors.RibbonTabItemSeparatorLight;				
				}
			}

			#endregion //TabItemSeparatorColor

			#region TabItemSeparatorColor2

			protected override Color TabItemSeparatorColor2
			{
				get 
				{
					if (this.StyleResolved == TabStyle.Office2010Ribbon)
						return Office2010ColorTable.Colors.TabItemSeparatorColor2;

					if (this.ribbon.Style == RibbonStyle.Office2013)
						return Office2013ColorTable.Colors.TabItemSeparatorColor2;

					return Office2007ColorTable.Colors.RibbonTabItemSeparatorDark;	
				}
			}

			#endregion //TabItemSeparatorColor2

			#region TabListContextMenuStyle

			protected override IGControls.MenuStyle TabListContextMenuStyle
			{
				get	
				{ 
					// The toolbars manager can be null. In that case, and for toolbar styles not
					// listed, the base menu style is used.
					if (null != this.ribbon.ToolbarsManager)
					{
						switch (this.ribbon.ToolbarsManager.StyleResolved)
						{
							case ToolbarStyle.Office2000:
								return IGControls.MenuStyle.Office2000;
							case ToolbarStyle.Office2003:
								return IGControls.MenuStyle.Office2003;
							case ToolbarStyle.VisualStudio2005:
								return IGControls.MenuStyle.VisualStudio2005;
							case ToolbarStyle.OfficeXP:
								return IGControls.MenuStyle.OfficeXP;
							case ToolbarStyle.Office2007:
								return IGControls.MenuStyle.Office2007;
							default:							
								return base.TabListContextMenuStyle;
						}
					}
		
					return base.TabListContextMenuStyle;
				}
			}

			#endregion //TabListContextMenuStyle

			#region UsesTabGroups

			protected override bool UsesTabGroups
			{
				get { return true; }
			}

			#endregion //UsesTabGroups

			#region TabItemBorderWidths Helpers

			internal UIElementBorderWidths TabItemBorderWidths
			{
				get { return this.TabBorderWidths; }			
			}

			#endregion TabItemBorderWidths Helpers

			#region DrawVS2005Tab Helper

			internal void DrawVS2005Tab(ref UIElementDrawParams drawParams, Color baseColor, ITabItem tab)
			{
				this.DrawVisualStudio2005Tab(this.TabOrientationResolved, drawParams.Element.Rect, ref drawParams, baseColor, tab);
			}
			#endregion //DrawVS2005Tab Helper
			
			#region IsSameTabAreaUIElement Helper

			// We're dragging the Ribbon if we are dragging any element which isn't a RibbonTab. This helper
			// method is used to check if the element is the tab item area. 
			internal bool IsSameTabAreaUIElement(UIElement element)
			{
				return element == this.GetTabAreaUIElement();
			}
			#endregion //IsSameTabAreaUIElement
        }

		#endregion //RibbonTabManager class
		#region RibbonTabProvider class

		private class RibbonTabProvider : ITabProvider
		{
			private Ribbon ribbon;
			internal RibbonTabProvider(Ribbon ribbon)
			{
				this.ribbon = ribbon;
			}

			#region AllowTabMoving

			public bool AllowTabMoving
			{
				get
				{
					// In design mode, we need some way to move tabs
					if (this.ribbon.ToolbarsManager.IsDesignMode)
						return true;

					return false;
				}
			}

			#endregion //AllowTabMoving

   			#region AutoSelect

			public bool AutoSelect
			{
				get { return false; }
			}

			#endregion //AutoSelect

   			#region AutoSelectDelay

			public int AutoSelectDelay
			{
				get { return 1000; }
			}

			#endregion //AutoSelectDelay

			#region CreateMetricsFont

			public Font CreateMetricsFont()
			{
				return this.ribbon.CreateTabMetricsFont();
			}

			#endregion //CreateMetricsFont

			#region GetMarshallingControl

			public Control GetMarshallingControl()
			{
				// The toolbars manager may be null if the UltraTabControl is disposing.
				UltraToolbarsManager tbm = this.ribbon.ToolbarsManager;

				if (tbm == null)
					return null;

				return tbm.DockWithinContainer;
			}

			#endregion //GetMarshallingControl

			#region GetTabItemState

			public TabState GetTabItemState(ITabItem tab)
			{
				TabState state = TabState.Normal;

				// Hot and Active are both withheld while the tab popup is open, so the tabs do not
				// hot-track or show focus behind the popup.
				if (tab != null &&
					ribbon.CanHotTrack(null) &&
					ribbon.TabManager.HotTrackTabItem == tab &&
					false == ribbon.IsTabPopupOpen)
				{
					state |= TabState.Hot;
				}

				if (tab != null &&
					ribbon.TabManager.SelectedTabItem == tab)
				{
					state |= TabState.Selected;
				}

				// Active means keyboard focus is on this tab item. This is separate from Selected.
				if (tab != null &&
					this.ribbon.itemWithFocus != null &&
					this.ribbon.itemWithFocus.ItemType == RibbonItemType.TabItem &&
					this.ribbon.itemWithFocus.Context == tab &&
					false == ribbon.IsTabPopupOpen)
				{
					state |= TabState.Active;
				}

				return state;
			}

			#endregion //GetTabItemState

			#region GetTabParentAccessibleObject

			public AccessibleObject GetTabParentAccessibleObject()
			{
				return this.ribbon.RibbonTabItemAreaAccessibilityObject;
			}

			#endregion //GetTabParentAccessibleObject

			#region HotTrack

			public bool HotTrack
			{
				get
				{
					// For the Scenic and Office2010 styles, hot tracking is turned off while the
					// minimized ribbon shows its tab popup.
					if (this.ribbon.Style == RibbonStyle.Scenic || this.ribbon.Style == RibbonStyle.Office2010)
					{
						if (this.ribbon.IsMinimized_Legacy &&
							this.ribbon.IsTabPopupOpen)
						{
							return false;
						}
					}

					return true;
				}
			}

			#endregion //HotTrack

			#region HotkeyPrefix

			public System.Drawing.Text.HotkeyPrefix HotkeyPrefix
			{
				get { return System.Drawing.Text.HotkeyPrefix.Show; }
			}

			#endregion //HotkeyPrefix

			#region ImageList

			public ImageList ImageList
			{
				get { return this.ribbon.ImageList; }
			}

			#endregion //ImageList

			#region ImageSize

			public Size ImageSize
			{
				get	{ return this.ribbon.ImageSize; }
			}

			#endregion //ImageSize

			#region ImageTransparentColor

			public Color ImageTransparentColor
			{
				get { return this.ribbon.ToolbarsManager.ImageTransparentColorResolved; }
			}

			#endregion //ImageTransparentColor

			#region InterRowSpacing

			public DefaultableInteger InterRowSpacing
			{
				get { return DefaultableInteger.Default; }
			}

			#endregion //InterRowSpacing

			#region InterTabSpacing

			public DefaultableInteger InterTabSpacing
			{
				get 
				{ 
					// Office2013 uses a fixed spacing of 3 between tabs. Other styles use the
					// default.
					if (this.ribbon.Style == RibbonStyle.Office2013)
						return (DefaultableInteger)3;

					return DefaultableInteger.Default; 
				}
			}

			#endregion //InterTabSpacing

			#region MaxAvailableTabAreaSize

			public Size MaxAvailableTabAreaSize
			{
				get	{ return this.ribbon.Metrics.MaxAvailableTabAreaSize; }
			}
			#endregion //MaxAvailableTabAreaSize

			#region MaxTabWidth

			public int MaxTabWidth
			{
				get { return 0; }
			}

			#endregion //MaxTabWidth

			#region MaxVisibleTabRows

			public int MaxVisibleTabRows
			{
				get { return 1; }
			}

			#endregion //MaxVisibleTabRows

			#region MinTabWidth

			public int MinTabWidth
			{
				get	{ return this.ribbon.Metrics.MinTabWidth; }
			}

			#endregion //MinTabWidth

			#region MultiRowSelectionStyle

			public MultiRowSelectionStyle MultiRowSelectionStyle
			{
				get { return MultiRowSelectionStyle.DefaultForStyle; }
			}

			#endregion //MultiRowSelectionStyle

			#region ResolveClientAreaAppearance

			public void ResolveClientAreaAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
			{
				this.ribbon.ResolveTabClientAreaAppearance(ref appearance, ref requestedProps);
			}
			#endregion //ResolveClientAreaAppearance

			#region ResolveDefaultAppearance

			public void ResolveDefaultAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
			{
				Ribbon.ResolveTabHeaderAreaAppearance(ref appearance, ref requestedProps);
			}
			#endregion //ResolveDefaultAppearance

			#region ResolveScrollButtonAppearance

			public void ResolveScrollButtonAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
			{
				// we don't support this, just implement the interface as a no-op
			}

			#endregion //ResolveScrollButtonAppearance

			#region ResolveScrollTrackAppearance

			public void ResolveScrollTrackAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
			{
				// we don't support this, just implement the interface as a no-op
			}

			#endregion //ResolveScrollTrackAppearance

			#region ScaleImages

			public ScaleImage ScaleImages
			{
				get	{ return ScaleImage.OnlyWhenNeeded; }
			}

			#endregion //ScaleImages

			#region ScrollArrowStyle

			public ScrollArrowStyle ScrollArrowStyle
			{
				get	{ return ScrollArrowStyle.Default; }
			}

			#endregion //ScrollArrowStyle

			#region ScrollButtonStyle

			public UIElementButtonStyle ScrollButtonStyle
			{
				get	{ return UIElementButtonStyle.Default; }
			}

			#endregion //ScrollButtonStyle

			#region ScrollButtonTypes

			public ScrollButtonTypes ScrollButtonTypes
			{
				get { return ScrollButtonTypes.None; }
			}

			#endregion //ScrollButtonTypes

			#region ScrollButtons

			public TabScrollButtons ScrollButtons
			{
				get { return TabScrollButtons.None; }
			}

			#endregion //ScrollButtons

			#region ScrollTrackExtent

			public int ScrollTrackExtent
			{
				get { return 0; }
			}

			#endregion //ScrollTrackExtent

			#region ShowButtonSeparators

			public bool ShowButtonSeparators
			{
				get { return false; }
			}

			#endregion //ShowButtonSeparators

			#region ShowCloseButton

			public bool ShowCloseButton
			{
				get { return false; }
			}

			#endregion //ShowCloseButton

			#region ShowFocus

			public bool ShowFocus
			{
				get { return false; }
			}

			#endregion //ShowFocus

			#region ShowToolTips

			public bool ShowToolTips
			{
				get { return this.ribbon.ToolbarsManager.ToolTipDisplayStyle != ToolTipDisplayStyle.None; }
			}

			#endregion //ShowToolTips

			#region Style

			public TabStyle Style
			{
				get { return this.ribbon.Metrics.TabStyle; }
			}

			#endregion //Style

			#region TabButtonStyle

			public UIElementButtonStyle TabButtonStyle
			{
				get { return this.ribbon.Metrics.DialogBoxLauncherStyle; }
			}

			#endregion //TabButtonStyle

			#region TabLayoutStyle

			public TabLayoutStyle TabLayoutStyle
			{
				get { return TabLayoutStyle.SingleRowSizeToFit; }
			}

			#endregion //TabLayoutStyle

			#region TabOrientation

			public TabOrientation TabOrientation
			{
				get { return TabOrientation.TopLeft; }
			}

			#endregion //TabOrientation

			#region TabPadding

			public Size TabPadding
			{
				get { return new Size(0, 1); }
			}

			#endregion //TabPadding

			#region TabSize
			public Size TabSize
			{
				get
				{
					// Only the tab-shaped file menu button gets an explicit tab height. Otherwise
					// Size.Empty leaves sizing to the tab style. The width is always 0.
					if (this.ribbon.FileMenuButtonStyleResolved == FileMenuButtonStyle.TabShaped)
					{
						// The Office 2007 app styling delegates define the height for PrimaryTabs 
						// as a PREFERRED size and that makes it impossible to achieve the desired height
						// Set the desire height to 23 for Office 2007 and upward
						int val = 23;

						// Set the tab extent to be the maximum of the extent of the this items buttons and the Preferred tab extent
						RibbonTabItemToolbar tabItemToolbar = this.ribbon.TabItemToolbar;

						if (tabItemToolbar.VisibleResolvedInternal)
							val = Math.Max(val, tabItemToolbar.Height);
						else
						{
							// Add up to 3 pixels of space here to prevent the button from touching the top and bottom of the tab top
							val = Math.Max(val, (tabItemToolbar.UseLargeImagesResolved
								? this.ribbon.ToolbarsManager.ImageSizeLargeResolved
								: this.ribbon.ToolbarsManager.ImageSizeSmallResolved).Height + 6);
						}

						return new Size(0, val);
					}
					else
						return Size.Empty;
				}
			}

			#endregion //TabSize

			#region Tabs

			public IList Tabs
			{
				get { return this.ribbon.Tabs.VisibleTabs; }
			}

			#endregion //Tabs
			
			#region TabsPerRow

			public int TabsPerRow
			{
				get { return 3; }
			}

			#endregion //TabsPerRow
			
			#region TextOrientation

			public TextOrientation TextOrientation
			{
				get { return TextOrientation.Default; }
			}

			#endregion //TextOrientation
			
			#region VisibleTabsCount

			public int VisibleTabsCount
			{
				get { return this.ribbon.Tabs.VisibleTabsCount; }
			}

			#endregion //VisibleTabsCount
		}

		#endregion //RibbonTabProvider class
		#region RibbonMetrics class

		internal partial class RibbonMetrics
		{
			#region Private Vars

			private Ribbon ribbon;
			/// <summary>
			/// Fields that start at -1 or Size.Empty are lazily calculated metrics. These values
			/// mean "not yet calculated".
			/// </summary>
			private int tabItemAreaHorizontalInsetExpanded = -1;
			private Size advancedButtonSize = Size.Empty;
			private UIElementButtonStyle advancedButtonStyle;
			private int tabPageVerticalOverlap = -1;
			private int groupToolAreaHeight = -1;
			private int captionAreaHeight = -1;
			private int tabPageHeight = -1;
			private Size maxAvailableTabAreaSize = Size.Empty;
			private int minAvailableTabAreaWidth = -1;
			private const int MinVisibleTabWidth = 20;
			private int defaultGroupCaptionHeight = -1;
			private int smallGroupToolHeight = -1;
			private int largeGroupToolHeight = -1;
			private TabStyle tabStyle;
			private UIElementBorderStyle tabPageBorderStyle;
			private int minTabWidth = -1;
            private UIElementButtonStyle formCaptionButtonStyle;
			private int defaultGroupCaptionHeightWithBorders = -1;
			private UIElementButtonStyle collapsedRibbonGroupButtonStyle;

			#endregion //Private Vars

			#region Constants

			internal const int CaptionAreaPaddingTop = 4;
			internal const int ApplicationMenuButtonBottomPadding = 4;
			internal const int ContextualTabCaptionBorderOverlap = 1;
			internal const int CaptionAreaPaddingBottom = 2;
			internal const int TabItemAreaPaddingTop = 1;

			#endregion //Constants

			#region Private Variables

			private FormattedLinkLabel.ParsedFormattedTextValue parsedCaption;
			private FormattedLinkLabel.ParsedFormattedTextValue parsedCaptionInactive;

			internal const int QatCurveWidthExtent = 12;
			internal const int QatSpaceAfterMenuCircle = 5;
			internal const int QatRightRegionWidth = 9;
			internal const int QatLeftEdgePadding = 2;
			internal const int QatCaptionAreaOverlap = 0;
			internal const int QatTopEdgePadding = 2;
			internal const int QatBottomEdgePadding = 1;
			private UIElementBorderStyle qatBottomAreaBorder;
			private int qatHeightForAllTools = -1;
			private int qatWidthActual = -1;
			private int qatWidthPreferred = -1;
			private int qatBottomAreaHeight = -1;
			private int qatBottomToolWidthAvailable = -1;
			private int qatTopAreaToolWidthAvailable = -1;
			private DefaultableBoolean showContextualTabGroupCaptions;

			internal const int QatTopPreCustomizeToolSpace = 1;
			internal const int QatTopPostCustomizeToolSpace = 2;
			private const int MinimumCaptionWidth = 35;
	        internal const int ThemedButtonSpacing = 2;
			internal const int UnthemedSpaceBeforeCloseButton = 2;
			private bool shouldAdjustQatToolbarWidth = true;
			private int qatCustomizeButtonWidth = -1;
			private int minimumTabItemExtent = -1;
			private int minimumCaptionAreaWidth = -1;
			internal const int TabAreaShadowHeight = 1;

			private int pagerButtonExtent = DefaultPagerButtonExtent;

			private DefaultableBoolean hideRibbonArea;
			private Font captionFont;

			// The style metrics (like caption font height) needs to be determined even before the control is parented. However, we cannot
			// create the font if the control is not yet parented. We should recalculate these values later after the control is 
			// parented so we store this flag to let the logic know to do that.
			private bool isCalculatingCaptionHeight;

			private const int MinimumPagerButtonExtent = 10;
			private const int DefaultPagerButtonExtent = 12;

			private int toolsLayoutVersion = int.MinValue;

			// Offsets the top of GroupCaptions to account for the glassUI border.
			internal const int GlassBorderIconOffset = 5;
			internal const int QatSeparatorWidth = 10;

			private int cachedScenicApplicationMenuButtonWidth = -1;

			internal const int Office2010QatSeparatorWidth = 4;

			#endregion //Private Variables

			#region Constructor
			internal RibbonMetrics(Ribbon ribbon)
			{
				this.ribbon = ribbon;

				try
				{
					SystemEvents.UserPreferenceChanged += new UserPreferenceChangedEventHandler(SystemEvents_UserPreferenceChanged);
				}
				catch (SecurityException)
				{
					// We need to catch this exception for apps started with restricted CAS permissions.
					// We can't catch the SecurityException before subscribing because that 
					// doesn't actually cause it to be thrown.
				}
			}
			#endregion //Constructor

			#region DialogBoxLauncherSize

			[SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "We should only dispose the image if it is ours.")]
			internal Size DialogBoxLauncherSize
			{
				get
				{
					// Size.Empty marks the value as not yet calculated. Once computed, the size is
					// reused while the field keeps its value.
					if (this.advancedButtonSize.IsEmpty)
					{
						// Calculate the appropriate button size based on the size of the UIElementGlyph.
						// However, because the UIElementGlyph DOES NOT include the borders, we will need
						// to add the button borders onto the glyph size
						Image dialogBoxLauncherButtonImage = this.ribbon.ToolbarsManager.GetDialogBoxLauncherGlyph();

						// The touch adjustment is applied to the glyph size before the padding and
						// borders are added.
						this.advancedButtonSize = this.ribbon.ToolbarsManager.AdjustSizeForTouchMode(
							dialogBoxLauncherButtonImage.Size,
							TouchElementSizes.Minimum);

						// This adds 2 pixels of padding on each side. For example, a 10x10 glyph
						// with 1-pixel borders on all sides becomes 10 + 4 + 2 = 16 on each axis,
						// giving 16x16.
						this.advancedButtonSize.Width	+= 4;
						this.advancedButtonSize.Height	+= 4;

						// Get the DialogBox button borders widths
						UIElementBorderWidths borders = DrawUtility.CalculateButtonBorderWidths(this.DialogBoxLauncherStyle,
																								 UIElementButtonState.Normal,
																								 Border3DSide.All,
																								 null,
																								 true);

						this.advancedButtonSize.Width	+= borders.Left + borders.Right;
						this.advancedButtonSize.Height	+= borders.Bottom + borders.Top;
					}

					return this.advancedButtonSize;
				}
			}

			#endregion //DialogBoxLauncherSize
		}

		#endregion //RibbonMetrics class
	}
}
