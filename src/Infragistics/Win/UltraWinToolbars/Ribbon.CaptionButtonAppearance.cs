/*
 * Resolves the appearance of a ribbon caption button by running one request through up to six
 * fixed phases: Initial, Pressed, HotTrack, Tool, ToolOwner and Final.
 * ResolveCaptionButtonAppearance decides which phases run and in what order, then hands each one
 * to ResolveCaptionButtonAppearancePhase with the shared phase info, the appearance being filled
 * and the request flags, all passed by reference. A phase runs only while requestedProps is still
 * nonzero. Within a phase, app-style role states, the control's caption button appearance sets and
 * phase defaults are consulted in an order set by the component's resolution order info. The file
 * also holds a lazily created per-button glow-suppression map.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// Represents a ribbon.
    /// </summary>
    /// <remarks>
    /// <para>A ribbon is the user interface that holds and presents ribbon controls.</para>
    /// </remarks>
    public partial class Ribbon :
        Infragistics.Shared.SubObjectBase,
        ISerializable,
        IDeserializationCallback,
        Infragistics.Win.UltraWinToolbars.IKeyTipContainer
        , Infragistics.Win.Notifications.INotificationBadgeSettingsOwner
        , Infragistics.Win.UIAutomation.IProvideUIAutomation

    {
        #region Properties

        #region MaximizedMdiChildFormCaptionButtonsAppearances

        /// <summary>
        /// Resets the appearances of the caption buttons in Maximized mdiChild form state.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetMaximizedMdiChildFormCaptionButtonsAppearances()
        {
            // Passes the MaximizedMDIChild reset type so the shared reset routine works on the
            // maximized MDI child set of caption button appearances.
            this.ResetCaptionButtonsAppearances(ResetCaptionButtonsAppearancesType.MaximizedMDIChild);
        }

        #endregion //MaximizedMdiChildFormCaptionButtonsAppearances 

        #region SuppressGlowDictionary

        /// <summary>
        /// Created on first read, so the getter never returns null. The map is keyed by system
        /// button id and starts out empty.
        /// </summary>
        internal Dictionary<SystemButtonId, bool> SuppressGlowDictionary
        {
            get
            {
                if (this.suppressGlowDictionary == null)
                {
                    this.suppressGlowDictionary = new Dictionary<SystemButtonId, bool>();
                }

                return this.suppressGlowDictionary;
            }
        }

        #endregion // SuppressGlowDictionary

        #endregion Properties

        #region Methods

        #region Internal Methods

        #region ResolveCaptionButtonAppearance

        /// <summary>
        /// Fills the requested properties of a caption button appearance. The button's state flags
        /// decide whether the Pressed and HotTrack phases run at all. menuID is cast to
        /// SystemButtonId, which picks the per-button entry in the appearance sets. The owner role
        /// is passed as null, so the owner-role steps in the ToolOwner phase are skipped on this
        /// path.
        /// </summary>
        internal void ResolveCaptionButtonAppearance(ref AppearanceData appearance,
            ref AppearancePropFlags requestedProps,
            AppStyling.UIRole role,
                bool drawAsActive,
                bool drawAsPressed,
                bool isActiveTool,
                bool isMaximizedMdiChild,
                UIElementButtonStyle buttonStyle,
                int menuID)
            {
            // Nothing was requested, so the method returns before building phase info or touching
            // the appearance.
            if (0 == requestedProps)
                return;

            AppStyling.UIRole ownerRole = null;
            ResolveCaptionButtonAppearancePhaseInfo phaseInfo =
                new ResolveCaptionButtonAppearancePhaseInfo(role, ownerRole, drawAsActive, drawAsPressed, isActiveTool, isMaximizedMdiChild, (SystemButtonId)menuID, buttonStyle);

            // to supporess display of failovers we
            // keep track of whether the an appearance wants a font
            // it it asked for one and we call ResolveAppearance() without it
            // the texthandler uses its internal AppearanceData which will contain
            // a resolved font.  this will cause the caption or tab text items to
            // not be resolved if there is not font on this object and the caption
            // item doesn't set a font.
            AppearancePropFlags requestFontPropFlag = requestedProps & AppearancePropFlags.FontSize;
            // FontSize is held out of Initial, Pressed, HotTrack and Tool, then put back before
            // ToolOwner. For example, a request of ForeColor|FontSize runs the first four phases
            // with ForeColor only. It then runs ToolOwner and Final with ForeColor|FontSize, minus
            // whatever those first four phases already resolved.
            requestedProps = requestedProps & (~AppearancePropFlags.FontSize);

            // PHASE 1: Initial
            if (0 != requestedProps)
            {
                // Initial runs for every request and only applies the phase defaults. It can
                // satisfy properties before any state-specific source is asked.
                phaseInfo.SetPhase(CaptionButtonAppearanceResolutionPhase.Initial);
                this.ResolveCaptionButtonAppearancePhase(ref phaseInfo, ref appearance, ref requestedProps);
            }

            // PHASE 2 : Pressed
            if (drawAsPressed && 0 != requestedProps)
            {
                // Pressed runs before HotTrack. A button that is both pressed and hot-tracked
                // therefore offers its pressed sources the remaining properties first.
                phaseInfo.SetPhase(CaptionButtonAppearanceResolutionPhase.Pressed);
                this.ResolveCaptionButtonAppearancePhase(ref phaseInfo, ref appearance, ref requestedProps);
            }

            // PHASE 3 : HotTrack
            if (drawAsActive && 0 != requestedProps)
            {
                // HotTrack runs only when drawAsActive is set. It uses the HotTracked role state
                // and the HotTrack entries of the appearance sets.
                phaseInfo.SetPhase(CaptionButtonAppearanceResolutionPhase.HotTrack);
                this.ResolveCaptionButtonAppearancePhase(ref phaseInfo, ref appearance, ref requestedProps);
            }

            // PHASE 4 : Tool ///////////////////////////////
                if (0 != requestedProps)
                {
                    // Tool runs whatever the button state is, provided something is still
                    // unresolved. It resolves the Normal-state appearance.
                    phaseInfo.SetPhase(CaptionButtonAppearanceResolutionPhase.Tool);
                    this.ResolveCaptionButtonAppearancePhase(ref phaseInfo, ref appearance, ref requestedProps);
                }

            // restore the requestFontPropFlag if we filtered it out
            requestedProps |= requestFontPropFlag;

            // PHASE 5 : Tool-Owner
            if (0 != requestedProps)
            {
                // ToolOwner is the first phase that can resolve FontSize, because the flag was
                // restored just above.
                phaseInfo.SetPhase(CaptionButtonAppearanceResolutionPhase.ToolOwner);
                this.ResolveCaptionButtonAppearancePhase(ref phaseInfo, ref appearance, ref requestedProps);
            }

            // PHASE 6 : Final 
            if (0 != requestedProps)
            {
                // Final applies the last phase defaults to anything no earlier phase resolved.
                phaseInfo.SetPhase(CaptionButtonAppearanceResolutionPhase.Final);
                this.ResolveCaptionButtonAppearancePhase(ref phaseInfo, ref appearance, ref requestedProps);
            }
        }

        /// <summary>
        /// Runs one phase chosen by phaseInfo.Phase, filling the appearance and passing the
        /// narrowed requestedProps back by reference. When resolveDefaults is false, the
        /// ResolveCaptionButtonAppearancePhaseDefaults step is skipped in every phase, so Initial
        /// and Final then do nothing.
        /// </summary>
        internal void ResolveCaptionButtonAppearancePhase(ref ResolveCaptionButtonAppearancePhaseInfo phaseInfo,
            ref AppearanceData appearance,
            ref AppearancePropFlags requestedProps,
            bool resolveDefaults = true)
        {
            #region ResolutionOrderInfo
            // The order info says whether the app-style role is applied before the control's own
            // appearance sets, after them, or both. It also says whether the control sets
            // (UseControlInfo) are consulted at all.
            AppStyling.ResolutionOrderInfo orderInfo = this.ToolbarsManager.ComponentRole.GetResolutionOrderInfo();
            #endregion //ResolutionOrderInfo

            #region Obtain Roles
            AppStyling.UIRole role = phaseInfo.UIRole;
            #endregion //Obtain Roles

            #region Phase Logic
            switch (phaseInfo.Phase)
            {
                // Initial has no role or control step, only defaults.
                case (CaptionButtonAppearanceResolutionPhase.Initial):
                    if (resolveDefaults)
                        this.ResolveCaptionButtonAppearancePhaseDefaults(ref phaseInfo, ref appearance, ref requestedProps);
                    break;
                case (CaptionButtonAppearanceResolutionPhase.HotTrack):

                    #region Before
                    // The style role is asked before the control sets when UseStyleBefore is set.
                    // Under a first-request-wins fill, that lets the style override control
                    // settings.
                    if (orderInfo.UseStyleBefore)
                    {
                        role.ResolveAppearance(ref appearance, ref requestedProps, AppStyling.RoleState.HotTracked);
                    }
                    #endregion //Before

                    #region Role
                    if (orderInfo.UseControlInfo)
                    {
                        // A maximized MDI child reads only its own appearance set. Because of the
                        // else-if, it never falls back to CaptionButtonsAppearances, even when it
                        // has no maximized set of its own.
                        if (phaseInfo.IsMaximizedMdiChild)
                        {
                            if (this.HasMaximizedMdiChildFormCaptionButtonsAppearances)
                            {
                                this.MaximizedMdiChildFormCaptionButtonsAppearances.ResolveCaptionButtonAppearance(
                                    phaseInfo.MenuId, CaptionButtonAppearanceResolutionPhase.HotTrack, ref appearance, ref requestedProps);
                            }
                        }
                        else if (this.HasCaptionButtonsAppearances)
                        {
                            this.CaptionButtonsAppearances.ResolveCaptionButtonAppearance(
                                phaseInfo.MenuId, CaptionButtonAppearanceResolutionPhase.HotTrack, ref appearance, ref requestedProps);
                        }

                        // The default caption button set is consulted after the state-specific
                        // set, whichever branch ran. It can only supply what that set left
                        // unresolved.
                        if (this.HasDefaultCaptionButtonsAppearances)
                        {
                            this.DefaultCaptionButtonsAppearances.ResolveCaptionButtonAppearance(
                                phaseInfo.MenuId, CaptionButtonAppearanceResolutionPhase.HotTrack, ref appearance, ref requestedProps);
                        }
                    }

                    #endregion //Role

                    #region After
                    // UseStyleAfter makes the style role a fallback behind the control sets for
                    // this state.
                    if (orderInfo.UseStyleAfter)
                    {
                        role.ResolveAppearance(ref appearance, ref requestedProps, AppStyling.RoleState.HotTracked);
                    }
                    #endregion //After

                    // Phase logic
                    if (resolveDefaults)
                        this.ResolveCaptionButtonAppearancePhaseDefaults(ref phaseInfo, ref appearance, ref requestedProps);
                    break;
                // Pressed follows the same before, control sets, after and defaults sequence as
                // HotTrack. It uses RoleState.Pressed and the Pressed entries of the appearance
                // sets.
                case (CaptionButtonAppearanceResolutionPhase.Pressed):

                    #region Before
                    if (orderInfo.UseStyleBefore)
                    {
                        role.ResolveAppearance(ref appearance, ref requestedProps, AppStyling.RoleState.Pressed);
                    }
                    #endregion //Before

                    #region Role
                    if (orderInfo.UseControlInfo)
                    {
                        if (phaseInfo.IsMaximizedMdiChild)
                        {
                            if (this.HasMaximizedMdiChildFormCaptionButtonsAppearances)
                            {
                                this.MaximizedMdiChildFormCaptionButtonsAppearances.ResolveCaptionButtonAppearance(
                                    phaseInfo.MenuId, CaptionButtonAppearanceResolutionPhase.Pressed, ref appearance, ref requestedProps);
                            }
                        }
                        else if (this.HasCaptionButtonsAppearances)
                        {
                            this.CaptionButtonsAppearances.ResolveCaptionButtonAppearance(
                                phaseInfo.MenuId, CaptionButtonAppearanceResolutionPhase.Pressed, ref appearance, ref requestedProps);
                        }

                        if (this.HasDefaultCaptionButtonsAppearances)
                        {
                            this.DefaultCaptionButtonsAppearances.ResolveCaptionButtonAppearance(
                                phaseInfo.MenuId, CaptionButtonAppearanceResolutionPhase.Pressed, ref appearance, ref requestedProps);
                        }
                    }

                    #endregion //Role

                    #region After
                    if (orderInfo.UseStyleAfter)
                    {
                        role.ResolveAppearance(ref appearance, ref requestedProps, AppStyling.RoleState.Pressed);
                    }
                    #endregion //After
                    
                    // Phase Logic
                    if (resolveDefaults)
                        this.ResolveCaptionButtonAppearancePhaseDefaults(ref phaseInfo, ref appearance, ref requestedProps);
                    break;
                case (CaptionButtonAppearanceResolutionPhase.Tool):

                    // When the button draws as active, the role's Active state is resolved first.
                    // It runs if the style is used at either position, so it comes ahead of the
                    // Normal-state sources below.
                    if (phaseInfo.DrawAsActive)
                    {
                        #region Role State

                        // A single Active-state call covers both UseStyleBefore and UseStyleAfter,
                        // so the role is asked once, not twice.
                        if (orderInfo.UseStyleBefore || orderInfo.UseStyleAfter)
                        {
                            role.ResolveAppearance(ref appearance, ref requestedProps, AppStyling.RoleState.Active);
                        }

                        #endregion //Role State
                    }

                    // Phase Logic
                    if (resolveDefaults)
                        this.ResolveCaptionButtonAppearancePhaseDefaults(ref phaseInfo, ref appearance, ref requestedProps);

                    #region Before
                    if (orderInfo.UseStyleBefore)
                    {
                        role.ResolveAppearance(ref appearance, ref requestedProps, AppStyling.RoleState.Normal);
                    }
                    #endregion //Before

                    #region Role
                    // Same maximized-child and default-set selection as the state phases, but with
                    // the Tool entries of each set.
                    if (orderInfo.UseControlInfo)
                    {
                        if (phaseInfo.IsMaximizedMdiChild)
                        {
                            if (this.HasMaximizedMdiChildFormCaptionButtonsAppearances)
                            {
                                this.MaximizedMdiChildFormCaptionButtonsAppearances.ResolveCaptionButtonAppearance(
                                    phaseInfo.MenuId, CaptionButtonAppearanceResolutionPhase.Tool, ref appearance, ref requestedProps);
                            }
                        }
                        else if (this.HasCaptionButtonsAppearances)
                        {
                            this.CaptionButtonsAppearances.ResolveCaptionButtonAppearance(
                                phaseInfo.MenuId, CaptionButtonAppearanceResolutionPhase.Tool, ref appearance, ref requestedProps);
                        }

                        if (this.HasDefaultCaptionButtonsAppearances)
                        {
                            this.DefaultCaptionButtonsAppearances.ResolveCaptionButtonAppearance(
                                phaseInfo.MenuId, CaptionButtonAppearanceResolutionPhase.Tool, ref appearance, ref requestedProps);
                        }

                    }

                    #endregion //Role

                    #region After
                    if (orderInfo.UseStyleAfter)
                    {
                        role.ResolveAppearance(ref appearance, ref requestedProps, AppStyling.RoleState.Normal);
                    }
                    #endregion //After

                    break;
                // ToolOwner has no control-set step. It applies the Normal role state after, then
                // the defaults, then the owner role with background properties held out.
                case (CaptionButtonAppearanceResolutionPhase.ToolOwner):

                    #region After
                    if (orderInfo.UseStyleAfter)
                    {
                        role.ResolveAppearance(ref appearance, ref requestedProps, AppStyling.RoleState.Normal);
                    }
                    #endregion //After

                    // Phase logic
                    if (resolveDefaults)
                        this.ResolveCaptionButtonAppearancePhaseDefaults(ref phaseInfo, ref appearance, ref requestedProps);

                    #region Protective

                    // Logic to block over-riding of background properties
                    // Prevents the menu item's background from being given to the
                    // caption button. Button still picks up border, foreground and
                    // any other non-background properties resolved from previous phases
                    AppearancePropFlags protectiveFlags =
                        requestedProps &
                        (AppearancePropFlags.BackColor |
                            AppearancePropFlags.ImageBackgroundOrigin |
                            AppearancePropFlags.ImageBackgroundStyle |
                            AppearancePropFlags.ImageBackground |
                            AppearancePropFlags.ImageBackgroundAlpha |
                            AppearancePropFlags.BackColorAlpha |
                            AppearancePropFlags.BackColorDisabled |
                            AppearancePropFlags.BackColor2 |
                            AppearancePropFlags.BackColorDisabled2 |
                            AppearancePropFlags.BackGradientStyle |
                            AppearancePropFlags.BackHatchStyle |
                            AppearancePropFlags.BackGradientAlignment |
                            AppearancePropFlags.ImageBackgroundStretchMargins |
                            AppearancePropFlags.ImageBackgroundDisabled);

                    // Background flags are cleared from the request while the owner role resolves.
                    // The owner role cannot fill them, so the caption button keeps them open for
                    // Final. For example, a remaining request of BackColor|ForeColor lets the
                    // owner role fill ForeColor only.
                    requestedProps &= ~protectiveFlags;
                    // The owner role is read in the Normal state at both positions. Both calls are
                    // guarded by a null check, since the phase info may carry no owner role.
                    if (orderInfo.UseStyleBefore &&
                        phaseInfo.OwnerUIRole != null)
                        phaseInfo.OwnerUIRole.ResolveAppearance(ref appearance, ref requestedProps, AppStyling.RoleState.Normal);

                    if (orderInfo.UseStyleAfter &&
                        phaseInfo.OwnerUIRole != null)
                        phaseInfo.OwnerUIRole.ResolveAppearance(ref appearance, ref requestedProps, AppStyling.RoleState.Normal);

                    // Restores only the background flags that were still requested before the
                    // owner step. The Final phase then sees them as unresolved and can fill them
                    // from defaults.
                    requestedProps |= protectiveFlags;
                    #endregion //Protective

                    break;
                // Final consults only the phase defaults. Any properties still unresolved after
                // this stay unset in the appearance.
                case (CaptionButtonAppearanceResolutionPhase.Final):
                    // Phase logic
                    if (resolveDefaults)
                        this.ResolveCaptionButtonAppearancePhaseDefaults(ref phaseInfo, ref appearance, ref requestedProps);
                    break;
            }
            #endregion //Phase Logic
        }

        #endregion //ResolveCaptionButtonAppearance

        #endregion Internal Methods

        #endregion Methods


    }
}
