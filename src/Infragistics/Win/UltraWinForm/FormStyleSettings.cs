using Infragistics.Shared;
using System;
using System.ComponentModel;
using System.Drawing;
using System.ComponentModel.Design.Serialization;
using System.Security.Permissions;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Security;
using Infragistics.Win.UltraWinToolbars;
using System.Drawing.Drawing2D;
using Infragistics.Win.AppStyling;
using Infragistics.Win.FormattedLinkLabel;
using Microsoft.Win32;
using System.Runtime.InteropServices;
namespace Infragistics.Win.UltraWinForm
{
    /// <summary>
    /// Object which represents the settings related to the form style.
    /// </summary>
	[Serializable, TypeConverter(typeof(ExpandableObjectConverter))]
	public class FormStyleSettings : SubObjectBaseWithAppearanceManager, ISerializable, IDeserializationCallback
	{
        #region Private Members
        /// <summary>
        /// Explicit active caption. Null means CaptionActiveResolved falls back to CaptionInactive
        /// and then to the form's own text.
        /// </summary>
        private string caption;
        /// <summary>
        /// Explicit inactive caption. Null means CaptionInactiveResolved falls back to caption and
        /// then to the form text.
        /// </summary>
        private string captionInactive;
        /// <summary>
        /// Null default used by the DefaultValue attributes of Caption and CaptionInactive, so the
        /// designer treats an unset caption as the default.
        /// </summary>
        private const string DefaultCaption = null;
        private string accessibleDescription;
        /// <summary>
        /// Cached form-area accessible object. The AccessibilityObject getter fills it only when no
        /// manager exists.
        /// </summary>
        private AccessibleObject accessibleObject;
        /// <summary>
        /// Lazily created accessible objects for the caption area and the three caption buttons.
        /// Each one is built once through FormManager.CreateAccessibilityInstance and reused
        /// afterwards.
        /// </summary>
        private AccessibleObject ultraFormCaptionAreaAccessibilityObject;
        private AccessibleObject ultraFormCaptionMinimizeButtonAccessibilityObject;
        private AccessibleObject ultraFormCaptionMaximizeButtonAccessibilityObject;
        private AccessibleObject ultraFormCaptionCloseButtonAccessibilityObject;
        private FormDisplayStyle formDisplayStyle;
        private UltraFormStyle style;
        /// <summary>
        /// UltraFormStyle.Default here means that no resolved style is cached. StyleResolved
        /// recomputes on its next read, and ResetCachedResolvedStyle restores this sentinel.
        /// </summary>
        private UltraFormStyle cachedResolvedStyle;
        private bool isGlassSupported;
        /// <summary>
        /// Three sets of caption button appearances, indexed by the constants below. The array and
        /// each slot are created on first use.
        /// </summary>
        private CaptionButtonsAppearances[] captionButtonsAppearancesHolder;
        /// <summary>
        /// Slot indexes into captionButtonsAppearancesHolder for the default, standard and
        /// maximized MDI child sets. The property count is the array length, and every index must
        /// stay below it.
        /// </summary>
        private static readonly int DEFAULT_CAPTIONBUTTONSAPPEARANCES_INDEX = 0;
        private static readonly int STANDARD_CAPTIONBUTTONSAPPEARANCES_INDEX = 1;
        private static readonly int MAXIMIZEDMDICHILD_CAPTIONBUTTONSAPPEARANCES_INDEX = 2;
        private static readonly int CAPTIONBUTTONSAPPEARANCES_PROPERTY_COUNT = 3;

        /// <summary>
        /// Created lazily by the Metrics property. It is disposed in OnDispose so that its
        /// SystemEvents subscription is released.
        /// </summary>
        private UltraFormMetrics metrics;
        /// <summary>
        /// Client width of the caption container seen at the last resize. Starting at -1 makes the
        /// first OnCaptionContainerResized always dirty the metrics, because a measured width is
        /// never negative.
        /// </summary>
        private int lastCaptionContainerExtent = -1;
        /// <summary>
        /// Owning manager. It is null on instances made by the deserialization constructor until
        /// Initialize is called, which is why many members check it before use.
        /// </summary>
        private UltraFormManager formManager;
        /// <summary>
        /// True while RefreshDockAreaSize runs, so resize notifications caused by that refresh are
        /// ignored rather than dirtying the metrics again.
        /// </summary>
        private bool refreshingDockAreaSize;
        /// <summary>
        /// Caption text returned by the last read of FormCaption. VerifyFormCaption compares
        /// against it to detect that the form text has changed.
        /// </summary>
        private string lastFormText;
        #endregion // Private Members

        #region Constructor

        /// <summary>
        /// Passes the manager's appearance collection to the base, so the four appearance slots
        /// listed in AppearanceManagerPropIds live in that shared collection.
        /// </summary>
        internal FormStyleSettings(UltraFormManager formManager)
            : base(formManager.Appearances)
        {
            this.formManager = formManager;
        }

        #endregion // Constructor

        #region Deserialization constructor

        /// <summary>
        /// Used to deserialize an object from Infragistics data.
        /// </summary>
        /// <param name="info">Serialization information</param>
        /// <param name="context">Streaming context</param>
        protected FormStyleSettings(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            // Walks every stored entry by name. Names not listed below are skipped, and a missing
            // entry leaves its field at the default. The names must match those written by
            // GetObjectData.
            SerializationInfoEnumerator enumerator = info.GetEnumerator();

            while (enumerator.MoveNext())
            {
                SerializationEntry curEntry = enumerator.Current;

                switch (curEntry.Name)
                {
                    case "AccessibleDescription":
                        {
                            this.accessibleDescription = (string)Infragistics.Shared.Serialization.Utils.DeserializeProperty(curEntry,
                                typeof(string), null);
                            break;
                        }

                    case "Caption":
                        {
                            this.caption = (string)Infragistics.Shared.Serialization.Utils.DeserializeProperty(curEntry,
                                typeof(string), this.caption);
                            break;
                        }
                    case "CaptionInactive":
                        {
                            this.captionInactive = (string)Infragistics.Shared.Serialization.Utils.DeserializeProperty(curEntry,
                                typeof(string), this.captionInactive);
                            break;
                        }
                    case "FormDisplayStyle":
                        {
                            this.formDisplayStyle = (FormDisplayStyle)Infragistics.Shared.Serialization.Utils.DeserializeProperty(curEntry,
                                typeof(FormDisplayStyle), this.formDisplayStyle);
                            break;
                        }

                    case "Style":
                        {
                            this.style = (UltraFormStyle)Infragistics.Shared.Serialization.Utils.DeserializeProperty(curEntry,
                                typeof(UltraFormStyle), this.style);
                            break;
                        }
                    case "IsGlassSupported":
                        {
                            this.isGlassSupported = (bool)Infragistics.Shared.Serialization.Utils.DeserializeProperty(curEntry,
                                typeof(bool), this.isGlassSupported);
                            break;
                        }
                    case "DefaultCaptionButtonsAppearances":
                        {
                            // The holder array is created on demand with the fixed count, so a
                            // slot can be filled before any property getter runs. Later entries
                            // reuse the same array because creation happens only when the array is
                            // null.
                            CreateCaptionButtonsAppearancesHolderArray(CAPTIONBUTTONSAPPEARANCES_PROPERTY_COUNT);
                            this.captionButtonsAppearancesHolder[DEFAULT_CAPTIONBUTTONSAPPEARANCES_INDEX] = (CaptionButtonsAppearances)Infragistics.Shared.Serialization.Utils.DeserializeProperty(
                                curEntry, typeof(CaptionButtonsAppearances), null);
                            break;
                        }
                    case "CaptionButtonsAppearances":
                        {
                            CreateCaptionButtonsAppearancesHolderArray(CAPTIONBUTTONSAPPEARANCES_PROPERTY_COUNT);
                            this.captionButtonsAppearancesHolder[STANDARD_CAPTIONBUTTONSAPPEARANCES_INDEX] = (CaptionButtonsAppearances)Infragistics.Shared.Serialization.Utils.DeserializeProperty(
                                curEntry, typeof(CaptionButtonsAppearances), null);
                            break;
                        }
                    case "MaximizedMdiChildFormCaptionButtonsAppearances":
                        {
                            CreateCaptionButtonsAppearancesHolderArray(CAPTIONBUTTONSAPPEARANCES_PROPERTY_COUNT);
                            this.captionButtonsAppearancesHolder[MAXIMIZEDMDICHILD_CAPTIONBUTTONSAPPEARANCES_INDEX] = (CaptionButtonsAppearances)Infragistics.Shared.Serialization.Utils.DeserializeProperty(
                                curEntry, typeof(CaptionButtonsAppearances), null);
                            break;
                        }
                }
            }
        }

        #endregion // Deserialization constructor

        #region Public Members

        #region AccessibleDescription

        /// <summary>
        /// Gets/sets a value that represents the AccessibleDescription of the UltraForm.
        /// </summary>
        [LocalizedCategory("LC_Accessibility")]
        [LocalizedDescription("LD_FormStyleSettings_P_AccessibleDescription")]
        public string AccessibleDescription
        {
            get
            {
                return this.accessibleDescription;
            }
            set
            {
                // Only a real change raises the notification, so assigning the same string twice
                // notifies once.
                if (value != this.accessibleDescription)
                {
                    this.accessibleDescription = value;

                    this.NotifyPropChange(UltraFormManagerPropertyIds.AccessibleDescription);
                }
            }
        }

        /// <summary>
        /// Returns true if the AccessibleDescription should be serialized.
        /// </summary>
        /// <returns>True if the AccessibleDescription property should be persisted.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeAccessibleDescription()
        {
            // Null and empty both count as the default, so an empty description is not persisted.
            return (null != this.accessibleDescription && this.accessibleDescription.Length > 0);
        }

        /// <summary>
        /// Resets the AccessibleDescription property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAccessibleDescription()
        {
            // Goes through the setter so that listeners are notified when a non-null value is
            // cleared.
            this.AccessibleDescription = null;
        }
        #endregion //AccessibleDescription

        #region AccessibilityObject

