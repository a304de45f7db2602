using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.Misc;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.Misc.UltraWinNavigationBar
{
    /// <summary>
    /// A class that resolves appearances within a navigation bar
    /// </summary>
    internal class NavigationBarAppearanceManager
    {

		#region Private Vars

		private UltraNavigationBar navigationBar;

        // Define the Glass Style of the it
        private static readonly GradientStyle ButtonBackGradientStyle = GradientStyle.GlassTop50Bright;

        // Define the Glass Style of the it
        private static readonly GradientStyle ListItemBackGradientStyle = GradientStyle.Vertical;

		private AppStylingInfo appStylingInfo;

		#endregion //Private Vars

		#region Constructor

		internal NavigationBarAppearanceManager( UltraNavigationBar navigationBar )
        {
            this.navigationBar = navigationBar;

			// Cache the ultimate ancestor UltraNavigationBarRole, since we access it often enough
			// that we don't want to incur the 2 hops if we ever have to do so again. 
			this.appStylingInfo = new AppStylingInfo(this.navigationBar.ComponentRole as UltraNavigationBarRole);
        }

		#endregion //Constructor

		#region Resolve Control Appearance

		/// <summary>
        /// Determine the appearance of the control. This will resolve using the different
        /// control states. 
        /// </summary>
        /// <param name="appData"></param>
        /// <param name="requestedProps"></param>
        public void ResolveControlAppearance(ref AppearanceData appData,
            ref AppearancePropFlags requestedProps)
        {
            this.ResolveControlAppearance(ref appData, ref requestedProps,
                this.navigationBar.State,
                true);
        }

        /// <summary>
        /// Determine the appearance of the control for a given control UI state
        /// </summary>
        /// <param name="appData"></param>
        /// <param name="requestedProps"></param>
        /// <param name="state"></param>
        public void ResolveControlAppearance(ref AppearanceData appData,
            ref AppearancePropFlags requestedProps, ControlUIState state)
        {
            this.ResolveControlAppearance(ref appData, ref requestedProps,
                state,
                true);
        }

		/// <summary>
		/// Determine the appearance of the control for a given control UI state
		/// </summary>
		/// <param name="appData"></param>
		/// <param name="requestedProps"></param>
		/// <param name="provideUltimateDefaults"></param>
		/// <param name="state"></param>
		public void ResolveControlAppearance(ref AppearanceData appData,
            ref AppearancePropFlags requestedProps, ControlUIState state, bool provideUltimateDefaults)
        {
            appStylingInfo.Initialize(UltraNavigationBarApplicationStylingRole.NavigationBarControlArea);


            NavigationBarAppearanceManager.AppearanceResolutionPhase currentPhase =
                NavigationBarAppearanceManager.AppearanceResolutionPhase.None;

			const int phaseFirst = (int)NavigationBarAppearanceManager.AppearanceResolutionPhase.First;
			const int phaseLast = (int)NavigationBarAppearanceManager.AppearanceResolutionPhase.Last;

			// Bit tests on the flags state; each optional phase runs only if its flag is present.
			bool editMode = 0 != ( state & ControlUIState.EditMode );
			bool hotTracked = 0 != ( state & ControlUIState.HotTracked );

            for ( int phaseInt = phaseFirst; phaseInt <= phaseLast; phaseInt++ )
            {
				if ( 0 == requestedProps )
					break;

                currentPhase = (AppearanceResolutionPhase)phaseInt;

				if ( AppearanceResolutionPhase.EditMode == currentPhase && !editMode )
					continue;

				if ( AppearanceResolutionPhase.HotTracked == currentPhase && !hotTracked )
					continue;

				// The control has no Active, Pressed or Selected appearances, so these phases are
				// always skipped.
				if ( AppearanceResolutionPhase.Active == currentPhase ||
					AppearanceResolutionPhase.Pressed == currentPhase ||
					AppearanceResolutionPhase.Selected == currentPhase )
					continue;

                // Callers such as the location Control phase pass true, so the Final control
                // defaults can reach location fonts and fore colours.
                if ( !provideUltimateDefaults && currentPhase == NavigationBarAppearanceManager.AppearanceResolutionPhase.Final )
                    continue;

                this.ResolveControlAppearancePhase( currentPhase, 
                    ref appData, ref requestedProps, state );
            }
        }

        private void ResolveControlAppearancePhase( NavigationBarAppearanceManager.AppearanceResolutionPhase phase,
            ref AppearanceData appData, ref AppearancePropFlags requestedProps, ControlUIState state )
        {
            RoleState roleState = RoleState.Normal;

            bool useControlInfo = appStylingInfo.UseControlInfo;
            bool appStylingBefore = appStylingInfo.AppStylingBefore;
            bool appStylingAfter = appStylingInfo.AppStylingAfter;
            UIRole uiRole = appStylingInfo.UIRole;

            AppearanceData defaultValues = new AppearanceData();
            AppearanceBase appropriateAppearance = null;
			VistaColorScheme._Control colors = this.navigationBar.DefaultColors.Control;

            switch ( phase )
            {
				case NavigationBarAppearanceManager.AppearanceResolutionPhase.EditMode:

					roleState = RoleState.EditMode;

					if ( appStylingBefore )
						ApplicationStylingUtilities.ResolveAppearance( uiRole, roleState, ref appData, ref requestedProps );

					if ( useControlInfo )
					{
						if ( this.navigationBar.HasEditModeAppearance )
							appropriateAppearance = this.navigationBar.EditModeAppearance;

						if ( appropriateAppearance != null )
							appropriateAppearance.MergeData( ref appData, ref requestedProps );
					}

					if ( appStylingAfter )
						ApplicationStylingUtilities.ResolveAppearance( uiRole, roleState, ref appData, ref requestedProps );

					// Ultimate defaults
					defaultValues.TextHAlign = HAlign.Left;
					// Edit mode defaults outrank the Final defaults because this phase runs
					// earlier.
					defaultValues.BackColor = System.Drawing.SystemColors.Window;
					AppearanceData.Merge( ref appData, ref defaultValues,
						ref requestedProps );

					break;

                case NavigationBarAppearanceManager.AppearanceResolutionPhase.HotTracked:

                    roleState = RoleState.HotTracked;

					if ( appStylingBefore )
						ApplicationStylingUtilities.ResolveAppearance( uiRole, roleState, ref appData, ref requestedProps );

                    if ( useControlInfo )
                    {
						if ( this.navigationBar.HasHotTrackAppearance )
							appropriateAppearance = this.navigationBar.HotTrackAppearance;

                        if ( appropriateAppearance != null )
                            appropriateAppearance.MergeData( ref appData, ref requestedProps );
                    }

					if ( appStylingAfter )
						ApplicationStylingUtilities.ResolveAppearance( uiRole, roleState, ref appData, ref requestedProps );

                    // Ultimate defaults
                    defaultValues.BackColor = colors.HotTrackBackColor;
                    AppearanceData.Merge( ref appData, ref defaultValues,
						ref requestedProps );

                    break;

				// No Active or Pressed phases at the control level

                case NavigationBarAppearanceManager.AppearanceResolutionPhase.Normal:

                    roleState = RoleState.Normal;

					if ( appStylingBefore )
						ApplicationStylingUtilities.ResolveAppearance( uiRole, roleState, ref appData, ref requestedProps );

                    if ( useControlInfo )
                    {
						if ( this.navigationBar.HasAppearance )
                            appropriateAppearance = this.navigationBar.Appearance;

                        if ( appropriateAppearance != null )
                            appropriateAppearance.MergeData( ref appData, ref requestedProps );
                    }

					if ( appStylingAfter )
						ApplicationStylingUtilities.ResolveAppearance( uiRole, roleState, ref appData, ref requestedProps );
                                        
                    break;

                case NavigationBarAppearanceManager.AppearanceResolutionPhase.Final:

                    defaultValues.BackColor = colors.BackColor;
                    // Final defaults give the control a solid back colour: no gradient and a
                    // transparent second colour.
                    defaultValues.BackColor2 = System.Drawing.Color.Transparent;
                    defaultValues.BackGradientStyle = GradientStyle.None;
                    defaultValues.BorderAlpha = Alpha.Opaque;
                    defaultValues.BorderColor = System.Drawing.Color.White;
                    defaultValues.BorderColor2 = System.Drawing.Color.Black;
                    defaultValues.TextHAlign = HAlign.Center;
                    defaultValues.TextVAlign = VAlign.Middle;
                    defaultValues.ImageHAlign = HAlign.Left;
                    defaultValues.ImageVAlign = VAlign.Middle;
                    defaultValues.ForeColor = System.Drawing.SystemColors.WindowText;
                    AppearanceData.Merge( ref appData, ref defaultValues,
						ref requestedProps );

                    break;
            }
        }

		#endregion //Resolve Control Appearance

		#region Resolve Location Appearance

		/// <summary>
        /// Determine the appearance of a location item
        /// </summary>
        public void ResolveLocationAppearance( UltraNavigationBarLocation location,
            LocationElementKind context,
            ref AppearanceData appData, 
            ref AppearancePropFlags requestedProps, 
			LocationUIState state )
        {
            this.ResolveLocationAppearance(location, context, ref appData, ref requestedProps, state, true, false);
        }

		/// <summary>
		/// Determine the appearance of a location item
		/// </summary>
		/// <param name="location"></param>
		/// <param name="context"></param>
		/// <param name="appData"></param>
		/// <param name="requestedProps"></param>
		/// <param name="provideUltimateDefaults"></param>
		/// <param name="state"></param>
		public void ResolveLocationAppearance( UltraNavigationBarLocation location,
            LocationElementKind context,
            ref AppearanceData appData,
            ref AppearancePropFlags requestedProps,
            LocationUIState state,
			bool provideUltimateDefaults)
        {
			this.ResolveLocationAppearance(location, context, ref appData, ref requestedProps, state, provideUltimateDefaults, false);
        }

		/// <summary>
		/// Determine the appearance of a location item
		/// </summary>
		/// <param name="location"></param>
		/// <param name="context"></param>
		/// <param name="appData"></param>
		/// <param name="requestedProps"></param>
		/// <param name="provideUltimateDefaults"></param>
		/// <param name="state"></param>
		/// <param name="resolveForMeasurement">Uses the most generic appearance (excluding any for active or selected states) and uses Bold and Underline attribs for font (if not already used)</param>
		public void ResolveLocationAppearance(UltraNavigationBarLocation location,
			LocationElementKind context,
			ref AppearanceData appData,
			ref AppearancePropFlags requestedProps,
			LocationUIState state,
			bool provideUltimateDefaults,
			bool resolveForMeasurement)
		{ 
			// Captured before the measurement branch below changes requestedProps, so it reflects
			// whether the caller asked for a font size; drop down buttons never get the
			// state-maximized size.
			bool stateNeedsBoldAttrib = (context != LocationElementKind.DropDownButton) && (requestedProps & AppearancePropFlags.FontSize) == AppearancePropFlags.FontSize;

			//use the generic look for measurements
			//take into account if it's a listitem using Bold and Underline
			//When measuring with Bold and Underline, this guarantees
			//it will satisfy the largest size (as related to Bold and Underline) for a state
			//If reset the AppPropFlag, so it will resolve all states
			if (resolveForMeasurement)
			{
				// Clearing the location drops every per-location appearance, so measurement uses
				// only the bar-wide settings, app styling and defaults.
				location = null;
				// Bold and underline are written straight into appData and their request flags
				// cleared, so no phase can turn them off; text is measured at its widest styled
				// size for any state.
				appData.FontData.Bold = DefaultableBoolean.True;
				requestedProps &= ~AppearancePropFlags.FontBold; //It does not matter if its set or not, 
				
				appData.FontData.Underline = DefaultableBoolean.True;
				requestedProps &= ~AppearancePropFlags.FontUnderline; //It does not matter if its set or not, 
			}

			// Any other element kind maps to the Undefined role.
			UltraNavigationBarApplicationStylingRole roleId =
				context == LocationElementKind.TextButton ? UltraNavigationBarApplicationStylingRole.NavigationBarTextButton :
				context == LocationElementKind.DropDownButton ? UltraNavigationBarApplicationStylingRole.NavigationBarDropDownButton :
				context == LocationElementKind.ListItem ? UltraNavigationBarApplicationStylingRole.NavigationBarListItem :
				UltraNavigationBarApplicationStylingRole.Undefined;

            appStylingInfo.Initialize(roleId);

            NavigationBarAppearanceManager.AppearanceResolutionPhase currentPhase =
                NavigationBarAppearanceManager.AppearanceResolutionPhase.None;

			const int phaseFirst = (int)NavigationBarAppearanceManager.AppearanceResolutionPhase.First;
			const int phaseLast = (int)NavigationBarAppearanceManager.AppearanceResolutionPhase.Last;

            // Phases run in enum order, and each merge fills only properties still requested, so
            // an earlier phase wins; the loop stops once nothing remains requested.
            for ( int phaseInt = phaseFirst; phaseInt <= phaseLast; phaseInt++ )
			{
				if ( 0 == requestedProps )
					break;

                currentPhase = (AppearanceResolutionPhase)phaseInt;

				//list items have no pressed
                if ( context == LocationElementKind.ListItem )
                {
                    if ( AppearanceResolutionPhase.Pressed == currentPhase  )
                        continue;
                }
                else
                {
                    //other situations have no Selected state
                    if ( AppearanceResolutionPhase.Selected == currentPhase )
                        continue;
                }

                // Without ultimate defaults the Final phase is skipped, leaving unresolved
                // properties unset for the caller.
                if ( !provideUltimateDefaults && currentPhase == NavigationBarAppearanceManager.AppearanceResolutionPhase.Final )
                    continue;

				this.ResolveLocationAppearancePhase( location, currentPhase, context,
					ref appData, ref requestedProps, state, provideUltimateDefaults );
            }

			// Runs after all phases so the maximized size replaces whatever size the phases
			// resolved; the flag is then cleared so callers see FontSize as satisfied.
			if ( stateNeedsBoldAttrib )
			{
				VerifyLocationAppearanceForFontSize( ref appData, context );
				requestedProps &= ~AppearancePropFlags.FontSize;
			}
        }

        private void ResolveLocationAppearancePhase( UltraNavigationBarLocation location,
             NavigationBarAppearanceManager.AppearanceResolutionPhase phase,
            LocationElementKind context,
            ref AppearanceData appData, 
            ref AppearancePropFlags requestedProps, 
            LocationUIState state,
			bool provideUltimateDefaults )
        {
            RoleState roleState = RoleState.Normal;

            bool useControlInfo = appStylingInfo.UseControlInfo;
            bool appStylingBefore = appStylingInfo.AppStylingBefore;
            bool appStylingAfter = appStylingInfo.AppStylingAfter;
            UIRole uiRole = appStylingInfo.UIRole;

            bool isTextOrDropDownButton = context != LocationElementKind.ListItem;
			// Hot tracking is tracked per half of a location button; both flags are false for list
			// items.
			bool buttonIsTextButtonHotTracked = isTextOrDropDownButton && ( state & LocationUIState.TextButtonHotTracked ) == LocationUIState.TextButtonHotTracked;
			bool buttonIsDropDownButtonHotTracked = isTextOrDropDownButton && ( state & LocationUIState.DropDownButtonHotTracked ) == LocationUIState.DropDownButtonHotTracked;
			bool listItemIsSelected = context == LocationElementKind.ListItem && ( state & LocationUIState.Selected ) == LocationUIState.Selected;
			bool isListItem = context == LocationElementKind.ListItem;
			bool listItemIsHotTracked = isListItem && ( state & LocationUIState.ListItemHotTracked ) == LocationUIState.ListItemHotTracked;
			bool buttonIsActive = !isListItem && ( state & LocationUIState.ButtonActive ) == LocationUIState.ButtonActive;
			bool listItemIsActive = isListItem && ( state & LocationUIState.ListItemActive ) == LocationUIState.ListItemActive;
			bool buttonOrListItemIsActive = buttonIsActive || listItemIsActive;
			bool drawExpanded = ( state & LocationUIState.Expanded ) == LocationUIState.Expanded;
			// An expanded drop down counts as pressed, so Pressed merges its settings and
			// HotTracked is skipped while expanded.
			bool drawPressed = drawExpanded || ( state & LocationUIState.Pressed ) == LocationUIState.Pressed;
			bool imageWasSetInAppAppearance = false;
			bool isDropDownButton = context == LocationElementKind.DropDownButton;

            AppearanceData defaultValues = new AppearanceData();
            AppearanceBase appropriateAppearance = null;
			VistaColorScheme._LocationButton buttonColorScheme = this.navigationBar.DefaultColors.LocationButton;
			VistaColorScheme._LocationListItem listItemColorScheme = this.navigationBar.DefaultColors.LocationListItem;

			// So we don't rewrite the code, just cache the location settings
			UltraNavigationBarLocationSettings cachedLocationSettings = this.navigationBar.HasLocationSettings
				? this.navigationBar.LocationSettings
				: null;

            switch ( phase )
            {
                case NavigationBarAppearanceManager.AppearanceResolutionPhase.Pressed:

					// This phase needs to be done first, before drawExpanded and selectedListItem

					//If the drop down button is expanded, use its expanded settings
					if ( drawExpanded && context == LocationElementKind.DropDownButton )
					{
						roleState = RoleState.Expanded;

						if ( appStylingBefore || appStylingAfter )
							ApplicationStylingUtilities.ResolveAppearance( uiRole, roleState, ref appData, ref requestedProps );
					}

					// If button is pressed, use its pressed settings
					if ( drawPressed )
					{
						roleState = RoleState.Pressed;

						//If the drop button wasn't expanded and a pressed appearance was set for the image,
						//we don't want the selected location's image appearance to be used
						imageWasSetInAppAppearance = ( requestedProps & AppearancePropFlags.Image ) == AppearancePropFlags.Image;

						//For the image appearance, for a drop down button, when in the pressed phase
						//make sure that the Appearances Before image appearance and the button's image props are not resolved before the pressed phase
						//Basically, even if the image is being overriden in a later phase, an explicity set Image appearance should take precendence
						if ( isDropDownButton )
							requestedProps &= ~AppearancePropFlags.Image;

						if ( useControlInfo && location != null )
						{
							appropriateAppearance = NavigationBarAppearanceManager.AppearanceFromPhase( location, phase );

							if ( appropriateAppearance != null )
								appropriateAppearance.MergeData( ref appData, ref requestedProps );
						}

						//For the image appearance, for a drop down button, when in the pressed phase
						//make sure that the image appearance Before is not resolved after the pressed phase
						if ( isDropDownButton && imageWasSetInAppAppearance )
							requestedProps |= AppearancePropFlags.Image;

						if ( appStylingBefore )
							ApplicationStylingUtilities.ResolveAppearance( uiRole, roleState, ref appData, ref requestedProps );


						//For the image appearance, for a drop down button, when in the pressed phase
						//make sure that the Appearances and the button's image props are not resolved at this step
						//Basically, even if the image is being overriden in a later phase, an explicity set Image appearance should take precendence
						imageWasSetInAppAppearance = ( requestedProps & AppearancePropFlags.Image ) == AppearancePropFlags.Image;

						// Clears Image again around the bar-wide pressed appearance, so that
						// setting never gives the drop down button its image either.
						if ( isDropDownButton )
							requestedProps &= ~AppearancePropFlags.Image;

						if ( useControlInfo )
						{
							if ( cachedLocationSettings != null && cachedLocationSettings.HasPressedAppearance )
								appropriateAppearance = cachedLocationSettings.PressedAppearance;

							if ( appropriateAppearance != null )
								appropriateAppearance.MergeData( ref appData, ref requestedProps );
						}

						//For the image appearance, for a drop down button, when in the pressed phase
						//make sure that the Appearances image appearance is not resolved now.
						//Basically, even if the image is being overriden in a later phase, an explicity set Image appearance should take precendence
						if ( isDropDownButton && imageWasSetInAppAppearance )
							requestedProps |= AppearancePropFlags.Image;

						if ( appStylingAfter )
							ApplicationStylingUtilities.ResolveAppearance( uiRole, roleState, ref appData, ref requestedProps );

						// Ultimate defaults
						if ( provideUltimateDefaults )
						{
							defaultValues.BackColor = buttonColorScheme.PressedBackGradientLight;
							defaultValues.BackColor2 = buttonColorScheme.PressedBackGradientDark;
							defaultValues.BorderColor = buttonColorScheme.PressedBorderColorOuter;
							// Both border colours use the outer pressed colour.
							defaultValues.BorderColor2 = buttonColorScheme.PressedBorderColorOuter;
							// Buttons get the glass gradient; the list item branch is never
							// reached here because list items skip this phase.
							defaultValues.BackGradientStyle = isTextOrDropDownButton ? NavigationBarAppearanceManager.ButtonBackGradientStyle : NavigationBarAppearanceManager.ListItemBackGradientStyle;

							AppearanceData.Merge( ref appData, ref defaultValues, ref requestedProps );
						}
					}

                    break;

                case NavigationBarAppearanceManager.AppearanceResolutionPhase.Selected:

					// This phase needs to be done after the drawPressed phase so the precendence settings are correct.
					// External appearances should favor the drawPressed case but the ultimate defaults
					// should respect the priority of selected elements.

                    if ( listItemIsSelected )
                    {
						roleState = RoleState.Selected;

						// Unlike other phases, the location's own selected appearance is merged
						// before app styling "before".
						if ( useControlInfo && location != null )
						{
							appropriateAppearance = NavigationBarAppearanceManager.AppearanceFromPhase( location, phase );

							if ( appropriateAppearance != null )
								appropriateAppearance.MergeData( ref appData, ref requestedProps );
						}

						if ( appStylingBefore )
							ApplicationStylingUtilities.ResolveAppearance( uiRole, roleState, ref appData, ref requestedProps );

						if ( useControlInfo )
                        {                            
                            if (cachedLocationSettings != null && cachedLocationSettings.HasSelectedAppearance )
								appropriateAppearance = cachedLocationSettings.SelectedAppearance;

                            if ( appropriateAppearance != null )
								appropriateAppearance.MergeData( ref appData, ref requestedProps );
                        }

						if ( appStylingAfter )
							ApplicationStylingUtilities.ResolveAppearance( uiRole, roleState, ref appData, ref requestedProps );

						// Ultimate defaults
						if ( provideUltimateDefaults )
						{
							// Selected list items default to bold; measurement forces bold first
							// so width never grows when an item becomes selected.
							defaultValues.FontData.Bold = DefaultableBoolean.True;

							AppearanceData.Merge( ref appData, ref defaultValues, ref requestedProps );
						}
                    }

                    break;

                case NavigationBarAppearanceManager.AppearanceResolutionPhase.EditMode:

                    // Shouldn't specify any appearance in this 
                    break;

                case NavigationBarAppearanceManager.AppearanceResolutionPhase.HotTracked:

                    bool hotTrackHalf;

                    // Note that the text button has no hot tracked appearances.
					if ( context == LocationElementKind.TextButton && buttonIsDropDownButtonHotTracked )
						hotTrackHalf = !buttonIsTextButtonHotTracked;
					else
						hotTrackHalf = false;

					// While expanded, hot tracking is skipped entirely so the pressed look from
					// the first phase is not diluted.
					if ( !drawExpanded && 
                        ( buttonIsTextButtonHotTracked || buttonIsDropDownButtonHotTracked || listItemIsHotTracked ) )
                    {
                        // Text buttons have no hot tracked appearances themselves, 
                        // they rely on the drop down button or control's hot tracked appearance.
						if ( context == LocationElementKind.TextButton )
							break;

                        roleState = RoleState.HotTracked;

						//For the image appearance, for a drop down button, when in the hot tracked phase
						//make sure that the Appearances Before image appearance and the button's image props are not resolved before the hot tracked phase
						//Basically, even if the image is being overriden in a later phase, an explicity set Image appearance should take precendence
						imageWasSetInAppAppearance = ( requestedProps & AppearancePropFlags.Image ) == AppearancePropFlags.Image;

						if ( isDropDownButton )
							requestedProps &= ~AppearancePropFlags.Image;

						if ( useControlInfo && location != null )
						{
							appropriateAppearance = NavigationBarAppearanceManager.AppearanceFromPhase( location, phase );

							if ( appropriateAppearance != null )
								appropriateAppearance.MergeData( ref appData, ref requestedProps );
						}

						// Restore image if button was not expanded and an image wasn't initially explicitly set for the location level
						if ( isDropDownButton && imageWasSetInAppAppearance )
							requestedProps |= AppearancePropFlags.Image;

						if ( appStylingBefore )
							ApplicationStylingUtilities.ResolveAppearance( uiRole, roleState, ref appData, ref requestedProps );

						//For the image appearance, for a drop down button, when in the hot tracked phase
						//make sure that the Appearances and the button's image props are not resolved at this step
						//Basically, even if the image is being overriden in a later phase, an explicity set Image appearance should take precendence
						imageWasSetInAppAppearance = ( requestedProps & AppearancePropFlags.Image ) == AppearancePropFlags.Image;

						if ( isDropDownButton )
							requestedProps &= ~AppearancePropFlags.Image;

						if ( useControlInfo )
                        {
							if ( cachedLocationSettings != null && cachedLocationSettings.HasHotTrackAppearance )
								appropriateAppearance = cachedLocationSettings.HotTrackAppearance;

                            if ( appropriateAppearance != null )
                                appropriateAppearance.MergeData(ref appData, ref requestedProps);
                        }

						// Restore image if button was not expanded and an image wasn't initially explicitly set for the location level
						if ( isDropDownButton && imageWasSetInAppAppearance )
							requestedProps |= AppearancePropFlags.Image;

						if ( appStylingAfter )
							ApplicationStylingUtilities.ResolveAppearance( uiRole, roleState, ref appData, ref requestedProps );

						// Ultimate defaults
						if ( provideUltimateDefaults && !drawPressed )
						{
							// The root location's text button gets no hot tracking defaults; this
							// path is unreachable here since text buttons break out above.
							bool isRootTextButton = location != null && location.IsRootLocation && context == LocationElementKind.TextButton;

							if ( !isRootTextButton )
								ProvideHotTrackingUltimateDefaults(hotTrackHalf, isListItem, buttonColorScheme, listItemColorScheme, ref appData, ref defaultValues, ref requestedProps);
						}
                    }

                    break;

                case NavigationBarAppearanceManager.AppearanceResolutionPhase.Active:

					// Only an active button or list item contributes in this phase.
					if ( !buttonOrListItemIsActive )
						break;

                    roleState = RoleState.Active;

					if ( useControlInfo && location != null )
					{
						appropriateAppearance = NavigationBarAppearanceManager.AppearanceFromPhase( location, phase );

						if ( appropriateAppearance != null )
							appropriateAppearance.MergeData( ref appData, ref requestedProps );
					}

					if ( appStylingBefore )
						ApplicationStylingUtilities.ResolveAppearance( uiRole, roleState, ref appData, ref requestedProps );

					if ( useControlInfo )
                    {
						if ( cachedLocationSettings != null && cachedLocationSettings.HasActiveAppearance )
							appropriateAppearance = cachedLocationSettings.ActiveAppearance;

                        if ( appropriateAppearance != null )
                            appropriateAppearance.MergeData(ref appData, ref requestedProps);
                    }

					if ( appStylingAfter )
						ApplicationStylingUtilities.ResolveAppearance( uiRole, roleState, ref appData, ref requestedProps );

					// Ultimate defaults
					if ( provideUltimateDefaults && !buttonIsTextButtonHotTracked && !buttonIsDropDownButtonHotTracked )
						ProvideHotTrackingUltimateDefaults( false, isListItem, buttonColorScheme, listItemColorScheme, ref appData, ref defaultValues, ref requestedProps );

                    break;

                case NavigationBarAppearanceManager.AppearanceResolutionPhase.Normal:

                    roleState = RoleState.Normal;

					//For the image appearance, for a drop down button, when in the pressed phase
					//make sure that the Appearances Before image appearance and the button's image props are not resolved before the pressed phase
					//Basically, even if the image is being overriden in a later phase, an explicity set Image appearance should take precendence
					imageWasSetInAppAppearance = ( requestedProps & AppearancePropFlags.Image ) == AppearancePropFlags.Image;

					if ( isDropDownButton )
						requestedProps &= ~AppearancePropFlags.Image;

					if ( useControlInfo && location != null )
					{
						appropriateAppearance = NavigationBarAppearanceManager.AppearanceFromPhase( location, phase );

						if ( appropriateAppearance != null )
							appropriateAppearance.MergeData( ref appData, ref requestedProps );
					}

					// Restore image if button was not expanded and an image wasn't initially explicitly set for the location level
					if ( isDropDownButton && imageWasSetInAppAppearance )
						requestedProps |= AppearancePropFlags.Image;

					if ( appStylingBefore )
						ApplicationStylingUtilities.ResolveAppearance( uiRole, roleState, ref appData, ref requestedProps );

					//For the image appearance, for a drop down button, when in the pressed phase
					//make sure that the Appearances and the button's image props are not resolved at this step
					//Basically, even if the image is being overriden in a later phase, an explicity set Image appearance should take precendence
					imageWasSetInAppAppearance = ( requestedProps & AppearancePropFlags.Image ) == AppearancePropFlags.Image;

					if ( isDropDownButton )
						requestedProps &= ~AppearancePropFlags.Image;

					if ( useControlInfo )
					{
						if( cachedLocationSettings != null && cachedLocationSettings.HasAppearance )
							appropriateAppearance = cachedLocationSettings.Appearance;

						if ( appropriateAppearance != null )
							appropriateAppearance.MergeData(ref appData, ref requestedProps);
						}

					// Restore image if button was not expanded and an image wasn't initially explicitly set for the location level
					if ( isDropDownButton && imageWasSetInAppAppearance )
						requestedProps |= AppearancePropFlags.Image;

					if ( appStylingAfter )
						ApplicationStylingUtilities.ResolveAppearance( uiRole, roleState, ref appData, ref requestedProps );
					
					// defaultValues is still empty here, so this merge adds nothing.
					AppearanceData.Merge( ref appData, ref defaultValues,
						ref requestedProps );

					break;

				// Font and fore colour come from the control's own resolved appearance in its
				// current state, below every location setting but above the Final defaults.
				case NavigationBarAppearanceManager.AppearanceResolutionPhase.Control:

					// get the font properties from the control
					AppearancePropFlags fontFlags = AppearancePropFlags.ForeColor |
						AppearancePropFlags.FontName |
						AppearancePropFlags.ForeColorDisabled |
						AppearancePropFlags.FontBold |
						AppearancePropFlags.FontItalic |
						AppearancePropFlags.FontUnderline |
						AppearancePropFlags.FontStrikeout |
						AppearancePropFlags.FontSize;

					// fontFlags is a local copy, so the caller's requestedProps is filtered only
					// by the later merge.
					this.ResolveControlAppearance( ref defaultValues, ref fontFlags, this.navigationBar.State );

					AppearanceData.Merge( ref appData, ref defaultValues, ref requestedProps );

					break;

                case NavigationBarAppearanceManager.AppearanceResolutionPhase.Final:

                    // Ultimate defaults
					//
                    if ( provideUltimateDefaults )
                    {
                        defaultValues.ForeColor = System.Drawing.SystemColors.WindowText;
                        defaultValues.BackColor = System.Drawing.Color.Transparent;
                        defaultValues.BackColor2 = System.Drawing.Color.Transparent;
                        defaultValues.BorderColor = System.Drawing.Color.Transparent;
						// Buttons keep a white inner border; list items get none.
						defaultValues.BorderColor2 = isListItem ? System.Drawing.Color.Transparent : System.Drawing.Color.White;
                        defaultValues.BackGradientStyle = GradientStyle.None;
                        defaultValues.TextHAlign = isTextOrDropDownButton ? HAlign.Center : HAlign.Left;
                        defaultValues.TextVAlign = VAlign.Middle;
						defaultValues.TextTrimming = TextTrimming.EllipsisCharacter;
                        defaultValues.ImageHAlign = HAlign.Left;
						defaultValues.ImageVAlign = VAlign.Middle;
						
						if ( isListItem )
							defaultValues.Image = this.navigationBar.ImageManager.GetBitmap( ImageName.Folder );

                        AppearanceData.Merge( ref appData, ref defaultValues,
							ref requestedProps );
                    }

                    break;
            }

        }


		/// <summary>
		/// Writes the hot tracking colours into sourceAppData and merges them; for a half hot
		/// tracked text button the resolved colours are then muted.
		/// </summary>
		private static void ProvideHotTrackingUltimateDefaults(bool hotTrackHalf, bool isListItem, 
								VistaColorScheme._LocationButton buttonColorScheme, 
								VistaColorScheme._LocationListItem listItemColorScheme, 
								ref AppearanceData appData, 
								ref AppearanceData sourceAppData, 
								ref AppearancePropFlags requestedProps)
		{
			sourceAppData.BackColor = isListItem ? listItemColorScheme.HotTrackBackGradientLight : buttonColorScheme.HotTrackBackGradientLight;
			sourceAppData.BackColor2 = isListItem ? listItemColorScheme.HotTrackBackGradientDark : buttonColorScheme.HotTrackBackGradientDark;
			sourceAppData.BorderColor = isListItem ? listItemColorScheme.HotTrackBorderColorOuter :	buttonColorScheme.HotTrackBorderColorOuter;

			// Only list items get an inner border colour, derived from their outer hot track
			// border.
			if ( isListItem )
				sourceAppData.BorderColor2 = Misc.VistaColorScheme._LocationListItem.GetHotTrackBorderColorInner( listItemColorScheme.HotTrackBorderColorOuter );

			sourceAppData.BackGradientStyle = isListItem ? NavigationBarAppearanceManager.ListItemBackGradientStyle :	NavigationBarAppearanceManager.ButtonBackGradientStyle;

			AppearanceData.Merge( ref appData, ref sourceAppData, ref requestedProps );

			if ( hotTrackHalf )
			{
				// Since there's no true hot track state for the text button,
				// mute the colors here if indicating the drop down button is hot tracked
				// to indicate that the text button is "half the picture"
				if ( appData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
					appData.BackColor = Misc.VistaColorScheme._LocationButton.GetMonochromeHotTrackBackgroundColor( appData.BackColor );
				if ( appData.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) )
					appData.BackColor2 = Misc.VistaColorScheme._LocationButton.GetMonochromeHotTrackBackgroundColor( appData.BackColor2 );
				if ( appData.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
					appData.BorderColor = Misc.VistaColorScheme._LocationButton.GetMonochromeHotTrackBorderColor( appData.BorderColor );
			}
		}

		#endregion //Resolve Location Appearance

		#region Resolve Bordered Area Element Appearances

		/// <summary>
        /// Determine the appearance of a bordered area element by resolving the NavigationBarLocationsDialog appearance
        /// </summary>
        public void ResolveBorderedAreaElementAppearance( UltraNavigationBarApplicationStylingRole roleId,
            ref AppearanceData appData, ref AppearancePropFlags requestedProps )
        {
            appStylingInfo.Initialize( roleId );

            UIRole uiRole = appStylingInfo.UIRole;
            RoleState roleState = RoleState.Normal;

			// App Styling before resolved first
			if ( appStylingInfo.AppStylingBefore || appStylingInfo.AppStylingAfter )
                ApplicationStylingUtilities.ResolveAppearance( uiRole, roleState, ref appData, ref requestedProps );

			// Resolve the applicable location appearance
			// This will then be swapped to place the border drawn around the location button
			AppearanceData locationAppData = new AppearanceData();
			// Pre-set back colour so only BorderColor2 is left to resolve through the location
			// path.
			locationAppData.BackColor = System.Drawing.Color.Transparent;
			AppearancePropFlags locationRequestedProps = AppearancePropFlags.BorderColor2;

			// We don't actually have a text button, we want the basic border element though
			this.ResolveLocationAppearance( null, LocationElementKind.TextButton, ref locationAppData, ref locationRequestedProps, LocationUIState.Normal );

			// Swaps colours: the button's inner border becomes this element's outer border, and
			// the inner border is made transparent.
			locationAppData.BorderColor = locationAppData.BorderColor2;
			locationAppData.BorderColor2 = System.Drawing.Color.Transparent;

			AppearanceData.Merge( ref appData, ref locationAppData, ref requestedProps );
        }

		#endregion //Resolve Bordered Area Element Appearances

		#region Resolve Navigation Bar Dialog Appearance

		/// <summary>
        /// Determine the appearance of the popup that shows the locations within the current context
        /// </summary>
        public void ResolveLocationsDropDownListAppearance( UltraNavigationBarLocation parentLocation,
            ref AppearanceData appData, ref AppearancePropFlags requestedProps )
        {
			UltraNavigationBarApplicationStylingRole roleId = UltraNavigationBarApplicationStylingRole.NavigationBarLocationsDropDownList;

            appStylingInfo.Initialize(roleId);

            UIRole uiRole = appStylingInfo.UIRole;
            RoleState roleState = RoleState.Normal;
            bool useControlInfo = appStylingInfo.UseControlInfo;
            bool appStylingBefore = appStylingInfo.AppStylingBefore;
            bool appStylingAfter = appStylingInfo.AppStylingAfter;

            AppearanceData defaultValues = new AppearanceData();
            AppearanceBase appropriateAppearance = null;

			if ( appStylingInfo.AppStylingBefore )
                ApplicationStylingUtilities.ResolveAppearance( uiRole, roleState, ref appData, ref requestedProps );

            if ( appStylingInfo.UseControlInfo )
            {
                if ( this.navigationBar.HasLocationSettings && this.navigationBar.LocationSettings.HasLocationsDropDownListAppearance )
                    appropriateAppearance = this.navigationBar.LocationSettings.LocationsDropDownListAppearance;

                if ( appropriateAppearance != null )
                    appropriateAppearance.MergeData( ref appData, ref requestedProps );
            }

			if ( appStylingInfo.AppStylingAfter )
				ApplicationStylingUtilities.ResolveAppearance( uiRole, roleState, ref appData, ref requestedProps );

			// Merge in defaults
			defaultValues.BackColor = Misc.VistaColorScheme._LocationsDropDownList.LocationsListDropDownBackColor;
			// The border colour derives from the default back colour, not from the resolved back
			// colour.
			defaultValues.BorderColor = Misc.VistaColorScheme._LocationsDropDownList.GetBorderColor( defaultValues.BackColor );

			AppearanceData.Merge( ref appData, ref defaultValues,
				ref requestedProps );
        }

		#endregion //Resolve Navigation Bar Dialog Appearance

		#region Resolve Action Button Appearance

		/// <summary>
        /// Determine the appearance of an action button
        /// </summary>
        public void ResolveActionButtonAppearance( UltraNavigationBarActionButton actionButton, 
            ref AppearanceData appData, ref AppearancePropFlags requestedProps,
            NavigationBarButtonUIState state )
        {
            this.ResolveActionButtonAppearance(actionButton, ref appData, ref requestedProps, state, true);
        }

		/// <summary>
		/// Determine the appearance of an action button
		/// </summary>
		/// <param name="actionButton"></param>
		/// <param name="appData"></param>
		/// <param name="requestedProps"></param>
		/// <param name="provideUltimateDefaults"></param>
		/// <param name="state"></param>
		public void ResolveActionButtonAppearance( UltraNavigationBarActionButton actionButton, 
            ref AppearanceData appData, ref AppearancePropFlags requestedProps,
			NavigationBarButtonUIState state, bool provideUltimateDefaults)
        {
			UltraNavigationBarApplicationStylingRole roleId = UltraNavigationBarApplicationStylingRole.NavigationBarActionButton;

            appStylingInfo.Initialize(roleId);

            NavigationBarAppearanceManager.AppearanceResolutionPhase currentPhase =
                NavigationBarAppearanceManager.AppearanceResolutionPhase.None;

			const int phaseFirst = (int)NavigationBarAppearanceManager.AppearanceResolutionPhase.First;
			const int phaseLast = (int)NavigationBarAppearanceManager.AppearanceResolutionPhase.Last;

			for ( int phaseInt = phaseFirst; phaseInt <= phaseLast; phaseInt++ )
			{
				if ( 0 == requestedProps )
					break;

                currentPhase = (AppearanceResolutionPhase)phaseInt;				

                // Action buttons have no Selected or EditMode phases; those are skipped before
                // dispatch.
                switch ( currentPhase )
                {
                    case NavigationBarAppearanceManager.AppearanceResolutionPhase.Active:
                    case NavigationBarAppearanceManager.AppearanceResolutionPhase.HotTracked:
                    case NavigationBarAppearanceManager.AppearanceResolutionPhase.Pressed:
                    case NavigationBarAppearanceManager.AppearanceResolutionPhase.Normal:
                    case NavigationBarAppearanceManager.AppearanceResolutionPhase.Control:
                    case NavigationBarAppearanceManager.AppearanceResolutionPhase.Final:
                        break;
                    default:
                        continue;
                }

                if ( !provideUltimateDefaults && currentPhase == NavigationBarAppearanceManager.AppearanceResolutionPhase.Final )
                    continue;

                this.ResolveActionButtonAppearancePhase( actionButton,  currentPhase,
                    ref appData, ref requestedProps, state, provideUltimateDefaults );
            }
        }

        private void ResolveActionButtonAppearancePhase( UltraNavigationBarActionButton actionButton,
             NavigationBarAppearanceManager.AppearanceResolutionPhase phase,
            ref AppearanceData appData, ref AppearancePropFlags requestedProps, NavigationBarButtonUIState state,
			bool provideUltimateDefaults )
        {
            RoleState roleState = RoleState.Normal;
            
            bool useControlInfo = appStylingInfo.UseControlInfo;
            bool appStylingBefore = appStylingInfo.AppStylingBefore;
            bool appStylingAfter = appStylingInfo.AppStylingAfter;
            UIRole uiRole = appStylingInfo.UIRole;

            AppearanceData defaultValues = new AppearanceData();
            AppearanceBase appropriateAppearance = null;
			VistaColorScheme._PreviousLocations appStylingColorScheme = this.navigationBar.DefaultColors.PreviousLocations;
			VistaColorScheme._Control baseColorScheme = this.navigationBar.DefaultColors.Control;
            
            bool drawPressed = ( ( state & NavigationBarButtonUIState.Pressed ) == NavigationBarButtonUIState.Pressed );
            bool buttonIsHotTracked = ( ( state & NavigationBarButtonUIState.HotTracked ) == NavigationBarButtonUIState.HotTracked );

			// So we don't rewrite the code, just cache the button settings
			UltraNavigationBarButtonAppearances cachedButtonSettings = this.navigationBar.HasActionButtonSettings
				? this.navigationBar.ActionButtonSettings
				: null;

            switch ( phase )
            {
                case NavigationBarAppearanceManager.AppearanceResolutionPhase.Pressed:

                    if ( !drawPressed )
						break;

                    roleState = RoleState.Pressed;

                    if ( useControlInfo && actionButton != null )
                    {
						appropriateAppearance = NavigationBarAppearanceManager.AppearanceFromPhase( actionButton, phase );

						if ( appropriateAppearance != null )
							appropriateAppearance.MergeData( ref appData, ref requestedProps );
                    }

                    if ( appStylingBefore )
						ApplicationStylingUtilities.ResolveAppearance( uiRole, roleState, ref appData, ref requestedProps );

                    if ( useControlInfo )
                    {
                        if ( cachedButtonSettings != null && cachedButtonSettings.HasPressedAppearance )
							appropriateAppearance = cachedButtonSettings.PressedAppearance;

                        if ( appropriateAppearance != null )
							appropriateAppearance.MergeData( ref appData, ref requestedProps );
                    }

					if ( appStylingAfter )
						ApplicationStylingUtilities.ResolveAppearance( uiRole, roleState, ref appData, ref requestedProps );

					// Ultimate defaults
					if ( provideUltimateDefaults )
					{
						defaultValues.BackColor = appStylingColorScheme.DropDownButtonPressedBackColorLight;
						defaultValues.BackColor2 = appStylingColorScheme.DropDownButtonPressedBackColorDark;
						defaultValues.BorderColor = appStylingColorScheme.DropDownButtonBorderColorOuterPressed;
						defaultValues.BorderColor2 = appStylingColorScheme.DropDownButtonBorderColorOuterPressed;
						defaultValues.BackGradientStyle = NavigationBarAppearanceManager.ButtonBackGradientStyle;

						AppearanceData.Merge( ref appData, ref defaultValues, ref requestedProps );
					}

                    break;

				case NavigationBarAppearanceManager.AppearanceResolutionPhase.EditMode:

                    // Shouldn't specify any appearance in this 
                    break;

                case NavigationBarAppearanceManager.AppearanceResolutionPhase.HotTracked:

					if ( !buttonIsHotTracked )
						break;

                    roleState = RoleState.HotTracked;

					if ( useControlInfo && actionButton != null )
					{
						appropriateAppearance = NavigationBarAppearanceManager.AppearanceFromPhase( actionButton, phase );

						if ( appropriateAppearance != null )
							appropriateAppearance.MergeData( ref appData, ref requestedProps );
					}

					if ( appStylingBefore )
						ApplicationStylingUtilities.ResolveAppearance( uiRole, roleState, ref appData, ref requestedProps );

					if ( useControlInfo )
					{
						if ( cachedButtonSettings != null && cachedButtonSettings.HasHotTrackAppearance )
							appropriateAppearance = cachedButtonSettings.HotTrackAppearance;

						if ( appropriateAppearance != null )
                            appropriateAppearance.MergeData(ref appData, ref requestedProps);
                    }

					if ( appStylingAfter )
						ApplicationStylingUtilities.ResolveAppearance( uiRole, roleState, ref appData, ref requestedProps );

					if ( provideUltimateDefaults && !drawPressed )
					{
						// Ultimate defaults
						defaultValues.BackColor = appStylingColorScheme.DropDownButtonHotTrackBackColorLight;
						defaultValues.BackColor2 = appStylingColorScheme.DropDownButtonHotTrackBackColorDark;
						// The hot tracking border reuses the pressed outer border colour;
						// BorderColor2 is left to the Final phase.
						defaultValues.BorderColor = appStylingColorScheme.DropDownButtonBorderColorOuterPressed;
						defaultValues.BackGradientStyle = NavigationBarAppearanceManager.ButtonBackGradientStyle;
						
						AppearanceData.Merge( ref appData, ref defaultValues, ref requestedProps );
					}

                    break;

				case NavigationBarAppearanceManager.AppearanceResolutionPhase.Active:
					// There are no action buttons with active appearance
					break;

				case NavigationBarAppearanceManager.AppearanceResolutionPhase.Normal:

					roleState = RoleState.Normal;

					if ( useControlInfo && actionButton != null )
					{
						appropriateAppearance = NavigationBarAppearanceManager.AppearanceFromPhase( actionButton, phase );

						if ( appropriateAppearance != null )
							appropriateAppearance.MergeData( ref appData, ref requestedProps );
					}

					if ( appStylingBefore )
						ApplicationStylingUtilities.ResolveAppearance( uiRole, roleState, ref appData, ref requestedProps );

					if ( useControlInfo )
					{
						if ( cachedButtonSettings != null && cachedButtonSettings.HasAppearance )
							appropriateAppearance = cachedButtonSettings.Appearance;

						if ( appropriateAppearance != null )
							appropriateAppearance.MergeData(ref appData, ref requestedProps);
					}

					if ( appStylingAfter )
						ApplicationStylingUtilities.ResolveAppearance( uiRole, roleState, ref appData, ref requestedProps );

					//There are no ultimate defaults here

					AppearanceData.Merge( ref appData, ref defaultValues,
						ref requestedProps );

					break;

                case NavigationBarAppearanceManager.AppearanceResolutionPhase.Final:

                    // Ultimate defaults
                    //
					if ( provideUltimateDefaults )
					{
						defaultValues.ForeColor = System.Drawing.SystemColors.WindowText;
						defaultValues.BackColor = System.Drawing.Color.Transparent;
						defaultValues.BackColor2 = System.Drawing.Color.Transparent;

						// Resolves only the control's BorderColor2, with full control defaults, to
						// base the action button's outer border on.
						AppearancePropFlags allAppToolbarsSetAppearancePropFlags = AppearancePropFlags.BorderColor2;

						AppearanceData allAppToolbarsData = new AppearanceData();
						this.ResolveControlAppearance(ref allAppToolbarsData, ref allAppToolbarsSetAppearancePropFlags );
						
						// An empty colour from that resolution falls back to the system
						// ControlDark colour before darkening.
						System.Drawing.Color borderColor = allAppToolbarsData.BorderColor2.IsEmpty ? System.Drawing.SystemColors.ControlDark : allAppToolbarsData.BorderColor2;

						borderColor = Misc.VistaColorScheme._Control.GetMiddleBorderColorDark(borderColor);
						
						defaultValues.BorderColor = borderColor;
						defaultValues.BorderColor2 = System.Drawing.Color.White;

						defaultValues.BackGradientStyle = GradientStyle.None;
						defaultValues.ImageHAlign = HAlign.Left;
						defaultValues.ImageVAlign = VAlign.Middle;
						
						AppearanceData.Merge( ref appData, ref defaultValues, ref requestedProps );
					}

                    break;
            }
        }

		#endregion //Resolve Action Button Appearance

		#region Resolve Previous Locations Button Appearance

		/// <summary>
        /// Determine the appearance of the previous locations button
        /// </summary>
        public void ResolvePreviousLocationsDropDownButtonAppearance( ref AppearanceData appData,
            ref AppearancePropFlags requestedProps, NavigationBarButtonUIState state, ControlUIState controlState )
        {
            this.ResolvePreviousLocationsDropDownButtonAppearance(ref appData, ref requestedProps, state, controlState, true);
        }

		/// <summary>
		/// Determine the appearance of the previous locations button
		/// </summary>
		/// <param name="appData"></param>
		/// <param name="requestedProps"></param>
		/// <param name="provideUltimateDefaults"></param>
		/// <param name="state"></param>
		public void ResolvePreviousLocationsDropDownButtonAppearance( ref AppearanceData appData,
			ref AppearancePropFlags requestedProps, NavigationBarButtonUIState state, ControlUIState controlState, bool provideUltimateDefaults)
        {
			UltraNavigationBarApplicationStylingRole roleId = UltraNavigationBarApplicationStylingRole.NavigationBarPreviousLocationsDropDownButton;

            appStylingInfo.Initialize(roleId);

			// Phases are called in a fixed order instead of the enum loop, so Selected, EditMode
			// and Active never run, and resolution does not stop early when nothing is requested.
			this.ResolvePreviousLocationsDropDownButtonAppearancePhase(NavigationBarAppearanceManager.AppearanceResolutionPhase.Pressed, 
				ref appData, ref requestedProps, state,controlState, provideUltimateDefaults);

            this.ResolvePreviousLocationsDropDownButtonAppearancePhase(NavigationBarAppearanceManager.AppearanceResolutionPhase.HotTracked, 
				ref appData, ref requestedProps, state,controlState, provideUltimateDefaults);

            this.ResolvePreviousLocationsDropDownButtonAppearancePhase(NavigationBarAppearanceManager.AppearanceResolutionPhase.Normal, 
				ref appData, ref requestedProps, state,controlState, provideUltimateDefaults);

			this.ResolvePreviousLocationsDropDownButtonAppearancePhase(NavigationBarAppearanceManager.AppearanceResolutionPhase.Control, 
				ref appData, ref requestedProps, state,controlState, provideUltimateDefaults);

			if(provideUltimateDefaults)
				this.ResolvePreviousLocationsDropDownButtonAppearancePhase(NavigationBarAppearanceManager.AppearanceResolutionPhase.Final, 
					ref appData, ref requestedProps, state,controlState, provideUltimateDefaults);
        }

        private void ResolvePreviousLocationsDropDownButtonAppearancePhase( NavigationBarAppearanceManager.AppearanceResolutionPhase phase,
             ref AppearanceData appData, ref AppearancePropFlags requestedProps, NavigationBarButtonUIState state, ControlUIState controlState,
			 bool provideUltimateDefaults )
        {
            RoleState roleState = RoleState.Normal;
            
            bool useControlInfo = appStylingInfo.UseControlInfo;
            bool appStylingBefore = appStylingInfo.AppStylingBefore;
            bool appStylingAfter = appStylingInfo.AppStylingAfter;
            UIRole uiRole = appStylingInfo.UIRole;

            AppearanceData defaultValues = new AppearanceData();
            AppearanceBase appropriateAppearance = null;
			VistaColorScheme._PreviousLocations colorScheme = this.navigationBar.DefaultColors.PreviousLocations;
            
            bool drawPressed = ( ( state & NavigationBarButtonUIState.Pressed ) == NavigationBarButtonUIState.Pressed );
            bool buttonIsHotTracked = ( ( state & NavigationBarButtonUIState.HotTracked ) == NavigationBarButtonUIState.HotTracked );

			// Computed but not used in the phases below.
			bool isEditMode = ( controlState & ControlUIState.EditMode ) == ControlUIState.EditMode;

			// So we don't rewrite the code, just cache the previous locations settings
			UltraNavigationBarPreviousLocationsSettings cachedPreviousLocations = this.navigationBar.HasPreviousLocationsSettings
				? this.navigationBar.PreviousLocationsSettings
				: null;

            switch ( phase )
            {
                case NavigationBarAppearanceManager.AppearanceResolutionPhase.Pressed:

                    if ( !drawPressed )
						break;

                    roleState = RoleState.Pressed;

					if ( appStylingBefore )
						ApplicationStylingUtilities.ResolveAppearance( uiRole, roleState, ref appData, ref requestedProps );

					if ( useControlInfo )
					{
						// If not set, the appropriate appearance is null.
						if ( cachedPreviousLocations != null && 
							cachedPreviousLocations.HasDropDownButtonPressedAppearance )
							appropriateAppearance = cachedPreviousLocations.DropDownButtonPressedAppearance;

						if ( appropriateAppearance != null )
							appropriateAppearance.MergeData( ref appData, ref requestedProps );
					}

					if ( appStylingAfter )
						ApplicationStylingUtilities.ResolveAppearance( uiRole, roleState, ref appData, ref requestedProps );

					// Ultimate defaults
					if ( provideUltimateDefaults )
					{
						defaultValues.BackColor = colorScheme.DropDownButtonPressedBackColorLight;
						defaultValues.BackColor2 = colorScheme.DropDownButtonPressedBackColorDark;
						defaultValues.BorderColor = colorScheme.DropDownButtonBorderColorOuterPressed;
						defaultValues.BorderColor2 = colorScheme.DropDownButtonBorderColorOuterPressed;
						defaultValues.BackGradientStyle = NavigationBarAppearanceManager.ButtonBackGradientStyle;
					
						AppearanceData.Merge( ref appData, ref defaultValues, ref requestedProps );
					}

                    break;

                case NavigationBarAppearanceManager.AppearanceResolutionPhase.EditMode:

                    // Shouldn't specify any appearance in this 
                    break;

                case NavigationBarAppearanceManager.AppearanceResolutionPhase.HotTracked:

					if ( !buttonIsHotTracked )
						break;

                    roleState = RoleState.HotTracked;

					if ( appStylingBefore )
						ApplicationStylingUtilities.ResolveAppearance( uiRole, roleState, ref appData, ref requestedProps );

					if ( useControlInfo )
					{
						// If not set, the appropriate appearance is null.
						if ( cachedPreviousLocations != null && 
							cachedPreviousLocations.HasDropDownButtonHotTrackAppearance )
							appropriateAppearance = cachedPreviousLocations.DropDownButtonHotTrackAppearance;

						if ( appropriateAppearance != null )
							appropriateAppearance.MergeData( ref appData, ref requestedProps );
					}

					if ( appStylingAfter )
						ApplicationStylingUtilities.ResolveAppearance( uiRole, roleState, ref appData, ref requestedProps );

					// Ultimate defaults
					if ( provideUltimateDefaults )
					{
						defaultValues.BackColor = colorScheme.DropDownButtonHotTrackBackColorLight;
						defaultValues.BackColor2 = colorScheme.DropDownButtonHotTrackBackColorDark;
						defaultValues.BorderColor = colorScheme.DropDownButtonBorderColorOuterHotTracked;
						defaultValues.BorderColor2 = System.Drawing.Color.White;
						defaultValues.BackGradientStyle = NavigationBarAppearanceManager.ButtonBackGradientStyle;
						defaultValues.ForeColor = colorScheme.DropDownButtonForeColor;
					
						AppearanceData.Merge( ref appData, ref defaultValues, ref requestedProps );
					}

                    break;

				case NavigationBarAppearanceManager.AppearanceResolutionPhase.Active:
					// There are no action buttons with active appearance
					break;

				case NavigationBarAppearanceManager.AppearanceResolutionPhase.Normal:

					roleState = RoleState.Normal;

					if ( appStylingBefore )
						ApplicationStylingUtilities.ResolveAppearance( uiRole, roleState, ref appData, ref requestedProps );

					if ( useControlInfo )
					{
						// If not set, the appropriate appearance is null.
						if ( cachedPreviousLocations != null && 
							cachedPreviousLocations.HasDropDownButtonAppearance )
							appropriateAppearance = cachedPreviousLocations.DropDownButtonAppearance;

						if ( appropriateAppearance != null )
							appropriateAppearance.MergeData( ref appData, ref requestedProps );
					}

					if ( appStylingAfter )
						ApplicationStylingUtilities.ResolveAppearance( uiRole, roleState, ref appData, ref requestedProps );

					break;

				case NavigationBarAppearanceManager.AppearanceResolutionPhase.Control:

					// get the font properties from the control
					AppearancePropFlags fontFlags = AppearancePropFlags.ForeColor |
						AppearancePropFlags.FontName |
						AppearancePropFlags.ForeColorDisabled |
						AppearancePropFlags.FontBold |
						AppearancePropFlags.FontItalic |
						AppearancePropFlags.FontUnderline |
						AppearancePropFlags.FontStrikeout |
						AppearancePropFlags.FontSize;

					this.ResolveControlAppearance( ref defaultValues, ref fontFlags, this.navigationBar.State );

					AppearanceData.Merge( ref appData, ref defaultValues, ref requestedProps );

					break;

                case NavigationBarAppearanceManager.AppearanceResolutionPhase.Final:

                    // Ultimate defaults
                    //
                    if ( provideUltimateDefaults )
                    {
                        defaultValues.ForeColor = System.Drawing.SystemColors.WindowText;
                        defaultValues.BackColor = System.Drawing.Color.Transparent;
                        defaultValues.BackColor2 = System.Drawing.Color.Transparent;
                        defaultValues.BorderColor = System.Drawing.Color.Transparent;
                        defaultValues.BorderColor2 = System.Drawing.Color.White;
                        defaultValues.BackGradientStyle = GradientStyle.None;
                        defaultValues.TextHAlign = HAlign.Center;
                        defaultValues.TextVAlign = VAlign.Middle;
                        defaultValues.ImageHAlign = HAlign.Left;
						defaultValues.ImageVAlign = VAlign.Middle;
						
						AppearanceData.Merge( ref appData, ref defaultValues,
							ref requestedProps );
                    }

                    break;
            }
        }

		#endregion //Resolve Previous Locations Button Appearance

		#region Resolve Locations DropDown List Appearance

		/// <summary>
        /// Determine the appearance of the previous locations drop down list
        /// </summary>
        public void ResolvePreviousLocationsDropDownListAppearance( ref AppearanceData appData, ref AppearancePropFlags requestedProps )
        {
			UltraNavigationBarApplicationStylingRole roleId = UltraNavigationBarApplicationStylingRole.NavigationBarPreviousLocationsDropDownList;

            appStylingInfo.Initialize(roleId);

            UIRole uiRole = appStylingInfo.UIRole;
            RoleState roleState = RoleState.Normal;
            AppearanceData defaultValues = new AppearanceData();
            AppearanceBase appropriateAppearance = null;

			// So we don't rewrite the code, just cache the previous locations settings
			UltraNavigationBarPreviousLocationsSettings cachedPreviousLocations = this.navigationBar.HasPreviousLocationsSettings
				? this.navigationBar.PreviousLocationsSettings
				: null;

			if ( appStylingInfo.AppStylingBefore )
                ApplicationStylingUtilities.ResolveAppearance( uiRole, roleState, ref appData, ref requestedProps );

            if ( appStylingInfo.UseControlInfo )
            {
                // If not set, the appropriate appearance is null.
				if ( cachedPreviousLocations != null && cachedPreviousLocations.HasDropDownListAppearance )
					appropriateAppearance = cachedPreviousLocations.DropDownListAppearance;

                if ( appropriateAppearance != null )
                    appropriateAppearance.MergeData( ref appData, ref requestedProps );
            }

			if ( appStylingInfo.AppStylingAfter )
				ApplicationStylingUtilities.ResolveAppearance( uiRole, roleState, ref appData, ref requestedProps );

			// Merge in defaults
			defaultValues.BackColor = System.Drawing.SystemColors.Window;
			defaultValues.ForeColor = System.Drawing.SystemColors.WindowText;

			AppearanceData.Merge( ref appData, ref defaultValues,
				ref requestedProps );
        }
		#endregion //Resolve Locations DropDown List Appearance

		#region Utility Methods

		/// <summary>
		/// Determine the corresponding application appearance property involved in a particular level of
		/// appearance resolution (currently only applies to location settings)
		/// </summary>
		/// <param name="location">Location an applicable appearance should be acquired from.</param>
		/// <param name="phase">Resolution phase for which the appearance should be acquired.</param>
		/// <returns>AppearanceBase with applicable location settings properties.(Null if no appearance is set.)</returns>
		internal static AppearanceBase AppearanceFromPhase( UltraNavigationBarLocation location, AppearanceResolutionPhase phase )
		{
			// Returns null when there is no location or its settings were never created, so
			// callers may always test for null.
			if( location == null || !location.HasSettings )
				return null;

			UltraNavigationBarLocationSettings locationSettings = location.Settings;

			if( locationSettings == null )
				return null;

			AppearanceBase appearance = null;

			switch ( phase )
			{
				case NavigationBarAppearanceManager.AppearanceResolutionPhase.Pressed:

					appearance = locationSettings.HasPressedAppearance ? locationSettings.PressedAppearance : null;
					break;

				case NavigationBarAppearanceManager.AppearanceResolutionPhase.Selected:

					appearance = locationSettings.HasSelectedAppearance ? locationSettings.SelectedAppearance : null;
					break;

				// EditMode, Control, Final and None yield no location appearance.
				case NavigationBarAppearanceManager.AppearanceResolutionPhase.EditMode:

					// Shouldn't specify any appearance for this...
					break;

				case NavigationBarAppearanceManager.AppearanceResolutionPhase.HotTracked:

					appearance = locationSettings.HasHotTrackAppearance ? locationSettings.HotTrackAppearance : null;
					break;

				case NavigationBarAppearanceManager.AppearanceResolutionPhase.Active:

					appearance = locationSettings.HasActiveAppearance ? locationSettings.ActiveAppearance : null;
					break;

				case NavigationBarAppearanceManager.AppearanceResolutionPhase.Normal:

					appearance = locationSettings.HasAppearance ? locationSettings.Appearance : null;
					break;
			}

			return appearance;
		}

		/// <summary>
		/// Determine the corresponding application appearance property involved in a particular level of
		/// appearance resolution (currently only applies to action button settings)
		/// </summary>
		/// <param name="actionButton">Action button that appearance settings should be acquired from.</param>
		/// <param name="phase">Resolution phase for which the appearance should be acquired.</param>
		/// <returns>AppearanceBase with applicable settings properties.(Null if no appearance is set.)</returns>
		internal static AppearanceBase AppearanceFromPhase( UltraNavigationBarActionButton actionButton, AppearanceResolutionPhase phase )
		{
			if( actionButton == null || !actionButton.HasSettings )
				return null;

			UltraNavigationBarButtonAppearances actionButtonSettings = actionButton.Settings;

			if( actionButtonSettings == null )
				return null;

			AppearanceBase appearance = null;

			switch ( phase )
			{
				// Only Pressed, HotTracked and Normal have action button appearances; other phases
				// return null.
				case NavigationBarAppearanceManager.AppearanceResolutionPhase.Pressed:

					appearance = actionButtonSettings.HasPressedAppearance ? actionButtonSettings.PressedAppearance : null;
					break;
				case NavigationBarAppearanceManager.AppearanceResolutionPhase.HotTracked:

					appearance = actionButtonSettings.HasHotTrackAppearance ? actionButtonSettings.HotTrackAppearance : null;
					break;
				case NavigationBarAppearanceManager.AppearanceResolutionPhase.Normal:

					appearance = actionButtonSettings.HasAppearance ? actionButtonSettings.Appearance : null;
					break;
			}

			return appearance;
		}

        /// <summary>
        /// Updates passed in appearance data to contain a font size appropriate for non-bold/italic items
        /// in the given context.  (Note: this logic is used for signaling the button to be repositioned when
        /// changing states and thus changing the font size.)
        /// </summary>
        /// <param name="appearanceData"></param>
        /// <param name="context"></param>
        public void VerifyLocationAppearanceForFontSize( ref AppearanceData appearanceData, LocationElementKind context )
        {
            // The font size will be maximized from all the appearances that would involve non-bold/italic.
			float resolvedFontSize = appearanceData.FontData.SizeInPoints;

            // Setup appropriate app styling roleId for context
            UltraNavigationBarApplicationStylingRole roleId =
				context != LocationElementKind.TextButton ? UltraNavigationBarApplicationStylingRole.NavigationBarListItem :
                UltraNavigationBarApplicationStylingRole.NavigationBarTextButton;

            // This overwrites the role that ResolveLocationAppearance initialized; it is safe
            // there only because this call comes after that method's phase loop has finished.
            appStylingInfo.Initialize(roleId);

			bool isListItem = context == LocationElementKind.ListItem;

            // Only the font size is resolved for each of the states.
            AppearanceData appData = new AppearanceData();
            AppearancePropFlags requestedProps = AppearancePropFlags.FontSize;
            // Each probe starts from a fresh AppearanceData with only FontSize requested, so a
            // size set in one state cannot mask the size from another; provideUltimateDefaults is
            // false so built-in defaults never enter the maximum.
            this.ResolveLocationAppearancePhase( null, NavigationBarAppearanceManager.AppearanceResolutionPhase.HotTracked, 
                context, ref appData, ref requestedProps, 
				isListItem ? LocationUIState.ListItemHotTracked : LocationUIState.TextButtonHotTracked,
				false );
			// SizeInPoints of an unresolved AppearanceData is taken as it stands; Math.Max keeps
			// the largest, e.g. 9 from the incoming data and 11 from hot tracking gives 11.
			resolvedFontSize = Math.Max( appData.FontData.SizeInPoints, resolvedFontSize );

			// The active flag differs by element kind because ResolveLocationAppearancePhase tests
			// ButtonActive only for buttons and ListItemActive only for list items.
			LocationUIState state = isListItem ? LocationUIState.ListItemActive : LocationUIState.ButtonActive;
			appData = new AppearanceData();
			requestedProps = AppearancePropFlags.FontSize;
			this.ResolveLocationAppearancePhase( null, NavigationBarAppearanceManager.AppearanceResolutionPhase.Active, 
				context, ref appData, ref requestedProps, 
				state,
				false );
			resolvedFontSize = Math.Max(appData.FontData.SizeInPoints ,resolvedFontSize);

            // We don't need to consider this particular font size state for list items (below)
			if ( !isListItem )
            {
				appData = new AppearanceData();
				requestedProps = AppearancePropFlags.FontSize;
				this.ResolveLocationAppearancePhase( null, NavigationBarAppearanceManager.AppearanceResolutionPhase.Pressed, 
					context, ref appData, ref requestedProps, 
					LocationUIState.Pressed,
					false );
				resolvedFontSize = Math.Max(appData.FontData.SizeInPoints ,resolvedFontSize);
            }

			appData = new AppearanceData();
			requestedProps = AppearancePropFlags.FontSize;
            this.ResolveLocationAppearancePhase( null, NavigationBarAppearanceManager.AppearanceResolutionPhase.Normal,
                context, ref appData, ref requestedProps, 
				LocationUIState.Normal,
				false );
			resolvedFontSize = Math.Max(appData.FontData.SizeInPoints ,resolvedFontSize);

			// We don't need to consider selected states for buttons
			if ( isListItem )
			{
				appData = new AppearanceData();
				requestedProps = AppearancePropFlags.FontSize;
				this.ResolveLocationAppearancePhase( null, NavigationBarAppearanceManager.AppearanceResolutionPhase.Selected,
					context, ref appData, ref requestedProps,
					LocationUIState.Selected,
					false );
				resolvedFontSize = Math.Max(appData.FontData.SizeInPoints ,resolvedFontSize);
			}

            // Update passed in appearance data with maximized font size
			appearanceData.FontData.SizeInPoints = resolvedFontSize;
        }

        /// <summary>
        /// Returns the foreground appearance data for a location's drop down button.
        /// </summary>
        /// <param name="location">Location for which the appearance should be acquired.(Null appropriate for non-location specific situations)</param>
        /// <param name="state">State of the button</param>
        /// <param name="imageName">Generic image which should be used if no appearance specific image is set.</param>
        /// <returns>AppearanceData containing foreground appearance data.</returns>
        public AppearanceData GetLocationDropDownButtonForegroundAppearanceData( UltraNavigationBarLocation location, LocationUIState state, out ImageName imageName )
        {
			imageName = ImageName.Undefined;

			UltraNavigationBarApplicationStylingRole roleId = UltraNavigationBarApplicationStylingRole.NavigationBarLocationDropDownButton;
			
			appStylingInfo.Initialize( roleId );

			AppearanceData gfxFg = new AppearanceData();
			AppearancePropFlags requested = AppearancePropFlags.ForeColor | AppearancePropFlags.Image;

			// Determine if we're in the special case situation of drawing the home button
			bool drawHomeButtonManually = location != null && location.IsRootLocation && !this.navigationBar.Metrics.NavigationPathFullyVisible;

			imageName = ImageName.Undefined;

			bool drawPressed = ( ( state & LocationUIState.Pressed ) == LocationUIState.Pressed );
			bool drawHotTracked = ( ( state & LocationUIState.DropDownButtonHotTracked ) == LocationUIState.DropDownButtonHotTracked );
            
			// Resolve the foreground appearance
            this.ResolveLocationAppearance( location, 
                LocationElementKind.DropDownButton, 
                ref gfxFg, ref requested, state );
            
            // If the appearance didn't set one, use one of the default ones.
            if ( !( gfxFg.Image is Image ) )
            {
				// The home button image wins when the root location is shown but the path is not
				// fully visible; otherwise the pressed state picks the image.
				imageName = drawHomeButtonManually ? ImageName.HomeButton : drawPressed ? ImageName.DropDownButtonPressed : ImageName.DropDownButton;
                gfxFg.Image = this.navigationBar.ImageManager.GetBitmap( imageName );
            }

            return gfxFg;
        }
        
        /// <summary>
        /// Returns the foreground appearance data for the previous location button.
        /// </summary>
        /// <param name="state"></param>
        /// <param name="imageName"></param>
        /// <returns></returns>
        public AppearanceData GetPreviousLocationsDropDownButtonForegroundAppearanceData( NavigationBarButtonUIState state, ControlUIState controlState, out ImageName imageName )
        {
			imageName = ImageName.Undefined;

			AppearanceData gfxFg = new AppearanceData();
			AppearancePropFlags requested = AppearancePropFlags.ForeColor | AppearancePropFlags.Image;

			bool isEditMode = ( controlState & ControlUIState.EditMode ) == ControlUIState.EditMode;

			// Resolve the foreground appearance
			this.ResolvePreviousLocationsDropDownButtonAppearance( ref gfxFg, ref requested, state, controlState );

            // If the appearance didn't set one, use one of the default ones.
            if ( !( gfxFg.Image is Image ) )
            {
				// The pressed-looking image is used in edit mode, not when the button itself is
				// pressed.
				imageName = !isEditMode ? ImageName.PreviousLocationsDropDownButton : ImageName.PreviousLocationsDropDownButtonPressed;
                gfxFg.Image = this.navigationBar.ImageManager.GetBitmap( imageName );
            }

            return gfxFg;
        }

        /// <summary>
        /// Resolves selected location image appearance for appstyling.  This occurs before and/or after the calling
        /// location's own resolution.
        /// </summary>
        /// <param name="appData"></param>
        /// <param name="requestedProps"></param>
        /// <param name="before"></param>
        /// <param name="after"></param>
        public void ResolveSelectedLocationImageForAppStyling( ref AppearanceData appData,
            ref AppearancePropFlags requestedProps,
            bool before, 
            bool after)
        {
			// AppStylingInfo is a class, so this saves a reference to the same object, not a copy;
			// Initialize below overwrites the shared instance, so the role set by any earlier
			// Initialize is gone after this method returns and callers must re-initialize before
			// resolving again.
			AppStylingInfo originalAppStylingInfo = this.appStylingInfo;
			
            this.appStylingInfo.Initialize( UltraNavigationBarApplicationStylingRole.NavigationBarSelectedLocationImageArea ); 

            if (before && this.appStylingInfo.AppStylingBefore )
            {
                ApplicationStylingUtilities.ResolveAppearance( this.appStylingInfo.UIRole, RoleState.Normal, ref appData, ref requestedProps );
            }
            else if(after && this.appStylingInfo.AppStylingAfter )
            {
                ApplicationStylingUtilities.ResolveAppearance( this.appStylingInfo.UIRole, RoleState.Normal, ref appData, ref requestedProps );
            }

			// This reassigns the same reference, so it leaves appStylingInfo initialized for the
			// selected location image area role rather than the role in use before the call.
			this.appStylingInfo = originalAppStylingInfo;
        }

		#endregion //Utility Methods

		#region AppearanceResolutionPhase

		/// <summary>
        /// Phases of appearance resolution - order and the phases included are important!
        /// Ordering, for example, of default appearance resolution and any applicable override-style settings, as well as with appstyling.
        /// Organizing all resolution here to ease future maintainability and important prioritization logic.
        /// </summary>
        internal enum AppearanceResolutionPhase
        {
            /// <summary>
            /// None is outside the loop range and starts the current phase in each loop.
            /// </summary>
            None,
            
            // Start of loop
            First = 1,
            /// <summary>
            /// Loops run First to Last in declared order; earlier phases take precedence, so
            /// reordering changes the resulting appearance.
            /// </summary>
            Pressed = First,
            Selected,
            EditMode,
            HotTracked,
            Active,
            Normal,
            Control,
            Final,
            /// <summary>
            /// Last aliases Final so the inclusive loop bound reaches Final.
            /// </summary>
            Last = Final,
            // End of loop
        }

		#endregion //AppearanceResolutionPhase

		#region AppStylingInfo Class


        /// <summary>
		/// Caches information about the resolution order of a ComponentRole and the roleId for a particular element.
		/// This is to prevent any unnecessary lookups.
        /// </summary>
		public class AppStylingInfo
		{
			#region Member Vars

			private UltraNavigationBarRole		componentRole;
			private UltraNavigationBarApplicationStylingRole roleID;
			private bool						appStylingBefore;
			private bool						useControlInfo;
			private bool						appStylingAfter;

			#endregion //Member Vars

			#region Constructor

			public AppStylingInfo( UltraNavigationBarRole componentRole )
			{
				this.componentRole = componentRole;
			}

			#endregion //Constructor

			#region Methods

			// Initializes the role id and pulls out the ultimate ancestor's ResolutionOrderInfo so we don't have to do that lookup for each phase
			public void Initialize(UltraNavigationBarApplicationStylingRole roleID)
			{
				this.roleID = roleID;

				// Looked up on every Initialize call, so the resolution order reflects the role
				// settings at that time.
				ResolutionOrderInfo resolutionOrderInfo = this.componentRole.GetResolutionOrderInfo();

				this.appStylingBefore = resolutionOrderInfo.UseStyleBefore;
				this.useControlInfo = resolutionOrderInfo.UseControlInfo;
				this.appStylingAfter = resolutionOrderInfo.UseStyleAfter;
			}

			#endregion //Methods

			#region Properties

			public bool AppStylingBefore { get{ return this.appStylingBefore; } }
			public bool UseControlInfo { get{ return this.useControlInfo; } }
			public bool AppStylingAfter { get{ return this.appStylingAfter; } }

			public UltraNavigationBarRole ComponentRole { get { return this.componentRole; } }

			public UIRole UIRole
			{
				// Each read converts roleID and looks up the role again; it is not cached.
				get{ return this.componentRole.GetRole( UltraNavigationBarRoleInfo.ToInteger(this.roleID) ); }
			}
			#endregion //Properties
		}

		#endregion //AppStylingInfo Class
    }
}
