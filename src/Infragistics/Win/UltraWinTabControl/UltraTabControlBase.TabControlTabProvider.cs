/*
 * Connects an UltraTabControlBase to the shared tab layout engine, its designer, its child
 * controls and accessibility. TabControlTabProvider implements ITabProvider by reading the
 * control's settings and filling in defaults, such as the scroll button types and styles, the
 * orientation and the tab style. It also builds a metrics font that is large enough for every
 * state-specific tab font. DesignTimeVerbsHolder creates designer verbs on first use and keeps
 * their Enabled flags in step through the control's PropertyChanged event. The controls collection
 * accepts only tab page controls and keeps tabs in sync with pages as they are added or removed,
 * while two comparers order tabs and an accessible object lists tabs, child controls, the scroll
 * button and the close button as one child sequence.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Collections;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Infragistics.Shared;
using Infragistics.Win.UltraWinTabs;
using Infragistics.Win;
using Infragistics.Win.Design;
using Infragistics.Win.UltraWinTabControl.Design;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Runtime;

namespace Infragistics.Win.UltraWinTabControl
{
	#region UltraTabControlBase Class

	/// <summary>
	/// Provides basic functionality for an <b>UltraTabControl</b>.
	/// </summary>
	public abstract partial class UltraTabControlBase 
        : UltraControlBase
		, IImageListProvider
		, ISupportInitialize
        , Infragistics.Win.Notifications.INotificationBadgeSettingsOwner
    {
		#region TabControlTabProvider Class

		private partial class TabControlTabProvider : ITabProvider
		{
			#region ITabProvider Implementation

            
			#region InterRowSpacing
            
			/// <summary>
			/// Like most members below, this forwards the control's own setting unchanged, so a
			/// Default value reaches the layout engine as it is.
			/// </summary>
			DefaultableInteger ITabProvider.InterRowSpacing
			{
				get { return this.tabControl.InterRowSpacing; }
			}

			#endregion InterRowSpacing
            
			#region InterTabSpacing
            
			DefaultableInteger ITabProvider.InterTabSpacing
			{
				get { return this.tabControl.InterTabSpacing; }
			}

			#endregion InterTabSpacing

			#region MaxAvailableTabAreaSize

			Size ITabProvider.MaxAvailableTabAreaSize
			{
				// The whole client size of the control is offered as the bound for the tab area,
				// so layout may use the control's full width and height.
				get { return this.tabControl.ClientSize; }
			}

			#endregion MaxAvailableTabAreaSize

			#region MaxTabWidth

			int ITabProvider.MaxTabWidth
			{
				get { return this.tabControl.MaxTabWidth; }
			}

			#endregion MaxTabWidth

			#region MinTabWidth

			int ITabProvider.MinTabWidth
			{
				get { return this.tabControl.MinTabWidth; }
			}

			#endregion MinTabWidth

			#region MaxVisibleTabRows
            
			int ITabProvider.MaxVisibleTabRows
			{
				get { return tabControl.MaxVisibleTabRows; }

			}
			#endregion MaxVisibleTabRows
            
			#region MultiRowSelectionStyle

			MultiRowSelectionStyle ITabProvider.MultiRowSelectionStyle
			{
				get { return this.tabControl.MultiRowSelectionStyle; }
			}
			#endregion MultiRowSelectionStyle

			#region ScaleImages

			ScaleImage ITabProvider.ScaleImages
			{
				get { return this.tabControl.ScaleImages;}
			}

			#endregion ScaleImages

			#region ScrollArrowStyle

			ScrollArrowStyle ITabProvider.ScrollArrowStyle
			{
				// The unresolved value is passed here, unlike ScrollButtonTypes below, so
				// resolving any Default value is left to the consumer.
				get { return this.tabControl.ScrollArrowStyleUnresolved; }
			}

			#endregion ScrollArrowStyle

			#region ScrollButtons

			TabScrollButtons ITabProvider.ScrollButtons
			{
				get { return this.tabControl.ScrollButtons; }
			}
			#endregion ScrollButtons
            
			#region ScrollButtonTypes

			ScrollButtonTypes ITabProvider.ScrollButtonTypes
			{
				get 
				{
					// This is a bitwise test, so a value with the Default bit set is replaced as a
					// whole even if other flags are set with it. For example, a bound control gets
					// NextPrevious | Thumb and an unbound one gets NextPrevious only. A value
					// without the Default bit passes through unchanged.
					if ((this.tabControl.ScrollButtonTypes & UltraWinTabs.ScrollButtonTypes.Default) == UltraWinTabs.ScrollButtonTypes.Default)
					{
						if (this.tabControl.IsBound)
							return UltraWinTabs.ScrollButtonTypes.NextPrevious | UltraWinTabs.ScrollButtonTypes.Thumb;
						else
							return UltraWinTabs.ScrollButtonTypes.NextPrevious;
					}
					else
						return this.tabControl.ScrollButtonTypes; 
				}
			}
			#endregion ScrollButtonTypes
            
			#region ScrollButtonStyle

			UIElementButtonStyle ITabProvider.ScrollButtonStyle
			{
				get 
				{
					// Start from the control's own setting, which an app-styling role may override
					// below.
					UIElementButtonStyle scrollButtonStyle = this.tabControl.ScrollButtonStyle;
					ComponentRole role = StyleUtils.GetComponentRole(this.tabControl);

					if (role != null)
					{
						UIElementButtonStyle roleScrollButtonStyle = role.ButtonStyle;

						// CalculateResolvedValue chooses between the role's ButtonStyle and the
						// control's value according to the role's ResolutionOrder, with Default
						// passed for the remaining two arguments.
						scrollButtonStyle = (UIElementButtonStyle)StyleUtilities.CalculateResolvedValue(
                            role.ResolutionOrder,
							roleScrollButtonStyle, scrollButtonStyle, UIElementButtonStyle.Default, UIElementButtonStyle.Default);
					}
					
					
					// The view style picks a style only when Default still remains after role
					// resolution. For example, an Office2007 view with Default yields
					// Office2007RibbonButton, while any other view style returns Default
					// unchanged.
					if (this.tabControl.ViewStyleResolved == ViewStyle.Office2003 && scrollButtonStyle == UIElementButtonStyle.Default)
                        return UIElementButtonStyle.Office2003ToolbarButton;
                    else if (this.tabControl.ViewStyleResolved == ViewStyle.VisualStudio2005 && scrollButtonStyle == UIElementButtonStyle.Default)
                        return UIElementButtonStyle.VisualStudio2005Button;
                    else if (this.tabControl.ViewStyleResolved == ViewStyle.Office2007 && scrollButtonStyle == UIElementButtonStyle.Default)
                        return UIElementButtonStyle.Office2007RibbonButton;

					return scrollButtonStyle;
				}
			}

			#endregion ScrollButtonStyle

			#region ShowButtonSeparator

			bool ITabProvider.ShowButtonSeparators
			{
				get { return this.tabControl.ShowButtonSeparators; }
			}

			#endregion ShowButtonSeparator

			#region ScrollTrackExtent

			int ITabProvider.ScrollTrackExtent
			{
				get { return this.tabControl.ScrollTrackExtent; }
			}
			#endregion ScrollTrackExtent

			#region ShowCloseButton

			bool ITabProvider.ShowCloseButton
			{
				// Any resolved location other than None counts as shown, so the provider does not
				// tell the close button locations apart.
				get { return this.tabControl.CloseButtonLocationResolved != TabCloseButtonLocation.None; }
			}

			#endregion ShowCloseButton

			#region ShowFocus
			bool ITabProvider.ShowFocus
			{
				get 
				{
					// Focus cues follow TabStop, so a control that is not a tab stop never asks
					// for a focus rectangle.
					if ( this.tabControl.TabStop )
						return true;
					else
						return false;
				}				
			}

			#endregion ShowFocus

			#region ShowToolTips

			bool ITabProvider.ShowToolTips
			{
				get { return this.tabControl.ShowToolTips; }
			}

			#endregion ShowToolTips

			#region Style

			TabStyle ITabProvider.Style
			{
				get 
				{ 
					// PropertyPage is the starting value, so the PropertyPage case and any style
					// without its own case, caught by the default label, both return it.
					TabStyle tabStyle = TabStyle.PropertyPage;
					UltraTabControlStyle style = this.tabControl.StyleResolved;

					switch(style)
					{
						default:
						case UltraTabControlStyle.PropertyPage:
							break;
						case UltraTabControlStyle.PropertyPageSelected:
							tabStyle = TabStyle.PropertyPageSelected;
							break;
						case UltraTabControlStyle.PropertyPageFlat:
							tabStyle = TabStyle.PropertyPageFlat;
							break;
						case UltraTabControlStyle.PropertyPage2003:
							tabStyle = TabStyle.PropertyPage2003;
							break;
						case UltraTabControlStyle.StateButtons:
							tabStyle = TabStyle.StateButtons;
							break;
						case UltraTabControlStyle.VisualStudio:
							tabStyle = TabStyle.VisualStudio;
							break;
						case UltraTabControlStyle.Flat:
							tabStyle = TabStyle.Flat;
							break;
						case UltraTabControlStyle.Wizard:
						// The three wizard variants all map to the single TabStyle.Wizard, so the
						// layout engine cannot tell them apart.
						case UltraTabControlStyle.WizardOnion:
						case UltraTabControlStyle.WizardOnionFlat:
							tabStyle = TabStyle.Wizard;
							break;
						case UltraTabControlStyle.Excel:
							tabStyle = TabStyle.Excel;
							break;
						case UltraTabControlStyle.VisualStudio2005:
							tabStyle = TabStyle.VisualStudio2005;
							break;
						case UltraTabControlStyle.Office2007Ribbon:
							tabStyle = TabStyle.Office2007Ribbon;
							break;
					}

					return tabStyle; 
				}
			}
            
			#endregion Style

			#region TabButtonStyle

			UIElementButtonStyle ITabProvider.TabButtonStyle
			{
				get 
				{ 
					// Only the Office2003 view replaces Default here. Unlike ScrollButtonStyle,
					// there is no role resolution and no VisualStudio2005 or Office2007 mapping.
					UIElementButtonStyle buttonStyle = this.tabControl.TabButtonStyleUnresolved;

					if (this.tabControl.ViewStyleResolved == ViewStyle.Office2003 && buttonStyle == UIElementButtonStyle.Default)
                        return UIElementButtonStyle.Office2003ToolbarButton;

                    return buttonStyle;
				}
			}

			#endregion TabButtonStyle

			#region TabLayoutStyle

			TabLayoutStyle ITabProvider.TabLayoutStyle
			{
				get { return this.tabControl.TabLayoutStyle; }
			}

			#endregion TabLayoutStyle

			#region TabOrientation
			
			TabOrientation ITabProvider.TabOrientation
			{
				get 
				{
					// Default is turned into TopLeft; every explicit orientation is returned as
					// set.
					if ( TabOrientation.Default == this.tabControl.TabOrientation )
						return TabOrientation.TopLeft;

					return this.tabControl.TabOrientation;
				}
			}

			#endregion TabOrientation
			
			#region TabPadding

			Size ITabProvider.TabPadding
			{
				get { return this.tabControl.TabPadding; }
			}

			#endregion TabPadding

			#region Tabs

			IList ITabProvider.Tabs
			{
				// The layout engine sees only the wrapper of visible tabs, so hidden tabs take no
				// space; VisibleTabsCount below reads its count from the Tabs collection.
				get { return this.tabControl.VisibleTabsWrapper; }
			}

			#endregion Tabs

			#region TabSize

			Size ITabProvider.TabSize
			{
				get { return this.tabControl.TabSize; }
			}

			#endregion TabSize

			#region TabsPerRow

			int ITabProvider.TabsPerRow
			{
				get { return this.tabControl.TabsPerRow; }
			}
			#endregion TabsPerRow

			#region TextOrientation

			TextOrientation ITabProvider.TextOrientation
			{
				get { return this.tabControl.TextOrientation; }
			}

			#endregion TextOrientation

			#region VisibleTabsCount

			int ITabProvider.VisibleTabsCount
			{
				get { return this.tabControl.Tabs.VisibleTabsCount; }
			}

			#endregion VisibleTabsCount

            #region CreateMetricsFont
            /// <summary>
            /// Gathers a candidate font for each tab state that can carry its own font data,
            /// measures a sample string with each, and returns the candidate whose measured width
            /// and height are both at least those of the earlier best. The caller gets either a
            /// created font or a clone of the control's Font, never the Font itself, and all other
            /// candidates are disposed.
            /// </summary>
            Font ITabProvider.CreateMetricsFont()
            {
                Font baseFont = this.tabControl.Font;

                // Eight is the most candidates the code can collect: default, selected,
                // selected+active, selected+hot, selected+hot+active, hot, hot+active and active.
                const int MAX_FONT_COUNT = 8;

                Font[] fonts = new Font[MAX_FONT_COUNT];
                int numFonts = 0;

				Infragistics.Win.AppStyling.ResolutionOrderInfo roInfo = StyleUtils.GetResolutionOrder(this.tabControl);

                // The DEFAULT appearance
                //
                AppearanceData appData = new AppearanceData();
                AppearancePropFlags requestedProps = AppearancePropFlags.FontData;
                // Only FontData is requested, so the main appearance resolves just the font
                // settings used for slot 0.
                this.tabControl.ResolveMainAppearanceHelper(ref appData, ref requestedProps, true);
                if (appData.HasPropertyBeenSet(AppearancePropFlags.FontData))
                {
                    fonts[0] = appData.CreateFont(baseFont);
                }

                // Slot 0 always holds a font, because it falls back to the base font when no font
                // data was set or CreateFont returned null.
                if (fonts[0] == null)
                    fonts[0] = baseFont;

                numFonts++;
                
                StyleUtils.Role tabItemRole = StyleUtils.GetTabItemRole(this.tabControl);

                // Hot-tracked candidates are added only when hot tracking is on and HasFontData
                // reports font data for that state. The control's own hot-track appearance is
                // passed only when HasHotTrackAppearance is true, and null is passed otherwise.
                bool hasHotTrackFont = this.tabControl.UseHotTrackingResolvedWithoutDesignModeCheck
                    && StyleUtils.HasFontData(this.tabControl, this.tabControl.HasHotTrackAppearance ? this.tabControl.HotTrackAppearance : null, tabItemRole, Infragistics.Win.AppStyling.RoleState.HotTracked);

                // Include the active tab role appearance in the metrics.
                //
				Infragistics.Win.UltraWinTabControl.UltraTabControlBase tabControl = this.tabControl;
				bool hasActiveTabFont = StyleUtils.HasFontData(
					tabControl, tabControl.HasActiveTabAppearance ? tabControl.ActiveTabAppearance : null, tabItemRole,
					Infragistics.Win.AppStyling.RoleState.Active);

                bool hasSelectedTabFont = StyleUtils.HasFontData(this.tabControl, this.tabControl.HasSelectedTabAppearance ? this.tabControl.SelectedTabAppearance : null, tabItemRole, Infragistics.Win.AppStyling.RoleState.Selected);

                // The VisualStudio2005 view always adds the selected candidate, even when no
                // selected font data was detected.
                if ( hasSelectedTabFont
                    || this.tabControl.ViewStyleResolved == ViewStyle.VisualStudio2005 )
                {
                    // Selected font
                    //
                    appData = new AppearanceData();
                    requestedProps = AppearancePropFlags.FontData;
                    this.tabControl.ResolveDefaultStateAppearance(TabState.Selected, ref appData, ref requestedProps);

                    // numFonts advances only when CreateFont returns a font, so a null result
                    // leaves the slot free for the next candidate and no null is ever counted.
                    fonts[numFonts] = appData.CreateFont(baseFont);
                    if (fonts[numFonts] != null)
                        numFonts++;

                    // Selected + active font
                    // 
                    if ( hasActiveTabFont )
                    {
                        appData = new AppearanceData();
                        requestedProps = AppearancePropFlags.FontData;
                        this.tabControl.ResolveDefaultStateAppearance( TabState.Selected | TabState.Active, ref appData, ref requestedProps );

                        fonts[numFonts] = appData.CreateFont( baseFont );
                        if ( fonts[numFonts] != null )
                            numFonts++;
                    }


                    if (hasHotTrackFont)
                    {
                        // Selected hot font
                        //
                        appData = new AppearanceData();
                        requestedProps = AppearancePropFlags.FontData;
                        this.tabControl.ResolveDefaultStateAppearance(TabState.Selected | TabState.Hot, ref appData, ref requestedProps);

                        fonts[numFonts] = appData.CreateFont(baseFont);
                        if (fonts[numFonts] != null)
                            numFonts++;

                        // Selected + hot + active font
                        // 
                        if ( hasActiveTabFont )
                        {
                            appData = new AppearanceData();
                            requestedProps = AppearancePropFlags.FontData;
                            this.tabControl.ResolveDefaultStateAppearance( TabState.Selected | TabState.Hot | TabState.Active, ref appData, ref requestedProps );

                            fonts[numFonts] = appData.CreateFont( baseFont );
                            if ( fonts[numFonts] != null )
                                numFonts++;
                        }

                    }

                }

                // The hot-tracked candidates are checked on their own as well as combined with
                // Selected, because a hot tab need not be selected.
                if (hasHotTrackFont)
                {
                    // Hot tracked font
                    //
                    appData = new AppearanceData();
                    requestedProps = AppearancePropFlags.FontData;
                    this.tabControl.ResolveDefaultStateAppearance(TabState.Hot, ref appData, ref requestedProps);

                    fonts[numFonts] = appData.CreateFont(baseFont);
                    if (fonts[numFonts] != null)
                        numFonts++;

                    // Hot + active font
                    // 
                    if ( hasActiveTabFont )
                    {
                        appData = new AppearanceData();
                        requestedProps = AppearancePropFlags.FontData;
                        this.tabControl.ResolveDefaultStateAppearance( TabState.Hot | TabState.Active, ref appData, ref requestedProps );

                        fonts[numFonts] = appData.CreateFont( baseFont );
                        if ( fonts[numFonts] != null )
                            numFonts++;
                    }

                }
                
                // An active tab that is neither selected nor hot has its own font candidate, added
                // last.
                if ( hasActiveTabFont )
                {
                    // Active font
                    //
                    AppearanceData activeTab_Data = new AppearanceData();
                    requestedProps = AppearancePropFlags.FontData;
                    this.tabControl.ResolveDefaultStateAppearance( TabState.Active, ref activeTab_Data, ref requestedProps );

                    fonts[numFonts] = activeTab_Data.CreateFont( baseFont );
                    if ( fonts[numFonts] != null )
                        numFonts++;
                }

                // if there was only one font (which is the DEFAULT) then return it
                //
                if ( 1 == numFonts )
                {
                    // If its the UI font from the system, clone it, otherwise
                    // return it to the user...they are resposible for disposing
                    //
                    if ( fonts[0] == baseFont )
                        return baseFont.Clone() as Font;
                    else
                        return fonts[0];
                }

                // The code reaches this point only with two or more candidates, so they must be
                // measured to find the largest.
                Graphics g = null;
                string measureString = "Wg";
                SizeF measuringSize = SizeF.Empty;
                Font targetFont = null;

                try
                {
                    g = DrawUtility.GetCachedGraphics(null);
                    for (int i = 0; i < numFonts; i++)
                    {
                        // Measure the string with each font and use the largest one.
                        // This is more accurate than the font height alone, which may
                        // not consider the overhang and underhang of the string.
                        //
                        SizeF size = DrawUtility.MeasureString(g, measureString, fonts[i], 
                            DrawUtility.GetGdiDrawStringFlags(this.tabControl));
                        // && binds tighter than ||, so the first candidate is always taken. After
                        // that, a later one replaces it only if it is at least as wide and at
                        // least as tall. For example, with a best of 20x15, a candidate of 22x14
                        // is ignored, while one of 20x15 replaces the best, so ties go to the
                        // later font.
                        if (targetFont == null || size.Width >= measuringSize.Width && size.Height >= measuringSize.Height)
                        {
                            targetFont = fonts[i];
                            measuringSize = size;
                        }
                    }

                    // if the derived graphics font ended up being the max font
                    // then clone it, otherwise return the max font
                    //
                    if ( targetFont == baseFont )
                        return baseFont.Clone() as Font;
                    else
                        return targetFont;
                }
                catch ( System.Exception )
                {
                    // Clearing targetFont lets the finally block dispose every created candidate.
                    // In design mode the exception is rethrown; otherwise a clone of the base font
                    // is returned.
                    targetFont = null;
                    // a handle critical exception will cause the graphics object
                    // constructor to throw, bail out very quickly and return the clone
                    // base font
                    if (this.tabControl.IsDesignMode)
                        throw;
                    else
                        return baseFont.Clone() as Font;
                }
                finally
                {
                    // This runs on both the normal and the exception path. Every created candidate
                    // except the one returned is disposed, and the base font is left alone because
                    // it belongs to the control.
                    for (int i = 0; i < numFonts; i++)
                    {
                        if (fonts[i] != baseFont && fonts[i] != targetFont)
                            fonts[i].Dispose();
                    }
                    
                    // The cached graphics object is released only if it was obtained, since
                    // GetCachedGraphics may have thrown before g was set.
                    if (null != g)
                        DrawUtility.ReleaseCachedGraphics(g);
                }
            }
            #endregion CreateMetricsFont

			#region GetTabItemState

			/// <summary>
			/// The state flags combine, so a tab can be Selected | Hot | Active at once, which
			/// matches the combinations CreateMetricsFont resolves. Hot is set only when hot
			/// tracking is resolved on and the tab is the tab manager's current hot-track item.
			/// </summary>
			TabState ITabProvider.GetTabItemState(ITabItem tab)
			{
				TabState state = TabState.Normal;

				if (this.tabControl.HotTrackResolved &&
					tab == this.tabControl.TabManager.HotTrackTabItem)
					state |= TabState.Hot;

				if (tab == this.tabControl.SelectedTab)
					state |= TabState.Selected;
				if (tab == this.tabControl.ActiveTab)
					state |= TabState.Active;

				return state;
			}

			#endregion GetTabItemState

			#region ResolveClientAreaAppearance

			/// <summary>
			/// The tab manager's client area appearance comes straight from the control's client
			/// area resolution.
			/// </summary>
			void ITabProvider.ResolveClientAreaAppearance(ref AppearanceData appearance,
				ref AppearancePropFlags requestedProps)
			{
				this.tabControl.ResolveClientAreaAppearance(ref appearance, ref requestedProps);
			}

			#endregion ResolveClientAreaAppearance

			#region ResolveDefaultAppearance

			void ITabProvider.ResolveDefaultAppearance(ref AppearanceData appearance,
				ref AppearancePropFlags requestedProps)
			{
				// For the tab manager, the default appearance is the control's tab header area
				// appearance.
				this.tabControl.ResolveTabHeaderAreaAppearance(ref appearance, ref requestedProps);
			}

			#endregion ResolveDefaultAppearance

			#region ResolveScrollButtonAppearance

			void ITabProvider.ResolveScrollButtonAppearance(ref AppearanceData appearance,
				ref AppearancePropFlags requestedProps)
			{
				// Data is merged only when the control reports a scroll button appearance.
				// Otherwise appearance and requestedProps are left untouched for other layers to
				// fill.
				if (this.tabControl.HasScrollButtonAppearance)
					this.tabControl.ScrollButtonAppearance.MergeData(ref appearance, ref requestedProps);
			}

			#endregion ResolveScrollButtonAppearance

			#region ResolveScrollTrackAppearance

			void ITabProvider.ResolveScrollTrackAppearance(ref AppearanceData appearance,
				ref AppearancePropFlags requestedProps)
			{
				// Works the same way as the scroll button appearance above, but for the scroll
				// track.
				if(this.tabControl.HasScrollTrackAppearance)
					this.tabControl.ScrollTrackAppearance.MergeData(ref appearance, ref requestedProps);
			}

			#endregion ResolveScrollTrackAppearance

			#region GetMarshallingControl
			Control ITabProvider.GetMarshallingControl()
			{
				// The tab control itself is the control used for marshalling.
				return this.tabControl; 
			}

			#endregion GetMarshallingControl 

			#region GetTabParentAccessibleObject
			AccessibleObject ITabProvider.GetTabParentAccessibleObject()
			{
				// Accessible objects for tabs use the control's own AccessibilityObject as their
				// parent.
				return this.tabControl.AccessibilityObject;
			}
			#endregion GetTabParentAccessibleObject 

			#endregion ITabProvider Implementation
		}

		#endregion TabControlTabProvider Class

		#region DesignTimeVerbsHolder Class

		/// <summary>
		/// UltraTabControlVerbs. Maintains designtime verbs for tab control.
		/// </summary>
		internal class DesignTimeVerbsHolder
		{
			// The associated tab control
			private UltraTabControlBase tabControl;

			// Private verb pointers
			private DesignerVerb addTabVerb;
			/// <summary>
			/// Each verb field stays null until its property is first read. SetVerbsEnabledStatus
			/// relies on this to tell whether the UltraTabControl-only verbs exist.
			/// </summary>
			private DesignerVerb removeTabVerb;
			private DesignerVerb excludeSharedControlsVerb;
			private DesignerVerb showSharedControlsVerb;
			private DesignerVerb convertInboxTabControlVerb;
            
			/// <summary>
			/// Subscribing to PropertyChanged lets verb enabling be recomputed whenever tabs or
			/// shared controls change.
			/// </summary>
			internal DesignTimeVerbsHolder(UltraTabControlBase tabControl)
			{
				this.tabControl = tabControl;

				// Hook to the property change notifications
				this.tabControl.PropertyChanged += new PropertyChangedEventHandler(this.OnTabControlPropertyChanged);

			}
            
			/// <summary>
			/// The verb is created once and the same instance is returned afterwards, so later
			/// Enabled changes affect the verb already placed in the designer's collection.
			/// </summary>
			private DesignerVerb AddTabVerb
			{
				get
				{
					if ( this.addTabVerb == null )
						this.addTabVerb = new DesignerVerb( SR.GetString( "DesigntimeVerbAddTab" ), new EventHandler( this.AddTab ) );

					return this.addTabVerb;
				}
			}

			/// <summary>
			/// Climbs to the topmost ancestor and then searches that ancestor's whole tree, so a
			/// tab control on a panel on a form searches the entire form, siblings included. A
			/// control with no parent reports false.
			/// </summary>
			private bool ContainsInboxTabControl
			{
				get
				{
					Control parent = this.tabControl.Parent;

					while (null != parent && parent.Parent != null)
					{
						parent = parent.Parent;
					}

					return parent == null ? false : this.ContainsInboxTabControlHelper(parent);
				}
			}

			/// <summary>
			/// The verb shown for starting conversion of inbox tab controls, created on first use.
			/// </summary>
			private DesignerVerb ConvertInboxTabControlVerb
			{
				get
				{
					if ( this.convertInboxTabControlVerb == null )
					{
						this.convertInboxTabControlVerb = new DesignerVerb( SR.GetString( "DesigntimeVerbConvertTabControl" ), 
							new EventHandler( this.ConvertInboxTabControl ) );
					}
					return this.convertInboxTabControlVerb;
				}
			}

			/// <summary>
			/// The verb that opens the dialog for excluding shared controls, created on first use.
			/// </summary>
			private DesignerVerb ExcludeSharedControlsVerb
			{
				get 
				{
					if ( this.excludeSharedControlsVerb == null )
					{
						this.excludeSharedControlsVerb = new DesignerVerb( SR.GetString( "DesigntimeVerbExcludeSharedControls" ), 
							new EventHandler(this.ExcludeSharedControls ) );
					}

					return this.excludeSharedControlsVerb;
                }
			}

			private DesignerVerb RemoveTabVerb
			{
				get
				{
					if ( this.removeTabVerb == null )

						this.removeTabVerb = new DesignerVerb( SR.GetString( "DesigntimeVerbRemoveTab" ), new EventHandler( this.RemoveTab ) );

					return this.removeTabVerb;
				}
            }

			private DesignerVerb ShowSharedControlsVerb
			{
				get 
				{
					if ( this.showSharedControlsVerb == null )

						this.showSharedControlsVerb = new DesignerVerb( SR.GetString("DesigntimeVerbShowSharedControls"), 
							new EventHandler( this.ShowSharedControls ) );
				
					return this.showSharedControlsVerb;
				}
			}


			/// <summary>
			/// A null collection is ignored. Every tab control gets Add and Remove, and only an
			/// UltraTabControl also gets the shared controls and conversion verbs. The enabled
			/// state is set right after the verbs are added.
			/// </summary>
			internal void AddVerbs( DesignerVerbCollection verbs )
			{
				if ( verbs != null )
				{
					verbs.Add(this.AddTabVerb);
					verbs.Add(this.RemoveTabVerb);

					if ( this.tabControl is UltraTabControl )
					{
						verbs.Add(this.ShowSharedControlsVerb);
						verbs.Add(this.ExcludeSharedControlsVerb);
						verbs.Add(this.ConvertInboxTabControlVerb);
					}

					this.SetVerbsEnabledStatus();
				}
			}
			/// <summary>
			/// The exclude and convert verbs are checked through their fields rather than their
			/// properties, so this does not create them for controls that never added them. Add and
			/// Remove are read through their properties, which create them if needed.
			/// </summary>
			internal void SetVerbsEnabledStatus()
			{
				if ( this.excludeSharedControlsVerb != null )
					this.excludeSharedControlsVerb.Enabled =  this.tabControl.SharedControls.Count > 0;

				// A bound control gets its tabs from the binding, so adding is disabled; removing
				// also needs a selected tab.
				this.AddTabVerb.Enabled = !this.tabControl.IsBound;
				this.RemoveTabVerb.Enabled = !this.tabControl.IsBound && this.tabControl.SelectedTab != null;

				if ( this.convertInboxTabControlVerb != null )
				{
					this.convertInboxTabControlVerb.Enabled = this.ContainsInboxTabControl;
				}
			}


			#region AddTab Method
			
			// This method adds a tab to the end of the the tabs collection and selects it
			// It also marks the document dirty. 
			//
			private void AddTab(object sender, EventArgs e)
			{
				// The transaction may be null, and the tab is then added without one. Add may also
				// return null, in which case no text is set and nothing is scrolled.
				DesignerTransaction transaction = this.tabControl.CreateTransaction( SR.GetString( "AddTabTransaction" ) );
				UltraTab newTab = this.tabControl.Tabs.Add();
				if ( newTab != null )
				{
					newTab.Text = this.tabControl.GetNewTabText();

					// Create the tab page control for the tab and
					// parent to it the inbox tab pages controls
					UltraTabPageControl tabPageControl = newTab.TabPage;

					// Scrolls the tab strip as needed so that the new tab is visible.
					newTab.EnsureTabInView();
				}
                
				// The commit happens only when a transaction was created.
				if ( transaction != null )
					transaction.Commit();
			}
			
			#endregion // AddTab Method

			// Helper method to walk the container recursively searching
			// for any Microsoft tab controls (not ig tab controls).
			//
			private bool ContainsInboxTabControlHelper( Control container )
			{
				// A depth-first search that stops at the first System.Windows.Forms.TabControl
				// found at any depth, nested containers included.
				foreach ( Control child in container.Controls )
				{
					if ( child is System.Windows.Forms.TabControl )
						return true;

					if ( this.ContainsInboxTabControlHelper( child ) )
						return true;
				}

				return false;
			}

			private void ConvertInboxTabControl(object sender, EventArgs e)
			{
				ISite site = this.tabControl.Site;
				// The designer host is taken from the control's site and handed to the dialog,
				// which is shown modally and disposed once it closes.
				ConvertTabControlDialog dialog = new ConvertTabControlDialog( this.tabControl as UltraTabControl, site.GetService(typeof(System.ComponentModel.Design.IDesignerHost )) as System.ComponentModel.Design.IDesignerHost);
				dialog.ShowDialog( );
				dialog.Dispose( );
			}

			private void ExcludeSharedControls( object sender, EventArgs e )
			{
				// The dialog is shown modally for this control and disposed once it closes.
				ExcludeSharedControlsDialog dialog = new ExcludeSharedControlsDialog( this.tabControl );
				dialog.ShowDialog( );
				dialog.Dispose( ); 
            }

			/// <summary>
			/// Only SharedControls and Tabs changes trigger a recompute. An exception from it is
			/// swallowed in design mode and rethrown at run time.
			/// </summary>
			private void OnTabControlPropertyChanged( object sender, PropertyChangedEventArgs e )
			{
				// Did we get the flag?
				// 
				if ( e.ChangeInfo.PropId is UltraTabControlPropertyId )
				{
					switch ( (UltraTabControlPropertyId)e.ChangeInfo.PropId )
					{
						case UltraTabControlPropertyId.SharedControls:
						case UltraTabControlPropertyId.Tabs:
							// Shared controls may have changed
							//
							try
							{
								this.SetVerbsEnabledStatus( );
							}
							catch( Exception )
							{
								if ( ! this.tabControl.IsDesignMode )
									throw;
							}
							break;
					}
				}
			}

			#region RemoveTab Method
			
			// This method removes the currently selected tab from the tab control and
			// marks the document dirty.
			//
			private void RemoveTab( object sender, EventArgs e )
			{
				// Only the selected tab can be removed, so nothing happens when no tab is
				// selected; the verb is disabled in that case as well.
				UltraTab tab = this.tabControl.SelectedTab;
            
				if ( tab != null )
				{
					DesignerTransaction transaction = this.tabControl.CreateTransaction( SR.GetString( "RemoveTabTransaction" ) );
					// The designer is told of the change inside the transaction, before the tab is
					// removed.
					this.tabControl.NotifyDesignEnvironmentOfChange( );

					this.tabControl.Tabs.Remove( tab, true );

					if ( transaction != null )
						transaction.Commit( );
				}
			}

			#endregion // RemoveTab Method
			
			private void ShowSharedControls( object sender, EventArgs e )
			{
				// Showing the shared controls page is left entirely to the tab control.
				this.tabControl.ShowSharedControlsPage( );
			}
		}

		#endregion // DesignTimeVerbsHolder Class

		#region UltraTabControlCollection

		/// <summary>
		/// Controls collection of the tab control.
		/// </summary>
		[ System.Runtime.InteropServices.ComVisible(false) ]
		private class UltraTabControlCollection : Control.ControlCollection
		{
			/// <summary>
			/// The tab control that owns this collection; Add and Remove consult its state and its
			/// Tabs collection.
			/// </summary>
			UltraTabControlBase owner;

			public UltraTabControlCollection(UltraTabControlBase owner) 
				: base(owner)
			{ 
				this.owner = owner;
			}

			/// <summary>
			/// Adds a control to the collection. As per the Control's design, only UltraTabPageControl instances can be 
			/// added via this method.
			/// </summary>
			/// <param name="value"></param>
			public override void Add(Control value)
			{
				// Only UltraTabPageControls can be added to a tab control via the controls collection.
				UltraTabPageControl tabPageControl = value as UltraTabPageControl;

				// Any other control type is rejected before base.Add runs, so this method never
				// adds a non-page control.
				if ( tabPageControl == null )
					throw new ArgumentException(   Infragistics.Shared.SR.GetString("LE_V2_Exception_11")      );

				base.Add(value);

				#region Site the control

				// A page is sited only when the owner is sited and the page has no site of its
				// own; it is then added to the owner's site container.
				System.ComponentModel.ISite tabPageSite = this.owner.Site;

				if ( null != tabPageSite )
				{
					// Set the site property and add to the site container if the site has not been assigned already
					//
					System.ComponentModel.ISite site = tabPageControl.Site;

					if ( null == site )
						tabPageSite.Container.Add( value );
				}

				#endregion // Site the control

				// If this is an 'inbox' tab page, then it doesn't necessarily have a tab that's
				// assigned to it.  For an 'inbox', but tab-less tab page, we want to create a new
				// tab for it.
				//
				if ( null == tabPageControl.Tab && tabPageControl != owner.SharedControlsPage && owner.Initialized )
				{
					// A page with no tab gets one here, but only when it is not the shared
					// controls page and the owner is initialized, so pages added during
					// initialization are not given tabs.
					UltraTab tab = owner.Tabs.Add();

					// While an inbox tab is being converted, the new tab is left unlinked, and it
					// is neither given this page nor selected.
					if ( tab != null && ! owner.ConvertingInboxTab )
					{
						tab.TabPage = tabPageControl;

						// Automatically select the first tab dropped on the control
						//
						owner.SelectedTab = tab;
					}
				}
			}


			/// <summary>
			/// Bookkeeping is skipped when the owner or the control is disposed or disposing.
			/// Outside design mode, the shared controls page cannot be removed, and removing a page
			/// whose tab belongs to this owner also removes that tab. In every case that does not
			/// throw, base.Remove runs last.
			/// </summary>
			public override void Remove(Control value)
			{
				if ( ! this.owner.IsDisposed && ! this.owner.Disposing
					&& value.IsDisposed == false && value.Disposing == false )
				{
					if ( value == this.owner.SharedControlsPage && ! this.owner.IsDesignMode ) 
						throw new ArgumentException( Infragistics.Shared.SR.GetString("LE_V2_Exception_10" ) ); 

					if ( ! this.owner.IsDesignMode )
					{
						UltraTabPageControl tabPageControl = value as UltraTabPageControl;

						if ( null != tabPageControl )
						{
							if ( null != tabPageControl.Tab && tabPageControl.Tab.TabControl == this.owner )
							{
								// Notice that this is resonsible only for when control is removed from the Controls
								// and not the opposite scenario.
								//
								this.owner.Tabs.Remove( tabPageControl.Tab );
							}
						}
					}
				}

				base.Remove(value);
			}
		}

		#endregion UltraTabControlCollection

		#region VisibleOrderSortComparer Class

		// Sorts tabs based on the visible order, comparing both the
		// VisibleOrderSerializer and CachedVisibleIndex.
		//
		private class VisibleOrderSortComparer : System.Collections.IComparer
		{
			#region Compare

			/// <summary>
			/// Tabs that both have a VisibleOrderSerializer are ordered by its VisibleIndex. A tab
			/// with a serializer sorts before one without, and two tabs without are ordered by
			/// CachedVisibleIndex. For example, serializer indices 2 and 5 give -1, and a tab with
			/// a serializer compared to one without also gives -1.
			/// </summary>
			int IComparer.Compare( object x, object y )
			{
				UltraTab t1 = x as UltraTab;
				UltraTab t2 = y as UltraTab;

				UltraTabVisibleOrderSerializer v1 = t1.VisibleOrderSerializer;
				UltraTabVisibleOrderSerializer v2 = t2.VisibleOrderSerializer;

				// First check whether the sorted tabs in the visible order are from VisibleOrderSerializer. 
				// If so then use that for comparison.
				// 
				if ( null != v1 && null != v2 )
				{
					if ( v1.VisibleIndex > v2.VisibleIndex )
						return 1;
					else if ( v1.VisibleIndex < v2.VisibleIndex )
						return -1;
					else
						return 0;
				}

				// A tab with a VisibleOrderSerializer comes before one without.
				//
				if ( null != v1 )
					return -1;
				if ( null != v2 )
					return 1;

				// As a last resort use the CachedVisibleIndex.
				// 
				int v1Index = t1.CachedVisibleIndex;
				int v2Index = t2.CachedVisibleIndex;

				if ( v1Index > v2Index )
					return 1;
				else if ( v1Index < v2Index )
					return -1;
				else
					return 0;
			}

			#endregion // Compare
		}

		#endregion // VisibleOrderSortComparer Class

		#region RestoreTabOrderSortComparer Class

		// Sorts tabs based on the original tab order when the control was
		// originally deserialized. This is indicated by the Index.
		//
		private class RestoreTabOrderSortComparer : System.Collections.IComparer
		{
			#region Compare

			/// <summary>
			/// Orders tabs by ascending Index and returns 0 for equal indices.
			/// </summary>
			int IComparer.Compare( object x, object y )
			{
				UltraTab t1 = x as UltraTab;
				UltraTab t2 = y as UltraTab;

				int i1 = t1.Index;
				int i2 = t2.Index;

				if ( i1 > i2 )
					return 1;
				else if ( i1 < i2 )
					return -1;
				else
					return 0;
			}

			#endregion // Compare
		}

		#endregion // RestoreTabOrderSortComparer Class
    
		#region AccessibilityObject Class

		/// <summary>
		/// <b>Microsoft Inbox Tab Control only</b> accessibility object.
		/// </summary>
		protected partial class TabControlBaseAccessibleObject : UltraControlAccessibleObject 
		{
			/// <summary>
			/// The tab control whose tabs, child controls and buttons make up this object's
			/// children.
			/// </summary>
			private UltraTabControlBase tabControlBase = null;
            
			/// <summary>
			/// Constructor.
			/// </summary>
			/// <param name="tabControlBase">UltraTabControl instance</param>
			public TabControlBaseAccessibleObject(UltraTabControlBase tabControlBase) : base(tabControlBase)
			{
				this.tabControlBase = tabControlBase;
			}      
            
			/// <summary>
			/// Returns the bounding rectangle of the control in client coordinates.
			/// </summary>
			public override Rectangle Bounds
			{
				get
				{
					// The base bounds are returned unchanged.
					return base.Bounds;
				}            
			}

			/// <summary>
			/// Retrieves the specified child object.
			/// </summary>
			/// <param name="index">Zero-based index of the desired child object to retrieve. </param>
			/// <returns>An object that represents the accessible child object specified by the index provided.</returns>
			public override AccessibleObject GetChild(int index)
			{
				// Children are numbered in this order: visible tabs, then the base children, then
				// one scroll button slot, then one close button slot. For example, with 3 visible
				// tabs, 2 base children, scroll buttons and a close button in the header area, 0
				// to 2 are tabs, 3 and 4 are controls, 5 is the scroll button and 6 is the close
				// button. Indices outside the range GetChildCount reports return null.
				if (index < 0 || index >= this.GetChildCount()) return null;
                
				// child tab accessible objects

				if (index < this.TabControlBase.VisibleTabs.Count)
				{
					UltraTab tab = this.TabControlBase.VisibleTabs[index];
                    
					if (tab == null) return null;

					return tab.AccessibilityObject;
				}
				else 
				{
					// The index is moved past the tabs so that it counts from the first base
					// child.
					index = index - this.TabControlBase.VisibleTabs.Count;
				}

				// child control accessible objects
				
				if (index < base.GetChildCount())
				{
					return base.GetChild(index);
				}        
				else 
				{
					index = index - base.GetChildCount();
				}

				//---------------Scroll up/down buttons
				
				UltraWinTabs.ScrollButtonTypes buttonType = this.tabControlBase.TabManager.ScrollButtonTypesResolved;

				// The slot exists whenever the resolved scroll button types are not None. If no
				// scroll button element is found at index 0, the index becomes negative and the
				// method ends by returning null.
				if (buttonType != UltraWinTabs.ScrollButtonTypes.None)
				{
					if (index == 0) 
					{
						TabScrollButtonUIElement ctrl = (TabScrollButtonUIElement)this.TabControlBase.UIElement.GetDescendant(typeof(TabScrollButtonUIElement));
                        
						if (ctrl != null)
							return ctrl.AccessibilityInstance;
					}

					index = index - 1;
				}
				
				//---------------close tab button

				if (this.TabControlBase.CloseButtonLocationResolved == Infragistics.Win.UltraWinTabs.TabCloseButtonLocation.HeaderArea)
				{
					// The close button counts as a child only when its resolved location is the
					// header area.
					if (index == 0) 
					{
						TabCloseButtonUIElement ctrl = (TabCloseButtonUIElement)this.TabControlBase.ControlUIElement.GetDescendant(typeof(TabCloseButtonUIElement));
                        
						if (ctrl != null)
							return ctrl.AccessibilityInstance;
					}

					index = index - 1;
				}                

				// Any index beyond the tab, control and button slots has no child.
				return null;                
			}            
		}
		#endregion // AccessibilityObject Class
	}

	#endregion // UltraTabControlBase Class
}