        /// <summary>
        /// Gets the accessible object of the UltraForm area.
        /// </summary>
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false),
        EditorBrowsable(EditorBrowsableState.Advanced),
        ]
        public AccessibleObject AccessibilityObject
        {
            get
            {
                // When a manager exists, the manager builds the accessible object on each read and
                // nothing is stored here. Only without a manager is the wrapper created locally
                // and cached in accessibleObject.
                if (this.accessibleObject == null)
                {
                    if (this.FormManager != null)
                        return this.FormManager.CreateAccessibilityInstance(this);

                    this.accessibleObject = new UltraFormAreaAccessibleObject(this).AccessibleObject;
                }

                return this.accessibleObject;
            }
        }

        #endregion // AccessibilityObject

        #region Caption

        /// <summary>
        /// Gets/sets the title of the ultra form
        /// </summary>
        /// <remarks>
        /// <p class="body">When this value is set to null, <b>Text</b> property of the associated form is used.</p>
        /// </remarks>
        [Editor("Infragistics.Win.FormattedLinkLabel.Design.FormattedTextUITypeEditor, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_FormStyleSettings_P_Caption")]
        [DefaultValue(FormStyleSettings.DefaultCaption)]
        public string Caption
        {
            get
            {
                return this.caption;
            }
            set
            {
                // String equality is used, so reassigning equal text does nothing. A change
                // dirties UltraFormCaptionChanged, which drops both parsed captions so that they
                // are parsed again before the next layout or paint, and only then notifies
                // listeners.
                if (caption != value)
                {
                    this.caption = value;

                    this.Metrics.Dirty(UltraFormMetricsFlags.UltraFormCaptionChanged);

                    NotifyPropChange(FormStyleSettingsPropertyIds.Caption);
                }
            }
        }
        #endregion // Caption

        #region CaptionInactive

        /// <summary>
        /// Gets/sets the title of the ultra form
        /// </summary>
        /// <remarks>
        /// <P class="body">This property allows one to provide custom text for an ultra form's caption/title bar
        /// when it is in an inactive state.</P>
        /// </remarks>
        [Editor("Infragistics.Win.FormattedLinkLabel.Design.FormattedTextUITypeEditor, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_FormStyleSettings_P_CaptionInactive")]
        [DefaultValue(FormStyleSettings.DefaultCaption)]
        public string CaptionInactive
        {
            get
            {
                return this.captionInactive;
            }
            set
            {
                // Same pattern as Caption. The parsed inactive caption is rebuilt on its next use
                // because the caption flag is dirtied before listeners are told.
                if (this.captionInactive != value)
                {
                    this.captionInactive = value;

                    this.Metrics.Dirty(UltraFormMetricsFlags.UltraFormCaptionChanged);

                    NotifyPropChange(FormStyleSettingsPropertyIds.CaptionInactive);
                }
            }
        }
        #endregion // CaptionInactive

        #region CaptionButtonsAppearances

        /// <summary>
        /// Contains Appearance settings for caption area buttons for standard window form.
        /// </summary>
        [LocalizedDescription("LD_FormStyleSettings_P_CaptionButtonsAppearances")]
        [LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public CaptionButtonsAppearances CaptionButtonsAppearances
        {
            get
            {
                // Reading this property creates the holder array and the standard slot if needed,
                // so designers always get a live object. The Has and ShouldSerialize members read
                // the array without creating anything.
                return GetCaptionButtonsAppearances(STANDARD_CAPTIONBUTTONSAPPEARANCES_INDEX);
            }
        }

        /// <summary>
        /// Determines whether the CaptionButtonsAppearances property has been set, or will serialize its value.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasCaptionButtonsAppearances
        {
            get
            {
                int index = STANDARD_CAPTIONBUTTONSAPPEARANCES_INDEX;
                // Reports whether any button appearance or the Tag was set, through
                // GetHasCaptionButtonsAppearances, without creating the object.
                return GetHasCaptionButtonsAppearances(index);
            }
        }

        /// <summary>
        /// Used by the designers to determine whether to serialize the property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeCaptionButtonsAppearances()
        {
            int index = STANDARD_CAPTIONBUTTONSAPPEARANCES_INDEX;
            return GetShouldSerializeCaptionButtonsAppearances(index);
        }

        /// <summary>
        /// Resets the CaptionButtonsAppearances.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetCaptionButtonsAppearances()
        {
            int index = STANDARD_CAPTIONBUTTONSAPPEARANCES_INDEX;
            // Resets the existing set in place only when something was set. A slot that was never
            // created stays null.
            ResetCaptionButtonsAppearances(index);
        }

        #endregion // CaptionButtonsAppearances

        #region DefaultCaptionButtonsAppearances

        /// <summary>
        /// Contains Appearance settings for caption area buttons of inactive windows form and office2007 style windows form
        /// </summary>
        [LocalizedDescription("LD_FormStyleSettings_P_DefaultCaptionButtonsAppearances")]
        [LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public CaptionButtonsAppearances DefaultCaptionButtonsAppearances
        {
            get
            {
                // Same lazy creation as CaptionButtonsAppearances, using the default slot.
                return GetCaptionButtonsAppearances(DEFAULT_CAPTIONBUTTONSAPPEARANCES_INDEX);
            }
        }

        /// <summary>
        /// Determines whether the DefaultCaptionButtonsAppearances property has been set, or will serialize its value.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasDefaultCaptionButtonsAppearances
        {
            get
            {
                int index = DEFAULT_CAPTIONBUTTONSAPPEARANCES_INDEX;
                return GetHasCaptionButtonsAppearances(index);
            }
        }

        /// <summary>
        /// Used by the designers to determine whether to serialize the property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeDefaultCaptionButtonsAppearances()
        {
            int index = DEFAULT_CAPTIONBUTTONSAPPEARANCES_INDEX;
            return GetShouldSerializeCaptionButtonsAppearances(index);
        }

        /// <summary>
        /// Resets the DefaultCaptionButtonsAppearances.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetDefaultCaptionButtonsAppearances()
        {
            int index = DEFAULT_CAPTIONBUTTONSAPPEARANCES_INDEX;
            ResetCaptionButtonsAppearances(index);
        }

        #endregion // DefaultCaptionButtonsAppearances

        #region MaximizedMdiChildFormCaptionButtonsAppearances

        /// <summary>
        /// Contains Appearance settings for caption area buttons for maximized mdi child form.
        /// </summary>
        [LocalizedDescription("LD_FormStyleSettings_P_MaximizedMdiChildFormCaptionButtonsAppearances")]
        [LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public CaptionButtonsAppearances MaximizedMdiChildFormCaptionButtonsAppearances
        {
            get
            {
                // Same lazy creation, using the maximized MDI child slot.
                return GetCaptionButtonsAppearances(MAXIMIZEDMDICHILD_CAPTIONBUTTONSAPPEARANCES_INDEX);
            }
        }

        /// <summary>
        /// Determines whether the MaximizedMdiChildFormCaptionButtonsAppearances property has been set, or will serialize its value.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasMaximizedMdiChildFormCaptionButtonsAppearances
        {
            get
            {
                int index = MAXIMIZEDMDICHILD_CAPTIONBUTTONSAPPEARANCES_INDEX;
                return GetHasCaptionButtonsAppearances(index);
            }
        }

        /// <summary>
        /// Used by the designers to determine whether to serialize the property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeMaximizedMdiChildFormCaptionButtonsAppearances()
        {
            int index = MAXIMIZEDMDICHILD_CAPTIONBUTTONSAPPEARANCES_INDEX;
            return GetShouldSerializeCaptionButtonsAppearances(index);
        }

        /// <summary>
        /// Resets the MaximizedMdiChildFormCaptionButtonsAppearances.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetMaximizedMdiChildFormCaptionButtonsAppearances()
        {
            int index = MAXIMIZEDMDICHILD_CAPTIONBUTTONSAPPEARANCES_INDEX;
            ResetCaptionButtonsAppearances(index);
        }

        #endregion // MaximizedMdiChildFormCaptionButtonsAppearances

        #region CaptionAreaAppearance

        /// <summary>
        /// Used to set the appearance for the caption area of an inactive form.
        /// </summary>
        /// <remarks>
        /// <p class="body">The <b>CaptionAreaAppearance</b> is used to customize the look of the caption area of inactive forms.</p>
        /// </remarks>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_FormStyleSettings_P_CaptionAreaAppearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public AppearanceBase CaptionAreaAppearance
        {
            get
            {
                // Index 1 maps to FormStyleSettingsPropertyIds.CaptionAreaAppearance through the
                // order of AppearanceManagerPropIds. This index must change if that array is
                // reordered.
                return this.AppearanceManager.GetAppearance(1);
            }
            set
            {
                this.AppearanceManager.SetAppearance(1, value);
            }
        }

        /// <summary>
        /// Determines whether the <see cref="AppearanceBase"/> for the <see cref="CaptionAreaAppearance"/> needs to be serialized
        /// by the forms designer.
        /// </summary>
        /// <returns>True if the appearance has been used or modified.</returns>
        protected internal bool ShouldSerializeCaptionAreaAppearance()
        {
            return this.AppearanceManager.ShouldSerializeAppearance(1);
        }

        /// <summary>
        /// Resets the Appearance for the <see cref="CaptionAreaAppearance"/> of the <see cref="FormStyleSettings"/>
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetCaptionAreaAppearance()
        {
            this.AppearanceManager.ResetAppearance(1);
        }

        /// <summary>
        /// Determines if the CaptionAreaAppearance property has been set.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HasCaptionAreaAppearance { get { return AppearanceManager.HasAppearance(1); } }
        #endregion // CaptionAreaAppearance

        #region CaptionAreaActiveAppearance

        /// <summary>
        /// Used to set the appearance for the caption area of an active form.
        /// </summary>
        /// <remarks>
        /// <p class="body">The <b>CaptionAreaActiveAppearance</b> is used to customize the look of the caption area of active forms.</p>
        /// </remarks>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_FormStyleSettings_P_CaptionAreaActiveAppearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public AppearanceBase CaptionAreaActiveAppearance
        {
            get
            {
                // Index 0 is CaptionAreaActiveAppearance in AppearanceManagerPropIds.
                return this.AppearanceManager.GetAppearance(0);
            }
            set
            {
                this.AppearanceManager.SetAppearance(0, value);
            }
        }

        /// <summary>
        /// Determines if the CaptionAreaActiveAppearance property has been set.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HasCaptionAreaActiveAppearance { get { return AppearanceManager.HasAppearance(0); } }

        /// <summary>
        /// Determines whether the <see cref="AppearanceBase"/> for the <see cref="CaptionAreaActiveAppearance"/> needs to be serialized
        /// by the forms designer.
        /// </summary>
        /// <returns>True if the appearance has been used or modified.</returns>
        protected internal bool ShouldSerializeCaptionAreaActiveAppearance()
        {
            return this.AppearanceManager.ShouldSerializeAppearance(0);
        }

        /// <summary>
        /// Resets the Appearance for the <see cref="CaptionAreaActiveAppearance"/> of the <see cref="FormStyleSettings"/>
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetCaptionAreaActiveAppearance()
        {
            this.AppearanceManager.ResetAppearance(0);
        }
        #endregion // CaptionAreaActiveAppearance

        #region MaximizedMdiChildFormCaptionAreaAppearance

        /// <summary>
        /// Used to set the appearance for the caption area of maximimized mdi child form.
        /// </summary>
        /// <remarks>
        /// <p class="body">The <b>MaximizedMdiChildFormCaptionAreaAppearance</b> is used to customize the look of the caption area of maximized mdi child form.</p>
        /// </remarks>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_FormStyleSettings_P_MaximizedMdiChildFormCaptionAreaAppearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public AppearanceBase MaximizedMdiChildFormCaptionAreaAppearance
        {
            get
            {
                // Index 3 is MaximizedMdiChildFormCaptionAreaAppearance in
                // AppearanceManagerPropIds.
                return this.AppearanceManager.GetAppearance(3);
            }
            set
            {
                this.AppearanceManager.SetAppearance(3, value);
            }
        }

        /// <summary>
        /// Determines if the MaximizedMdiChildFormCaptionAreaAppearance property has been set.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HasMaximizedMdiChildFormCaptionAreaAppearance { get { return AppearanceManager.HasAppearance(3); } }

        /// <summary>
        /// Determines whether the <see cref="AppearanceBase"/> for the <see cref="MaximizedMdiChildFormCaptionAreaAppearance"/> needs to be serialized
        /// by the forms designer.
        /// </summary>
        /// <returns>True if the appearance has been used or modified.</returns>
        protected internal bool ShouldSerializeMaximizedMdiChildFormCaptionAreaAppearance()
        {
            return this.AppearanceManager.ShouldSerializeAppearance(3);
        }

        /// <summary>
        /// Resets the Appearance for the <see cref="MaximizedMdiChildFormCaptionAreaAppearance"/> of the <see cref="FormStyleSettings"/>
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetMaximizedMdiChildFormCaptionAreaAppearance()
        {
            this.AppearanceManager.ResetAppearance(3);
        }
        #endregion // MaximizedMdiChildFormCaptionAreaAppearance

        #region FormBorderAppearance

        /// <summary>
        /// Used to set the appearance for the border of an ultra form.
        /// </summary>
        /// <remarks>
        /// <p class="body">The <b>FormBorderStyle</b> is only applicable when <b>Style</b> is set to <i>Office2007</i> or when the <i>FormDisplayStyle</i> is set to <i>RoundedSizable</i> of <i>RoundedFixed</i>.</p>
        /// </remarks>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_FormStyleSettings_P_FormBorderAppearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public AppearanceBase FormBorderAppearance
        {
            get
            {
                // Index 2 is FormBorderAppearance in AppearanceManagerPropIds.
                return this.AppearanceManager.GetAppearance(2);
            }
            set
            {
                this.AppearanceManager.SetAppearance(2, value);
            }
        }

        /// <summary>
        /// Determines if the FormBorderAppearance property has been set.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HasFormBorderAppearance { get { return AppearanceManager.HasAppearance(2); } }

        /// <summary>
        /// Determines whether the <see cref="AppearanceBase"/> for the <see cref="FormBorderAppearance"/> needs to be serialized
        /// by the forms designer.
        /// </summary>
        /// <returns>True if the appearance has been used or modified.</returns>
        protected internal bool ShouldSerializeFormBorderAppearance()
        {
            return this.AppearanceManager.ShouldSerializeAppearance(2);
        }

        /// <summary>
        /// Resets the Appearance for the <see cref="FormBorderAppearance"/> of the <see cref="FormStyleSettings"/>
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetFormBorderAppearance()
        {
            this.AppearanceManager.ResetAppearance(2);
        }
        #endregion // FormBorderAppearance

        #region FormDisplayStyle

        /// <summary>
        /// Determines how the UltraForm will be visually styled.
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_UltraFormManager_P_FormDisplayStyle")]
        public FormDisplayStyle FormDisplayStyle
        {
            get { return this.formDisplayStyle; }
            set
            {
                if (value != this.formDisplayStyle)
                {
                    // Validation runs only on a change, and an undefined new value throws before
                    // any state is touched.
                    if (!Enum.IsDefined(typeof(FormDisplayStyle), value))
                        throw new InvalidEnumArgumentException("FormDisplayStyle", (int)value, typeof(FormDisplayStyle));

                    // Glass state is sampled before the new value is stored, so the code below can
                    // tell whether this change is what turns a glass area on.
                    bool hasGlassArea = this.HasGlassArea;

                    this.formDisplayStyle = value;

                    // A new display style can change the caption layout, so the metrics tied to
                    // the container size are dirtied.
                    this.Metrics.Dirty(UltraFormMetricsFlags.CaptionContainerResized);

                    //	If the UltraFormCaption is null, the display style affects what caption is actually displayed.
                    //
                    if (this.Caption == null || this.CaptionInactive == null)
                        this.Metrics.Dirty(UltraFormMetricsFlags.UltraFormCaptionChanged);

                    // The resolved style depends on FormDisplayStyleResolved, so the cache is
                    // cleared before the manager resynchronizes the form border style from the new
                    // value.
                    this.ResetCachedResolvedStyle();
                    this.SynchronizeFormBorderStyle(false);

                    Form form = this.FormManager.Form;
                    // Only the move from no glass to glass on a window that already has a handle
                    // removes the old glass and recreates the handle. Turning glass off, or
                    // changing a form without a handle, skips this step.
                    if (form != null && form.IsHandleCreated &&
                        !hasGlassArea && this.HasGlassArea)
                    {
                        this.RemoveGlass(form.Handle);

                        UltraFormManager.ForceRecreateHandle(form);
                    }

                    this.NotifyPropChange(FormStyleSettingsPropertyIds.FormDisplayStyle);
                }
            }
        }

        /// <summary>
        /// Returns True if the property should be serialized.
        /// </summary>
        /// <returns>True if the property should be persisted in code generation.</returns>
        public bool ShouldSerializeFormDisplayStyle()
        {
            return FormDisplayStyle.Default != this.formDisplayStyle;
        }

        /// <summary>
        /// Resets the FormDisplayStyle property to its default value.
        /// </summary>
        public void ResetFormDisplayStyle()
        {
            this.FormDisplayStyle = FormDisplayStyle.Default;
        }
        #endregion //FormDisplayStyle

        #region FormManager

        /// <summary>
        /// Returns the <b><see cref="UltraFormManager"/></b> the <b><see cref="FormStyleSettings"/></b> is bound to. 
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public UltraFormManager FormManager
        {
            get { return this.formManager; }
        }
        #endregion //FormManager

        #region IsGlassSupported

        /// <summary>
        /// Gets/sets a value indicating whether the glass area will be displayed when supported.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_FormStyleSettings_P_IsGlassSupported")]
        public bool IsGlassSupported
        {
            get { return this.isGlassSupported; }
            set
            {
                if (this.isGlassSupported != value)
                {
                    this.isGlassSupported = value;

                    // synchronize after the prop has changed
                    this.FormManager.SynchronizeToolbarFormBorderStyle();

                    // HasGlassArea also requires DWM composition, a form that is not an MDI child
                    // and the other conditions in IsGlassSupportedResolved. Only when it holds is
                    // the handle recreated and the glass refreshed. Turning the flag off never
                    // reaches this block, because HasGlassArea is then false.
                    if (this.HasGlassArea)
                    {
                        Form form = this.FormManager.Form;

                        if (form != null)
                        {
                            UltraFormManager.ForceRecreateHandle(form);
                        }

                        this.FormManager.RefreshGlass();
                    }

                    this.NotifyPropChange(FormStyleSettingsPropertyIds.IsGlassSupported);
                }
            }
        }

        /// <summary>
        /// Returns True if the property should be serialized.
        /// </summary>
        /// <returns>True if the property should be persisted in code generation.</returns>
        public bool ShouldSerializeIsGlassSupported()
        {
            return false != this.isGlassSupported;
        }

        /// <summary>
        /// Resets the IsGlassSupported property to its default value.
        /// </summary>
        public void ResetIsGlassSupported()
        {
            this.IsGlassSupported = false;
        }
        #endregion //IsGlassSupported

        #region StyleResolved

        /// <summary>
        /// Returns the resolved <b>Style</b> of the associated UltraForm.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UltraFormStyle StyleResolved
        {
            get
            {
                // Default is the not-cached sentinel, so the resolution below runs once after each
                // reset of the cache.
                if (UltraFormStyle.Default == this.cachedResolvedStyle)
                {
                    object resolvedVal;

                    // A value already cached by UltraFormStyleUtils for this manager is reused.
                    // Otherwise one is computed from the setting and a fallback, and stored there.
                    if (false == UltraFormStyleUtils.GetCachedPropertyVal(this.FormManager, UltraFormStyleUtils.CustomProperty.Style, out resolvedVal))
                    {
                        // Fallback used when the setting is Default: OfficeXP, or the MDI parent's
                        // resolved style, or Office2007 for the rounded display styles.
                        UltraFormStyle defaultVal = UltraFormStyle.OfficeXP;

                        // Always use the parent manager's style.
                        if (this.FormManager.MdiParentManagerInternal != null)
                        {
                            defaultVal = this.FormManager.MdiParentManagerInternal.StyleResolved;
                        }
                        // If the manager has a rounded form display style, the default value should be Office2007
                        else if (this.FormDisplayStyleResolved == FormDisplayStyle.RoundedSizable ||
                                 this.FormDisplayStyleResolved == FormDisplayStyle.RoundedFixed)
                        {
                            defaultVal = UltraFormStyle.Office2007;
                        }

                        // A WindowsVista setting is replaced by Office2007 when the fallback is
                        // Office2007. Example: with style WindowsVista, no MDI parent and a
                        // display that resolves to RoundedSizable, defaultVal becomes Office2007,
                        // so Office2007 is passed as the value instead of WindowsVista.
                        if (defaultVal == UltraFormStyle.Office2007 && this.style == UltraFormStyle.WindowsVista)
                        {
                            resolvedVal = UltraFormStyleUtils.CachePropertyValue(
                                    this.FormManager, UltraFormStyleUtils.CustomProperty.Style,
                                    UltraFormStyle.Office2007,
                                    UltraFormStyle.Default, defaultVal);
                        }
                        else
                        {
                            resolvedVal = UltraFormStyleUtils.CachePropertyValue(
                                    this.FormManager, UltraFormStyleUtils.CustomProperty.Style,
                                    this.style,
                                    UltraFormStyle.Default, defaultVal);
                        }
                    }

                    // The result is stored before the check below, which may still downgrade
                    // WindowsVista to Office2007 for non-standard display styles.
                    this.cachedResolvedStyle = (UltraFormStyle)resolvedVal;

                    // Don't allow WindowsVista since it relies on other args.
                    if (this.cachedResolvedStyle == UltraFormStyle.WindowsVista &&
                        this.FormDisplayStyleResolved != FormDisplayStyle.Standard)
                        this.cachedResolvedStyle = UltraFormStyle.Office2007;
                }

                return this.cachedResolvedStyle;
            }
        }

        #endregion //StyleResolved

        #region Style

        /// <summary>
        /// Determines how the UltraForm will be visually styled.
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_FormstyleSettings_P_Style")]
        public UltraFormStyle Style
        {
            get
            {
                return this.style;
            }
            set
            {
                if (value != this.style)
                {
                    // Undefined values throw before the cache is cleared or the field changes.
                    if (!Enum.IsDefined(typeof(UltraFormStyle), value))
                        throw new InvalidEnumArgumentException(SR.GetString("LE_V2_Exception_101"));

                    //	Reset the cached resolved style.
                    //
                    this.ResetCachedResolvedStyle();

                    // Stored after the cache reset and before the notification and the two
                    // synchronize calls, which resolve the style again from the new value.
                    this.style = value;

                    this.NotifyPropChange(FormStyleSettingsPropertyIds.Style);

                    this.FormManager.SynchronizeToolbarFormBorderStyle();

                    this.SynchronizeFormBorderStyle(false);
                }
            }
        }

        /// <summary>
        /// Returns true if style property should be serialized.
        /// </summary>
        /// <returns>True if the Style property should be persisted.</returns>
        protected internal bool ShouldSerializeStyle()
        {
            return UltraFormStyle.Default != this.style;
        }

        /// <summary>
        /// Resets the Style property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetStyle()
        {
            this.Style = UltraFormStyle.Default;
        }
        #endregion //Style

        #region Other

        #region DirtyAllMetrics
        /// <summary>
        /// Forces all the metrics to be updated.
        /// </summary>
        internal void DirtyAllMetrics()
        {
            // AllMetrics is -1, which has every bit set, so every cache tested in
            // UltraFormMetrics.Dirty is cleared.
            this.Metrics.Dirty(UltraFormMetricsFlags.AllMetrics);
        }
        #endregion // DirtyAllMetrics

        #region DirtyCaptionArea
        /// <summary>
        /// Forces the caption area metrics to be updated.
        /// </summary>
        internal void DirtyCaptionArea()
        {
            // Only the caches whose group flag shares a bit with QatTopAreaWidthAvailable are
            // cleared; see UltraFormMetrics.Dirty.
            this.Metrics.Dirty(UltraFormMetricsFlags.QatTopAreaWidthAvailable);
        }
        #endregion // DirtyCaptionArea

        #region DirtyUltraFormCaptionAreaElement
        /// <summary>
        /// Dirties the child elements of the UltraFormCaptionAreaUIElement
        /// If UltraFormCaptionAreaUIElement is found, the UIElement tree is invalidated
        /// </summary>
        internal void DirtyUltraFormCaptionAreaElement()
        {
            // Looks for the caption area element under the top dock area. If the container or the
            // element is missing, nothing is invalidated.
            UIElement element = this.GetUltraFormCaptionAreaUIElement(typeof(UltraFormCaptionAreaUIElement));

            if (null != element)
                element.DirtyChildElements(true);
        }
        #endregion // DirtyUltraFormCaptionAreaElement

        #region DisplayFormCaptionToolTip
        /// <summary>
        /// Shows the text of the form's system menu entry for a caption button as a tooltip, so the
        /// tip matches the window's own menu wording.
        /// </summary>
        internal void DisplayFormCaptionToolTip(SystemButtonId id)
        {
            // Nothing is shown when there is no manager, when tooltips are off, or when the form
            // has no handle to query.
            if (this.FormManager == null || this.FormManager.ShowToolTipsResolved == false)
                return;

            if (this.FormManager.Form == null || this.FormManager.Form.IsHandleCreated == false)
                return;

            string caption = null;

            try
            {
                // Reads the form's own system menu without resetting it, and looks the button up
                // by command id rather than by position.
                IntPtr systemMenuIntPtr = NativeWindowMethods.GetSystemMenuApi(this.FormManager.Form.Handle, false);

                if (systemMenuIntPtr != IntPtr.Zero)
                {
                    // The text is limited to the builder's capacity of 100 characters. A return of
                    // 0 means no such item or empty text, and caption stays null.
                    StringBuilder returnValue = new StringBuilder(100);

                    int returnVal = NativeWindowMethods.GetMenuStringApi(systemMenuIntPtr, (uint)id, ref returnValue, returnValue.Capacity, NativeWindowMethods.MF_BYCOMMAND);

                    if (returnVal > 0)
                    {
                        // Example: a menu text of Close followed by a tab and an accelerator keeps
                        // only Close after the cut below, and then its mnemonic marker is removed.
                        caption = returnValue.ToString();

                        // Strip the shortcut from the menu caption
                        int index = caption.IndexOf('\t');

                        if (index >= 0)
                            caption = caption.Substring(0, index);

                        // Strip the mnemonic
                        caption = Utilities.StripMnemonics(caption);
                    }
                }
            }
            catch
            {
            }

            // Any failure above is swallowed and leaves caption null, so no tooltip appears.
            if (caption != null)
                this.formManager.DisplayToolTip(caption);
        }
        #endregion // DisplayFormCaptionToolTip

        #region GetUltraFormCaptionAreaUIElement

        /// <summary>
        /// Overload without a context, for element types that occur once under the caption
        /// container.
        /// </summary>
        internal UIElement GetUltraFormCaptionAreaUIElement(System.Type elementType)
        {
            return this.GetUltraFormCaptionAreaUIElement(elementType, null);
        }

        /// <summary>
        /// Finds a descendant of the given type under the top dock area's main element. The
        /// context, such as a SystemButtonId, selects among several elements of the same type. It
        /// returns null when there is no caption container or no main element.
        /// </summary>
        internal UIElement GetUltraFormCaptionAreaUIElement(System.Type elementType, Object context)
        {
            IUltraControlElement captionContainer = this.CaptionContainer;
            ControlUIElementBase mainControlElement = captionContainer != null ? captionContainer.MainUIElement : null;

            if (null == mainControlElement)
                return null;

            if (null != context)
                return mainControlElement.GetDescendant(elementType, context);
            else
                return mainControlElement.GetDescendant(elementType);
        }
        #endregion //GetUltraFormCaptionAreaUIElement 

        #region GetCaptionAreaButtons
        /// <summary>
        /// Computes, as flags, the caption buttons that the custom caption should draw. When
        /// isForMaximizedMdiChild is set on an MDI container, the buttons are computed for its
        /// active child, with the container as parent. No buttons are returned for a form that is
        /// not rounded, has a glass area or has no control box.
        /// </summary>
        internal FormCaptionButtons GetCaptionAreaButtons(bool honorMdiChildActivation, bool isForMaximizedMdiChild)
        {
            Form form = this.FormManager.Form;
            FormCaptionButtons buttons = 0;
            Form parent = form != null ? FormManagerUtilities.GetMdiParent(form) : null;

            if (isForMaximizedMdiChild && form != null && form.IsMdiContainer)
            {
                parent = form;
                form = form.ActiveMdiChild;
            }

            if (form != null)
            {
                // A maximized MDI child shows its buttons in its parent instead, so it gets none
                // here unless the call is made for that maximized case.
                if (isForMaximizedMdiChild || parent == null || form.WindowState != FormWindowState.Maximized)
                {
                    if (this.FormManager.IsFormRounded && this.HasGlassArea == false)
                    {
                        if (!form.ControlBox)
                            return buttons;

                        // With the Office2007 or Office2010 border style and
                        // honorMdiChildActivation set, an MDI child that is not its parent's
                        // active child shows no buttons.
                        if (honorMdiChildActivation && form.IsMdiChild && parent != null && parent.ActiveMdiChild != form)
                        {
                            if (this.FormManager.CurrentToolbarFormBorderStyle == ToolbarFormBorderStyle.Office2007 ||
                                this.FormManager.CurrentToolbarFormBorderStyle == ToolbarFormBorderStyle.Office2010)
                                return 0;
                        }

                        // Close is present whenever the control box is.
                        buttons |= FormCaptionButtons.Close;

                        // Example: a maximized form with both boxes gets Close, Restore and
                        // Minimize, and a minimized one gets Close, Maximize and Restore. Restore
                        // is a single flag even when both branches add it.
                        if (form.MaximizeBox || form.MinimizeBox)
                        {
                            if (form.WindowState == FormWindowState.Maximized)
                                buttons |= FormCaptionButtons.Restore;
                            else
                                buttons |= FormCaptionButtons.Maximize;

                            if (form.WindowState == FormWindowState.Minimized)
                                buttons |= FormCaptionButtons.Restore;
                            else
                                buttons |= FormCaptionButtons.Minimize;

                            // With a minimize or maximize box present, help is added only for the
                            // Office2013 border style. Without those boxes, HelpButton alone
                            // decides.
                            if (form.HelpButton && this.FormManager.CurrentToolbarFormBorderStyle == ToolbarFormBorderStyle.Office2013)
                                buttons |= FormCaptionButtons.ContextHelp;
                        }
                        else
                        {
                            if (form.HelpButton)
                                buttons |= FormCaptionButtons.ContextHelp;
                        }
                    }
                }
            }

            return buttons;
        }
        #endregion // GetCaptionAreaButtons

        #region Initialize

        /// <summary>
        /// Attaches a deserialized or reused instance to its manager. A null manager only clears
        /// the reference and leaves the appearances and metrics untouched.
        /// </summary>
        internal void Initialize(UltraFormManager formManager)
        {
            this.formManager = formManager;

            if (formManager != null)
            {
                base.Initialize(formManager.Appearances);

                //	The metrics may have been changed by the maximized mdi
                //	child merging so dirty them.
                this.Metrics.Dirty(UltraFormMetricsFlags.AllMetrics);
            }
        }
        #endregion // Initialize

        #region IsSystemMenuVisibleInCaption
        /// <summary>
        /// True only for a rounded form that shows its icon, has a control box and is not an
        /// inactive MDI child.
        /// </summary>
        internal bool IsSystemMenuVisibleInCaption(bool honorMdiChildActivation)
        {
            if (this.formManager != null && this.formManager.IsFormRounded)
            {
                Form form = this.formManager.Form;

                if (form == null || form.ShowIcon == false)
                    return false;

                if (this.IsOnInactiveMdiChild)
                    return false;

                if (form.ControlBox == false)
                    return false;

                return true;
            }

            return false;
        }
        #endregion //IsSystemMenuVisibleInCaption

        #region MergeMdiChild
        /// <summary>
        /// Merging a maximized MDI child changes what the caption holds, so every cached metric is
        /// dropped.
        /// </summary>
        internal void MergeMdiChild()
        {
            this.DirtyAllMetrics();
        }
        #endregion // MergeMdiChild

        #region OnFormCaptionButtonClicked

        /// <summary>
        /// Performs a caption button click by posting WM_SYSCOMMAND with the button id as the
        /// command, so the window handles it like a click on its own title bar button. The
        /// SystemButtonId values are used directly as system command codes.
        /// </summary>
        internal void OnFormCaptionButtonClicked(SystemButtonId id)
        {
            Form form = this.FormManager.Form;

            // Forms hosted as non-top-level controls outside MDI, and forms without a handle, are
            // ignored.
            if (form == null || (form.TopLevel == false && form.MdiParent == null) || form.IsHandleCreated == false)
                return;

            try
            {
                NativeWindowMethods.PostMessageApi(new HandleRef(form, form.Handle), NativeWindowMethods.WM_SYSCOMMAND, new IntPtr((int)id), IntPtr.Zero);
            }
            catch (Exception)
            {
                // If the message can't be posted, set the window state and close the form ourselves.
                switch (id)
                {
                    // Fallback used when posting throws: the same effect is applied directly.
                    // ContextHelp has no fallback.
                    case SystemButtonId.Minimize:
                        form.WindowState = FormWindowState.Minimized;
                        break;
                    case SystemButtonId.Maximize:
                        form.WindowState = FormWindowState.Maximized;
                        break;
                    case SystemButtonId.Close:
                        form.Close();
                        break;
                    case SystemButtonId.Restore:
                        form.WindowState = FormWindowState.Normal;
                        break;
                }
            }
        }

        #endregion // OnFormCaptionButtonClicked

        #region OnFormCaptionChanged

        /// <summary>
        /// A text change drops the parsed captions and invalidates the caption element so it is
        /// laid out again.
        /// </summary>
        internal void OnFormCaptionChanged()
        {
            this.Metrics.Dirty(UltraFormMetricsFlags.UltraFormCaptionChanged);

            this.DirtyUltraFormCaptionAreaElement();
        }
        #endregion // OnFormCaptionChanged

        #region OnFormWindowStateChanged

        internal void OnFormWindowStateChanged()
        {
            // A window state change affects the width available in the caption area, so that cache
            // group is dirtied.
            this.Metrics.Dirty(UltraFormMetricsFlags.QatTopAreaWidthAvailable);
        }
        #endregion // OnFormWindowStateChanged

        #region OnMdiChildMaximizedStateChanged

        /// <summary>
        /// Maximizing or restoring an MDI child moves its caption into or out of the container, so
        /// the caption is dirtied now and checked again later by VerifyFormCaption.
        /// </summary>
        internal void OnMdiChildMaximizedStateChanged()
        {
            this.Metrics.Dirty(UltraFormMetricsFlags.UltraFormCaptionChanged | UltraFormMetricsFlags.MdiChildMaximizedState);

            this.DirtyUltraFormCaptionAreaElement();

            Control captionContainer = this.CaptionContainer;

            if (captionContainer != null && captionContainer.IsHandleCreated)
            {
                try
                {
                    // Deferred with BeginInvoke so the check runs after the current message has
                    // been handled and the form's text and state have settled. A failure to post
                    // is ignored.
                    captionContainer.BeginInvoke(new MethodInvoker(this.VerifyFormCaption));
                }
                catch
                {
                }
            }
        }
        #endregion // OnMdiChildMaximizedStateChanged

        #region IsFormCaptionButtonEnabled
        /// <summary>
        /// Combines the form's box properties with the state of its system menu. A form that is
        /// neither top-level nor an MDI child reports disabled. Restore follows MinimizeBox when
        /// minimized and MaximizeBox when maximized, and is disabled in the normal state.
        /// </summary>
        internal bool IsFormCaptionButtonEnabled(SystemButtonId id)
        {
            bool enabled = false;
            Form form = this.FormManager.Form;

            if (form != null)
            {
                if (form.TopLevel || form.IsMdiChild)
                {
                    switch (id)
                    {
                        case SystemButtonId.Minimize:
                            enabled = form.MinimizeBox;
                            break;
                        case SystemButtonId.Maximize:
                            enabled = form.MaximizeBox;
                            break;
                        case SystemButtonId.Close:
                            enabled = form.ControlBox;
                            break;
                        case SystemButtonId.Restore:
                            if (form.WindowState == FormWindowState.Minimized)
                                enabled = form.MinimizeBox;
                            else if (form.WindowState == FormWindowState.Maximized)
                                enabled = form.MaximizeBox;
                            break;
                        case SystemButtonId.ContextHelp:
                            enabled = form.HelpButton;
                            break;
                        default:
                            break;
                    }
                }
            }

            // ContextHelp is not looked up in the system menu, so only the other buttons are
            // checked there.
            if (enabled && id != SystemButtonId.ContextHelp)
            {
                //	Honor the state of the item in the system menu.
                //
                try
                {
                    IntPtr systemMenu = NativeWindowMethods.GetSystemMenuApi(form.Handle, false);
                    uint flags = NativeWindowMethods.GetMenuStateApi(systemMenu, (uint)id, NativeWindowMethods.MF_BYCOMMAND);

                    // GetMenuState returns -1, with all bits set, when the command is not in the
                    // menu, and this disables the button. MF_DISABLED or MF_GRAYED also disable
                    // it.
                    if (flags == unchecked((uint)-1))
                        enabled = false;
                    else if ((flags & (NativeWindowMethods.MF_DISABLED | NativeWindowMethods.MF_GRAYED)) != 0)
                        enabled = false;
                }
                catch (System.Security.SecurityException)
                {
                    // Ignore this security exception so the button will be enabled
                }
            }

            return enabled;
        }
        #endregion // IsFormCaptionButtonEnabled

        #region OnCaptionContainerResized

        /// <summary>
        /// Dirties the size-related metrics only when the client width has changed since the last
        /// call, and never while RefreshDockAreaSize is running.
        /// </summary>
        internal void OnCaptionContainerResized()
        {
            if (this.refreshingDockAreaSize)
                return;

            int curWidth = this.CaptionContainerExtent;

            if (this.lastCaptionContainerExtent != curWidth)
            {
                this.lastCaptionContainerExtent = curWidth;
                this.Metrics.Dirty(UltraFormMetricsFlags.CaptionContainerResized);
                this.Metrics.Dirty(UltraFormMetricsFlags.CaptionAreaHeight);
            }
        }
        #endregion // OnCaptionContainerResized

        #region PreventMouseInputNotification
        /// <summary>
        /// Suppresses mouse down, up and move for caption elements at run time when the form cannot
        /// hot track, that is when it is inactive, unless a resize is in progress. Other input
        /// types, and all input in design mode, are never suppressed.
        /// </summary>
        internal bool PreventMouseInputNotification(UIElementInputType inputType)
        {
            switch (inputType)
            {
                case UIElementInputType.MouseDownUp:
                case UIElementInputType.MouseMove:
                    if (false == this.IsDesignMode &&
                        false == this.FormManager.IsInResize &&
                        false == this.CanHotTrack())
                    {
                        return true;
                    }
                    break;
            }
            return false;
        }
        #endregion // PreventMouseInputNotification

        #region ProcessManagerPropertyChange

        internal void ProcessManagerPropertyChange(PropChangeInfo pci)
        {
            if (this.formManager == null)
                return;

            // since we attached to the form manager's notifications, we need to ignore our own
            if (pci.PropId.Equals(UltraFormManagerPropertyIds.FormStyleSettings))
                return;

            // ignore any subobject changes since we will only need to worry about the nested 
            // property ids
            if (false == (pci.PropId is UltraFormManagerPropertyIds))
                return;
        }
        #endregion // ProcessManagerPropertyChange

        #region ResetCachedResolvedStyle
        /// <summary>
        /// Clears both the per-manager cache in UltraFormStyleUtils and the local sentinel, so
        /// StyleResolved must recompute on its next read.
        /// </summary>
        internal void ResetCachedResolvedStyle()
        {
            UltraFormStyleUtils.DirtyCachedPropertyVals(this.FormManager);
            this.cachedResolvedStyle = UltraFormStyle.Default;
        }
        #endregion //ResetCachedResolvedStyle

        #region ResolveCaptionAreaAppearance

        /// <summary>
        /// Uses the manager's drawing state to choose between the active and inactive caption
        /// values.
        /// </summary>
        internal void ResolveCaptionAreaAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            this.ResolveCaptionAreaAppearance(this.DrawCaptionAsActive, ref appearance, ref requestedProps);
        }

        /// <summary>
        /// Adds whether glass is present before running the full resolution. Without a manager,
        /// glass is never used.
        /// </summary>
        internal void ResolveCaptionAreaAppearance(bool isActive, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            if (this.formManager != null)
            {
                if (this.formManager.CurrentFormDisplayStyle == FormDisplayStyle.StandardWithRibbon)
                {
                    requestedProps ^= AppearancePropFlags.ThemedElementAlpha;
                }

                this.ResolveCaptionAreaAppearance(isActive, this.HasGlassArea, ref appearance, ref requestedProps);
            }
            else
                this.ResolveCaptionAreaAppearance(isActive, false, ref appearance, ref requestedProps);
        }

        /// <summary>
        /// Fills the appearance for the caption area in priority order: the Active role state and
        /// CaptionAreaActiveAppearance when isActive, then the Normal role state and
        /// CaptionAreaAppearance, then fixed alignment, trimming and the system caption font, then
        /// glass colors, and last the colors of the current toolbar border style. The built-in
        /// steps fill only bits that are still requested and not yet set, and clear them
        /// afterwards.
        /// </summary>
        internal void ResolveCaptionAreaAppearance(bool isActive, bool resolveAsGlass, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            ResolutionOrderInfo order = UltraFormStyleUtils.GetResolutionOrder(this.FormManager);

            // The out parameter of GetRole supplies the resolution order used below, replacing the
            // one returned by GetResolutionOrder.
            UIRole role = UltraFormStyleUtils.GetRole(this.FormManager, UltraFormStyleUtils.Role.UltraFormCaptionArea, out order);

            // for glass, we'll explicitly use transparent for the various colors that would normally
            // be painted "opaque"
            AppearancePropFlags glassProps = AppearancePropFlags.BackColor | AppearancePropFlags.BackGradientStyle;
            // r records which glass bits were requested. For glass, the XOR takes those requested
            // bits out of the request so that role and control appearances cannot fill them with
            // opaque values. The bits are added back after merging so that the glass step below
            // sets them.
            AppearancePropFlags r = requestedProps & glassProps;

            if (resolveAsGlass)
                requestedProps ^= glassProps;

            // Active values are merged first, so for an active caption they take priority over the
            // normal-state values merged next.
            if (isActive)
            {
                if (order.UseStyleBefore && role != null)
                {
                    role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Active);
                }

                if (order.UseControlInfo && this.FormManager.FormStyleSettings.HasCaptionAreaActiveAppearance)
                {
                    this.FormManager.FormStyleSettings.CaptionAreaActiveAppearance.MergeData(ref appearance, ref requestedProps);
                }

                if (order.UseStyleAfter && role != null)
                {
                    role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Active);
                }
            }

            // The Normal state is merged for both active and inactive captions, filling whatever
            // the active step left open.
            if (order.UseStyleBefore && role != null)
            {
                role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);
            }

            if (order.UseControlInfo && this.FormManager.FormStyleSettings.HasCaptionAreaAppearance)
            {
                this.FormManager.FormStyleSettings.CaptionAreaAppearance.MergeData(ref appearance, ref requestedProps);
            }

            if (order.UseStyleAfter && role != null)
            {
                role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);
            }

            if (resolveAsGlass)
                requestedProps |= r;

            #region TextHAlign

            // Alignment is centered for a visible manager unless the ribbon style is Scenic, and
            // left otherwise.
            if ((requestedProps & AppearancePropFlags.TextHAlign) != 0)
            {
                if (this.FormManager.Visible &&
                    this.RibbonStyle != RibbonStyle.Scenic)
                {
                    appearance.TextHAlign = HAlign.Center;
                }
                else
                {
                    appearance.TextHAlign = HAlign.Left;
                }
                requestedProps ^= AppearancePropFlags.TextHAlign;
            }
            #endregion TextHAlign

            #region TextVAlign

            if ((requestedProps & AppearancePropFlags.TextVAlign) != 0)
            {
                appearance.TextVAlign = VAlign.Middle;
                requestedProps ^= AppearancePropFlags.TextVAlign;
            }
            #endregion TextVAlign

            #region TextTrimming

            // Long captions are trimmed with an ellipsis character.
            if ((requestedProps & AppearancePropFlags.TextTrimming) != 0)
            {
                appearance.TextTrimming = TextTrimming.EllipsisCharacter;
                requestedProps ^= AppearancePropFlags.TextTrimming;
            }
            #endregion //TextTrimming

            #region Caption Areas font
            // Each font part falls back to the system caption font only if it is still requested
            // and was not already set by a role or an appearance.
            Font captionFont = this.Metrics.CaptionFont;

            if (captionFont != null)
            {
                if ((requestedProps & AppearancePropFlags.FontSize) > 0 &&
                    !appearance.HasPropertyBeenSet(AppearancePropFlags.FontSize))
                {
                    appearance.FontData.SizeInPoints = captionFont.SizeInPoints;
                    requestedProps &= ~AppearancePropFlags.FontSize;
                }

                if ((requestedProps & AppearancePropFlags.FontName) > 0 &&
                    !appearance.HasPropertyBeenSet(AppearancePropFlags.FontName))
                {
                    appearance.FontData.Name = captionFont.Name;
                    requestedProps &= ~AppearancePropFlags.FontName;
                }

                if ((requestedProps & AppearancePropFlags.FontBold) > 0 &&
                    !appearance.HasPropertyBeenSet(AppearancePropFlags.FontBold))
                {
                    if (captionFont.Bold)
                        appearance.FontData.Bold = DefaultableBoolean.True;
                    else
                        appearance.FontData.Bold = DefaultableBoolean.False;

                    requestedProps &= ~AppearancePropFlags.FontBold;
                }

                if ((requestedProps & AppearancePropFlags.FontItalic) > 0 &&
                    !appearance.HasPropertyBeenSet(AppearancePropFlags.FontItalic))
                {
                    if (captionFont.Italic)
                        appearance.FontData.Italic = DefaultableBoolean.True;
                    else
                        appearance.FontData.Italic = DefaultableBoolean.False;

                    requestedProps &= ~AppearancePropFlags.FontItalic;
                }

                if ((requestedProps & AppearancePropFlags.FontUnderline) > 0 &&
                    !appearance.HasPropertyBeenSet(AppearancePropFlags.FontUnderline))
                {
                    if (captionFont.Underline)
                        appearance.FontData.Underline = DefaultableBoolean.True;
                    else
                        appearance.FontData.Underline = DefaultableBoolean.False;

                    requestedProps &= ~AppearancePropFlags.FontUnderline;
                }

                if ((requestedProps & AppearancePropFlags.FontStrikeout) > 0 &&
                    !appearance.HasPropertyBeenSet(AppearancePropFlags.FontStrikeout))
                {
                    if (captionFont.Strikeout)
                        appearance.FontData.Strikeout = DefaultableBoolean.True;
                    else
                        appearance.FontData.Strikeout = DefaultableBoolean.False;

                    requestedProps &= ~AppearancePropFlags.FontStrikeout;
                }
            }
            #endregion //Caption Area font

            // If we are rendering glass then use transparent
            // color for the back color
            //
            if (resolveAsGlass)
            {
                #region Glass Caption Appearance
                // A glass back color is transparent so that the composited frame shows through the
                // caption.
                if ((requestedProps & AppearancePropFlags.BackColor) > 0 &&
                    !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                {
                    appearance.BackColor = Color.Transparent;
                    requestedProps &= ~AppearancePropFlags.BackColor;
                }

                if ((requestedProps & AppearancePropFlags.BackGradientStyle) > 0 &&
                    !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                {
                    // A gradient is suppressed only when DWM composition is on and the back color
                    // actually ended up transparent. Otherwise the request stays open for the
                    // border style step.
                    if (NativeWindowMethods.IsDWMCompositionEnabled &&
                         appearance.BackColor == Color.Transparent)
                    {
                        appearance.BackGradientStyle = GradientStyle.None;
                        requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                    }
                }

                if ((requestedProps & AppearancePropFlags.ForeColor) > 0 &&
                    !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
                {
                    // Windows 7 or later is detected as version 6.1 or higher: 6.0 gives false,
                    // while 6.1 and 10.0 give true.
                    Version windowsVersion = Environment.OSVersion.Version;
                    bool isWindows7 = windowsVersion.Major > 6 || (windowsVersion.Major == 6 && windowsVersion.Minor >= 1);

                    Form tmcf = this.FormManager != null ? this.FormManager.Form : null;

                    // Maximized glass captions use black text on Windows 7 and later, and white
                    // before it.
                    if (tmcf != null && tmcf.WindowState == FormWindowState.Maximized)
                    {
                        if (isWindows7)
                            appearance.ForeColor = Color.Black;
                        else
                            appearance.ForeColor = Color.White;
                    }
                    else
                    {
                        Color color;

                        if (this.RibbonStyle == RibbonStyle.Scenic || this.RibbonStyle == RibbonStyle.Office2013 || this.RibbonStyle == RibbonStyle.Office2010)
                        {
                            color = SystemColors.ActiveCaptionText;
                        }
                        else
                        {
                            color = Color.Black;
                        }

                        // Inactive glass captions before Windows 7 in the Fluent style get their
                        // text color blended with weights 0.6 and 0.4 with the inactive caption
                        // color from Office2007ColorTable.
                        if (!isActive && !isWindows7 && this.RibbonStyle != RibbonStyle.Scenic && this.RibbonStyle != RibbonStyle.Office2013 && this.RibbonStyle != RibbonStyle.Office2010)
                        {
                            color = DrawUtility.CombineRgbColors(color, .6m, Office2007ColorTable.Colors.RibbonCaptionAreaInactive, .4m);
                        }
                        appearance.ForeColor = color;
                    }
                    requestedProps &= ~AppearancePropFlags.ForeColor;
                }
                #endregion //Glass Caption Appearance
            }

            // Final defaults for each border style. Each branch fills only bits that are still
            // requested and not already set. None and unlisted styles add nothing.
            switch (this.FormManager.CurrentToolbarFormBorderStyle)
            {
                #region case ToolbarFormBorderStyle.None
                case ToolbarFormBorderStyle.None:
                    break;
                #endregion // case ToolbarFormBorderStyle.None

                #region case ToolbarFormBorderStyle.Office2007
                case ToolbarFormBorderStyle.Office2007:
                    #region Back Color
                    if ((requestedProps & AppearancePropFlags.BackColor) > 0 &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                    {
                        // The inactive back color is the system InactiveCaption color in high
                        // contrast, and otherwise the dark gradient color blended with weights 0.6
                        // and 0.4 with the inactive color.
                        Color color = Office2007ColorTable.Colors.RibbonCaptionAreaBackColorGradientDark;
                        // The inactive caption should be gray with some part of the active caption color added
                        if (isActive == false)
                        {
                            if (Utilities.IsHighContrast)
                            {
                                color = SystemColors.InactiveCaption;
                            }
                            else
                            {
                                color = DrawUtility.CombineRgbColors(color, .6m, Office2007ColorTable.Colors.RibbonCaptionAreaInactive, .4m);
                            }
                        }

                        appearance.BackColor = color;
                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }
                    #endregion // Back Color

                    #region Back Color 2
                    if ((requestedProps & AppearancePropFlags.BackColor2) > 0 &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
                    {
                        Color color = Office2007ColorTable.Colors.RibbonCaptionAreaBackColorGradientLight;
                        if (isActive == false)
                        {
                            color = DrawUtility.CombineRgbColors(color, .6m, Office2007ColorTable.Colors.RibbonCaptionAreaInactive, .4m);
                        }
                        appearance.BackColor2 = color;
                        requestedProps &= ~AppearancePropFlags.BackColor2;
                    }
                    #endregion // Back Color 2

                    #region Back Gradient Style

                    // Only set the gradient style if high contrast is not used
                    if ((requestedProps & AppearancePropFlags.BackGradientStyle) > 0 &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) &&
                        Utilities.IsHighContrast == false)
                    {
                        appearance.BackGradientStyle = GradientStyle.GlassTop20;
                        requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                    }
                    #endregion // Back Gradient Style

                    #region Fore Color
                    if ((requestedProps & AppearancePropFlags.ForeColor) > 0 &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
                    {
                        Color color = Office2007ColorTable.Colors.RibbonCaptionAreaForeColor;
                        if (isActive == false)
                        {
                            if (Utilities.IsHighContrast)
                            {
                                color = SystemColors.InactiveCaptionText;
                            }
                            else
                            {
                               color = DrawUtility.CombineRgbColors(color, .6m, Office2007ColorTable.Colors.RibbonCaptionAreaInactive, .4m);
                            }
                        }
                        appearance.ForeColor = color;
                        requestedProps &= ~AppearancePropFlags.ForeColor;
                    }
                    #endregion // ForeColor

                    break;
                #endregion // case ToolbarFormBorderStyle.Office2007

                #region case ToolbarFormBorderStyle.Themed
                case ToolbarFormBorderStyle.Themed:
                    #region ForeColor
                    if ((requestedProps & AppearancePropFlags.ForeColor) > 0 &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
                    {
                        // Themed captions take their text color from the window theme and their
                        // back colors from system colors. No gradient style is set here.
                        appearance.ForeColor = (isActive == false) ? XPThemes.Window.GetThemeSystemColor(SystemColor.InactiveCaptionText) :
                            XPThemes.Window.GetThemeSystemColor(SystemColor.ActiveCaptionText);
                        requestedProps &= ~AppearancePropFlags.ForeColor;
                    }
                    #endregion // ForeColor

                    #region BackColor
                    if ((requestedProps & AppearancePropFlags.BackColor) > 0 &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                    {
                        appearance.BackColor = (!isActive) ? SystemColors.InactiveCaption : SystemColors.ActiveCaption;
                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }
                    #endregion // BackColor

                    #region BackColor2
                    if ((requestedProps & AppearancePropFlags.BackColor2) > 0 &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
                    {
                        appearance.BackColor2 = (isActive == false) ? SystemColors.GradientInactiveCaption : SystemColors.GradientActiveCaption;
                        requestedProps &= ~AppearancePropFlags.BackColor2;
                    }
                    #endregion //BackColor2

                    break;
                #endregion //case ToolbarFormBorderStyle.Themed

                #region case ToolbarFormBorderStyle.NonThemed
                // Classic captions use the system caption colors with a horizontal gradient.
                case ToolbarFormBorderStyle.NonThemed:
                    #region BackColor
                    if ((requestedProps & AppearancePropFlags.BackColor) > 0 &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                    {
                        appearance.BackColor = (isActive == false) ? SystemColors.InactiveCaption : SystemColors.ActiveCaption;
                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }
                    #endregion // BackColor
                    #region BackColor2
                    if ((requestedProps & AppearancePropFlags.BackColor2) > 0 &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
                    {
                        appearance.BackColor2 = (isActive == false) ? SystemColors.GradientInactiveCaption : SystemColors.GradientActiveCaption;
                        requestedProps &= ~AppearancePropFlags.BackColor2;
                    }
                    #endregion //BackColor2
                    #region BackGradientStyle
                    if ((requestedProps & AppearancePropFlags.BackGradientStyle) > 0 &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                    {
                        appearance.BackGradientStyle = GradientStyle.Horizontal;
                        requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                    }
                    #endregion // BackGradientStyle
                    #region ForeColor
                    if ((requestedProps & AppearancePropFlags.ForeColor) > 0 &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
                    {
                        appearance.ForeColor = (isActive == false) ? SystemColors.InactiveCaptionText : SystemColors.ActiveCaptionText;
                        requestedProps &= ~AppearancePropFlags.ForeColor;
                    }
                    #endregion // ForeColor
                    break;
                #endregion //case ToolbarFormBorderStyle.NonThemed

                #region case ToolbarFormBorderStyle.ScenicRibbon
                // Scenic uses flat colors from its own table, with no gradient and no second back
                // color.
                case ToolbarFormBorderStyle.ScenicRibbon:

                    #region Back Color

                    if ((requestedProps & AppearancePropFlags.BackColor) > 0 &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                    {
                        appearance.BackColor = ScenicRibbonColorTable.Colors.RibbonCaptionAreaBackColor;
                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }

                    #endregion // Back Color

                    #region Back Gradient Style

                    if ((requestedProps & AppearancePropFlags.BackGradientStyle) > 0 &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                    {
                        appearance.BackGradientStyle = GradientStyle.None;
                        requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                    }
                    #endregion // Back Gradient Style

                    #region Fore Color
                    if ((requestedProps & AppearancePropFlags.ForeColor) > 0 &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
                    {
                        appearance.ForeColor = ScenicRibbonColorTable.Colors.RibbonCaptionAreaForeColor;
                        requestedProps &= ~AppearancePropFlags.ForeColor;
                    }
                    #endregion // ForeColor

                    break;
                #endregion // case ToolbarFormBorderStyle.ScenicRibbon

                #region case ToolbarFormBorderStyle.Office2010
                case ToolbarFormBorderStyle.Office2010:

                    #region Back Color

                    if ((requestedProps & AppearancePropFlags.BackColor) > 0 &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                    {
                        if (isActive)
                            appearance.BackColor = Office2010ColorTable.Colors.RibbonCaptionAreaActiveBackColor2;
                        else
                            appearance.BackColor = Office2010ColorTable.Colors.RibbonCaptionAreaInactiveBackColor;

                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }

                    #endregion // Back Color

                    #region Back Color2

                    if ((requestedProps & AppearancePropFlags.BackColor2) > 0 &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
                    {
                        // An inactive Office2010 caption repeats the back color as BackColor2, so
                        // its vertical gradient renders flat.
                        if (isActive)
                            appearance.BackColor2 = Office2010ColorTable.Colors.RibbonCaptionAreaActiveBackColor;
                        else
                            appearance.BackColor2 = appearance.BackColor;

                        requestedProps &= ~AppearancePropFlags.BackColor2;
                    }

                    #endregion // Back Color

                    #region Back Gradient Style

                    if ((requestedProps & AppearancePropFlags.BackGradientStyle) > 0 &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                    {
                        appearance.BackGradientStyle = GradientStyle.Vertical;
                        
                        requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                    }
                    #endregion // Back Gradient Style

                    #region Fore Color
                    if ((requestedProps & AppearancePropFlags.ForeColor) > 0 &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
                    {
                        if (isActive)
                            appearance.ForeColor = Office2010ColorTable.Colors.RibbonCaptionAreaActiveForeColor;
                        else
                            appearance.ForeColor = Office2010ColorTable.Colors.RibbonCaptionAreaInactiveForeColor;

                        requestedProps &= ~AppearancePropFlags.ForeColor;
                    }
                    #endregion // ForeColor

                    break;
                #endregion // case ToolbarFormBorderStyle.Office2010

                #region case ToolbarFormBorderStyle.Office2013
                // Office2013 sets only the text color here. Back colors come from the earlier
                // steps or stay unset.
                case ToolbarFormBorderStyle.Office2013:

                    #region Fore Color
                    if ((requestedProps & AppearancePropFlags.ForeColor) > 0 &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
                    {
                        if (isActive)
                            appearance.ForeColor = Office2013ColorTable.Colors.RibbonCaptionAreaActiveForeColor;
                        else
                            appearance.ForeColor = Office2013ColorTable.Colors.RibbonCaptionAreaInactiveForeColor;

                        requestedProps &= ~AppearancePropFlags.ForeColor;
                    }
                    #endregion // ForeColor

                    break;
                #endregion // case ToolbarFormBorderStyle.Office2013

                #region Default
                default:
                    break;
                    #endregion // Default
            }
        }
        #endregion // ResolveCaptionAreaAppearance

        #region ResolveUltraFormAreaAppearance

        /// <summary>
        /// Resolves the form area through its role only, then forces a transparent back color if no
        /// source supplied one, so the area never paints an opaque background of its own.
        /// </summary>
        internal void ResolveUltraFormAreaAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            ResolutionOrderInfo order = UltraFormStyleUtils.GetResolutionOrder(this.FormManager);

            UIRole role = UltraFormStyleUtils.GetRole(this.FormManager, UltraFormStyleUtils.Role.UltraFormArea, out order);

            if (order.UseStyleBefore && role != null)
            {
                role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);
            }

            if (order.UseStyleAfter && role != null)
            {
                role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);
            }

            if ((requestedProps & AppearancePropFlags.BackColor) != 0)
            {
                appearance.BackColor = Color.Transparent;
                requestedProps ^= AppearancePropFlags.BackColor;
            }
        }
        #endregion //ResolveUltraFormAreaAppearance

        #region IsFontDataChange

        /// <summary>
        /// True when the change concerns font data. Changes raised by an appearance are followed
        /// down their Trigger chain. Otherwise a FontData or a whole Appearance change carrying an
        /// AppearancePropIds id counts.
        /// </summary>
        private static bool IsFontDataChange(PropChangeInfo propChangeInfo)
        {
            if (propChangeInfo == null)
                return false;

            if (propChangeInfo.PropId is FontDataPropIds)
                return true;

            if (propChangeInfo.Source is AppearanceBase && propChangeInfo.Trigger != null)
                return IsFontDataChange(propChangeInfo.Trigger);

            if (false == (propChangeInfo.PropId is AppearancePropIds))
                return false;

            AppearancePropIds propId = (AppearancePropIds)propChangeInfo.PropId;

            return propId == AppearancePropIds.FontData ||
                propId == AppearancePropIds.Appearance;
        }
        #endregion // IsFontDataChange

        #region ProcessPropChange

        /// <summary>
        /// Walks the whole trigger chain recursively, ending at a null trigger. A link counts only
        /// when it is a FormStyleSettings id raised by this object's appearance collection for one
        /// of the caption area appearances, and only font changes then dirty the caption metrics,
        /// because the caption height is measured with the resolved font.
        /// </summary>
        private void ProcessPropChange(PropChangeInfo propChange)
        {
            if (propChange == null)
                return;

            if (propChange.PropId is FormStyleSettingsPropertyIds && propChange.Source == this.appearances)
            {
                FormStyleSettingsPropertyIds propId = (FormStyleSettingsPropertyIds)propChange.PropId;

                switch (propId)
                {
                    case FormStyleSettingsPropertyIds.CaptionAreaAppearance:
                    case FormStyleSettingsPropertyIds.CaptionAreaActiveAppearance:
                    case FormStyleSettingsPropertyIds.MaximizedMdiChildFormCaptionAreaAppearance:
                        if (IsFontDataChange(propChange.Trigger))
                            this.Metrics.Dirty(UltraFormMetricsFlags.UltraFormCaptionChanged);
                        break;
                }
            }

            this.ProcessPropChange(propChange.Trigger);
        }
        #endregion // ProcessPropChange

        #region RefreshDockAreaSize

        /// <summary>
        /// Asks the caption container to recompute its size with refreshingDockAreaSize set, so
        /// OnCaptionContainerResized ignores the resulting resizes. The previous flag value is
        /// restored even if the refresh throws.
        /// </summary>
        private void RefreshDockAreaSize()
        {
            if (this.refreshingDockAreaSize)
                return;

            bool wasRefreshing = this.refreshingDockAreaSize;
            this.refreshingDockAreaSize = true;

            try
            {
                UltraFormDockArea captionContainer = this.CaptionContainer;

                if (captionContainer != null)
                    captionContainer.RefreshDockAreaSize();
            }
            finally
            {
                this.refreshingDockAreaSize = wasRefreshing;
            }
        }
        #endregion // RefreshDockAreaSize

        #region RemoveGlass

        private void RemoveGlass(IntPtr intPtr)
        {
            this.FormManager.RemoveGlass(intPtr);
        }
        #endregion // RemoveGlass

        #region SynchronizeFormBorderStyle

        private void SynchronizeFormBorderStyle(bool initializing)
        {
            this.FormManager.SynchronizeFormBorderStyle(initializing);
        }
        #endregion // SynchronizeFormBorderStyle

        #region VerifyFormCaption

        /// <summary>
        /// Runs after an MDI maximize change. The old text is saved first because reading
        /// FormCaption overwrites lastFormText. If the text changed and the caption height moved,
        /// the dock area is resized so the caption is laid out again; otherwise only the caption
        /// element is invalidated.
        /// </summary>
        private void VerifyFormCaption()
        {
            string oldFormText = this.lastFormText;
            // Read before dirtying, so the comparison uses the cached height from before the
            // change. A new height appears only if the dirty flags cleared the height cache.
            int oldCaptionAreaHeight = this.Metrics.CaptionAreaHeight;

            if (oldFormText != this.FormCaption)
            {
                this.Metrics.Dirty(UltraFormMetricsFlags.UltraFormCaptionChanged);

                if (oldCaptionAreaHeight != this.Metrics.CaptionAreaHeight)
                {
                    this.RefreshDockAreaSize();
                    return;
                }

                this.DirtyUltraFormCaptionAreaElement();
            }
        }
        #endregion // VerifyFormCaption

        #region IsDesignMode
        internal bool IsDesignMode
        {
            get
            {
                if (this.formManager != null)
                    return this.formManager.IsDesignMode;

                return false;
            }
        }
        #endregion // IsDesignMode

        #region IsGlassSupportedResolved

        /// <summary>
        /// Glass needs all of these: the form is not being designed, DWM composition is on, the
        /// form exists and is not an MDI child, the display style is not RoundedFixed, the style is
        /// not Office2013, the border is not fixed when the display is StandardWithRibbon, and
        /// visual styles are on for client and non-client areas. Only then does the
        /// IsGlassSupported setting decide.
        /// </summary>
        internal bool IsGlassSupportedResolved
        {
            get
            {
                UltraFormManager mgr = this.FormManager;
                Form form = mgr.Form;

                if (mgr.IsFormBeingDesigned ||
                    !NativeWindowMethods.IsDWMCompositionEnabled ||
                    form == null ||
                    form.IsMdiChild ||
                    this.FormDisplayStyleResolved == FormDisplayStyle.RoundedFixed)
                    return false;

                if (this.StyleResolved == UltraFormStyle.Office2013)
                    return false;

                if (this.FormDisplayStyleResolved == FormDisplayStyle.StandardWithRibbon)
                {
                    switch (form.FormBorderStyle)
                    {
                        case System.Windows.Forms.FormBorderStyle.FixedSingle:
                        case System.Windows.Forms.FormBorderStyle.Fixed3D:
                        case System.Windows.Forms.FormBorderStyle.FixedDialog:
                        case System.Windows.Forms.FormBorderStyle.FixedToolWindow:
                            return false;
                    }
                }

                if (Application.VisualStyleState != VisualStyleState.ClientAndNonClientAreasEnabled)
                    return false;

                return this.IsGlassSupported;
            }
        }
        #endregion // IsGlassSupportedResolved

        #region IsOnInactiveMdiChild

        /// <summary>
        /// True only for an MDI child whose parent currently has a different active child.
        /// </summary>
        private bool IsOnInactiveMdiChild
        {
            get
            {
                Form form = this.FormManager == null ? null : this.FormManager.Form;

                if (form != null && form.IsMdiChild && form.MdiParent != null)
                    return form.MdiParent.ActiveMdiChild != form;

                return false;
            }
        }
        #endregion // IsOnInactiveMdiChild

        #region CaptionActiveResolved
        /// <summary>
        /// Active caption order: Caption, then CaptionInactive, then the form text. Example: with
        /// Caption null and CaptionInactive set to Idle, Idle is shown in both the active and the
        /// inactive state.
        /// </summary>
        internal string CaptionActiveResolved
        {
            get
            {
                // If a caption active is set, just return it.
                string newCaption = this.caption;

                // Fall back on the caption inactive if that was set.
                if (null == newCaption)
                    newCaption = this.captionInactive;

                // Fall back on the form caption if all others are null.
                if (null == newCaption)
                    newCaption = this.FormCaption;

                return newCaption;
            }
        }
        #endregion // CaptionActiveResolved

        #region CaptionInactiveResolved
        /// <summary>
        /// Mirror of the active order: CaptionInactive, then Caption, then the form text.
        /// </summary>
        internal string CaptionInactiveResolved
        {
            get
            {
                // If a caption inactive is set, just return it.
                string newCaption = this.captionInactive;

                // Fall back on the caption active if that was set.
                if (null == newCaption)
                    newCaption = this.caption;

                // Fall back on the form caption if all others are null.
                if (null == newCaption)
                    newCaption = this.FormCaption;

                return newCaption;
            }
        }
        #endregion // CaptionInActiveResolved

        #region FormCaption

        /// <summary>
        /// Form text shown in the custom caption. It is empty when there is no form, for a
        /// non-rounded form outside design mode, and for a maximized MDI child, whose text the
        /// container shows. Every read also records the result in lastFormText.
        /// </summary>
        internal string FormCaption
        {
            get
            {
                string caption = string.Empty;

                if (null != this.formManager && null != this.formManager.Form)
                {
                    Form form = this.formManager.Form;

                    if (this.formManager.IsDesignMode &&
                        form != null &&
                        this.FormDisplayStyle != FormDisplayStyle.Standard)
                    {
                        // At design time the Text value is read through TypeDescriptor rather than
                        // from form.Text directly.
                        PropertyDescriptor pd = TypeDescriptor.GetProperties(this.formManager.Form)["Text"];

                        if (pd != null)
                            caption = pd.GetValue(this.formManager.Form) as string;
                    }
                    else if (this.formManager.IsFormRounded && form != null)
                    {
                        // When the mdi child is maximized, the caption is shown in the container area.
                        if (!form.IsMdiChild || form.WindowState != FormWindowState.Maximized)
                            caption = this.formManager.Form.Text;
                    }
                }

                // Store the value for future use.
                this.lastFormText = caption;

                return caption;
            }
        }

        #endregion // FormCaption

        #region CurrentCaptionValue

        /// <summary>
        /// Picks the parsed active or inactive caption according to the manager's drawing state.
        /// Both are cached in Metrics until the caption flag is dirtied.
        /// </summary>
        internal ParsedFormattedTextValue CurrentCaptionValue
        {
            get
            {
                return this.DrawCaptionAsActive
                        ? this.Metrics.ParsedUltraFormCaption
                        : this.Metrics.ParsedUltraFormCaptionInactive;
            }
        }

        #endregion // CurrentCaptionValue

        #region DrawCaptionAsActive

        internal bool DrawCaptionAsActive
        {
            get
            {
                return null != this.formManager ? this.formManager.DrawCaptionAsActive : false;
            }
        }
        #endregion // DrawCaptionAsActive

        #region FormDisplayStyleResolved

        /// <summary>
        /// Resolves to Standard whenever the manager cannot or should not draw a rounded form, or
        /// when the setting is Standard. An explicit non-Default setting is then used as is.
        /// Default follows a visible MDI container's resolved style, and otherwise becomes
        /// RoundedSizable. Example: Default on a visible child of a visible container that resolves
        /// to RoundedFixed gives RoundedFixed.
        /// </summary>
        internal FormDisplayStyle FormDisplayStyleResolved
        {
            get
            {
                UltraFormManager mgr = this.FormManager;

                if (false == mgr.CanInitializeRoundedForm
                    || false == mgr.Visible
                    || mgr.IsDisposing
                    || mgr.IsDisposed
                    || mgr.forceStandardDisplayStyle
                    || false == mgr.ShouldCreateDockingAreas
                    || FormDisplayStyle.Standard == this.formDisplayStyle)
                {
                    return FormDisplayStyle.Standard;
                }

                UltraFormManager container = mgr.ContainersMdiParentFormManager;

                if (mgr.Visible)
                {
                    if (FormDisplayStyle.Default != this.formDisplayStyle)
                        return this.formDisplayStyle;

                    if (container != null && container.Visible)
                        return container.FormStyleSettings.FormDisplayStyleResolved;
                }

                return FormDisplayStyle.RoundedSizable;
            }
        }
        #endregion // FormDisplayStyleResolved

        #region HasGlassArea

        /// <summary>
        /// True only when glass survives every check in IsGlassSupportedResolved and the resolved
        /// display style is one for which the manager paints its own glass area.
        /// </summary>
        internal bool HasGlassArea
        {
            get
            {
                if (this.IsGlassSupportedResolved &&
                    FormManagerUtilities.ShouldFormManagerRenderCustomGlassArea(this.FormDisplayStyleResolved))
                {
                    return true;
                }

                return false;
            }
        }
        #endregion // HasGlassArea

        #region CaptionContainer

        /// <summary>
        /// The caption is hosted in the manager's top dock area. This is null without a manager or
        /// without a valid top area.
        /// </summary>
        internal UltraFormDockArea CaptionContainer
        {
            get
            {
                if (this.formManager == null)
                    return null;

                return this.formManager.GetValidDockArea(DockedPosition.Top);
            }
        }

        #endregion // CaptionContainer

        #region CaptionContainerExtent

        /// <summary>
        /// Width of the container's client area, or 0 without a container.
        /// OnCaptionContainerResized compares this value against the last one it saw.
        /// </summary>
        internal int CaptionContainerExtent
        {
            get
            {
                UltraFormDockArea captionContainer = this.CaptionContainer;

                if (null == captionContainer)
                    return 0;

                Rectangle clientRect = captionContainer.ClientAreaRect;

                return clientRect.Width;
            }
        }

        #endregion // CaptionContainerExtent

        #region IsCaptionAreaVisible

        /// <summary>
        /// False without a manager, for a tabbed MDI child, for a form that is not rounded, and for
        /// a maximized MDI child. True for every other rounded form.
        /// </summary>
        internal bool IsCaptionAreaVisible
        {
            get
            {
                if (this.formManager == null)
                    return false;

                if (this.formManager.IsTabbedMdiChild)
                    return false;

                if (this.formManager.IsFormRounded)
                {
                    Form form = this.formManager.Form;

                    if (form != null && form.IsMdiChild)
                        return (form.WindowState != FormWindowState.Maximized);

                    return true;
                }

                return false;
            }
        }

        #endregion //IsCaptionAreaVisible

        #region RibbonStyle

        /// <summary>
        /// Maps the manager's resolved style to a ribbon style: ScenicRibbon gives Scenic,
        /// Office2013 gives Office2013, and every other style, as well as a missing manager, gives
        /// Fluent.
        /// </summary>
        internal RibbonStyle RibbonStyle
        {
            get
            {
                if (null != this.FormManager)
                {
                    switch (this.FormManager.StyleResolved)
                    {
                        case UltraFormStyle.ScenicRibbon:
                            return RibbonStyle.Scenic;
                        case UltraFormStyle.Office2013:
                            return RibbonStyle.Office2013;
                        default:
                            return RibbonStyle.Fluent;
                    }
                }

                return RibbonStyle.Fluent;
            }
        }
        #endregion // RibbonStyle

        #region UIElement

        internal UIElement UIElement
        {
            get
            {
                // The form area element under the top dock area, or null when it has not been
                // created.
                return this.GetUltraFormCaptionAreaUIElement(typeof(UltraFormAreaUIElement));
            }
        }
        #endregion // UIElement

        #region UIRole

        internal UIRole UIRole { get { return UltraFormStyleUtils.GetRole(this.FormManager, UltraFormStyleUtils.Role.UltraFormArea); } }

        #endregion // UIRole

        #region ShouldSerialize

        /// <summary>
        /// Returns true if any properties are shown as being modified.
        /// </summary>
        public override bool ShouldSerialize()
        {
            // True if the base or any setting here differs from its default. The captions count
            // whenever they are not null, even when empty.
            return base.ShouldSerialize() ||
                this.caption != null ||
                this.captionInactive != null ||
                this.ShouldSerializeAccessibleDescription() ||
                this.ShouldSerializeFormDisplayStyle() ||
                this.ShouldSerializeStyle() ||
                this.ShouldSerializeIsGlassSupported() ||
                this.ShouldSerializeCaptionButtonsAppearances() ||
                this.ShouldSerializeDefaultCaptionButtonsAppearances() ||
                this.ShouldSerializeMaximizedMdiChildFormCaptionButtonsAppearances() ||
                this.ShouldSerializeMaximizedMdiChildFormCaptionAreaAppearance();
        }

        #endregion //ShouldSerialize

        #region Reset

        /// <summary>
        /// Resets the properties of the object to their default values.
        /// </summary>
        public override void Reset()
        {
            // Resets the base first, then each setting through its setter or reset method, so the
            // metrics are dirtied and listeners are notified as they would be for a manual change.
            base.Reset();
            this.Caption = null;
            this.CaptionInactive = null;
            this.ResetAccessibleDescription();
            this.ResetFormDisplayStyle();
            this.ResetStyle();
            this.ResetIsGlassSupported();
            this.ResetCaptionButtonsAppearances();
            this.ResetDefaultCaptionButtonsAppearances();
            this.ResetMaximizedMdiChildFormCaptionButtonsAppearances();
        }
        #endregion //Reset

        #region ToString

        /// <summary>
        /// Returns an empty string.
        /// </summary>
        public override string ToString()
        {
            return string.Empty;
        }
        #endregion // ToString

        #region Initializing

        /// <summary>
        /// Without a manager the object is treated as still initializing.
        /// </summary>
        private bool Initializing
        {
            get
            {
                if (this.formManager != null)
                    return this.formManager.Initializing;

                return true;
            }
        }
        #endregion //Initializing

        #endregion // Other

        #endregion // Public Members

        #region Serialization

        /// <summary>
        /// Called from our implementation of ISerializable.GetObjectData to populate the serialization info.
        /// </summary>
        /// <param name="info">Serialization information</param>
        /// <param name="context">Streaming context</param>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Only non-default values are written, under the names that the deserialization
            // constructor matches.
            base.GetObjectData(info, context);

            if (this.ShouldSerializeAccessibleDescription())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "AccessibleDescription", this.accessibleDescription);

            if (this.caption != null)
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "Caption", this.caption);

            if (this.captionInactive != null)
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "CaptionInactive", this.captionInactive);

            if (this.ShouldSerializeFormDisplayStyle())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "FormDisplayStyle", this.formDisplayStyle);

            if (this.ShouldSerializeIsGlassSupported())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "IsGlassSupported", this.isGlassSupported);

            if (this.ShouldSerializeStyle())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "Style", this.style);

            if (this.ShouldSerializeDefaultCaptionButtonsAppearances())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "DefaultCaptionButtonsAppearances", this.DefaultCaptionButtonsAppearances);

            if (this.ShouldSerializeCaptionButtonsAppearances())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "CaptionButtonsAppearances", this.CaptionButtonsAppearances);

            if (this.ShouldSerializeMaximizedMdiChildFormCaptionButtonsAppearances())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "MaximizedMdiChildFormCaptionButtonsAppearances", this.MaximizedMdiChildFormCaptionButtonsAppearances);
        }

        /// <summary>
        /// Invoked after the entire object graph has been deserialized.
        /// </summary>
        /// <param name="sender">The object that initiated the callback.</param>
        protected virtual void OnDeserialization(object sender)
        {
        }

        /// <summary>
        /// The explicit interface members route to the protected virtual versions so that derived
        /// classes can override them.
        /// </summary>
        void IDeserializationCallback.OnDeserialization(object sender)
        {
            this.OnDeserialization(sender);
        }

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            this.GetObjectData(info, context);
        }

        #endregion // Serialization

        #region Private Members

        #region AppearanceManagerPropIds

        /// <summary>
        /// Returns the enum array used by the derived class to allow the
        /// AppearanceManager object to translate propids to indexes into the 
        /// appearanceHolders array.
        /// </summary>
        protected override Enum[] AppearanceManagerPropIds
        {
            get
            {
                // Order sets each appearance's index: 0 active caption area, 1 caption area, 2
                // form border, 3 maximized MDI child caption area. The GetAppearance,
                // SetAppearance, ShouldSerialize, Reset and Has calls above use these numbers, so
                // reordering the array changes which property they reach. A new array is built on
                // each read.
                return new Enum[]  { 
										FormStyleSettingsPropertyIds.CaptionAreaActiveAppearance,
										FormStyleSettingsPropertyIds.CaptionAreaAppearance,
										FormStyleSettingsPropertyIds.FormBorderAppearance,
										FormStyleSettingsPropertyIds.MaximizedMdiChildFormCaptionAreaAppearance,
								   };
            }
        }
        #endregion //AppearanceManagerPropIds

        #region OnDispose

        /// <summary>
        /// Invoked when the object is disposed.
        /// </summary>
        protected override void OnDispose()
        {
            // Disposing the metrics unhooks their handler from the static SystemEvents event,
            // which would otherwise keep the metrics and this object reachable.
            if (this.appearances != null)
                this.appearances.Dispose();

            if (this.metrics != null)
                this.metrics.Dispose();

            base.OnDispose();
        }
        #endregion // OnDispose

        #region OnSubObjectPropChanged

        /// <summary>
        /// Invoked when a property of a sub object has changed.
        /// </summary>
        /// <param name="propChange">Describes the property change.</param>
        protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
        {
            // Notifications arriving after disposal are dropped.
            if (this.Disposed)
                return;

            // Font changes are checked first, before the change is rewrapped and forwarded.
            this.ProcessPropChange(propChange);

            FormStyleSettingsPropertyIds propId;

            // Changes from the appearance manager carry the FormStyleSettings id as PropId, and
            // the inner trigger is forwarded with it. Changes from a caption buttons set also
            // invalidate the caption element so the buttons repaint; reading those properties for
            // the comparison creates any slot not yet made. Changes from any other source are
            // forwarded with id -1.
            if (propChange.Source == this.AppearanceManager)
            {
                propId = (FormStyleSettingsPropertyIds)propChange.PropId;
                propChange = propChange.Trigger;
            }
            else if (this.captionButtonsAppearancesHolder != null && propChange.Source == this.DefaultCaptionButtonsAppearances)
            {
                propId = FormStyleSettingsPropertyIds.DefaultCaptionButtonsAppearances;
                this.DirtyUltraFormCaptionAreaElement();
            }
            else if (this.captionButtonsAppearancesHolder != null && propChange.Source == this.CaptionButtonsAppearances)
            {
                propId = FormStyleSettingsPropertyIds.CaptionButtonsAppearances;
                this.DirtyUltraFormCaptionAreaElement();
            }
            else if (this.captionButtonsAppearancesHolder != null && propChange.Source == this.MaximizedMdiChildFormCaptionButtonsAppearances)
            {
                propId = FormStyleSettingsPropertyIds.MaximizedMdiChildFormCaptionButtonsAppearances;
                this.DirtyUltraFormCaptionAreaElement();
            }
            else
            {
                propId = (FormStyleSettingsPropertyIds)(-1);
            }

            this.NotifyPropChange(propId, propChange);
        }
        #endregion // OnSubObjectPropChanged

        #region Accessibility child objects

        /// <summary>
        /// Gets the accessible object of the caption area.
        /// </summary>
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false),
        EditorBrowsable(EditorBrowsableState.Advanced),
        ]
        public AccessibleObject UltraFormCaptionAreaAccessibilityObject
        {
            get
            {
                if (this.ultraFormCaptionAreaAccessibilityObject == null)
                {
                    // Context passed to the manager: the kind of object and this settings object.
                    // Button contexts also add the system command code.
                    object context = new object[] { UltraFormAccessibleObjectContext.CaptionArea, this };
                    this.ultraFormCaptionAreaAccessibilityObject = this.FormManager.CreateAccessibilityInstance(context);
                }

                return this.ultraFormCaptionAreaAccessibilityObject;
            }
        }

        /// <summary>
        /// Gets the accessible object of the minimize button.
        /// </summary>
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false),
        EditorBrowsable(EditorBrowsableState.Advanced),
        ]
        public AccessibleObject UltraFormCaptionMinimizeButtonAccessibilityObject
        {
            get
            {
                if (this.ultraFormCaptionMinimizeButtonAccessibilityObject == null)
                {
                    object[] context = new object[] { UltraFormAccessibleObjectContext.CaptionButton, this, NativeWindowMethods.SC_MINIMIZE };
                    this.ultraFormCaptionMinimizeButtonAccessibilityObject = this.FormManager.CreateAccessibilityInstance(context);
                }

                return this.ultraFormCaptionMinimizeButtonAccessibilityObject;
            }
        }

        /// <summary>
        /// Gets the accessible object of the maximize button.
        /// </summary>
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false),
        EditorBrowsable(EditorBrowsableState.Advanced),
        ]
        public AccessibleObject UltraFormCaptionMaximizeButtonAccessibilityObject
        {
            get
            {
                if (this.ultraFormCaptionMaximizeButtonAccessibilityObject == null)
                {
                    object[] context = new object[] { UltraFormAccessibleObjectContext.CaptionButton, this, NativeWindowMethods.SC_MAXIMIZE };
                    this.ultraFormCaptionMaximizeButtonAccessibilityObject = this.FormManager.CreateAccessibilityInstance(context);
                }

                return this.ultraFormCaptionMaximizeButtonAccessibilityObject;
            }
        }

        /// <summary>
        /// Gets the accessible object of the close button.
        /// </summary>
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false),
        EditorBrowsable(EditorBrowsableState.Advanced),
        ]
        public AccessibleObject UltraFormCaptionCloseButtonAccessibilityObject
        {
            get
            {
                if (this.ultraFormCaptionCloseButtonAccessibilityObject == null)
                {
                    object[] context = new object[] { UltraFormAccessibleObjectContext.CaptionButton, this, NativeWindowMethods.SC_CLOSE };
                    this.ultraFormCaptionCloseButtonAccessibilityObject = this.FormManager.CreateAccessibilityInstance(context);
                }

                return this.ultraFormCaptionCloseButtonAccessibilityObject;
            }
        }

        /// <summary>
        /// Moves from a child of the form area to a sibling by index: Next adds one, Previous
        /// subtracts one, and the spatial and child directions return null. Indexes outside 0 to
        /// GetChildCount() - 1 return null, and GetChild also returns null for indexes it has no
        /// case for. Example: Previous from a button gives the child whose index is one lower.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal AccessibleObject Navigate(UltraformAccessibleChildItem ribbonAccessibleChildItem, AccessibleNavigation navdir)
        {
            int index = (int)ribbonAccessibleChildItem;

            switch (navdir)
            {
                case AccessibleNavigation.Up:
                case AccessibleNavigation.Down:
                case AccessibleNavigation.Left:
                case AccessibleNavigation.Right:
                    return null;
                case AccessibleNavigation.Next:
                    index++;
                    break;
                case AccessibleNavigation.Previous:
                    index--;
                    break;
                case AccessibleNavigation.FirstChild:
                case AccessibleNavigation.LastChild:
                    return null;
            }

            int lastIndex = this.AccessibilityObject.GetChildCount() - 1;

            if (index < 0 || index > lastIndex)
                return null;

            return this.AccessibilityObject.GetChild(index);
        }
        #endregion // Accessibility child objects

        #region CanHotTrack

        /// <summary>
        /// Returns true if the associated form is in an active state.
        /// </summary>
        /// <returns>True if the form is Active</returns>
        /// <remarks>
        /// <p class="body">False is returned if the associated form is in an inactive state.</p>
        /// </remarks>
        internal bool CanHotTrack()
        {
            // Hot tracking requires a manager, run time and an active form.
            // PreventMouseInputNotification uses a false result to block mouse input.
            UltraFormManager mgr = this.FormManager;

            if (null == mgr || mgr.IsDesignMode)
                return false;

            if (false == mgr.IsFormActiveInternal)
                return false;

            return true;
        }
        #endregion CanHotTrack

        #region GetGdiDrawStringFlagsForCaption

        /// <summary>
        /// Adds a themed glow to caption text drawn on glass, except for maximized forms before
        /// Windows 7, where the text is drawn without a glow.
        /// </summary>
        internal GdiDrawStringFlags GetGdiDrawStringFlagsForCaption(GdiDrawStringFlags baseFlags)
        {
            if (null != this.FormManager &&
                this.FormManager.FormStyleSettings.HasGlassArea)
            {
                Form form = this.FormManager.Form;

                if (null != form)
                {
                    Version windowsVersion = Environment.OSVersion.Version;
                    bool isWindows7 = windowsVersion.Major > 6 || (windowsVersion.Major == 6 && windowsVersion.Minor >= 1);

                    if (isWindows7 || form.WindowState != FormWindowState.Maximized)
                    {
                        baseFlags |= GdiDrawStringFlags.ThemedWithGlow;
                    }
                }
            }

            return baseFlags;
        }
        #endregion //GetGdiDrawStringFlagsForCaption

        #region CaptionButtonsAppearances helpers

        /// <summary>
        /// Returns null for an index outside 0 to count - 1. Otherwise it creates the array and the
        /// slot's object on first use, and hooks the object's change event so that its edits reach
        /// OnSubObjectPropChanged.
        /// </summary>
        private CaptionButtonsAppearances GetCaptionButtonsAppearances(int index)
        {
            int count = this.CaptionButtonsAppearancesPropertyCount;

            if (index < 0 || index >= count)
                return null;

            this.CreateCaptionButtonsAppearancesHolderArray(count);

            if (this.captionButtonsAppearancesHolder[index] == null)
            {
                this.captionButtonsAppearancesHolder[index] = new CaptionButtonsAppearances(this.FormManager);
                this.captionButtonsAppearancesHolder[index].SubObjectPropChanged += this.SubObjectPropChangeHandler;
            }

            return this.captionButtonsAppearancesHolder[index];
        }

        /// <summary>
        /// Creates the array only once. A later call with a different count does not resize it.
        /// </summary>
        internal void CreateCaptionButtonsAppearancesHolderArray(int propertyCount)
        {
            if (this.captionButtonsAppearancesHolder == null)
                this.captionButtonsAppearancesHolder = new CaptionButtonsAppearances[propertyCount];
        }

        /// <summary>
        /// Never creates anything. It returns false for an out-of-range index, a missing array or
        /// an empty slot.
        /// </summary>
        internal bool GetHasCaptionButtonsAppearances(int index)
        {
            int count = this.CaptionButtonsAppearancesPropertyCount;

            if (index < 0 || index >= count)
                return false;

            if (this.captionButtonsAppearancesHolder == null)
                return false;

            CaptionButtonsAppearances appearances = this.captionButtonsAppearancesHolder[index];

            if (appearances != null)
            {
                return appearances.HasCloseButtonAppearances ||
                    appearances.HasContextHelpButtonAppearances ||
                    appearances.HasDefaultButtonAppearances ||
                    appearances.HasMaximizeButtonAppearances ||
                    appearances.HasMinimizeButtonAppearances ||
                    appearances.HasRestoreButtonAppearances ||
                    appearances.Tag != null;
            }

            return false;
        }

        /// <summary>
        /// Serialize only if something was set and the object itself reports that it should be
        /// serialized.
        /// </summary>
        internal bool GetShouldSerializeCaptionButtonsAppearances(int index)
        {
            int count = this.CaptionButtonsAppearancesPropertyCount;

            if (index < 0 || index >= count)
                return false;

            if (this.GetHasCaptionButtonsAppearances(index))
                return this.captionButtonsAppearancesHolder[index].ShouldSerialize();

            return false;
        }

        /// <summary>
        /// Resets in place, keeping the object and its event hook. Empty slots are left alone.
        /// </summary>
        internal void ResetCaptionButtonsAppearances(int index)
        {
            int count = this.CaptionButtonsAppearancesPropertyCount;

            if (index < 0 || index >= count)
                return;

            if (this.GetHasCaptionButtonsAppearances(index))
                this.captionButtonsAppearancesHolder[index].Reset();
        }

        /// <summary>
        /// Unhooks, disposes and clears each filled slot. The array itself is kept for reuse.
        /// </summary>
        internal void DisposeCaptionButtonsAppearances()
        {
            if (this.captionButtonsAppearancesHolder != null)
            {
                int count = this.CaptionButtonsAppearancesPropertyCount;

                for (int i = 0; i < count; i++)
                {
                    CaptionButtonsAppearances appearances = this.captionButtonsAppearancesHolder[i];

                    if (appearances != null)
                    {
                        appearances.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                        appearances.Dispose();
                        this.captionButtonsAppearancesHolder[i] = null;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the number of caption buttons appearances properties.
        /// </summary>
        protected internal virtual int CaptionButtonsAppearancesPropertyCount
        {
            get
            {
                return CAPTIONBUTTONSAPPEARANCES_PROPERTY_COUNT;
            }
        }
        #endregion // CaptionButtonsAppearances helpers

        #region Metrics

        /// <summary>
        /// Created on first access and kept until OnDispose.
        /// </summary>
        internal UltraFormMetrics Metrics
        {
            get
            {
                if (null == this.metrics)
                    this.metrics = new UltraFormMetrics(this);

                return this.metrics;
            }
        }
        #endregion // Metrics

        #region UltraFormMetrics

        /// <summary>
        /// Per-settings cache of layout values. Each value has an empty sentinel (-1, Size.Empty,
        /// Default or null), is computed on its first read and is kept until Dirty clears it with a
        /// matching flag. The caption font is also dropped when the user's system preferences
        /// change.
        /// </summary>
        internal class UltraFormMetrics
        {
            #region Members

            private FormStyleSettings formStyleSettings;

            private Size advancedButtonSize;
            /// <summary>
            /// -1 means the height has not been computed.
            /// </summary>
            private int captionAreaHeight;
            private Size maxAvailableTabAreaSize;
            private UIElementButtonStyle formCaptionButtonStyle;
            private ParsedFormattedTextValue parsedCaption;
            private ParsedFormattedTextValue parsedCaptionInactive;
            /// <summary>
            /// -1 means the width has not been computed.
            /// </summary>
            private int minimumCaptionAreaWidth;
            private Font captionFont;
            /// <summary>
            /// True while CalculateCaptionAreaHeight runs. Dirty then skips refreshing the glass.
            /// </summary>
            private bool isCalculatingCaptionHeight;
            #endregion // Members

            #region Constants

            internal const int CaptionAreaPaddingTop = 4;
            internal const int ApplicationMenuButtonBottomPadding = 4;
            internal static readonly Size ApplicationMenuButtonSize = new Size(43, 43);
            internal const int ContextualTabCaptionBorderOverlap = 1;
            internal const int CaptionAreaPaddingBottom = 2;
            internal const int TabItemAreaPaddingTop = 1;
            internal const int PreQatBottomAreaSpacing = 1;
            /// <summary>
            /// Room kept for caption text in MinimumCaptionAreaWidth, in addition to the buttons.
            /// </summary>
            private const int MinimumCaptionWidth = 5;
            internal const int QatCurveWidthExtent = 12;
            internal const int QatSpaceAfterMenuCircle = 5;
            internal const int QatRightRegionWidth = 9;
            internal const int QatLeftEdgePadding = 2;
            internal const int QatCaptionAreaOverlap = 0;
            internal const int QatTopEdgePadding = 2;
            internal const int QatBottomEdgePadding = 1;
            internal const int QatTopPreCustomizeToolSpace = 1;
            internal const int QatTopPostCustomizeToolSpace = 2;
            /// <summary>
            /// Gap between adjacent themed caption buttons. GetCaptionButtonsSize adds one gap for
            /// each pair of neighbours.
            /// </summary>
            internal const int ThemedButtonSpacing = 2;
            internal const int UnthemedSpaceBeforeCloseButton = 2;         // considered when the buttons are unthemed
            internal const int TabAreaShadowHeight = 1;
            internal const int TabAreaInsetHorizontal = 1;
            internal const int QatSeparatorWidth = 10;
            internal const int CaptionSystemMenuPaddingX = 2;
            internal const int CaptionSystemMenuPaddingY = 2;

            #endregion // Constants

            #region Constructor
            /// <summary>
            /// Subscribes to the static UserPreferenceChanged event, so Dispose must be called to
            /// remove the subscription. A SecurityException leaves the object without it, and the
            /// font then stays cached until disposal.
            /// </summary>
            internal UltraFormMetrics(FormStyleSettings formStyleSettings)
            {
                this.advancedButtonSize = Size.Empty;
                this.captionAreaHeight = -1;
                this.maxAvailableTabAreaSize = Size.Empty;
                this.minimumCaptionAreaWidth = -1;
                this.formStyleSettings = formStyleSettings;

                try
                {
                    SystemEvents.UserPreferenceChanged += new UserPreferenceChangedEventHandler(this.SystemEvents_UserPreferenceChanged);
                }
                catch (System.Security.SecurityException)
                {
                    // ignore
                }
            }
            #endregion // Constructor

            #region Properties

            #region CaptionAreaHeight

            internal int CaptionAreaHeight
            {
                get
                {
                    // Computed once and reused until dirtied. The previous flag value is restored
                    // afterwards so that a nested read keeps the outer state.
                    if (this.captionAreaHeight < 0)
                    {
                        // This flag insures that we don't try to recursively calculate the caption area height.
                        bool isCalculatingCaptionHeight = this.isCalculatingCaptionHeight;
                        this.isCalculatingCaptionHeight = true;

                        this.captionAreaHeight = this.CalculateCaptionAreaHeight();

                        this.isCalculatingCaptionHeight = isCalculatingCaptionHeight;
                    }

                    return this.captionAreaHeight;
                }
            }
            #endregion // CaptionAreaHeight

            #region CaptionAreaPaddingBottomResolved

            internal int CaptionAreaPaddingBottomResolved
            {
                get
                {
                    // The Fluent ribbon style gets CaptionAreaPaddingBottom (2); the Scenic and
                    // Office2013 styles that RibbonStyle can also return get 0.
                    return this.formStyleSettings.RibbonStyle == RibbonStyle.Scenic ||
                        this.formStyleSettings.RibbonStyle == RibbonStyle.Office2013 ||
                        this.formStyleSettings.RibbonStyle == RibbonStyle.Office2010 ? 0 : UltraFormMetrics.CaptionAreaPaddingBottom;
                }
            }
            #endregion //CaptionAreaPaddingBottomResolved

            #region CaptionAreaPaddingTopResolved

            internal int CaptionAreaPaddingTopResolved
            {
                get
                {
                    // An Office2013 form that is not maximized gets no top padding. Otherwise the
                    // themed frame border width is used.
                    if (this.formStyleSettings.RibbonStyle == RibbonStyle.Office2013 &&
                        this.formStyleSettings.FormManager.FormWindowState != FormWindowState.Maximized)
                        return 0;

                    Size frameSize = XPThemes.FrameBorderSize;

                    return frameSize.Width;
                }
            }
            #endregion //CaptionAreaPaddingTopResolved

            #region CaptionFont

            internal Font CaptionFont
            {
                get
                {
                    // SystemFonts.CaptionFont is read once and cached until the user's preferences
                    // change.
                    if (this.captionFont == null)
                        this.captionFont = SystemFonts.CaptionFont;

                    return this.captionFont;
                }
            }
            #endregion // CaptionFont

            #region FormCaptionButtonStyle

            internal UIElementButtonStyle FormCaptionButtonStyle
            {
                get
                {
                    // Default is the not-computed sentinel. StandardWithRibbon always uses plain
                    // buttons; otherwise the manager's resolved style chooses, with Command used
                    // in high contrast for the ribbon styles. Without a manager the Office2007
                    // ribbon button style is stored.
                    if (UIElementButtonStyle.Default == this.formCaptionButtonStyle)
                    {
                        UltraFormManager mgr = this.formStyleSettings.formManager;

                        if (null == mgr)
                            this.formCaptionButtonStyle = UIElementButtonStyle.Office2007RibbonButton;
                        else
                        {
                            if (FormDisplayStyle.StandardWithRibbon == this.formStyleSettings.FormDisplayStyleResolved)
                            {
                                this.formCaptionButtonStyle = UIElementButtonStyle.Button;
                                return this.formCaptionButtonStyle;
                            }

                            switch (mgr.StyleResolved)
                            {
                                case UltraFormStyle.Office2013:
                                case UltraFormStyle.OfficeXP:
                                case UltraFormStyle.OfficeXPOld:
                                case UltraFormStyle.Office2003:
                                case UltraFormStyle.Casablanca:
                                    this.formCaptionButtonStyle = UIElementButtonStyle.Button;
                                    break;
                                case UltraFormStyle.ScenicRibbon:
                                    this.formCaptionButtonStyle = Utilities.IsHighContrast ? UIElementButtonStyle.Command : UIElementButtonStyle.ScenicRibbonButton;
                                    break;
                                case UltraFormStyle.Office2007:
                                    this.formCaptionButtonStyle = Utilities.IsHighContrast ? UIElementButtonStyle.Command : UIElementButtonStyle.Office2007RibbonButton;
                                    break;
                                case UltraFormStyle.WindowsVista:
                                    this.formCaptionButtonStyle = UIElementButtonStyle.WindowsVistaButton;
                                    break;
                                case UltraFormStyle.Office2010:
                                    // Use Command in High Contrast
                                    this.formCaptionButtonStyle = Utilities.IsHighContrast ? UIElementButtonStyle.Command : UIElementButtonStyle.Office2010RibbonButton;
                                    break;
                                default:
                                    this.formCaptionButtonStyle = UIElementButtonStyle.Button;
                                    break;
                            }
                        }
                    }

                    return this.formCaptionButtonStyle;
                }
            }

            #endregion //FormCaptionButtonStyle

            #region MinimumCaptionAreaWidth

            internal int MinimumCaptionAreaWidth
            {
                get
                {
                    // Total width of the caption buttons plus MinimumCaptionWidth. Example: three
                    // themed 32-pixel buttons give 96 plus two gaps of 2, that is 100, and then
                    // 105.
                    if (this.minimumCaptionAreaWidth < 0)
                    {
                        int width = 0;

                        width += this.GetCaptionButtonsSize(false).Width;
                        width += MinimumCaptionWidth;
                        this.minimumCaptionAreaWidth = width;
                    }

                    return this.minimumCaptionAreaWidth;
                }
            }
            #endregion // MinimumCaptionAreaWidth

            #region ParsedUltraFormCaption

            internal ParsedFormattedTextValue ParsedUltraFormCaption
            {
                get
                {
                    // The active caption is parsed as formatted text. If that fails, it is parsed
                    // again as raw text so that a markup error still shows the text. The result is
                    // cached until the caption flag is dirtied.
                    if (null == this.parsedCaption)
                    {
                        string caption = this.formStyleSettings.CaptionActiveResolved;
                        Exception exception;
                        this.parsedCaption =
                            ParsedFormattedTextValue.Parse(caption, ParsedFormattedTextValue.ValueType.FormattedText, out exception);

                        if (null != exception)
                        {
                            this.parsedCaption =
                                 ParsedFormattedTextValue.Parse(caption, ParsedFormattedTextValue.ValueType.Raw, out exception);
                        }
                    }

                    return this.parsedCaption;
                }
            }
            #endregion // ParsedUltraFormCaption

            #region ParsedUltraFormCaptionInactive

            internal ParsedFormattedTextValue ParsedUltraFormCaptionInactive
            {
                get
                {
                    // Same as ParsedUltraFormCaption, for CaptionInactiveResolved.
                    if (null == this.parsedCaptionInactive)
                    {
                        string caption = this.formStyleSettings.CaptionInactiveResolved;
                        Exception exception;
                        this.parsedCaptionInactive =
                            ParsedFormattedTextValue.Parse(caption, ParsedFormattedTextValue.ValueType.FormattedText, out exception);

                        if (null != exception)
                        {
                            this.parsedCaptionInactive =
                                 ParsedFormattedTextValue.Parse(caption, ParsedFormattedTextValue.ValueType.Raw, out exception);
                        }
                    }

                    return this.parsedCaptionInactive;
                }
            }
            #endregion // ParsedUltraFormCaptionInactive

            #region UltraFormAreaAreaHeight

            internal int UltraFormAreaAreaHeight
            {
                get
                {
                    int adHeight = 0;

                    adHeight += this.CaptionAreaHeight;

                    return adHeight;
                }
            }
            #endregion // UltraFormAreaAreaHeight

            #region SystemMenuIconSize

            /// <summary>
            /// The small icon size plus 4 in each dimension. Example: 16 by 16 gives 20 by 20.
            /// </summary>
            internal static Size SystemMenuIconSize
            {
                get
                {
                    Size size = SystemInformation.SmallIconSize;
                    size.Width = size.Width + 4;
                    size.Height = size.Height + 4;
                    return size;
                }
            }
            #endregion // SystemMenuIconSize

            #endregion // Properties

            #region Methods

            #region Dirty

            /// <summary>
            /// Clears each cache whose group flag shares any bit with the flags passed. Because the
            /// flags are tested with &amp;, composite members clear several caches at once.
            /// Afterwards, whenever the caption height is not cached, the manager's glass is
            /// refreshed unless a height calculation is under way.
            /// </summary>
            internal void Dirty(UltraFormMetricsFlags flags)
            {
                if ((flags & UltraFormMetricsFlags.StyleChanged) != 0)
                {
                    this.advancedButtonSize = System.Drawing.Size.Empty;
                }

                if ((flags & UltraFormMetricsFlags.CaptionAreaHeight) != 0)
                {
                    this.captionAreaHeight = -1;
                }

                if ((flags & UltraFormMetricsFlags.MaxAvailableTabAreaSize) != 0)
                {
                    this.maxAvailableTabAreaSize = Size.Empty;
                }

                if ((flags & UltraFormMetricsFlags.StyleChanged) != 0)
                {
                    this.formCaptionButtonStyle = UIElementButtonStyle.Default;
                }

                if ((flags & UltraFormMetricsFlags.UltraFormCaptionChanged) != 0)
                {
                    this.parsedCaption = null;
                    this.parsedCaptionInactive = null;
                }

                // Refresh the glass whenever the caption area height has been dirtied.
                if (0 > this.captionAreaHeight &&
                    this.formStyleSettings != null &&
                    this.formStyleSettings.FormManager != null &&
                    !this.isCalculatingCaptionHeight)
                {
                    this.formStyleSettings.formManager.RefreshGlass();
                }
            }
            #endregion // Dirty

            #region Dispose

            internal void Dispose()
            {
                // Only unhooks the system event. Cached values are left as they are.
                this.UnhookUserPreferenceChanged();
            }
            #endregion // Dispose 

            #region CalculateCaptionAreaHeight

            /// <summary>
            /// The height is the largest of the button height and the active and inactive caption
            /// text heights, plus top and bottom padding, and it is never less than the system
            /// caption height plus the frame border height. Example: buttons 18, text 15 and
            /// padding 4 and 2 give 24; with a system caption of 23 and a frame height of 4, the
            /// result is 27.
            /// </summary>
            private int CalculateCaptionAreaHeight()
            {
                if (false == this.formStyleSettings.IsCaptionAreaVisible)
                    return 0;

                Size size = this.GetCaptionButtonsSize(false);
                int height = size.Height;

                // account for the text in the caption area using it's resolved appearance
                //
                AppearanceData appearance = new AppearanceData();
                AppearancePropFlags requestedProps = AppearancePropFlags.AllRender;
                // Text is measured with the fully resolved appearance, so any font set on the
                // caption appearances is taken into account.
                this.formStyleSettings.ResolveCaptionAreaAppearance(true, ref appearance, ref requestedProps);

                Control container = this.formStyleSettings.CaptionContainer;
                Graphics graph = DrawUtility.GetCachedGraphics(container);
                try
                {
                    GdiDrawStringFlags flags = DrawUtility.GetGdiDrawStringFlags((UltraControlBase)container);

                    flags = this.formStyleSettings.GetGdiDrawStringFlagsForCaption(flags);

                    // Without a container both text heights are 0, and only the buttons, the
                    // padding and the minimum decide.
                    int fontHeight1 = container == null ? 0 :
                        this.ParsedUltraFormCaption.CalcSize(graph, container.Font, ref appearance, 0, DefaultableBoolean.False, flags).Height;

                    // do it again for the inactive caption
                    //
                    appearance = new AppearanceData();
                    requestedProps = AppearancePropFlags.AllRender;
                    this.formStyleSettings.ResolveCaptionAreaAppearance(false, ref appearance, ref requestedProps);

                    int fontHeight2 = container == null ? 0 :
                        this.ParsedUltraFormCaptionInactive.CalcSize(graph, container.Font, ref appearance, 0, DefaultableBoolean.False, flags).Height;

                    height = Math.Max(height, Math.Max(fontHeight1, fontHeight2));
                }
                finally
                {
                    // The cached graphics is released even if measuring throws.
                    DrawUtility.ReleaseCachedGraphics(graph);
                }

                height += this.CaptionAreaPaddingTopResolved + this.CaptionAreaPaddingBottomResolved;

                Size frameSize = XPThemes.FrameBorderSize;
                height = Math.Max(height, SystemInformation.CaptionHeight + frameSize.Height);

                return height;
            }
            #endregion //CalculateCaptionAreaHeight

            #region GetBorderStyleRegion

            /// <summary>
            /// Border style for a caption button style: rounded for Office2007 ribbon and Vista
            /// buttons, none for the QAT bottom area button, and solid for every other style.
            /// </summary>
            internal static UIElementBorderStyle GetBorderStyleRegion(UIElementButtonStyle buttonStyle)
            {
                switch (buttonStyle)
                {
                    case UIElementButtonStyle.Office2007RibbonButton:
                    case UIElementButtonStyle.WindowsVistaButton:
                    case UIElementButtonStyle.WindowsVistaToggleButton:
                        return UIElementBorderStyle.Rounded1;

                    case UIElementButtonStyle.Office2007QatBottomAreaButton:
                        return UIElementBorderStyle.None;

                    default:
                        return UIElementBorderStyle.Solid;
                }
            }

            #endregion //GetBorderStyleRegion

            #region GetButtonCount
            /// <summary>
            /// Counts how many of the five caption button flags are set. Example: Close, Minimize
            /// and Restore give 3.
            /// </summary>
            internal static int GetButtonCount(FormCaptionButtons buttons)
            {
                int count = 0;

                if ((buttons & FormCaptionButtons.Close) != 0)
                    count++;

                if ((buttons & FormCaptionButtons.Maximize) != 0)
                    count++;

                if ((buttons & FormCaptionButtons.Minimize) != 0)
                    count++;

                if ((buttons & FormCaptionButtons.Restore) != 0)
                    count++;

                if ((buttons & FormCaptionButtons.ContextHelp) != 0)
                    count++;

                return count;
            }
            #endregion // GetButtonCount

            #region GetCaptionButtonSize

            /// <summary>
            /// Size of one caption button. Office2007 uses a square of the system button height,
            /// and Office2013 a fixed 30 by 22. Themed buttons use the system size less 4 each way,
            /// or a square by height on OS major version 5 or below. Unthemed buttons use height
            /// less 2 by height less 4. Example: a themed system button of 36 by 22 on a later OS
            /// gives 32 by 18.
            /// </summary>
            internal Size GetCaptionButtonSize(SystemButtonId id)
            {
                UltraFormManager formManager = this.formStyleSettings.FormManager;

                if (null == formManager)
                    return Size.Empty;

                if (formManager.StyleResolved == UltraFormStyle.Office2007 && this.formStyleSettings.FormDisplayStyleResolved != FormDisplayStyle.StandardWithRibbon)
                {
                    return new Size(SystemInformation.CaptionButtonSize.Height, SystemInformation.CaptionButtonSize.Height);
                }
                else if (formManager.StyleResolved == UltraFormStyle.Office2013 && this.formStyleSettings.FormDisplayStyleResolved != FormDisplayStyle.StandardWithRibbon)
                {
                    return new Size(30, 22);
                }
                else
                {
                    if (formManager.ThemesActive)
                    {
                        // Themed buttons are drawn a bit smaller than the system caption buttons.
                        if (System.Environment.OSVersion.Version.Major <= 5)
                            return new Size(SystemInformation.CaptionButtonSize.Height - 4, SystemInformation.CaptionButtonSize.Height - 4);

                        return new Size(SystemInformation.CaptionButtonSize.Width - 4, SystemInformation.CaptionButtonSize.Height - 4);
                    }
                    else
                        return new Size(SystemInformation.CaptionButtonSize.Height - 2, SystemInformation.CaptionButtonSize.Height - 4);
                }
            }
            #endregion // GetCaptionButtonSize

            #region GetCaptionButtonsSize

            /// <summary>
            /// Sums the widths, and takes the largest height, of the buttons that
            /// GetCaptionAreaButtons reports. Outside Office2007, themed buttons add 2 pixels for
            /// each gap and unthemed ones add a 2-pixel space before Close. Example: three themed
            /// 32 by 18 buttons give 100 by 18.
            /// </summary>
            internal Size GetCaptionButtonsSize(bool honorMdiChildActivation)
            {
                int buttonHeight = 0;
                int buttonsWidth = 0;

                FormCaptionButtons buttons = this.formStyleSettings.GetCaptionAreaButtons(honorMdiChildActivation, false);
                int count = GetButtonCount(buttons);

                if ((buttons & FormCaptionButtons.Close) != 0)
                {
                    Size buttonSize = this.GetCaptionButtonSize(SystemButtonId.Close);
                    buttonHeight = Math.Max(buttonHeight, buttonSize.Height);
                    buttonsWidth += buttonSize.Width;
                }

                if ((buttons & FormCaptionButtons.Maximize) != 0)
                {
                    Size buttonSize = this.GetCaptionButtonSize(SystemButtonId.Maximize);
                    buttonHeight = Math.Max(buttonHeight, buttonSize.Height);
                    buttonsWidth += buttonSize.Width;
                }

                if ((buttons & FormCaptionButtons.Minimize) != 0)
                {
                    Size buttonSize = this.GetCaptionButtonSize(SystemButtonId.Minimize);
                    buttonHeight = Math.Max(buttonHeight, buttonSize.Height);
                    buttonsWidth += buttonSize.Width;
                }

                if ((buttons & FormCaptionButtons.Restore) != 0)
                {
                    Size buttonSize = this.GetCaptionButtonSize(SystemButtonId.Restore);
                    buttonHeight = Math.Max(buttonHeight, buttonSize.Height);
                    buttonsWidth += buttonSize.Width;
                }

                if ((buttons & FormCaptionButtons.ContextHelp) != 0)
                {
                    Size buttonSize = this.GetCaptionButtonSize(SystemButtonId.ContextHelp);
                    buttonHeight = Math.Max(buttonHeight, buttonSize.Height);
                    buttonsWidth += buttonSize.Width;
                }

                UltraFormManager mgr = this.formStyleSettings.formManager;

                if (mgr.StyleResolved != UltraFormStyle.Office2007)
                {
                    if (mgr.ThemesActive)
                    {
                        //	button spacing
                        buttonsWidth += ((count - 1) * ThemedButtonSpacing);
                    }
                    else
                    {
                        buttonsWidth += UnthemedSpaceBeforeCloseButton;
                    }
                }

                return new Size(buttonsWidth, buttonHeight);
            }
            #endregion // GetCaptionButtonsSize 

            #region GetThemedWindowSystemButtonType

            /// <summary>
            /// Maps a button id to the theme's button part. Unknown ids map to Close.
            /// </summary>
            internal static ThemedWindow.SystemButtonType GetThemedWindowSystemButtonType(SystemButtonId id)
            {
                switch (id)
                {
                    case SystemButtonId.Minimize:
                        return ThemedWindow.SystemButtonType.Minimize;

                    case SystemButtonId.Maximize:
                        return ThemedWindow.SystemButtonType.Maximize;

                    case SystemButtonId.Close:
                        return ThemedWindow.SystemButtonType.Close;

                    case SystemButtonId.Restore:
                        return ThemedWindow.SystemButtonType.Restore;

                    case SystemButtonId.ContextHelp:
                        return ThemedWindow.SystemButtonType.Help;

                    default:
                        break;
                }

                return ThemedWindow.SystemButtonType.Close;
            }
            #endregion //GetThemedWindowSystemButtonType

            #region UnhookUserPreferenceChanged

            internal void UnhookUserPreferenceChanged()
            {
                try
                {
                    // Removing a newly created delegate works because delegates with the same
                    // target and method compare equal.
                    SystemEvents.UserPreferenceChanged -= new UserPreferenceChangedEventHandler(this.SystemEvents_UserPreferenceChanged);
                }
                catch (System.Security.SecurityException)
                {
                    // ignore
                }
            }

            /// <summary>
            /// Dropping the font makes CaptionFont read the new system caption font on its next
            /// access. The other caches are left as they are.
            /// </summary>
            private void SystemEvents_UserPreferenceChanged(object sender, UserPreferenceChangedEventArgs e)
            {
                this.captionFont = null;
            }

            #endregion // UnhookUserPreferenceChanged

            #endregion // Methods
        }
        #endregion // UltraFormMetrics

        #region UltraFormAreaAccessibleObject

        /// <summary>
        /// Accessible object for the UltraFormArea.
        /// </summary>
        public class UltraFormAreaAccessibleObject : AccessibleObjectWrapper
        {
            private FormStyleSettings formStyleSettings;

            /// <summary>
            /// Initializes a new instance of the <see cref="UltraFormAreaAccessibleObject"/> class.
            /// </summary>
            /// <param name="formStyleSettings">The associated FormStyleSettings.</param>
            public UltraFormAreaAccessibleObject(FormStyleSettings formStyleSettings)
            {
                this.formStyleSettings = formStyleSettings;
            }

            /// <summary>
            /// Gets the location and size of the accessible object.
            /// </summary>
            public override Rectangle Bounds
            {
                // Screen rectangle of the form area element, converted from its control's client
                // coordinates. It is empty when the element is not found.
                get
                {
                    UIElement ultraFormAreaElement = this.formStyleSettings.UIElement;

                    if (ultraFormAreaElement == null)
                        return Rectangle.Empty;

                    return ultraFormAreaElement.Control.RectangleToScreen(ultraFormAreaElement.Rect);
                }
            }

            /// <summary>
            /// Gets a description of what the object does or how the object is used.
            /// </summary>
            public override string Description
            {
                get
                {
                    return this.formStyleSettings.AccessibleDescription;
                }
            }

            /// <summary>
            /// Retrieves the child corresponding to the specified index.
            /// </summary>
            /// <param name="index">The zero-based index of the child to retrieve.</param>
            /// <returns>An <see cref="AccessibleObject"/> that represents the child object at the specified index position.</returns>
            public override AccessibleObject GetChild(int index)
            {
                // Only the caption area and the three caption buttons map to objects here. Any
                // other index returns null.
                switch (index)
                {
                    case (int)UltraformAccessibleChildItem.CaptionArea:
                        return this.formStyleSettings.UltraFormCaptionAreaAccessibilityObject;

                    case (int)UltraformAccessibleChildItem.MinimizeButton:
                        return this.formStyleSettings.UltraFormCaptionMinimizeButtonAccessibilityObject;

                    case (int)UltraformAccessibleChildItem.MaximizeButton:
                        return this.formStyleSettings.UltraFormCaptionMaximizeButtonAccessibilityObject;

                    case (int)UltraformAccessibleChildItem.CloseButton:
                        return this.formStyleSettings.UltraFormCaptionCloseButtonAccessibilityObject;

                    default:
                        break;
                }

                return null;
            }

            /// <summary>
            /// Retrieves the number of children belonging to an accessible object.
            /// </summary>
            /// <returns>The number of children belonging to an <see cref="AccessibleObject"/>.</returns>
            public override int GetChildCount()
            {
                return 10;
            }

            /// <summary>
            /// Gets the marshalling control.
            /// </summary>
            /// <returns></returns>
            protected override Control GetMarshallingControl()
            {
                UltraFormManager mgr = this.formStyleSettings.FormManager;

                if (null == mgr)
                    return null;

                return mgr.Form;
            }

            /// <summary>
            /// Gets or sets the name of the accessible object.
            /// </summary>
            public override string Name
            {
                get
                {
                    // A name set by the caller wins; otherwise a localized default from SR is
                    // returned.
                    string s = base.Name;

                    if (s != null && s.Length > 0)
                        return s;

                    return SR.GetString("AccessibleName_UltraFormArea");
                }
                set
                {
                    base.Name = value;
                }
            }

            /// <summary>
            /// Gets the object to navigate to.
            /// </summary>
            /// <param name="navdir">One of the <see cref="AccessibleNavigation"/> values.</param>
            /// <returns>An <see cref="AccessibleObject"/> that represents the navigated object; otherwise, a null reference.</returns>
            public override AccessibleObject Navigate(AccessibleNavigation navdir)
            {
                switch (navdir)
                {
                    case AccessibleNavigation.FirstChild:
                        return this.GetChild((int)UltraformAccessibleChildItem.CaptionArea);

                    case AccessibleNavigation.LastChild:
                        {
                            int i = this.GetChildCount() - 2;
                            return this.GetChild(i);
                        }
                }

                return null;
            }

            /// <summary>
            /// Gets the parent of an accessible object.
            /// </summary>
            public override AccessibleObject Parent
            {
                get
                {
                    // The parent is the caption container's own accessible object, or null without
                    // a container.
                    Control captionContainer = this.formStyleSettings.CaptionContainer;

                    if (captionContainer == null)
                        return null;

                    return captionContainer.AccessibilityObject;
                }
            }

            /// <summary>
            /// Gets the role of this accessible object.
            /// </summary>
            public override AccessibleRole Role
            {
                get
                {
                    return AccessibleRole.PropertyPage;
                }
            }

            /// <summary>
            /// Gets state of this accessible object.
            /// </summary>
            public override AccessibleStates State
            {
                get
                {
                    AccessibleStates state = AccessibleStates.None;
                    state |= AccessibleStates.Invisible;
                    return state;
                }
            }

            /// <summary>
            /// Gets the associated FormStyleSettings.
            /// </summary>
            public FormStyleSettings FormStyleSettings
            {
                get
                {
                    return this.formStyleSettings;
                }
            }
        }
        #endregion //UltraFormAreaAccessibleObject

        #region UltraFormCaptionAreaAccessibleObject

        /// <summary>
        /// Class for the UltraFormCaptionAreaAccessibleObject.
        /// </summary>
        public class UltraFormCaptionAreaAccessibleObject : AccessibleObjectWrapper
        {
            private FormStyleSettings formStyleSettings;

            /// <summary>
            /// Initializes a new instance of the <see cref="UltraFormCaptionAreaAccessibleObject"/> class.
            /// </summary>
            /// <param name="formStyleSettings"></param>
            public UltraFormCaptionAreaAccessibleObject(FormStyleSettings formStyleSettings)
            {
                this.formStyleSettings = formStyleSettings;
            }

            /// <summary>
            /// Gets the location and size of the accessible object.
            /// </summary>
            public override Rectangle Bounds
            {
                get
                {
                    // The bounds are the empty rectangle moved to screen coordinates, so the
                    // location is the container's client origin on screen and the size is zero.
                    Rectangle bounds = Rectangle.Empty;

                    Control c = this.formStyleSettings.CaptionContainer;
                    if (c == null)
                        return Rectangle.Empty;

                    bounds = c.RectangleToScreen(bounds);
                    return bounds;
                }
            }

            /// <summary>
            /// Gets the marshalling control.
            /// </summary>
            /// <returns></returns>
            protected override Control GetMarshallingControl()
            {
                UltraFormManager mgr = this.formStyleSettings.FormManager;

                if (null == mgr)
                    return null;

                return mgr.Form;
            }

            /// <summary>
            /// Gets or sets the name of the accessible object.
            /// </summary>
            public override String Name
            {
                get
                {
                    String s = base.Name;
                    if (s != null && s.Length > 0)
                        return s;

                    return SR.GetString("AccessibleName_UltraFormCaptionArea");
                }
                set
                {
                    base.Name = value;
                }
            }

            /// <summary>
            /// Gets the parent of an accessible object.
            /// </summary>
            public override AccessibleObject Parent
            {
                get
                {
                    return this.formStyleSettings.AccessibilityObject;
                }
            }

            /// <summary>
            /// Gets the role of this accessible object.
            /// </summary>
            public override AccessibleRole Role
            {
                get
                {
                    return AccessibleRole.TitleBar;
                }
            }

            /// <summary>
            /// Gets state of this accessible object.
            /// </summary>
            public override AccessibleStates State
            {
                get
                {
                    AccessibleStates state = AccessibleStates.None;

                    // Reported as Invisible when no caption area element exists.
                    if (this.UltraFormCaptionAreaUIElement == null)
                        state |= AccessibleStates.Invisible;

                    return state;
                }
            }

            /// <summary>
            /// Gets or sets the value of an accessible object.
            /// </summary>
            public override string Value
            {
                get
                {
                    // A value set by the caller wins; otherwise the form's Text is returned, or
                    // the empty base value when there is no form.
                    string v = base.Value;
                    if (v != null && v.Length > 0)
                        return v;

                    Form f = this.formStyleSettings.FormManager.Form;
                    if (f == null)
                        return v;

                    return f.Text;
                }
                set
                {
                    base.Value = value;
                }
            }

            #region UltraFormCaptionAreaUIElement

            private UltraFormCaptionAreaUIElement UltraFormCaptionAreaUIElement
            {
                get
                {
                    return this.formStyleSettings.GetUltraFormCaptionAreaUIElement(typeof(UltraFormCaptionAreaUIElement)) as UltraFormCaptionAreaUIElement;
                }
            }
            #endregion // UltraFormCaptionAreaUIElement
        }
        #endregion //UltraFormCaptionAreaAccessibleObject

        #region UltraFormCaptionButtonAccessibleObject

        /// <summary>
        /// Class for the UltraFormCaptionButtonAccessibleObject.
        /// </summary>
        public class UltraFormCaptionButtonAccessibleObject : AccessibleObjectWrapper
        {
            private FormStyleSettings formStyleSettings;
            /// <summary>
            /// System command code passed by FormStyleSettings, such as SC_MINIMIZE, SC_MAXIMIZE or
            /// SC_CLOSE, that identifies which button this object represents.
            /// </summary>
            private int buttonType;

            /// <summary>
            /// Initializes a new instance of the <see cref="UltraFormCaptionButtonAccessibleObject"/> class.
            /// </summary>
            /// <param name="formStyleSettings"></param>
            /// <param name="buttonType"></param>
            public UltraFormCaptionButtonAccessibleObject(FormStyleSettings formStyleSettings, int buttonType)
            {
                this.formStyleSettings = formStyleSettings;
                this.buttonType = buttonType;
            }

            /// <summary>
            /// Gets the location and size of the accessible object.
            /// </summary>
            public override Rectangle Bounds
            {
                get
                {
                    // The element rectangle is in the caption container's client coordinates, so
                    // it is converted through the container. With no element it stays empty and
                    // becomes the container's origin on screen.
                    Rectangle bounds = Rectangle.Empty;

                    UltraFormCaptionButtonUIElement buttonUIElement = this.UltraFormCaptionButtonUIElement;

                    if (buttonUIElement != null)
                        bounds = buttonUIElement.Rect;

                    Control captionContainer = this.formStyleSettings.CaptionContainer;
                    if (captionContainer == null)
                        return Rectangle.Empty;

                    bounds = captionContainer.RectangleToScreen(bounds);
                    return bounds;
                }
            }

            /// <summary>
            /// Gets a description of the default action of an object.
            /// </summary>
            public override string DefaultAction
            {
                get
                {
                    return SR.GetString("DefaultAction_UltraFormCaptionButton");
                }
            }

            /// <summary>
            /// Performs the object's default action.
            /// </summary>
            public override void DoDefaultAction()
            {
                // Performs the same action as a click, posting the system command for the current
                // ButtonId.
                this.formStyleSettings.OnFormCaptionButtonClicked(this.ButtonId);
            }

            /// <summary>
            /// Gets the marshalling control.
            /// </summary>
            /// <returns></returns>
            protected override Control GetMarshallingControl()
            {
                UltraFormManager mgr = this.formStyleSettings.FormManager;

                if (null == mgr)
                    return null;

                return mgr.Form;
            }

            /// <summary>
            /// Gets or sets the name of the accessible object.
            /// </summary>
            public override String Name
            {
                get
                {
                    String s = base.Name;
                    if (s != null && s.Length > 0)
                        return s;

                    // Restore is named after the slot it occupies: the minimize slot gives the
                    // restore-up name and the maximize slot gives the restore-down name.
                    switch (this.ButtonId)
                    {
                        case SystemButtonId.Minimize:
                            s = SR.GetString("AccessibleName_UltraFormCaptionButtonMinimize");
                            break;
                        case SystemButtonId.Maximize:
                            s = SR.GetString("AccessibleName_UltraFormCaptionButtonMaximize");
                            break;
                        case SystemButtonId.Close:
                            s = SR.GetString("AccessibleName_UltraFormCaptionButtonClose");
                            break;
                        case SystemButtonId.Restore:
                            switch ((uint)this.buttonType)
                            {
                                case NativeWindowMethods.SC_MINIMIZE:
                                    s = SR.GetString("AccessibleName_UltraFormCaptionButtonRestoreUp");
                                    break;
                                case NativeWindowMethods.SC_MAXIMIZE:
                                    s = SR.GetString("AccessibleName_UltraFormCaptionButtonRestoreDown");
                                    break;
                            }
                            break;
                        case SystemButtonId.ContextHelp:
                            s = SR.GetString("AccessibleName_UltraFormCaptionButtonContextHelp");
                            break;
                    }

                    return s;
                }
                set
                {
                    base.Name = value;
                }
            }

            /// <summary>
            /// Gets the object to navigate to.
            /// </summary>
            /// <param name="navdir">One of the <see cref="AccessibleNavigation"/> values.</param>
            /// <returns>An <see cref="AccessibleObject"/> that represents the navigated object; otherwise, a null reference.</returns>
            public override AccessibleObject Navigate(AccessibleNavigation navdir)
            {
                switch (navdir)
                {
                    case AccessibleNavigation.Left:
                    case AccessibleNavigation.Right:
                    case AccessibleNavigation.Up:
                    case AccessibleNavigation.Down:
                    case AccessibleNavigation.Next:
                    case AccessibleNavigation.Previous:
                        // Sibling moves are delegated to FormStyleSettings.Navigate with this
                        // button's child index. Codes with no case fall through and return null.
                        switch ((uint)this.buttonType)
                        {
                            case NativeWindowMethods.SC_MINIMIZE:
                                return this.formStyleSettings.Navigate(UltraformAccessibleChildItem.MinimizeButton, navdir);
                            case NativeWindowMethods.SC_MAXIMIZE:
                                return this.formStyleSettings.Navigate(UltraformAccessibleChildItem.MaximizeButton, navdir);
                            case NativeWindowMethods.SC_CLOSE:
                                return this.formStyleSettings.Navigate(UltraformAccessibleChildItem.CloseButton, navdir);
                        }
                        break;
                    case AccessibleNavigation.FirstChild:
                    case AccessibleNavigation.LastChild:
                        return null;
                }

                return null;
            }

            /// <summary>
            /// Gets the parent of an accessible object.
            /// </summary>
            public override AccessibleObject Parent
            {
                get
                {
                    return this.formStyleSettings.AccessibilityObject;
                }
            }

            /// <summary>
            /// Gets the role of this accessible object.
            /// </summary>
            public override AccessibleRole Role
            {
                get
                {
                    return AccessibleRole.PushButton;
                }
            }

            /// <summary>
            /// Gets state of this accessible object.
            /// </summary>
            public override AccessibleStates State
            {
                get
                {
                    // Invisible when no element exists for this button id; Unavailable when the
                    // element exists but is disabled.
                    AccessibleStates state = AccessibleStates.None;

                    if (this.UltraFormCaptionButtonUIElement == null)
                        state |= AccessibleStates.Invisible;

                    if (this.UltraFormCaptionButtonUIElement != null && !this.UltraFormCaptionButtonUIElement.Enabled)
                        state |= AccessibleStates.Unavailable;

                    return state;
                }
            }

            private UltraFormCaptionButtonUIElement UltraFormCaptionButtonUIElement
            {
                get
                {
                    // The ButtonId serves as the context that selects this button's element among
                    // the caption buttons.
                    return this.formStyleSettings.GetUltraFormCaptionAreaUIElement(typeof(UltraFormCaptionButtonUIElement), this.ButtonId) as UltraFormCaptionButtonUIElement;
                }
            }

            /// <summary>
            /// The id associated with this button.
            /// </summary>
            internal SystemButtonId ButtonId
            {
                get
                {
                    // The minimize and maximize slots report Restore when the form is already in
                    // that state. Example: the SC_MAXIMIZE object of a maximized form returns
                    // Restore. SC_RESTORE and unknown codes return 0.
                    switch ((uint)this.buttonType)
                    {
                        case NativeWindowMethods.SC_MINIMIZE:
                            if (this.FormWindowState != FormWindowState.Minimized)
                                return SystemButtonId.Minimize;
                            else
                                return SystemButtonId.Restore;

                        case NativeWindowMethods.SC_MAXIMIZE:
                            if (this.FormWindowState != FormWindowState.Maximized)
                                return SystemButtonId.Maximize;
                            else
                                return SystemButtonId.Restore;

                        case NativeWindowMethods.SC_CLOSE:
                            return SystemButtonId.Close;

                        case NativeWindowMethods.SC_RESTORE:

                            break;

                        case NativeWindowMethods.SC_CONTEXTHELP:
                            return SystemButtonId.ContextHelp;
                    }


                    return 0;
                }
            }

            private UltraFormManager FormManager
            {
                get
                {
                    return this.formStyleSettings.FormManager;
                }
            }

            private Form Form
            {
                get
                {
                    if (this.FormManager == null)
                        return null;

                    return this.FormManager.Form;
                }
            }

            private FormWindowState FormWindowState
            {
                get
                {
                    // Without a form, the state is treated as Normal.
                    if (this.Form == null)
                        return FormWindowState.Normal;

                    return this.Form.WindowState;
                }
            }
        }
        #endregion //UltraFormCaptionButtonAccessibleObject

        #region AppearanceIds Enum

        private enum AppearanceIds
        {
            CaptionArea = 0,
            CaptionAreaActive = 1,
        }
        #endregion // AppearanceIds Enum

        #region UltraFormAccessibleObjectContext

        /// <summary>
        /// Defines the context for the construction of an accessible UltraForm object.
        /// </summary>
        public enum UltraFormAccessibleObjectContext
        {
            /// <summary>
            /// Context is for the Caption Area.
            /// </summary>
            CaptionArea = 0,
            /// <summary>
            /// Context is for the Caption Button's.
            /// </summary>
            CaptionButton = 1
        }
        #endregion // UltraFormAccessibleObjectContext

        #region UltraFormMetricsFlags
        /// <summary>
        /// Bit masks tested with &amp; by UltraFormMetrics.Dirty. Many members set several bits and
        /// several share one value, so dirtying one member may clear caches tied to others.
        /// AllMetrics (-1) sets every bit.
        /// </summary>
        [Flags]
        internal enum UltraFormMetricsFlags
        {
            AppStyling = 1,
            StyleChanged = 33554434,
            ImageSize = 4,
            ToolbarManagerAppearanceFont = 8,
            RibbonGroupToolAppearanceFont = 16,
            ApplicationMenuVisibility = 32,
            ApplicationMenuButtonSize = 64,
            TabFontChanged = 128,
            GroupBorderStyle = 33554691,
            TabStyleChanged = 33554946,
            GroupCaptionAppearance = 1024,
            CaptionContainerResized = 2048,
            UltraFormMinimizedChanged = 4096,
            UltraFormCaptionChanged = 1056768,
            QatLocationChanged = 16384,
            QatSizeChanged = 36177934,
            Form = 1048576,
            UserPreferenceChanged = 2097152,
            MdiChildMaximizedState = 4194304,
            ContextualTabGroupVisibility = 8388608,
            TabVisibility = 16777216,
            RibbonVisibility = 33554432,
            AllMetrics = -1,
            TabStyle = 33554434,
            MinTabWidth = 33554434,
            DefaultGroupCaptionSize = 35652623,
            TabItemAreaHeight = 132,
            DialogBoxLauncherStyle = 33554434,
            DialogBoxLauncherSize = 33554434,
            CaptionAreaHeight = 49834222,
            GroupToolAreaHeight = 2097180,
            MaxAvailableTabAreaSize = 23074848,
            TabAreaHeight = 52434847,
            RibbonHeight = 49836031,
            TabPageBorderStyle = 33554946,
            TabItemAreaHorizontalInset = 33554946,
            TabPageVerticalOverlap = 33554946,
            TabPageHeight = 35653407,
            FormCaptionButtonStyle = 33554434,
            DefaultGroupCaptionHeightWithBorders = 35652879,
            CollapsedRibbonGroupButtonStyle = 33554434,
            QatBottomAreaBorderStyle = 33554434,
            QatBottomAreaHeight = 36194318,
            QatBottomAreaWidthAvailable = 33556482,
            QatTopAreaWidthAvailable = 45615150,
            ContextualTabGroupCaptionVisibility = 23074848,
            QatCustomizeToolWidth = 33554434,
            MinimumTabItemExtent = 50331650,
            AutoCollapseState = 2048,
            TabItemToolbarAvailableWidth = 16779488,
        }
        #endregion // UltraFormMetricsFlags
        #endregion // Private Members
    }
}
