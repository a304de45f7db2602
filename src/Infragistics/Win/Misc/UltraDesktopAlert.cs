/*
 * Holds the settings of a desktop alert component and turns them into effective values when alert
 * windows are shown and drawn. Every plain option follows one pattern: a field starts at a
 * Default-like value, the setter ignores an equal value, checks the range and calls
 * NotifyPropChange, a ShouldSerialize/Reset pair serves the designer, and a Resolved getter
 * supplies the real default, often chosen by IsOffice2007Style, which itself depends on
 * StyleResolved. Twelve appearance slots live in appearanceHolder and share the Appearances
 * collection. Changes inside slots and alert buttons come back through SubObjectPropChangeHandler
 * to OnSubObjectPropChanged, which maps them to property ids. Show creates an
 * UltraDesktopAlertWindowInfo tracked by the lazily built WindowInfoManager. Button and link
 * clicks fire events through EventManager and then decide whether that window closes.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;
using Infragistics.Win.Misc.UltraWinDesktopAlert;
using Infragistics.Win.Touch;

namespace Infragistics.Win.Misc
{
    [ToolboxBitmap(typeof(ControlBase), "ToolboxBitmaps.CLR2.UltraDesktopAlert.png")]
    [ToolboxItem(true)]
    [LocalizedDesignerName("UltraDesktopAlert")]
    [LicenseProvider(typeof(UltraLicenseProvider))]
    [LocalizedDescription("UltraDesktopAlert_Class_Description")]
    [Designer("Infragistics.Win.Misc.UltraWinDesktopAlert.Design.UltraDesktopAlertDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb")]
    public partial class UltraDesktopAlert : UltraComponentControlManagerBase, IUltraLicensedComponent, ISupportInitialize, ISupportTouchMetrics
    {
        /// <summary>
        /// Defaults for sizes and delays. 0 for delay and opacity, and an empty fixed size, mean
        /// unset and are resolved from the style.
        /// </summary>
        private static readonly Size defaultImageSize = new Size(32, 32);
        /// <summary>
        /// Button and caption-area images default to 16x16 against 32x32 for the main image; the
        /// Reset methods restore these values and ShouldSerialize compares the fields with them.
        /// </summary>
        private static readonly Size defaultButtonImageSize = new Size(16, 16);
        private static readonly Size defaultCaptionAreaImageSize = new Size(16, 16);
        /// <summary>
        /// An empty fixed size has both dimensions 0, which FixedSizeResolved keeps at 0 rather
        /// than raising them to the window minimum.
        /// </summary>
        private static readonly Size defaultFixedSize = Size.Empty;
        /// <summary>
        /// Because the unset delay is 0, setting AutoCloseDelay to 0 explicitly cannot be told
        /// apart from leaving it unset.
        /// </summary>
        private static readonly int defaultAutoCloseDelay = 0;
        /// <summary>
        /// The same holds for opacity: an explicit 0 is neither serialized nor kept, and resolves
        /// to the style's opacity.
        /// </summary>
        private static readonly float defaultOpacity = 0f;
        /// <summary>
        /// Slots in appearanceHolder; APPEARANCE_PROPERTY_COUNT must stay one past the highest
        /// index.
        /// </summary>
        private static readonly int APPEARANCE_INDEX = 0;
        private static readonly int BUTTONAPPEARANCE_INDEX = 1;
        private static readonly int BUTTONHOTTRACKAPPEARANCE_INDEX = 2;
        private static readonly int BUTTONPRESSEDAPPEARANCE_INDEX = 3;
        private static readonly int CAPTIONAREAAPPEARANCE_INDEX = 4;
        private static readonly int GRIPAREAAPPEARANCE_INDEX = 5;
        private static readonly int CAPTIONAPPEARANCE_INDEX = 6;
        private static readonly int TEXTAPPEARANCE_INDEX = 7;
        private static readonly int FOOTERTEXTAPPEARANCE_INDEX = 8;
        private static readonly int CAPTIONHOTTRACKAPPEARANCE_INDEX = 9;
        private static readonly int TEXTHOTTRACKAPPEARANCE_INDEX = 10;
        private static readonly int FOOTERTEXTHOTTRACKAPPEARANCE_INDEX = 11;
        /// <summary>
        /// This count sizes appearanceHolder and bounds the index checks in GetAppearance,
        /// SetAppearance, GetHasAppearance, GetShouldSerializeAppearance and ResetAppearance; a new
        /// slot needs an index below it, this count raised and a branch in OnSubObjectPropChanged.
        /// </summary>
        private static readonly int APPEARANCE_PROPERTY_COUNT = 12;
        /// <summary>
        /// Passed as the lower limit to GetResolvedSize by ButtonImageSizeResolved,
        /// ImageSizeResolved and CaptionAreaImageSizeResolved; it is internal so other types of the
        /// component can read it.
        /// </summary>
        internal static readonly Size minimumUISize = new Size(4, 4);
        /// <summary>
        /// Upper limit for AutoCloseDelay: 3600000 ms, which is one hour.
        /// </summary>
        private static readonly int maxValueAutoCloseDelay = 3600000;

        /// <summary>
        /// Stays null until AlertButtons is first read, so ShouldSerializeAlertButtons,
        /// ResetAlertButtons, OnSubObjectPropChanged and Dispose check the field instead of the
        /// property to avoid creating it.
        /// </summary>
        private DesktopAlertButtonsCollection alertButtons;
        /// <summary>
        /// The enum option fields below have no initializer, so they start at each enum's zero
        /// value; their ShouldSerialize methods compare them against the Default member.
        /// </summary>
        private DefaultableBoolean allowMove;
        private MultipleWindowDisplayStyle multipleWindowDisplayStyle;
        private AnimationSpeed animationSpeed;
        private AnimationScrollDirection animationScrollDirectionShow;
        private AnimationScrollDirection animationScrollDirectionAutoClose;
        private DefaultableBoolean autoClose;
        private UIElementButtonStyle buttonStyle;
        private DefaultableBoolean closeButtonVisible;
        private DefaultableBoolean dropDownButtonVisible;
        private DesktopAlertStyle style;
        /// <summary>
        /// Allocated on the first GetAppearance or SetAppearance call, with each slot created on
        /// demand; null means no appearance property has been read or set yet.
        /// </summary>
        private AppearanceHolder[] appearanceHolder;
        private AppearancesCollection appearances;
        /// <summary>
        /// Cached by the SubObjectPropChangeHandler property, so every subscription in this class
        /// uses one delegate instance.
        /// </summary>
        private SubObjectPropChangeEventHandler subObjectPropChangeHandler;
        private DesktopAlertImageManager imageManager;
        /// <summary>
        /// Read as a field by HasOpenWindows and Dispose so that asking about or disposing windows
        /// does not create the manager.
        /// </summary>
        private DesktopAlertWindowInfoManager windowInfoManager;
        private DesktopAlertAppearanceManager appearanceManager;
        private DesktopAlertVisibleButtonsNonModifiableCollection visibleAlertButtons;
        private UltraDesktopAlertEventManager eventManager;
        /// <summary>
        /// Set once in the constructor and exposed only through IUltraLicensedComponent.License.
        /// </summary>
        private UltraLicense license;
        /// <summary>
        /// True between ISupportInitialize.BeginInit and EndInit; HasOpenWindows reports false
        /// while it is set.
        /// </summary>
        private bool isInitializing;
        private DefaultableBoolean treatCaptionAsLink;
        private DefaultableBoolean treatFooterTextAsLink;
        private DefaultableBoolean treatTextAsLink;
        /// <summary>
        /// The two animation styles are set to Default explicitly, so
        /// ShouldSerializeAnimationStyleShow and ShouldSerializeAnimationStyleAutoClose return
        /// false on a new instance.
        /// </summary>
        private AnimationStyle animationStyleShow = AnimationStyle.Default;
        private AnimationStyle animationStyleAutoClose = AnimationStyle.Default;
        /// <summary>
        /// These fields start from the static defaults, so the matching ShouldSerialize methods
        /// return false on a new instance and nothing is written for untouched options.
        /// </summary>
        private int autoCloseDelay = defaultAutoCloseDelay;
        private Size buttonImageSize = defaultButtonImageSize;
        private Size captionAreaImageSize = defaultCaptionAreaImageSize;
        private Size fixedSize = defaultFixedSize;
        private Size imageSize = defaultImageSize;
        private float opacity = defaultOpacity;
        /// <summary>
        /// Color.Empty marks the border color as unset; MainImageAreaBorderColorResolved then looks
        /// at the styled value, the style and the window appearance.
        /// </summary>
        private Color mainImageAreaBorderColor = Color.Empty;

        /// <summary>
        /// The license is validated on every construction and the result stored; the container
        /// overload below runs this first through this().
        /// </summary>
        public UltraDesktopAlert()
        {
            license = Utilities.ValidateLicense(typeof(UltraDesktopAlert), this);
        }

        public UltraDesktopAlert(IContainer container) : this()
        {
            // Adding the component to the container lets the container dispose it along with its
            // other components; a null container skips registration.
            if (container != null)
                container.Add(this);
        }

        /// <summary>
        /// This and the next three overrides have empty bodies, so the base class requests to
        /// change enabled or visible state, invalidate or dirty child elements do nothing here.
        /// </summary>
        protected override void ChangeControlsEnabledState()
        {
        }

        protected override void ChangeControlsVisibleState()
        {
        }

        protected override void InvalidateControls()
        {
        }

        protected override void DirtyChildElements()
        {
        }

        [LocalizedDescription("UltraDesktopAlert_P_AlertButtons")]
        [LocalizedCategory("LC_Misc")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DesktopAlertButtonsCollection AlertButtons
        {
            get
            {
                // Created on first read and hooked to the change handler at that moment, so edits
                // inside the collection reach OnSubObjectPropChanged, which passes their own
                // property id through.
                if (alertButtons == null)
                {
                    alertButtons = new DesktopAlertButtonsCollection(this);
                    alertButtons.SubObjectPropChanged += SubObjectPropChangeHandler;
                }
                return alertButtons;
            }
        }

        protected bool ShouldSerializeAlertButtons()
        {
            // Reads the field, not AlertButtons, so checking serialization never creates an empty
            // collection; an existing but empty collection is not serialized.
            return alertButtons != null && alertButtons.Count > 0;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAlertButtons()
        {
            // Clears the buttons but keeps the collection and its change handler; with no
            // collection yet, nothing happens.
            if (alertButtons != null)
                alertButtons.Clear();
        }

        internal DesktopAlertVisibleButtonsNonModifiableCollection VisibleAlertButtons
        {
            get
            {
                // Created on first read with this component as owner; unlike AlertButtons it is
                // not hooked to the change handler.
                if (visibleAlertButtons == null)
                    visibleAlertButtons = new DesktopAlertVisibleButtonsNonModifiableCollection(this);
                return visibleAlertButtons;
            }
        }

        [LocalizedDescription("UltraDesktopAlert_P_AllowMove")]
        [LocalizedCategory("LC_Behavior")]
        public DefaultableBoolean AllowMove
        {
            get { return allowMove; }
            set
            {
                // Assigning the current value returns before NotifyPropChange, so no change is
                // reported; every setter in this class uses the same early return.
                if (allowMove == value)
                    return;
                allowMove = value;
                NotifyPropChange(DesktopAlertPropertyIds.AllowMove);
            }
        }

        protected bool ShouldSerializeAllowMove()
        {
            // Only a value other than Default is written by the designer; the other
            // ShouldSerialize methods for enum options follow the same rule.
            return allowMove != DefaultableBoolean.Default;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAllowMove()
        {
            // Reset goes through the property setter, so a notification is raised only when the
            // value was not already Default.
            AllowMove = DefaultableBoolean.Default;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AllowMoveResolved
        {
            get
            {
                // False, or any value other than Default and True, resolves to false.
                switch (AllowMove)
                {
                    case DefaultableBoolean.Default:
                        // When left at default, moving is allowed only in the Office 2007 style.
                        return IsOffice2007Style;
                    case DefaultableBoolean.True:
                        return true;
                    default:
                        return false;
                }
            }
        }

        [LocalizedDescription("UltraDesktopAlert_P_MultipleWindowDisplayStyle")]
        [LocalizedCategory("LC_Behavior")]
        public MultipleWindowDisplayStyle MultipleWindowDisplayStyle
        {
            get { return multipleWindowDisplayStyle; }
            set
            {
                if (multipleWindowDisplayStyle == value)
                    return;
                multipleWindowDisplayStyle = value;
                NotifyPropChange(DesktopAlertPropertyIds.MultipleWindowDisplayStyle);
            }
        }

        protected bool ShouldSerializeMultipleWindowDisplayStyle()
        {
            return multipleWindowDisplayStyle != MultipleWindowDisplayStyle.Default;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetMultipleWindowDisplayStyle()
        {
            MultipleWindowDisplayStyle = MultipleWindowDisplayStyle.Default;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MultipleWindowDisplayStyle MultipleWindowDisplayStyleResolved
        {
            get
            {
                // An explicit style is returned as set; for example Tiled stays Tiled whatever the
                // alert style.
                var displayStyle = MultipleWindowDisplayStyle;
                if (displayStyle != MultipleWindowDisplayStyle.Default)
                    return displayStyle;
                // Default display style: Office 2007 shows a single window, other styles tile.
                return IsOffice2007Style ? MultipleWindowDisplayStyle.None : MultipleWindowDisplayStyle.Tiled;
            }
        }

        internal bool AllowMultipleWindows
        {
            // Any resolved style other than None allows several windows at once, so Tiled and any
            // further non-None styles count.
            get { return MultipleWindowDisplayStyleResolved != MultipleWindowDisplayStyle.None; }
        }

        internal bool TileMultipleWindows
        {
            // Only the Tiled style tiles; with Default under the Office2007 style this is false,
            // since the resolved value is None.
            get { return MultipleWindowDisplayStyleResolved == MultipleWindowDisplayStyle.Tiled; }
        }

        [LocalizedDescription("UltraDesktopAlert_P_AnimationSpeed")]
        [LocalizedCategory("LC_Animation")]
        public AnimationSpeed AnimationSpeed
        {
            get { return animationSpeed; }
            set
            {
                if (animationSpeed == value)
                    return;
                animationSpeed = value;
                NotifyPropChange(DesktopAlertPropertyIds.AnimationSpeed);
            }
        }

        protected bool ShouldSerializeAnimationSpeed()
        {
            return animationSpeed != AnimationSpeed.Default;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAnimationSpeed()
        {
            AnimationSpeed = AnimationSpeed.Default;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AnimationSpeed AnimationSpeedResolved
        {
            get
            {
                // An explicit speed wins; when left at Default, the Office2007 style gets Slow and
                // any other style Fast.
                var speed = AnimationSpeed;
                if (speed != AnimationSpeed.Default)
                    return speed;
                return IsOffice2007Style ? AnimationSpeed.Slow : AnimationSpeed.Fast;
            }
        }

        [LocalizedDescription("UltraDesktopAlert_P_AnimationScrollDirectionShow")]
        [LocalizedCategory("LC_Animation")]
        public AnimationScrollDirection AnimationScrollDirectionShow
        {
            get { return animationScrollDirectionShow; }
            set
            {
                if (animationScrollDirectionShow == value)
                    return;
                animationScrollDirectionShow = value;
                NotifyPropChange(DesktopAlertPropertyIds.AnimationScrollDirectionShow);
            }
        }

        protected bool ShouldSerializeAnimationScrollDirectionShow()
        {
            return animationScrollDirectionShow != AnimationScrollDirection.Default;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAnimationScrollDirectionShow()
        {
            AnimationScrollDirectionShow = AnimationScrollDirection.Default;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AnimationScrollDirection AnimationScrollDirectionShowResolved
        {
            get
            {
                var direction = AnimationScrollDirectionShow;
                // Unlike the animation style and speed, the scroll direction default does not
                // depend on the alert style: Default always becomes AutoSelect.
                return direction != AnimationScrollDirection.Default ? direction : AnimationScrollDirection.AutoSelect;
            }
        }

        [LocalizedDescription("UltraDesktopAlert_P_AnimationScrollDirectionAutoClose")]
        [LocalizedCategory("LC_Animation")]
        public AnimationScrollDirection AnimationScrollDirectionAutoClose
        {
            get { return animationScrollDirectionAutoClose; }
            set
            {
                if (animationScrollDirectionAutoClose == value)
                    return;
                animationScrollDirectionAutoClose = value;
                NotifyPropChange(DesktopAlertPropertyIds.AnimationScrollDirectionAutoClose);
            }
        }

        protected bool ShouldSerializeAnimationScrollDirectionAutoClose()
        {
            return animationScrollDirectionAutoClose != AnimationScrollDirection.Default;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAnimationScrollDirectionAutoClose()
        {
            AnimationScrollDirectionAutoClose = AnimationScrollDirection.Default;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AnimationScrollDirection AnimationScrollDirectionAutoCloseResolved
        {
            get
            {
                var direction = AnimationScrollDirectionAutoClose;
                // Same rule as the show direction: Default resolves to AutoSelect for closing too.
                return direction != AnimationScrollDirection.Default ? direction : AnimationScrollDirection.AutoSelect;
            }
        }

        [LocalizedDescription("UltraDesktopAlert_P_AnimationStyleShow")]
        [LocalizedCategory("LC_Animation")]
        public AnimationStyle AnimationStyleShow
        {
            get { return animationStyleShow; }
            set
            {
                if (animationStyleShow == value)
                    return;
                animationStyleShow = value;
                NotifyPropChange(DesktopAlertPropertyIds.AnimationStyleShow);
            }
        }

        protected bool ShouldSerializeAnimationStyleShow()
        {
            return animationStyleShow != AnimationStyle.Default;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAnimationStyleShow()
        {
            AnimationStyleShow = AnimationStyle.Default;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AnimationStyle AnimationStyleShowResolved
        {
            get
            {
                // An explicit style wins; left at Default, the Office2007 style fades in and any
                // other style scrolls.
                var animation = AnimationStyleShow;
                if (animation != AnimationStyle.Default)
                    return animation;
                return IsOffice2007Style ? AnimationStyle.Fade : AnimationStyle.Scroll;
            }
        }

        [LocalizedDescription("UltraDesktopAlert_P_AnimationStyleAutoClose")]
        [LocalizedCategory("LC_Animation")]
        public AnimationStyle AnimationStyleAutoClose
        {
            get { return animationStyleAutoClose; }
            set
            {
                if (animationStyleAutoClose == value)
                    return;
                animationStyleAutoClose = value;
                NotifyPropChange(DesktopAlertPropertyIds.AnimationStyleAutoClose);
            }
        }

        protected bool ShouldSerializeAnimationStyleAutoClose()
        {
            return animationStyleAutoClose != AnimationStyle.Default;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAnimationStyleAutoClose()
        {
            AnimationStyleAutoClose = AnimationStyle.Default;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AnimationStyle AnimationStyleAutoCloseResolved
        {
            get
            {
                // Closing uses the same defaults as showing, Fade for the Office2007 style and
                // Scroll otherwise, but the two options are set independently.
                var animation = AnimationStyleAutoClose;
                if (animation != AnimationStyle.Default)
                    return animation;
                return IsOffice2007Style ? AnimationStyle.Fade : AnimationStyle.Scroll;
            }
        }

        [LocalizedDescription("UltraDesktopAlert_P_AutoClose")]
        [LocalizedCategory("LC_Behavior")]
        public DefaultableBoolean AutoClose
        {
            get { return autoClose; }
            set
            {
                if (autoClose == value)
                    return;
                autoClose = value;
                NotifyPropChange(DesktopAlertPropertyIds.AutoClose);
            }
        }

        protected bool ShouldSerializeAutoClose()
        {
            return autoClose != DefaultableBoolean.Default;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAutoClose()
        {
            AutoClose = DefaultableBoolean.Default;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AutoCloseResolved
        {
            get
            {
                // Unlike AllowMove, the default here does not depend on the style: Default and
                // True both mean the window closes by itself, only False keeps it open.
                switch (AutoClose)
                {
                    case DefaultableBoolean.Default:
                    case DefaultableBoolean.True:
                        return true;
                    default:
                        return false;
                }
            }
        }

        [LocalizedDescription("UltraDesktopAlert_P_AutoCloseDelay")]
        [LocalizedCategory("LC_Behavior")]
        public int AutoCloseDelay
        {
            get { return autoCloseDelay; }
            set
            {
                // The equality check runs before the range check, so assigning the current value
                // never throws, even from code that never changed it.
                if (autoCloseDelay == value)
                    return;
                // Values outside 0..3600000 throw; 0 leaves the delay unset.
                if (value < 0 || value > maxValueAutoCloseDelay)
                    throw new Exception(SR.GetString("UltraDesktopAlert_Exception_AutoCloseDelay"));
                autoCloseDelay = value;
                NotifyPropChange(DesktopAlertPropertyIds.AutoCloseDelay);
            }
        }

        protected bool ShouldSerializeAutoCloseDelay()
        {
            // Since 0 is the default, a delay of 0 is never serialized.
            return autoCloseDelay != defaultAutoCloseDelay;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAutoCloseDelay()
        {
            AutoCloseDelay = defaultAutoCloseDelay;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int AutoCloseDelayResolved
        {
            get
            {
                var delay = AutoCloseDelay;
                // A delay of 5000 resolves to 5000; a delay of 0 resolves to 7000 under the
                // Office2007 style and 10000 under any other.
                if (delay != defaultAutoCloseDelay)
                    return delay;
                // Unset delay resolves to 7000 ms for Office 2007 and 10000 ms otherwise.
                return IsOffice2007Style ? 7000 : 10000;
            }
        }

        [LocalizedDescription("UltraDesktopAlert_P_ButtonImageSize")]
        [LocalizedCategory("LC_Appearance")]
        public Size ButtonImageSize
        {
            get { return buttonImageSize; }
            set
            {
                if (buttonImageSize == value)
                    return;
                // Zero in either dimension is allowed; only negative widths or heights throw, and
                // the message names the property.
                if (value.Width < 0 || value.Height < 0)
                    throw new Exception(SR.GetString("UltraDesktopAlert_Exception_NegativeSize", new object[] { "ButtonImageSize" }));
                buttonImageSize = value;
                NotifyPropChange(DesktopAlertPropertyIds.ButtonImageSize);
            }
        }

        protected bool ShouldSerializeButtonImageSize()
        {
            // Serialized only when the size differs from 16x16.
            return buttonImageSize != defaultButtonImageSize;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetButtonImageSize()
        {
            ButtonImageSize = defaultButtonImageSize;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Size ButtonImageSizeResolved
        {
            // The minimum passed here is minimumUISize, 4x4; the actual adjustment is done by
            // DesktopAlertUtilities.GetResolvedSize.
            get { return DesktopAlertUtilities.GetResolvedSize(ButtonImageSize, minimumUISize); }
        }

        [LocalizedDescription("UltraDesktopAlert_P_ButtonStyle")]
        [LocalizedCategory("LC_Appearance")]
        public UIElementButtonStyle ButtonStyle
        {
            get { return buttonStyle; }
            set
            {
                if (buttonStyle == value)
                    return;
                buttonStyle = value;
                NotifyPropChange(DesktopAlertPropertyIds.ButtonStyle);
            }
        }

        protected bool ShouldSerializeButtonStyle()
        {
            return buttonStyle != UIElementButtonStyle.Default;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetButtonStyle()
        {
            ButtonStyle = UIElementButtonStyle.Default;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UIElementButtonStyle ButtonStyleResolved
        {
            get
            {
                // The role comes from ComponentRole; when the cast fails the role's style counts
                // as Default and only the control's own value is considered.
                var role = ComponentRole as UltraDesktopAlertRole;
                var roleButtonStyle = role == null ? UIElementButtonStyle.Default : role.ButtonStyle;
                // Without a styling role, only the control's own setting counts.
                var orderInfo = role == null
                    ? new ResolutionOrderInfo(ResolutionOrder.ControlOnly)
                    : role.GetResolutionOrderInfo();

                var resolved = UIElementButtonStyle.Default;
                // The order info decides whether the role is asked before the control, after it,
                // or both; the first value other than Default wins, so with UseStyleBefore and
                // UseControlInfo both true a role value hides the control's ButtonStyle.
                if (orderInfo.UseStyleBefore)
                    resolved = roleButtonStyle;
                if (resolved == UIElementButtonStyle.Default && orderInfo.UseControlInfo)
                    resolved = ButtonStyle;
                if (resolved == UIElementButtonStyle.Default && orderInfo.UseStyleAfter)
                    resolved = roleButtonStyle;

                // Flat is used when neither the role nor the control sets a style.
                return resolved == UIElementButtonStyle.Default ? UIElementButtonStyle.Flat : resolved;
            }
        }

        [LocalizedDescription("UltraDesktopAlert_P_CloseButtonVisible")]
        [LocalizedCategory("LC_Behavior")]
        public DefaultableBoolean CloseButtonVisible
        {
            get { return closeButtonVisible; }
            set
            {
                if (closeButtonVisible == value)
                    return;
                closeButtonVisible = value;
                NotifyPropChange(DesktopAlertPropertyIds.CloseButtonVisible);
            }
        }

        protected bool ShouldSerializeCloseButtonVisible()
        {
            return closeButtonVisible != DefaultableBoolean.Default;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetCloseButtonVisible()
        {
            CloseButtonVisible = DefaultableBoolean.Default;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool CloseButtonVisibleResolved
        {
            get
            {
                // A close button is shown unless CloseButtonVisible is set to False; Default
                // behaves like True.
                switch (CloseButtonVisible)
                {
                    case DefaultableBoolean.Default:
                    case DefaultableBoolean.True:
                        return true;
                    default:
                        return false;
                }
            }
        }

        [LocalizedDescription("UltraDesktopAlert_P_DropDownButtonVisible")]
        [LocalizedCategory("LC_Behavior")]
        public DefaultableBoolean DropDownButtonVisible
        {
            get { return dropDownButtonVisible; }
            set
            {
                if (dropDownButtonVisible == value)
                    return;
                dropDownButtonVisible = value;
                NotifyPropChange(DesktopAlertPropertyIds.DropDownButtonVisible);
            }
        }

        protected bool ShouldSerializeDropDownButtonVisible()
        {
            return dropDownButtonVisible != DefaultableBoolean.Default;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetDropDownButtonVisible()
        {
            DropDownButtonVisible = DefaultableBoolean.Default;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool DropDownButtonVisibleResolved
        {
            // The drop-down button is the opposite case: it is shown only when set to True, and
            // Default hides it.
            get { return DropDownButtonVisible == DefaultableBoolean.True; }
        }

        [LocalizedDescription("UltraDesktopAlert_P_FixedSize")]
        [LocalizedCategory("LC_Behavior")]
        public Size FixedSize
        {
            get { return fixedSize; }
            set
            {
                if (fixedSize == value)
                    return;
                // As with the image sizes, zero is allowed and means no fixed size in that
                // dimension; negative values throw.
                if (value.Width < 0 || value.Height < 0)
                    throw new Exception(SR.GetString("UltraDesktopAlert_Exception_NegativeSize", new object[] { "FixedSize" }));
                fixedSize = value;
                NotifyPropChange(DesktopAlertPropertyIds.FixedSize);
            }
        }

        protected bool ShouldSerializeFixedSize()
        {
            return fixedSize != defaultFixedSize;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetFixedSize()
        {
            FixedSize = defaultFixedSize;
        }

        /// <summary>
        /// Internal and without designer attributes; it turns the stored FixedSize into the size
        /// actually applied to the window.
        /// </summary>
        internal Size FixedSizeResolved
        {
            get
            {
                var size = FixedSize;
                var minimum = DesktopAlertMetricsBase.minimumWindowSize;
                // A zero dimension stays 0, meaning not fixed; any other value is raised to the
                // window minimum, e.g. width 2 becomes minimumWindowSize.Width.
                var width = size.Width != 0 ? Math.Max(size.Width, minimum.Width) : 0;
                // Each dimension follows the rule on its own, so a FixedSize of (0, 50) keeps
                // width 0 and raises the height only if 50 is below the window minimum.
                var height = size.Height != 0 ? Math.Max(size.Height, minimum.Height) : 0;
                return new Size(width, height);
            }
        }

        [LocalizedDescription("UltraDesktopAlert_P_ImageSize")]
        [LocalizedCategory("LC_Appearance")]
        public Size ImageSize
        {
            get { return imageSize; }
            set
            {
                if (imageSize == value)
                    return;
                if (value.Width < 0 || value.Height < 0)
                    throw new Exception(SR.GetString("UltraDesktopAlert_Exception_NegativeSize", new object[] { "ImageSize" }));
                imageSize = value;
                NotifyPropChange(DesktopAlertPropertyIds.ImageSize);
            }
        }

        protected bool ShouldSerializeImageSize()
        {
            return imageSize != defaultImageSize;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetImageSize()
        {
            ImageSize = defaultImageSize;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Size ImageSizeResolved
        {
            get { return DesktopAlertUtilities.GetResolvedSize(ImageSize, minimumUISize); }
        }

        [LocalizedDescription("UltraDesktopAlert_P_MainImageAreaBorderColor")]
        [LocalizedCategory("LC_Appearance")]
        public Color MainImageAreaBorderColor
        {
            get { return mainImageAreaBorderColor; }
            set
            {
                if (mainImageAreaBorderColor == value)
                    return;
                mainImageAreaBorderColor = value;
                NotifyPropChange(DesktopAlertPropertyIds.MainImageAreaBorderColor);
            }
        }

        protected bool ShouldSerializeMainImageAreaBorderColor()
        {
            // Only a set color is serialized; Color.Empty is the unset state.
            return mainImageAreaBorderColor != Color.Empty;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetMainImageAreaBorderColor()
        {
            MainImageAreaBorderColor = Color.Empty;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color MainImageAreaBorderColorResolved
        {
            get
            {
                var borderColor = MainImageAreaBorderColor;
                // Resolution order: an explicit color, then the application styling value, then
                // the Office2007 transparent border, then the resolved window border color, then a
                // fixed fallback.
                if (!borderColor.IsEmpty)
                    return borderColor;

                // role is used without a null check, so this getter assumes a styling role is
                // present.
                var role = ComponentRole as UltraDesktopAlertRole;
                var styledValue = role.GetPropertyValue(UltraDesktopAlertApplicationStylingCustomProperty.MainImageAreaBorderColor, borderColor);
                // The styled value is used only when it is a Color that is not empty; any other
                // result falls through to the style checks.
                if (styledValue is Color && !((Color)styledValue).IsEmpty)
                    return (Color)styledValue;

                // Under the Office2007 style the main image area border is transparent when no
                // color comes from the control or styling.
                if (IsOffice2007Style)
                    return Color.Transparent;

                // Only the border color is requested, and it is resolved in the ControlBorders
                // context rather than the All context ResolveAppearance uses.
                var appearanceData = new AppearanceData();
                var requestedProps = AppearancePropFlags.BorderColor;
                AppearanceManager.ResolveWindowAppearance(DesktopAlertAppearanceManager.ResolveWindowAppearanceContext.ControlBorders, ref appearanceData, ref requestedProps);
                if (!appearanceData.BorderColor.IsEmpty)
                    return appearanceData.BorderColor;

                // When no appearance supplies a border color, the outer border color of the
                // WindowsLiveMessenger palette is returned, so this getter never returns an empty
                // color from this branch.
                return DesktopAlertAppearanceManager.WindowsLiveMessengerColors.ControlOuterBorderColor;
            }
        }

        [LocalizedDescription("UltraDesktopAlert_P_Style")]
        [LocalizedCategory("LC_Behavior")]
        public DesktopAlertStyle Style
        {
            get { return style; }
            set
            {
                if (style == value)
                    return;
                style = value;
                NotifyPropChange(DesktopAlertPropertyIds.Style);
            }
        }

        protected bool ShouldSerializeStyle()
        {
            // Only a style other than Default is written by the designer.
            return style != DesktopAlertStyle.Default;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetStyle()
        {
            Style = DesktopAlertStyle.Default;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DesktopAlertStyle StyleResolved
        {
            get
            {
                var alertStyle = Style;
                var role = ComponentRole as UltraDesktopAlertRole;
                // A style value from application styling overrides the control's own setting; any
                // value other than WindowsLiveMessenger resolves to Office2007.
                var styledValue = role.GetPropertyValue(UltraDesktopAlertApplicationStylingCustomProperty.Style, alertStyle);
                if (styledValue is DesktopAlertStyle && (DesktopAlertStyle)styledValue != DesktopAlertStyle.Default)
                    return (DesktopAlertStyle)styledValue;
                // A new instance with Style at Default therefore resolves to Office2007, which
                // makes IsOffice2007Style true and selects every style-dependent default in this
                // class.
                return alertStyle == DesktopAlertStyle.WindowsLiveMessenger
                    ? DesktopAlertStyle.WindowsLiveMessenger
                    : DesktopAlertStyle.Office2007;
            }
        }

        [LocalizedDescription("UltraDesktopAlert_P_Opacity")]
        [LocalizedCategory("LC_Appearance")]
        public float Opacity
        {
            get { return opacity; }
            set
            {
                if (opacity == value)
                    return;
                // Must be within 0..1; 0 means unset and resolves to 0.8 for Office 2007 and 1 for
                // other styles.
                if (value < 0f || value > 1f)
                    throw new Exception(SR.GetString("UltraDesktopAlert_Exception_Opacity"));
                opacity = value;
                NotifyPropChange(DesktopAlertPropertyIds.Opacity);
            }
        }

        protected bool ShouldSerializeOpacity()
        {
            // A stored 0 is never serialized, so an explicit 0 is treated the same as unset.
            return opacity != defaultOpacity;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetOpacity()
        {
            Opacity = defaultOpacity;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float OpacityResolved
        {
            get
            {
                // An opacity of 0.5 resolves to 0.5; 0 resolves to 0.8 under the Office2007 style
                // and 1 under any other.
                var value = Opacity;
                if (value != defaultOpacity)
                    return value;
                return IsOffice2007Style ? 0.8f : 1f;
            }
        }

        internal bool IsOffice2007Style
        {
            // Recomputed on each read, so every style-dependent Resolved getter queries
            // StyleResolved and the styling role again.
            get { return StyleResolved == DesktopAlertStyle.Office2007; }
        }

        [LocalizedDescription("UltraDesktopAlert_P_Appearance")]
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase Appearance
        {
            // Reading goes through GetAppearance, which creates the slot and links it to
            // Appearances on first use, so reading this property allocates.
            get { return GetAppearance(APPEARANCE_INDEX); }
            set
            {
                // SetAppearance returns true only when a different instance is stored, so the
                // notification is raised only for a real change.
                if (SetAppearance(APPEARANCE_INDEX, value))
                    NotifyPropChange(DesktopAlertPropertyIds.Appearance);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasAppearance
        {
            // Unlike the getter, this check allocates nothing, which lets callers test for an
            // appearance without creating one.
            get { return GetHasAppearance(APPEARANCE_INDEX); }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeAppearance()
        {
            // False when the slot was never created or holds no appearance; otherwise the holder
            // decides.
            return GetShouldSerializeAppearance(APPEARANCE_INDEX);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAppearance()
        {
            // Forwards to the private ResetAppearance(int) overload, which does nothing when the
            // slot holds no appearance.
            ResetAppearance(APPEARANCE_INDEX);
        }

        [LocalizedDescription("UltraDesktopAlert_P_ButtonAppearance")]
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase ButtonAppearance
        {
            // Same slot pattern as Appearance at index 1; the property id passed to
            // NotifyPropChange must be the one OnSubObjectPropChanged maps for this index, or
            // edits inside the appearance would be reported under another property.
            get { return GetAppearance(BUTTONAPPEARANCE_INDEX); }
            set
            {
                if (SetAppearance(BUTTONAPPEARANCE_INDEX, value))
                    NotifyPropChange(DesktopAlertPropertyIds.ButtonAppearance);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasButtonAppearance
        {
            get { return GetHasAppearance(BUTTONAPPEARANCE_INDEX); }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeButtonAppearance()
        {
            return GetShouldSerializeAppearance(BUTTONAPPEARANCE_INDEX);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetButtonAppearance()
        {
            ResetAppearance(BUTTONAPPEARANCE_INDEX);
        }

        [LocalizedDescription("UltraDesktopAlert_P_ButtonHotTrackAppearance")]
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase ButtonHotTrackAppearance
        {
            // Index 2; the hot-track and pressed button appearances are separate slots, so each
            // can be set or reset on its own.
            get { return GetAppearance(BUTTONHOTTRACKAPPEARANCE_INDEX); }
            set
            {
                if (SetAppearance(BUTTONHOTTRACKAPPEARANCE_INDEX, value))
                    NotifyPropChange(DesktopAlertPropertyIds.ButtonHotTrackAppearance);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasButtonHotTrackAppearance
        {
            get { return GetHasAppearance(BUTTONHOTTRACKAPPEARANCE_INDEX); }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeButtonHotTrackAppearance()
        {
            return GetShouldSerializeAppearance(BUTTONHOTTRACKAPPEARANCE_INDEX);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetButtonHotTrackAppearance()
        {
            ResetAppearance(BUTTONHOTTRACKAPPEARANCE_INDEX);
        }

        [LocalizedDescription("UltraDesktopAlert_P_ButtonPressedAppearance")]
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase ButtonPressedAppearance
        {
            get { return GetAppearance(BUTTONPRESSEDAPPEARANCE_INDEX); }
            set
            {
                if (SetAppearance(BUTTONPRESSEDAPPEARANCE_INDEX, value))
                    NotifyPropChange(DesktopAlertPropertyIds.ButtonPressedAppearance);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasButtonPressedAppearance
        {
            get { return GetHasAppearance(BUTTONPRESSEDAPPEARANCE_INDEX); }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeButtonPressedAppearance()
        {
            return GetShouldSerializeAppearance(BUTTONPRESSEDAPPEARANCE_INDEX);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetButtonPressedAppearance()
        {
            ResetAppearance(BUTTONPRESSEDAPPEARANCE_INDEX);
        }

        [LocalizedDescription("UltraDesktopAlert_P_CaptionAreaAppearance")]
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase CaptionAreaAppearance
        {
            // Index 4 for the area around the caption; the caption text itself uses
            // CAPTIONAPPEARANCE_INDEX, slot 6.
            get { return GetAppearance(CAPTIONAREAAPPEARANCE_INDEX); }
            set
            {
                if (SetAppearance(CAPTIONAREAAPPEARANCE_INDEX, value))
                    NotifyPropChange(DesktopAlertPropertyIds.CaptionAreaAppearance);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasCaptionAreaAppearance
        {
            get { return GetHasAppearance(CAPTIONAREAAPPEARANCE_INDEX); }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeCaptionAreaAppearance()
        {
            return GetShouldSerializeAppearance(CAPTIONAREAAPPEARANCE_INDEX);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetCaptionAreaAppearance()
        {
            ResetAppearance(CAPTIONAREAAPPEARANCE_INDEX);
        }

        [LocalizedDescription("UltraDesktopAlert_P_CaptionAreaImageSize")]
        [LocalizedCategory("LC_Appearance")]
        public Size CaptionAreaImageSize
        {
            get { return captionAreaImageSize; }
            set
            {
                if (captionAreaImageSize == value)
                    return;
                // Same validation as the other image sizes: zero allowed, negatives throw with the
                // property name in the message.
                if (value.Width < 0 || value.Height < 0)
                    throw new Exception(SR.GetString("UltraDesktopAlert_Exception_NegativeSize", new object[] { "CaptionAreaImageSize" }));
                captionAreaImageSize = value;
                NotifyPropChange(DesktopAlertPropertyIds.CaptionAreaImageSize);
            }
        }

        protected bool ShouldSerializeCaptionAreaImageSize()
        {
            // Serialized only when different from 16x16.
            return captionAreaImageSize != defaultCaptionAreaImageSize;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetCaptionAreaImageSize()
        {
            CaptionAreaImageSize = defaultCaptionAreaImageSize;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Size CaptionAreaImageSizeResolved
        {
            get { return DesktopAlertUtilities.GetResolvedSize(CaptionAreaImageSize, minimumUISize); }
        }

        [LocalizedDescription("UltraDesktopAlert_P_GripAreaAppearance")]
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase GripAreaAppearance
        {
            // Index 5; the getter and setter share the same lazy slot creation as the other
            // appearances.
            get { return GetAppearance(GRIPAREAAPPEARANCE_INDEX); }
            set
            {
                if (SetAppearance(GRIPAREAAPPEARANCE_INDEX, value))
                    NotifyPropChange(DesktopAlertPropertyIds.GripAreaAppearance);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasGripAreaAppearance
        {
            get { return GetHasAppearance(GRIPAREAAPPEARANCE_INDEX); }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeGripAreaAppearance()
        {
            return GetShouldSerializeAppearance(GRIPAREAAPPEARANCE_INDEX);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetGripAreaAppearance()
        {
            ResetAppearance(GRIPAREAAPPEARANCE_INDEX);
        }

        [LocalizedDescription("UltraDesktopAlert_P_CaptionAppearance")]
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase CaptionAppearance
        {
            get { return GetAppearance(CAPTIONAPPEARANCE_INDEX); }
            set
            {
                if (SetAppearance(CAPTIONAPPEARANCE_INDEX, value))
                    NotifyPropChange(DesktopAlertPropertyIds.CaptionAppearance);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasCaptionAppearance
        {
            get { return GetHasAppearance(CAPTIONAPPEARANCE_INDEX); }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeCaptionAppearance()
        {
            return GetShouldSerializeAppearance(CAPTIONAPPEARANCE_INDEX);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetCaptionAppearance()
        {
            ResetAppearance(CAPTIONAPPEARANCE_INDEX);
        }

        [LocalizedDescription("UltraDesktopAlert_P_CaptionHotTrackAppearance")]
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase CaptionHotTrackAppearance
        {
            get { return GetAppearance(CAPTIONHOTTRACKAPPEARANCE_INDEX); }
            set
            {
                if (SetAppearance(CAPTIONHOTTRACKAPPEARANCE_INDEX, value))
                    NotifyPropChange(DesktopAlertPropertyIds.CaptionHotTrackAppearance);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasCaptionHotTrackAppearance
        {
            get { return GetHasAppearance(CAPTIONHOTTRACKAPPEARANCE_INDEX); }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeCaptionHotTrackAppearance()
        {
            return GetShouldSerializeAppearance(CAPTIONHOTTRACKAPPEARANCE_INDEX);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetCaptionHotTrackAppearance()
        {
            ResetAppearance(CAPTIONHOTTRACKAPPEARANCE_INDEX);
        }

        [LocalizedDescription("UltraDesktopAlert_P_TextAppearance")]
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase TextAppearance
        {
            // Index 7 for the main text; its hot-track variant is slot 10.
            get { return GetAppearance(TEXTAPPEARANCE_INDEX); }
            set
            {
                if (SetAppearance(TEXTAPPEARANCE_INDEX, value))
                    NotifyPropChange(DesktopAlertPropertyIds.TextAppearance);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasTextAppearance
        {
            get { return GetHasAppearance(TEXTAPPEARANCE_INDEX); }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeTextAppearance()
        {
            return GetShouldSerializeAppearance(TEXTAPPEARANCE_INDEX);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetTextAppearance()
        {
            ResetAppearance(TEXTAPPEARANCE_INDEX);
        }

        [LocalizedDescription("UltraDesktopAlert_P_TextHotTrackAppearance")]
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase TextHotTrackAppearance
        {
            get { return GetAppearance(TEXTHOTTRACKAPPEARANCE_INDEX); }
            set
            {
                if (SetAppearance(TEXTHOTTRACKAPPEARANCE_INDEX, value))
                    NotifyPropChange(DesktopAlertPropertyIds.TextHotTrackAppearance);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasTextHotTrackAppearance
        {
            get { return GetHasAppearance(TEXTHOTTRACKAPPEARANCE_INDEX); }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeTextHotTrackAppearance()
        {
            return GetShouldSerializeAppearance(TEXTHOTTRACKAPPEARANCE_INDEX);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetTextHotTrackAppearance()
        {
            ResetAppearance(TEXTHOTTRACKAPPEARANCE_INDEX);
        }

        [LocalizedDescription("UltraDesktopAlert_P_FooterTextAppearance")]
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase FooterTextAppearance
        {
            // Index 8 for the footer text; its hot-track variant is slot 11, the last slot below
            // APPEARANCE_PROPERTY_COUNT.
            get { return GetAppearance(FOOTERTEXTAPPEARANCE_INDEX); }
            set
            {
                if (SetAppearance(FOOTERTEXTAPPEARANCE_INDEX, value))
                    NotifyPropChange(DesktopAlertPropertyIds.FooterTextAppearance);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasFooterTextAppearance
        {
            get { return GetHasAppearance(FOOTERTEXTAPPEARANCE_INDEX); }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeFooterTextAppearance()
        {
            return GetShouldSerializeAppearance(FOOTERTEXTAPPEARANCE_INDEX);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetFooterTextAppearance()
        {
            ResetAppearance(FOOTERTEXTAPPEARANCE_INDEX);
        }

        [LocalizedDescription("UltraDesktopAlert_P_FooterTextHotTrackAppearance")]
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase FooterTextHotTrackAppearance
        {
            get { return GetAppearance(FOOTERTEXTHOTTRACKAPPEARANCE_INDEX); }
            set
            {
                if (SetAppearance(FOOTERTEXTHOTTRACKAPPEARANCE_INDEX, value))
                    NotifyPropChange(DesktopAlertPropertyIds.FooterTextHotTrackAppearance);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasFooterTextHotTrackAppearance
        {
            get { return GetHasAppearance(FOOTERTEXTHOTTRACKAPPEARANCE_INDEX); }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeFooterTextHotTrackAppearance()
        {
            return GetShouldSerializeAppearance(FOOTERTEXTHOTTRACKAPPEARANCE_INDEX);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetFooterTextHotTrackAppearance()
        {
            ResetAppearance(FOOTERTEXTHOTTRACKAPPEARANCE_INDEX);
        }

        [LocalizedDescription("UltraDesktopAlert_P_Appearances")]
        [LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AppearancesCollection Appearances
        {
            get
            {
                if (appearances == null)
                {
                    // Created without an image list provider; the change handler is hooked so
                    // edits inside the collection are reported.
                    appearances = new AppearancesCollection(null);
                    appearances.SubObjectPropChanged += SubObjectPropChangeHandler;
                }
                return appearances;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeAppearances()
        {
            // Reads the field, so checking serialization does not create the collection; an empty
            // collection is not serialized.
            return appearances != null && appearances.Count > 0;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void ResetAppearances()
        {
            // With no collection nothing needs unhooking; the next read of Appearances creates a
            // fresh collection.
            if (appearances == null)
                return;
            // Unhooked before the reference is dropped, so the old collection no longer raises
            // changes into this control.
            appearances.SubObjectPropChanged -= SubObjectPropChangeHandler;
            appearances = null;
        }

        protected SubObjectPropChangeEventHandler SubObjectPropChangeHandler
        {
            get
            {
                // Created once and reused, so the same delegate is added to and removed from
                // buttons, holders and the appearances collection.
                if (subObjectPropChangeHandler == null)
                    subObjectPropChangeHandler = new SubObjectPropChangeEventHandler(OnSubObjectPropChanged);
                return subObjectPropChangeHandler;
            }
        }

        internal DesktopAlertImageManager ImageManager
        {
            get
            {
                // The image manager is built with this component's type rather than with the
                // instance.
                if (imageManager == null)
                    imageManager = new DesktopAlertImageManager(typeof(UltraDesktopAlert));
                return imageManager;
            }
        }

        internal DesktopAlertWindowInfoManager WindowInfoManager
        {
            get
            {
                // The window manager receives this component as owner; Show, Close, IsOpen,
                // GetWindowInfo and OpenWindows all create it on demand through this property.
                if (windowInfoManager == null)
                    windowInfoManager = new DesktopAlertWindowInfoManager(this);
                return windowInfoManager;
            }
        }

        internal DesktopAlertAppearanceManager AppearanceManager
        {
            get
            {
                // AppearanceManager serves every Resolve method below and
                // MainImageAreaBorderColorResolved.
                if (appearanceManager == null)
                    appearanceManager = new DesktopAlertAppearanceManager(this);
                return appearanceManager;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UltraDesktopAlertEventManager EventManager
        {
            get
            {
                // The click handlers fire their events through this manager; it is created the
                // first time any event is fired or the property is read.
                if (eventManager == null)
                    eventManager = new UltraDesktopAlertEventManager(this);
                return eventManager;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasOpenWindows
        {
            get
            {
                // Reports no open windows while designing or initializing, whatever the manager
                // holds.
                if (DesignMode || IsInitializing)
                    return false;
                // Reads the field, so when no window was ever shown the answer is false without
                // creating a manager.
                return windowInfoManager != null && windowInfoManager.HasOpenWindows;
            }
        }

        [LocalizedDescription("UltraDesktopAlert_P_TreatCaptionAsLink")]
        [LocalizedCategory("LC_Behavior")]
        public DefaultableBoolean TreatCaptionAsLink
        {
            get { return treatCaptionAsLink; }
            set
            {
                if (treatCaptionAsLink == value)
                    return;
                treatCaptionAsLink = value;
                NotifyPropChange(DesktopAlertPropertyIds.TreatCaptionAsLink);
            }
        }

        protected bool ShouldSerializeTreatCaptionAsLink()
        {
            return treatCaptionAsLink != DefaultableBoolean.Default;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetTreatCaptionAsLink()
        {
            TreatCaptionAsLink = DefaultableBoolean.Default;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool TreatCaptionAsLinkResolved
        {
            get
            {
                // Caption and text links default by style, true only under Office2007, while the
                // footer text default is always true.
                switch (TreatCaptionAsLink)
                {
                    case DefaultableBoolean.Default:
                        return IsOffice2007Style;
                    case DefaultableBoolean.True:
                        return true;
                    default:
                        return false;
                }
            }
        }

        [LocalizedDescription("UltraDesktopAlert_P_TreatFooterTextAsLink")]
        [LocalizedCategory("LC_Behavior")]
        public DefaultableBoolean TreatFooterTextAsLink
        {
            get { return treatFooterTextAsLink; }
            set
            {
                if (treatFooterTextAsLink == value)
                    return;
                treatFooterTextAsLink = value;
                NotifyPropChange(DesktopAlertPropertyIds.TreatFooterTextAsLink);
            }
        }

        protected bool ShouldSerializeTreatFooterTextAsLink()
        {
            return treatFooterTextAsLink != DefaultableBoolean.Default;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetTreatFooterTextAsLink()
        {
            TreatFooterTextAsLink = DefaultableBoolean.Default;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool TreatFooterTextAsLinkResolved
        {
            get
            {
                // Default and True both resolve to true, independent of the alert style.
                switch (TreatFooterTextAsLink)
                {
                    case DefaultableBoolean.Default:
                    case DefaultableBoolean.True:
                        return true;
                    default:
                        return false;
                }
            }
        }

        [LocalizedDescription("UltraDesktopAlert_P_TreatTextAsLink")]
        [LocalizedCategory("LC_Behavior")]
        public DefaultableBoolean TreatTextAsLink
        {
            get { return treatTextAsLink; }
            set
            {
                if (treatTextAsLink == value)
                    return;
                treatTextAsLink = value;
                NotifyPropChange(DesktopAlertPropertyIds.TreatTextAsLink);
            }
        }

        protected bool ShouldSerializeTreatTextAsLink()
        {
            return treatTextAsLink != DefaultableBoolean.Default;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetTreatTextAsLink()
        {
            TreatTextAsLink = DefaultableBoolean.Default;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool TreatTextAsLinkResolved
        {
            get
            {
                // Same rule as the caption: Default follows IsOffice2007Style.
                switch (TreatTextAsLink)
                {
                    case DefaultableBoolean.Default:
                        return IsOffice2007Style;
                    case DefaultableBoolean.True:
                        return true;
                    default:
                        return false;
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ReadOnlyCollection<UltraDesktopAlertWindowInfo> OpenWindows
        {
            // Reading this creates the window manager if needed; callers cannot add or remove
            // windows through the returned collection.
            get { return WindowInfoManager.OpenWindowsList.AsReadOnly(); }
        }

        /// <summary>
        /// Appearance slots are created on first use and linked to the shared Appearances
        /// collection; an index out of range returns null.
        /// </summary>
        private AppearanceBase GetAppearance(int index)
        {
            // Out-of-range indexes return null instead of throwing; all callers in this class pass
            // one of the index constants.
            if (index < 0 || index >= APPEARANCE_PROPERTY_COUNT)
                return null;

            // The array is sized by APPEARANCE_PROPERTY_COUNT and created once.
            if (appearanceHolder == null)
                appearanceHolder = new AppearanceHolder[APPEARANCE_PROPERTY_COUNT];

            if (appearanceHolder[index] == null)
            {
                // A new holder is hooked at creation, so changes to its appearance reach
                // OnSubObjectPropChanged and are mapped back to this slot.
                appearanceHolder[index] = new AppearanceHolder();
                appearanceHolder[index].SubObjectPropChanged += SubObjectPropChangeHandler;
            }

            // Linking the holder reads Appearances, so the first access to any appearance property
            // also creates the shared collection.
            if (appearanceHolder[index].Collection == null)
                appearanceHolder[index].Collection = Appearances;

            // Returns whatever the holder supplies for its appearance; this class does not create
            // the appearance object itself.
            return appearanceHolder[index].Appearance;
        }

        private bool SetAppearance(int index, AppearanceBase value)
        {
            if (index < 0 || index >= APPEARANCE_PROPERTY_COUNT)
                return false;

            // The same preparation as GetAppearance runs here, so a value can be set without any
            // earlier read.
            if (appearanceHolder == null)
                appearanceHolder = new AppearanceHolder[APPEARANCE_PROPERTY_COUNT];

            if (appearanceHolder[index] == null)
            {
                appearanceHolder[index] = new AppearanceHolder();
                appearanceHolder[index].SubObjectPropChanged += SubObjectPropChangeHandler;
            }

            if (appearanceHolder[index].Collection == null)
                appearanceHolder[index].Collection = Appearances;

            // Assigning the same instance again reports no change, so no notification follows.
            if (ReferenceEquals(value, appearanceHolder[index].Appearance))
                return false;

            // Only the holder is updated; the caller raises the property notification when this
            // returns true.
            appearanceHolder[index].Appearance = value;
            return true;
        }

        private bool GetHasAppearance(int index)
        {
            if (index < 0 || index >= APPEARANCE_PROPERTY_COUNT)
                return false;
            // Short-circuits on a missing array or slot, so the test never allocates.
            return appearanceHolder != null && appearanceHolder[index] != null && appearanceHolder[index].HasAppearance;
        }

        private bool GetShouldSerializeAppearance(int index)
        {
            if (index < 0 || index >= APPEARANCE_PROPERTY_COUNT)
                return false;
            // The index check repeats the one in GetHasAppearance; a slot without an appearance is
            // never serialized.
            return GetHasAppearance(index) && appearanceHolder[index].ShouldSerialize();
        }

        private void ResetAppearance(int index)
        {
            if (index < 0 || index >= APPEARANCE_PROPERTY_COUNT)
                return;
            // Only the holder is reset; the slot, its handler and its collection link remain.
            if (GetHasAppearance(index))
                appearanceHolder[index].Reset();
        }

        /// <summary>
        /// Unhooks and disposes each appearance before clearing its slot.
        /// </summary>
        private void DisposeAppearances()
        {
            if (appearanceHolder == null)
                return;

            // Each slot is unhooked before its appearance is disposed, so changes raised during
            // disposal no longer reach this control; empty slots are skipped.
            for (var i = 0; i < APPEARANCE_PROPERTY_COUNT; i++)
            {
                var holder = appearanceHolder[i];
                if (holder == null)
                    continue;

                holder.SubObjectPropChanged -= SubObjectPropChangeHandler;
                if (holder.HasAppearance)
                    holder.Appearance.Dispose();
                // Clearing the slot means a later GetAppearance would start with a new holder.
                appearanceHolder[i] = null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Open windows are released first, then appearances, the image manager and alert
            // buttons; the base class is disposed last in both the disposing and finalizing cases.
            if (disposing)
            {
                if (windowInfoManager != null)
                {
                    windowInfoManager.Dispose();
                    windowInfoManager = null;
                }

                DisposeAppearances();

                // The cast lets Dispose run even when the manager implements IDisposable
                // explicitly.
                if (imageManager != null)
                    ((IDisposable)imageManager).Dispose();

                if (alertButtons != null)
                {
                    // Unhooked first, so any change the collection raises while being disposed no
                    // longer reaches this control.
                    alertButtons.SubObjectPropChanged -= SubObjectPropChangeHandler;
                    alertButtons.Dispose();
                    alertButtons = null;
                }
            }
            base.Dispose(disposing);
        }

        public UltraDesktopAlertWindowInfo Show(UltraDesktopAlertShowWindowInfo windowInfo)
        {
            // A null argument throws ArgumentNullException rather than showing an empty window.
            if (windowInfo == null)
                throw new ArgumentNullException("windowInfo");

            var key = windowInfo.Key;
            // Keys must be unique among open windows; an empty or null key is not checked.
            if (!string.IsNullOrEmpty(key))
                WindowInfoManager.VerifyKeyDoesNotExist(key);

            // The window info is built with this component as owner and shown at once; the caller
            // keeps it for Close or IsOpen.
            var openedWindow = new UltraDesktopAlertWindowInfo(this, windowInfo);
            openedWindow.Show();
            return openedWindow;
        }

        /// <summary>
        /// These overloads carry no key, so no uniqueness check is needed.
        /// </summary>
        public UltraDesktopAlertWindowInfo Show(string caption, string text)
        {
            var showInfo = new UltraDesktopAlertShowWindowInfo(caption, text);
            var openedWindow = new UltraDesktopAlertWindowInfo(this, showInfo);
            openedWindow.Show();
            return openedWindow;
        }

        public UltraDesktopAlertWindowInfo Show(string caption, string text, Image image)
        {
            // Same as the two-argument overload, with the image added to the show info.
            var showInfo = new UltraDesktopAlertShowWindowInfo(caption, text, image);
            var openedWindow = new UltraDesktopAlertWindowInfo(this, showInfo);
            openedWindow.Show();
            return openedWindow;
        }

        public void Close(UltraDesktopAlertWindowInfo windowInfo)
        {
            if (windowInfo == null)
                throw new ArgumentNullException("windowInfo");

            // Closing a window the manager does not track, for example one already closed, throws
            // instead of doing nothing.
            var manager = WindowInfoManager;
            if (!manager.Exists(windowInfo))
                throw new Exception(SR.GetString("UltraDesktopAlert_Exception_WindowNotOpen"));
            manager.Close(windowInfo);
        }

        public void Close(string key)
        {
            var manager = WindowInfoManager;
            // A key with no open window gives null from the indexer, which is turned into the same
            // exception as Close(windowInfo).
            var windowInfo = manager[key];
            if (windowInfo == null)
                throw new Exception(SR.GetString("UltraDesktopAlert_Exception_WindowNotOpen"));
            manager.Close(windowInfo);
        }

        public void CloseAll()
        {
            // Delegates entirely to the manager and creates it if needed, so CloseAll before any
            // Show does nothing visible.
            WindowInfoManager.CloseAll();
        }

        public UltraDesktopAlertWindowInfo GetWindowInfo(string key)
        {
            // Returns the indexer result as is; Close(string) treats a null from the same indexer
            // as "not open".
            return WindowInfoManager[key];
        }

        public bool IsOpen(UltraDesktopAlertWindowInfo windowInfo)
        {
            // Both IsOpen overloads create the manager on first use and ask it directly.
            return WindowInfoManager.Exists(windowInfo);
        }

        public bool IsOpen(string key)
        {
            return WindowInfoManager.Exists(key);
        }

        protected virtual void OnSubObjectPropChanged(PropChangeInfo propChange)
        {
            // Changes from each appearance slot are mapped to the matching property id.
            var propertyId = DesktopAlertPropertyIds.Undefined;

            // Slots are compared by their root appearance; the first match in index order decides
            // the property id.
            if (appearanceHolder != null)
            {
                if (IsRootAppearanceOf(APPEARANCE_INDEX, propChange))
                    propertyId = DesktopAlertPropertyIds.Appearance;
                else if (IsRootAppearanceOf(BUTTONAPPEARANCE_INDEX, propChange))
                    propertyId = DesktopAlertPropertyIds.ButtonAppearance;
                else if (IsRootAppearanceOf(BUTTONHOTTRACKAPPEARANCE_INDEX, propChange))
                    propertyId = DesktopAlertPropertyIds.ButtonHotTrackAppearance;
                else if (IsRootAppearanceOf(BUTTONPRESSEDAPPEARANCE_INDEX, propChange))
                    propertyId = DesktopAlertPropertyIds.ButtonPressedAppearance;
                else if (IsRootAppearanceOf(CAPTIONAREAAPPEARANCE_INDEX, propChange))
                    propertyId = DesktopAlertPropertyIds.CaptionAreaAppearance;
                else if (IsRootAppearanceOf(GRIPAREAAPPEARANCE_INDEX, propChange))
                    propertyId = DesktopAlertPropertyIds.GripAreaAppearance;
                else if (IsRootAppearanceOf(CAPTIONAPPEARANCE_INDEX, propChange))
                    propertyId = DesktopAlertPropertyIds.CaptionAppearance;
                else if (IsRootAppearanceOf(TEXTAPPEARANCE_INDEX, propChange))
                    propertyId = DesktopAlertPropertyIds.TextAppearance;
                else if (IsRootAppearanceOf(FOOTERTEXTAPPEARANCE_INDEX, propChange))
                    propertyId = DesktopAlertPropertyIds.FooterTextAppearance;
                else if (IsRootAppearanceOf(CAPTIONHOTTRACKAPPEARANCE_INDEX, propChange))
                    propertyId = DesktopAlertPropertyIds.CaptionHotTrackAppearance;
                else if (IsRootAppearanceOf(TEXTHOTTRACKAPPEARANCE_INDEX, propChange))
                    propertyId = DesktopAlertPropertyIds.TextHotTrackAppearance;
                else if (IsRootAppearanceOf(FOOTERTEXTHOTTRACKAPPEARANCE_INDEX, propChange))
                    propertyId = DesktopAlertPropertyIds.FooterTextHotTrackAppearance;
            }

            // A change raised by the alert buttons keeps its own PropId, cast to
            // DesktopAlertPropertyIds, so the button collection must use the same numbering; this
            // check runs after the appearance checks and overrides them.
            if (alertButtons != null && ReferenceEquals(propChange.Source, alertButtons))
                propertyId = (DesktopAlertPropertyIds)propChange.PropId;

            // Changes from unknown sources stay Undefined and are not forwarded.
            if (propertyId != DesktopAlertPropertyIds.Undefined)
                NotifyPropChange(propertyId, propChange);
        }

        private bool IsRootAppearanceOf(int index, PropChangeInfo propChange)
        {
            // Called only inside the appearanceHolder null check above; an empty slot never
            // matches.
            return appearanceHolder[index] != null &&
                   ReferenceEquals(propChange.Source, appearanceHolder[index].RootAppearance);
        }

        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // The change info runs through the same mapping before the base class handles the
            // event.
            OnSubObjectPropChanged(e.ChangeInfo);
            base.OnPropertyChanged(e);
        }

        internal void OnButtonClick(DesktopAlertButtonType buttonType, UltraDesktopAlertButton button, UltraDesktopAlertWindowInfo windowInfo, Rectangle clientRect)
        {
            // With no matching case, for example an unknown button type, the window closes with
            // reason Undefined.
            var closeWindow = true;
            var closeReason = DesktopAlertCloseReason.Undefined;

            switch (buttonType)
            {
                case DesktopAlertButtonType.AlertButton:
                    // Handlers may set CloseWindow to false to keep the window open after an alert
                    // button click.
                    var clickedArgs = new AlertButtonClickedEventArgs(button, windowInfo, true);
                    EventManager.FireEvent(DesktopAlertEventIds.AlertButtonClicked, clickedArgs);
                    closeReason = DesktopAlertCloseReason.AlertButtonClicked;
                    closeWindow = clickedArgs.CloseWindow;
                    break;
                case DesktopAlertButtonType.CloseButton:
                    closeReason = DesktopAlertCloseReason.CloseButtonClicked;
                    // The close button ignores handlers: there is no event here and the window
                    // always closes.
                    closeWindow = true;
                    break;
                case DesktopAlertButtonType.DropDownButton:
                    System.Windows.Forms.Control alertWindow = windowInfo.DesktopAlertWindow;
                    // The client rectangle is converted through the alert window, so handlers get
                    // the button bounds in screen coordinates.
                    var screenRect = alertWindow.RectangleToScreen(clientRect);
                    var dropDownArgs = new DropDownButtonClickedEventArgs(windowInfo, screenRect);
                    EventManager.FireEvent(DesktopAlertEventIds.DropDownButtonClicked, dropDownArgs);
                    // The drop-down button never closes the window; handlers receive its bounds in
                    // screen coordinates.
                    closeWindow = false;
                    break;
            }

            // BeforeCloseHelper receives the reason chosen above, so closing handlers can tell
            // alert button, close button and link clicks apart.
            if (closeWindow)
                windowInfo.BeforeCloseHelper(closeReason);
        }

        internal void OnLinkClick(DesktopAlertLinkType linkType, UltraDesktopAlertWindowInfo windowInfo, FormattedLinkLabel.LinkClickedEventArgs linkClickedArgs)
        {
            var linkArgs = new DesktopAlertLinkClickedEventArgs(windowInfo, linkClickedArgs, linkType, true);
            // Built like the alert button arguments; when CloseWindow is still true after handlers
            // run, the window closes with reason LinkClicked.
            EventManager.FireEvent(DesktopAlertEventIds.DesktopAlertLinkClicked, linkArgs);
            if (linkArgs.CloseWindow)
                windowInfo.BeforeCloseHelper(DesktopAlertCloseReason.LinkClicked);
        }

        public void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // Resolves the full window appearance in the All context; the border color getter uses
            // the narrower ControlBorders context.
            AppearanceManager.ResolveWindowAppearance(DesktopAlertAppearanceManager.ResolveWindowAppearanceContext.All, ref appearance, ref requestedProps);
        }

        public void ResolveAlertButtonAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, ButtonUIState state)
        {
            // Passing null as the button resolves the appearance shared by alert buttons rather
            // than one button's own.
            AppearanceManager.ResolveAlertButtonAppearance(null, ref appearance, ref requestedProps, state);
        }

        public void ResolveAlertButtonAppearance(UltraDesktopAlertButton button, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, ButtonUIState state)
        {
            AppearanceManager.ResolveAlertButtonAppearance(button, ref appearance, ref requestedProps, state);
        }

        public void ResolveCloseButtonAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, ButtonUIState state)
        {
            // Close and drop-down buttons share one resolver and differ only by the button type
            // passed.
            AppearanceManager.ResolveStockButtonAppearance(ref appearance, ref requestedProps, state, DesktopAlertButtonType.CloseButton);
        }

        public void ResolveDropDownButtonAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, ButtonUIState state)
        {
            AppearanceManager.ResolveStockButtonAppearance(ref appearance, ref requestedProps, state, DesktopAlertButtonType.DropDownButton);
        }

        public void ResolveCaptionAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, FormattedTextUIState state)
        {
            // The shorter caption, text and footer overloads all assume the text is a link.
            ResolveCaptionAppearance(ref appearance, ref requestedProps, state, FormattedTextLinkStatus.IsLink);
        }

        public void ResolveCaptionAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, FormattedTextUIState state, FormattedTextLinkStatus linkStatus)
        {
            // Caption, text and footer call the same resolver with the same three flags, differing
            // only in link type and link status.
            AppearanceManager.ResolveFormattedTextAppearance(DesktopAlertLinkType.Caption, linkStatus, ref appearance, ref requestedProps, state, true, true, false);
        }

        public void ResolveTextAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, FormattedTextUIState state)
        {
            ResolveTextAppearance(ref appearance, ref requestedProps, state, FormattedTextLinkStatus.IsLink);
        }

        public void ResolveTextAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, FormattedTextUIState state, FormattedTextLinkStatus linkStatus)
        {
            AppearanceManager.ResolveFormattedTextAppearance(DesktopAlertLinkType.Text, linkStatus, ref appearance, ref requestedProps, state, true, true, false);
        }

        public void ResolveFooterTextAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, FormattedTextUIState state)
        {
            ResolveFooterTextAppearance(ref appearance, ref requestedProps, state, FormattedTextLinkStatus.IsLink);
        }

        public void ResolveFooterTextAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, FormattedTextUIState state, FormattedTextLinkStatus linkStatus)
        {
            AppearanceManager.ResolveFormattedTextAppearance(DesktopAlertLinkType.Footer, linkStatus, ref appearance, ref requestedProps, state, true, true, false);
        }

        public void ResolveCaptionAreaAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            AppearanceManager.ResolveCaptionAreaAppearance(ref appearance, ref requestedProps);
        }

        public void ResolveGripAreaAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            AppearanceManager.ResolveGripAreaAppearance(ref appearance, ref requestedProps);
        }

        [LocalizedDescription("UltraDesktopAlert_E_AlertButtonClicked")]
        public event AlertButtonClickedHandler AlertButtonClicked
        {
            // Handlers are kept in the component's Events list under static keys from the event
            // manager; the matching OnX method reads the same key back.
            add { Events.AddHandler(UltraDesktopAlertEventManager.AlertButtonClicked_Event, value); }
            remove { Events.RemoveHandler(UltraDesktopAlertEventManager.AlertButtonClicked_Event, value); }
        }

        protected internal virtual void OnAlertButtonClicked(AlertButtonClickedEventArgs e)
        {
            // The as cast yields null when no handler was added, in which case nothing is called.
            var handler = Events[UltraDesktopAlertEventManager.AlertButtonClicked_Event] as AlertButtonClickedHandler;
            if (handler != null)
                handler(this, e);
        }

        [LocalizedDescription("UltraDesktopAlert_E_DesktopAlertClosing")]
        public event DesktopAlertClosingHandler DesktopAlertClosing
        {
            add { Events.AddHandler(UltraDesktopAlertEventManager.DesktopAlertClosing_Event, value); }
            remove { Events.RemoveHandler(UltraDesktopAlertEventManager.DesktopAlertClosing_Event, value); }
        }

        protected internal virtual void OnDesktopAlertClosing(DesktopAlertClosingEventArgs e)
        {
            // Same lookup pattern as OnAlertButtonClicked, keyed by the closing event's key.
            var handler = Events[UltraDesktopAlertEventManager.DesktopAlertClosing_Event] as DesktopAlertClosingHandler;
            if (handler != null)
                handler(this, e);
        }

        [LocalizedDescription("UltraDesktopAlert_E_DesktopAlertClosed")]
        public event DesktopAlertClosedHandler DesktopAlertClosed
        {
            add { Events.AddHandler(UltraDesktopAlertEventManager.DesktopAlertClosed_Event, value); }
            remove { Events.RemoveHandler(UltraDesktopAlertEventManager.DesktopAlertClosed_Event, value); }
        }

        protected internal virtual void OnDesktopAlertClosed(DesktopAlertClosedEventArgs e)
        {
            var handler = Events[UltraDesktopAlertEventManager.DesktopAlertClosed_Event] as DesktopAlertClosedHandler;
            if (handler != null)
                handler(this, e);
        }

        [LocalizedDescription("UltraDesktopAlert_E_DropDownButtonClicked")]
        public event DropDownButtonClickedHandler DropDownButtonClicked
        {
            add { Events.AddHandler(UltraDesktopAlertEventManager.DropDownButtonClicked_Event, value); }
            remove { Events.RemoveHandler(UltraDesktopAlertEventManager.DropDownButtonClicked_Event, value); }
        }

        protected internal virtual void OnDropDownButtonClicked(DropDownButtonClickedEventArgs e)
        {
            var handler = Events[UltraDesktopAlertEventManager.DropDownButtonClicked_Event] as DropDownButtonClickedHandler;
            if (handler != null)
                handler(this, e);
        }

        [LocalizedDescription("UltraDesktopAlert_E_DesktopAlertLinkClicked")]
        public event DesktopAlertLinkClickedHandler DesktopAlertLinkClicked
        {
            add { Events.AddHandler(UltraDesktopAlertEventManager.DesktopAlertLinkClicked_Event, value); }
            remove { Events.RemoveHandler(UltraDesktopAlertEventManager.DesktopAlertLinkClicked_Event, value); }
        }

        protected internal virtual void OnDesktopAlertLinkClicked(DesktopAlertLinkClickedEventArgs e)
        {
            var handler = Events[UltraDesktopAlertEventManager.DesktopAlertLinkClicked_Event] as DesktopAlertLinkClickedHandler;
            if (handler != null)
                handler(this, e);
        }

        [DesignOnly(true)]
        [LocalizedDescription("LD_UltraDesktopAlert_About")]
        [LocalizedCategory("LC_Design")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [ParenthesizePropertyName(true)]
        [Editor(typeof(AboutDialogEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [MergableProperty(false)]
        public object About
        {
            // The property only exists to host the design-time editor and always returns null.
            get { return null; }
        }

        UltraLicense IUltraLicensedComponent.License
        {
            // Returns the license stored by the constructor.
            get { return license; }
        }

        protected override ComponentRole CreateComponentRole()
        {
            // This role is what ButtonStyleResolved, StyleResolved and
            // MainImageAreaBorderColorResolved read through ComponentRole.
            return new UltraDesktopAlertRole(this);
        }

        void ISupportInitialize.BeginInit()
        {
            // The flag is set before OnBeginInit and cleared only after OnEndInit, so overrides
            // run with IsInitializing true.
            isInitializing = true;
            OnBeginInit();
        }

        void ISupportInitialize.EndInit()
        {
            // OnEndInit runs while IsInitializing is still true; the flag is cleared only
            // afterwards.
            OnEndInit();
            isInitializing = false;
        }

        /// <summary>
        /// Empty hooks for derived classes, called from BeginInit and EndInit.
        /// </summary>
        protected virtual void OnBeginInit()
        {
        }

        protected virtual void OnEndInit()
        {
        }

        internal bool IsInitializing
        {
            get { return isInitializing; }
        }

        public static FormattedLinkLabel.ParsedFormattedTextValue ParsedFormattedText(string text, out Exception exception)
        {
            // Parses with AutoDetect; a failure is reported through the out exception, and the
            // caller tests the returned value for null.
            return FormattedLinkLabel.ParsedFormattedTextValue.Parse(text, FormattedLinkLabel.ParsedFormattedTextValue.ValueType.AutoDetect, out exception);
        }

        /// <summary>
        /// Text that does not parse as formatted text is parsed again as raw text; if that also
        /// fails, the text becomes empty.
        /// </summary>
        internal static void VerifyFormattedText(ref string text)
        {
            Exception error;
            var parsed = ParsedFormattedText(text, out error);
            if (parsed != null)
                return;

            // Raw parsing is the fallback; the text is replaced with the parsed value's string
            // form, so the caller's string can change even when this succeeds.
            parsed = FormattedLinkLabel.ParsedFormattedTextValue.Parse(text, FormattedLinkLabel.ParsedFormattedTextValue.ValueType.Raw, out error);
            text = parsed == null ? string.Empty : parsed.ToString();
        }

        internal bool TouchMetricsEnabled
        {
            // Asked of the touch provider manager with this component's container on every read;
            // nothing is cached.
            get { return TouchProviderManager.AreTouchMetricsEnabled(Container); }
        }

        internal Size AdjustForTouchMode(Size size, UltraDesktopAlertWindowInfo windowInfo)
        {
            // Uses the window's own screen and touch flag, not TouchMetricsEnabled of this
            // component.
            return TouchUtilities.AdjustForTouchMode(windowInfo.Screen, windowInfo.TouchMetricsEnabled, size);
        }

        /// <summary>
        /// Both touch callbacks have empty bodies, so provider registration and state changes have
        /// no effect here.
        /// </summary>
        void ISupportTouchMetrics.OnTouchProviderRegistrationChanged(ITouchProvider touchProvider, int touchProviderListVersion)
        {
        }

        void ISupportTouchMetrics.OnTouchProviderStateChange(bool invalidate)
        {
        }
    }
}
