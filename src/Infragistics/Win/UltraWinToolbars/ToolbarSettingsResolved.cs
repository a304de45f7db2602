/*
 * Computes the effective value of each toolbar setting by checking the toolbar's own Settings
 * first, then the manager-wide ToolbarSettings, and finally a fallback that depends on design
 * mode, toolbar kind, floating state, style or color scheme. Every getter recomputes its value on
 * each access, and the only state kept is the toolbar handed to the internal constructor. Boolean
 * settings share ResolveDefaultableBoolean for the two-level chain, while enum settings treat
 * Default as unset and int settings treat -1 as unset. Most getters read toolbar.ToolbarsManager
 * directly, so the toolbar must belong to a manager when they are called.
 */
using System;
using System.Windows.Forms;
using System.Security.Permissions;

using Infragistics.Win;
using Infragistics.Win.AppStyling;

using Infragistics.Win.UltraWinToolbars;
using System.Drawing.Design;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
	public class ToolbarSettingsResolved
	{
		#region member variables

		/// <summary>
		/// The toolbar whose settings are resolved; it is set once by the constructor and read by
		/// every getter.
		/// </summary>
		private UltraToolbar toolbar;
		#endregion //member variables

		internal ToolbarSettingsResolved(UltraToolbar toolbar) { this.toolbar = toolbar;}

		public bool AllowCustomizeResolved
		{
			get
			{
				// In design mode an inherited toolbar is never customizable. A non-inherited
				// toolbar always is while the manager is customizing, even if a setting says
				// False.
				if (this.toolbar.ToolbarsManager.IsDesignMode)
				{
					if (this.toolbar.Inherited)
						return false;

					if (this.toolbar.ToolbarsManager.Customizing)
						return true;
				}

				// Task pane toolbars, and toolbars owned by one, only change the last fallback to
				// false. An explicit True at either settings level still allows customizing.
				bool customizeByDefault = true;
				if (this.toolbar is UltraTaskPaneToolbar || this.toolbar.OwningTaskPaneToolbar != null)
					customizeByDefault = false;

				bool result = ResolveDefaultableBoolean(
					this.toolbar.Settings.AllowCustomize,
					this.toolbar.ToolbarsManager.ToolbarSettings.AllowCustomize,
					customizeByDefault);

				return result;
			}
		}

		public bool AllowDockTopResolved
		{
			get
			{
				// A toolbar whose tearaway owner is a PopupControlContainerToolBase refuses
				// docking on any edge before the settings are read. The same check opens the other
				// three dock getters.
				if (this.toolbar.TearawayToolOwnerInternal is PopupControlContainerToolBase)
					return false;
				
				return ResolveDefaultableBoolean(
					this.toolbar.Settings.AllowDockTop,
					this.toolbar.ToolbarsManager.ToolbarSettings.AllowDockTop,
					true);
			}
		}

		public bool AllowDockBottomResolved
		{
			get
			{
				if (this.toolbar.TearawayToolOwnerInternal is PopupControlContainerToolBase)
					return false;

				return ResolveDefaultableBoolean(
					this.toolbar.Settings.AllowDockBottom,
					this.toolbar.ToolbarsManager.ToolbarSettings.AllowDockBottom,
					true);
			}
		}

		public bool AllowDockLeftResolved
		{
			get
			{
				if (this.toolbar.TearawayToolOwnerInternal is PopupControlContainerToolBase)
					return false;

				return ResolveDefaultableBoolean(
					this.toolbar.Settings.AllowDockLeft,
					this.toolbar.ToolbarsManager.ToolbarSettings.AllowDockLeft,
					true);
			}
		}

		public bool AllowDockRightResolved
		{
			get
			{
				if (this.toolbar.TearawayToolOwnerInternal is PopupControlContainerToolBase)
					return false;

				return ResolveDefaultableBoolean(
					this.toolbar.Settings.AllowDockRight,
					this.toolbar.ToolbarsManager.ToolbarSettings.AllowDockRight,
					true);
			}
		}

		public bool AllowFloatingResolved
		{
			get
			{
				// Inherited toolbars cannot float at design time; at run time only the settings
				// chain applies, with a default of true.
				if (this.toolbar.ToolbarsManager.IsDesignMode && this.toolbar.Inherited)
					return false;

				return ResolveDefaultableBoolean(
					this.toolbar.Settings.AllowFloating,
					this.toolbar.ToolbarsManager.ToolbarSettings.AllowFloating,
					true);
			}
		}

		public bool AllowHidingResolved
		{
			get
			{
				// In design mode both settings levels are ignored, and hiding depends only on
				// whether the toolbar is inherited.
				if (this.toolbar.ToolbarsManager.IsDesignMode)
					return !this.toolbar.Inherited;

				return ResolveDefaultableBoolean(
					this.toolbar.Settings.AllowHiding,
					this.toolbar.ToolbarsManager.ToolbarSettings.AllowHiding,
					true);
			}
		}

		public UIElementBorderStyle BorderStyleDockedResolved
		{
			get
			{
				if (this.toolbar.Settings.BorderStyleDocked != UIElementBorderStyle.Default)
					return this.toolbar.Settings.BorderStyleDocked;

				// When neither level sets a style, the style family decides: None for
				// non-Office2000 styles, RaisedSoft otherwise.
				if (this.toolbar.ToolbarsManager.ToolbarSettings.BorderStyleDocked != UIElementBorderStyle.Default)
					return this.toolbar.ToolbarsManager.ToolbarSettings.BorderStyleDocked;

				if (this.toolbar.ToolbarsManager.IsNonOffice2000Style)
					return UIElementBorderStyle.None;

				return UIElementBorderStyle.RaisedSoft;
			}
		}

		public bool FillEntireRowResolved
		{
			get
			{
				// The main menu bar and task pane toolbars always fill the row, so FillEntireRow
				// settings only affect other toolbars.
				if (this.toolbar.IsMainMenuBarInternal)
					return true;

				if (this.toolbar is UltraTaskPaneToolbar || this.toolbar.OwningTaskPaneToolbar != null)
					return true;

				return ResolveDefaultableBoolean(
					this.toolbar.Settings.FillEntireRow,
					this.toolbar.ToolbarsManager.ToolbarSettings.FillEntireRow,
					false);
			}
		}

		public GrabHandleStyle GrabHandleStyleResolved
		{
			get
			{
				UltraToolbarsManager mgr = this.toolbar.ToolbarsManager;

				// Unlike the other getters, this one tolerates a missing manager and returns no
				// grab handle.
				if (mgr == null)
					return GrabHandleStyle.None;

				// The app-style value is weighed against the control settings according to the
				// resolution order. For example, with UseStyleBefore false, UseStyleAfter true, a
				// toolbar setting of OfficeXP and a style value of Office2003, OfficeXP is
				// returned.
				GrabHandleStyle grabHandleStyle = (GrabHandleStyle)StyleUtils.GetCachedPropertyVal(mgr, StyleUtils.CustomProperty.GrabHandleStyle, GrabHandleStyle.Default, GrabHandleStyle.Default, GrabHandleStyle.Default);
				ResolutionOrderInfo order = StyleUtils.GetResolutionOrder(mgr);
				if (order.UseStyleBefore && grabHandleStyle != GrabHandleStyle.Default)
					return grabHandleStyle;

				if (order.UseControlInfo)
				{
					if (this.toolbar.Settings.GrabHandleStyle != GrabHandleStyle.Default)
						return this.toolbar.Settings.GrabHandleStyle;

					if (mgr.ToolbarSettings.GrabHandleStyle != GrabHandleStyle.Default)
						return mgr.ToolbarSettings.GrabHandleStyle;
				}

				if (order.UseStyleAfter && grabHandleStyle != GrabHandleStyle.Default)
					return grabHandleStyle;

				ToolbarStyle tbarStyle = mgr.StyleResolved;

				// This check comes before the style checks, so a toolbar owned by a task pane gets
				// no handle without MSColors, even under the OfficeXP style.
				if (this.toolbar.OwningTaskPaneToolbar != null && mgr.MSColors == null)
					return GrabHandleStyle.None;

				if (tbarStyle == ToolbarStyle.OfficeXP)
					return GrabHandleStyle.OfficeXP;

				if (tbarStyle == ToolbarStyle.Office2013)
					return GrabHandleStyle.Office2013;

				// With MSColors, the listed styles give Office2003. Any other style also gives
				// Office2003, except on the main menu bar, which gets None.
				if (mgr.MSColors != null)
				{
					switch (tbarStyle)
					{
						case ToolbarStyle.Office2003:
						case ToolbarStyle.Office2003_OutlookPane:
						case ToolbarStyle.WindowsXP:
						case ToolbarStyle.WindowsVista:
						case ToolbarStyle.Windows7:
						case ToolbarStyle.Windows8:
							return GrabHandleStyle.Office2003;
					}

					if (!this.toolbar.IsMainMenuBarInternal)
						return GrabHandleStyle.Office2003;
					
					return GrabHandleStyle.None;
				}

				// Only reached without MSColors and with a style other than OfficeXP or
				// Office2013.
				return GrabHandleStyle.Office2000;
			}
		}

		public int PaddingBottomResolved
		{
			get
			{
				// -1 marks an unset padding at both levels, so an explicit 0 is honored.
				if (this.toolbar.Settings.PaddingBottom != -1)
					return this.toolbar.Settings.PaddingBottom;

				if (this.toolbar.ToolbarsManager.ToolbarSettings.PaddingBottom != -1)
					return this.toolbar.ToolbarsManager.ToolbarSettings.PaddingBottom;

				// Floating toolbars get zero padding once neither settings level supplies a value;
				// the other padding getters follow the same rule.
				if (this.toolbar.IsFloating)
					return 0;

				if (this.toolbar.ToolbarsManager.MSColors != null	&& this.toolbar.IsMainMenuBarInternal)
					return 0;

				// With MSColors, docked toolbars get extra bottom padding. For example, with
				// DefaultToolBarPadding 2, a vertical toolbar gets 4 and a horizontal one gets 3.
				if (this.toolbar.ToolbarsManager.MSColors != null && !this.toolbar.IsFloating)
				{
					if (this.toolbar.IsVertical)
						return this.toolbar.ToolbarsManager.DefaultToolBarPadding + 2;

					return this.toolbar.ToolbarsManager.DefaultToolBarPadding + 1;
				}

				return this.toolbar.ToolbarsManager.DefaultToolBarPadding;
			}
		}

		public int PaddingTopResolved
		{
			get
			{
				if (this.toolbar.Settings.PaddingTop != -1)
					return this.toolbar.Settings.PaddingTop;

				if (this.toolbar.ToolbarsManager.ToolbarSettings.PaddingTop != -1)
					return this.toolbar.ToolbarsManager.ToolbarSettings.PaddingTop;

				if (this.toolbar.IsFloating)
					return 0;

				// Here the public IsMainMenuBar is tested, and only the WindowsVista style removes
				// the top padding.
				if (this.toolbar.IsMainMenuBar && this.toolbar.ToolbarsManager.StyleResolved == ToolbarStyle.WindowsVista)
					return 0;

				return this.toolbar.ToolbarsManager.DefaultToolBarPadding;
			}
		}

		public int PaddingLeftResolved
		{
			get
			{
				if (this.toolbar.Settings.PaddingLeft != -1)
					return this.toolbar.Settings.PaddingLeft;

				if (this.toolbar.ToolbarsManager.ToolbarSettings.PaddingLeft != -1)
					return this.toolbar.ToolbarsManager.ToolbarSettings.PaddingLeft;

				if (this.toolbar.IsFloating)
					return 0;

				if (this.toolbar.ToolbarsManager.MSColors != null)
				{
					// A docked, ordinary toolbar with no grab handle width gets a fixed 2.
					// Otherwise the default is reduced by one and clamped, so a default of 0 stays
					// 0 rather than becoming -1.
					if (!this.toolbar.IsMainMenuBarInternal && !this.toolbar.IsFloating && this.toolbar.OwningTaskPaneToolbar == null && this.toolbar.GrabHandleWidth == 0)
						return 2;

					return Math.Max(0, this.toolbar.ToolbarsManager.DefaultToolBarPadding - 1);
				}

				return this.toolbar.ToolbarsManager.DefaultToolBarPadding;
			}
		}

		public int PaddingRightResolved
		{
			get
			{
				if (this.toolbar.Settings.PaddingRight != -1)
					return this.toolbar.Settings.PaddingRight;

				if (this.toolbar.ToolbarsManager.ToolbarSettings.PaddingRight != -1)
					return this.toolbar.ToolbarsManager.ToolbarSettings.PaddingRight;

				if (this.toolbar.IsFloating)
					return 0;

				// Same reduction as the left side but without the grab-handle case; a default of 3
				// gives 2.
				if (this.toolbar.ToolbarsManager.MSColors != null)
					return Math.Max(0, this.toolbar.ToolbarsManager.DefaultToolBarPadding - 1);

				return this.toolbar.ToolbarsManager.DefaultToolBarPadding;
			}
		}

		public TextPlacement CaptionPlacementResolved
		{
			get
			{
				if (this.toolbar.Settings.CaptionPlacement != TextPlacement.Default)
					return this.toolbar.Settings.CaptionPlacement;

				if (this.toolbar.ToolbarsManager.ToolbarSettings.CaptionPlacement != TextPlacement.Default)
					return this.toolbar.ToolbarsManager.ToolbarSettings.CaptionPlacement;

				// Captions sit to the right of the image when neither level sets a placement.
				return TextPlacement.RightOfImage;
			}
		}

		public bool ShowToolTipsResolved
		{
			get
			{
                if (this.toolbar.Settings.ShowToolTips != DefaultableBoolean.Default)
                    return this.toolbar.Settings.ShowToolTips == DefaultableBoolean.True;

                if (this.toolbar.ToolbarsManager.ToolbarSettings.ShowToolTips != DefaultableBoolean.Default)
                    return this.toolbar.ToolbarsManager.ToolbarSettings.ShowToolTips == DefaultableBoolean.True;

				// Only reached when both levels are Default; the manager-wide ShowToolTips flag
				// can then turn tooltips off, otherwise they show.
				if (this.toolbar.ToolbarsManager != null)
				{
					if (!this.toolbar.ToolbarsManager.ShowToolTips)
						return false;
				}

				return true;
			}
		}

		public ToolDisplayStyle ToolDisplayStyleResolved
		{
			get
			{
				if (this.toolbar.Settings.ToolDisplayStyle != ToolDisplayStyle.Default)
					return this.toolbar.Settings.ToolDisplayStyle;

				if (this.toolbar.ToolbarsManager.ToolbarSettings.ToolDisplayStyle != ToolDisplayStyle.Default)
					return this.toolbar.ToolbarsManager.ToolbarSettings.ToolDisplayStyle;

				// DefaultForToolType leaves the display choice to each tool's type instead of
				// fixing one here.
				return ToolDisplayStyle.DefaultForToolType;
			}
		}

		public int ToolSpacingResolved
		{
			get
			{
				if (this.toolbar.Settings.ToolSpacing != -1)
					return this.toolbar.Settings.ToolSpacing;

				if (this.toolbar.ToolbarsManager.ToolbarSettings.ToolSpacing != -1)
					return this.toolbar.ToolbarsManager.ToolbarSettings.ToolSpacing;

				// With no spacing set at either level, tools are placed with no gap.
				return 0;
			}
		}

		public ToolOrientation ToolOrientationResolved
		{
			get
			{
				if (this.toolbar.Settings.ToolOrientation != ToolOrientation.Default)
					return this.toolbar.Settings.ToolOrientation;

				if (this.toolbar.ToolbarsManager.ToolbarSettings.ToolOrientation != ToolOrientation.Default)
					return this.toolbar.ToolbarsManager.ToolbarSettings.ToolOrientation;

				// The fallback leaves tool orientation to follow the toolbar's own orientation.
				return ToolOrientation.BaseOnToolbarOrientation;
			}
		}

		public bool UseLargeImagesResolved
		{
			get
			{
				if (this.toolbar.Settings.UseLargeImages != DefaultableBoolean.Default)
					return this.toolbar.Settings.UseLargeImages == DefaultableBoolean.True;

				if (this.toolbar.ToolbarsManager.ToolbarSettings.UseLargeImages != DefaultableBoolean.Default)
					return this.toolbar.ToolbarsManager.ToolbarSettings.UseLargeImages == DefaultableBoolean.True;

				// When neither level decides, the manager's own resolved large-image flag is used.
				if (this.toolbar.ToolbarsManager != null)
					return this.toolbar.ToolbarsManager.UseLargeImagesOnToolbarResolved;

				return false;
			}
		}

		/// <summary>
		/// A primary value of True or False wins outright. Any other value, such as Default, defers
		/// to the secondary value and then to defaultBool. For example, Default, False and true
		/// give false, while Default, Default and true give true.
		/// </summary>
		private static bool ResolveDefaultableBoolean(DefaultableBoolean primaryBool, DefaultableBoolean secondaryBool, bool defaultBool)
		{
			switch (primaryBool)
			{
				case DefaultableBoolean.False:
					return false;
				case DefaultableBoolean.True:
					return true;
				default:
				{
					switch (secondaryBool)
					{
						case DefaultableBoolean.False:
							return false;
						case DefaultableBoolean.True:
							return true;
						default:
							return defaultBool;
					}
				}		
			}
		}
	}
}
