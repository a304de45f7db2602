/*
 * Holds the settings of one activity indicator and resolves them against the control's app styling
 * role: border style, view style, OS theme use and appearance. The owning element is redrawn
 * through DirtyElement both when the manager asks it to animate and when the animation is reset.
 * Every setter that can change whether the indicator animates, or at what speed, calls
 * ActivityIndicatorManager.RecalculateIntervals so the shared timer is reconfigured. Setters that
 * affect resolved values clear the role's cached property values or the nullable theme cache, so
 * the next read recomputes them.
 */
namespace Infragistics.Win.UltraActivityIndicator
{
    using Infragistics.Win.AppStyling;
    using System.Drawing;
    using System.Windows.Forms;
    using System;
using Infragistics.Shared;
    public abstract class ActivityIndicatorInfoBase : Infragistics.Shared.DisposableObject, IActivityIndicatorInfo, ISupportAppStyling
    {
        /// <summary>
        /// Default time between frames, in milliseconds, since the manager adds it to a millisecond
        /// timestamp.
        /// </summary>
        internal const int DEFAULTANIMATIONSPEED = 100;
        private AppearanceBase appearance;
        private UIElementBorderStyle borderStyle;
        private ComponentRole componentRole;
        private bool enabled;
        private UIElement element;
        private DefaultableBoolean useOsThemes;
        /// <summary>
        /// Null means the resolved theme setting must be computed again on the next read.
        /// </summary>
        private DefaultableBoolean? useOsThemesResolved;
        private ActivityIndicatorViewStyle viewStyle;
        private int animationSpeed = ActivityIndicatorInfoBase.DEFAULTANIMATIONSPEED;
        private RightToLeft rightToLeft = RightToLeft.Inherit;
        private enum RolePropertyIds
        {
            BorderStyle = 0
        }
        private enum RoleType
        {
            ActivityIndicator = 0
        }
        public ActivityIndicatorInfoBase(UIElement element)
        {
            if (null == element)
                throw new ArgumentException( nameof( element ) );
            this.element = element;
            // The right-to-left setting is copied from the control once here; later changes on the
            // control are not followed.
            if ( null != element.Control )
                this.rightToLeft = element.Control.RightToLeft;
        }
        protected override void OnDispose()
        {
            this.appearance = null;
            // Only the role is disposed; the appearance reference is just dropped.
            if (this.componentRole != null)
            {
                this.componentRole.Dispose();
                this.componentRole = null;
            }
        }
        /// <summary>
        /// Returns or sets the amount of time between frames.
        /// </summary>
        public int AnimationSpeed
        {
            get { return this.animationSpeed; }
            set
            {
                if (this.animationSpeed != value)
                {
                    if (value < 0 || value > Int32.MaxValue)
                        throw new ArgumentOutOfRangeException(Shared.SR.GetString("LE_ArgumentOutOfRangeException_187"));
                    // Values under the manager minimum are raised to it, so setting 5 stores 10
                    // and setting 0 also stores 10; negatives throw before this line. The hook
                    // below then lets subclasses clear any cached resolved speed before the
                    // manager reads speeds again.
                    this.animationSpeed = Math.Max(value, ActivityIndicatorManager.MINIMUMANIMATIONSPEED);
                    this.DirtyAnimationSpeedResolved();
                    ActivityIndicatorManager.RecalculateIntervals();
                }
            }
        }
        /// <summary>
        /// Gets or sets the appearance object whose properties are to be used to format the indicator.
        /// </summary>
        public AppearanceBase Appearance { get { return this.appearance; } set { this.appearance = value; } }
        /// <summary>
        /// Return or sets the UIElementBorderStyle for the indicator.
        /// </summary>
        public UIElementBorderStyle BorderStyle { get { return this.borderStyle; } set { this.borderStyle = value; if (this.ComponentRole != null) this.ComponentRole.ClearCachedPropertyValues(); } }
        /// <summary>
        /// Themed drawing uses no border. Otherwise the value is cached in the role under the
        /// BorderStyle id. It combines the role's setting, this object's borderStyle and a
        /// fallback, with Default treated as unset; the fallback is Rounded1 for the Aero view
        /// style and InsetSoft otherwise.
        /// </summary>
        internal virtual UIElementBorderStyle BorderStyleResolved
        {
            get
            {
                if (this.IsUsingThemes)
                    return UIElementBorderStyle.None;
                object val;
                if (!this.ComponentRole.GetCachedProperty((int)RolePropertyIds.BorderStyle, out val))
                {
                    UIRole role = this.ComponentRole.GetRole((int)RoleType.ActivityIndicator);
                    UIElementBorderStyle roleValue;
                    if (this.ViewStyleResolved == ActivityIndicatorViewStyle.Aero)
                        roleValue = UIElementBorderStyle.Rounded1;
                    else
                        roleValue = UIElementBorderStyle.InsetSoft;
                    val = this.ComponentRole.CachePropertyValue(role.BorderStyle, this.borderStyle, UIElementBorderStyle.Default, roleValue, (int)RolePropertyIds.BorderStyle);
                }
                return (UIElementBorderStyle)val;
            }
        }
        /// <summary>
        /// Determines whether the control currently displays animation.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return this.enabled;
            }
            set
            {
                // Only a real change reconfigures the manager's timer, since enabled state decides
                // which indicators count toward the interval.
                if (this.enabled != value)
                {
                    this.enabled = value;
                    ActivityIndicatorManager.RecalculateIntervals();
                }
            }
        }
        public virtual RightToLeft RightToLeft 
        { 
            get
            {
                return this.rightToLeft;
            }
            set
            {
                rightToLeft = value;
            }
        }
        public DefaultableBoolean UseOsThemes
        {
            get { return this.useOsThemes; }
            set
            {
                // A change invalidates the resolved theme cache and the role's cached values. The
                // manager is told as well, because EnabledResolved is false while themes are in
                // use.
                if (value != this.useOsThemes)
                {
                    this.useOsThemes = value;
                    this.useOsThemesResolved = null;
                    if (this.ComponentRole != null)
                        this.ComponentRole.ClearCachedPropertyValues();
                    ActivityIndicatorManager.RecalculateIntervals();
                }
            }
        }
        public bool UseOsThemesResolved
        {
            get
            {
                // The role's resolution order decides whether the role's UseOsThemes or this
                // object's value wins, with Default counted as unset and False as the final
                // fallback. The result stays cached until UseOsThemes changes or
                // OnAppStylingChanged clears it.
                if (!this.useOsThemesResolved.HasValue)
                {
                    ComponentRole cr = this.ComponentRole;
                    this.useOsThemesResolved = (DefaultableBoolean)StyleUtilities.CalculateResolvedValue(cr != null ? cr.ResolutionOrder : ResolutionOrder.Default,
                        cr != null ? cr.UseOsThemes : DefaultableBoolean.Default, this.useOsThemes, DefaultableBoolean.Default, DefaultableBoolean.False);
                }
                // Only a resolved True turns themes on; Default or False gives false.
                return this.useOsThemesResolved.HasValue ? this.useOsThemesResolved.Value == DefaultableBoolean.True : false;
            }
        }
        /// <summary>
        /// Gets or sets the view style of the indicator.
        /// </summary>
        public ActivityIndicatorViewStyle ViewStyle
        {
            get { return this.viewStyle; }
            set { this.viewStyle = value; if (this.ComponentRole != null) this.ComponentRole.ClearCachedPropertyValues(); }
        }
        internal ActivityIndicatorViewStyle ViewStyleResolved
        {
            get
            {
                // Without a role the raw value is returned, which may still be Default.
                ActivityIndicatorViewStyle result = this.viewStyle;
                ComponentRole cr = this.ComponentRole;
                if (cr != null)
                {
                    ActivityIndicatorViewStyle defValue;
                    // With a role, the fallback is Aero when an application theme is active and
                    // visual styles are rendered, and Standard otherwise; the result is not
                    // cached.
                    if (XPThemes.IsAppThemeActive && Application.RenderWithVisualStyles)
                        defValue = ActivityIndicatorViewStyle.Aero;
                    else
                        defValue = ActivityIndicatorViewStyle.Standard;
                    object roleValue = cr.GetProperty("ViewStyle");
                    result = (ActivityIndicatorViewStyle)StyleUtilities.CalculateResolvedValue(cr, roleValue, this.viewStyle, ActivityIndicatorViewStyle.Default, defValue);
                }
                return result;
            }
        }
        /// <summary>
        /// Returns the element on which this class is based. This instance property
        /// returns a valid object if this class is connected to an element.
        /// </summary>
        internal UIElement Element
        {
            get
            {
                return this.element;
            }
        }
        internal bool IsUsingThemes
        {
            // Themes are used only when all three hold: the resolved setting is on, the system
            // supports themes, and the application renders with visual styles.
            get { return this.UseOsThemesResolved && XPThemes.ThemesSupported ? Application.RenderWithVisualStyles : false; }
        }
        protected virtual string RoleName { get { return "UltraActivityIndicator"; } }
        public virtual void ResetAnimation()
        {
            this.DirtyElement();
        }
        public virtual void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            RoleState renderstate = RoleState.Normal;
            ComponentRole cr = this.ComponentRole;            
            ResolutionOrderInfo resOrder = ComponentRole.GetResolutionOrderInfo(cr);
            UIRole role = cr != null ? cr.GetRole("ActivityIndicator") : null;
            // The role is consulted before and/or after the control's Appearance object, as the
            // resolution order allows, and each step is skipped when its source is missing.
            if (resOrder.UseStyleBefore && role != null)
                role.ResolveAppearance(ref appearance, ref requestedProps, renderstate);
            if (resOrder.UseControlInfo && this.Appearance != null)
                this.Appearance.MergeData(ref appearance, ref requestedProps);
            if (resOrder.UseStyleAfter && role != null)
                role.ResolveAppearance(ref appearance, ref requestedProps, renderstate);
            // The defaults below apply only to properties still requested and not yet set, and
            // each clears its flag so later resolution does not override it. Aero gets a fixed
            // opaque back color and the system active border color. Standard gets the system
            // control color. Any other resolved view style gets no color default.
            ActivityIndicatorViewStyle viewStyle = this.ViewStyleResolved;
            if (viewStyle != ActivityIndicatorViewStyle.Standard)
            {
                if (viewStyle == ActivityIndicatorViewStyle.Aero)
                {
                    if ((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                    {
                        appearance.BackColor = Color.FromArgb(0xff, 201, 201, 201);
                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }
                    if ((requestedProps & AppearancePropFlags.BorderColor) == AppearancePropFlags.BorderColor && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                    {
                        appearance.BorderColor = SystemColors.ActiveBorder;
                        requestedProps &= ~AppearancePropFlags.BorderColor;
                    }
                }
            }
            else if ((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
            {
                appearance.BackColor = SystemColors.Control;
                requestedProps &= ~AppearancePropFlags.BackColor;
            }
            // Text alignment and trimming defaults apply for every view style: centered
            // horizontally, middle vertically, trimmed with an ellipsis character.
            if ((requestedProps & AppearancePropFlags.TextHAlign) == AppearancePropFlags.TextHAlign && !appearance.HasPropertyBeenSet(AppearancePropFlags.TextHAlign))
            {
                appearance.TextHAlign = HAlign.Center;
                requestedProps &= ~AppearancePropFlags.TextHAlign;
            }
            if ((requestedProps & AppearancePropFlags.TextVAlign) == AppearancePropFlags.TextVAlign && !appearance.HasPropertyBeenSet(AppearancePropFlags.TextVAlign))
            {
                appearance.TextVAlign = VAlign.Middle;
                requestedProps &= ~AppearancePropFlags.TextVAlign;
            }
            if ((requestedProps & AppearancePropFlags.TextTrimming) == AppearancePropFlags.TextTrimming && !appearance.HasPropertyBeenSet(AppearancePropFlags.TextTrimming))
            {
                appearance.TextTrimming = TextTrimming.EllipsisCharacter;
                requestedProps &= ~AppearancePropFlags.TextTrimming;
            }
        }
        internal void DirtyElement()
        {
            if (this.element != null)
            {
                // Dirtying the child elements makes the element lay out again before it next
                // draws, which is how each animation frame and each reset reach the screen.
                this.element.DirtyChildElements();
            }
        }
        internal void OnAppStylingChanged()
        {
            // Called when app styling changes, so theme and role based values are recomputed and
            // the timer reflects the new enabled state.
            this.useOsThemesResolved = null;
            this.ComponentRole.ClearCachedPropertyValues();
            ActivityIndicatorManager.RecalculateIntervals();
        }
        protected ComponentRole CreateRole()
        {
            // The role is borrowed from the hosting control when it is an UltraControlBase;
            // otherwise there is none and ComponentRole stays null.
            if (this.element == null) return null;
            UltraControlBase ctl = this.element.Control as UltraControlBase;
            if (ctl == null) return null;
            return ctl.ComponentRole;
        }
        /// <summary>
        /// Empty hook run after AnimationSpeed changes and before the manager recalculates, for
        /// subclasses that cache a resolved speed.
        /// </summary>
        protected virtual void DirtyAnimationSpeedResolved()
        {
        }
        #region IActivityIndicatorInfo Members
        /// <summary>
        /// The manager uses this value both to compute the shared timer interval and to decide when
        /// this indicator's own interval has passed.
        /// </summary>
        public virtual int AnimationSpeedResolved
        {
            get
            {
                return this.AnimationSpeed;
            }
        }
        public virtual bool EnabledResolved
        {
            get
            {
                // The manager only animates indicators that are enabled, have a positive speed and
                // are not drawn with themes.
                if (this.enabled && this.animationSpeed > 0 && !this.IsUsingThemes)
                    return true;
                return false;
            }
        }
        /// <summary>
        /// Called by the manager on a timer tick once this indicator's interval has elapsed.
        /// </summary>
        public virtual void Animate()
        {
            this.DirtyElement();
        }
        #endregion //IActivityIndicatorInfo Members
        #region ISupportAppStyling Members
        public ComponentRole ComponentRole
        {
            get
            {
                // When CreateRole returns null, nothing is cached and the lookup is retried on
                // each access.
                if (this.componentRole == null)
                    this.componentRole = this.CreateRole();
                return this.componentRole;
            }
        }
        #endregion //ISupportAppStyling Members
    }
}
