using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.Windows.Forms;

namespace Infragistics.Win
{
    using Infragistics.Shared;
    using Infragistics.Win;
    using Infragistics.Win.AppStyling;
    using Infragistics.Win.AppStyling.Runtime;
    using Infragistics.Win.UIAutomation;
    using Infragistics.Win.UIAutomation.Stubs;
    using Infragistics.Win.UltraWinEditors;
    using System.Text;
    using System.Runtime.InteropServices;
    using System.Collections.Generic;
    using System.Security.Permissions;

    /// <summary>
    /// Type specific editor for displaying and editing Int32 values (signed 32-bit integral values).
    /// </summary>
    public class TrackBarEditor : EmbeddableEditorBase
    {
        #region Private Members

        private int trackThickness;
        private TrackBarViewStyle viewStyle;
        private Orientation orientation;

        private int largeChange;
        private int smallChange;

        private TrackClickAction trackClickAction;

        private object baseValue;

        private TickmarkSettings minorTickmarkSettings;
        private TickmarkSettings majorTickmarkSettings;
        private SubObjectDisposedEventHandler subObjectDisposedHandler;

        private TrackBarKeyActionMappings keyActionMappings;

        private TrackBarButtonSettings buttonSettings;

        private AppearanceHolder thumbAppearanceHolder;
        private AppearanceHolder thumbHotTrackAppearanceHolder;
        private AppearanceHolder thumbPressedAppearanceHolder;
        private AppearanceHolder trackAppearanceHolder;

        private Point thumbOffset;
        private Size cachedThumbImageSize;
        private Size thumbSize;

        private const TrackBarViewStyle DefaultViewStyle = TrackBarViewStyle.Standard;
        public const int DefaultTrackThickness = -1;

        public const int DefaultMaxValue = 10;
        public const int DefaultMinValue = 0;

        private static Size DefaultXPThumbSizeHorizontal = new Size(11, 21);
        private static Size DefaultXPThumbSizeVertical = new Size(21, 11);
        private static Size DefaultOffice2007ThumbSizeHorizontal = new Size(11, 15);
        private static Size DefaultOffice2007ThumbSizeVertical = new Size(15, 11);
        private static Size DefaultVistaThumbSizeHorizontal = new Size(11, 19);
        private static Size DefaultVistaThumbSizeVertical = new Size(19, 11);

        public const int DefaultLargeChange = 5;
        public const int DefaultSmallChange = 1;

        public const int DefaultButtonSpacing = 1;

        private MidpointSettings midpointSettings;

        // cache whether the thumbsize has been calculated. if we don't cache it and check
        // it as part of the initial OR below then we end up calculating that every time
        // the method is called which is significantly slower.
        //
        private bool haveCalculatedThumbSize = false;

        /// <summary>
        /// Used for caching size-independent object state.
        /// </summary>
        private int embeddableElementCacheVersion = int.MinValue;

        #region AppStyling

        internal const string AppStyleViewStyle = "ViewStyle";
        internal const string AppStyleMajorTickmarkExtent = "MajorTickmarkExtent";
        internal const string AppStyleMajorTickmarkThickness = "MajorTickmarkThickness";
        internal const string AppStyleMidpointTickmarkExtent = "MidpointTickmarkExtent";
        internal const string AppStyleMidpointTickmarkThickness = "MidpointTickmarkThickness";
        internal const string AppStyleMinorTickmarkExtent = "MinorTickmarkExtent";
        internal const string AppStyleMinorTickmarkThickness = "MinorTickmarkThickness";
        internal const string AppStyleTrackThickness = "TrackThickness";
        internal const string AppStyleButtonSize = "ButtonSize";
        internal const string AppStyleMajorTickmarkLocation = "MajorTickmarkLocation";
        internal const string AppStyleMinorTickmarkLocation = "MinorTickmarkLocation";
        internal const string AppStyleMidpointTickmarkLocation = "MidpointTickmarkLocation";
        
        internal ComponentRole componentRole;

        internal enum CachedStyleProperties
        {
            ButtonSize,
            MajorTickmarkExtent,
            MajorTickmarkLocation,
            MajorTickmarkThickness,
            MidpointTickmarkExtent,
            MidpointTickmarkLocation,
            MidpointTickmarkThickness,
            MinorTickmarkExtent,
            MinorTickmarkLocation,
            MinorTickmarkThickness,
            TrackThickness,
            ViewStyle,
        }

        private EditorStylePropertyCache stylePropertyCache;

        #endregion // AppStyling

        #endregion Private Members

        #region Constructor

        /// <summary>
        /// Constructs a TrackBarEditor with no owner.
        /// </summary>
        public TrackBarEditor()
            : this(null)
        {
        }

        /// <summary>
        /// Constructs a TrackBarEditor.
        /// </summary>
        /// <param name="defaultOwner">Default owner for the editor.</param>
        public TrackBarEditor(EmbeddableEditorOwnerBase defaultOwner)
            : base(defaultOwner)
        {
            this.trackThickness = DefaultTrackThickness;
            this.largeChange = DefaultLargeChange;
            this.smallChange = DefaultSmallChange;

            this.baseValue = DefaultMinValue;

            this.thumbOffset = Point.Empty;
            this.cachedThumbImageSize = Size.Empty;
            this.thumbSize = Size.Empty;

            this.embeddableElementCacheVersion = int.MinValue;

            // The handler is static and keeps this editor alive until OnDispose removes it.
            StyleManager.StyleChanged += new Infragistics.Win.AppStyling.StyleChangedEventHandler(StyleManager_StyleChanged);
            this.EditorSharedObjectName = "TrackBarEditor";

            // At construction no element exists, so this only copies an explicit ThumbSize, which
            // is still empty here.
            this.RefreshCachedThumbSize();
        }
        #endregion Constructor

        #region Events

        /// <summary>
        /// Occurs when the editor's value changes
        /// </summary>
        public event TrackBarValueChangingEventHandler ValueObjectChanging;

        #endregion Events

        #region StyleManager_StyleChanged

        private void StyleManager_StyleChanged(object sender, Infragistics.Win.AppStyling.StyleChangedEventArgs e)
        {
            this.RefreshCachedThumbSize();
        }

        #endregion

        #region Properties

        internal object EditorValue
        {
            get { return this.baseValue; }
        }

        internal bool HasMidpoint
        {
            get
            {
                // Checking HasMidpointSettings first avoids creating the settings object just to
                // read it.
                if (this.HasMidpointSettings == false)
                    return false;

                return (this.MidpointSettings.Value != null);
            }
        }

        internal int MajorTickmarkFrequencyResolved
        {
            get
            {
                // A negative frequency (-1 or lower) means unset and falls back to LargeChange.
                // Zero is taken literally.
                if (this.TickmarkSettingsMajor.Frequency > -1)
                    return this.TickmarkSettingsMajor.Frequency;

                return this.LargeChange;
            }
        }

        internal int MinorTickmarkFrequencyResolved
        {
            get
            {
                // A negative frequency falls back to SmallChange, matching the major tickmark
                // rule.
                if (this.TickmarkSettingsMinor.Frequency > -1)
                    return this.TickmarkSettingsMinor.Frequency;

                return this.SmallChange;
            }
        }

        internal EditorStylePropertyCache StylePropertyCache
        {
            get
            {
                // The names are listed in the same alphabetical order as CachedStyleProperties,
                // which suggests indexing by that enum. Adding a property means keeping both lists
                // aligned.
                if (this.stylePropertyCache == null)
                    this.stylePropertyCache = new EditorStylePropertyCache(this, new string[] {
                        TrackBarEditor.AppStyleButtonSize,
                        TrackBarEditor.AppStyleMajorTickmarkExtent, 
                        TrackBarEditor.AppStyleMajorTickmarkLocation,
                        TrackBarEditor.AppStyleMajorTickmarkThickness, 
                        TrackBarEditor.AppStyleMidpointTickmarkExtent, 
                        TrackBarEditor.AppStyleMidpointTickmarkLocation,
                        TrackBarEditor.AppStyleMidpointTickmarkThickness,
                        TrackBarEditor.AppStyleMinorTickmarkExtent, 
                        TrackBarEditor.AppStyleMinorTickmarkLocation,
                        TrackBarEditor.AppStyleMinorTickmarkThickness,
                        TrackBarEditor.AppStyleTrackThickness,
                        TrackBarEditor.AppStyleViewStyle,
                    });

                return this.stylePropertyCache;
            }
        }

        /// <summary>
        /// A single delegate instance is kept, so the -= calls in OnSubObjectDisposed remove the
        /// same handler that was added.
        /// </summary>
        private SubObjectDisposedEventHandler SubObjectDisposedHandler
        {
            get
            {
                if (this.subObjectDisposedHandler == null)
                {
                    this.subObjectDisposedHandler = new SubObjectDisposedEventHandler(this.OnSubObjectDisposed);
                }

                return this.subObjectDisposedHandler;
            }
        }

        internal Size ThumbSize
        {
            get { return this.thumbSize; }

            set { this.thumbSize = value; }
        }

        internal int EmbeddableElementCacheVersion
        {
            get { return this.embeddableElementCacheVersion; }
        }

        /// <summary>
        /// Gets the <see cref="TrackBarButtonSettings"/> object which controls the appearance of the track bar buttons.
        /// </summary>
        public TrackBarButtonSettings ButtonSettings
        {
            get
            {
                if (null == this.buttonSettings)
                {
                    this.buttonSettings = new TrackBarButtonSettings(this);
                    this.buttonSettings.SubObjectPropChanged += SubObjectPropChangeHandler;
                    this.buttonSettings.SubObjectDisposed += SubObjectDisposedHandler;
                }

                return this.buttonSettings;
            }
        }

        /// <summary>
        /// Returns true if this object has a TrackBarButtonSettings object.
        /// </summary>		
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool HasButtonSettings
        {
            get { return null != this.buttonSettings; }
        }

        /// <summary>
        /// A value indicating the current state of the TrackBar.
        /// </summary>
        /// 
        /// <remarks>
        /// <para class="body">
        /// The state is made up of any of the following values, combined using a bitwise OR operation:
        /// </para>
        /// 
        /// <list type="table">
        ///     <listheader>
        ///         <term><see cref="TrackBarState"/> value</term>
        ///         <description>Description</description>
        ///     </listheader>
        ///     
        ///     <item>
        ///         <term><see cref="Infragistics.Win.UltraWinEditors.TrackBarState.Horizontal"/></term>
        ///         <description>The TrackBar is horizontally oriented, i.e. the Min value is on the left and the Max is on the right.</description>
        ///     </item>
        /// 
        ///     <item>
        ///         <term><see cref="Infragistics.Win.UltraWinEditors.TrackBarState.Vertical"/></term>
        ///         <description>The TrackBar is vertically oriented, i.e the Min value is on the bottom and the Max is on the top.</description>
        ///     </item>
        /// </list>
        /// </remarks>
        public TrackBarState CurrentState
        {
            get
            {
                // This is a flag set built up bit by bit. Exactly one orientation bit is always
                // present, and drag and null bits are added independently.
                TrackBarState currentState = 0;

                if (Orientation.Horizontal == this.Orientation)
                    currentState |= TrackBarState.Horizontal;
                else
                    currentState |= TrackBarState.Vertical;

				// The cast assumes the element being edited is always a track bar element.
				if (this.ElementBeingEdited != null && ((TrackBarEmbeddableUIElement)this.ElementBeingEdited).IsThumbDragging)
					currentState |= TrackBarState.ThumbDrag;

				if (this.baseValue == null || this.baseValue == DBNull.Value)
					currentState |= TrackBarState.NullValue;

                return currentState;
            }
        }

        /// <summary>
        /// Gets the key action mappings object.
        /// </summary>
        public TrackBarKeyActionMappings KeyActionMappings
        {
            get
            {
                if (this.keyActionMappings == null)
                {
                    this.keyActionMappings = new TrackBarKeyActionMappings();
                }

                return this.keyActionMappings;
            }
        }

        /// <summary>
        /// Returns/sets the amount the TrackBar will change when PageUp or PageDown is pressed. Or when the track is clicked.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// Large change is a positive Int32 value, which represents the increment that is added or subtracted from the current value when the track bar is changed by the following methods:
        /// </para>
        /// <list type="bullet">
        /// <item>
        /// <description>
        /// <para class="body">User: pressing PAGEUP and PAGEDOWN.</para>
        /// </description>
        /// </item>
        /// <item>
        /// <description>
        /// <para class="body">User: moving the track bar thumb either by clicking the track bar or dragging the thumb.</para>
        /// </description>
        /// </item>
        /// <item>
        /// <description>
        /// <para class="body">Code: Clicking on the track, see <see cref="TrackClickAction"/> for additional information.</para>
        /// </description>
        /// </item>
        /// </list>
        /// <para class="body">
        /// If the resulting value of an increment or decrement operation exceeds the <see cref="TrackBarEditor.MaxValue"/> or is less than the <see cref="TrackBarEditor.MinValue"/>, the value of the track bar is simply set to MaxValue or MinValue respectively.
        /// </para>
        /// </remarks>
        /// <seealso cref="TrackClickAction"/>
        /// <seealso cref="TrackBarAction"/>
        /// <seealso cref="TrackBarEditor.SmallChange"/>
        public int LargeChange
        {
            get { return this.largeChange; }
            set
            {
                // Zero is allowed and makes large steps no-ops. Only negative values throw.
                if (value < 0)
                    throw new ArgumentOutOfRangeException("value", SR.GetString("LE_ArgumentOutOfRangeException_116"));

                if (this.largeChange == value)
                    return;

                this.largeChange = value;

                this.NotifyPropChange(TrackBarPropertyIds.LargeChange);
            }
        }

        /// <summary>
        /// Gets the maximum value.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// If the value of the track bar attempt to exceed the MaxValue, the value is simply clamped to MaxValue.
        /// </para>
        /// </remarks>
        /// <seealso cref="TrackBarEditor.MinValue"/>
        public int MaxValue
        {
            // The range comes from the element being edited. Without one, the constants 0 to 10
            // are used, so range checks outside editing use those defaults.
            get
            {
                TrackBarEmbeddableUIElement element = this.ElementBeingEdited as TrackBarEmbeddableUIElement;
                if (element == null)
                    return DefaultMaxValue;

                return element.MaxValue;
            }
        }

        /// <summary>
        /// Gets the TrackBarMidpointSettings object that controls the positioning and other values associated with the TrackBar midpoint
        /// </summary>
        public MidpointSettings MidpointSettings
        {
            get
            {
                if (null == this.midpointSettings)
                {
                    this.midpointSettings = new MidpointSettings(this);
                    this.midpointSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    this.midpointSettings.SubObjectDisposed += this.SubObjectDisposedHandler;
                }

                return this.midpointSettings;
            }
        }

		/// <summary>
		/// Returns true if the MidpointSettings object has been created.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool HasMidpointSettings
		{
			get { return this.midpointSettings != null; }
		}

        /// <summary>
        /// Gets the minimum value.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// If the value of the track bar attempt to exceed the MinValue, the value is simply clamped to MinValue.
        /// </para>
        /// </remarks>
        /// <seealso cref="TrackBarEditor.MaxValue"/>
		[DefaultValue(DefaultMinValue)]
        public int MinValue
        {
            get
            {
                TrackBarEmbeddableUIElement element = this.ElementBeingEdited as TrackBarEmbeddableUIElement;
                if (element == null)
                    return DefaultMinValue;

                return element.MinValue;
            }
        }

        /// <summary>
        /// Returns/sets the orientation of the track bar when displayed.
        /// </summary>
        public Orientation Orientation
        {
            get { return this.orientation; }
            set
            {
                // The equality test comes before validation, so setting the current value never
                // throws even if the value is undefined.
                if (this.orientation == value)
                    return;

                if (!Enum.IsDefined(typeof(Orientation), value))
                    throw new InvalidEnumArgumentException("value", (int)value, typeof(Orientation));

                this.orientation = value;
                // Orientation changes which thumb role and default size apply, so the thumb size
                // is refreshed before caches are invalidated.
                this.RefreshCachedThumbSize();
                this.SafeResetElementBeingEditedCache();
                this.NotifyPropChange(TrackBarPropertyIds.Orientation);
            }
        }

