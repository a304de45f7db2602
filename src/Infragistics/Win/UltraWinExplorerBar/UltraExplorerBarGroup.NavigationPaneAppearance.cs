/*
 * Supplies an explorer bar group's drag and tab-stop behaviour, its accessible objects, and the
 * appearance resolution for the Outlook navigation pane's expansion button and collapsed group
 * area. Each accessible object is built by a virtual factory on first read and cached in a field.
 * The header and overflow button objects are handed out only in the OutlookNavigationPane style.
 * Public resolve methods build a RoleState from the explorer bar's navigation pane expansion
 * manager. A static helper then gathers the resolution order and the group- and control-level
 * settings, and runs hot-track, normal and final passes over one AppearanceData, each pass seeing
 * only the properties still requested.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.ComponentModel;
using Infragistics.Shared;



using Infragistics.Win.Layout;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Runtime;
using Infragistics.Win.UltraWinMaskedEdit;
using Infragistics.Win.Notifications;


namespace Infragistics.Win.UltraWinExplorerBar
{
    /// <summary>
	/// This serializable class represents an individual group displayed on an <see cref="UltraExplorerBar"/> control.
	/// </summary>
	public partial class UltraExplorerBarGroup : Infragistics.Shared.KeyedSubObjectBase, System.Runtime.Serialization.ISerializable, ISelectableItem, INotificationBadgeProvider
    {
        #region Properties

    #region ISelectableItem interface  

    /// <summary>
    /// Dragging a group is allowed only when the group belongs to an explorer bar and, in the
    /// explorer bar style, the resolved column count is one; in every other case the resolved
    /// AllowDrag setting decides.
    /// </summary>
    bool ISelectableItem.IsDraggable 
    {
        get 
        {
            if (this.ExplorerBar == null)
                return false;

            // With more than one column in the explorer bar style, groups can't be dragged
            // whatever AllowDrag says; for example a ColumnCountResolved of 2 returns false here
            // before any settings are read.
            if (this.ExplorerBar.IsExplorerBarStyle && this.ExplorerBar.ColumnCountResolved > 1)
                return false;

            // SettingsResolved is read only after both checks pass, so a group without an explorer
            // bar never reaches it.
            return this.SettingsResolved.AllowDrag;
        }
    }

    bool ISelectableItem.IsTabStop
    {
        get
        {
            // tab stop should be false for group items.
            // we traverse group items with the arrow keys .
            return false;
        }
    }


    #endregion // ISelectableItem interface 
    #endregion //Properties
    
        #region Accessibility related

        /// <summary>
		/// Retrieves the AccessibleObject assigned to the group.
		/// </summary>
		/// <remarks>
		/// <para>For more information, see the <b>OnAccessibilityNotifyClients</b> members for the base controls, <see cref="Control.OnAccessibilityNotifyClients"/>.</para>
		/// </remarks>
		[System.ComponentModel.Browsable( false )]
		
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public AccessibleObject AccessibilityObject
		{
			// The accessible object is created once, on first read, and cached in the
			// accessibilityObject field; later reads return the same instance, so an override of
			// CreateAccessibilityInstance takes effect only for a group whose object hasn't been
			// read yet.
			get
			{
				if (this.accessibilityObject == null)
				{
					this.accessibilityObject = this.CreateAccessibilityInstance();
				}
				return this.accessibilityObject;
			}
		}

		/// <summary>
		/// Creates a new accessibility object for a group instance.
		/// </summary>
		/// <returns>The newly created AccessibleObject.</returns>
		protected virtual internal AccessibleObject CreateAccessibilityInstance()
		{
           // Only the AccessibleObject exposed by the wrapper is returned for the caller to cache;
           // the ExplorerBarGroupAccessibleObject wrapper itself isn't kept in a field here.
           UltraExplorerBarGroup.ExplorerBarGroupAccessibleObject expBarGrpAccBar = new ExplorerBarGroupAccessibleObject(this);

           return expBarGrpAccBar.AccessibleObject;
		}
        /// <summary>
        /// Retrieves the AccessibleObject that offers navigation pane header
        /// </summary>
        /// <remarks>
        /// <para>For more information, see the <b>OnAccessibilityNotifyClients</b> members for the base controls, <see cref="Control.OnAccessibilityNotifyClients"/>.</para>
        /// </remarks>
        [System.ComponentModel.Browsable(false)]

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AccessibleObject NavigationPaneHeaderAccesibleObject
        {
            // Returns null unless the group is attached to an explorer bar whose Style is
            // OutlookNavigationPane and the group is Selected. Once created, the header object
            // stays in its field after the group is deselected, so reselecting the group returns
            // the same instance rather than a new one.
            get
            {
                if (this.ExplorerBar != null)
                {
                    if (this.ExplorerBar.Style == UltraExplorerBarStyle.OutlookNavigationPane && this.Selected)
                    {
                        if (this.navigationPaneHeaderAccesibleObject == null)
                        {
                            // Created through the virtual factory, so a derived group can supply
                            // its own header object before the first read.
                            this.navigationPaneHeaderAccesibleObject = this.CreateNavigationPaneHeaderAccessibilityInstance();
                        }
                        return this.navigationPaneHeaderAccesibleObject;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Creates a new accessibility object for a Navigation pane header instance.
        /// </summary>
        /// <returns>The newly created AccessibleObject.</returns>
        protected virtual internal AccessibleObject CreateNavigationPaneHeaderAccessibilityInstance()
        {

                NavigationPaneHeaderAccessibleObject navigationPaneHeaderAccessibleObject = new NavigationPaneHeaderAccessibleObject(this);


                return navigationPaneHeaderAccessibleObject.AccessibleObject;
        }

        /// <summary>
        /// Retrieves the AccessibleObject that offers navigation pane overflow button
        /// </summary>
        /// <remarks>
        /// <para>For more information, see the <b>OnAccessibilityNotifyClients</b> members for the base controls, <see cref="Control.OnAccessibilityNotifyClients"/>.</para>
        /// </remarks>
        [System.ComponentModel.Browsable(false)]

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AccessibleObject OverflowButtonAccesibleObject
        {
            // Unlike the header object, this one doesn't depend on Selected: any group in an
            // OutlookNavigationPane bar returns it, while other styles and a missing explorer bar
            // give null. It's cached after first creation.
            get
            {
                if (this.ExplorerBar != null)
                {
                    if (this.ExplorerBar.Style == UltraExplorerBarStyle.OutlookNavigationPane)
                    {
                        if (this.overflowButtonAccesibleObject == null)
                        {
                            this.overflowButtonAccesibleObject = this.CreateOverflowButtonAccessibilityInstance();
                        }
                        return this.overflowButtonAccesibleObject;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Creates a new accessibility object for a Navigation pane overflow button instance.
        /// </summary>
        /// <returns>The newly created AccessibleObject.</returns>
        protected virtual internal AccessibleObject CreateOverflowButtonAccessibilityInstance()
        {

            // Builds the overflow button wrapper for this group and hands back only its
            // AccessibleObject.
            NavigationOverFlowButtonAccessibleObject navigationPaneHeaderAccessibleObject = new NavigationOverFlowButtonAccessibleObject(this);


            return navigationPaneHeaderAccessibleObject.AccessibleObject;
        }
        /// <summary>
        /// Lazily created and cached like the other accessible objects, but internal and with no
        /// style or selection check.
        /// </summary>
        internal AccessibleObject EditorAccessibilityObject
        {
            get
            {
                if (this.editorAccessibilityObject == null)
                {
                    this.editorAccessibilityObject = this.CreateEditorAccessibilityInstance();
                }
                return this.editorAccessibilityObject;
            }
        }
        /// <summary>
        /// Creates a new accessibility object for a Item Editor instance.
        /// </summary>
        /// <returns>The newly created AccessibleObject.</returns>
        protected virtual internal AccessibleObject CreateEditorAccessibilityInstance()
        {
           // The group's AccessibilityObject is passed to the editor's factory, so calling this
           // also creates and caches the group's own accessible object if it doesn't exist yet.
           // SettingsResolved.Editor and ExplorerBar.EditorOwner are read directly, so both have
           // to be available when the editor object is first requested.
           return  this.SettingsResolved.Editor.CreateAccessibilityInstance(AccessibilityObject, this.ExplorerBar.EditorOwner, this);
        }



        #endregion //Accessibility related

        #region Appearance Resolution

        #region NavigationPaneExpansionButton

        /// <summary> Resolves the NavigationPaneExpansionButton appearance</summary>
        public void ResolveNavigationPaneExpansionButtonAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {

            // State starts as Normal, so the Normal pass always runs; the expansion manager's
            // ExpansionButtonState is OR'd in, so a hot-tracked or pressed button also gets the
            // hot-track pass and the hot or pressed colors in the Final pass.
            RoleState state = RoleState.Normal;
            UltraExplorerBar explorerBar = this.ExplorerBar;

            if (explorerBar != null)
                state |= explorerBar.NavigationPaneExpansionManager.ExpansionButtonState;

            // Passes this.ExplorerBar, which may be null; the helper then keeps the base
            // NavigationPaneExpansionButton role and the Final pass uses the Default view style.
            ResolveNavigationPaneExpansionButtonAppearanceHelper(ref appearance, ref requestedProps, state, this, this.ExplorerBar);
        }

        /// <summary> Resolves the NavigationPaneExpansionButton appearance</summary>
        public void ResolveNavigationPaneExpansionButtonAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool hotTracking)
        {
            // Only Normal is passed here, so the helper runs the Normal pass and then the Final
            // defaults, and the Final pass picks its idle, non-pressed colors.
            RoleState state = RoleState.Normal;

            ResolveNavigationPaneExpansionButtonAppearanceHelper(ref appearance, ref requestedProps, state, this, this.ExplorerBar);
        }

        /// <summary>
        /// Lets an internal caller supply the full state, for example Normal | HotTracked |
        /// Pressed. If the state lacks Normal, the Normal pass is skipped, and only the hot-track
        /// pass (when flagged) and the Final defaults run.
        /// </summary>
        internal void ResolveNavigationPaneExpansionButtonAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, RoleState state)
        {
            ResolveNavigationPaneExpansionButtonAppearanceHelper(ref appearance, ref requestedProps, state, this, this.ExplorerBar);
        }
        /// <summary> Resolve navigation pane expansion button appearance</summary>
        internal static void ResolveNavigationPaneExpansionButtonAppearanceHelper(ref AppearanceData appearance, ref AppearancePropFlags requestedProps,
            RoleState state, UltraExplorerBarGroup group, UltraExplorerBar explorerBar)
        {
            // The phase method reads roi's UseStyleBefore, UseControlInfo and UseStyleAfter flags
            // to decide whether application style values are merged before the control's
            // appearances, whether those appearances are merged at all, and whether style values
            // are merged after them.
            ResolutionOrderInfo roi = StyleUtils.GetResolutionOrder(explorerBar);

            // Both settings levels tolerate null: a null group or explorer bar just leaves that
            // level out of the appearance loops in the phase method.
            UltraExplorerBarGroupSettings groupLevelGroupSettings = group == null ? null : group.Settings;
            UltraExplorerBarGroupSettings controlLevelGroupSettings = explorerBar == null ? null : explorerBar.GroupSettings;

            // The base role is kept only when there's no explorer bar; otherwise every expanded
            // state other than Expanded maps to the Collapsed role, and Expanded maps to the
            // Expanded role.
            StyleUtils.Role role = StyleUtils.Role.NavigationPaneExpansionButton;
            if (explorerBar != null)
                role = explorerBar.NavigationPaneExpandedState != NavigationPaneExpandedState.Expanded
                    ? StyleUtils.Role.NavigationPaneExpansionButtonCollapsed
                    : StyleUtils.Role.NavigationPaneExpansionButtonExpanded;

            // RoleState.HotTracked.
            if (requestedProps != 0 && (state & RoleState.HotTracked) == RoleState.HotTracked)
                ResolveNavigationPaneExpansionButtonAppearancePhase(NavigationPaneExpansionButtonAppearanceResolutionPhase.HotTrack, ref appearance, ref requestedProps, state, groupLevelGroupSettings, controlLevelGroupSettings, explorerBar, roi, role);

            // RoleState.Normal.
            if (requestedProps != 0 && (state & RoleState.Normal) == RoleState.Normal)
                ResolveNavigationPaneExpansionButtonAppearancePhase(NavigationPaneExpansionButtonAppearanceResolutionPhase.Normal, ref appearance, ref requestedProps, state, groupLevelGroupSettings, controlLevelGroupSettings, explorerBar, roi, role);

            // Final defaults
            if (requestedProps != 0)
                ResolveNavigationPaneExpansionButtonAppearancePhase(NavigationPaneExpansionButtonAppearanceResolutionPhase.Final, ref appearance, ref requestedProps, state, null, null, explorerBar, roi, role);
        }

        /// <summary> Resolves the NavigationPaneExpansionButton appearance</summary>
        internal static void ResolveNavigationPaneExpansionButtonAppearancePhase(NavigationPaneExpansionButtonAppearanceResolutionPhase phase, ref AppearanceData appearance, ref AppearancePropFlags requestedProps,
            RoleState state, UltraExplorerBarGroupSettings groupLevelGroupSettings, UltraExplorerBarGroupSettings controlLevelGroupSettings, UltraExplorerBar explorerBar, ResolutionOrderInfo roi)
        {
            // Forwards with the base NavigationPaneExpansionButton role, not the Expanded or
            // Collapsed variant the helper picks, so callers of this overload get style values for
            // the generic role.
            ResolveNavigationPaneExpansionButtonAppearancePhase(phase, ref appearance, ref requestedProps, state, groupLevelGroupSettings,
                controlLevelGroupSettings, explorerBar, roi, StyleUtils.Role.NavigationPaneExpansionButton);
        }

        /// <summary> Resolves the NavigationPaneExpansionButton appearance</summary>
        internal static void ResolveNavigationPaneExpansionButtonAppearancePhase(NavigationPaneExpansionButtonAppearanceResolutionPhase phase,
            ref AppearanceData appearance, ref AppearancePropFlags requestedProps,
            RoleState state, UltraExplorerBarGroupSettings groupLevelGroupSettings, UltraExplorerBarGroupSettings controlLevelGroupSettings, UltraExplorerBar explorerBar, ResolutionOrderInfo roi,
            StyleUtils.Role role)
        {
            // groupAppearances is reused for each of the four settings sources in the loops below;
            // groupAppearanceState is the style state passed to MergeAppearanceFromApplication and
            // is set per phase.
            UltraExplorerBarGroupAppearances groupAppearances = null;
            RoleState groupAppearanceState = RoleState.Normal;

            // Both flags come from the caller's full state, not from the phase, so the Final pass
            // still sees hot-tracking and pressing.
            bool isHotTracked = (state & RoleState.HotTracked) == RoleState.HotTracked;
            bool isPressed = (state & RoleState.Pressed) == RoleState.Pressed;

            switch (phase)
            {
                #region HotTrack

                case NavigationPaneExpansionButtonAppearanceResolutionPhase.HotTrack:
                    {
                        // The helper checks HotTracked before calling, but direct callers of this
                        // method may not, so the pass does nothing when the state isn't
                        // hot-tracked.
                        if (!isHotTracked)
                            break;

                        groupAppearanceState = RoleState.HotTracked;

                        if (roi.UseStyleBefore)
                        {
                            // RoleState.HotTracked
                            StyleUtils.MergeAppearanceFromApplication(explorerBar, ref appearance, ref requestedProps,
                                role, groupAppearanceState);
                        }

                        if (roi.UseControlInfo)
                        {
                            // Appearances are merged in a fixed order: the group's large, the
                            // group's small, the explorer bar's large, then the explorer bar's
                            // small settings; any that is null or has no hot-track appearance is
                            // skipped.
                            for (int i = 1; i <= 4; i++)
                            {
                                if (i == 1) groupAppearances = groupLevelGroupSettings == null ? null : groupLevelGroupSettings.AppearancesLarge;
                                else if (i == 2) groupAppearances = groupLevelGroupSettings == null ? null : groupLevelGroupSettings.AppearancesSmall;
                                else if (i == 3) groupAppearances = controlLevelGroupSettings == null ? null : controlLevelGroupSettings.AppearancesLarge;
                                else if (i == 4) groupAppearances = controlLevelGroupSettings == null ? null : controlLevelGroupSettings.AppearancesSmall;

                                if (null != groupAppearances && groupAppearances.HasNavigationPaneExpansionButtonHotTrackAppearance)
                                {
                                    // MergeData receives requestedProps by ref, so whatever each
                                    // source leaves requested is what the next source and the
                                    // later passes see.
                                    groupAppearances.NavigationPaneExpansionButtonHotTrackAppearance.MergeData(ref appearance, ref requestedProps);
                                }
                            }
                        }

                        // Style values are merged after the control's own appearances only when
                        // the resolution order asks for it, using the same HotTracked state as the
                        // merge before.
                        if (roi.UseStyleAfter)
                        {
                            // RoleState.HotTracked
                            StyleUtils.MergeAppearanceFromApplication(explorerBar, ref appearance, ref requestedProps,
                                role, groupAppearanceState);
                        }
                        break;
                    }
                #endregion
                #region Normal
                case NavigationPaneExpansionButtonAppearanceResolutionPhase.Normal:

                    // Same layering as the hot-track pass, but with the Normal style state and
                    // each source's plain NavigationPaneExpansionButtonAppearance.
                    groupAppearanceState = RoleState.Normal;

                    if (roi.UseStyleBefore)
                    {
                        // RoleState.Normal
                        StyleUtils.MergeAppearanceFromApplication(explorerBar, ref appearance, ref requestedProps,
                            role, groupAppearanceState);
                    }

                    if (roi.UseControlInfo)
                    {
                        // Same four sources in the same order as the hot-track loop.
                        for (int i = 1; i <= 4; i++)
                        {
                            if (i == 1) groupAppearances = groupLevelGroupSettings == null ? null : groupLevelGroupSettings.AppearancesLarge;
                            else if (i == 2) groupAppearances = groupLevelGroupSettings == null ? null : groupLevelGroupSettings.AppearancesSmall;
                            else if (i == 3) groupAppearances = controlLevelGroupSettings == null ? null : controlLevelGroupSettings.AppearancesLarge;
                            else if (i == 4) groupAppearances = controlLevelGroupSettings == null ? null : controlLevelGroupSettings.AppearancesSmall;

                            if (null != groupAppearances && groupAppearances.HasNavigationPaneExpansionButtonAppearance)
                            {
                                groupAppearances.NavigationPaneExpansionButtonAppearance.MergeData(ref appearance, ref requestedProps);
                            }
                        }
                    }

                    if (roi.UseStyleAfter)
                    {
                        // RoleState.Normal
                        StyleUtils.MergeAppearanceFromApplication(explorerBar, ref appearance, ref requestedProps,
                            role, groupAppearanceState);
                    }
                    break;
                #endregion
                #region Final

                case NavigationPaneExpansionButtonAppearanceResolutionPhase.Final:
                    {
                        // The Final pass fills in built-in defaults one property at a time, for
                        // each flag still requested and not already set in appearance; the helper
                        // gives it null settings because only the view style and state matter
                        // here.
                        AppearancePropFlags resolveProps = AppearancePropFlags.BackColor;

                        UltraExplorerBarViewStyle viewStyle = explorerBar != null ? explorerBar.ViewStyleResolved : UltraExplorerBarViewStyle.Default;

                        MicrosoftColorTable activeColorTable = null;

                        // Only Office2003, VisualStudio2005 and Office2007 have a color table;
                        // every other view style, Default included, leaves it null and falls
                        // through to the system or XP colors below.
                        switch (viewStyle)
                        {
                            case UltraExplorerBarViewStyle.Office2003:
                                activeColorTable = Office2003ColorTable.Colors;
                                break;
                            case UltraExplorerBarViewStyle.VisualStudio2005:
                                activeColorTable = VisualStudio2005ColorTable.Colors;
                                break;
                            case UltraExplorerBarViewStyle.Office2007:
                                activeColorTable = Office2007ColorTable.Colors;
                                break;
                        }

                        resolveProps = AppearancePropFlags.BackColor;
                        // A property is defaulted only if it's both still requested and not yet
                        // set; when it's already set, its flag is left in requestedProps
                        // untouched.
                        if ((requestedProps & resolveProps) == resolveProps)
                        {
                            if (!appearance.HasPropertyBeenSet(resolveProps))
                            {
                                Color color = Color.Empty;

                                if (null != activeColorTable)
                                {
                                    // Pressed wins over hot-tracked: HotTracked | Pressed with the
                                    // Office2007 table gives
                                    // OutlookNavPaneExpansionButtonPressedGradientDark, HotTracked
                                    // alone gives OutlookNavPaneExpansionButtonHotGradientLight,
                                    // and an idle button gets Color.Transparent.
                                    if (isPressed || isHotTracked)
                                    {
                                        color = isPressed
                                            ? activeColorTable.OutlookNavPaneExpansionButtonPressedGradientDark
                                            : activeColorTable.OutlookNavPaneExpansionButtonHotGradientLight;
                                    }
                                    else
                                    {
                                        color = Color.Transparent;
                                    }
                                }
                                else if (viewStyle == UltraExplorerBarViewStyle.Office2000)
                                {
                                    color = SystemColors.Control;
                                }
                                else
                                {
                                    // Any view style other than Office2000 and the three table
                                    // styles takes XPItemColor values, again checking pressed
                                    // before hot-tracked and falling back to ToolBar when idle.
                                    color = isPressed ? XPItemColor.HighlightMouseDown : (isHotTracked ? XPItemColor.HighlightMouseOver : XPItemColor.ToolBar);
                                }

                                // After the color is set, the BackColor bit is masked out of
                                // requestedProps through long casts, so later checks and the
                                // caller see it as resolved.
                                appearance.BackColor = color;
                                //	Remove the property flag
                                requestedProps = (AppearancePropFlags)((long)requestedProps & ~(long)resolveProps);
                            }
                        }

                        resolveProps = AppearancePropFlags.BackColor2;
                        if ((requestedProps & resolveProps) == resolveProps)
                        {
                            if (!appearance.HasPropertyBeenSet(resolveProps))
                            {
                                Color color = Color.Empty;

                                if (null != activeColorTable)
                                {
                                    if (isPressed || isHotTracked)
                                    {
                                        // The gradient ends mirror BackColor: pressed runs from
                                        // the dark to the light pressed color, while hot-tracked
                                        // runs from the light to the dark hot color.
                                        color = isPressed
                                            ? activeColorTable.OutlookNavPaneExpansionButtonPressedGradientLight
                                            : activeColorTable.OutlookNavPaneExpansionButtonHotGradientDark;
                                    }
                                    else
                                    {
                                        color = Color.Transparent;
                                    }
                                }
                                else
                                {
                                    // Without a color table BackColor2 is set to Color.Empty, yet
                                    // it still counts as resolved and its flag is cleared.
                                    color = Color.Empty;
                                }

                                appearance.BackColor2 = color;
                                //	Remove the property flag
                                requestedProps = (AppearancePropFlags)((long)requestedProps & ~(long)resolveProps);
                            }
                        }

                        resolveProps = AppearancePropFlags.BackGradientStyle;
                        if ((requestedProps & resolveProps) == resolveProps)
                        {
                            if (!appearance.HasPropertyBeenSet(resolveProps))
                            {
                                if (null != activeColorTable)
                                {
                                    // VerticalBump is used while hot or pressed and a plain
                                    // Vertical gradient otherwise; for an idle button both ends
                                    // are Transparent under a table.
                                    appearance.BackGradientStyle = (isHotTracked || isPressed)
                                        ? GradientStyle.VerticalBump
                                        : GradientStyle.Vertical;
                                }
                                else
                                {
                                    // With no color table there's no gradient, so only the
                                    // Office2000 or XP BackColor chosen above applies.
                                    appearance.BackGradientStyle = GradientStyle.None;
                                }

                                //	Remove the property flag
                                requestedProps = (AppearancePropFlags)((long)requestedProps & ~(long)resolveProps);
                            }
                        }

                        resolveProps = AppearancePropFlags.ForeColor;
                        if ((requestedProps & resolveProps) == resolveProps)
                        {
                            if (!appearance.HasPropertyBeenSet(resolveProps))
                            {
                                if (null != activeColorTable)
                                {
                                    // ForeColor comes from the active table; styles without one
                                    // use SystemColors.WindowText.
                                    appearance.ForeColor = activeColorTable.OutlookNavPaneExpansionButtonForeColor;
                                }
                                else
                                {
                                    appearance.ForeColor = SystemColors.WindowText;
                                }

                                //	Remove the property flag
                                requestedProps = (AppearancePropFlags)((long)requestedProps & ~(long)resolveProps);
                            }
                        }

                        resolveProps = AppearancePropFlags.ForeColorDisabled;
                        if ((requestedProps & resolveProps) == resolveProps)
                        {
                            if (!appearance.HasPropertyBeenSet(resolveProps))
                            {
                                // This and the disabled back colors, cursor and alpha below don't
                                // depend on view style or state.
                                appearance.ForeColorDisabled = SystemColors.GrayText;

                                //	Remove the property flag
                                requestedProps = (AppearancePropFlags)((long)requestedProps & ~(long)resolveProps);
                            }
                        }

                        resolveProps = AppearancePropFlags.BackColorDisabled;
                        if ((requestedProps & resolveProps) == resolveProps)
                        {
                            if (!appearance.HasPropertyBeenSet(resolveProps))
                            {
                                appearance.BackColorDisabled = Color.Transparent;

                                //	Remove the property flag
                                requestedProps = (AppearancePropFlags)((long)requestedProps & ~(long)resolveProps);
                            }
                        }

                        resolveProps = AppearancePropFlags.BackColorDisabled2;
                        if ((requestedProps & resolveProps) == resolveProps)
                        {
                            if (!appearance.HasPropertyBeenSet(resolveProps))
                            {
                                appearance.BackColorDisabled2 = Color.Transparent;

                                //	Remove the property flag
                                requestedProps = (AppearancePropFlags)((long)requestedProps & ~(long)resolveProps);
                            }
                        }

                        resolveProps = AppearancePropFlags.Cursor;
                        if ((requestedProps & resolveProps) == resolveProps)
                        {
                            if (!appearance.HasPropertyBeenSet(resolveProps))
                            {
                                // The hand cursor is the default over the button whenever no
                                // earlier pass set one.
                                appearance.Cursor = System.Windows.Forms.Cursors.Hand;

                                //	Remove the property flag
                                requestedProps = (AppearancePropFlags)((long)requestedProps & ~(long)resolveProps);
                            }
                        }

                        resolveProps = AppearancePropFlags.ThemedElementAlpha;
                        if ((requestedProps & resolveProps) == resolveProps)
                        {
                            if (!appearance.HasPropertyBeenSet(resolveProps))
                            {
                                // ThemedElementAlpha defaults to Transparent, set like the others
                                // only when still requested and unset.
                                appearance.ThemedElementAlpha = Alpha.Transparent;

                                //	Remove the property flag
                                requestedProps = (AppearancePropFlags)((long)requestedProps & ~(long)resolveProps);
                            }
                        }

                    }
                    break;
                #endregion
            }

        }

        #region NavigationPaneCollapsedGroupArea

        /// <summary> Resolves the NavigationPaneCollapsedGroupArea appearance</summary>
        public void ResolveNavigationPaneCollapsedGroupAreaAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // Same pattern as the expansion button: Normal is always included, and the manager's
            // CollapsedGroupAreaState is OR'd in.
            RoleState state = RoleState.Normal;
            UltraExplorerBar explorerBar = this.ExplorerBar;

            if (explorerBar != null)
                state |= explorerBar.NavigationPaneExpansionManager.CollapsedGroupAreaState;

            ResolveNavigationPaneCollapsedGroupAreaAppearanceHelper(ref appearance, ref requestedProps, state, this, this.ExplorerBar);
        }

        /// <summary> Resolves the NavigationPaneCollapsedGroupArea appearance</summary>
        public void ResolveNavigationPaneCollapsedGroupAreaAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool hotTracking)
        {
            // Normal is always included; the hot-track pass also runs when hotTracking is true.
            RoleState state = hotTracking ? (RoleState.Normal | RoleState.HotTracked) : RoleState.Normal;

            ResolveNavigationPaneCollapsedGroupAreaAppearanceHelper(ref appearance, ref requestedProps, state, this, this.ExplorerBar);
        }

        /// <summary>
        /// Internal entry point that takes the full state directly, so a state without Normal skips
        /// the Normal pass.
        /// </summary>
        internal void ResolveNavigationPaneCollapsedGroupAreaAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, RoleState state)
        {
            ResolveNavigationPaneCollapsedGroupAreaAppearanceHelper(ref appearance, ref requestedProps, state, this, this.ExplorerBar);
        }

        #region CollapsedGroupAreaAppearance related

        /// <summary>
        /// Runs the same three passes in the same order as the expansion button helper and reuses
        /// its phase enum, but passes no role. Each pass runs only while requestedProps is nonzero,
        /// and the Final pass again gets null settings.
        /// </summary>
        internal static void ResolveNavigationPaneCollapsedGroupAreaAppearanceHelper(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, RoleState state,
            UltraExplorerBarGroup group, UltraExplorerBar explorerBar)
        {
            ResolutionOrderInfo roi = StyleUtils.GetResolutionOrder(explorerBar);
            UltraExplorerBarGroupSettings groupLevelGroupSettings = group == null ? null : group.Settings;
            UltraExplorerBarGroupSettings controlLevelGroupSettings = explorerBar == null ? null : explorerBar.GroupSettings;

            // RoleState.HotTracked.
            if (requestedProps != 0 && (state & RoleState.HotTracked) == RoleState.HotTracked)
                ResolveNavigationPaneCollapsedGroupAreaAppearancePhase(NavigationPaneExpansionButtonAppearanceResolutionPhase.HotTrack, ref appearance, ref requestedProps, state, groupLevelGroupSettings, controlLevelGroupSettings, explorerBar, roi);

            // RoleState.Normal.
            if (requestedProps != 0 && (state & RoleState.Normal) == RoleState.Normal)
                ResolveNavigationPaneCollapsedGroupAreaAppearancePhase(NavigationPaneExpansionButtonAppearanceResolutionPhase.Normal, ref appearance, ref requestedProps, state, groupLevelGroupSettings, controlLevelGroupSettings, explorerBar, roi);

            // Final defaults
            if (requestedProps != 0)
                ResolveNavigationPaneCollapsedGroupAreaAppearancePhase(NavigationPaneExpansionButtonAppearanceResolutionPhase.Final, ref appearance, ref requestedProps, state, null, null, explorerBar, roi);
        }



        #endregion // CollapsedGroupAreaAppearance related

        #endregion
        #endregion
        #endregion // AppearanceResolution
	}
}
