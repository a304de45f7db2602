/*
 * Works out the final look (colors, fonts, alignment, images, cursor) of each part of a desktop
 * alert: its formatted caption, text and footer, its alert and stock buttons, the grip area, the
 * caption area and the window itself. Each public Resolve method first points the shared
 * AppStylingInfo at the role for that part. It then walks resolution phases in a fixed order
 * (Pressed, HotTracked, Normal, Final), so the more specific state is tried first. Within a phase,
 * application-styling values are applied before and/or after the control's own appearances, as the
 * component role's resolution order says. Built-in style defaults come last. Every step fills only
 * properties still flagged in requestedProps, and the loops stop once no flags remain, so
 * whichever source fills a property first keeps it.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.Misc.UltraWinDesktopAlert
{
    #region DesktopAlertAppearanceManager

    /// <summary>
    /// Turns a desktop alert's appearance settings, its application-styling role and its style
    /// defaults into AppearanceData for each visual part. It holds one AppStylingInfo that every
    /// Resolve method re-initializes before use.
    /// </summary>
    internal class DesktopAlertAppearanceManager
    {
        #region Member Variables

        /// <summary>
        /// Owning component: it supplies the per-part appearances, the resolved style, the fixed
        /// size and the image manager that all the resolution code reads.
        /// </summary>
        private UltraDesktopAlert desktopAlert;
        /// <summary>
        /// Shared by every Resolve method and re-pointed at a different role on each call, so its
        /// flags and UIRole are only valid right after Initialize.
        /// </summary>
        AppStylingInfo appStylingInfo;

        #endregion // Member Variables

        #region Constructor

        internal DesktopAlertAppearanceManager(UltraDesktopAlert desktopAlert)
        {
            this.desktopAlert = desktopAlert;
			// The component role comes from the alert's ComponentRole through an "as" cast.
			// Resolution order and UI roles are later read through it.
			this.appStylingInfo = new AppStylingInfo(this.desktopAlert.ComponentRole as UltraDesktopAlertRole);
		}

		#endregion Constructor

        #region Internal Properties

		#region ShouldDrawSplitClientArea

		/// <summary>
		/// True when neither application styling nor the alert's own Appearance supplies an image
		/// background, gradient style or hatch style for the client area. The Office2007 style
		/// always answers false.
		/// </summary>
		public bool ShouldDrawSplitClientArea
		{
			get
			{
				// The Office2007 style never uses a split client area, whatever appearances are
				// set.
				if ( this.desktopAlert.StyleResolved == DesktopAlertStyle.Office2007 )
					return false;

				AppearancePropFlags requestedProperties = AppearancePropFlags.ImageBackground | AppearancePropFlags.BackGradientStyle | AppearancePropFlags.BackHatchStyle;
				AppearanceData appearanceData = new AppearanceData();

				AppearancePropFlags requestedPropertiesTemp = requestedProperties;
				// Passing false for ultimate defaults runs only the Normal phase, so only
				// application styling and the alert's Appearance are consulted, not the built-in
				// gradients.
				this.ResolveWindowAppearance( ResolveWindowAppearanceContext.ClientArea, ref appearanceData, ref requestedPropertiesTemp, false );

				// Flags that were resolved get cleared, so the result is true only if all three
				// flags survived. For example, if just a BackGradientStyle was set, that flag is
				// gone, the values differ and the answer is false.
				return requestedPropertiesTemp == requestedProperties;
			}
		} 

		#endregion  // ShouldDrawSplitClientArea

        #endregion  // Internal Properties

        #region Nestted Classes

        #region WindowsLiveMessengerColors

        /// <summary>
        /// Fixed colors used as built-in defaults when the alert is not in the Office2007 style.
        /// They cover the close button, footer text, caption area, control borders and client area
        /// gradient.
        /// </summary>
        public class WindowsLiveMessengerColors
        {
            public static readonly Color CloseButtonForeColor = Color.FromArgb(168, 168, 168);
            public static readonly Color CloseButtonForeColorHotTracked = Color.FromArgb(0, 136, 224);
            public static readonly Color FooterTextForeColor = Color.FromArgb(0, 136, 228);
            public static readonly Color CaptionAreaBorderColor = Color.FromArgb(190, 214, 224);
            public static readonly Color CaptionAreaGradientLight = Color.FromArgb(237, 245, 246);
            public static readonly Color CaptionAreaGradientDark = Color.FromArgb(201, 223, 229);
            public static readonly Color ControlInnerBorderColor = Color.White;
            public static readonly Color ControlOuterBorderColor = Color.FromArgb(101, 136, 186);
            public static readonly Color ClientAreaGradientDark = Color.FromArgb(236, 243, 246);
            public static readonly Color ClientAreaGradientLight = Color.FromArgb(250, 252, 253);
        } 

        #endregion  // WindowsLiveMessengerColors

        #region AppStylingInfo class

        /// <summary>
        /// Caches, for one application-styling role at a time, whether styling is applied before
        /// the control's own appearances, whether those appearances are used at all, and whether
        /// styling is applied after them.
        /// </summary>
        public class AppStylingInfo
        {
            UltraDesktopAlertRole componentRole;
            UltraDesktopAlertApplicationStylingRole roleID;

            bool appStylingBefore;
            bool useControlInfo;
            bool appStylingAfter;

            #region Constructor

            /// <summary>
            /// Only stores the role. The flags keep their default false values until Initialize is
            /// called.
            /// </summary>
            public AppStylingInfo(UltraDesktopAlertRole componentRole)
            {
                this.componentRole = componentRole;
            }

            #endregion // Contructor

            #region Public methods

            /// <summary>
            /// Must run before the flags or UIRole are read. It records the role id and copies the
            /// three resolution-order flags from the component role.
            /// </summary>
            public void Initialize(UltraDesktopAlertApplicationStylingRole roleID)
            {
                this.roleID = roleID;

                ResolutionOrderInfo resOrderInfo = this.componentRole.GetResolutionOrderInfo();
                this.appStylingBefore = resOrderInfo.UseStyleBefore;
                this.useControlInfo = resOrderInfo.UseControlInfo;
                this.appStylingAfter = resOrderInfo.UseStyleAfter;
            }
            #endregion // Public methods

            #region Public Properties

            #region AppStylingBefore

            public bool AppStylingBefore
            {
                get { return this.appStylingBefore; }
            }

            #endregion //AppStylingBefore

            #region UseControlInfo

            public bool UseControlInfo
            {
                get { return this.useControlInfo; }
            }

            #endregion //UseControlInfo

            #region AppStylingAfter

            public bool AppStylingAfter
            {
                get { return this.appStylingAfter; }
            }

            #endregion //AppStylingAfter

            #region ComponentRole

            public UltraDesktopAlertRole ComponentRole
            {
                get { return this.componentRole; }
            }

            #endregion // ComponentRole

            #region UIRole

            /// <summary>
            /// Looks up the UI role for the id stored by the last Initialize call, so its value
            /// changes whenever another Resolve method re-initializes the shared instance.
            /// </summary>
            public Infragistics.Win.AppStyling.UIRole UIRole
            {
                get { return this.componentRole.GetRole(UltraDesktopAlertRoleInfo.ToInteger(this.roleID)); } 
            }

            #endregion // UIRole

            #endregion // Public Properties

        } 
        #endregion // AppStylingInfo class

        #endregion  // Nested Classes

        #region FormattedText

		#region ResolveFormattedTextAppearance

		/// <summary>
		/// Shortest overload: treats the text as a link and passes true for ultimate defaults and
		/// font-size verification and false for measurement.
		/// </summary>
		public void ResolveFormattedTextAppearance( DesktopAlertLinkType linkType, ref AppearanceData appData, ref AppearancePropFlags requestedProps, FormattedTextUIState state )
		{
			this.ResolveFormattedTextAppearance( linkType, FormattedTextLinkStatus.IsLink, ref appData, ref requestedProps, state );
		}

		/// <summary>
		/// Passes an explicit link status but keeps the default flags: defaults on, font size
		/// verified, no measurement adjustment.
		/// </summary>
		public void ResolveFormattedTextAppearance(DesktopAlertLinkType linkType, FormattedTextLinkStatus linkStatus, ref AppearanceData appData, ref AppearancePropFlags requestedProps, FormattedTextUIState state)
        {
			this.ResolveFormattedTextAppearance( linkType, linkStatus, ref appData, ref requestedProps, state, true, true, false );
		}

		/// <summary>
		/// Keeps the IsLink status but lets the caller pick the defaults, verification and
		/// measurement flags.
		/// </summary>
		public void ResolveFormattedTextAppearance( DesktopAlertLinkType linkType, ref AppearanceData appData, ref AppearancePropFlags requestedProps, FormattedTextUIState state, bool provideUltimateDefaults, bool verifyFontSize, bool resolveForMeasurement )
		{
			this.ResolveFormattedTextAppearance( linkType, FormattedTextLinkStatus.IsLink, ref appData, ref requestedProps, state, provideUltimateDefaults, verifyFontSize, resolveForMeasurement );
		}

        /// <summary>
        /// Main entry for caption, text and footer text. It resolves through the HotTracked, Normal
        /// and (optionally) Final phases, then may adjust font size and force bold and underline.
        /// </summary>
        public void ResolveFormattedTextAppearance(DesktopAlertLinkType linkType, FormattedTextLinkStatus linkStatus, ref AppearanceData appData, ref AppearancePropFlags requestedProps, FormattedTextUIState state, bool provideUltimateDefaults, bool verifyFontSize, bool resolveForMeasurement)
        {
            // Selects the styling role that matches the link type, so the phase code reads the
            // right resolution order and UI role.
            this.appStylingInfo.Initialize(UltraDesktopAlertRole.ToRoleId(linkType));

            AppearanceResolutionPhase phase = AppearanceResolutionPhase.None;

			int first = (int)AppearanceResolutionPhase.First;
			int last = (int)AppearanceResolutionPhase.Last;
			for ( int i = first; i <= last; i++ )
            {
                // If there are no more appearance props to resolve we can exit the loop
                if (requestedProps == 0)
                    break;

                phase = (AppearanceResolutionPhase)i;

				// Formatted text has no pressed state, so the Pressed phase is skipped entirely.
				if ( phase == AppearanceResolutionPhase.Pressed )
					continue;

				// Without ultimate defaults, anything that no styling or control appearance
				// supplied stays unresolved and remains flagged for the caller.
				if ( provideUltimateDefaults == false && phase == AppearanceResolutionPhase.Final )
					continue;

                this.ResolveFormattedTextAppearancePhase(linkType, linkStatus, phase, this.appStylingInfo, ref appData, ref requestedProps, state, provideUltimateDefaults);
            }
            
			// Runs after the loop and overwrites the font size with the larger of the hot-tracked
			// and normal sizes, whatever the loop resolved for that property.
			if ( verifyFontSize )
                this.VerifyLinkAppearanceForFontSize(ref appData, linkType);

			// For measurement, bold and underline are forced on regardless of the requested flags,
			// presumably so the measured extent covers the widest rendering.
			if ( resolveForMeasurement )
			{
				appData.FontData.Bold = DefaultableBoolean.True;
				appData.FontData.Underline = DefaultableBoolean.True;
			}
        }
        
		/// <summary>
		/// Applies one phase for one text part. HotTracked and Normal merge application styling and
		/// the matching caption, text or footer appearance in the configured order. Final merges
		/// built-in defaults that depend on part and style.
		/// </summary>
		private void ResolveFormattedTextAppearancePhase(DesktopAlertLinkType linkType, FormattedTextLinkStatus linkStatus, AppearanceResolutionPhase phase, AppStylingInfo appStylingInfo, ref AppearanceData appData, ref AppearancePropFlags requestedProps, FormattedTextUIState state, bool provideUltimateDefaults)
        {
            
            bool isCaption = linkType == DesktopAlertLinkType.Caption;
            bool isText = linkType == DesktopAlertLinkType.Text;
            bool isFooter = linkType == DesktopAlertLinkType.Footer;
            bool isOffice2007Style = this.desktopAlert.IsOffice2007Style;

            // State is a flag set, so hot tracking is detected with a mask and other bits may be
            // present at the same time.
            bool isHotTracked = (state & FormattedTextUIState.HotTracked) == FormattedTextUIState.HotTracked;
            
            RoleState roleState = UltraDesktopAlertRole.ToRoleState(state);

            bool useControlInfo = appStylingInfo.UseControlInfo;
            bool appStylingBefore = appStylingInfo.AppStylingBefore;
            bool appStylingAfter = appStylingInfo.AppStylingAfter;

            UIRole uiRole = appStylingInfo.UIRole;

            AppearanceData tempAppData = new AppearanceData();
            AppearanceBase temporaryAppearance = null;
            // Only HotTracked, Normal and Final are handled. The caller skips Pressed, so reaching
            // the default branch means an unexpected phase value.
            switch (phase)
            {
                case AppearanceResolutionPhase.HotTracked:
                {
                    // Outside the hot-tracked state this phase contributes nothing and resolution
                    // falls through to Normal.
                    if (isHotTracked)
                    {
                        if (appStylingBefore)
                            ApplicationStylingUtilities.ResolveAppearance(uiRole, roleState, ref appData, ref requestedProps);

                        if (useControlInfo)
                        {
                            // Only the appearance matching the link type is used, and only if the
                            // alert reports that it has one; otherwise temporaryAppearance stays
                            // null and nothing is merged.
                            if (isCaption && this.desktopAlert.HasCaptionHotTrackAppearance)
                                temporaryAppearance = this.desktopAlert.CaptionHotTrackAppearance;
                            else
                                if (isText && this.desktopAlert.HasTextHotTrackAppearance)
                                    temporaryAppearance = this.desktopAlert.TextHotTrackAppearance;
                                else
                                    if (isFooter && this.desktopAlert.HasFooterTextHotTrackAppearance)
                                        temporaryAppearance = this.desktopAlert.FooterTextHotTrackAppearance;
                            if (temporaryAppearance != null)
                                temporaryAppearance.MergeData(ref appData, ref requestedProps);
                        }

                        if (appStylingAfter)
                            ApplicationStylingUtilities.ResolveAppearance(uiRole, roleState, ref appData, ref requestedProps);

                        // make sure we set properties like underline for hottracked
                        if (provideUltimateDefaults)
                        {
                            // Hot-tracked defaults go in here, before the Normal phase, so they
                            // outrank the control's normal-state appearances. For example, an
                            // Office2007 link gets Underline=True here even if TextAppearance sets
                            // Underline=False.
                            this.ProvideStateSpecificLinkAppearanceUltimateDefaults(linkType, linkStatus, FormattedTextUIState.HotTracked, ref appData, ref requestedProps);
                            break;
                        }
                    }

					break;
                }
                case AppearanceResolutionPhase.Normal:
				{
					if (appStylingBefore)
					    ApplicationStylingUtilities.ResolveAppearance(uiRole, roleState, ref appData, ref requestedProps);

					if (useControlInfo)
					{
					    if (isCaption && this.desktopAlert.HasCaptionAppearance)
					        temporaryAppearance = this.desktopAlert.CaptionAppearance;
					    else
					        if (isText && this.desktopAlert.HasTextAppearance)
					            temporaryAppearance = this.desktopAlert.TextAppearance;
					        else
					            if (isFooter && this.desktopAlert.HasFooterTextAppearance)
					                temporaryAppearance = this.desktopAlert.FooterTextAppearance;
					    if (temporaryAppearance != null)
					        temporaryAppearance.MergeData(ref appData, ref requestedProps);
					}

					if (appStylingAfter)
					    ApplicationStylingUtilities.ResolveAppearance(uiRole, roleState, ref appData, ref requestedProps);
					break;
				}
				case AppearanceResolutionPhase.Final:
				{
					if (!provideUltimateDefaults)
					    break;
					
					// With HasLink, fore color and underline are left out of the defaults, so
					// those properties stay as earlier phases left them.
					bool hasLink = linkStatus == FormattedTextLinkStatus.HasLink;

					tempAppData.BackColor = Color.Transparent;
					tempAppData.BackColor2 = Color.Transparent;

					if ( hasLink == false )
					{
						// A footer outside the Office2007 style gets the messenger footer color;
						// every other part gets the system window text color.
						tempAppData.ForeColor = !isOffice2007Style && isFooter
							? Infragistics.Win.Misc.UltraWinDesktopAlert.DesktopAlertAppearanceManager.WindowsLiveMessengerColors.FooterTextForeColor
							: SystemColors.WindowText;
					}

					// Defaults for alignment and bold differ by part: the caption is bold and
					// left-aligned, body text is centered unless Office2007, and the footer sits
					// at the bottom right.
					if (isCaption)
					{
						tempAppData.FontData.Bold = DefaultableBoolean.True;
						tempAppData.TextHAlign = HAlign.Left;
						tempAppData.TextVAlign = isOffice2007Style ? VAlign.Bottom : VAlign.Middle;
					}
					else
					    if (isText)
					    {
							tempAppData.FontData.Bold = DefaultableBoolean.False;
							tempAppData.TextHAlign = isOffice2007Style ? HAlign.Left : HAlign.Center;
							tempAppData.TextVAlign = isOffice2007Style ? VAlign.Top : VAlign.Middle;
					    }
					    else
					        if (isFooter)
					        {
								tempAppData.FontData.Bold = DefaultableBoolean.False;
								tempAppData.TextHAlign = HAlign.Right;
								tempAppData.TextVAlign = VAlign.Bottom;
					        }

					if ( hasLink == false )
					{
						// Underline is on only when hot tracked and either the style is Office2007
						// or the part is the footer; in every other case it is explicitly off.
						if ( isHotTracked && (isOffice2007Style || isFooter) )
						{
							tempAppData.FontData.Underline = DefaultableBoolean.True;
						}
						else
						{
							tempAppData.FontData.Underline = DefaultableBoolean.False;
						}
					}

					// A positive fixed height means text may not fit, so an ellipsis is shown when
					// it is trimmed; otherwise plain character trimming is used.
					if ( this.desktopAlert.FixedSizeResolved.Height > 0 )
					{
						tempAppData.TextTrimming = TextTrimming.EllipsisCharacterWithLineLimit;
					}
					else
					{
						tempAppData.TextTrimming = TextTrimming.CharacterWithLineLimit;
					}

					// Only properties still requested take these defaults; anything resolved in
					// earlier phases keeps its value.
					AppearanceData.Merge( ref appData, ref tempAppData, ref requestedProps );
					break;
				}

				default:
					Debug.Fail( "Unknown phase" );
					break;
			}
        }
        
		/// <summary>
		/// Fills hot-tracked defaults for link text: blue fore color for Office2007 links, bold
		/// only for the caption, link underline, and a hand or default cursor. Each property is set
		/// only if still requested, and its flag is cleared.
		/// </summary>
		private void ProvideStateSpecificLinkAppearanceUltimateDefaults(DesktopAlertLinkType linkType, FormattedTextLinkStatus linkStatus, FormattedTextUIState state, ref AppearanceData appData, ref AppearancePropFlags requestedProps)
        {
            // Nothing to do when every property is already resolved or no state bits are set.
            if (requestedProps == 0 || state == 0)
                return;

            bool isOffice2007Style = this.desktopAlert.IsOffice2007Style;

            bool isCaption = linkType == DesktopAlertLinkType.Caption;
            bool isText = linkType == DesktopAlertLinkType.Text;
            bool isFooter = linkType == DesktopAlertLinkType.Footer;

            bool isHotTracked = (state & FormattedTextUIState.HotTracked) == FormattedTextUIState.HotTracked;
            // IsLink and NoLink are checked separately, so a HasLink status matches neither and
            // gets no underline default and the default cursor.
            bool isLink = linkStatus == FormattedTextLinkStatus.IsLink;
            bool noLink = linkStatus == FormattedTextLinkStatus.NoLink;

            AppearancePropFlags propToSet = AppearancePropFlags.None;

            if (isHotTracked)
            {
                #region Foreground and cursor

                propToSet = AppearancePropFlags.ForeColor;

                if ((requestedProps & propToSet) == propToSet)
                {
                    // Outside Office2007, or for non-links, the fore color stays requested so
                    // later phases can supply it.
                    if (isOffice2007Style && isLink)
                    {
                        appData.ForeColor = Color.Blue;
                        requestedProps &= ~propToSet;
                    }
                }
					
                propToSet = AppearancePropFlags.FontBold;

                if ((requestedProps & propToSet) == propToSet)
                {
                    appData.FontData.Bold = isCaption
                        ? DefaultableBoolean.True
                        : DefaultableBoolean.False;

                    requestedProps &= ~propToSet;
                }

                propToSet = AppearancePropFlags.FontUnderline;

                // Only the two explicit cases clear the underline flag; any other combination
                // leaves underline for the Final phase.
                if ((requestedProps & propToSet) == propToSet)
                {
                    if (noLink)
                    {
                        appData.FontData.Underline = DefaultableBoolean.False;
                        requestedProps &= ~propToSet;
                    }
                    else
                        if (isLink && (isOffice2007Style || isFooter))
                        {
                            appData.FontData.Underline = DefaultableBoolean.True;
                            requestedProps &= ~propToSet;
                        }
                }

                propToSet = AppearancePropFlags.Cursor;

                if ((requestedProps & propToSet) == propToSet)
                {
                    // A hand cursor appears only over links in the Office2007 style or in the
                    // footer. For example, a Text link in the messenger style gets
                    // Cursors.Default.
                    if (isLink && (isOffice2007Style || isFooter))
                        appData.Cursor = Cursors.Hand;
                    else
                        appData.Cursor = Cursors.Default;

                    requestedProps &= ~propToSet;
                }
                #endregion //Foreground and cursor
            }
        }
        #endregion // ResolveFormattedTextAppearance

        #endregion // FormattedText

		#region ResolveAlertButtonAppearance

		#region ResolveAlertButtonAppearance

		/// <summary>
		/// Resolves a custom alert button with ultimate defaults turned on.
		/// </summary>
		public void ResolveAlertButtonAppearance( UltraDesktopAlertButton button, ref AppearanceData appData, ref AppearancePropFlags requestedProps, ButtonUIState state )
		{
			this.ResolveAlertButtonAppearance( button, ref appData, ref requestedProps, state, true );
		}
		
		/// <summary>
		/// Resolves a user-added alert button through all four phases. The Final phase is skipped
		/// when no ultimate defaults are wanted.
		/// </summary>
		public void ResolveAlertButtonAppearance( UltraDesktopAlertButton button, ref AppearanceData appData, ref AppearancePropFlags requestedProps, ButtonUIState state, bool provideUltimateDefaults )
		{
			// All custom buttons share the AlertButton styling role; the button itself is only
			// used to reach its own Appearance in the Normal phase.
			this.appStylingInfo.Initialize( UltraDesktopAlertRole.ToRoleId( DesktopAlertButtonType.AlertButton ) );

			AppearanceResolutionPhase phase = AppearanceResolutionPhase.None;

			int first = (int)AppearanceResolutionPhase.First;
			int last = (int)AppearanceResolutionPhase.Last;
			for ( int i = first; i <= last; i++ )
			{
				// If there are no more appearance props to resolve we can exit the loop
				if ( requestedProps == 0 )
					break;

				phase = (AppearanceResolutionPhase)i;

				if ( provideUltimateDefaults == false && phase == AppearanceResolutionPhase.Final )
					continue;

				this.ResolveButtonAppearancePhase(button, this.appStylingInfo, phase, ref appData, ref requestedProps, state, DesktopAlertButtonType.AlertButton, provideUltimateDefaults);
			}
		}

		#endregion // ResolveAlertButtonAppearance

		#region ResolveStockButtonAppearance

		/// <summary>
		/// Resolves built-in buttons such as close, pin or drop-down. There is no per-button
		/// appearance and ultimate defaults are always applied.
		/// </summary>
		public void ResolveStockButtonAppearance( ref AppearanceData appData, ref AppearancePropFlags requestedProps, ButtonUIState state, DesktopAlertButtonType buttonType )
		{
			this.appStylingInfo.Initialize( UltraDesktopAlertRole.ToRoleId( buttonType ) );

			AppearanceResolutionPhase phase = AppearanceResolutionPhase.None;

			int first = (int)AppearanceResolutionPhase.First;
			int last = (int)AppearanceResolutionPhase.Last;
			for ( int i = first; i <= last; i++ )
			{
				// If there are no more appearance props to resolve we can exit the loop
				if ( requestedProps == 0 )
					break;

				phase = (AppearanceResolutionPhase)i;

				// The null button means the Normal phase skips the per-button appearance and uses
				// only the alert-wide button appearance and styling.
				this.ResolveButtonAppearancePhase( null, this.appStylingInfo, phase, ref appData, ref requestedProps, state, buttonType, true );
			}
		} 

		#endregion // ResolveStockButtonAppearance

		#endregion // ResolveAlertButtonAppearance

		#region ResolveButtonAppearancePhase

		/// <summary>
		/// Applies one phase for a button. Pressed and HotTracked merge styling and the alert's
		/// pressed or hot-track button appearance, then may add state defaults. Normal merges the
		/// button's own appearance, styling and the alert's button appearance. Final supplies
		/// transparent, style-based defaults.
		/// </summary>
		private void ResolveButtonAppearancePhase( UltraDesktopAlertButton button, AppStylingInfo appStylingInfo, AppearanceResolutionPhase phase, ref AppearanceData appData, ref AppearancePropFlags requestedProps, ButtonUIState state, DesktopAlertButtonType buttonType, bool provideUltimateDefaults )
		{
			bool isHotTracked = ( state & ButtonUIState.HotTracked ) == ButtonUIState.HotTracked;
			bool isPressed = ( state & ButtonUIState.Pressed ) == ButtonUIState.Pressed;
			bool isOffice2007Style = this.desktopAlert.IsOffice2007Style;
			// Stock buttons draw their own glyphs, so the Image flag is withheld while
			// control-level appearances are merged and then put back.
			bool ignoreImage = buttonType != DesktopAlertButtonType.AlertButton;

			AppearancePropFlags flagToIgnore = AppearancePropFlags.Image;
			AppearancePropFlags imageProp = AppearancePropFlags.None;

			RoleState roleState = UltraDesktopAlertRole.ToRoleState( state );

			bool useControlInfo = appStylingInfo.UseControlInfo;
			bool appStylingBefore = appStylingInfo.AppStylingBefore;
			bool appStylingAfter = appStylingInfo.AppStylingAfter;

			UIRole uiRole = appStylingInfo.UIRole;

			AppearanceData tempAppData = new AppearanceData();
			AppearanceBase temporaryAppearance = null;
			switch ( phase )
			{
				case AppearanceResolutionPhase.Pressed:
				{
					// A button that is not pressed contributes nothing in this phase.
					if ( isPressed )
					{
						if ( appStylingBefore )
							ApplicationStylingUtilities.ResolveAppearance( uiRole, roleState, ref appData, ref requestedProps );

						// App styling before has already run at this point, so only the alert's
						// pressed appearance is kept from supplying an image.
						if ( ignoreImage )
							imageProp = DesktopAlertUtilities.RemoveAppearancePropFlags( ref requestedProps, flagToIgnore );

						if ( useControlInfo )
							temporaryAppearance = this.desktopAlert.HasButtonPressedAppearance
								? this.desktopAlert.ButtonPressedAppearance
								: null;

						if ( temporaryAppearance != null )
							temporaryAppearance.MergeData( ref appData, ref requestedProps );

						if ( ignoreImage && imageProp != AppearancePropFlags.None )
							DesktopAlertUtilities.RestoreAppearancePropFlags( ref requestedProps, imageProp );

						if ( appStylingAfter )
							ApplicationStylingUtilities.ResolveAppearance( uiRole, roleState, ref appData, ref requestedProps );

						if ( provideUltimateDefaults )
						{
							// A pin button keeps its real state so its pressed defaults can tell
							// hot tracking apart. Every other button type gets hot-tracked
							// defaults even when pressed.
							ButtonUIState buttonState = ( buttonType == DesktopAlertButtonType.PinButton )
								? state
								: ButtonUIState.HotTracked;

							this.ProvideStateSpecificButtonAppearanceUltimateDefaults( buttonType, buttonState, ref appData, ref requestedProps );
							break;
						}
					}

					// If it wasn't a pressed state just continue
					break;
				}
				case AppearanceResolutionPhase.HotTracked:
				{
					if ( isHotTracked )
					{
						// Unlike the Pressed phase, the image flag is withheld before styling is
						// applied and restored only after the after-styling step.
						if ( ignoreImage )
							imageProp = DesktopAlertUtilities.RemoveAppearancePropFlags( ref requestedProps, flagToIgnore );

						if ( appStylingBefore )
							ApplicationStylingUtilities.ResolveAppearance( uiRole, roleState, ref appData, ref requestedProps );

						if ( useControlInfo )
							temporaryAppearance = this.desktopAlert.HasButtonHotTrackAppearance
								? this.desktopAlert.ButtonHotTrackAppearance
								: null;

						if ( temporaryAppearance != null )
							temporaryAppearance.MergeData( ref appData, ref requestedProps );

						if ( appStylingAfter )
							ApplicationStylingUtilities.ResolveAppearance( uiRole, roleState, ref appData, ref requestedProps );

						if ( ignoreImage && imageProp != AppearancePropFlags.None )
							DesktopAlertUtilities.RestoreAppearancePropFlags( ref requestedProps, imageProp );

						if ( provideUltimateDefaults )
						{
							this.ProvideStateSpecificButtonAppearanceUltimateDefaults( buttonType, ButtonUIState.HotTracked, ref appData, ref requestedProps );
							break;
						}
					}

					// If it wasn't a hot track state just continue
					break;
				}
				case AppearanceResolutionPhase.Normal:
				{
					// The button's own Appearance is merged before any styling, so it outranks the
					// role and the alert-wide ButtonAppearance.
					if ( useControlInfo && button != null && button.HasAppearance )
					{
						temporaryAppearance = null != button && button.HasAppearance ? button.Appearance : null;
						
						if ( temporaryAppearance != null )
							temporaryAppearance.MergeData( ref appData, ref requestedProps );
					}

					if ( appStylingBefore )
						ApplicationStylingUtilities.ResolveAppearance( uiRole, roleState, ref appData, ref requestedProps );

					// Only the alert-wide ButtonAppearance is kept from giving stock buttons an
					// image; styling before and after can still set it.
					if ( ignoreImage )
						imageProp = DesktopAlertUtilities.RemoveAppearancePropFlags( ref requestedProps, flagToIgnore );

					if ( useControlInfo && this.desktopAlert.HasButtonAppearance )
					{
						temporaryAppearance = null != this.desktopAlert && this.desktopAlert.HasButtonAppearance
							? this.desktopAlert.ButtonAppearance
							: null;

						if ( temporaryAppearance != null )
							temporaryAppearance.MergeData( ref appData, ref requestedProps );
					}

					if ( ignoreImage && imageProp != AppearancePropFlags.None )
						DesktopAlertUtilities.RestoreAppearancePropFlags( ref requestedProps, imageProp );

					if ( appStylingAfter )
						ApplicationStylingUtilities.ResolveAppearance( uiRole, roleState, ref appData, ref requestedProps );

					break;
				}
				case AppearanceResolutionPhase.Final:
				{
					if ( false == provideUltimateDefaults )
						break;

					Office2007ColorTable colors = Office2007ColorTable.Colors;

					// Built-in button defaults are transparent, with no gradient, a transparent
					// themed element and a transparent border; only the fore color depends on the
					// style.
					tempAppData.BackColor = Color.Transparent;
					tempAppData.BackColor2 = Color.Transparent;
					tempAppData.ForeColor = isOffice2007Style
						? SystemColors.ControlText
						: Infragistics.Win.Misc.UltraWinDesktopAlert.DesktopAlertAppearanceManager.WindowsLiveMessengerColors.CloseButtonForeColor;
					tempAppData.BackGradientStyle = GradientStyle.None;
					tempAppData.ThemedElementAlpha = Alpha.Transparent;
					tempAppData.BorderColor = Color.Transparent;

					// Only custom alert buttons get a default image; stock buttons get none here.
					if ( buttonType == DesktopAlertButtonType.AlertButton )
						tempAppData.Image = this.desktopAlert.ImageManager.GetBitmap( ImageName.Default_Button_16 );

					// Image alignment is written straight into appData and its flag cleared, so
					// buttons default to centered images.
					AppearancePropFlags tempProps = AppearancePropFlags.ImageHAlign;
					if ( ( requestedProps & tempProps ) == tempProps )
					{
						appData.ImageHAlign = HAlign.Center;
						requestedProps &= ~tempProps;
					}

					tempProps = AppearancePropFlags.ImageVAlign;
					if ( ( requestedProps & tempProps ) == tempProps )
					{
						appData.ImageVAlign = VAlign.Middle;
						requestedProps &= ~tempProps;
					}

					AppearanceData.Merge( ref appData, ref tempAppData, ref requestedProps );
					break;
				}

				default:
					Debug.Fail( "Unknown phase" );
					break;
			}
		}

		#endregion // ResolveButtonAppearancePhase

		#region ProvideStateSpecificButtonAppearanceUltimateDefaults

		/// <summary>
		/// Adds pressed and hot-tracked colors, gradient and cursor. Pressed values are applied
		/// first, so they win when a state has both bits.
		/// </summary>
		private void ProvideStateSpecificButtonAppearanceUltimateDefaults( DesktopAlertButtonType buttonType, ButtonUIState state, ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{
			if ( requestedProps == 0 || state == 0 )
				return;

			bool isOffice2007Style = this.desktopAlert.IsOffice2007Style;

			// When both bits are set, the pressed block runs first and clears flags, and the
			// hot-tracked block fills only what is left.
			bool isHotTracked = ( state & ButtonUIState.HotTracked ) == ButtonUIState.HotTracked;
			bool isPressed = ( state & ButtonUIState.Pressed ) == ButtonUIState.Pressed;

			bool isAlertButton = buttonType == DesktopAlertButtonType.AlertButton;

			Office2007ColorTable colors = Office2007ColorTable.Colors;

			AppearancePropFlags propToSet = AppearancePropFlags.None;

			if ( isPressed )
			{
				#region Foreground and border

				propToSet = AppearancePropFlags.ForeColor;

				if ( ( requestedProps & propToSet ) == propToSet )
				{
					// In the Office2007 style the fore color flag stays set, so the Final phase
					// later supplies the control text color.
					if ( isOffice2007Style == false )
					{
						// A pin button that is pressed but not hot tracked keeps the normal
						// close-button gray; every other pressed case uses the hot-tracked blue.
						appData.ForeColor = buttonType == DesktopAlertButtonType.PinButton && isHotTracked == false
							? Infragistics.Win.Misc.UltraWinDesktopAlert.DesktopAlertAppearanceManager.WindowsLiveMessengerColors.CloseButtonForeColor
							: Infragistics.Win.Misc.UltraWinDesktopAlert.DesktopAlertAppearanceManager.WindowsLiveMessengerColors.CloseButtonForeColorHotTracked;
						requestedProps &= ~propToSet;
					}
				}

				propToSet = AppearancePropFlags.BackColor;

				if ( ( requestedProps & propToSet ) == propToSet )
				{
					appData.BackColor = isOffice2007Style == false
						? Color.Transparent
						: colors.HighlightPressedGradientDark;

					requestedProps &= ~propToSet;
				}


				propToSet = AppearancePropFlags.BackColor2;

				// BackColor2 is only given in the Office2007 style, where the pressed gradient
				// runs from the dark to the light highlight color.
				if ( ( requestedProps & propToSet ) == propToSet )
				{
					if ( isOffice2007Style == true )
					{
						appData.BackColor2 = colors.HighlightPressedGradientLight;

						requestedProps &= ~propToSet;
					}
				}


				propToSet = AppearancePropFlags.BorderColor;

				if ( ( requestedProps & propToSet ) == propToSet )
				{
					appData.BorderColor = isOffice2007Style == false
						? Color.Transparent
						: colors.OutlookNavPaneCollapsedGroupAreaSelectedBackColor;

					requestedProps &= ~propToSet;
				}
				#endregion //Foreground and border
			}

			if ( isHotTracked == true )
			{
				#region Foreground and border

				propToSet = AppearancePropFlags.ForeColor;

				if ( ( requestedProps & propToSet ) == propToSet )
				{
					if ( isOffice2007Style == false )
					{
						appData.ForeColor = Infragistics.Win.Misc.UltraWinDesktopAlert.DesktopAlertAppearanceManager.WindowsLiveMessengerColors.CloseButtonForeColorHotTracked;
						requestedProps &= ~propToSet;
					}
				}

				propToSet = AppearancePropFlags.BackColor;

				// Hot-tracked Office2007 buttons use the not-pressed highlight gradient, from
				// light to dark; other styles stay transparent.
				if ( ( requestedProps & propToSet ) == propToSet )
				{
					appData.BackColor = isOffice2007Style == false
						? Color.Transparent
						: colors.HighlightNotPressedGradientLight;

					requestedProps &= ~propToSet;
				}


				propToSet = AppearancePropFlags.BackColor2;

				if ( ( requestedProps & propToSet ) == propToSet )
				{
					if ( isOffice2007Style == true )
					{
						appData.BackColor2 = colors.HighlightNotPressedGradientDark;

						requestedProps &= ~propToSet;
					}
				}


				propToSet = AppearancePropFlags.BorderColor;

				if ( ( requestedProps & propToSet ) == propToSet )
				{
					appData.BorderColor = isOffice2007Style == false
						? Color.Transparent
						: colors.OutlookNavPaneCollapsedGroupAreaSelectedBackColor;

					requestedProps &= ~propToSet;
				}
				#endregion //Foreground and border
			}

			// The Office2007 style needs a vertical gradient for the two highlight colors to show.
			if ( isOffice2007Style && ( isHotTracked || isPressed ) )
			{
				propToSet = AppearancePropFlags.BackGradientStyle;

				if ( ( requestedProps & propToSet ) == propToSet )
				{
					appData.BackGradientStyle = GradientStyle.Vertical;
					requestedProps &= ~propToSet;
				}

				// Only close and drop-down buttons get a hand cursor; other button types leave the
				// cursor flag for later sources.
				if ( buttonType == DesktopAlertButtonType.CloseButton ||
					buttonType == DesktopAlertButtonType.DropDownButton )
				{
					propToSet = AppearancePropFlags.Cursor;

					if ( ( requestedProps & propToSet ) == propToSet )
					{
						appData.Cursor = Cursors.Hand;
						requestedProps &= ~propToSet;
					}
				}
			}
		}

		#endregion // ProvideStateSpecificButtonAppearanceUltimateDefaults

		#region ResolveGripAreaAppearance

		/// <summary>
		/// Resolves the grip area in a single pass: application styling and the alert's
		/// GripAreaAppearance in the configured order, then Office2007 grip gradient defaults for
		/// whatever is left, whatever the alert style.
		/// </summary>
		public void ResolveGripAreaAppearance( ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{
			this.appStylingInfo.Initialize( UltraDesktopAlertApplicationStylingRole.DesktopAlertGripArea );

			// The grip area has no hot-tracked or pressed look, so it is always resolved in the
			// normal state.
			RoleState roleState = RoleState.Normal;

			bool useControlInfo = this.appStylingInfo.UseControlInfo;
			bool appStylingBefore = this.appStylingInfo.AppStylingBefore;
			bool appStylingAfter = this.appStylingInfo.AppStylingAfter;

			UIRole uiRole = this.appStylingInfo.UIRole;

			if ( appStylingBefore )
				ApplicationStylingUtilities.ResolveAppearance( uiRole, roleState, ref appData, ref requestedProps );

			if ( useControlInfo && this.desktopAlert.HasGripAreaAppearance )
				this.desktopAlert.GripAreaAppearance.MergeData( ref appData, ref requestedProps );

			if ( appStylingAfter )
				ApplicationStylingUtilities.ResolveAppearance( uiRole, roleState, ref appData, ref requestedProps );

			// Skips building the defaults when every requested property has already been resolved.
			if ( requestedProps == 0 )
				return;

			Office2007ColorTable colors = Office2007ColorTable.Colors;

			AppearanceData tempAppData = new AppearanceData();

			tempAppData.BackColor = colors.OutlookDesktopAlertGripAreaGradientLight;
			tempAppData.BackColor2 = colors.OutlookDesktopAlertGripAreaGradientDark;
			tempAppData.BackGradientStyle = GradientStyle.Vertical;

			AppearanceData.Merge( ref appData, ref tempAppData, ref requestedProps );
		}

		#endregion // ResolveGripAreaAppearance

		#region ResolveCaptionAreaAppearance
        /// <summary>
        /// Resolves the caption area by running only the Normal and Final phases. Defaults are
        /// always supplied, since there is no option to turn them off.
        /// </summary>
        public void ResolveCaptionAreaAppearance( ref AppearanceData appData, ref AppearancePropFlags requestedProps)
        {
            this.appStylingInfo.Initialize(UltraDesktopAlertApplicationStylingRole.DesktopAlertCaptionArea);

            AppearanceResolutionPhase phase = AppearanceResolutionPhase.None;

            for (int i = (int)AppearanceResolutionPhase.Normal; i <= (int)AppearanceResolutionPhase.Final; i++ )
            {
                // If there are no more appearance props to resolve we can exit the loop
                if (requestedProps == 0)
                    break;

                phase = (AppearanceResolutionPhase)i;

				// Restricts the work to the Normal and Final phases, the only ones the caption
				// area handles.
				if ( phase != AppearanceResolutionPhase.Normal && phase != AppearanceResolutionPhase.Final )
					continue;

                this.ResolveCaptionAreaAppearancePhase(phase, this.appStylingInfo, ref appData, ref requestedProps);
            }
        }
        
		/// <summary>
		/// Normal merges styling and the alert's CaptionAreaAppearance; Final supplies the
		/// messenger caption gradient, border, default caption image and window text color.
		/// </summary>
		private void ResolveCaptionAreaAppearancePhase(AppearanceResolutionPhase phase, AppStylingInfo appStylingInfo, ref AppearanceData appData, ref AppearancePropFlags requestedProps)
        {
            RoleState roleState = RoleState.Normal;

            bool useControlInfo = appStylingInfo.UseControlInfo;
            bool appStylingBefore = appStylingInfo.AppStylingBefore;
            bool appStylingAfter = appStylingInfo.AppStylingAfter;

            UIRole uiRole = appStylingInfo.UIRole;

            AppearanceData tempAppData = new AppearanceData();

            AppearanceBase temporaryAppearance = null;

            switch (phase)
            {
                case AppearanceResolutionPhase.Normal:
                {
                    if (appStylingBefore)
                        ApplicationStylingUtilities.ResolveAppearance(uiRole, roleState, ref appData, ref requestedProps);

                    if (useControlInfo && this.desktopAlert.HasCaptionAreaAppearance)
                    {
                        temporaryAppearance = this.desktopAlert.HasCaptionAreaAppearance ? this.desktopAlert.CaptionAreaAppearance : null;

                        if (temporaryAppearance != null)
                            temporaryAppearance.MergeData(ref appData, ref requestedProps);
                    }

                    if (appStylingAfter)
                        ApplicationStylingUtilities.ResolveAppearance(uiRole, roleState, ref appData, ref requestedProps);

                    break;
                }
                case AppearanceResolutionPhase.Final:
                {
                    DesktopAlertStyle currentStyle = this.desktopAlert.StyleResolved;

                    // These defaults come from the messenger palette regardless of the resolved
                    // style.
                    tempAppData.BorderColor = Infragistics.Win.Misc.UltraWinDesktopAlert.DesktopAlertAppearanceManager.WindowsLiveMessengerColors.CaptionAreaBorderColor;
                    tempAppData.BackColor = Infragistics.Win.Misc.UltraWinDesktopAlert.DesktopAlertAppearanceManager.WindowsLiveMessengerColors.CaptionAreaGradientDark;
                    tempAppData.BackColor2 = Infragistics.Win.Misc.UltraWinDesktopAlert.DesktopAlertAppearanceManager.WindowsLiveMessengerColors.CaptionAreaGradientLight;
                    
                    tempAppData.BackGradientStyle = GradientStyle.Vertical;
                    tempAppData.ImageHAlign = HAlign.Left;
                    tempAppData.ImageVAlign = VAlign.Middle;
                    tempAppData.Image = this.desktopAlert.ImageManager.GetBitmap(ImageName.Default_Caption_16);
                    tempAppData.ForeColor = SystemColors.WindowText;
                    
                    AppearanceData.Merge(ref appData, ref tempAppData, ref requestedProps);
                    break;
                }
			}
        }
        #endregion // ResolveCaptionAreaAppearance

        #region ResolveWindowAppearance

		/// <summary>
		/// Resolves the window with ultimate defaults turned on.
		/// </summary>
		public void ResolveWindowAppearance( ResolveWindowAppearanceContext context, ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{
			this.ResolveWindowAppearance( context, ref appData, ref requestedProps, true );
		}

        /// <summary>
        /// Resolves the window background and borders through the Normal and, optionally, Final
        /// phases, using the control-area styling role.
        /// </summary>
        public void ResolveWindowAppearance(ResolveWindowAppearanceContext context, ref AppearanceData appData, ref AppearancePropFlags requestedProps, bool provideUltimateDefaults)
        {
            this.appStylingInfo.Initialize(UltraDesktopAlertApplicationStylingRole.DesktopAlertControlArea);

            AppearanceResolutionPhase phase = AppearanceResolutionPhase.None;

            for (int i = (int)AppearanceResolutionPhase.Normal; i <= (int)AppearanceResolutionPhase.Final; i++ )
            {
                // If there are no more appearance props to resolve we can exit the loop
                if (requestedProps == 0)
                    break;

                phase = (AppearanceResolutionPhase)i;

				if ( phase != AppearanceResolutionPhase.Normal && phase != AppearanceResolutionPhase.Final )
					continue;

				if ( provideUltimateDefaults == false && phase == AppearanceResolutionPhase.Final )
					continue;

                this.ResolveWindowAppearancePhase(context, phase, ref appData, ref requestedProps);
            }
        }
        
		/// <summary>
		/// Resolves one phase of the window appearance. The context controls which properties are
		/// worked out and how the border colors come out.
		/// </summary>
		private void ResolveWindowAppearancePhase( ResolveWindowAppearanceContext context, AppearanceResolutionPhase phase, ref AppearanceData appData, ref AppearancePropFlags requestedProps )
        {
            bool isBorderContext = context == ResolveWindowAppearanceContext.ControlBorders;
            bool isContentContext = context == ResolveWindowAppearanceContext.ClientArea;

            // For the border context, requestedProps is narrowed to BackColor, BorderColor and
            // BorderColor2 on every phase call, so other flags are dropped and never resolved.
            if (isBorderContext)
                requestedProps &= AppearancePropFlags.BackColor | AppearancePropFlags.BorderColor | AppearancePropFlags.BorderColor2;

            RoleState roleState = RoleState.Normal;

            bool useControlInfo = appStylingInfo.UseControlInfo;
            bool appStylingBefore = appStylingInfo.AppStylingBefore;
            bool appStylingAfter = appStylingInfo.AppStylingAfter;

            UIRole uiRole = appStylingInfo.UIRole;

            AppearanceData tempAppData = new AppearanceData();

            AppearanceBase temporaryAppearance = null;
            switch (phase)
            {
                case AppearanceResolutionPhase.Normal:
                {
                    if (appStylingBefore)
                        ApplicationStylingUtilities.ResolveAppearance(uiRole, roleState, ref appData, ref requestedProps);

                    // The alert's own Appearance is the only control-level source for the window.
                    if (useControlInfo)
                    {
                        temporaryAppearance = this.desktopAlert.HasAppearance ? this.desktopAlert.Appearance : null;

                        if (temporaryAppearance != null)
                            temporaryAppearance.MergeData(ref appData, ref requestedProps);
                    }

                    if (appStylingAfter)
                        ApplicationStylingUtilities.ResolveAppearance(uiRole, roleState, ref appData, ref requestedProps);
                    
					break;
                }
                case AppearanceResolutionPhase.Final:
                {
                    DesktopAlertStyle currentStyle = this.desktopAlert.StyleResolved;

                    switch (currentStyle)
                    {
                        // Office2007 uses its color table gradient and border. In the border
                        // context the back color is transparent, so only the gradient's second
                        // color and the border remain.
                        case DesktopAlertStyle.Office2007:
                        {
                            Office2007ColorTable colors = Office2007ColorTable.Colors;

                            tempAppData.BackColor = !isBorderContext ? colors.OutlookDesktopAlertWindowGradientLight : Color.Transparent;
                            tempAppData.BackColor2 = colors.OutlookDesktopAlertWindowGradientDark;
                            tempAppData.BackGradientStyle = GradientStyle.Vertical;
                            tempAppData.BorderAlpha = Alpha.Opaque;
                            tempAppData.BorderColor = colors.OutlookDesktopAlertWindowBorder;
                            break;
                        }
                        // The messenger style uses an outer and an inner border color and a bump
                        // gradient; as with Office2007, the back color is transparent in the
                        // border context.
                        case DesktopAlertStyle.WindowsLiveMessenger:
                        {
                            tempAppData.BorderColor = Infragistics.Win.Misc.UltraWinDesktopAlert.DesktopAlertAppearanceManager.WindowsLiveMessengerColors.ControlOuterBorderColor;
                            tempAppData.BorderColor2 = Infragistics.Win.Misc.UltraWinDesktopAlert.DesktopAlertAppearanceManager.WindowsLiveMessengerColors.ControlInnerBorderColor;
                            tempAppData.BackColor = !isBorderContext ? Infragistics.Win.Misc.UltraWinDesktopAlert.DesktopAlertAppearanceManager.WindowsLiveMessengerColors.ClientAreaGradientDark : Color.Transparent;
                            tempAppData.BackColor2 = Infragistics.Win.Misc.UltraWinDesktopAlert.DesktopAlertAppearanceManager.WindowsLiveMessengerColors.ClientAreaGradientLight;
                            tempAppData.BackGradientStyle = GradientStyle.VerticalBump;
                            break;
                        }
                    }

                    // Image and fore color defaults apply to every style, including any style not
                    // listed above.
                    tempAppData.Image = this.desktopAlert.ImageManager.GetBitmap(ImageName.Default_Image_32);
                    tempAppData.ForeColor = SystemColors.WindowText;

                    AppearanceData.Merge(ref appData, ref tempAppData, ref requestedProps);
                    break;
                }
			}
            
			// In the client-area context the border color is replaced by BorderColor2 after each
			// phase, whatever was resolved for it. With the messenger defaults the client area
			// border therefore becomes the inner white border. The All context gets neither this
			// copy nor the border mask.
			if (isContentContext)
                appData.BorderColor = appData.BorderColor2;
        }
        #endregion // ResolveWindowAppearance

        #region VerifyLinkAppearanceForFontSize

        /// <summary>
        /// Sets the font size to the larger of the sizes that the hot-tracked and normal sources
        /// give. For example, hot 12pt and normal 9pt give 12pt. Built-in defaults are left out.
        /// </summary>
        public void VerifyLinkAppearanceForFontSize(ref AppearanceData appearanceData, DesktopAlertLinkType linkType)
        {
            // Starts at zero, so a size is never negative even if neither source gives one.
            float maxFontSize = 0;

            // Re-initializes the shared styling info, so this method can be called on its own and
            // not only from ResolveFormattedTextAppearance.
            this.appStylingInfo.Initialize(UltraDesktopAlertRole.ToRoleId(linkType));

            AppearanceData tempApppearance = new AppearanceData();

            AppearancePropFlags propToResolve = AppearancePropFlags.FontSize;
            // Each phase gets a fresh AppearanceData that requests only FontSize, so sizes from
            // one phase cannot leak into the other.
            this.ResolveFormattedTextAppearancePhase(linkType, FormattedTextLinkStatus.IsLink, AppearanceResolutionPhase.HotTracked, this.appStylingInfo, ref tempApppearance, ref propToResolve, FormattedTextUIState.HotTracked, false);

            maxFontSize = Math.Max( tempApppearance.FontData.SizeInPoints, maxFontSize );
            tempApppearance = new AppearanceData();
            propToResolve = AppearancePropFlags.FontSize;
            this.ResolveFormattedTextAppearancePhase(linkType, FormattedTextLinkStatus.IsLink, AppearanceResolutionPhase.Normal, this.appStylingInfo, ref tempApppearance, ref propToResolve, FormattedTextUIState.Normal, false);

            maxFontSize = Math.Max(tempApppearance.FontData.SizeInPoints, maxFontSize);

            // Written unconditionally, replacing any font size the caller already resolved.
            appearanceData.FontData.SizeInPoints = maxFontSize;
        }

        #endregion // VerifyLinkAppearanceForFontSize

        #region AppearanceResolutionPhase
        /// <summary>
        /// Order of the resolution loops. First and Last bound the full loop, and the lower values
        /// (Pressed before HotTracked before Normal) are tried earlier and so take priority.
        /// </summary>
        internal enum AppearanceResolutionPhase
        {
            None = 0,
            First = 1,
            Pressed = First,
            HotTracked = 2,
            Normal = 3,
            Final = 4,
            Last = Final
        }
        #endregion AppearanceResolutionPhase

        #region ResolveWindowAppearanceContext
        /// <summary>
        /// Determines which portion of the window is being requested.
        /// </summary>
        internal enum ResolveWindowAppearanceContext
        {
            /// <summary>
            /// Plain values, not flags: ControlBorders narrows the request to back and border
            /// colors, ClientArea copies BorderColor2 into BorderColor, and All does neither.
            /// </summary>
            ClientArea      = 0x00000000,
            ControlBorders  = 0x00000001,
            All             = 0x00000002
        }
        #endregion ResolveWindowAppearanceContext
    }
    #endregion // DesktopAlertAppearanceManager
} 