        /// <summary>
        /// Returns/sets the amount the track bar will change when an arrow key is pressed or a scroll button is clicked in.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// Small change is a positive Int32 value, which represents the increment that is added or subtracted from the current value when the track bar is changed by the following methods:
        /// </para>
        /// <list type="bullet">
        /// <item>
        /// <description>
        /// <para class="body">User: pressing UP, RIGHT, DOWN and LEFT.</para>
        /// </description>
        /// </item>
        /// <item>
        /// <description>
        /// <para class="body">User: clicking on the increment/decrement buttons on the edges.</para>
        /// </description>
        /// </item>
        /// <item>
        /// <description>
        /// <para class="body">Code: Clicking on the track, see <see cref="TrackClickAction"/> for additional information.</para>
        /// </description>
        /// </item>
        /// </list>
        /// <para class="body">
        /// If the resulting value of an increment or decrement operation exceeds the <see cref="TrackBarEditor.MaxValue"/> or is less than the <see cref="TrackBarEditor.MinValue"/>, the value of the track bar is simply set to MaxValue or MinValue respectively.
        /// </para>
        /// </remarks>
        /// <seealso cref="TrackClickAction"/>
        /// <seealso cref="TrackBarAction"/>
        /// <seealso cref="TrackBarEditor.LargeChange"/>
        public int SmallChange
        {
            get { return this.smallChange; }
            set
            {
                // Zero is accepted, as with LargeChange.
                if (value < 0)
                    throw new ArgumentOutOfRangeException("value", SR.GetString("LE_ArgumentOutOfRangeException_115"));

                if (this.smallChange == value)
                    return;

                this.smallChange = value;

                this.NotifyPropChange(TrackBarPropertyIds.SmallChange);
            }
        }

        /// <summary>
        /// Gets/sets the AppearanceBase for the component. 
        /// </summary>
        public AppearanceBase ThumbAppearance
        {
            get
            {
                if (this.thumbAppearanceHolder == null)
                {
                    this.thumbAppearanceHolder = new AppearanceHolder();
                    this.thumbAppearanceHolder.SubObjectPropChanged += SubObjectPropChangeHandler;
                }

                return this.thumbAppearanceHolder.Appearance;
            }

            set
            {
                // Assignment goes ahead when no appearance exists yet, even if value equals the
                // lazily created default. That ensures HasAppearance becomes true.
                if (this.thumbAppearanceHolder == null ||
                    false == this.thumbAppearanceHolder.HasAppearance ||
                    value != this.thumbAppearanceHolder.Appearance)
                {
                    if (this.thumbAppearanceHolder == null)
                    {
                        this.thumbAppearanceHolder = new AppearanceHolder();
                        this.thumbAppearanceHolder.SubObjectPropChanged += SubObjectPropChangeHandler;
                    }

                    this.thumbAppearanceHolder.Appearance = value;

                    this.SafeResetElementBeingEditedCache();
                    this.RefreshCachedThumbSize();
                    this.NotifyPropChange(TrackBarPropertyIds.ThumbAppearance);
                }
            }
        }

        /// <summary>
        /// Returns true if the component's ThumbAppearance property has been set.
        /// </summary>
        /// <seealso cref="ThumbAppearance"/>     
        public bool HasThumbAppearance
        {
            get
            {
                if (this.thumbAppearanceHolder != null)
                    return this.thumbAppearanceHolder.HasAppearance;

                return false;
            }
        }

        /// <summary>
        /// Clears the contents the component's appearance.
        /// </summary>    
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetThumbAppearance()
        {
            if (this.HasThumbAppearance == false)
                return;

            this.thumbAppearanceHolder.Reset();

            this.RefreshCachedThumbSize();
            this.NotifyPropChange(TrackBarPropertyIds.ThumbAppearance);
        }

        /// <summary>
        /// Gets/sets the AppearanceBase for the component. 
        /// </summary>
        public AppearanceBase ThumbHotTrackAppearance
        {
            get
            {
                if (this.thumbHotTrackAppearanceHolder == null)
                {
                    this.thumbHotTrackAppearanceHolder = new AppearanceHolder();
                    this.thumbHotTrackAppearanceHolder.SubObjectPropChanged += SubObjectPropChangeHandler;
                }

                return this.thumbHotTrackAppearanceHolder.Appearance;
            }

            set
            {
                if (this.thumbHotTrackAppearanceHolder == null ||
                    false == this.thumbHotTrackAppearanceHolder.HasAppearance ||
                    value != this.thumbHotTrackAppearanceHolder.Appearance)
                {
                    if (this.thumbHotTrackAppearanceHolder == null)
                    {
                        this.thumbHotTrackAppearanceHolder = new AppearanceHolder();
                        this.thumbHotTrackAppearanceHolder.SubObjectPropChanged += SubObjectPropChangeHandler;
                    }

                    this.thumbHotTrackAppearanceHolder.Appearance = value;

                    this.SafeResetElementBeingEditedCache();
                    this.RefreshCachedThumbSize();
                    this.NotifyPropChange(TrackBarPropertyIds.ThumbHotTrackAppearance);
                }
            }
        }

        /// <summary>
        /// Returns true if the component's ThumbHotTrackAppearance property has been set.
        /// </summary>
        /// <seealso cref="ThumbHotTrackAppearance"/>     
        public bool HasThumbHotTrackAppearance
        {
            get
            {
                if (this.thumbHotTrackAppearanceHolder != null)
                    return this.thumbHotTrackAppearanceHolder.HasAppearance;

                return false;
            }
        }

        /// <summary>
        /// Clears the contents the component's appearance.
        /// </summary>    
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetThumbHotTrackAppearance()
        {
            if (this.HasThumbHotTrackAppearance == false)
                return;

            this.thumbHotTrackAppearanceHolder.Reset();

            this.RefreshCachedThumbSize();
            this.NotifyPropChange(TrackBarPropertyIds.ThumbHotTrackAppearance);
        }

        /// <summary>
        /// Gets/sets the AppearanceBase for the component. 
        /// </summary>
        public AppearanceBase ThumbPressedAppearance
        {
            get
            {
                if (this.thumbPressedAppearanceHolder == null)
                {
                    this.thumbPressedAppearanceHolder = new AppearanceHolder();
                    this.thumbPressedAppearanceHolder.SubObjectPropChanged += SubObjectPropChangeHandler;
                }

                return this.thumbPressedAppearanceHolder.Appearance;
            }

            set
            {
                if (this.thumbPressedAppearanceHolder == null ||
                    false == this.thumbPressedAppearanceHolder.HasAppearance ||
                    value != this.thumbPressedAppearanceHolder.Appearance)
                {
                    if (this.thumbPressedAppearanceHolder == null)
                    {
                        this.thumbPressedAppearanceHolder = new AppearanceHolder();
                        this.thumbPressedAppearanceHolder.SubObjectPropChanged += SubObjectPropChangeHandler;
                    }

                    this.thumbPressedAppearanceHolder.Appearance = value;

                    this.SafeResetElementBeingEditedCache();
                    this.RefreshCachedThumbSize();
                    this.NotifyPropChange(TrackBarPropertyIds.ThumbPressedAppearance);
                }
            }
        }

        /// <summary>
        /// Returns true if the component's ThumbPressedAppearance property has been set.
        /// </summary>
        /// <seealso cref="ThumbPressedAppearance"/>     
        public bool HasThumbPressedAppearance
        {
            get
            {
                if (this.thumbPressedAppearanceHolder != null)
                    return this.thumbPressedAppearanceHolder.HasAppearance;

                return false;
            }
        }

        /// <summary>
        /// Clears the contents the component's appearance.
        /// </summary>    
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetThumbPressedAppearance()
        {
            if (this.HasThumbPressedAppearance == false)
                return;

            this.thumbPressedAppearanceHolder.Reset();

            this.RefreshCachedThumbSize();
            this.NotifyPropChange(TrackBarPropertyIds.ThumbPressedAppearance);
        }

        /// <summary>
        /// Returns/sets the position of the center of the thumb relative to the center of the track.
        /// </summary>
        public Point ThumbOffset
        {
            get { return this.thumbOffset; }
            set
            {
                if (this.thumbOffset != value)
                {
                    this.thumbOffset = value;

                    // Without an element there is nothing laid out, so only the notification is
                    // sent.
                    if (this.ElementBeingEdited != null)
                    {
                        this.SafeResetElementBeingEditedCache();
                        this.SafeDirtyElementBeingEditedChildElements();
                    }

                    this.NotifyPropChange(TrackBarPropertyIds.ThumbOffset);
                }
            }
        }

        /// <summary>
        /// Gets the size of the thumb that is displayed in the <see cref="TrackAreaUIElement"/>.
        /// </summary>
        public Size ThumbSizeResolved
        {
            get
            {
                // The first call forces one refresh, because the constructor's refresh runs before
                // any element exists and leaves the cache empty. The flag keeps that extra work
                // out of later calls.
                if (!this.haveCalculatedThumbSize)
                {
                    this.RefreshCachedThumbSize();
                    this.haveCalculatedThumbSize = true;
                }

                // An image-derived or explicit size beats every view-style default.
                if (this.cachedThumbImageSize != Size.Empty)
                {
                    return this.cachedThumbImageSize;
                }

                TrackBarViewStyle style = this.ViewStyleResolved;

                switch (style)
                {
                    case TrackBarViewStyle.Standard:
                        {
                            if (this.Orientation == Orientation.Horizontal)
                            {
                                // Standard style follows the operating system look. The Vista
                                // thumb is taller than the XP thumb (19 against 21 pixels across
                                // the track, with the same 11 along it).
                                if (Infragistics.Win.Utilities.IsVista)
                                {
                                    return DefaultVistaThumbSizeHorizontal;
                                }
                                else
                                {
                                    return DefaultXPThumbSizeHorizontal;
                                }
                            }
                            else
                            {
                                if (Infragistics.Win.Utilities.IsVista)
                                {
                                    return DefaultVistaThumbSizeVertical;
                                }
                                else
                                {
                                    return DefaultXPThumbSizeVertical;
                                }
                            }
                        }
                    case TrackBarViewStyle.Office2007:
                        {
                            if (this.Orientation == Orientation.Horizontal)
                            {
                                return DefaultOffice2007ThumbSizeHorizontal;
                            }
                            else
                            {
                                return DefaultOffice2007ThumbSizeVertical;
                            }
                        }
                    case TrackBarViewStyle.Vista:
                        {
                            if (this.Orientation == Orientation.Horizontal)
                            {
                                return DefaultVistaThumbSizeHorizontal;
                            }
                            else
                            {
                                return DefaultVistaThumbSizeVertical;
                            }
                        }
                    // Unrecognised styles fall back to the horizontal XP size even for a vertical
                    // track.
                    default:
                        {
                            return DefaultXPThumbSizeHorizontal;
                        }
                }
            }
        }

        /// <summary>
        /// Specifies the settings for the tickmarks corresponding to the track bar's <see cref="LargeChange"/>.
        /// </summary>
        public TickmarkSettings TickmarkSettingsMajor
        {
            get
            {
                if (this.majorTickmarkSettings == null)
                {
                    this.majorTickmarkSettings = new TickmarkSettings(this, TickmarkType.Major);

                    this.majorTickmarkSettings.SubObjectPropChanged += SubObjectPropChangeHandler;
                    this.majorTickmarkSettings.SubObjectDisposed += SubObjectDisposedHandler;
                }

                return this.majorTickmarkSettings;
            }
        }

		/// <summary>
		/// Returns true if the TickmarkSettingsMajor object has been created.
		/// </summary>
        public bool HasTickmarkSettingsMajor
        {
            get { return this.majorTickmarkSettings != null; }
        }

        /// <summary>
        /// Specifies the settings for the tickmarks corresponding to the track bar's <see cref="SmallChange"/>.
        /// </summary>
        public TickmarkSettings TickmarkSettingsMinor
        {
            get
            {
                if (this.minorTickmarkSettings == null)
                {
                    this.minorTickmarkSettings = new TickmarkSettings(this, TickmarkType.Minor);

                    this.minorTickmarkSettings.SubObjectPropChanged += SubObjectPropChangeHandler;
                    this.minorTickmarkSettings.SubObjectDisposed += SubObjectDisposedHandler;
                }

                return this.minorTickmarkSettings;
            }
        }

		/// <summary>
		/// Returns true if the TickmarkSettingsMinor object has been created.
		/// </summary>
        public bool HasTickmarkSettingsMinor
        {
            get { return this.minorTickmarkSettings != null; }
        }

