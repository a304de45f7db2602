/*
 * Holds every setting for one message box (texts, buttons, icon, sizes, position and styling) and
 * resolves each one against an optional shared manager and the control's application-style role.
 * Every public setter checks for a real change before storing the value and calling
 * NotifyPropChange. The appearance holders and the Appearances collection are created lazily on
 * first read, and OnDispose detaches and releases them. The internal "Resolved" properties use a
 * fixed order: the value set on this object, then the manager's, then a hard-coded fallback. Some
 * of them also need MessageBoxControl and its ComponentRole. The Resolve*Appearance methods layer
 * role styling, per-box appearances, manager appearances, the base appearance and theme defaults
 * into an AppearanceData.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;
using Infragistics.Win.FormattedLinkLabel;
namespace Infragistics.Win.UltraMessageBox
{
    /// <summary>
    /// The class that holds the information about the UltraMessageBox.
    /// </summary>
    public class UltraMessageBoxInfo : SubObjectBase
    {
        // Private

        private string caption = string.Empty;
        private string text = string.Empty;
        private MessageBoxButtons buttons;
        private MessageBoxDefaultButton defaultButton;
        private HelpInfo helpInfo;
        private MessageBoxIcon icon;
        private IWin32Window owner;
        private DefaultableBoolean showHelpButton;

        private HAlign buttonAlignment;
        private DefaultableBoolean enableSounds;
        /// <summary>
        /// Parsed form of footerFormatted. It is filled on first read of FooterParsed and set back
        /// to null whenever FooterFormatted changes, so the next read parses the new text.
        /// </summary>
        private ParsedFormattedTextValue footerParsed;
        private ParsedFormattedTextValue headerParsed;
        private int maximumWidth;
        private int minimumWidth;
        private MessageBoxStyle style;
        /// <summary>
        /// Parsed form of textFormatted, cached the same way as footerParsed: built lazily by
        /// TextParsed and cleared by the TextFormatted setter.
        /// </summary>
        private ParsedFormattedTextValue textParsed;
        private DialogStartPosition startPosition;

        /// <summary>
        /// Named appearances shared by the holders below. The holders' getters and setters hand
        /// this field to the holder's Collection, not the lazy Appearances property, so they pass
        /// null until Appearances has been read once.
        /// </summary>
        private AppearancesCollection appearances;

        /// <summary>
        /// One holder per styled part of the box. Each is created on first access of its appearance
        /// property and subscribed to SubObjectPropChangeHandler. OnDispose unsubscribes, resets
        /// and drops each one.
        /// </summary>
        private AppearanceHolder appearanceHolder;
        private AppearanceHolder headerAppearanceHolder;
        private AppearanceHolder contentAreaAppearanceHolder;
        private AppearanceHolder buttonAreaAppearanceHolder;
        private AppearanceHolder buttonAppearanceHolder;
        private AppearanceHolder footerAppearanceHolder;
        private AppearanceHolder buttonPressedAppearanceHolder;
        private AppearanceHolder buttonHotTrackAppearanceHolder;
        /// <summary>
        /// Plain and formatted variants of the footer, header and text start empty rather than
        /// null. The constructors can still store null, and the readers test with
        /// string.IsNullOrEmpty, so null and empty behave the same.
        /// </summary>
        private string footer = string.Empty;
        private string footerFormatted = string.Empty;
        private string header = string.Empty;
        private string headerFormatted = string.Empty;
        private string textFormatted = string.Empty;

        /// <summary>
        /// Bitmaps made from system icons, keyed by icon type. GetIconImage fills it, and it can
        /// hold null for icons that have no bitmap. OnDispose disposes every non-null entry.
        /// </summary>
        private Dictionary<MessageBoxIcon, Image> iconImageCache;
        /// <summary>
        /// Optional shared settings source. When it is non-null, each Resolved property and each
        /// Resolve*Appearance method falls back to it after the value set on this object.
        /// </summary>
        private UltraMessageBoxManager manager;
        /// <summary>
        /// Host control whose ComponentRole and Font are read during resolution. It must be
        /// assigned before StyleResolved, ButtonAlignmentResolved or any Resolve*Appearance method
        /// runs, because those read its members without a null check.
        /// </summary>
        private MessageBoxControl messageBoxControl;

        /// <summary>
        /// Used only as a position value. Point.Empty places it at the origin until it is set.
        /// </summary>
        private Point startLocation = Point.Empty;
        /// <summary>
        /// Layout helper created on first read of Metrics, with this object passed in. The Buttons
        /// setter uses it, and OnDispose disposes it.
        /// </summary>
        private MessageBoxMetrics metrics;
        /// <summary>
        /// Stays Default until TouchMetricsEnabledResolved first runs. That property then stores
        /// True or False here, so every later read returns the stored answer.
        /// </summary>
        private DefaultableBoolean touchMetricsEnabled;

        /// <summary>
        /// Constructor that initializes the UltraMessageBoxInfo class to the default settings.
        /// </summary>
        public UltraMessageBoxInfo()
        {
        }

        /// <summary>
        /// Constructor that initializes the UltraMessageBoxInfo class to custom settings.
        /// </summary>
        public UltraMessageBoxInfo(MessageBoxStyle style, IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, DefaultableBoolean showHelpButton) : this()
        {
            // Copies each argument without validation. A null text or caption is stored as given.
            // The default constructor leaves the other fields at their initial values, for example
            // MessageBoxIcon.None and MessageBoxDefaultButton.Button1, which are the zero values
            // of those enums.
            this.style = style;
            this.owner = owner;
            this.text = text;
            this.caption = caption;
            this.buttons = buttons;
            this.icon = icon;
            this.defaultButton = defaultButton;
            this.showHelpButton = showHelpButton;
        }

        /// <summary>
        /// Chains to the eight-argument constructor first, then stores the help information. A
        /// non-null helpInfo makes ShowHelpButtonResolved report True when showHelpButton is
        /// Default.
        /// </summary>
        public UltraMessageBoxInfo(MessageBoxStyle style, IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, DefaultableBoolean showHelpButton, HelpInfo helpInfo)
            : this (style, owner, text, caption, buttons, icon, defaultButton, showHelpButton)
        {
            this.helpInfo = helpInfo;
        }

        /// <summary>
        /// Runs the nine-argument chain, which sets style, owner, text, caption, buttons, icon,
        /// default button, help flag and help info. It then stores the formatted and header/footer
        /// strings. The parsed caches stay null until the matching Parsed property is first read.
        /// </summary>
        public UltraMessageBoxInfo(MessageBoxStyle style, IWin32Window owner, string text, string textFormatted, string header, string headerFormatted, string footer, string footerFormatted, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, DefaultableBoolean showHelpButton, HelpInfo helpInfo)
            : this(style, owner, text, caption, buttons, icon, defaultButton, showHelpButton, helpInfo)
        {
            // These assignments go straight to the fields, bypassing the setters. So no change
            // notification is raised during construction, and the parsed caches are not touched.
            this.textFormatted = textFormatted;
            this.header = header;
            this.headerFormatted = headerFormatted;
            this.footer = footer;
            this.footerFormatted = footerFormatted;
        }

        /// <summary>
        /// Releases everything this object created lazily: the eight appearance holders, the
        /// metrics and the cached icon bitmaps. It then drops the owner, manager and control
        /// references. Each block checks for null first, so it works whether or not the member was
        /// ever created.
        /// </summary>
        protected override void OnDispose()
		{
            if (this.appearanceHolder != null)
            {
                // The handler is detached before Reset, so the reset does not send a change
                // notification back through this object while it is being torn down. The same
                // order is used for each holder below.
                this.appearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

                this.appearanceHolder.Reset();

                this.appearanceHolder = null;
            }

            if (this.headerAppearanceHolder != null)
            {
                this.headerAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

                this.headerAppearanceHolder.Reset();

                this.headerAppearanceHolder = null;
            }

            if (this.contentAreaAppearanceHolder != null)
            {
                this.contentAreaAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

                this.contentAreaAppearanceHolder.Reset();

                this.contentAreaAppearanceHolder = null;
            }

            if (this.buttonAreaAppearanceHolder != null)
            {
                this.buttonAreaAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

                this.buttonAreaAppearanceHolder.Reset();

                this.buttonAreaAppearanceHolder = null;
            }

            if (this.buttonAppearanceHolder != null)
            {
                this.buttonAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

                this.buttonAppearanceHolder.Reset();

                this.buttonAppearanceHolder = null;
            }

            if (this.footerAppearanceHolder != null)
            {
                this.footerAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

                this.footerAppearanceHolder.Reset();

                this.footerAppearanceHolder = null;
            }

            if (this.buttonPressedAppearanceHolder != null)
            {
                this.buttonPressedAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

                this.buttonPressedAppearanceHolder.Reset();

                this.buttonPressedAppearanceHolder = null;
            }

            if (this.buttonHotTrackAppearanceHolder != null)
            {
                this.buttonHotTrackAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

                this.buttonHotTrackAppearanceHolder.Reset();

                this.buttonHotTrackAppearanceHolder = null;
            }

            // Metrics is only created through the Metrics getter, so a message box that never
            // needed layout skips this block.
            if (this.metrics != null)
            {
                this.metrics.Dispose();
                this.metrics = null;
            }

            if (this.iconImageCache != null)
            {
                // Enum.GetValues returns alias names that share one value, such as Error, Hand and
                // Stop. The same key can therefore come up more than once. Setting the entry to
                // null after disposing it makes the null check skip the repeats, so no bitmap is
                // disposed twice.
                foreach (MessageBoxIcon icon in Enum.GetValues(typeof(MessageBoxIcon)))
                {
                    if (this.iconImageCache.ContainsKey(icon) && null != this.iconImageCache[icon])
                    {
                        this.iconImageCache[icon].Dispose();
                        this.iconImageCache[icon] = null;
                    }
                }
                this.iconImageCache = null;
            }

			// These references are not owned here. They are only cleared, not disposed, so this
			// object stops keeping them reachable.
			this.owner					= null;
			this.manager				= null;
			this.messageBoxControl		= null;	
		}

        /// <summary>
        /// Gets or sets the appearance object whose properties are used to format the control.
        /// </summary>
        /// <remarks>
        /// <p class="body">The <b>AppearanceBase</b> object can be shared by setting the Appearance property of various controls to the same <b>AppearanceBase</b> object.</p>
        /// </remarks>
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase Appearance
        {
            // The getter never returns a missing holder's value. The first read creates the holder
            // and subscribes it, so simply reading Appearance allocates a holder. Use
            // HasAppearance to test without allocating.
            get
            {
                // Collection is reassigned on every read, so the holder always sees the current
                // appearances field. That field may still be null if Appearances has never been
                // read.
                if (this.appearanceHolder == null)
                {
                    this.appearanceHolder = new AppearanceHolder();
                    this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                // ensure the appearance object has the latest collection object
                this.appearanceHolder.Collection = this.appearances;

                return this.appearanceHolder.Appearance;
            }
            set
            {
                // Assigns and notifies when no holder exists yet, when the holder has no
                // appearance, or when a different object is given. Assigning the same object that
                // is already held does nothing and raises no notification.
                if (this.appearanceHolder == null || !this.appearanceHolder.HasAppearance || value != this.appearanceHolder.Appearance)
                {
                    if (this.appearanceHolder == null)
                    {
                        this.appearanceHolder = new AppearanceHolder();
                        this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    }

                    // ensure the appearance object has the latest collection object
                    this.appearanceHolder.Collection = this.appearances;
                    this.appearanceHolder.Appearance = value;

                    // Raised only after the new value is stored, so listeners reading Appearance
                    // see the new object.
                    this.NotifyPropChange(MessageBoxPropertyIds.Appearance);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the control has an <see cref="Appearance"/> defined for it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HasAppearance
        {
            get
            {
                // Returns false without creating a holder, so the serialization and resolution
                // code can call this cheaply.
                if (this.appearanceHolder != null)
                {
                    return this.appearanceHolder.HasAppearance;
                }
                return false;
            }
        }

        /// <summary>
        /// Follows the WinForms ShouldSerializeX naming convention for the Appearance property. It
        /// returns true only when a holder exists, has an appearance, and that holder reports it
        /// should be serialized.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeAppearance()
        {
            if (this.HasAppearance)
            {
                return this.appearanceHolder.ShouldSerialize();
            }
            return false;
        }

        /// <summary>
        /// Resets the object to its default values.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAppearance()
        {
            // Resets and notifies only when an appearance is present, so resetting an unset
            // appearance raises no notification.
            if (this.HasAppearance)
            {
                this.appearanceHolder.Reset();
                this.NotifyPropChange(MessageBoxPropertyIds.Appearance);
            }
        }

        /// <summary>
        /// A collection of named Appearance objects which can be programmatically referred to by the element or embedable appearance objects.
        /// </summary>
        /// <remarks>
        /// <p class="body">This property is a central repository for Appearance objects.  The <see cref="AppearancesCollection"/> returned by the <b>Appearances</b> property is created as needed and contains different, predefined set of <see cref="Shared.AppearanceBase"/> objects accessed by their keys.</p>
        /// Use ResolveAppearance method which takes in an Instance of AppearanceData object to get the resolved appearance from the control.
        /// </remarks>
        [LocalizedCategory("LC_Appearance")]
        public AppearancesCollection Appearances
        {
            get
            {
                // Created on first read with a null constructor argument and subscribed to
                // SubObjectPropChangeHandler. Later reads return the same instance.
                if (this.appearances == null)
                {
                    this.appearances = new AppearancesCollection(null);
                    this.appearances.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                return this.appearances;
            }
        }

        /// <summary>
        /// Determines if the <see cref="Appearances"/> property should be persisted.
        /// </summary>
        /// <returns>True if the collection contains any appearances.</returns>
        protected bool ShouldSerializeAppearances()
        {
            // The collection is persisted only when it has been created and holds at least one
            // appearance. An empty or never-created collection is not written.
            if (null != this.appearances)
                return this.appearances.Count > 0;

            return false;
        }

        
        /// <summary>
        /// Resets the object to its default value.
        /// </summary>
        public virtual void ResetAppearances()
        {
            // remove all of the embeddable appearances
            if (null != this.appearances)
            {
                // Clears every named appearance but keeps the collection instance and its
                // subscription. Holders that point to this collection keep the same reference.
                this.appearances.Clear();
                this.NotifyPropChange(MessageBoxPropertyIds.Appearances);
            }
        }

        /// <summary>
        /// Determines the alignment of the OK, Cancel, Abort, Retry, Ignore, Yes, and No buttons.
        /// </summary>
        public HAlign ButtonAlignment
        {
            get { return this.buttonAlignment; }
            set
            {
                // Same change-check pattern as the other simple setters. Assigning the current
                // value raises no notification. ButtonAlignmentResolved reads the stored value.
                if (this.buttonAlignment != value)
                {
                    this.buttonAlignment = value;
                    this.NotifyPropChange(MessageBoxPropertyIds.ButtonAlignment);
                }
            }
        }

        /// <summary>
        /// Gets or sets the appearance object whose properties are used to format the buttons.
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase ButtonAppearance
        {
            get
            {
                // Same lazy-holder pattern as Appearance. ResolveButtonAppearance merges this
                // appearance for every button state, after the pressed and hot-track appearances.
                if (this.buttonAppearanceHolder == null)
                {
                    this.buttonAppearanceHolder = new AppearanceHolder();
                    this.buttonAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                // ensure the appearance object has the latest collection object
                this.buttonAppearanceHolder.Collection = this.appearances;

                return this.buttonAppearanceHolder.Appearance;
            }
            set
            {
                // Stores and notifies when there is no holder yet, no appearance is held, or a
                // different object is given.
                if (this.buttonAppearanceHolder == null || !this.buttonAppearanceHolder.HasAppearance || value != this.buttonAppearanceHolder.Appearance)
                {
                    if (this.buttonAppearanceHolder == null)
                    {
                        this.buttonAppearanceHolder = new AppearanceHolder();
                        this.buttonAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    }

                    // ensure the appearance object has the latest collection object
                    this.buttonAppearanceHolder.Collection = this.appearances;
                    this.buttonAppearanceHolder.Appearance = value;

                    this.NotifyPropChange(MessageBoxPropertyIds.ButtonAppearance);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the control has an <see cref="ButtonAppearance"/> defined for it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HasButtonAppearance
        {
            get
            {
                if (this.buttonAppearanceHolder != null)
                {
                    return this.buttonAppearanceHolder.HasAppearance;
                }
                return false;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeButtonAppearance()
        {
            if (this.HasButtonAppearance)
            {
                return this.buttonAppearanceHolder.ShouldSerialize();
            }
            return false;
        }

        /// <summary>
        /// Resets the object to its default values.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetButtonAppearance()
        {
            if (this.HasButtonAppearance)
            {
                this.buttonAppearanceHolder.Reset();
                this.NotifyPropChange(MessageBoxPropertyIds.ButtonAppearance);
            }
        }

        /// <summary>
        /// Gets or sets the appearance object whose properties are used to format the appearance of the buttons when they are in the button down state.
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase ButtonPressedAppearance
        {
            get
            {
                // Lazy holder for the pressed-button look. ResolveButtonAppearance merges it only
                // when the button state includes MouseDown.
                if (this.buttonPressedAppearanceHolder == null)
                {
                    this.buttonPressedAppearanceHolder = new AppearanceHolder();
                    this.buttonPressedAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                // ensure the appearance object has the latest collection object
                this.buttonPressedAppearanceHolder.Collection = this.appearances;

                return this.buttonPressedAppearanceHolder.Appearance;
            }
            set
            {
                // Same rule as the other appearance setters. Re-assigning the object already held
                // is a no-op.
                if (this.buttonPressedAppearanceHolder == null || !this.buttonPressedAppearanceHolder.HasAppearance || value != this.buttonPressedAppearanceHolder.Appearance)
                {
                    if (this.buttonPressedAppearanceHolder == null)
                    {
                        this.buttonPressedAppearanceHolder = new AppearanceHolder();
                        this.buttonPressedAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    }

                    // ensure the appearance object has the latest collection object
                    this.buttonPressedAppearanceHolder.Collection = this.appearances;
                    this.buttonPressedAppearanceHolder.Appearance = value;

                    this.NotifyPropChange(MessageBoxPropertyIds.ButtonPressedAppearance);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="ButtonPressedAppearance"/> property should be persisted.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HasButtonPressedAppearance
        {
            get
            {
                if (this.buttonPressedAppearanceHolder != null)
                {
                    return this.buttonPressedAppearanceHolder.HasAppearance;
                }
                return false;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeButtonPressedAppearance()
        {
            if (this.HasButtonPressedAppearance)
            {
                return this.buttonPressedAppearanceHolder.ShouldSerialize();
            }
            return false;
        }

        /// <summary>
        /// Resets the object to its default values.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetButtonPressedAppearance()
        {
            if (this.HasButtonPressedAppearance)
            {
                this.buttonPressedAppearanceHolder.Reset();
                this.NotifyPropChange(MessageBoxPropertyIds.ButtonPressedAppearance);
            }
        }

        /// <summary>
        /// Gets or sets the appearance object whose properties are used to format the appearance of the buttons when the mouse is hovering over the button.
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase ButtonHotTrackAppearance
        {
            get
            {
                // Lazy holder for the hovered-button look. ResolveButtonAppearance merges it only
                // when the button state includes MouseOver.
                if (this.buttonHotTrackAppearanceHolder == null)
                {
                    this.buttonHotTrackAppearanceHolder = new AppearanceHolder();
                    this.buttonHotTrackAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                // ensure the appearance object has the latest collection object
                this.buttonHotTrackAppearanceHolder.Collection = this.appearances;

                return this.buttonHotTrackAppearanceHolder.Appearance;
            }
            set
            {
                // Stores and notifies only when the holder is missing, empty, or holds a different
                // object.
                if (this.buttonHotTrackAppearanceHolder == null || !this.buttonHotTrackAppearanceHolder.HasAppearance || value != this.buttonHotTrackAppearanceHolder.Appearance)
                {
                    if (this.buttonHotTrackAppearanceHolder == null)
                    {
                        this.buttonHotTrackAppearanceHolder = new AppearanceHolder();
                        this.buttonHotTrackAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    }

                    // ensure the appearance object has the latest collection object
                    this.buttonHotTrackAppearanceHolder.Collection = this.appearances;
                    this.buttonHotTrackAppearanceHolder.Appearance = value;

                    this.NotifyPropChange(MessageBoxPropertyIds.ButtonHotTrackAppearance);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="ButtonHotTrackAppearance"/> property should be persisted.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HasButtonHotTrackAppearance
        {
            get
            {
                if (this.buttonHotTrackAppearanceHolder != null)
                {
                    return this.buttonHotTrackAppearanceHolder.HasAppearance;
                }
                return false;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeButtonHotTrackAppearance()
        {
            if (this.HasButtonHotTrackAppearance)
            {
                return this.buttonHotTrackAppearanceHolder.ShouldSerialize();
            }
            return false;
        }

        /// <summary>
        /// Resets the object to its default values.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetButtonHotTrackAppearance()
        {
            if (this.HasButtonHotTrackAppearance)
            {
                this.buttonHotTrackAppearanceHolder.Reset();
                this.NotifyPropChange(MessageBoxPropertyIds.ButtonHotTrackAppearance);
            }
        }

        /// <summary>
        /// Gets or sets the appearance object whose properties are used to format the button area.
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase ButtonAreaAppearance
        {
            get
            {
                // Lazy holder for the strip behind the buttons. ResolveButtonAreaAppearance reads
                // it.
                if (this.buttonAreaAppearanceHolder == null)
                {
                    this.buttonAreaAppearanceHolder = new AppearanceHolder();
                    this.buttonAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                // ensure the appearance object has the latest collection object
                this.buttonAreaAppearanceHolder.Collection = this.appearances;

                return this.buttonAreaAppearanceHolder.Appearance;
            }
            set
            {
                // Same rule as the other appearance setters: a real change, or a first assignment,
                // is needed before NotifyPropChange runs.
                if (this.buttonAreaAppearanceHolder == null || !this.buttonAreaAppearanceHolder.HasAppearance || value != this.buttonAreaAppearanceHolder.Appearance)
                {
                    if (this.buttonAreaAppearanceHolder == null)
                    {
                        this.buttonAreaAppearanceHolder = new AppearanceHolder();
                        this.buttonAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    }

                    // ensure the appearance object has the latest collection object
                    this.buttonAreaAppearanceHolder.Collection = this.appearances;
                    this.buttonAreaAppearanceHolder.Appearance = value;

                    this.NotifyPropChange(MessageBoxPropertyIds.ButtonAreaAppearance);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="ButtonAreaAppearance"/> property should be persisted.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HasButtonAreaAppearance
        {
            get
            {
                if (this.buttonAreaAppearanceHolder != null)
                {
                    return this.buttonAreaAppearanceHolder.HasAppearance;
                }
                return false;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeButtonAreaAppearance()
        {
            if (this.HasButtonAreaAppearance)
            {
                return this.buttonAreaAppearanceHolder.ShouldSerialize();
            }
            return false;
        }

        /// <summary>
        /// Resets the object to its default values.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetButtonAreaAppearance()
        {
            if (this.HasButtonAreaAppearance)
            {
                this.buttonAreaAppearanceHolder.Reset();
                this.NotifyPropChange(MessageBoxPropertyIds.ButtonAreaAppearance);
            }
        }

        /// <summary>
        /// Specifies the buttons to display on the UltraMessageBox.
        /// </summary>
        public MessageBoxButtons Buttons
        {
            get
            {
                return this.buttons;
            }
            set
            {
                // The field is updated before CreateButtons runs, and the new set is also passed
                // in directly. CreateButtons also gets ShowHelpButtonResolved, so a Help button is
                // included when help is on. Reading Metrics here creates the metrics object if it
                // does not exist yet.
                if (this.buttons != value)
                {
                    this.buttons = value;
                    // re-create the instances of the buttons.
                    this.Metrics.CreateButtons(this.buttons, this.ShowHelpButtonResolved);
                    this.NotifyPropChange(MessageBoxPropertyIds.Buttons);
                }
            }
        }

        /// <summary>
        /// Gets or sets the caption to display on the UltraMessageBox.
        /// </summary>
        public string Caption
        {
            get
            {
                return this.caption;
            }
            set
            {
                // Uses string inequality, so replacing text with an equal string raises no
                // notification.
                if (this.caption != value)
                {
                    this.caption = value;
                    this.NotifyPropChange(MessageBoxPropertyIds.Caption);
                }
            }
        }

        /// <summary>
        /// Gets or sets the appearance object whose properties are used to format the content area.
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase ContentAreaAppearance
        {
            get
            {
                // Lazy holder for the content area. ResolveContentAreaAppearance merges it before
                // falling back to the base appearance.
                if (this.contentAreaAppearanceHolder == null)
                {
                    this.contentAreaAppearanceHolder = new AppearanceHolder();
                    this.contentAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                // ensure the appearance object has the latest collection object
                this.contentAreaAppearanceHolder.Collection = this.appearances;

                return this.contentAreaAppearanceHolder.Appearance;
            }
            set
            {
                // Stores and notifies only for a missing holder, an empty holder, or a different
                // appearance object.
                if (this.contentAreaAppearanceHolder == null || !this.contentAreaAppearanceHolder.HasAppearance || value != this.contentAreaAppearanceHolder.Appearance)
                {
                    if (this.contentAreaAppearanceHolder == null)
                    {
                        this.contentAreaAppearanceHolder = new AppearanceHolder();
                        this.contentAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    }

                    // ensure the appearance object has the latest collection object
                    this.contentAreaAppearanceHolder.Collection = this.appearances;
                    this.contentAreaAppearanceHolder.Appearance = value;

                    this.NotifyPropChange(MessageBoxPropertyIds.ContentAreaAppearance);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="ContentAreaAppearance"/> property should be persisted.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HasContentAreaAppearance
        {
            get
            {
                if (this.contentAreaAppearanceHolder != null)
                {
                    return this.contentAreaAppearanceHolder.HasAppearance;
                }
                return false;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeContentAreaAppearance()
        {
            if (this.HasContentAreaAppearance)
            {
                return this.contentAreaAppearanceHolder.ShouldSerialize();
            }
            return false;
        }

        /// <summary>
        /// Resets the object to its default values.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetContentAreaAppearance()
        {
            if (this.HasContentAreaAppearance)
            {
                this.contentAreaAppearanceHolder.Reset();
                this.NotifyPropChange(MessageBoxPropertyIds.ContentAreaAppearance);
            }
        }

        /// <summary>
        /// Specifies the default button for the UltraMessageBox.
        /// </summary>
        public MessageBoxDefaultButton DefaultButton
        {
            get
            {
                return this.defaultButton;
            }
            set
            {
                // Stored as given. Which button is default is not checked against the current
                // Buttons value here.
                if (this.defaultButton != value)
                {
                    this.defaultButton = value;
                    this.NotifyPropChange(MessageBoxPropertyIds.DefaultButton);
                }
            }
        }

        /// <summary>
        /// Specifies if sounds should be played. Default setting is True.
        /// </summary>
        public DefaultableBoolean EnableSounds
        {
            get { return this.enableSounds; }
            set
            {
                // A Default value means EnableSoundsResolved falls back to the manager's setting
                // and then to True.
                if (this.enableSounds != value)
                {
                    this.enableSounds = value;
                    this.NotifyPropChange(MessageBoxPropertyIds.EnableSounds);
                }
            }
        }

        /// <summary>
        /// Gets or sets the footer text to display on the UltraMessageBox. This will not be formatted.
        /// </summary>
        public string Footer
        {
            get
            {
                return this.footer;
            }
            set
            {
                // Plain footer text. A non-empty value makes HasFooter true without parsing
                // FooterFormatted.
                if (this.footer != value)
                {
                    this.footer = value;
                    this.NotifyPropChange(MessageBoxPropertyIds.Footer);
                }
            }
        }

        /// <summary>
        /// Gets or sets the appearance object whose properties are used to format the footer.
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase FooterAppearance
        {
            get
            {
                // Lazy holder for the footer. ResolveFooterAppearance merges it.
                if (this.footerAppearanceHolder == null)
                {
                    this.footerAppearanceHolder = new AppearanceHolder();
                    this.footerAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                // ensure the appearance object has the latest collection object
                this.footerAppearanceHolder.Collection = this.appearances;

                return this.footerAppearanceHolder.Appearance;
            }
            set
            {
                // Same change rule as the other appearance setters.
                if (this.footerAppearanceHolder == null || !this.footerAppearanceHolder.HasAppearance || value != this.footerAppearanceHolder.Appearance)
                {
                    if (this.footerAppearanceHolder == null)
                    {
                        this.footerAppearanceHolder = new AppearanceHolder();
                        this.footerAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    }

                    // ensure the appearance object has the latest collection object
                    this.footerAppearanceHolder.Collection = this.appearances;
                    this.footerAppearanceHolder.Appearance = value;

                    this.NotifyPropChange(MessageBoxPropertyIds.FooterAppearance);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="FooterAppearance"/> property should be persisted.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HasFooterAppearance
        {
            get
            {
                if (this.footerAppearanceHolder != null)
                {
                    return this.footerAppearanceHolder.HasAppearance;
                }
                return false;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeFooterAppearance()
        {
            if (this.HasFooterAppearance)
            {
                return this.footerAppearanceHolder.ShouldSerialize();
            }
            return false;
        }

        /// <summary>
        /// Resets the object to its default values.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetFooterAppearance()
        {
            if (this.HasFooterAppearance)
            {
                this.footerAppearanceHolder.Reset();
                this.NotifyPropChange(MessageBoxPropertyIds.FooterAppearance);
            }
        }

        /// <summary>
        /// Gets or sets the footer text to display on the UltraMessageBox. This will be formatted based on the rules defined in, the content of this string will be parsed for formatting tags and the associated sub text will be formatted accordingly. The resulted, parsed footer will appear in the UltraMessageBox.
        /// </summary>
        public string FooterFormatted
        {
            get
            {
                return this.footerFormatted;
            }
            set
            {
                // Clearing footerParsed along with the new string stops FooterParsed from
                // returning the parse of the old markup.
                if (this.footerFormatted != value)
                {
                    this.footerFormatted = value;
                    this.footerParsed = null;
                    this.NotifyPropChange(MessageBoxPropertyIds.FooterFormatted);
                }
            }
        }

        /// <summary>
        /// Gets or sets the header text to display on the UltraMessageBox. This will not be formatted.
        /// </summary>
        public string Header
        {
            get
            {
                return this.header;
            }
            set
            {
                // Plain header text. A non-empty value makes HasHeader true on its own.
                if (this.header != value)
                {
                    this.header = value;
                    this.NotifyPropChange(MessageBoxPropertyIds.Header);
                }
            }
        }

        /// <summary>
        /// Gets or sets the appearance object whose properties are used to format the header.
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase HeaderAppearance
        {
            get
            {
                // Lazy holder for the header. ResolveHeaderAppearance merges it.
                if (this.headerAppearanceHolder == null)
                {
                    this.headerAppearanceHolder = new AppearanceHolder();
                    this.headerAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                // ensure the appearance object has the latest collection object
                this.headerAppearanceHolder.Collection = this.appearances;

                return this.headerAppearanceHolder.Appearance;
            }
            set
            {
                // Same change rule as the other appearance setters.
                if (this.headerAppearanceHolder == null || !this.headerAppearanceHolder.HasAppearance || value != this.headerAppearanceHolder.Appearance)
                {
                    if (this.headerAppearanceHolder == null)
                    {
                        this.headerAppearanceHolder = new AppearanceHolder();
                        this.headerAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    }

                    // ensure the appearance object has the latest collection object
                    this.headerAppearanceHolder.Collection = this.appearances;
                    this.headerAppearanceHolder.Appearance = value;

                    this.NotifyPropChange(MessageBoxPropertyIds.HeaderAppearance);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="HeaderAppearance"/> property should be persisted.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HasHeaderAppearance
        {
            get
            {
                if (this.headerAppearanceHolder != null)
                {
                    return this.headerAppearanceHolder.HasAppearance;
                }
                return false;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeHeaderAppearance()
        {
            if (this.HasHeaderAppearance)
            {
                return this.headerAppearanceHolder.ShouldSerialize();
            }
            return false;
        }

        /// <summary>
        /// Resets the object to its default values.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetHeaderAppearance()
        {
            if (this.HasHeaderAppearance)
            {
                this.headerAppearanceHolder.Reset();
                this.NotifyPropChange(MessageBoxPropertyIds.HeaderAppearance);
            }
        }

        /// <summary>
        /// Gets or sets the header text to display on the UltraMessageBox. This will be formatted based on the rules defined in, the content of this string will be parsed for formatting tags and the associated sub text will be formatted accordingly. The resulted, parsed header will appear in the UltraMessageBox.
        /// </summary>
        public string HeaderFormatted
        {
            get
            {
                return this.headerFormatted;
            }
            set
            {
                // Changing the markup drops the cached parse. HeaderParsed reparses on its next
                // read.
                if (this.headerFormatted != value)
                {
                    this.headerFormatted = value;
                    this.headerParsed = null;
                    this.NotifyPropChange(MessageBoxPropertyIds.HeaderFormatted);
                }
            }
        }

        /// <summary>
        /// Gets or sets the help information used by the Help button.
        /// </summary>
        public HelpInfo HelpInfo
        {
            get
            {
                return this.helpInfo;
            }
            set
            {
                // Compares by reference. Replacing the help info also changes
                // ShowHelpButtonResolved when ShowHelpButton is Default, because that property
                // checks only whether helpInfo is null.
                if (this.helpInfo != value)
                {
                    this.helpInfo = value;
                    this.NotifyPropChange(MessageBoxPropertyIds.HelpInfo);
                }
            }
        }

        /// <summary>
        /// Specifies the icon to display on the UltraMessageBox.
        /// </summary>
        public MessageBoxIcon Icon
        {
            get
            {
                return this.icon;
            }
            set
            {
                // The icon picks which system bitmap GetIconImage supplies as the default
                // content-area image.
                if (this.icon != value)
                {
                    this.icon = value;
                    this.NotifyPropChange(MessageBoxPropertyIds.Icon);
                }
            }
        }

        /// <summary>
        /// Gets or sets the maximum width of the form.
        /// </summary>
        public int MaximumWidth
        {
            get
            {
                return this.maximumWidth;
            }
            set
            {
                // Zero or any negative value counts as unset in MaximumWidthResolved, which then
                // uses the manager's width.
                if (this.maximumWidth != value)
                {
                    this.maximumWidth = value;
                    this.NotifyPropChange(MessageBoxPropertyIds.MaximumWidth);
                }
            }
        }

        /// <summary>
        /// Gets or sets the minimum width of the form.
        /// </summary>
        public int MinimumWidth
        {
            get
            {
                return this.minimumWidth;
            }
            set
            {
                // Like MaximumWidth, values of zero or less count as unset in
                // MinimumWidthResolved.
                if (this.minimumWidth != value)
                {
                    this.minimumWidth = value;
                    this.NotifyPropChange(MessageBoxPropertyIds.MinimumWidth);
                }
            }
        }

        /// <summary>
        /// Gets or sets the window that owns the UltraMessageBox.
        /// </summary>
        public IWin32Window Owner
        {
            get
            {
                return this.owner;
            }
            set
            {
                // Compares by reference. OnDispose clears this field but does not dispose the
                // window.
                if (this.owner != value)
                {
                    this.owner = value;
                    this.NotifyPropChange(MessageBoxPropertyIds.Owner);
                }
            }
        }

        /// <summary>
        /// Specifies whether the Help button is displayed on the UltraMessageBox.
        /// </summary>
        public DefaultableBoolean ShowHelpButton
        {
            get
            {
                return this.showHelpButton;
            }
            set
            {
                // Default here means the resolved answer depends on whether HelpInfo is set; see
                // ShowHelpButtonResolved.
                if (this.showHelpButton != value)
                {
                    this.showHelpButton = value;
                    this.NotifyPropChange(MessageBoxPropertyIds.ShowHelpButton);
                }
            }
        }

        /// <summary>
        /// Specifies the style of the message box. Default will be produced as defined by the OS.
        /// </summary>
        public MessageBoxStyle Style
        {
            get { return this.style; }
            set
            {
                // The stored style is only the starting point. StyleResolved may replace it with
                // the manager's style or the role's style, and it returns only Standard or Vista.
                if (this.style != value)
                {
                    this.style = value;
                    this.NotifyPropChange(MessageBoxPropertyIds.Style);
                }
            }
        }

        /// <summary>
        /// Gets or sets the text to display on the UltraMessageBox. This will not be formatted.
        /// </summary>
        public string Text
        {
            get
            {
                return this.text;
            }
            set
            {
                // Plain body text, stored as given and compared by value.
                if (this.text != value)
                {
                    this.text = value;
                    this.NotifyPropChange(MessageBoxPropertyIds.Text);
                }
            }
        }

        /// <summary>
        /// Gets or sets the text to display on the UltraMessageBox. This will be formatted based on the rules defined in Formatted Text Elements. The content of this string will be parsed for formatting tags and the associated sub text will be formatted accordingly.  The resulted, parsed text will appear in the UltraMessageBox.
        /// </summary>
        public string TextFormatted
        {
            get
            {
                return this.textFormatted;
            }
            set
            {
                if (this.textFormatted != value)
                {
                    // Invalidates the cached parse so TextParsed parses the new markup on its next
                    // read.
                    this.textFormatted = value;
                    this.textParsed = null;
                    this.NotifyPropChange(MessageBoxPropertyIds.TextFormatted);
                }
            }
        }

        /// <summary>
        /// Specifies the position of the UltraMessageBox when it is first shown.
        /// </summary>
        /// <remarks>
        /// <p class="body">When the message box is first shown, default position will be calculated by the UltraMessageBox based on the owner (<see cref="UltraMessageBoxInfo.Owner"/>, <see cref="UltraMessageBoxManager.OwnerForm"/>, <see cref="UltraMessageBoxManager.OwnerFormName"/>, or the active window) and center it based onthe window size and owner. To override this default, you may change the StartPosition to CenterScreen to center the MessageBox based on the current screen size, Manual in order to explicitly position the form, or WindowsDefaultBounds to open it in the default windows postion.</p>
        /// </remarks>
        [LocalizedCategory("LC_Behavior"), LocalizedDescription("LD_UltraMessageBox_P_StartPosition")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(DialogStartPosition.Default)]
        public DialogStartPosition StartPosition
        {
            get
            {
                return this.startPosition;
            }
            set
            {
                if (this.startPosition != value)
                {
                    // Validation runs only when the value actually changes. An undefined numeric
                    // value throws InvalidEnumArgumentException and leaves the stored position
                    // unchanged.
                    if (!Enum.IsDefined(typeof(DialogStartPosition), value))
                    {
                        throw new InvalidEnumArgumentException("value", (int)value, typeof(DialogStartPosition));
                    }
                    this.startPosition = value;
                    this.NotifyPropChange(MessageBoxPropertyIds.StartPosition);
                }
            }
        }

        /// <summary>
        /// Specifies the start location for displaying the message box
        /// </summary>
        /// <remarks>This will be used only when StartPosition is set to Manual</remarks>
        [LocalizedCategory("LC_Behavior"), LocalizedDescription("LD_UltraMessageBox_P_StartLocation")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Point StartLocation
        {
            get { return this.startLocation; }
            set
            {
                // Point equality compares X and Y, so assigning an equal point raises no
                // notification.
                if (startLocation != value)
                {
                    this.startLocation = value;
                    this.NotifyPropChange(MessageBoxPropertyIds.StartLocation);
                }
            }
        }

        /// <summary>
        /// Picks the alignment in three steps: the value set here, then the manager's value when
        /// this one is Default, then the component role. For example, with this value Default and
        /// the manager set to Right, actual becomes Right before the role step.
        /// </summary>
        internal HAlign ButtonAlignmentResolved
        {
            get
            {
                // First calculate directly
                HAlign actual = HAlign.Default;
                if (this.buttonAlignment != HAlign.Default)
                {
                    actual = this.buttonAlignment;
                }
                else if (this.HasManager && this.manager.ButtonAlignment != HAlign.Default)
                {
                    actual = this.manager.ButtonAlignment;
                }

                // Now apply component-role (which may discard the result we've calculated above)
                ComponentRole componentRole = this.MessageBoxControl.ComponentRole;
                // The role step runs only when the control has a ComponentRole. Without one, the
                // value worked out above is returned, and that value can still be HAlign.Default.
                if (componentRole != null)
                {
                    object customPropValue = componentRole.GetProperty("ButtonAlignment");	// default is unset

                    // Passes the role's custom value, the computed value and HAlign.Default as the
                    // unset marker. The last argument is Center for the Standard style and Right
                    // otherwise. Reading StyleResolved here also needs MessageBoxControl to be
                    // assigned.
                    actual = (HAlign)StyleUtilities.CalculateResolvedValue(componentRole,
                        customPropValue, actual, HAlign.Default, 
                        this.StyleResolved == MessageBoxStyle.Standard ? HAlign.Center : HAlign.Right);
                }

                return actual;
            }
        }

        /// <summary>
        /// Checks this object's value, then the manager's, and returns True when both are Default.
        /// For example, with this value Default and the manager's False, the result is False.
        /// </summary>
        internal DefaultableBoolean EnableSoundsResolved
        {
            get
            {
                if (this.enableSounds != DefaultableBoolean.Default)
                    return this.enableSounds;

                if (this.HasManager && this.manager.EnableSounds != DefaultableBoolean.Default)
                    return this.manager.EnableSounds;

                return DefaultableBoolean.True;
            }
        }

        /// <summary>
        /// Parses only when markup exists and no parse is cached. The parse exception is discarded.
        /// If parsing returns null, nothing is cached, so the parse is tried again on every read.
        /// </summary>
        internal ParsedFormattedTextValue FooterParsed
        {
            get
            {
                if (!string.IsNullOrEmpty(this.footerFormatted) && null == this.footerParsed)
                {
                    Exception ex;
                    this.footerParsed = ParsedFormattedTextValue.ParseFormattedText(this.footerFormatted, out ex);
                }
                return this.footerParsed;
            }
        }

        /// <summary>
        /// True when the plain footer has text. Otherwise it is true only when formatted markup
        /// exists and parses to a non-null value. Reading FooterParsed here may trigger the parse.
        /// </summary>
        internal bool HasFooter
        {
            get
            {
                if (string.IsNullOrEmpty(this.footer))
                {
                    return !string.IsNullOrEmpty(this.footerFormatted) && null != this.FooterParsed;
                }
                return true;
            }
        }

        /// <summary>
        /// Same rule as HasFooter, applied to the plain and formatted header strings.
        /// </summary>
        internal bool HasHeader
        {
            get
            {
                if (string.IsNullOrEmpty(this.header))
                {
                    return !string.IsNullOrEmpty(this.headerFormatted) && null != this.HeaderParsed;
                }
                return true;
            }
        }

        internal bool HasManager
        {
            get
            {
                return null != this.manager;
            }
        }

        /// <summary>
        /// Lazy parse of headerFormatted with the same caching and discarded-error rules as
        /// FooterParsed.
        /// </summary>
        internal ParsedFormattedTextValue HeaderParsed
        {
            get
            {
                if (!string.IsNullOrEmpty(this.headerFormatted) && null == this.headerParsed)
                {
                    Exception ex;
                    this.headerParsed = ParsedFormattedTextValue.ParseFormattedText(this.headerFormatted, out ex);
                }
                return this.headerParsed;
            }
        }

        /// <summary>
        /// The dictionary is created on first read, so GetIconImage can use it without a null
        /// check.
        /// </summary>
        internal Dictionary<MessageBoxIcon, Image> IconImageCache
        {
            get
            {
                if (null == this.iconImageCache)
                    this.iconImageCache = new Dictionary<MessageBoxIcon, Image>();

                return this.iconImageCache;
            }
        }

        /// <summary>
        /// Set without a change notification. The Resolved properties read the current manager
        /// every time, except TouchMetricsEnabledResolved after its first read.
        /// </summary>
        internal UltraMessageBoxManager Manager
        {
            get { return this.manager; }
            set
            {
                if (this.manager != value)
                {
                    this.manager = value;
                }
            }
        }

        /// <summary>
        /// Returns this object's width when it is positive, otherwise the manager's width when
        /// positive, otherwise 0. For example, this value 0 and manager 400 gives 400, and -5 with
        /// no manager gives 0.
        /// </summary>
        internal int MaximumWidthResolved
        {
            get
            {
                if (this.maximumWidth > 0)
                {
                    return this.maximumWidth;
                }
                else if (this.HasManager && this.manager.MaximumWidth > 0)
                {
                    return this.manager.MaximumWidth;
                }
                return 0;
            }
        }
        /// <summary>
        /// Plain field accessor. Nothing here checks the value, so the members that read
        /// ComponentRole or Font depend on the caller having assigned it.
        /// </summary>
        internal MessageBoxControl MessageBoxControl
        {
            get { return this.messageBoxControl; }
            set { this.messageBoxControl = value; }
        }

        /// <summary>
        /// Created once on first read with this object as its argument. OnDispose disposes it and
        /// sets the field back to null.
        /// </summary>
        internal MessageBoxMetrics Metrics
        {
            get
            {
                if (null == this.metrics)
                    this.metrics = new MessageBoxMetrics(this);
                return this.metrics;
            }
        }

        /// <summary>
        /// Same fallback as MaximumWidthResolved: a positive local value, then a positive manager
        /// value, then 0.
        /// </summary>
        internal int MinimumWidthResolved
        {
            get
            {
                if (this.minimumWidth > 0)
                {
                    return this.minimumWidth;
                }
                else if (this.HasManager && this.manager.MinimumWidth > 0)
                {
                    return this.manager.MinimumWidth;
                }
                return 0;
            }
        }

        /// <summary>
        /// An explicit True or False is returned as set. Default becomes True when HelpInfo is
        /// non-null and False when it is null. The manager is not consulted here.
        /// </summary>
        internal DefaultableBoolean ShowHelpButtonResolved
        {
            get
            {
                if (this.showHelpButton == DefaultableBoolean.Default)
                    return null != this.helpInfo ? DefaultableBoolean.True : DefaultableBoolean.False;

                return this.showHelpButton;
            }
        }
        /// <summary>
        /// Returns only Standard or Vista. A Default style first takes the manager's style when a
        /// manager exists, and then the role, if any, may override it.
        /// </summary>
        internal MessageBoxStyle StyleResolved
        {
            get
            {
                MessageBoxStyle resolvedStyle = this.style;

                // When the style is default, we want to use the manager even before checking the component role
                if (resolvedStyle == MessageBoxStyle.Default && this.HasManager)
                    resolvedStyle = this.Manager.Style;

                // Vista is passed as the last argument and Default as the unset marker. Reading
                // ComponentRole needs MessageBoxControl to be assigned.
                if (this.MessageBoxControl.ComponentRole != null)
                {
                    resolvedStyle = (MessageBoxStyle)StyleUtilities.CalculateResolvedValue(this.MessageBoxControl.ComponentRole,
                        this.MessageBoxControl.ComponentRole.GetProperty("Style"), resolvedStyle, 
                        MessageBoxStyle.Default, MessageBoxStyle.Vista);
                }

                // Standard stays Standard only when Utilities.IsVista is false. Every other
                // outcome, including Default and Standard on a system where IsVista is true,
                // becomes Vista.
                if (resolvedStyle == MessageBoxStyle.Standard)
                {
                    OperatingSystem osInfo = Environment.OSVersion;
                    if (!Utilities.IsVista) return MessageBoxStyle.Standard;
                }

                return MessageBoxStyle.Vista;
            }
        }

        /// <summary>
        /// Lazy parse of textFormatted. An empty string or a failed parse leaves it null, so the
        /// parse is tried again on each read.
        /// </summary>
        internal ParsedFormattedTextValue TextParsed
        {
            get
            {
                if (!string.IsNullOrEmpty(this.textFormatted) && null == this.textParsed)
                {
                    Exception ex;
                    this.textParsed = ParsedFormattedTextValue.ParseFormattedText(this.textFormatted, out ex);
                }
                return this.textParsed;
            }
        }

        /// <summary>
        /// On the first read while the field is Default, the result is taken from the manager
        /// (false when there is no manager) and stored in the field. After that, changes to the
        /// manager's setting no longer affect this object.
        /// </summary>
        internal bool TouchMetricsEnabledResolved
        {
            get
            {
                if (this.touchMetricsEnabled == DefaultableBoolean.Default)
                {
                    bool enabled = this.HasManager && this.Manager.TouchMetricsEnabled;
                    this.touchMetricsEnabled = enabled
                        ? DefaultableBoolean.True
                        : DefaultableBoolean.False;
                }
                return this.touchMetricsEnabled == DefaultableBoolean.True;
            }
        }

        /// <summary>
        /// Uses this object's position, then the manager's, and falls back to CenterOwnerScreen
        /// when both are Default.
        /// </summary>
        internal DialogStartPosition StartPositionResolved
        {
            get
            {
                if (this.startPosition != DialogStartPosition.Default)
                {
                    return this.startPosition; 
                }
                else if (null != this.manager && manager.StartPosition != DialogStartPosition.Default)
                {
                    return manager.StartPosition; 
                }
                return DialogStartPosition.CenterOwnerScreen;
            }
        }

        /// <summary>
        /// Resolves the whole-box appearance. Image properties are removed from the request for the
        /// duration of the call, so neither the role nor any appearance can supply an image here.
        /// The area resolvers call this with resolveDefaults false to fill whatever their own chain
        /// left unresolved.
        /// </summary>
        public void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool resolveDefaults)
        {
            // We want to handle images different since they can be based on the system theme
            AppearancePropFlags imageProps = requestedProps & AppearancePropFlags.AllImageProps;
            try
            {
                // The caller's image bits are saved in imageProps before clearing, so the finally
                // block can restore them exactly.
                requestedProps &= ~imageProps;

                RoleState state = RoleState.Normal;
                ComponentRole componentRole = this.MessageBoxControl.ComponentRole;

                // The order info returned here decides whether the role is applied before the
                // control's settings, after them, or not at all, and whether the control's own
                // settings are used at all.
                ResolutionOrderInfo resInfo = ComponentRole.GetResolutionOrderInfo(componentRole);

                // GetRole is called on componentRole directly, so this method expects the control
                // to have a non-null ComponentRole.
                UIRole role = componentRole.GetRole("MessageBox");

                if (resInfo.UseStyleBefore && null != role)
                    role.ResolveAppearance(ref appearance, ref requestedProps, state);

                // The per-box appearance is merged before the manager's. Each MergeData call
                // receives the remaining requestedProps, so a property supplied by the per-box
                // appearance is offered first.
                if (resInfo.UseControlInfo)
                {
                    if (this.HasAppearance)
                        this.Appearance.MergeData(ref appearance, ref requestedProps);

                    if (this.HasManager && this.Manager.HasAppearance)
                        this.Manager.Appearance.MergeData(ref appearance, ref requestedProps);
                }

                if (resInfo.UseStyleAfter && null != role)
                    role.ResolveAppearance(ref appearance, ref requestedProps, state);

                // Defaults are applied only when something is still requested and the caller asked
                // for defaults. The Base defaults fill fore color, font and back color.
                if (0 != requestedProps && resolveDefaults)
                    this.ApplyAppearanceDefaults(ref appearance, ref requestedProps, MessageBoxElement.Base);
            }
            finally
            {
                // Restoring the image bits leaves them requested after the call. For example, when
                // a content-area call requests Image, ContentArea defaults can still supply the
                // icon bitmap after this method returns.
                requestedProps |= imageProps;
            }
        }

        /// <summary>
        /// Resolves the button appearance as if the button were in no special state, which gives
        /// the Normal role state and skips the pressed and hot-track appearances.
        /// </summary>
        public void ResolveButtonAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool resolveDefaults)
        {
            this.ResolveButtonAppearance(ref appearance, ref requestedProps, resolveDefaults, UIElementButtonState.None);
        }

        /// <summary>
        /// Button appearance does not fall back to the base box appearance, and its default case
        /// adds nothing. So any properties the role and the appearances leave unset stay requested.
        /// </summary>
        public void ResolveButtonAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool resolveDefaults, UIElementButtonState buttonState)
        {
            RoleState state = RoleState.Normal;
            ComponentRole componentRole = this.MessageBoxControl.ComponentRole;

            ResolutionOrderInfo resInfo = ComponentRole.GetResolutionOrderInfo(componentRole);

            UIRole role = componentRole.GetRole("MessageBoxButton");

            // Both flags can be set at once. The role state prefers Pressed, but the merge step
            // below merges both the pressed and the hot-track appearances.
            bool pressed = (buttonState & UIElementButtonState.MouseDown) != 0;
            bool hotTracked = (buttonState & UIElementButtonState.MouseOver) != 0;

            if (pressed)
            {
                state = RoleState.Pressed;
            }
            else if (hotTracked)
            {
                state = RoleState.HotTracked;
            }

            if (resInfo.UseStyleBefore && null != role)
                role.ResolveAppearance(ref appearance, ref requestedProps, state);

            if (resInfo.UseControlInfo)
            {
                // State-specific appearances are merged before the general ButtonAppearance. A
                // pressed or hovered color set there is therefore offered ahead of the normal
                // button color.
                if (pressed)
                {
                    if (this.HasButtonPressedAppearance)
                        this.ButtonPressedAppearance.MergeData(ref appearance, ref requestedProps);

                    if (this.HasManager && this.Manager.HasButtonPressedAppearance)
                        this.Manager.ButtonPressedAppearance.MergeData(ref appearance,
                                                                       ref requestedProps);
                }

                if (hotTracked)
                {
                    if (this.HasButtonHotTrackAppearance)
                        this.ButtonHotTrackAppearance.MergeData(ref appearance, ref requestedProps);

                    if (this.HasManager && this.Manager.HasButtonHotTrackAppearance)
                        this.Manager.ButtonHotTrackAppearance.MergeData(ref appearance, ref requestedProps);
                }

                // The general button appearance comes after the state appearances, per-box before
                // manager, so it fills only what the state appearances left requested.
                if (this.HasButtonAppearance)
                    this.ButtonAppearance.MergeData(ref appearance, ref requestedProps);

                if (this.HasManager && this.Manager.HasButtonAppearance)
                    this.Manager.ButtonAppearance.MergeData(ref appearance, ref requestedProps);
            }

            if (resInfo.UseStyleAfter && null != role)
                role.ResolveAppearance(ref appearance, ref requestedProps, state);

            // The Button case in ApplyAppearanceDefaults does nothing. This call keeps the same
            // shape as the other resolvers.
            if (0 != requestedProps && resolveDefaults)
                this.ApplyAppearanceDefaults(ref appearance, ref requestedProps, MessageBoxElement.Button);
        }

        /// <summary>
        /// Resolves the button strip: its role, then the per-box and manager ButtonArea
        /// appearances, then the base box appearance, then ButtonArea defaults, which set the back
        /// color and then the Base defaults.
        /// </summary>
        public void ResolveButtonAreaAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool resolveDefaults)
        {
            RoleState state = RoleState.Normal;
            ComponentRole componentRole = this.MessageBoxControl.ComponentRole;

            ResolutionOrderInfo resInfo = ComponentRole.GetResolutionOrderInfo(componentRole);

            UIRole role = componentRole.GetRole("MessageBoxButtonArea");

            if (resInfo.UseStyleBefore && null != role)
                role.ResolveAppearance(ref appearance, ref requestedProps, state);

            if (resInfo.UseControlInfo)
            {
                if (this.HasButtonAreaAppearance)
                    this.ButtonAreaAppearance.MergeData(ref appearance, ref requestedProps);

                if (this.HasManager && this.Manager.HasButtonAreaAppearance)
                    this.Manager.ButtonAreaAppearance.MergeData(ref appearance, ref requestedProps);
            }

            if (resInfo.UseStyleAfter && null != role)
                role.ResolveAppearance(ref appearance, ref requestedProps, state);

            // Falling back to ResolveAppearance lets the strip inherit anything set on the whole
            // box. Its resolveDefaults argument is false, so the ButtonArea-specific back color
            // can still be applied below.
            this.ResolveAppearance(ref appearance, ref requestedProps, false);

            if (0 != requestedProps && resolveDefaults)
                this.ApplyAppearanceDefaults(ref appearance, ref requestedProps, MessageBoxElement.ButtonArea);
        }

        /// <summary>
        /// Same layering as ResolveButtonAreaAppearance, using the content-area role and
        /// appearances. Its defaults also supply the icon image and a back color that depends on
        /// the style.
        /// </summary>
        public void ResolveContentAreaAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool resolveDefaults)
        {
            RoleState state = RoleState.Normal;
            ComponentRole componentRole = this.MessageBoxControl.ComponentRole;

            ResolutionOrderInfo resInfo = ComponentRole.GetResolutionOrderInfo(componentRole);

            UIRole role = componentRole.GetRole("MessageBoxContentArea");

            if (resInfo.UseStyleBefore && null != role)
                role.ResolveAppearance(ref appearance, ref requestedProps, state);

            if (resInfo.UseControlInfo)
            {
                if (this.HasContentAreaAppearance)
                    this.ContentAreaAppearance.MergeData(ref appearance, ref requestedProps);

                if (this.HasManager && this.Manager.HasContentAreaAppearance)
                    this.Manager.ContentAreaAppearance.MergeData(ref appearance, ref requestedProps);
            }

            if (resInfo.UseStyleAfter && null != role)
                role.ResolveAppearance(ref appearance, ref requestedProps, state);

            // Image bits requested by the caller survive this call, because ResolveAppearance
            // restores them, so the icon default can still be applied.
            this.ResolveAppearance(ref appearance, ref requestedProps, false);

            if (0 != requestedProps && resolveDefaults)
                this.ApplyAppearanceDefaults(ref appearance, ref requestedProps, MessageBoxElement.ContentArea);
        }

        /// <summary>
        /// Same layering as the other area resolvers, using the footer role and appearances, with
        /// the Control theme color as the default back color.
        /// </summary>
        public void ResolveFooterAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool resolveDefaults)
        {
            RoleState state = RoleState.Normal;
            ComponentRole componentRole = this.MessageBoxControl.ComponentRole;

            ResolutionOrderInfo resInfo = ComponentRole.GetResolutionOrderInfo(componentRole);

            UIRole role = componentRole.GetRole("MessageBoxFooter");

            if (resInfo.UseStyleBefore && null != role)
                role.ResolveAppearance(ref appearance, ref requestedProps, state);

            if (resInfo.UseControlInfo)
            {
                if (this.HasFooterAppearance)
                    this.FooterAppearance.MergeData(ref appearance, ref requestedProps);

                if (this.HasManager && this.Manager.HasFooterAppearance)
                    this.Manager.FooterAppearance.MergeData(ref appearance, ref requestedProps);
            }

            if (resInfo.UseStyleAfter && null != role)
                role.ResolveAppearance(ref appearance, ref requestedProps, state);

            this.ResolveAppearance(ref appearance, ref requestedProps, false);

            if (0 != requestedProps && resolveDefaults)
                this.ApplyAppearanceDefaults(ref appearance, ref requestedProps, MessageBoxElement.FooterArea);
        }

        /// <summary>
        /// Same layering, using the header role and appearances. Its defaults add a fixed fore
        /// color, bold text, a larger font size and a back color that depends on the style.
        /// </summary>
        public void ResolveHeaderAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool resolveDefaults)
        {
            RoleState state = RoleState.Normal;
            ComponentRole componentRole = this.MessageBoxControl.ComponentRole;

            ResolutionOrderInfo resInfo = ComponentRole.GetResolutionOrderInfo(componentRole);

            UIRole role = componentRole.GetRole("MessageBoxHeader");

            if (resInfo.UseStyleBefore && null != role)
                role.ResolveAppearance(ref appearance, ref requestedProps, state);

            if (resInfo.UseControlInfo)
            {
                if (this.HasHeaderAppearance)
                    this.HeaderAppearance.MergeData(ref appearance, ref requestedProps);

                if (this.HasManager && this.Manager.HasHeaderAppearance)
                    this.Manager.HeaderAppearance.MergeData(ref appearance, ref requestedProps);
            }

            if (resInfo.UseStyleAfter && null != role)
                role.ResolveAppearance(ref appearance, ref requestedProps, state);

            this.ResolveAppearance(ref appearance, ref requestedProps, false);

            if (0 != requestedProps && resolveDefaults)
                this.ApplyAppearanceDefaults(ref appearance, ref requestedProps, MessageBoxElement.HeaderArea);
        }

        // Private

        private void ApplyAppearanceDefaults(ref AppearanceData appearance,
                                             ref AppearancePropFlags requestedProps,
                                             MessageBoxElement appearanceType)
        {
            // Fills the properties that are still requested, clearing each bit it supplies. The
            // area cases set their own values first and then go through the Base case, so Base
            // values only fill what the area left requested.
            switch (appearanceType)
            {
                case MessageBoxElement.Base:
                    {
                        // ForeColor prop
                        if ((requestedProps & AppearancePropFlags.ForeColor) == AppearancePropFlags.ForeColor)
                        {
                            // The fore color is set only when no earlier source set it. A
                            // requested bit that is already set stays in the mask.
                            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
                            {
                                appearance.ForeColor = XPThemes.Window.GetThemeSystemColor(SystemColor.WindowText);

                                // Remove off of requested props mask
                                requestedProps = requestedProps & ~AppearancePropFlags.ForeColor; // reset bit
                            }
                        }

                        // FontData Prop
                        if ((requestedProps & AppearancePropFlags.FontData) == AppearancePropFlags.FontData)
                        {
                            // Merges the system message-box font into the font data, then clears
                            // the font flag and each font sub-property flag, so none of them is
                            // reported as still pending.
                            if (!appearance.HasFontData)
                            {
                                appearance.FontData.MergeFont(SystemFonts.MessageBoxFont, false);

                                // Remove off of requested props mask
                                requestedProps = requestedProps & ~(AppearancePropFlags.FontData | AppearancePropFlags.FontName
                                    | AppearancePropFlags.FontBold | AppearancePropFlags.FontItalic | AppearancePropFlags.FontName
                                    | AppearancePropFlags.FontSize | AppearancePropFlags.FontStrikeout | AppearancePropFlags.FontUnderline);
                            }
                        }

                        // Applied last in the Base case. An area that already set its own back
                        // color has cleared the BackColor bit, so this does not override it.
                        SetDefaultBackColor(ref appearance, ref requestedProps, XPThemes.Window.GetThemeSystemColor(SystemColor.Control));

                        break;
                    }
                case MessageBoxElement.HeaderArea:
                    {
                        // Sets a fixed opaque color only when fore color is requested and still
                        // unset. The later Base step then skips its WindowText default because the
                        // bit is cleared.
                        if (!appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor) &&
                            (requestedProps & AppearancePropFlags.ForeColor) == AppearancePropFlags.ForeColor)
                        {
                            appearance.ForeColor = Color.FromArgb(255, 83, 151, 195);

                            // Remove off of requested props mask
                            requestedProps = requestedProps & ~AppearancePropFlags.ForeColor;
                        }

                        if (!appearance.HasPropertyBeenSet(AppearancePropFlags.FontBold))
                        {
                            appearance.FontData.Bold = DefaultableBoolean.True;

                            // Remove off of requested props mask
                            requestedProps = requestedProps & ~AppearancePropFlags.FontBold;
                        }

                        // Scales the host control's font by 1.25. For example, a 9-point font
                        // gives an 11.25-point header. This reads MessageBoxControl.Font, so the
                        // control must be assigned.
                        if (!appearance.HasPropertyBeenSet(AppearancePropFlags.FontSize))
                        {
                            appearance.FontData.SizeInPoints = (this.MessageBoxControl.Font.SizeInPoints * 1.25f);

                            // Remove off of requested props mask
                            requestedProps = requestedProps & ~AppearancePropFlags.FontSize;
                        }

                        // The Vista style gives the header the theme's Window color. Any other
                        // style gives it the Control color.
                        if (this.StyleResolved == MessageBoxStyle.Vista)
                            SetDefaultBackColor(ref appearance, ref requestedProps, XPThemes.Window.GetThemeSystemColor(SystemColor.Window));
                        else
                            SetDefaultBackColor(ref appearance, ref requestedProps, XPThemes.Window.GetThemeSystemColor(SystemColor.Control));

                        // Runs the Base defaults for whatever the header steps left requested,
                        // such as font face or a back color that was already set.
                        ApplyAppearanceDefaults(ref appearance, ref requestedProps, MessageBoxElement.Base);

                        break;
                    }
                case MessageBoxElement.ContentArea:
                    {
                        // Supplies the icon bitmap only when an image is both requested and unset.
                        if ((requestedProps & AppearancePropFlags.Image) == AppearancePropFlags.Image &&
                            !appearance.HasPropertyBeenSet(AppearancePropFlags.Image))
                        {
                            appearance.Image = this.GetIconImage(this.Icon);

                            // The bit is cleared only for a real bitmap. For MessageBoxIcon.None
                            // the image stays null and Image remains requested.
                            if (appearance.Image != null)
                                requestedProps = requestedProps & ~AppearancePropFlags.Image; 
                        }

                        // Matches the header rule: the Window color for Vista, the Control color
                        // otherwise.
                        if (this.StyleResolved == MessageBoxStyle.Vista)
                            SetDefaultBackColor(ref appearance, ref requestedProps, XPThemes.Window.GetThemeSystemColor(SystemColor.Window));
                        else
                            SetDefaultBackColor(ref appearance, ref requestedProps, XPThemes.Window.GetThemeSystemColor(SystemColor.Control));

                        ApplyAppearanceDefaults(ref appearance, ref requestedProps, MessageBoxElement.Base);
                    }
                    break;

                case MessageBoxElement.ButtonArea:
                    {
                        // The button strip always defaults to the Control color, whatever the
                        // style, and then takes the Base defaults.
                        SetDefaultBackColor(ref appearance, ref requestedProps, XPThemes.Window.GetThemeSystemColor(SystemColor.Control));
                        ApplyAppearanceDefaults(ref appearance, ref requestedProps, MessageBoxElement.Base);
                    }
                    break;

                case MessageBoxElement.FooterArea:
                    {
                        // Footer defaults match the button strip: the Control back color, then the
                        // Base defaults.
                        SetDefaultBackColor(ref appearance, ref requestedProps, XPThemes.Window.GetThemeSystemColor(SystemColor.Control));

                        ApplyAppearanceDefaults(ref appearance, ref requestedProps, MessageBoxElement.Base);
                    }
                    break;

                // Any element not listed, including Button, adds no defaults and leaves
                // requestedProps unchanged.
                default:
                case MessageBoxElement.Button:
                    {
                        break;
                    }
            }
        }

        /// <summary>
        /// Creates the bitmap on the first request for each key and returns the cached value
        /// afterwards. Aliases share a key; for example Hand and Stop have the same value as Error.
        /// </summary>
        private Image GetIconImage(MessageBoxIcon key)
        {
            if (!IconImageCache.ContainsKey(key))
            {
                Image img;
                switch (key)
                {
                    case MessageBoxIcon.Information:
                        {
                            // ToBitmap makes a new bitmap owned by the cache. OnDispose disposes
                            // it, so callers should not dispose the returned image.
                            img = SystemIcons.Information.ToBitmap();
                            break;
                        }
                    case MessageBoxIcon.Error:
                        {
                            img = SystemIcons.Error.ToBitmap();
                            break;
                        }
                    case MessageBoxIcon.Warning:
                        {
                            // Warning shares its value with Exclamation, so both keys map to the
                            // exclamation system icon.
                            img = SystemIcons.Exclamation.ToBitmap();
                            break;
                        }
                    case MessageBoxIcon.Question:
                        {
                            img = SystemIcons.Question.ToBitmap();
                            break;
                        }
                    // None and any unmatched value get null. Caching that null means later calls
                    // skip the switch.
                    default:
                        {
                            img = null;
                            break;
                        }
                }

                // The dictionary indexer adds or overwrites the entry, and a null image is stored
                // as well.
                IconImageCache[key] = img;
            }

            return IconImageCache[key];
        }

        /// <summary>
        /// Takes no action for any property change.
        /// </summary>
        private void OnSubObjectPropChange(PropChangeInfo propChangeInfo)
        {
        }

        /// <summary>
        /// Sets the back color only when it is requested and not already set, then clears the
        /// BackColor bit. For example, if a role already set the back color, the color passed in is
        /// ignored and the bit stays as it was.
        /// </summary>
        private void SetDefaultBackColor(ref AppearanceData appearance, 
            ref AppearancePropFlags requestedProps, Color backColor)
        {
            if ((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor &&
                !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
            {
                appearance.BackColor = backColor;
                // Remove off of requested props mask
                requestedProps = requestedProps & ~AppearancePropFlags.BackColor; // reset bit
            }
        }
    }
}
