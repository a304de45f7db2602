using System;
using System.Drawing;
using System.Linq;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.Notifications
{
    // Turned off obsolete warnings.
    #pragma warning disable 0618

    /// <summary>
    /// Encapsulates a class used to resolve the settings NotificationBadgeSettings through the hierarchy.
    /// </summary>
    public class NotificationBadgeSettingsResolved : IDisposable
    {
        private INotificationBadgeProvider provider = null;

        /// <summary>
        /// Starts empty. The UIRole property replaces it on first use once a ComponentRole exists.
        /// </summary>
        private UIRoleCache roleCache = new UIRoleCache();
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="provider">The provider for the badge.</param>
        public NotificationBadgeSettingsResolved(INotificationBadgeProvider provider)
        {
            // The provider must stay non-null until Dispose. Every resolving property dereferences
            // it without a null check.
            this.provider = provider;

            // set the default values
            this.DefaultBorderStyle = UIElementBorderStyle.Rounded3;
            // These values are the final fallback used when no owner in the chain and no style
            // role supplies a non-Default value.
            this.DefaultPreferredDisplayArea = DisplayArea.IconArea;
            this.DefaultPreferredDisplayPosition = DisplayPosition.TopRight;
            this.DefaultDisplayShadow = DefaultableBoolean.False;
            this.DefaultVisibility = NotificationBadgeVisibility.NonNullOrEmpty;

            // Read only when the role cache is first filled. Changing it later does not affect an
            // already cached role.
            this.DefaultUIRoleName = "NotificationBadge";
        }

        #region Public Properties

        /// <summary>
        /// Indicates the <b>PreferredDisplayPosition</b> for the notification badge
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// <b>PreferredDisplayPosition</b> is of type <see cref="DisplayPosition"/>. If <b>PreferredDisplayArea</b> is set to Default, then this property is ignored.
        /// <br/>
        /// For further details on the <b>DisplayPosition</b> property see <see cref="DisplayPosition"/> enumeration.</para>
        /// </remarks>
        /// <seealso cref="DisplayPosition"/>
        /// <seealso cref="PreferredDisplayArea"/>
        public virtual DisplayPosition PreferredDisplayPosition
        {
            get
            {
                // Resolution starts at the provider's owner and walks up through Parent until a
                // non-Default value is found or the chain runs out.
                return this.ResolvePreferredDisplayPosition(provider.NotificationBadgeOwner);
            }
        }

        /// <summary>
        /// Indicates the <b>PreferredDisplayArea</b> for the notification badge
        /// </summary>
        /// <seealso cref="PreferredDisplayPosition"/>
        public virtual DisplayArea PreferredDisplayArea
        {
            get
            {
                return this.ResolvePreferredDisplayArea(provider.NotificationBadgeOwner);
            }
        }

        /// <summary>
        /// Indicates the visibility of the notification badge.
        /// </summary>
        public virtual NotificationBadgeVisibility Visibility
        {
            get
            {
                return this.ResolveVisibility(provider.NotificationBadgeOwner);
            }
        }

        /// <summary>
        /// Indicates whether the shadow should be displayed.
        /// </summary>
        public virtual DefaultableBoolean DisplayShadow
        {
            get
            {
                DefaultableBoolean shadow = this.ResolveDisplayShadow(provider.NotificationBadgeOwner);

                return shadow;
            }
        }

        /// <summary>
        /// Indicates the border style of the notification badge.
        /// </summary>
        public virtual UIElementBorderStyle BorderStyle
        {
            get
            {
                UIRole role = this.UIRole;
                ComponentRole cr = this.provider.ComponentRole;

                // Without a ComponentRole, only owner settings are consulted, so UIRole is null
                // here but is never dereferenced.
                Infragistics.Win.AppStyling.ResolutionOrderInfo resolutionInfo = cr == null
                    ? ResolutionOrderInfo.ControlOnly
                    : cr.GetResolutionOrderInfo();

                // Order of precedence: a style role that comes before control settings, then the
                // owner chain, then a style role that comes after, then DefaultBorderStyle. The
                // first non-Default value wins.
                UIElementBorderStyle runningResult = UIElementBorderStyle.Default;

                if (resolutionInfo.UseStyleBefore)
                    runningResult = role.BorderStyle;

                if (resolutionInfo.UseControlInfo && runningResult == UIElementBorderStyle.Default)
                    runningResult = this.ResolveBorderStyle(provider.NotificationBadgeOwner);

  
                if (resolutionInfo.UseStyleAfter && runningResult == UIElementBorderStyle.Default)
                    runningResult = role.BorderStyle;

                // Ensures that Default is never returned. For example, if neither the role nor any
                // owner sets a style, the result is Rounded3.
                if (runningResult == UIElementBorderStyle.Default)
                    runningResult = this.DefaultBorderStyle;

                return runningResult;
            }
        }

        /// <summary>
        /// Gets the provider for the objects owner.
        /// </summary>
        /// <value>The provider instance.</value>
        protected internal INotificationBadgeProvider Provider
        {
            get { return this.provider; }
        }

        #endregion Public Properties

        #region Public Properties With AppStyling

        /// <summary>
        /// Returns or sets the default value for <see cref="BorderStyle"/> when it not otherwise resolved through the hierarchy or app-style.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public virtual UIElementBorderStyle DefaultBorderStyle { get; set; }

        /// <summary>
        /// Returns or sets the default value for <see cref="PreferredDisplayArea"/> when it not otherwise resolved through the hierarchy or app-style.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public virtual DisplayArea DefaultPreferredDisplayArea { get; set; }

        /// <summary>
        /// Returns or sets the default value for <see cref="PreferredDisplayPosition"/> when it not otherwise resolved through the hierarchy or app-style.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public virtual DisplayPosition DefaultPreferredDisplayPosition { get; set; }

        /// <summary>
        /// Returns or sets the default value for <see cref="DisplayShadow"/> when it not otherwise resolved through the hierarchy or app-style.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public virtual DefaultableBoolean DefaultDisplayShadow { get; set; }

        /// <summary>
        /// Returns or sets the default value for <see cref="Visibility"/> when it not otherwise resolved through the hierarchy or app-style.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public virtual NotificationBadgeVisibility DefaultVisibility { get; set; }


        #region UIRole Stuff

        /// <summary>
        /// Returns or sets the role name used when resolving the role.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public virtual string DefaultUIRoleName
        {
            get;
            set;
        }

        /// <summary>
        /// Returns the UIRole returned from the provider.
        /// </summary>
        protected internal virtual UIRole UIRole
        {
            get
            {
                // The role is resolved only once, after a ComponentRole appears. A null
                // ComponentRole is not cached, so it is checked again on each call.
                if (this.roleCache.IsEmpty)
                {
                    ComponentRole componentRole = this.provider.ComponentRole;

                    if (componentRole == null)
                        return null;

                    this.roleCache = new UIRoleCache(this.provider.ComponentRole, this.DefaultUIRoleName);
                }

                return this.roleCache.Role;
            }
        }
        #endregion // UIRole Stuff

        #endregion Public Properties With AppStyling

        #region Public Methods

        /// <summary>
        /// Resolves the appearance property flags and values.
        /// </summary>
        /// <param name="target">The target appearance data to which the resolved values will be merged.</param>
        /// <param name="flags">Specifies the properties to be resolved.</param>
        /// <remarks>When a property is successfully resolved, the flag is reset.</remarks>
        public virtual void ResolveAppearance(ref AppearanceData target, ref AppearancePropFlags flags)
        {
            UIRole role = this.UIRole;

            Infragistics.Win.AppStyling.ComponentRole cr = this.provider.ComponentRole;

            Infragistics.Win.AppStyling.ResolutionOrderInfo resolutionInfo = cr == null
                ? ResolutionOrderInfo.ControlOnly
                : cr.GetResolutionOrderInfo();

            // UIRole can be null only when ComponentRole is null, which gives ControlOnly, so this
            // role call and the one below are not reached with a null role.
            if (resolutionInfo.UseStyleBefore)
                role.ResolveAppearance(ref target, ref flags, RoleState.Normal);

            // Stops early once every requested flag is cleared. Each owner's MergeData fills only
            // the flags still set, so nearer owners take precedence over their parents.
            if (resolutionInfo.UseControlInfo && flags != 0)
            {
                INotificationBadgeSettingsOwner owner = provider.NotificationBadgeOwner;

                while (owner != null)
                {
                    this.ResolveAppearanceForOwner(owner, ref target, ref flags);

                    if (flags == 0)
                        break;

                    owner = owner.Parent;
                }
            }

            if (resolutionInfo.UseStyleAfter && flags != 0)
                role.ResolveAppearance(ref target, ref flags, RoleState.Normal);


            // Anything still unresolved takes a built-in value. Flags that MergeDefaultAppearance
            // does not handle remain set when this method returns.
            if (flags != 0)
                this.MergeDefaultAppearance(ref target, ref flags);
        }
        #endregion Public Methods

        #region Protected Methods

        #region Appearance

        /// <summary>
        /// Resolves the specified appearance properties from the owner and merges them to the target if the owner's
        /// NotificationBadgeSettings are initialized.
        /// </summary>
        /// <param name="owner">The owning object from which the appearance properties are being resolved.</param>
        /// <param name="target">The object into which the resolved appearance values are being merged.</param>
        /// <param name="flags">The flags that indicate which appearance properties are being resolved.</param>
        protected virtual void ResolveAppearanceForOwner(INotificationBadgeSettingsOwner owner, ref AppearanceData target, ref AppearancePropFlags flags)
        {
            if (owner == null)
                return;

            // Checks HasAppearance before reading Appearance, so resolving never creates an empty
            // holder on an owner.
            if (owner.HasNotificationBadgeSettings && owner.NotificationBadgeSettings.HasAppearance)
                owner.NotificationBadgeSettings.Appearance.MergeData(ref target, ref flags);
        }

        /// <summary>
        /// Merges in the default appearance for all unresolved properties.
        /// </summary>
        /// <param name="target">The object into which the properties are being merged.</param>
        /// <param name="flags">Indicates the properties that need to be resolved.</param>
        protected virtual void MergeDefaultAppearance(ref AppearanceData target, ref AppearancePropFlags flags)
        {
            if (flags.HasFlag(AppearancePropFlags.BackColor))
            {
                target.BackColor = Color.Red;
                flags &= ~AppearancePropFlags.BackColor;
            }
            if (flags.HasFlag(AppearancePropFlags.ForeColor))
            {
                target.ForeColor = Color.White;
                flags &= ~AppearancePropFlags.ForeColor;
            }

            if (flags.HasFlag(AppearancePropFlags.FontBold))
            {
                target.FontData.Bold = DefaultableBoolean.True;

                // update the flag
                flags &= ~AppearancePropFlags.FontBold;
            }

            if (flags.HasFlag(AppearancePropFlags.BorderColor))
            {
                // Copies the resolved back color, so this check must come after the BackColor
                // step. For example, if nothing sets either color, the border is Red.
                target.BorderColor = target.BackColor;
                flags &= ~AppearancePropFlags.BorderColor;
            }

            if (flags.HasFlag(AppearancePropFlags.FontSize))
            {
                target.FontData.SizeInPoints = 7;
                flags &= ~AppearancePropFlags.FontSize;
            }

            if (flags.HasFlag(AppearancePropFlags.BorderColor3DBase))
            {
                target.BorderColor3DBase = Color.Gray;
                flags &= ~AppearancePropFlags.BorderColor3DBase;
            }

            if (flags.HasFlag(AppearancePropFlags.TextHAlign))
            {
                target.TextHAlign = HAlign.Center;
                flags &= ~AppearancePropFlags.TextHAlign;
            }

            if (flags.HasFlag(AppearancePropFlags.TextVAlign))
            {
                target.TextVAlign = VAlign.Middle;
                flags &= ~AppearancePropFlags.TextVAlign;
            }
        }
        #endregion Appearance

        #region PreferredDisplayPosition
        /// <summary>
        /// Resolves the <see cref="PreferredDisplayPosition"/> property on the owner (and its parents) hierarchy.
        /// </summary>
        /// <param name="owner">The object from which the property value is being resolved.</param>
        /// <returns>The property value.</returns>
        protected DisplayPosition ResolvePreferredDisplayPosition(INotificationBadgeSettingsOwner owner)
        {
            if (owner == null)
                return this.DefaultPreferredDisplayPosition;

            if (owner.HasNotificationBadgeSettings &&
                owner.NotificationBadgeSettings.PreferredDisplayPosition != DisplayPosition.Default)
            {
                return owner.NotificationBadgeSettings.PreferredDisplayPosition;
            }

            // Recurses once per ancestor, so the depth equals the length of the owner chain. A
            // cycle in Parent would never terminate.
            return this.ResolvePreferredDisplayPosition(owner.Parent);
        }
        #endregion PreferredDisplayPosition

        #region PreferredDisplayArea
        /// <summary>
        /// Resolves the <see cref="PreferredDisplayArea"/> property on the owner (and its parents) hierarchy.
        /// </summary>
        /// <param name="owner">The object from which the property value is being resolved.</param>
        /// <returns>The property value.</returns>
        protected DisplayArea ResolvePreferredDisplayArea(INotificationBadgeSettingsOwner owner)
        {
            if (owner == null)
                return this.DefaultPreferredDisplayArea;

            if (owner.HasNotificationBadgeSettings &&
                owner.NotificationBadgeSettings.PreferredDisplayArea != DisplayArea.Default)
            {
                return owner.NotificationBadgeSettings.PreferredDisplayArea;
            }

            return this.ResolvePreferredDisplayArea(owner.Parent);
        }
        #endregion PreferredDisplayArea

        #region Visibility
        /// <summary>
        /// Resolves the <see cref="Visibility"/> property on the owner (and its parents) hierarchy.
        /// </summary>
        /// <param name="owner">The object from which the property value is being resolved.</param>
        /// <returns>The property value.</returns>
        protected NotificationBadgeVisibility  ResolveVisibility(INotificationBadgeSettingsOwner owner)
        {
            if (owner == null)
                return this.DefaultVisibility;

            if (owner.HasNotificationBadgeSettings &&
                owner.NotificationBadgeSettings.Visibility != NotificationBadgeVisibility.Default)
            {
                return owner.NotificationBadgeSettings.Visibility;
            }

            return this.ResolveVisibility(owner.Parent);
        }
        #endregion Visibility

        #region DisplayShadow
        /// <summary>
        /// Resolves the <see cref="DisplayShadow"/> property on the owner (and its parents) hierarchy.
        /// </summary>
        /// <param name="owner">The object from which the property value is being resolved.</param>
        /// <returns>The property value.</returns>
        protected DefaultableBoolean ResolveDisplayShadow(INotificationBadgeSettingsOwner owner)
        {
            if (owner == null)
                return this.DefaultDisplayShadow;

            if (owner.HasNotificationBadgeSettings &&
                owner.NotificationBadgeSettings.DisplayShadow != DefaultableBoolean.Default)
            {
                return owner.NotificationBadgeSettings.DisplayShadow;
            }

            return this.ResolveDisplayShadow(owner.Parent);
        }
        #endregion DisplayShadow

        #region BorderStyle
        /// <summary>
        /// Resolves the <see cref="BorderStyle"/> property on the owner (and its parents) hierarchy.
        /// </summary>
        /// <param name="owner">The object from which the property value is being resolved.</param>
        /// <returns>The property value.</returns>
        protected UIElementBorderStyle ResolveBorderStyle(INotificationBadgeSettingsOwner owner)
        {
            // Returns Default rather than DefaultBorderStyle, so that the BorderStyle getter can
            // still try the style role that comes after control settings before applying the
            // default.
            if (owner == null)
                return UIElementBorderStyle.Default;

            if (owner.HasNotificationBadgeSettings &&
                owner.NotificationBadgeSettings.BorderStyle != UIElementBorderStyle.Default)
            {
                return owner.NotificationBadgeSettings.BorderStyle;
            }

            return this.ResolveBorderStyle(owner.Parent);
        }
        #endregion BorderStyle

        #endregion Protected Methods
    
        #region IDisposable Members

        public void Dispose()
        {
            // Clears only the provider reference. After Dispose, every resolving property throws
            // because it dereferences the provider.
            this.provider = null;
        }

        #endregion
    }

    #pragma warning restore 0618
}