        /// <summary>
        /// Gets/sets the AppearanceBase for the component. 
        /// </summary>
        public AppearanceBase TrackAppearance
        {
            get
            {
                if (this.trackAppearanceHolder == null)
                {
                    this.trackAppearanceHolder = new AppearanceHolder();
                    this.trackAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                return this.trackAppearanceHolder.Appearance;
            }

            set
            {
                if (this.trackAppearanceHolder == null ||
                    false == this.trackAppearanceHolder.HasAppearance ||
                    value != this.trackAppearanceHolder.Appearance)
                {
                    if (this.trackAppearanceHolder == null)
                    {
                        this.trackAppearanceHolder = new AppearanceHolder();
                        this.trackAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    }

                    this.trackAppearanceHolder.Appearance = value;

                    this.NotifyPropChange(TrackBarPropertyIds.TrackAppearance);
                }
            }
        }

        /// <summary>
        /// Returns true if the component's TrackAppearance property has been set.
        /// </summary>
        /// <seealso cref="TrackAppearance"/>     
        public bool HasTrackAppearance
        {
            get
            {
                if (this.trackAppearanceHolder != null)
                    return this.trackAppearanceHolder.HasAppearance;

                return false;
            }
        }

        /// <summary>
        /// Clears the contents of the component's TrackAppearance.
        /// </summary>    
        public void ResetTrackAppearance()
        {
            if (this.HasTrackAppearance == false)
                return;

            this.trackAppearanceHolder.Reset();
            this.NotifyPropChange(TrackBarPropertyIds.TrackAppearance);
        }

        /// <summary>
        /// Gets/sets how the track bar will respond if you click on the track.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// When you click on your mouse button while you are over the track portion of the track bar the track bar thumb sets itself to the track click position.  The exact behavior of how the thumb moves is determined by this property.
        /// </para>
        /// </remarks>
        public TrackClickAction TrackClickAction
        {
            get { return this.trackClickAction; }
            set
            {
                if (value == this.trackClickAction)
                    return;

                if (!Enum.IsDefined(typeof(TrackClickAction), value))
                    throw new InvalidEnumArgumentException("value", (int)value, typeof(TrackClickAction));

                this.trackClickAction = value;

                this.NotifyPropChange(TrackBarPropertyIds.TrackClickAction);
            }
        }

        /// <summary>
        /// Returns the resolved value that shows how the track bar will respond if you click on the track.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// When you click on your mouse button while you are over the track portion of the track bar the track bar thumb sets itself to the track click position.  The exact behavior of how the thumb moves is determined by this property.
        /// </para>
        /// <para class="body">
        /// Since the value of the <see cref="TrackClickAction"/> property depends on the view style, this property returns the resolved value based on the view style in use at the time of the call.
        /// </para>
        /// </remarks>
        /// <seealso cref="TrackBarViewStyle"/>
        /// <seealso cref="TrackClickAction"/>
        /// <seealso cref="TrackBarEditor.LargeChange"/>
        /// <seealso cref="TrackBarEditor.SmallChange"/>
        public TrackClickAction TrackClickActionResolved
        {
            get
            {
                // An explicit click action overrides the style. Default maps by style: Standard
                // uses large steps, Office2007 jumps to the click point, and Vista uses small
                // steps.
                if (this.trackClickAction != TrackClickAction.Default)
                    return this.trackClickAction;

                TrackBarViewStyle viewStyle = this.ViewStyleResolved;

                switch (viewStyle)
                {
                    case TrackBarViewStyle.Standard:
                        return TrackClickAction.UseLargeChange;
                    case TrackBarViewStyle.Office2007:
                        return TrackClickAction.SetValue;
                    case TrackBarViewStyle.Vista:
                        return TrackClickAction.UseSmallChange;
                    default:
                        return TrackClickAction.UseLargeChange;
                }
            }
        }

        /// <summary>
        /// Gets/sets the height in pixels of the track.
        /// </summary>
        public int TrackThickness
        {
            get { return this.trackThickness; }
            set
            {
                // No range check is made: -1 restores the default and any other value is used
                // as-is for the Standard style.
                if (this.trackThickness == value)
                    return;

                this.trackThickness = value;

                this.SafeResetElementBeingEditedCache();
                // Resolved thickness is cached by the style cache, which must be cleared or the
                // old value would persist.
                this.StylePropertyCache.ClearCachedPropertyValues();

                this.NotifyPropChange(TrackBarPropertyIds.TrackThickness);
            }
        }

        /// <summary>
        /// Returns the resolved thickness of the track in pixels.
        /// </summary>
        public int TrackThicknessResolved
        {
            get
            {
                // check the style's resolved thickness first
                TrackBarViewStyle viewStyle = this.ViewStyleResolved;

                // Office2007 and Vista use fixed track thicknesses of 2 and 4. Neither the
                // TrackThickness property nor app styling can change them; only Standard goes on
                // to resolve.
                switch (viewStyle)
                {
                    case TrackBarViewStyle.Standard:
                        break;
                    case TrackBarViewStyle.Office2007:
                        return 2;
                    case TrackBarViewStyle.Vista:
                        return 4;
                }

                // Standard with no local value (DefaultTrackThickness, -1) uses 4 pixels.
                int defaultVal = 4;

                int localVal = 
                    (this.trackThickness != DefaultTrackThickness) 
                    ? this.trackThickness 
                    : defaultVal;

                // Without an element there is no owner context for app styling, so the local or
                // default value is used directly.
                if (this.ElementBeingEdited == null)
                    return localVal;

                object resolvedAsObject;

                // The resolved value is cached per owner context. TrackThickness and ViewStyle
                // setters clear this cache, so a change takes effect on the next read.
                if (this.StylePropertyCache.GetCachedProperty(
                    this.ElementBeingEdited.Owner,
                    this.ElementBeingEdited.OwnerContext,
                    DefaultMaxValue,
                    out resolvedAsObject) == false)
                {
                        resolvedAsObject =
                            this.StylePropertyCache.CachePropertyValue(
                                this.ElementBeingEdited.Owner,
                                this.ElementBeingEdited.OwnerContext,
                                DefaultMaxValue,
                                localVal,
                                DefaultTrackThickness,
                                defaultVal);
                 }


                // The cache stores a boxed int, so this cast relies on CachePropertyValue
                // returning an Int32.
                return (int)resolvedAsObject;
            }
        }

        /// <summary>
        /// Returns/sets the different kind of view styles.
        /// </summary>
        public TrackBarViewStyle ViewStyle
        {
            get { return this.viewStyle; }
            set
            {
                if (this.viewStyle == value)
                    return;

                if (!Enum.IsDefined(typeof(TrackBarViewStyle), value))
                    throw new InvalidEnumArgumentException("value", (int)value, typeof(TrackBarViewStyle));

                this.viewStyle = value;
                // The thumb size depends on the style, so it is refreshed first.
                this.RefreshCachedThumbSize();

                this.SafeResetElementBeingEditedCache();
                this.StylePropertyCache.ClearCachedPropertyValues();

                this.NotifyPropChange(TrackBarPropertyIds.ViewStyle);
            }
        }

        /// <summary>
        /// Gets the resolved value that shows the resulting view style for track bar.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// This property returns the actual view style that is used to render the track bar.  For example, the user might have specified the ViewStyle that the track bar should use.  But this setting can be overridden if the <see cref="Infragistics.Win.AppStyling.StyleManager">StyleManager</see> has its AppStyleOn property set, if the <see cref="Infragistics.Win.AppStyling.StyleManager">StyleManager</see> also has StyleSet set, if the <see cref="Infragistics.Win.AppStyling.StyleSet.StyleSheet">Style Set's Style Sheet</see> is set appropriately, and if the track bar's MethodOverrideStyle property is <see cref="Infragistics.Win.UltraWinEditors.TrackBarViewStyle.Default"/>.
        /// </para>
        /// </remarks>
        public TrackBarViewStyle ViewStyleResolved
        {
            get
            {
                TrackBarViewStyle resolvedValue;
                // App styling may supply the view style directly through the TrackBarEditor role
                // property.
                object resolvedAsObject = 
                    this.componentRole != null 
                    ? this.componentRole.GetProperty("TrackBarEditor", TrackBarEditor.AppStyleViewStyle)
                    : null;

                // With a role but no explicit style, an Office2007 application view style forces
                // Office2007 and bypasses the local property entirely. Otherwise Default marks the
                // styled value as unset for the resolution below.
                if (resolvedAsObject == null && componentRole != null)
                {
                    AppStyling.ViewStyle viewStyle = this.componentRole.ViewStyle;

                    if (viewStyle == AppStyling.ViewStyle.Office2007)
                        return TrackBarViewStyle.Office2007;

                    resolvedAsObject = TrackBarViewStyle.Default;
                }

                TrackBarViewStyle localValue = this.ViewStyle;

                // Without a role, only the control's own setting is considered.
                ResolutionOrder resolutionOrder = this.componentRole == null ? ResolutionOrder.ControlOnly : this.componentRole.ResolutionOrder;


                // A local Default falls back to Standard, so the method never returns Default.
                TrackBarViewStyle defaultValue = (localValue == TrackBarViewStyle.Default) ? DefaultViewStyle : localValue;

                resolvedValue =  (TrackBarViewStyle)StyleUtilities.CalculateResolvedValue(
                    resolutionOrder,
                    resolvedAsObject,
                    localValue,
                    TrackBarViewStyle.Default,
                    defaultValue);

                return resolvedValue;
            }
        }
        #endregion // Properties

		#region EmbeddableUIElementCacheVersion methods

		private void BumpEmbeddableElementCacheVersion()
		{
			// Wraps to int.MinValue instead of overflowing. A cache built under any version is
			// still invalidated, because the new number differs from every recent one. The field
			// also starts at int.MinValue.
			if ( this.embeddableElementCacheVersion < int.MaxValue )
				this.embeddableElementCacheVersion++;
			else
				this.embeddableElementCacheVersion = int.MinValue;
		}

		#endregion //EmbeddableUIElementCacheVersion methods	
    
		#region Methods

		#region Private/Internal Methods

        /// <summary>
        /// This returns how far content reaches below or right of the track centre line. It is the
        /// largest of the major, midpoint and minor tickmark extents, considering only visible
        /// tickmarks.
        /// </summary>
        internal int GetLargestLowerTickmarkExtent()
        {
            int largestExtent = 0;

            bool tickmarkOnRight;
            int tickmarkExtent = 0;

            int trackThickness = this.TrackThicknessResolved;
            // The track is split into two halves whose sum is the full thickness. The lower side
            // takes the larger half, so an odd thickness of 5 gives 2 above and 3 below. The
            // "quarter" variable actually holds that lower half.
            int trackHalfThickness = trackThickness / 2;
            int trackQuarterThickness = trackThickness - trackHalfThickness;

            // major tickmarks
            if (this.TickmarkSettingsMajor.VisibleResolved == true)
            {
                TickmarkLocation resolvedLocation = this.TickmarkSettingsMajor.LocationResolved;

                tickmarkOnRight =
                    resolvedLocation == TickmarkLocation.BottomOrRight ||
                    resolvedLocation == TickmarkLocation.Both;

                tickmarkExtent = this.TickmarkSettingsMajor.ExtentResolved;

                // Centred tickmarks straddle the line. The lower side gets the rounded-up half, so
                // an extent of 7 gives 4 below and 3 above.
                if (resolvedLocation == TickmarkLocation.Center)
                {
                    int halfTickmarkExtent = tickmarkExtent / 2;
                    largestExtent = Math.Max(largestExtent, tickmarkExtent - halfTickmarkExtent);
                }
                else
                {
                    // A tickmark beside the track reaches its extent plus its gap from the track,
                    // plus the lower half of the track. Example: extent 4, offset 2 and thickness
                    // 5 give 4 + 2 + 3 = 9.
                    int offset = tickmarkExtent + this.TickmarkSettingsMajor.TrackOffset;

                    // TopOrLeft tickmarks add nothing below; only BottomOrRight or Both count on
                    // this side.
                    if (tickmarkOnRight == true)
                        largestExtent = Math.Max(largestExtent, offset + trackQuarterThickness);
                }
            }

            // midpoint tickmarks
            if ( this.MidpointSettings.VisibleResolved == true )
            {
                TickmarkLocation resolvedLocation = this.MidpointSettings.LocationResolved;

                tickmarkOnRight =
                    resolvedLocation == TickmarkLocation.BottomOrRight ||
                    resolvedLocation == TickmarkLocation.Both;

                tickmarkExtent = this.MidpointSettings.ExtentResolved;

                if (resolvedLocation == TickmarkLocation.Center)
                {
                    int halfTickmarkExtent = tickmarkExtent / 2;
                    largestExtent = Math.Max(largestExtent, tickmarkExtent - halfTickmarkExtent);
                }
                else
                {
                    int offset = tickmarkExtent + this.MidpointSettings.TrackOffset;

                    if (tickmarkOnRight == true)
                        largestExtent = Math.Max(largestExtent, offset + trackQuarterThickness);
                }
            }

            // minor tickmarks
            if (this.TickmarkSettingsMinor.VisibleResolved == true)
            {
                TickmarkLocation resolvedLocation = this.TickmarkSettingsMinor.LocationResolved;

                tickmarkOnRight =
                    resolvedLocation == TickmarkLocation.BottomOrRight ||
                    resolvedLocation == TickmarkLocation.Both;

                tickmarkExtent = this.TickmarkSettingsMinor.ExtentResolved;

                if (resolvedLocation == TickmarkLocation.Center)
                {
                    int halfTickmarkExtent = tickmarkExtent / 2;
                    largestExtent = Math.Max(largestExtent, tickmarkExtent - halfTickmarkExtent);
                }
                else
                {
                    int offset = tickmarkExtent + this.TickmarkSettingsMinor.TrackOffset;

                    if (tickmarkOnRight == true)
                        largestExtent = Math.Max(largestExtent, offset + trackQuarterThickness);
                }
            }

            return largestExtent;
        }

        internal int GetLargestUpperTickmarkExtent()
        {
            TickmarkType dummy;
            return GetLargestUpperTickmarkExtent(out dummy);
        }

        /// <summary>
        /// This is the upper-side counterpart of GetLargestLowerTickmarkExtent. It also reports
        /// which tickmark kind produced the largest extent.
        /// </summary>
        internal int GetLargestUpperTickmarkExtent(out TickmarkType largestType)
        {
            int largestExtent = 0;

            bool tickmarkOnLeft;
            int tickmarkExtent = 0;

            int trackThickness = this.TrackThicknessResolved;
            int trackHalfThickness = trackThickness / 2;

            // Major is reported when nothing is visible or nothing exceeds zero. Later kinds
            // replace it only with a strictly larger extent, so ties keep the earlier kind (major,
            // then midpoint, then minor).
            largestType = TickmarkType.Major;

            // major tickmarks
            if ( this.TickmarkSettingsMajor.VisibleResolved == true )
            {
                TickmarkLocation resolvedLocation = this.TickmarkSettingsMajor.LocationResolved;

                tickmarkOnLeft =
                    resolvedLocation == TickmarkLocation.TopOrLeft ||
                    resolvedLocation == TickmarkLocation.Both;

                tickmarkExtent = this.TickmarkSettingsMajor.ExtentResolved;

                if (resolvedLocation == TickmarkLocation.Center)
                {
                    // The upper side gets the rounded-down half of a centred tickmark. With the
                    // lower side's rounded-up half, the two add up to the full extent.
                    int halfTickmarkExtent = tickmarkExtent / 2;

                    if (halfTickmarkExtent > largestExtent)
                    {
                        largestExtent = halfTickmarkExtent;
                        largestType = TickmarkType.Major;
                    }
                }
                else
                {
                    if (tickmarkOnLeft == true)
                    {
                        // The upper side adds the rounded-down half of the track, matching the
                        // split used on the lower side. Example: extent 4, offset 2 and thickness
                        // 5 give 4 + 2 + 2 = 8.
                        int offset = tickmarkExtent + this.TickmarkSettingsMajor.TrackOffset + trackHalfThickness;

                        if (offset > largestExtent)
                        {
                            largestExtent = offset;
                            largestType = TickmarkType.Major;
                        }
                    }
                }
            }

            // midpoint tickmarks
            if (this.MidpointSettings.VisibleResolved == true)
            {
                TickmarkLocation resolvedLocation = this.MidpointSettings.LocationResolved;

                tickmarkOnLeft =
                    resolvedLocation == TickmarkLocation.TopOrLeft ||
                    resolvedLocation == TickmarkLocation.Both;

                tickmarkExtent = this.MidpointSettings.ExtentResolved;

                if (resolvedLocation == TickmarkLocation.Center)
                {
                    int halfTickmarkExtent = tickmarkExtent / 2;

                    if (halfTickmarkExtent > largestExtent)
                    {
                        largestExtent = halfTickmarkExtent;
                        largestType = TickmarkType.Midpoint;
                    }
                }
                else
                {
                    if (tickmarkOnLeft == true)
                    {
                        int offset = tickmarkExtent + this.MidpointSettings.TrackOffset + trackHalfThickness;

                        if (offset > largestExtent)
                        {
                            largestExtent = offset;
                            largestType = TickmarkType.Midpoint;
                        }
                    }
                }
            }

            // minor tickmarks
            if (this.TickmarkSettingsMinor.VisibleResolved == true)
            {
                TickmarkLocation resolvedLocation = this.TickmarkSettingsMinor.LocationResolved;

                tickmarkOnLeft =
                    resolvedLocation == TickmarkLocation.TopOrLeft ||
                    resolvedLocation == TickmarkLocation.Both;

                tickmarkExtent = this.TickmarkSettingsMinor.ExtentResolved;

                if (resolvedLocation == TickmarkLocation.Center)
                {
                    int halfTickmarkExtent = tickmarkExtent / 2;

                    if (halfTickmarkExtent > largestExtent)
                    {
                        largestExtent = halfTickmarkExtent;
                        largestType = TickmarkType.Minor;
                    }
                }
                else
                {
                    if (tickmarkOnLeft == true)
                    {
                        int offset = tickmarkExtent + this.TickmarkSettingsMinor.TrackOffset + trackHalfThickness;

                        if (offset > largestExtent)
                        {
                            largestExtent = offset;
                            largestType = TickmarkType.Minor;
                        }
                    }
                }
            }

            return largestExtent;
        }

        /// <summary>
        /// This returns how far the thumb reaches below or right of the track centre. It measures
        /// across the track: Height when horizontal, Width when vertical.
        /// </summary>
        internal int GetLowerThumbExtent()
        {
            int thumbExtent, thumbOffsetExtent;

            Size thumbSize;

            if (this.Orientation == Orientation.Horizontal)
            {
                thumbSize = this.ThumbSizeResolved;
                thumbExtent = thumbSize.Height;

                Point thumbOffset = this.ThumbOffset;
                thumbOffsetExtent = thumbOffset.Y;
            }
            else
            {
                thumbSize = this.ThumbSizeResolved;
                thumbExtent = thumbSize.Width;

                Point thumbOffset = this.ThumbOffset;
                thumbOffsetExtent = thumbOffset.X;
            }

            int thumbHalfExtent = thumbExtent / 2;
            // The lower side takes the rounded-up half of the thumb, so a thumb 21 high gives 11
            // below and 10 above.
            int thumbRemainingExtent = thumbExtent - thumbHalfExtent;
            int totalExtent;

            // A negative offset moves the thumb up or left and shrinks this side. It is floored at
            // 0, so a large offset never makes the extent negative. Example: 11 below with offset
            // -4 gives 7.
            if (thumbOffsetExtent < 0)
            {
                totalExtent = Math.Max(thumbRemainingExtent + thumbOffsetExtent, 0);
            }
            else if (thumbOffsetExtent > 0)
            {
                // A positive offset pushes the thumb further down or right by exactly that amount.
                totalExtent = thumbRemainingExtent + thumbOffsetExtent;
            }
            else
            {
                totalExtent = thumbRemainingExtent;
            }


            return totalExtent;
        }

        /// <summary>
        /// This is the upper counterpart of GetLowerThumbExtent. It uses the rounded-down half, and
        /// the offset's effect is reversed: a negative offset grows this side and a positive one
        /// shrinks it to no less than 0.
        /// </summary>
        internal int GetUpperThumbExtent()
        {
            int thumbExtent, thumbOffsetExtent;

            Size thumbSize;

            if (this.Orientation == Orientation.Horizontal)
            {
                thumbSize = this.ThumbSizeResolved;
                thumbExtent = thumbSize.Height;

                Point thumbOffset = this.ThumbOffset;
                thumbOffsetExtent = thumbOffset.Y;
            }
            else
            {
                thumbSize = this.ThumbSizeResolved;
                thumbExtent = thumbSize.Width;

                Point thumbOffset = this.ThumbOffset;
                thumbOffsetExtent = thumbOffset.X;
            }

            int thumbHalfExtent = thumbExtent / 2;
            int totalExtent;

            if (thumbOffsetExtent < 0)
            {
                // The offset is negative here, so subtracting it grows the upper side. Example:
                // half 10 with offset -4 gives 14.
                totalExtent = thumbHalfExtent - thumbOffsetExtent;
            }
            else if (thumbOffsetExtent > 0)
            {
                totalExtent = Math.Max(thumbHalfExtent - thumbOffsetExtent, 0);
            }
            else
            {
                totalExtent = thumbHalfExtent;
            }

            return totalExtent;
        }

		internal void FireValueObjectChanging(TrackBarValueChangingEventArgs e)
		{
			if (this.ValueObjectChanging != null)
				this.ValueObjectChanging(this, e);
		}

		internal bool IsValueInValidRange(int value)
		{
			return (value >= this.MinValue && value <= this.MaxValue);
		}

        private void OnSubObjectDisposed(SubObjectBase subObject)
        {
            if (this.HasTickmarkSettingsMajor && subObject == this.majorTickmarkSettings)
            {
                this.majorTickmarkSettings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                this.majorTickmarkSettings.SubObjectDisposed -= this.SubObjectDisposedHandler;
                this.majorTickmarkSettings = null;

                // Change notifications are sent only when the sub-object goes away on its own.
                // During editor disposal they are skipped.
                if (this.Disposed == false)
                    this.NotifyPropChange(TrackBarPropertyIds.TickmarkSettingsMajor);
            }
            else if (this.HasTickmarkSettingsMinor && subObject == this.minorTickmarkSettings)
            {
                this.minorTickmarkSettings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                this.minorTickmarkSettings.SubObjectDisposed -= this.SubObjectDisposedHandler;
                this.minorTickmarkSettings = null;

                if (this.Disposed == false)
                    this.NotifyPropChange(TrackBarPropertyIds.TickmarkSettingsMinor);
            }
            else if (this.HasButtonSettings && subObject == this.buttonSettings)
            {
                this.buttonSettings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                this.buttonSettings.SubObjectDisposed -= this.SubObjectDisposedHandler;
                this.buttonSettings = null;

                if (this.Disposed == false)
                    this.NotifyPropChange(TrackBarPropertyIds.ButtonSettings);
            }
            else
            {
                if ( this.HasMidpointSettings && subObject == this.midpointSettings )
                {
                    this.midpointSettings.SubObjectDisposed -= this.SubObjectDisposedHandler;
                    this.midpointSettings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                    this.midpointSettings = null;

                    if (this.Disposed == false)
                        this.NotifyPropChange(TrackBarPropertyIds.MidpointSettings);   
                }
            }
        }

        /// <summary>
        /// The cached size is the largest width and height among the thumb images for the normal,
        /// hot-tracked and pressed states. Swapping images between states therefore never changes
        /// the layout. Example: a 10x20 normal image and a 14x16 pressed image give 14x20.
        /// </summary>
        internal void RefreshCachedThumbSize()
        {
            // First prefer thumb size property
            if (!this.thumbSize.IsEmpty)
            {
                this.cachedThumbImageSize = this.thumbSize;
                return;
            }

            // Without an element there is no owner or role to resolve appearances against. In that
            // case the previous cached size is kept as it was.
            if (this.ElementBeingEdited == null)
                return;

            string componentRole;

            // Horizontal and vertical thumbs use different style roles, so they can carry
            // different images.
            if (this.orientation == Orientation.Horizontal)
                componentRole = "TrackBarThumbHorizontal";
            else
                componentRole = "TrackBarThumbVertical";

            UIRole role = null;
            ComponentRole compRole = this.ElementBeingEdited.GetComponentRole();
            if (compRole != null)
                role = compRole.GetRole(componentRole);

            // get image size of the thumb image

            Size thumbImageSize = Size.Empty;
            
            AppearanceData appData = new AppearanceData();
            

            AppearancePropFlags flags = AppearancePropFlags.Image;
            TrackBarEmbeddableUIElement element = (TrackBarEmbeddableUIElement)this.ElementBeingEdited;
            // Only the Image flag is requested, so no other appearance properties are resolved
            // here.
            element.ResolveThumbAppearance(ref appData, ref flags, default(UIElementButtonState), role);

            Image image = appData.GetImage(null);
            if (image != null)
                thumbImageSize = image.Size;

            // The image is cleared so the next resolve can fill it. The resolve only sets
            // properties that are still unset in the data and flags.
            appData.Image = null;
            // reset all appearances
            appData = new AppearanceData();

            // The flags must be reset before each resolve, because resolving clears the bits it
            // satisfies.
            flags = AppearancePropFlags.Image;

            // Get mouse over image
           element.ResolveThumbAppearance(ref appData, ref flags, UIElementButtonState.MouseOver, role);

            image = appData.GetImage(null);
            if (image != null)
            {
                thumbImageSize.Width = Math.Max(image.Width, thumbImageSize.Width);
                thumbImageSize.Height = Math.Max(image.Height, thumbImageSize.Height);
            }

            appData.Image = null; 
            // Get mouseover/pressed image
            flags = AppearancePropFlags.Image;

            element.ResolveThumbAppearance(ref appData, ref flags, UIElementButtonState.MouseDownAndOver, role);

            image = appData.GetImage(null);
            if (image != null)
            {
                thumbImageSize.Width = Math.Max(image.Width, thumbImageSize.Width);
                thumbImageSize.Height = Math.Max(image.Height, thumbImageSize.Height);
            }

            // An empty result means no image was found. ThumbSizeResolved then falls back to the
            // fixed per-style sizes.
            this.cachedThumbImageSize = thumbImageSize;
        }

        /// <summary>
        /// Element caches are not cleared directly. They are invalidated by bumping the version
        /// number that elements compare against EmbeddableElementCacheVersion.
        /// </summary>
        private void SafeResetElementBeingEditedCache()
        {
            this.BumpEmbeddableElementCacheVersion();
        }

        private void SafeDirtyElementBeingEditedChildElements(bool invalidate = true)
        {
            EmbeddableUIElementBase element = this.ElementBeingEdited;

            if (element != null)
                element.DirtyChildElements(invalidate);
        }

        internal bool SetEditorValueWithEvents(object value, TrackBarActionSource source)
        {
            return this.SetEditorValueWithEvents(value, source, false);
        }

		internal bool SetEditorValueWithEvents(object value, TrackBarActionSource source, bool shouldConvert)
		{
            // Values coming from the owner, such as through the Value setter, pass through the
            // data filter first. This way the Int32 type and range checks below see the
            // editor-side value. This requires ElementBeingEdited to be non-null.
            if ( shouldConvert )
                value = this.GetDataFilteredDestinationValue(value, ConversionDirection.OwnerToEditor, this.ElementBeingEdited.Owner, this.ElementBeingEdited.OwnerContext);

			// Null and DBNull skip validation and are accepted as the "no value" state. Anything
			// else must be a boxed Int32 within [MinValue, MaxValue], or an exception is thrown.
			if (value != null && false == DBNull.Value.Equals(value) )
			{
				if (typeof(Int32) != value.GetType() )
					throw new ArgumentException(SR.GetString("LE_ArgumentException_TrackBar_ValueObject"));

				if ( this.IsValueInValidRange((Int32)value) == false )
					throw new ArgumentOutOfRangeException( "Value", SR.GetString( "LE_ArgumentOutOfRangeException_107" ) );
			}

			// An unchanged value returns false before the changing event. Handlers therefore only
			// ever see real changes.
			if (EmbeddableEditorBase.AreValuesEqual(this.baseValue, value))
				return false;
			
			TrackBarValueChangingEventArgs e = new TrackBarValueChangingEventArgs(value, this.EditorValue, source);

			this.FireValueObjectChanging(e);

            // A ValueObjectChanging handler may replace the value. Its NewValue is stored as-is,
            // without the type and range checks applied above.
            value = e.NewValue;

			// SetEditorValueInternal does the store, dirties the child elements and raises
			// ValueChanged. It repeats the equality check, so a handler that restores the old
			// value raises nothing.
			this.SetEditorValueInternal(value);

			return true;
		}

		private bool IsValidValue(object value, ref string errorMsg)
		{
			// This assumes an element is being edited. The public callers reach it only in edit
			// mode or through the constraint check.
			EmbeddableEditorOwnerBase owner = this.ElementBeingEdited.Owner;

			if (owner != null)
			{
				object ownerContext = this.ElementBeingEdited.OwnerContext;
				ValueConstraint valueConstraint = owner.GetConstraints(ownerContext);

				if (valueConstraint != null)
				{
					Type serverType = typeof(Int32);

					ValidateAsType validateAs = ValueConstraint.GetValidateAsTypeFromType(serverType);

					// Constraints are evaluated only when the owner declares some or when Int32
					// maps to a validation type. Otherwise any value passes.
					Boolean needToCkeckConstraints = valueConstraint.HasAnyConstraints || (validateAs != default(ValidateAsType));

					if (needToCkeckConstraints)
					{
						string formatString;
						IFormatProvider formatProvider;
						owner.GetFormatInfo(ownerContext, out formatString, out formatProvider);

						// This validates the editor's current value, not the value argument.
						// Callers on both paths pass values derived from that same editor value.
						return valueConstraint.Validate(this.EditorValue, serverType, ValueConstraintFlags.All, formatProvider, formatString, out errorMsg);
					}
				}
			}

			return true;
		}
        #endregion Private/Internal Methods

		/// <summary>
		/// Returns the preferred thickness of the track bar; i.e. the minimum amount of width necessary to display the bar and it's default settings.
		/// </summary>
		/// <remarks>
		/// <p class="body">This method is useful when you need to display a TrackBarEditor without scrollbars or clipping and you are not sure how thick a bar needs to be. Orientation of bar is taken into account when calculating the preferred thickness. Preferred Thickness is calculated using extent of thumb, tickmarks and control padding.</p>
		/// </remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public int CalculatePreferredThickness()
		{
			bool isHorizontal = this.Orientation == Orientation.Horizontal;

			// We need to take track thickness in to account. Since TrackBar is placed in Center of element rectangle, we will do rounding in TrackBar's direction.
			int trackThickness = this.TrackThicknessResolved;
			int trackThicknessRoundedFloor = trackThickness / 2;
			int trackThicknessRoundedCeiling = trackThickness - trackThicknessRoundedFloor;
			
			int tickExtentPositive = trackThicknessRoundedFloor;
			int tickExtentNegative = trackThicknessRoundedCeiling;

			// Visible buttons lie on the track centre line, so each contributes half its
			// cross-track size to each side. The rounded-up half goes to the upper side here,
			// opposite to the thumb and tickmark rounding.
			if (this.ButtonSettings.ShowIncrementButtonsResolved || this.ButtonSettings.ShowMinMaxButtonsResolved)
			{
				if (isHorizontal)
				{
					Size buttonSize = this.ButtonSettings.ButtonSizeResolved;
					int buttonHeight = buttonSize.Height;
					int buttonHeightHalf = buttonHeight / 2;

					tickExtentPositive = Math.Max(tickExtentPositive, (buttonHeight - buttonHeightHalf));
					tickExtentNegative = Math.Max(tickExtentNegative, buttonHeightHalf);
				}
				else
				{
					Size buttonSize = this.ButtonSettings.ButtonSizeResolved;
					int buttonWidth = buttonSize.Width;
					int buttonWidthHalf = buttonWidth / 2;

					tickExtentPositive = Math.Max(tickExtentPositive, (buttonWidth - buttonWidthHalf));
					tickExtentNegative = Math.Max(tickExtentNegative, buttonWidthHalf);
				}
			}

			// Take thumb extent in to account
			tickExtentNegative = Math.Max(this.GetLowerThumbExtent(), tickExtentNegative);
			tickExtentPositive = Math.Max(this.GetUpperThumbExtent(), tickExtentPositive);

			// Take tickmarks in to account
			tickExtentNegative = Math.Max(this.GetLargestLowerTickmarkExtent(), tickExtentNegative);
			// The upper tickmark extent already includes its own half-track term, so the sides
			// never add thickness twice.
			tickExtentPositive = Math.Max(this.GetLargestUpperTickmarkExtent(), tickExtentPositive);

			// Take Padding of control in to account. Padding is doubled because of the two sides of extents.
			Size padding = Size.Empty;
			// Without an element there is no owner padding or zoom, and the result is unpadded at
			// 100 percent.
			UltraControlBase ultraControl = null;
			if (this.ElementBeingEdited != null)
			{
				this.ElementBeingEdited.Owner.GetPadding(this.ElementBeingEdited.OwnerContext, out padding);
				ultraControl = this.ElementBeingEdited.Owner.GetControl(this.ElementBeingEdited.OwnerContext) as UltraControlBase;
			}
            
			// Padding is counted on both sides of the cross-track direction. Example: a horizontal
			// bar with 3 pixels of vertical padding adds 6.
			int extentPadding = isHorizontal ? 2 * padding.Height : 2 * padding.Width;

			// Example: a lower extent of 11, an upper extent of 10 and padding of 6 give 27. A
			// zoom factor of 1.5 then rounds that to 41.
			int largestExtent = tickExtentNegative + tickExtentPositive + extentPadding;

			if (ultraControl != null)
				largestExtent = (int)Math.Round(largestExtent * ultraControl.ZoomFactor);

			return largestExtent;
		}

        /// <summary>
        /// A programmatic method of executing a TrackBar action as specified by the <see cref="TrackBarAction"/> enumerator.
        /// </summary>
        /// <param name="actionCode">The action requested.</param>
        /// <returns>True if the action code is valid and the action was not cancelled by the user.</returns>        
        public bool PerformAction(TrackBarAction actionCode)
        {
            return this.PerformAction(actionCode, false, false);
        }

        /// <summary>
        /// A programmatic method of executing a TrackBar action as specified by the <see cref="TrackBarAction"/> enumerator.
        /// </summary>
        /// <param name="actionCode">The action requested</param>
        /// <param name="shift">True if you want to treat the action as if the shift key were pressed</param>
        /// <param name="control">True if you want to treat the action as if the control key were pressed</param>
        /// <returns>True if the action code is valid and the action was not cancelled by the user.</returns>        
        public bool PerformAction(TrackBarAction actionCode, bool shift, bool control)
        {
            return this.PerformAction(actionCode, shift, control, TrackBarActionSource.Manual);
        }

        internal bool PerformAction(TrackBarAction actionCode, TrackBarActionSource source)
        {
            return this.PerformAction(actionCode, false, false, source);
        }

        internal bool PerformAction(TrackBarAction actionCode, bool shift, bool control, TrackBarActionSource source)
        {
            // Each action is filtered by the mapping table against the current state bits, such as
            // ThumbDrag or NullValue. A disallowed action returns false before any value is
            // computed.
            if (this.KeyActionMappings.IsActionAllowed(actionCode, (int)this.CurrentState) == false)
                return false;

            // Min and max are read once, so every branch clamps against the same range. Both come
            // from the element being edited, or from the defaults 0 and 10 when nothing is being
            // edited.
            int minValue = this.MinValue;
            int maxValue = this.MaxValue;

            switch (actionCode)
            {
                case TrackBarAction.First:
                    return this.SetEditorValueWithEvents(minValue, source);
                    
                case TrackBarAction.Last:
                    return this.SetEditorValueWithEvents(maxValue, source);
                
                case TrackBarAction.SmallIncrement:
                case TrackBarAction.LargeIncrement:
                    {
                        int newVal;

                        // A null or DBNull value has no position to step from. An increment jumps
                        // straight to max and a decrement straight to min.
                        if (this.baseValue == null || this.baseValue == DBNull.Value)
                            // how does one increment a null value?
                            newVal = maxValue;
                        else if ((int)this.baseValue < minValue || (int)this.baseValue > maxValue)
                            newVal = minValue;
                        else if ((int)this.baseValue == maxValue)
                            newVal = maxValue;
                        else 
                        {
                            // going to assume that we won't wrap around (integer overflow)
                            int calledVal = (int)this.baseValue + (actionCode == TrackBarAction.LargeIncrement ? this.LargeChange : this.SmallChange);
                            // The value is below max here, so a smaller sum means the addition
                            // overflowed past Int32.MaxValue. In that case the result is pinned to
                            // max instead of wrapping to a negative number. Example: value 8, max
                            // 10, LargeChange 5 gives 13, clamped to 10.
                            newVal = calledVal >= (int)this.baseValue ? Math.Min(calledVal, maxValue) : maxValue;
                        }

                        return this.SetEditorValueWithEvents(newVal, source);
                    }

                case TrackBarAction.SmallDecrement:
                case TrackBarAction.LargeDecrement:
                    {
                        int newVal;

                        if ( this.baseValue == null || this.baseValue == DBNull.Value )
                            newVal = minValue;
                        else if ((int)this.baseValue < minValue || (int)this.baseValue > maxValue)
                            // out of range values are wrapped
                            newVal = maxValue;
                        else if ((int)this.baseValue == minValue)
                            newVal = minValue;
                        else 
                        {
                            // going to assume that we won't wrap around (integer overflow)
                            int calledVal = (int)this.baseValue - (actionCode == TrackBarAction.LargeDecrement ? this.LargeChange : this.SmallChange);
                            // This mirrors the increment case. A difference larger than the value
                            // means the subtraction overflowed below Int32.MinValue, so the result
                            // is pinned to min. Example: value 3, min 0, LargeChange 5 gives -2,
                            // clamped to 0.
                            newVal = calledVal <= (int)this.baseValue ? Math.Max(calledVal, minValue) : minValue;
                        }

                        return this.SetEditorValueWithEvents(newVal, source);
                    }

                // Action codes not listed here change nothing and report false.
                default:
                    return false;
            }
        }

        /// <summary>
        /// Indicates if the editor can edit the specified type.
        /// </summary>        
        /// <param name="type">Type to evaluate.</param>
        /// <returns>Returns true if the editor can edit the specified type.</returns>
        public override bool CanEditType(Type type)
        {
            // If we have a data filter, then it is 
            // responsible for the type conversion.
            //
            if (this.DataFilter != null)
                return true;

            if (type == typeof(Int32))
                return true;

            if (type != null)
            {
                // Any type whose converter can produce an Int32 counts as editable.
                TypeConverter converter = System.ComponentModel.TypeDescriptor.GetConverter(type);
                
                if (converter != null && converter.CanConvertTo(typeof(Int32)))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Determines if the editor object can get focus on a key, usually Tab or Shift-Tab.
        /// </summary>
        /// <remarks>
        /// This method is typically called when the user is traversing elements, and keeps track if an element can get focus or not when traversing elements.
        /// </remarks>
        /// <seealso cref="EnterEditMode"/>
        /// <seealso cref="ExitEditMode"/>
        /// <seealso cref="IsInEditMode"/>
        /// <seealso cref="Focus"/>
        /// <seealso cref="Focused"/>
        /// <seealso cref="IsInputKey"/>
        public override bool CanFocus
        {
            get
            {
                // The editor never takes focus; keys reach it through the owner via
                // OnOwnerKeyDown.
                return false;
            }
        }

        /// <summary>
        /// Returns true if the embeddable editor can render the specified type.
        /// </summary>
        /// <param name="type">Type to evaluate.</param>
        /// <returns>Returns true if the editor can edit the specified type.</returns>
        public override bool CanRenderType(Type type)
        {
            return this.CanEditType(type);
        }

        /// <summary>
        /// Creates a clone of this TrackBarEditor object.
        /// </summary>
        /// <param name="defaultOwner">The owner object of the TrackBarEditor.</param>
        /// <returns>Returns the cloned TrackBarEditor object.</returns>
        public override EmbeddableEditorBase Clone(EmbeddableEditorOwnerBase defaultOwner)
        {
            TrackBarEditor cloned = new TrackBarEditor(defaultOwner);

            cloned.InitializeFrom(this);

            return cloned;
        }

        /// <summary>
        /// Creates an accessibility instance for this element.
        /// </summary>
        /// <param name="parent">Parent of the element accessibility instance.</param>
        /// <param name="owner">Editor owner the editor is used on.</param>
        /// <param name="ownerContext">Context of Editor owner the editor is used on.</param>
        /// <returns>Returns AccessibleObject for this element.</returns>
        public override AccessibleObject CreateAccessibilityInstance(AccessibleObject parent, EmbeddableEditorOwnerBase owner, object ownerContext)
        {
            return new TrackBarEditorAccessibleObject(parent, this, owner, ownerContext).AccessibleObject;
        }

        /// <summary>
        /// Returns the current editor text when the editor is in edit mode.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// <b>EnterEditMode</b> can be called to put the editor in edit mode. When in edit mode, you should examine this property to see the most current text in the editor. This property returns the current text being edited within the embeddable editor.
        /// </p>
        /// </remarks>
        public override string CurrentEditText
        {
            get
            {
                if (this.IsInEditMode == false)
                    throw new ArgumentException(SR.GetString("LE_ArgumentException_15"));

                EmbeddableUIElementBase element = this.ElementBeingEdited;

                return DataValueToText( this.EditorValue, element.Owner, element.OwnerContext );
            }
        }

        internal override bool EditorToOwnerValueSatisfiesConstraints(object convertedVal, out string errorMsg, EmbeddableEditorOwnerBase owner, object ownerContext)
        {
            // This starts from a fresh empty string that validation can overwrite through ref.
            errorMsg = (string)string.Empty.Clone();
            return this.IsValidValue(convertedVal, ref errorMsg);
        }

        /// <summary>
        /// Returns the type of values the editor can edit natively.
        /// </summary>
		/// <remarks>
		/// <p class="body">This property returns the type of data value that the user can edit. If the Owner object in association with an editor has a DataType property, then you can specify Int32. Then the Owner object can work with either Int32, Object or String values.</p></remarks>
        public override Type ExpectedType
        {
            get { return typeof(Int32); }
        }

        /// <summary>
        /// Attempts to give focus to the editor object.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// This editor does not take focus, so this method always returns false.
        /// </para>
        /// </remarks>
        /// <seealso cref="CanFocus"/>
        /// <seealso cref="EnterEditMode"/>
        /// <seealso cref="Focused"/>
        /// <seealso cref="IsInEditMode"/>
        public override bool Focus()
        {
            return false;
        }

        /// <summary>
        /// Determines whether or not the control associated with this control's element has focus.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// This editor does not take focus, so this property always returns false.
        /// </para>
        /// </remarks>
        /// <seealso cref="CanFocus"/>
        /// <seealso cref="EnterEditMode"/>
        /// <seealso cref="ExitEditMode"/>
        /// <seealso cref="IsInEditMode"/>
        /// <seealso cref="Focus"/>
        public override bool Focused
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the editor value in the native Int32 representation.
        /// </summary>
        protected override object GetEditorValue()
        {
            return this.baseValue;
        }

        /// <summary>
        /// Returns the Embeddable UIElement of the Editor
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// Returns the Embeddable UIElement associated with the editor object. This is typically a derived object of the EmbeddableUIElementBase class.
        /// </para>
        /// </remarks>
        public override EmbeddableUIElementBase GetEmbeddableElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip, EmbeddableUIElementBase previousElement)
        {
            TrackBarEmbeddableUIElement existingElement = previousElement as TrackBarEmbeddableUIElement;

            // A previous element is reused only when it is the element being edited, or a track
            // bar element under the same parent. Reuse keeps its state and avoids creating a new
            // element each layout pass.
            if (previousElement != null &&
                (this.ElementBeingEdited == previousElement ||
                (existingElement != null && existingElement.Parent == parentElement)))
            {
                previousElement.Initialize(owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
                return previousElement as TrackBarEmbeddableUIElement;
            }

            return new TrackBarEmbeddableUIElement(parentElement, owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
        }

        /// <summary>
        /// Returns the data type of the EmbeddableUIElement object used by this editor object.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// Returns the data type of the EmbeddableUIElement object used by this editor object. Useful for querying or enumerating such information without actually instantiating the EmbeddableUIElement object.
        /// </para>
        /// </remarks>
        /// <seealso cref="EmbeddableUIElementBase"/>
        /// <seealso cref="GetEmbeddableElement"/>
        public override Type GetEmbeddableElementType()
        {
            return typeof(TrackBarEmbeddableUIElement);
        }

        /// <summary>
        /// Returns the preferred size for the editor from Staring arguments.
        /// </summary>
        /// <param name="sizeInfo">Structure defining context from which to derive the preferred size.</param>
        /// <returns>Returns the preferred size for the editor from Staring arguments</returns>
        protected override Size GetSize(ref EmbeddableEditorBase.EditorSizeInfo sizeInfo)
        {
			// The cross-track size is computed; the length along the track is a fixed 150 pixels.
			int largestExtent = this.CalculatePreferredThickness();

            // The owner's orientation decides the layout here, not the editor's Orientation
            // property.
            return sizeInfo.Owner.IsVertical(sizeInfo.OwnerContext)
                ? new Size(largestExtent, 150)
                : new Size(150, largestExtent);
        }

        /// <summary>
        /// Copies the members of one TrackBarEditor object to another.
        /// </summary>
        /// <param name="source">The source object</param>
        protected override void InitializeFrom(EmbeddableEditorBase source)
        {
            base.InitializeFrom(source);

            // Tickmark and midpoint settings are cloned rather than shared, so later edits to the
            // copy never reach the source. Button settings and appearances are not copied here.
            TrackBarEditor src = source as TrackBarEditor;

            if (source == null)
                return;

            this.viewStyle = src.ViewStyle;
            this.trackClickAction = src.TrackClickAction;
            this.trackThickness = src.TrackThickness;
            this.smallChange = src.SmallChange;
            this.orientation = src.Orientation;
            this.largeChange = src.LargeChange;

			if (src.majorTickmarkSettings != null)
                this.majorTickmarkSettings 		= src.majorTickmarkSettings.Clone() as TickmarkSettings;
			else
                this.majorTickmarkSettings 		= null;

			if (src.minorTickmarkSettings != null)
                this.minorTickmarkSettings 		= src.minorTickmarkSettings.Clone() as TickmarkSettings;
			else
                this.minorTickmarkSettings		= null;

			// Unlike the tickmark settings, a source without midpoint settings leaves this
			// editor's own midpoint settings in place.
			if (src.midpointSettings != null)
                this.midpointSettings			= src.midpointSettings.Clone() as MidpointSettings;
        }

        /// <summary>
        /// Returns true if the given key is a special input key that the editor understands and would prefer notification
        /// about processed during preview handling.
        /// </summary>
        /// <param name="keyData">The keyboard flags, and key being pressed</param>
        /// <returns>Returns true if the given key is a special input key that the editor understands.</returns>
        public override bool IsInputKey(Keys keyData)
        {
            // Only navigation keys are claimed, with no modifiers. A combined value such as
            // Shift+Up does not equal Keys.Up.
            switch (keyData)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                case Keys.Home:
                case Keys.End:
                case Keys.PageUp:
                case Keys.PageDown:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Calls embeddable editor to determine is a value in an editor is valid.
        /// </summary>
        /// <param name="errorMessage">Returns error condition from the editor</param>
        /// <returns>Returns true if the value is valid for the editor.</returns>
        /// <remarks>
        /// <p class="body">
        /// This function return a boolean value indicating whether the value of an embeddable editor is valid, plus it will return string to indicate the reason for the error if the value is not valid.
        /// </p>
        /// </remarks>
        public override bool IsValidValue(out string errorMessage)
        {
            if (this.IsInEditMode == false)
                throw new ArgumentException(SR.GetString("LE_ArgumentException_14"));

            // An IsInEditMode check guards this, because the private overload reads
            // ElementBeingEdited.Owner.
            errorMessage = (string)string.Empty.Clone();

            return this.IsValidValue(this.EditorValue, ref errorMessage);
        }

        /// <summary>
        /// Called after exiting edit mode.       
        /// </summary>
        protected override void OnAfterExitEditMode()
        {
            base.OnAfterExitEditMode();
        }

        /// <summary>
        /// Called before entering edit mode.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// This method is virtual and allows override through a derive class to perform actions before entering edit mode.
        /// </para>
        /// </remarks>
        protected override void OnBeforeEnterEditMode(ref bool cancel)
        {
            base.OnBeforeEnterEditMode(ref cancel);

            if (cancel)
                return;

            // Entering edit mode loads the owner's value through the data filter. Before this
            // point baseValue still holds the constructor's 0 or an earlier edit's value.
            this.baseValue = this.GetDataFilteredDestinationValue(ConversionDirection.OwnerToEditor,
                this.ElementBeingEdited.Owner, this.ElementBeingEdited.OwnerContext);
        }

        /// <summary>
        /// Called when the control is about to dispose itself.
        /// </summary>
        protected override void OnDispose()
        {
            // The style handler is static, so it must be removed here. Otherwise StyleManager
            // keeps the disposed editor reachable and keeps calling it.
            StyleManager.StyleChanged -= new Infragistics.Win.AppStyling.StyleChangedEventHandler(StyleManager_StyleChanged);

			// Each appearance holder is detached before reset, so resetting raises no property
			// change back into a disposing editor.
			if (this.thumbAppearanceHolder != null)
			{
				this.thumbAppearanceHolder.SubObjectPropChanged -= SubObjectPropChangeHandler;
				this.thumbAppearanceHolder.Reset();
				this.thumbAppearanceHolder = null;
			}

			if (this.thumbHotTrackAppearanceHolder != null)
			{
				this.thumbHotTrackAppearanceHolder.SubObjectPropChanged -= SubObjectPropChangeHandler;
				this.thumbHotTrackAppearanceHolder.Reset();
				this.thumbHotTrackAppearanceHolder = null;
			}

			if (this.thumbPressedAppearanceHolder != null)
			{
				this.thumbPressedAppearanceHolder.SubObjectPropChanged -= SubObjectPropChangeHandler;
				this.thumbPressedAppearanceHolder.Reset();
				this.thumbPressedAppearanceHolder = null;
			}

			if (this.trackAppearanceHolder != null)
			{
				this.trackAppearanceHolder.SubObjectPropChanged -= SubObjectPropChangeHandler;
				this.trackAppearanceHolder.Reset();
				this.trackAppearanceHolder = null;
			}

            if ( this.HasTickmarkSettingsMajor )
            {
                // Disposing a settings object raises SubObjectDisposed. OnSubObjectDisposed then
                // unhooks it, and its notification is suppressed because Disposed is already
                // checked there.
                this.majorTickmarkSettings.Dispose();
                this.majorTickmarkSettings = null;
            }

            if ( this.HasTickmarkSettingsMinor )
            {
                this.minorTickmarkSettings.Dispose();
                this.minorTickmarkSettings = null;
            }

            if ( this.HasMidpointSettings )
            {
                midpointSettings.Dispose();
                midpointSettings = null;
            }

            if (this.HasButtonSettings)
            {
                this.buttonSettings.Dispose();
                this.buttonSettings = null;
            }

            base.OnDispose();
        }

        /// <summary>
        /// This method is called when the OnOwnerKeyDown event is intercepted.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// Maps the pressed key to track bar actions and performs them.
        /// </para>
        /// </remarks>
        /// <param name="e">KeyEventArgs object associated with the key that was pressed</param>
        protected override void OnOwnerKeyDown(KeyEventArgs e)
        {
            // build the Special keys mask
            SpecialKeys specialKeys = 0;
            
            if (e.Shift)
                specialKeys |= SpecialKeys.Shift;

            if (e.Control)
                specialKeys |= SpecialKeys.Ctrl;
            
            if (e.Alt)
                specialKeys |= SpecialKeys.Alt;


            KeyActionMappingBase[] mappings = this.KeyActionMappings.GetActionMappings(e.KeyCode, (int)this.CurrentState, specialKeys);

            if (mappings != null)
            {
                // Every matching mapping runs in order with the keyboard as source. One key may
                // therefore chain several actions, and the key counts as handled even when all of
                // them are refused.
                for (int i = 0; i < mappings.Length; i++)
                    this.PerformAction((TrackBarAction)mappings[i].ActionCode, TrackBarActionSource.Keyboard);

                e.Handled = true;
            }
        }

        /// <summary>
        /// Called when a contained object notifies its owner that one of its properties has changed.
        /// </summary>
        protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
        {
            // Only sub-objects that have been created are compared, so this check never allocates
            // one just to test identity.
            if (this.HasTickmarkSettingsMajor && propChange.Source == this.TickmarkSettingsMajor)
            {
                this.SafeResetElementBeingEditedCache();
                this.SafeDirtyElementBeingEditedChildElements(true);
                this.NotifyPropChange(TrackBarPropertyIds.TickmarkSettingsMajor, propChange);
            }
            else if (this.HasTickmarkSettingsMinor && propChange.Source == this.TickmarkSettingsMinor)
            {
                this.SafeResetElementBeingEditedCache();
                this.SafeDirtyElementBeingEditedChildElements(true);
                this.NotifyPropChange(TrackBarPropertyIds.TickmarkSettingsMinor, propChange);
            }
            else if (this.HasMidpointSettings && propChange.Source == this.MidpointSettings)
            {
                this.SafeResetElementBeingEditedCache();
                this.SafeDirtyElementBeingEditedChildElements(true);
                this.NotifyPropChange(TrackBarPropertyIds.MidpointSettings, propChange);
            }
            else if (this.HasButtonSettings && propChange.Source == this.ButtonSettings)
            {
                this.SafeResetElementBeingEditedCache();
                this.SafeDirtyElementBeingEditedChildElements(true);
                this.NotifyPropChange(TrackBarPropertyIds.ButtonSettings, propChange);
            }
            else if (this.HasThumbAppearance && this.thumbAppearanceHolder.RootAppearance == propChange.Source)
            {
                this.SafeResetElementBeingEditedCache();
                this.RefreshCachedThumbSize();
                this.SafeDirtyElementBeingEditedChildElements(true);
                this.NotifyPropChange(TrackBarPropertyIds.ThumbAppearance, propChange);
            }
            else if (this.HasThumbHotTrackAppearance && this.thumbHotTrackAppearanceHolder.RootAppearance == propChange.Source)
            {
                this.SafeResetElementBeingEditedCache();
                this.RefreshCachedThumbSize();
                this.SafeDirtyElementBeingEditedChildElements(true);
                this.NotifyPropChange(TrackBarPropertyIds.ThumbHotTrackAppearance);
            }
            else if (this.HasThumbPressedAppearance && this.thumbPressedAppearanceHolder.RootAppearance == propChange.Source)
            {
                this.SafeResetElementBeingEditedCache();
                this.RefreshCachedThumbSize();
                this.SafeDirtyElementBeingEditedChildElements(true);
                this.NotifyPropChange(TrackBarPropertyIds.ThumbPressedAppearance);
            }
            else if (this.HasTrackAppearance && this.trackAppearanceHolder.RootAppearance == propChange.Source)
            {
                this.SafeResetElementBeingEditedCache();
                this.SafeDirtyElementBeingEditedChildElements(true);
                this.NotifyPropChange(TrackBarPropertyIds.TrackAppearance);
            }

            // The base handler runs after the specific handling, so base processing happens once
            // the caches are already invalidated.
            base.OnSubObjectPropChanged(propChange);
        }


        /// <summary>
        /// Sets the value of the editor without causing certain system events to fire for performance gains.
        /// </summary>
        /// <param name="newVal">A valid object set to the type specified by <see cref="EmbeddableEditorBase.DataType"/>.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void SetEditorValueInternal(object newVal)
        {
            // Equality is checked first, so repeated sets neither repaint nor raise ValueChanged.
            if (EmbeddableEditorBase.AreValuesEqual(this.baseValue, newVal))
                return;

            this.baseValue = newVal;

            this.SafeDirtyElementBeingEditedChildElements(true);

            this.RaiseValueChangedEvent();
        }

        /// <summary>
        /// Gets/Sets a the value associated with the editor.        
        /// </summary>
        /// <remarks>
        /// This property enables you to get or set the value of the editor. If the value is set through this property then the editor is filled in with the value and reformatted and redisplayed in the editor
        /// </remarks>
        public override object Value
        {
            get
            {
                // The value is readable only in edit mode, because conversion needs the element's
                // owner and context.
                if (this.IsInEditMode == false)
                    throw new ArgumentException(SR.GetString("LE_ArgumentException_15"));

                string convertMessage = null;
                bool success;
                object converted = this.GetDataFilteredDestinationValue(ConversionDirection.EditorToOwner, out success, this.ElementBeingEdited.Owner, this.ElementBeingEdited.OwnerContext);

                // A failed conversion uses the converter's message when it has one, and otherwise
                // a generic one.
                if (false == success)
                {
                    if ( null == convertMessage || convertMessage.Length == 0 )
                        throw new Exception( SR.GetString("LE_Exception_140"));

                    throw new Exception( convertMessage );
                }

                string errorMsg = (string)string.Empty.Clone();

                // Constraint failures are thrown even after a successful conversion, so the owner
                // never receives a value that breaks its constraints.
                if (this.IsValidValue(converted, ref errorMsg) == false)
                    throw new Exception(SR.GetString("LE_Exception_Constraints_0"));

                return converted;
            }
            set
            {
                // Assignments made outside editing are silently ignored, because the data filter
                // needs an owner context.
                if (this.ElementBeingEdited == null)
                    return;

                this.SetEditorValueWithEvents(value, TrackBarActionSource.Manual, true);
            }
        }

		#endregion Methods

		#region UIAutomation Methods

		/// <summary>
		/// Creates a UIAutomation peer for this editor.
		/// </summary>
		/// <param name="parent">Parent of the accessiblity instance being created.</param>
		/// <param name="fragmentRoot">Root of the fragment accessiblity instance being created</param>
		/// <param name="owner">Editor owner the editor is used on.</param>
		/// <param name="ownerContext">Context of Editor owner the editor is used on.</param>
		/// <returns>Returns UIAutomation peer for this editor.</returns>
		public override EmbeddableEditorBase.EmbeddableEditorUIAProviderStub CreateUIAutomationProvider(FragmentUIAProviderStub parent, FragmentRootUIAProviderStub fragmentRoot, EmbeddableEditorOwnerBase owner, object ownerContext)
		{
			return new TrackBarEditorUIAutomationProviderStub(parent, fragmentRoot, this, owner, ownerContext);
		}

		#endregion //UIAutomation Methods	
    
		#region Internal Classes

		#region TrackBarEditorAccessibleObject

		/// <summary>
		/// AccessibleObject for TrackBarEditor.
		/// </summary>
		protected class TrackBarEditorAccessibleObject : EmbeddableEditorAccessibleObject
		{
			#region ItemType enum

			private enum ItemType
			{
				Min,
				Decrement,
				Thumb,
				Increment,
				Max
			}

			#endregion // ItemType enum

			#region TrackBarItemAccessibleObject class

			/// <summary>
			/// AccessibleObject for TrackBarEditor Element items that can be navigated to and use with Accessibility.
			/// </summary>
			protected class TrackBarItemAccessibleObject : EditorChildAccessibleObject
			{
				private int index;
				private TrackBarEditorAccessibleObject parent = null;

				internal TrackBarItemAccessibleObject( int index, TrackBarEditorAccessibleObject parent )
                    : base(parent)
				{
					this.index = index;
					this.parent = parent;
				}

				/// <summary>
				/// Gets the location of the TrackBarItemAccessibleObject. This is used by accessibility devices to determine the element location.
				/// </summary>
				public override Rectangle Bounds
				{
					get { return parent.GetBounds( index ); }
				}

				/// <summary>
				/// Gets the default action of the TrackBarItemAccessibleObject. This is used by accessibility devices to determine the teh action that occurs when the element is explicitly invoked via a accessibility device.
				/// </summary>
				public override string DefaultAction
				{
					get { return parent.GetDefaultAction( index ); }
				}

				/// <summary>
				/// Gets the description of the TrackBarItemAccessibleObject. This is used by accessibility devices to determine the description of this element.
				/// </summary>
				public override string Description
				{
					get { return parent.GetDescription( index ); }
				}

				/// <summary>
				/// Executes the TrackBarItemAccessibleObject DefaultAction. This is used by accessibility devices to explictly invoke the default action on this element.
				/// </summary>
				public override void DoDefaultAction()
				{
					parent.DoDefaultAction( index );
				}

				/// <summary>
				/// Gets and sets the name of the TrackBarItemAccessibleObject. This is used by accessibility devices to determine the name of the element.
				/// </summary>
				public override string Name
				{
					// An explicitly set name wins, and otherwise the name is built from the item
					// type and orientation.
					get { return (base.Name == null || base.Name.Length == 0) ? parent.GetName( index ) : base.Name; }
					set { base.Name = value; }
				}

				/// <summary>
				/// Navigates to the Element based on a specified Accessible Navigation Direction. This is used by accessibility devices to navigate of elements of the TrackBarItemAccessibleObject.
				/// </summary>
				/// <param name="direction">The AccessibleNavigation dirrection</param>
				/// <returns>Returns AccessibleObject this element.</returns>
				public override AccessibleObject Navigate( AccessibleNavigation direction )
				{
					return parent.Navigate( direction, index );
				}

				/// <summary>
				/// Gets the AccessibleRole of the TrackBarItemAccessibleObject. This is used by accessibility devices to determine the role of the element.
				/// </summary>
				public override AccessibleRole Role
				{
					get { return parent.GetRole( index ); }
				}

				/// <summary>
				/// Gets the AccessibleState of the TrackBarItemAccessibleObject. This is used by accessibility devices to determine the state of the element.
				/// </summary>
				public override AccessibleStates State
				{
					get { return parent.GetState( index ); }
				}

				/// <summary>
				/// Gets and sets the value of the TrackBarItemAccessibleObject. This is used by accessibility devices to determine the value of the element.
				/// </summary>
				public override string Value
				{
					get { return parent.trackBarEditor.Value.ToString(); }
					set
					{
						// The text is parsed with the current culture, and the Value setter then
						// range-checks it.
						Int32 val = System.Convert.ToInt32(value, CultureInfo.CurrentCulture);
						parent.trackBarEditor.Value = val;
					}
				}
			}

			#endregion // TrackBarItemAccessibleObject class

			private TrackBarEditor trackBarEditor;
            private TrackBarItemAccessibleObject[] items;
            private ItemType[] itemTypes;

            // cache this info in case things get changed at runtime - invalidate our
            // cached information and let it get recalcuated
            private bool minMaxVisible;
            private bool incrementDecrementVisible;
            private TrackBarButtonLocation buttonLocation;

			/// <summary>
			/// Initializes an instance of the TrackBarEditorAccessibleObject class.
			/// </summary>
			/// <param name="parent"></param>
			/// <param name="editor"></param>
			/// <param name="owner"></param>
			/// <param name="ownerContext"></param>
			public TrackBarEditorAccessibleObject( AccessibleObject parent, TrackBarEditor editor, EmbeddableEditorOwnerBase owner, object ownerContext )
				: base( parent, editor, owner, ownerContext )
			{
				this.trackBarEditor = editor;
			}

			/// <summary>
			/// Gets the location of the TrackBarEditorAccessibleObject. This is used by accessibility devices to determine the element location.
			/// </summary>
			public override Rectangle Bounds
			{
				get
				{
					EmbeddableUIElementBase element = this.trackBarEditor.ElementBeingEdited;
					if ( element == null )
						return Rectangle.Empty;
					Control control = element.Control;
					if ( control == null )
						return Rectangle.Empty;
					return control.RectangleToScreen( element.Rect );
				}
			}

			/// <summary>
			/// Gets the description of the TrackBarEditorAccessibleObject. This is used by accessibility devices to determine the description of this element.
			/// </summary>
			public override string Description
			{
				get
				{
					return this.trackBarEditor.orientation == Orientation.Horizontal
						? SR.GetString( "AccessibleDescTrackBar_Horz" )
						: SR.GetString( "AccessibleDescTrackBar_Vert" );
				}
			}

			/// <summary>
			/// Gets an AccessibleObject at a specifed index. Used by accessibility applications to navigate child elements.
			/// </summary>
			/// <param name="index"></param>
			/// <returns></returns>
			public override AccessibleObject GetChild( int index )
			{
				// The five slots match the five ItemType values. Items are created on first
				// request and reused.
				if ( this.items == null )
					this.items = new TrackBarItemAccessibleObject[ 5 ];

				// The child count varies with value and button settings, so slots beyond the
				// current count are not returned.
				if ( index >= 0 && index < this.GetChildCount() )
				{
					if ( this.items[ index ] == null )
						this.items[ index ] = new TrackBarItemAccessibleObject( index, this );

					return this.items[ index ].AccessibleObject;
				}

				return null;
			}

			/// <summary>
			/// Returns the number of children contained by the TrackBarEditorAccessibleObject.
			/// </summary>
			/// <returns></returns>
			public override int GetChildCount()
			{
                // this can change based on the value which could potentially be null
                // or DBNull
                int count = 0;

                // The Value getter throws when the editor is not in edit mode. The thumb counts
                // only while the value is non-null.
                object val = this.trackBarEditor.Value;

                if (val != null && val != DBNull.Value)
                    count += 1;

				if (this.trackBarEditor.ButtonSettings.ShowIncrementButtonsResolved)
					count += 2;

				if (this.trackBarEditor.ButtonSettings.ShowMinMaxButtonsResolved)
					count += 2;

				return count;
			}

			/// <summary>
			/// Gets and sets the name of the TrackBarEditorAccessibleObject. This is used by accessibility devices to determine the name of the element.
			/// </summary>
			public override string Name
			{
				get
				{
					string accessibleName = base.Name;
					if ( accessibleName != null && accessibleName.Length > 0 )
						return accessibleName;

					return this.trackBarEditor.orientation == Orientation.Horizontal
						? SR.GetString( "AccessibleNameTrackBar_Horz" )
						: SR.GetString( "AccessibleNameTrackBar_Vert" );
				}
				set { base.Name = value; }
			}

			/// <summary>
			/// Navigates to the Element based on a specified Accessible Navigation Direction. This is used by accessibility devices to navigate of elements of the TrackBarEditorAccessibleObject.
			/// </summary>
			/// <param name="direction">The AccessibleNavigation dirrection</param>
			/// <returns>Returns AccessibleObject this element.</returns>
			public override AccessibleObject Navigate( AccessibleNavigation direction )
			{
				TrackBarEmbeddableUIElement element = this.trackBarEditor.ElementBeingEdited as TrackBarEmbeddableUIElement;
				if ( element != null )
					return element.Navigate( direction );

				return base.Navigate( direction );
			}

			/// <summary>
			/// Gets the parent AccessibleObject of the TrackBarEditorAccessibleObject.
			/// </summary>
			public override AccessibleObject Parent
			{
				get
				{
					TrackBarEmbeddableUIElement element = this.trackBarEditor.ElementBeingEdited as TrackBarEmbeddableUIElement;
					if ( element == null )
						return null;
					UIElement parentElement = element.Parent;
					return parentElement != null ? parentElement.AccessibilityInstanceResolved : null;
				}
			}

			/// <summary>
			/// Gets the AccessibleRole of the TrackBarEditorAccessibleObject. This is used by accessibility devices to determine the role of the element.
			/// </summary>
			public override AccessibleRole Role
			{
				get { return AccessibleRole.Slider; }
			}

			/// <summary>
			/// Gets the AccessibleState of the TrackBarEditorAccessibleObject. This is used by accessibility devices to determine the state of the element.
			/// </summary>
			public override AccessibleStates State
			{
				get
				{
					AccessibleStates state = AccessibleStates.None;
					TrackBarEmbeddableUIElement element = this.trackBarEditor.ElementBeingEdited as TrackBarEmbeddableUIElement;
					if ( element != null && element.Enabled == false )
						state |= AccessibleStates.Unavailable;
					if ( null == element || element.ClipRect.Size.IsEmpty )
						state |= AccessibleStates.Invisible;

					return state;
				}
			}

			private void DoDefaultAction( int childIndex )
			{
				ItemType type = this.GetItemType( childIndex );

				switch ( type )
				{
					case ItemType.Min:
						this.trackBarEditor.PerformAction( TrackBarAction.First, TrackBarActionSource.MinimumButton );
						break;
					case ItemType.Decrement:
						this.trackBarEditor.PerformAction( TrackBarAction.SmallDecrement, TrackBarActionSource.DecrementButton );
						break;
					case ItemType.Thumb:
						// No default action for this item.
						break;
					case ItemType.Increment:
						this.trackBarEditor.PerformAction( TrackBarAction.SmallIncrement, TrackBarActionSource.IncrementButton );
						break;
					case ItemType.Max:
						this.trackBarEditor.PerformAction( TrackBarAction.Last, TrackBarActionSource.MaximumButton );
						break;
				}
			}

			private Rectangle GetBounds( int childIndex )
			{
				UIElement element = this.GetItemElement( childIndex );
				Control control = element != null ? element.Control : null;
				// A handle is required before client coordinates can be mapped to the screen.
				if ( control != null && control.IsHandleCreated )
				{
					return control.RectangleToScreen( element.Rect );
				}

				return Rectangle.Empty;
			}

			private string GetDefaultAction( int childIndex )
			{
				ItemType type = this.GetItemType( childIndex );

				// Thumb has no default action.
				if ( type == ItemType.Thumb )
					return null;

				return SR.GetString( "AccessibleActionPush" );
			}

			private string GetDescription( int childIndex )
			{
				bool isHorizontal = this.trackBarEditor.orientation == Orientation.Horizontal;
				ItemType type = this.GetItemType( childIndex );
				switch ( type )
				{
					case ItemType.Min:
						return SR.GetString( "AccessibleDescTrackBarMin" );
					// The same description string is used for both orientations of the decrement
					// and increment buttons.
					case ItemType.Decrement:

						return SR.GetString( "AccessibleDescTrackBarDecrement_Horz" );
					case ItemType.Thumb:
						return SR.GetString( isHorizontal ? "AccessibleDescTrackBarThumb_Horz" : "AccessibleDescTrackBarThumb_Vert" );
					case ItemType.Increment:
						return SR.GetString( "AccessibleDescTrackBarIncrement_Horz" );
					case ItemType.Max:
						return SR.GetString( "AccessibleDescTrackBarMax" );
				}

				return null;
			}

			private UIElement GetItemElement( int childIndex )
			{
				EmbeddableUIElementBase element = this.trackBarEditor.ElementBeingEdited;
				if ( element == null )
					return null;

				ItemType type = this.GetItemType( childIndex );

				switch ( type )
				{
					case ItemType.Min:
						return element.GetDescendant( typeof( TrackBarButtonUIElement ), TrackBarButtonType.Minimum );
					case ItemType.Decrement:
						return element.GetDescendant( typeof( TrackBarButtonUIElement ), TrackBarButtonType.Decrement );
					case ItemType.Thumb:
						return element.GetDescendant( typeof( TrackBarThumbUIElement ) );
					case ItemType.Increment:
						return element.GetDescendant( typeof( TrackBarButtonUIElement ), TrackBarButtonType.Increment );
					case ItemType.Max:
						return element.GetDescendant( typeof( TrackBarButtonUIElement ), TrackBarButtonType.Maximum );
				}

				return null;
			}

			private ItemType GetItemType( int index )
			{
                // This compares against the live child count before the type cache is checked or
                // rebuilt.
                if ( index > this.GetChildCount() )
					return (ItemType)( -1 );


                this.VerifyItemTypeCache();

                return this.itemTypes[index];
			}

			private string GetName( int index )
			{
				bool isHorizontal = this.trackBarEditor.orientation == Orientation.Horizontal;
				ItemType type = this.GetItemType( index );
				switch ( type )
				{
					case ItemType.Min:
						return SR.GetString( isHorizontal ? "AccessibleNameTrackBarMin_Horz" : "AccessibleNameTrackBarMin_Vert" );
					case ItemType.Decrement:
						return SR.GetString( isHorizontal ? "AccessibleNameTrackBarDecrement_Horz" : "AccessibleNameTrackBarDecrement_Vert" );
					case ItemType.Thumb:
						return SR.GetString( isHorizontal ? "AccessibleNameTrackBarThumb_Horz" : "AccessibleNameTrackBarThumb_Vert" );
					case ItemType.Increment:
						return SR.GetString( isHorizontal ? "AccessibleNameTrackBarIncrement_Horz" : "AccessibleNameTrackBarIncrement_Vert" );
					case ItemType.Max:
						return SR.GetString( isHorizontal ? "AccessibleNameTrackBarMax_Horz" : "AccessibleNameTrackBarMax_Vert" );
				}

				return null;
			}

			private AccessibleRole GetRole( int index )
			{
				ItemType type = this.GetItemType( index );
				return type == ItemType.Thumb ? AccessibleRole.Indicator : AccessibleRole.PushButton;
			}

			private AccessibleStates GetState( int childIndex )
			{
				AccessibleStates state = AccessibleStates.None;

				AccessibleStates myState = this.State;
				// A disabled parent makes every child unavailable, whatever the child's own state.
				if ( ( myState & AccessibleStates.Unavailable ) != 0 )
					state |= AccessibleStates.Unavailable;

				UIElement element = this.GetItemElement( childIndex );
				
				if ( element == null || element.ClipRect.Size.IsEmpty )
				{
					state |= AccessibleStates.Invisible;
				}
				else if ( element.Enabled == false )
					state |= AccessibleStates.Unavailable;
				

				// Pressed and hot states are reported only for enabled buttons. The thumb is not a
				// button element, so it never gets them.
				if ( ( state & AccessibleStates.Unavailable ) == 0 )
				{
					ButtonUIElementBase buttonElement = element as ButtonUIElementBase;

					if ( buttonElement != null )
					{
						if ( buttonElement.IsMouseDownAndOver )
							state |= AccessibleStates.Pressed;
						else if ( buttonElement.IsMouseOver )
							state |= AccessibleStates.HotTracked;
					}
				}

				return state;
			}

            private AccessibleObject Navigate(AccessibleNavigation direction, int childIndex)
            {
                int offset;

                switch ( direction )
                {
                    // positive
                    case AccessibleNavigation.Next:
                    case AccessibleNavigation.Down:
                    case AccessibleNavigation.Right:
                        offset = 1;
                        break;
                        
                    // negative
                    case AccessibleNavigation.Up:
                    case AccessibleNavigation.Previous:
                    case AccessibleNavigation.Left:
                        offset = -1;
                        break;

                    case AccessibleNavigation.FirstChild:
                    case AccessibleNavigation.LastChild:
                    default:
                        return null;

                }

                bool isVertical = this.trackBarEditor.Orientation == Orientation.Vertical;

                // Only directions along the bar's axis navigate. Cross-axis directions return
                // null.
                if (isVertical)
                {
                    if (direction == AccessibleNavigation.Left || direction == AccessibleNavigation.Right)
                        return null;
                }
                else
                {
                    if (direction == AccessibleNavigation.Up || direction == AccessibleNavigation.Down)
                        return null;
                }

                // Navigation moves to the adjacent index and stops at the ends without wrapping.
                int peer = childIndex + offset;

                // navigate to the given child
                if (peer >= 0 && peer < this.GetChildCount())
                    return this.GetChild(peer);

                return null;
            }

            /// <summary>
            /// The order of item types depends on where the buttons sit. The cache is rebuilt
            /// whenever visibility or location changes, so indexes track the current layout.
            /// </summary>
            private void VerifyItemTypeCache()
            {

                bool minMaxVisible = this.trackBarEditor.ButtonSettings.ShowMinMaxButtonsResolved;
                bool incrementDecrementVisible = this.trackBarEditor.ButtonSettings.ShowIncrementButtonsResolved;
                TrackBarButtonLocation buttonLocation = this.trackBarEditor.ButtonSettings.ButtonLocationResolved;

                // see if our cache is still valid
                if (this.itemTypes != null &&
                    this.minMaxVisible == minMaxVisible &&
                    this.incrementDecrementVisible == incrementDecrementVisible &&
                    this.buttonLocation == buttonLocation)
                {
                    return;
                }


                List<ItemType> cached = new List<ItemType>(5);

                switch (buttonLocation)
                {
                    case TrackBarButtonLocation.TopOrLeft:
                        {
                            if (minMaxVisible)
                                cached.Add(ItemType.Min);

                            if (incrementDecrementVisible)
                            {
                                cached.Add(ItemType.Decrement);
                                cached.Add(ItemType.Increment);
                            }

                            if (minMaxVisible)
                                cached.Add(ItemType.Max);

                            // With buttons at the top or left, every button precedes the thumb,
                            // and the thumb is last.
                            cached.Add(ItemType.Thumb);
                            break;
                        }

                    case TrackBarButtonLocation.BottomOrRight:
                        {
                            cached.Add(ItemType.Thumb);

                            if (minMaxVisible)
                                cached.Add(ItemType.Min);

                            if (incrementDecrementVisible)
                            {
                                cached.Add(ItemType.Decrement);
                                cached.Add(ItemType.Increment);
                            }

                            if (minMaxVisible)
                                cached.Add(ItemType.Max);

                            break;
                        }
                    // A split layout puts decrement-side buttons before the thumb and
                    // increment-side buttons after it, mirroring the screen order.
                    case TrackBarButtonLocation.Split:
                        {
                            if (minMaxVisible)
                                cached.Add(ItemType.Min);

                            if (incrementDecrementVisible)
                                cached.Add(ItemType.Decrement);

                            cached.Add(ItemType.Thumb);

                            if (incrementDecrementVisible)
                                cached.Add(ItemType.Increment);

                            if (minMaxVisible)
                                cached.Add(ItemType.Max);

                            break;
                        }
                }

                this.itemTypes = cached.ToArray();
                this.incrementDecrementVisible = incrementDecrementVisible;
                this.minMaxVisible = minMaxVisible;
                this.buttonLocation = buttonLocation;

            }
		}

		#endregion // TrackBarEditorAccessibleObject

		#region TrackBarEditorUIAutomationProviderStub

		/// <summary>
		/// UIAutomation peer for TrackBarEditor.
		/// </summary>
		internal class TrackBarEditorUIAutomationProviderStub : EmbeddableEditorBase.EmbeddableEditorUIAProviderStub,
			System.Windows.Automation.Provider.IValueProvider,
			System.Windows.Automation.Provider.IRangeValueProvider
		{
			#region ItemType

			internal enum ItemType
			{
				Min,
				Decrement,
				DecrementTrack,
				IncrementTrack,
				Increment,
				Thumb,
				Max
			}

			#endregion // ItemType

			#region TrackBarEditorUIAutomationItem

			internal class TrackBarEditorUIAutomationItem : FragmentUIAProviderStubWithParent
			{
				#region Member Variables

				ItemType itemType;
				FragmentRootUIAProviderStub fragmentRoot;

				#endregion // Member Variables	

				#region Constructor

				internal TrackBarEditorUIAutomationItem( ItemType itemType, TrackBarEditorUIAutomationProviderStub parent, FragmentRootUIAProviderStub fragmentRoot )
					: base( itemType, parent )
				{
					this.itemType = itemType;
					this.fragmentRoot = fragmentRoot;
				}

				#endregion // Constructor

				#region Override Methods

				protected override string CreateAutomationId()
				{
					return this.itemType.ToString();
				}

				/// <summary>
				/// Gets the bounding rectangle for the element in screen coordinates. 
				/// </summary>
				/// <returns>A rectangle that represents the bounding rectangle of the element in screen coordinates.</returns>
				public override Rectangle GetBoundingRectangle()
				{
					return this.ParentFragment.GetBounds( this );
				}

				/// <summary>
				/// Gets the type of control. 
				/// </summary>
				/// <returns>The type of control that is represented by this instance. For example, this property might return a value that indicates that the provider is for a list-item control.</returns>
				public override System.Windows.Automation.ControlType GetControlType()
				{
					switch ( this.itemType )
					{
						case ItemType.Thumb:
							return System.Windows.Automation.ControlType.Thumb;

						default:
							return System.Windows.Automation.ControlType.Button;
					}
				}

				/// <summary>
				/// Returns the root element of the fragment, which is the top-level element that supports the <see cref="IRawElementProviderFragmentRoot"/> interface.
				/// </summary>
				/// <returns> An <see cref="IRawElementProviderFragmentRoot"/> object that represents the root of the fragment.</returns>
				public override System.Windows.Automation.Provider.IRawElementProviderFragmentRoot GetFragmentRoot()
				{
                    return (System.Windows.Automation.Provider.IRawElementProviderFragmentRoot)this.fragmentRoot.Provider;
				}

				/// <summary>
				/// Gets a value that indicates whether the automation element is a content element. A control is considered to be a content element if it presents meaningful content to the user.
				/// </summary>
				/// <returns>Returns false.</returns>
				protected override bool GetIsContentElement()
				{
					return false;
				}

				/// <summary>
				/// Gets a value that indicates whether the automation element is enabled. 
				/// </summary>
				/// <returns>True if the automation element is enabled; otherwise, false.</returns>
				protected override bool GetIsEnabled()
				{
					return this.ParentFragment.GetIsEnabled( this );
				}

				/// <summary>
				/// Gets a value that indicates whether the automation element can accept keyboard focus.
				/// </summary>
				/// <returns>True if the element can accept keyboard focus; otherwise, false.</returns>
				protected override bool GetIsKeyboardFocusable()
				{
					return this.ParentFragment.GetIsKeyboardFocusable();
				}

				/// <summary>
				/// Gets the <see cref="System.Windows.Forms.Control"/> for servicing requests for its automation element properties. 
				/// </summary>
				/// <returns>A <see cref="System.Windows.Forms.Control"/> that marshalling methods can be called on when servicing requests for automation element properties.</returns>
				protected override System.Windows.Forms.Control GetMarshallingControl()
				{
					return this.ParentFragment.GetMarshallingControl();
				}

				#endregion // Override Methods

				#region Private Methods

				private TrackBarEditorUIAutomationProviderStub ParentFragment
				{
					get { return this.GetParentStub() as TrackBarEditorUIAutomationProviderStub; }
				}

				#endregion // Private Methods

				#region Internal Methods

				internal ItemType ChildItemType
				{
					get { return this.itemType; }
				}

                #endregion // Internal Methods

            }

            #endregion // TrackBarEditorUIAutomationItem

            #region Member Variables

			private Dictionary<ItemType, FragmentUIAProviderStub> childItems;
			/// <summary>
			/// This equals the number of ItemType values, and it bounds child navigation indexes.
			/// </summary>
			const int MAX_CHILD_ITEMS = 7;

			#endregion // Member Variables

			#region Constructor

			internal TrackBarEditorUIAutomationProviderStub( FragmentUIAProviderStub parent, FragmentRootUIAProviderStub fragmentRoot, TrackBarEditor editor, EmbeddableEditorOwnerBase editorOwner, object editorOwnerContext )
				: base( parent, fragmentRoot, editor, editorOwner, editorOwnerContext )
			{
			}

			#endregion // Constructor

			#region Properties

			/// <summary>
			/// Provides access to the <see cref="TrackBarEditor"/> instance.
			/// </summary>
			public TrackBarEditor TrackBarEditor
			{
				get { return (TrackBarEditor)this.Editor; }
			}

			private bool HasMinMax
			{
				get { return this.TrackBarEditor.ButtonSettings.ShowMinMaxButtonsResolved; }
			}

			private bool HasDecrementIncrement
			{
				get { return this.TrackBarEditor.ButtonSettings.ShowIncrementButtonsResolved; }
			}

			#endregion // Properties

			#region Private Methods

			private System.Drawing.Rectangle GetBounds( TrackBarEditorUIAutomationItem context )
			{
				UIElement element = this.GetItemElement( context.ChildItemType );
				Control control = element != null ? element.Control : null;
                Rectangle rect = Rectangle.Empty;

                if (element != null)
                {
                    rect = element.Rect;

                    // In case of track button elements we retrieve the appropriate rectangle
                    if (element is TrackAreaUIElement)
                    {
                        // The track is split into two virtual buttons on either side of the thumb,
                        // each with its own rectangle cut from the track area.
                        rect = this.GetTrackButtonRectangle(element as TrackAreaUIElement, context.ChildItemType);
                    }
                }

				if ( control != null && control.IsHandleCreated )
				{
					rect = control.RectangleToScreen( rect );
				}

				return rect;
			}

			private System.Drawing.Rectangle GetTrackButtonRectangle(TrackAreaUIElement trackAreaUIElement, ItemType itemType)
			{
				Rectangle rect = Rectangle.Empty;
				// The thumb is found through the track's parent. Without a thumb the track cannot
				// be split, so an empty rectangle comes back.
				TrackBarThumbUIElement thumbElement = trackAreaUIElement.Parent.GetDescendant( typeof(TrackBarThumbUIElement ) ) as TrackBarThumbUIElement;

				if ( thumbElement == null )
					return rect;

				bool isVertical = this.TrackBarEditor.Orientation ==Orientation.Vertical ;
				Rectangle thumbRect = thumbElement.Rect;
				Rectangle trackRect = trackAreaUIElement.Rect;
				switch (itemType)
				{
					case ItemType.DecrementTrack:
						if (isVertical)
						{
							// The decrement part runs from the track's start to the thumb's
							// leading edge. When the thumb sits at the start its size is zero.
							rect = new Rectangle(trackRect.X, trackRect.Y, trackRect.Width, thumbRect.Top - trackRect.Top);
						}
						else
						{
							rect = new Rectangle(trackRect.X, trackRect.Y, thumbRect.Left - trackRect.Left, trackRect.Height);
						}
						break;
					case ItemType.IncrementTrack:
						if (isVertical)
						{
							// The increment part runs from the thumb's trailing edge to the
							// track's end, starting at the thumb's position.
							rect = new Rectangle(thumbRect.X, thumbRect.Y + thumbRect.Height, trackRect.Width, trackRect.Bottom- thumbRect.Bottom);
						}
						else
						{
							rect = new Rectangle(thumbRect.X + thumbRect.Width, thumbRect.Y, trackRect.Right - thumbRect.Right, trackRect.Height);
						}
						break;
				}

				return rect;
			}

			private UIElement GetItemElement( ItemType itemType )
			{
				EmbeddableUIElementBase element = this.TrackBarEditor.ElementBeingEdited;

				if ( element == null )
					return null;

				switch ( itemType )
				{
					case ItemType.Min:
						return element.GetDescendant( typeof( TrackBarButtonUIElement ), TrackBarButtonType.Minimum );
					case ItemType.Decrement:
						return element.GetDescendant( typeof( TrackBarButtonUIElement ), TrackBarButtonType.Decrement );
					case ItemType.DecrementTrack:
					case ItemType.IncrementTrack:
						return element.GetDescendant( typeof( TrackAreaUIElement ) );
					case ItemType.Increment:
						return element.GetDescendant( typeof( TrackBarButtonUIElement ), TrackBarButtonType.Increment );
					case ItemType.Thumb:
						return element.GetDescendant( typeof( TrackBarThumbUIElement ) );
					case ItemType.Max:
						return element.GetDescendant( typeof( TrackBarButtonUIElement ), TrackBarButtonType.Maximum );
				}

				return null;
			}

			private bool GetIsEnabled( TrackBarEditorUIAutomationItem context )
			{
				// if the parent is not enabled then we aren't enabled
				if ( false == this.GetIsEnabled() )
					return false;

				// otherwise, delegate to the item's ui element
				if ( null != context )
				{
					UIElement element = this.GetItemElement( context.ChildItemType );
					return element != null && element.ClipRect.Size.IsEmpty == false
						? element.Enabled
						: false;
				}

				return false;
			}

			private bool IsItemSupported( int enumId )
			{
				// The integer is mapped back to an ItemType by its name. An index outside the
				// defined values yields an undefined value, which falls through to true.
				ItemType itemType =  (ItemType)Enum.Parse( typeof( ItemType ), enumId.ToString() );

				switch ( itemType )
				{
					case ItemType.Min:
					case ItemType.Max:
						return this.HasMinMax;

					case ItemType.Decrement:
					case ItemType.Increment:
						return this.HasDecrementIncrement;

					case ItemType.DecrementTrack:
					case ItemType.IncrementTrack:
					case ItemType.Thumb:
						return true;
				}

				return true;
			}

            private bool IsItemSupported(ItemType itemType)
            {
                switch (itemType)
                {
                    case ItemType.Min:
                    case ItemType.Max:
                        return this.HasMinMax;

                    case ItemType.Decrement:
                    case ItemType.Increment:
                        return this.HasDecrementIncrement;

                    case ItemType.DecrementTrack:
                    case ItemType.IncrementTrack:
                    case ItemType.Thumb:
                        return true;
                }

                return true;
            }

			#endregion // Private Methods

			#region Public Methods

			/// <summary>
			/// Returns the automation provider of the item that corresponds to the specified element and point.
			/// </summary>
			/// <param name="element">The element located at the point.</param>
			/// <param name="clientPoint">The point in client coordinates.</param>
			/// <returns>The provider of the matching item, or null if there is none.</returns>
			public System.Windows.Automation.Provider.IRawElementProviderFragment GetElementProviderFromUIElement( UIElement element, System.Drawing.Point clientPoint )
			{
				UIElement itemElement = null;
				ItemType itemType = ItemType.Min;
				bool found = false;
				Array itemTypes = Enum.GetValues( typeof( ItemType ) );

				// A point over the track area becomes one of the two track halves. The increment
				// half is tested first.
				if ( element is TrackAreaUIElement )
				{
					UIElement trackAreaElement = element.GetAncestor( typeof( TrackAreaUIElement ) );

					if ( trackAreaElement != null )
					{
						Rectangle trackButtonRect = this.GetTrackButtonRectangle( trackAreaElement as TrackAreaUIElement, ItemType.IncrementTrack );

						if ( trackButtonRect.Contains( clientPoint ) )
						{
							found = true;
							itemType = ItemType.IncrementTrack;
						}
						else
						{
							trackButtonRect = this.GetTrackButtonRectangle( trackAreaElement as TrackAreaUIElement, ItemType.DecrementTrack );

							if ( trackButtonRect.Contains( clientPoint ) )
							{
								found = true;
								itemType = ItemType.DecrementTrack;
							}
						}
					}
				}

				if ( !found )
				{
					// Otherwise the element is matched by identity against each item's UI element,
					// in enum order.
					foreach ( ItemType type in itemTypes )
					{
						itemElement = this.GetItemElement( type );

						if ( itemElement != null && itemElement.Equals( element ) )
						{
							found = true;
							itemType = type;
							break;
						}
					}
				}

				if ( found )
				{
					// Providers are created once per item type and cached, so repeated queries
					// return the same automation object.
					if ( null == this.childItems )
						this.childItems = new Dictionary<ItemType, FragmentUIAProviderStub>( MAX_CHILD_ITEMS );

					if ( !this.childItems.ContainsKey( itemType ) )
						this.childItems.Add( itemType, new TrackBarEditorUIAutomationItem( itemType, this, this.FragmentRootStub ) );

					return this.childItems[ itemType ].Provider;
				}

				return null;
			}

			#endregion // Public Methods

			#region Base Overrides

			/// <summary>
			/// Returns the provider of the element located at the specified point.
			/// </summary>
			/// <param name="clientPoint">The point in client coordinates.</param>
			/// <returns>The provider of the element at the point, or null if there is none.</returns>
			public override System.Windows.Automation.Provider.IRawElementProviderFragment ElementProviderFromPoint( System.Drawing.Point clientPoint )
			{
				if ( this.EditorOwner == null )
					return null;

				UIElement mainEditorElement = this.EditorOwner.GetEditorElement( this.EditorOwnerContext );

				if ( mainEditorElement == null )
					return null;

                UIElement editorElement = mainEditorElement.ElementFromPoint( clientPoint );

                if (null != editorElement)
                {
                    // Points over track descendants resolve to the track itself. Tickmark areas
                    // also map to the track, so clicks near ticks count as track halves.
                    TrackAreaUIElement trackAreaUIElement = editorElement.GetAncestor(typeof(TrackAreaUIElement)) as TrackAreaUIElement;
                    if (null != trackAreaUIElement)
                        editorElement = trackAreaUIElement;
                    else if (editorElement is TickmarkAreaUIElement)
                        editorElement = mainEditorElement.GetDescendant(typeof(TrackAreaUIElement));
                }

                return this.GetElementProviderFromUIElement( editorElement, clientPoint );
			}

			/// <summary>
			/// Gets the bounding rectangle for the element in screen coordinates. 
			/// </summary>
			/// <returns>A rectangle that represents the bounding rectangle of the element in screen coordinates.</returns>
			public override System.Drawing.Rectangle GetBoundingRectangle()
			{
				Control control = this.MarshallingControl;

				// Bounds are taken from the marshalling control and are empty once it is disposing
				// or disposed.
				return control != null && !control.Disposing && !control.IsDisposed
					? control.RectangleToScreen( control.Bounds )
					: System.Drawing.Rectangle.Empty;
			}

			/// <summary>
			/// Gets the type of control. 
			/// </summary>
			/// <returns>The type of control that is represented by this instance. For example, this property might return a value that indicates that the provider is for a list-item control.</returns>
			public override System.Windows.Automation.ControlType GetControlType()
			{
				return System.Windows.Automation.ControlType.Slider;
			}

			/// <summary>
			/// Returns the first child element in the raw view of the automation element tree.
			/// </summary>
			/// <returns>Returns the first child element in the raw view of the automation element tree. Return null if there are no child elements.</returns>
			public override System.Windows.Automation.Provider.IRawElementProviderFragment GetFirstChild()
			{
				ItemType item = ItemType.Min;

				// The first child follows the item order. Min comes first, then decrement, then
				// the decrement half of the track, which always exists.
				if ( !this.HasMinMax )
					item = this.HasDecrementIncrement ? ItemType.Decrement : ItemType.DecrementTrack;

				if ( null == this.childItems )
					this.childItems = new Dictionary<ItemType, FragmentUIAProviderStub>( MAX_CHILD_ITEMS );

				if ( !this.childItems.ContainsKey( item ) )
					this.childItems.Add( item, new TrackBarEditorUIAutomationItem( item, this, this.FragmentRootStub ) );


				return this.childItems[ item ].Provider;
			}

			/// <summary>
			/// Indicates whether the value of IValueProvider.Value property is read-only. This means the value cannot be modified and may only be queried.
			/// </summary>
			/// <returns>
			/// True if the Value property is read-only; false if it can be read and modified.
			/// </returns>
			protected override bool GetIsReadOnly()
			{
				return false;
			}

			/// <summary>
			/// Returns the last child element in the raw view of the automation element tree.
			/// </summary>
			/// <returns>Returns the last child element in the raw view of the automation element tree. Return null if there are no child elements.</returns>
			public override System.Windows.Automation.Provider.IRawElementProviderFragment GetLastChild()
			{
				ItemType item = ItemType.Max;

				// Without min and max buttons, the thumb is the last item, ahead of no button at
				// all.
				if ( !this.HasMinMax )
					item = ItemType.Thumb;

				if ( null == this.childItems )
					this.childItems = new Dictionary<ItemType, FragmentUIAProviderStub>( MAX_CHILD_ITEMS );

				if ( !this.childItems.ContainsKey( item ) )
					this.childItems.Add( item, new TrackBarEditorUIAutomationItem( item, this, this.FragmentRootStub ) );


				return this.childItems[ item ].Provider;
			}

			protected internal override System.Windows.Automation.OrientationType GetOrientation()
			{
				Orientation orientation = this.TrackBarEditor.Orientation;

				switch ( orientation )
				{
					case Orientation.Horizontal:
						return System.Windows.Automation.OrientationType.Horizontal;

					case Orientation.Vertical:
						return System.Windows.Automation.OrientationType.Vertical;
					
					default:
						return System.Windows.Automation.OrientationType.None;
				} 
			}

			protected override string GetValue()
			{
				return this.TrackBarEditor.Value.ToString();
			}

			public override System.Windows.Automation.Provider.IRawElementProviderFragment NavigateChildren( FragmentUIAProviderStub childStub, bool forward )
			{
				TrackBarEditorUIAutomationItem context = childStub as TrackBarEditorUIAutomationItem;

				if ( null == context )
					return null;

				int itemIndex = (int)context.ChildItemType;

				if ( forward )
				{
					itemIndex += 1;
					// Navigation skips unsupported items, such as hidden min or max buttons. The
					// loop condition tests support before the bound.
					while ( !this.IsItemSupported( itemIndex ) && itemIndex < MAX_CHILD_ITEMS )
						itemIndex++;
				}
				else
				{
					itemIndex -= 1;
					while ( !this.IsItemSupported( itemIndex ) && itemIndex >= 0 )
						itemIndex--;
				}

				// Reaching either end, or ending where it started, means there is no sibling.
				if ( itemIndex == (int)context.ChildItemType || itemIndex >= MAX_CHILD_ITEMS || itemIndex < 0 )
					return null;

				ItemType item = (ItemType)Enum.Parse( typeof( ItemType ), itemIndex.ToString() );

				if ( null == this.childItems )
					this.childItems = new Dictionary<ItemType, FragmentUIAProviderStub>( MAX_CHILD_ITEMS );

				if ( !this.childItems.ContainsKey( item ) )
					this.childItems.Add( item, new TrackBarEditorUIAutomationItem( item, this, this.FragmentRootStub ) );


				return this.childItems[ item ].Provider;
			}

		    /// <summary>
		    /// Sets the value of the editor associated with this automation peer.
		    /// </summary>
		    /// <param name="value">Proposed value of the target editor.</param>
		    protected override void SetValue(string value)
		    {
		       // Text from automation is parsed with the current culture, so a value outside Int32
		       // throws from Convert.
		       int val = System.Convert.ToInt32(value, CultureInfo.CurrentCulture);
               this.TrackBarEditor.Value = val;
		    }

			#endregion // Base Overrides

			#region IRangeValueProvider

			bool System.Windows.Automation.Provider.IRangeValueProvider.IsReadOnly
			{
				get { return false; }
			}

			double System.Windows.Automation.Provider.IRangeValueProvider.LargeChange
			{
				// The range properties expose the editor's int settings as doubles. Min and max
				// fall back to 0 and 10 when no element is being edited.
				get { return this.TrackBarEditor.LargeChange; }
			}

			double System.Windows.Automation.Provider.IRangeValueProvider.Maximum
			{
				get { return this.TrackBarEditor.MaxValue; }
			}

			double System.Windows.Automation.Provider.IRangeValueProvider.Minimum
			{
				get { return this.TrackBarEditor.MinValue; }
			}

			void System.Windows.Automation.Provider.IRangeValueProvider.SetValue( double value )
			{
				// Convert.ToInt32 rounds to the nearest integer, with ties going to the even
				// number, so 2.5 becomes 2 and 3.5 becomes 4.
				this.TrackBarEditor.Value = System.Convert.ToInt32( value );
			}

			double System.Windows.Automation.Provider.IRangeValueProvider.SmallChange
			{
				get { return this.TrackBarEditor.SmallChange; }
			}

			double System.Windows.Automation.Provider.IRangeValueProvider.Value
			{
				// This goes through the Value getter, which throws outside edit mode.
				get { return System.Convert.ToDouble( this.TrackBarEditor.Value ); }
			}

			#endregion // IRangeValueProvider
        }

        #endregion // TrackBarEditorUIAutomationProviderStub

		#endregion //Internal Classes
	}
}
