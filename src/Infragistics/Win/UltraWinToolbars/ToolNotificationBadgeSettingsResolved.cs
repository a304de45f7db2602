/*
 * Resolves the effective notification badge settings for a toolbar tool by layering values set on
 * the tool over inherited ones. Visibility, display area, display position, shadow and the tool
 * step of border style check the tool's instance props, then its shared props, and only when both
 * report Default call the base resolver starting at the tool's parent owner. When the provider is
 * not a ToolBase, resolution starts from the provider's own badge owner instead. Border style also
 * follows the component role's resolution order, placing app-style role values before or after the
 * tool chain. Appearances are merged into flag-driven AppearanceData, choosing size-specific tool
 * appearances by whether the tool uses large images.
 */
using Infragistics.Win.Notifications;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// Resolved badge settings for a toolbar tool. Every override reads through OwnerTool, so
    /// settings come from the underlying tool when one exists.
    /// </summary>
    public class ToolNotificationBadgeSettingsResolved : NotificationBadgeSettingsResolved
    {
        // used to get overwritten member props from the tool
        private ToolBase ownerTool;
        /// <summary>
        /// Yields the provider tool's UnderlyingTool when it is non-null, otherwise the provider
        /// tool itself. It is null only when the provider is not a ToolBase, which is the test
        /// every override uses to choose between tool-based and provider-based resolution.
        /// </summary>
        private ToolBase OwnerTool 
        {
            get
            {
                ToolBase ownerTool = this.ownerTool;

                if (ownerTool != null)
                {
                    ToolBase underlyingTool = ownerTool.UnderlyingTool;

                    if (underlyingTool != null)
                        ownerTool = underlyingTool;
                }
                return ownerTool;
            }
        }
        
        /// <summary>
        /// Kept for the non-tool path, which uses NotificationBadgeOwner, and for the ComponentRole
        /// that sets the border style resolution order.
        /// </summary>
        INotificationBadgeProvider provider;

        /// <summary>
        /// The provider doubles as the owner tool when it is a ToolBase. Otherwise ownerTool stays
        /// null and each override falls back to the provider's badge owner or to base behaviour.
        /// </summary>
        public ToolNotificationBadgeSettingsResolved(INotificationBadgeProvider provider)
            : base(provider)
        {
            this.provider = provider;
            this.ownerTool = provider as ToolBase;
            this.DefaultUIRoleName = "ToolNotificationBadge";
        }

        /// <summary>
        /// Instance props win over shared props, and a Default value at either level passes on to
        /// the next. For example, instance Default and shared set to a concrete value returns the
        /// shared value without consulting the parent chain.
        /// </summary>
        public override NotificationBadgeVisibility Visibility
        {
            get
            {
                if (this.OwnerTool != null)
                {
                    if (this.OwnerTool.HasInstanceProps &&
                        this.OwnerTool.InstanceProps.HasNotificationBadgeSettings &&
                        this.OwnerTool.InstanceProps.NotificationBadgeSettings.Visibility != NotificationBadgeVisibility.Default)
                        return this.OwnerTool.InstanceProps.NotificationBadgeSettings.Visibility;

                    if (this.OwnerTool.HasSharedProps &&
                        this.OwnerTool.SharedProps.HasNotificationBadgeSettings &&
                        this.OwnerTool.SharedProps.NotificationBadgeSettings.Visibility != NotificationBadgeVisibility.Default)
                        return this.OwnerTool.SharedProps.NotificationBadgeSettings.Visibility;

                    // The inherited chain starts at the Parent of the ownerTool field, the
                    // provider tool itself, while the two checks above read OwnerTool.
                    return this.ResolveVisibility(((INotificationBadgeSettingsOwner)this.ownerTool).Parent);
                }
                return this.ResolveVisibility(provider.NotificationBadgeOwner);
            }
        }

        /// <summary>
        /// Resolution runs in up to three steps, and each later step runs only while the result is
        /// still Default. Example: UseStyleBefore is set but the role gives Default, UseControlInfo
        /// is set and the tool's shared settings give a concrete style. That style is returned, and
        /// the UIRole-after check and DefaultBorderStyle are skipped.
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                if (this.OwnerTool != null)
                {
                    // we have to resolve the BorderStyle relative to the Control and resolution
                    // order of the ComponentRole
                    UIRole uiRole = this.UIRole;
                    ComponentRole componentRole = this.provider.ComponentRole;
                    // The order info decides whether app-style role values take precedence over
                    // values from the tool and its parents, or only fill in after them.
                    ResolutionOrderInfo resolutionOrder = componentRole.GetResolutionOrderInfo();

                    UIElementBorderStyle borderStyle = UIElementBorderStyle.Default;

                    // check in the applicable UIRole before
                    if (resolutionOrder.UseStyleBefore)
                        borderStyle = uiRole.BorderStyle;

                    // then check in the Tool if need be
                    if (resolutionOrder.UseControlInfo && borderStyle == UIElementBorderStyle.Default)
                        borderStyle = this.ResolveBorderStyleForTool();

                    // then check in the applicable UIRole after
                    if (resolutionOrder.UseStyleAfter && borderStyle == UIElementBorderStyle.Default)
                        borderStyle = uiRole.BorderStyle;

                    // if not found default to DefaultBorderStyle
                    if (borderStyle == UIElementBorderStyle.Default)
                        borderStyle = this.DefaultBorderStyle;

                    return borderStyle;
                }
                // Without an owner tool there is no tool level to interleave, so the base
                // resolution is used unchanged.
                return base.BorderStyle;
            }
        }

        /// <summary>
        /// Same instance, then shared, then parent-chain order as Visibility, applied to the
        /// preferred display area.
        /// </summary>
        public override DisplayArea PreferredDisplayArea
        {
            get
            {
                if (this.OwnerTool != null)
                {
                    if (this.OwnerTool.HasInstanceProps &&
                        this.OwnerTool.InstanceProps.HasNotificationBadgeSettings &&
                        this.OwnerTool.InstanceProps.NotificationBadgeSettings.PreferredDisplayArea != DisplayArea.Default)
                        return this.OwnerTool.InstanceProps.NotificationBadgeSettings.PreferredDisplayArea;

                    if (this.OwnerTool.HasSharedProps &&
                        this.OwnerTool.SharedProps.HasNotificationBadgeSettings &&
                        this.OwnerTool.SharedProps.NotificationBadgeSettings.PreferredDisplayArea != DisplayArea.Default)
                        return this.OwnerTool.SharedProps.NotificationBadgeSettings.PreferredDisplayArea;

                    return this.ResolvePreferredDisplayArea(((INotificationBadgeSettingsOwner)this.ownerTool).Parent);
                }
                return this.ResolvePreferredDisplayArea(provider.NotificationBadgeOwner);
            }
        }

        /// <summary>
        /// Same layered resolution as Visibility, applied to the badge's preferred position within
        /// the display area.
        /// </summary>
        public override DisplayPosition PreferredDisplayPosition
        {
            get
            {
                if (this.OwnerTool != null)
                {
                    if (this.OwnerTool.HasInstanceProps &&
                        this.OwnerTool.InstanceProps.HasNotificationBadgeSettings &&
                        this.OwnerTool.InstanceProps.NotificationBadgeSettings.PreferredDisplayPosition != DisplayPosition.Default)
                        return this.OwnerTool.InstanceProps.NotificationBadgeSettings.PreferredDisplayPosition;

                    if (this.OwnerTool.HasSharedProps &&
                        this.OwnerTool.SharedProps.HasNotificationBadgeSettings &&
                        this.OwnerTool.SharedProps.NotificationBadgeSettings.PreferredDisplayPosition != DisplayPosition.Default)
                        return this.OwnerTool.SharedProps.NotificationBadgeSettings.PreferredDisplayPosition;

                    return this.ResolvePreferredDisplayPosition(((INotificationBadgeSettingsOwner)this.ownerTool).Parent);
                }
                return this.ResolvePreferredDisplayPosition(provider.NotificationBadgeOwner);
            }
        }

        /// <summary>
        /// Same layered resolution as Visibility, for the shadow setting. A
        /// DefaultableBoolean.Default value at a level defers to the next level.
        /// </summary>
        public override DefaultableBoolean DisplayShadow
        {
            get
            {
                if (this.OwnerTool != null)
                {
                    if (this.OwnerTool.HasInstanceProps &&
                        this.OwnerTool.InstanceProps.HasNotificationBadgeSettings &&
                        this.OwnerTool.InstanceProps.NotificationBadgeSettings.DisplayShadow != DefaultableBoolean.Default)
                        return this.OwnerTool.InstanceProps.NotificationBadgeSettings.DisplayShadow;

                    if (this.OwnerTool.HasSharedProps &&
                        this.OwnerTool.SharedProps.HasNotificationBadgeSettings &&
                        this.OwnerTool.SharedProps.NotificationBadgeSettings.DisplayShadow != DefaultableBoolean.Default)
                        return this.OwnerTool.SharedProps.NotificationBadgeSettings.DisplayShadow;

                    return this.ResolveDisplayShadow(((INotificationBadgeSettingsOwner)this.ownerTool).Parent);
                }
                return this.ResolveDisplayShadow(provider.NotificationBadgeOwner);
            }
        }

        /// <summary>
        /// The base class calls this once per owner in its owner chain. A null owner contributes
        /// nothing.
        /// </summary>
        protected override void ResolveAppearanceForOwner(INotificationBadgeSettingsOwner owner, ref AppearanceData target, ref AppearancePropFlags flags)
        {
            if (owner == null)
                return;

            ToolBase tool = this.OwnerTool;
            // When the owner is the tool itself, only its instance and shared settings are merged
            // and the base merge for this owner is not called.
            if (tool == owner)
            {
                // Instance settings are merged first. As MergeDefaultAppearance shows, a resolved
                // property has its flag cleared, so later merges only fill what instance settings
                // left unset.
                if (tool.HasInstanceProps && tool.InstanceProps.HasNotificationBadgeSettings)
                    this.ResolveToolAppearance(tool.InstanceProps.NotificationBadgeSettings, ref target, ref flags);

                if (tool.HasSharedProps && tool.SharedProps.HasNotificationBadgeSettings)
                    this.ResolveToolAppearance(tool.SharedProps.NotificationBadgeSettings, ref target, ref flags);
            }
            else
            {
                // A non-tool owner's settings are cast to ToolNotificationBadgeSettings so their
                // large and small appearances can be merged before the base merge for that owner.
                this.ResolveToolAppearance((ToolNotificationBadgeSettings)owner.NotificationBadgeSettings, ref target, ref flags);
                base.ResolveAppearanceForOwner(owner, ref target, ref flags);
            }
        }

        /// <summary>
        /// Applies tool-specific defaults to any properties still flagged as unresolved, before the
        /// base defaults run.
        /// </summary>
        protected override void MergeDefaultAppearance(ref AppearanceData target, ref AppearancePropFlags flags)
        {
            // For Tools that do not support large, default to a 6 point font
            if (flags.HasFlag(AppearancePropFlags.FontSize))
            {
                ToolBase tool = this.OwnerTool;
                // A null tool is treated like a tool without large images, so it also gets the
                // 6-point default.
                if (tool == null || !tool.UseLargeImages)
                {
                    target.FontData.SizeInPoints = 6F;
                    // Clearing the flag marks font size as resolved, so the base merge does not
                    // replace the 6-point size with its own default.
                    flags &= ~AppearancePropFlags.FontSize;
                }
            }
            base.MergeDefaultAppearance(ref target, ref flags);
        }

        /// <summary>
        /// Without a tool this returns WholeArea. A tool without large images returns TextArea if
        /// it is an EditorToolBase and WholeArea otherwise, and only large-image tools use the base
        /// value. The setter stores into the base, so an assigned value is only observed for
        /// large-image tools.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public override DisplayArea DefaultPreferredDisplayArea
        {
            get
            {
                ToolBase tool = this.OwnerTool;
                if (tool == null)
                    return DisplayArea.WholeArea;

                // For Tools that do not support large, editor tools default to TextArea
                if (!tool.UseLargeImages)
                {
                    if (tool is EditorToolBase)
                        return DisplayArea.TextArea;
                    else
                        return DisplayArea.WholeArea;
                }
                else
                    return base.DefaultPreferredDisplayArea;
            }
            set
            {
                base.DefaultPreferredDisplayArea = value;
            }
        }

        /// <summary>
        /// Does nothing unless the settings exist and have at least one of the three appearances.
        /// </summary>
        private void ResolveToolAppearance(ToolNotificationBadgeSettings toolSettings, ref AppearanceData resolvedData, ref AppearancePropFlags flags)
        {
            if (toolSettings != null && (toolSettings.HasAppearanceLarge || toolSettings.HasAppearanceSmall || toolSettings.HasAppearance))
            {
                ToolBase tool = this.OwnerTool;
                if (tool != null)
                {
                    // Size-specific appearances merge before the general Appearance, so they take
                    // precedence. Large-image tools also merge Small as a fallback for properties
                    // Large leaves unset, while other tools use only Small.
                    if (tool.UseLargeImages)
                    {
                        if (toolSettings.HasAppearanceLarge)
                            toolSettings.AppearanceLarge.MergeData(ref resolvedData, ref flags);
                        if (toolSettings.HasAppearanceSmall)
                            toolSettings.AppearanceSmall.MergeData(ref resolvedData, ref flags);
                    }
                    else if (toolSettings.HasAppearanceSmall)
                        toolSettings.AppearanceSmall.MergeData(ref resolvedData, ref flags);
                }
                // The general appearance merges last and for any tool state, including when
                // OwnerTool is null. At that point it can only fill properties still flagged.
                toolSettings.Appearance.MergeData(ref resolvedData, ref flags);
            }
        }

        /// <summary>
        /// Provides the tool step of BorderStyle: instance props, then shared props, then the
        /// parent chain. BorderStyle only calls it when OwnerTool is non-null.
        /// </summary>
        private UIElementBorderStyle ResolveBorderStyleForTool()
        {
            if (this.OwnerTool != null)
            {
                if (this.OwnerTool.HasInstanceProps &&
                    this.OwnerTool.InstanceProps.HasNotificationBadgeSettings &&
                    this.OwnerTool.InstanceProps.NotificationBadgeSettings.BorderStyle != UIElementBorderStyle.Default)
                    return this.OwnerTool.InstanceProps.NotificationBadgeSettings.BorderStyle;

                if (this.OwnerTool.HasSharedProps &&
                    this.OwnerTool.SharedProps.HasNotificationBadgeSettings &&
                    this.OwnerTool.SharedProps.NotificationBadgeSettings.BorderStyle != UIElementBorderStyle.Default)
                    return this.OwnerTool.SharedProps.NotificationBadgeSettings.BorderStyle;
            }
            // The fallback walks from the provider tool's Parent, matching the parent-chain start
            // used by the other resolved properties.
            return this.ResolveBorderStyle(((INotificationBadgeSettingsOwner)this.ownerTool).Parent);
        }
    }

}
