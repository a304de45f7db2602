/*
 * Models one node in a navigation bar's tree of locations: its text, tool tip, visibility,
 * per-location settings and child locations, plus the resolved values and cached sizes the bar
 * uses to lay it out and draw it. A location finds its bar by walking Parent links up to a root
 * location. Most resolved properties take the location's own settings first, then the bar's
 * location settings, then a built-in default. Text changes go through NotifyPropertyChange, which
 * checks the text against the bar's path separator and marks the cached text sizes held in a
 * VersionNumberManager as dirty. Button sizes, list-item sizes and the index in the parent
 * collection are cached and recomputed only when a version number from the bar or the collection
 * stops matching. Persistence uses ISerializable, which writes only non-default values, and a
 * TypeConverter that rebuilds locations through the parameterless constructor.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Microsoft.Win32;
using Infragistics.Shared.Serialization;
using Infragistics.Shared;
using System.Text;
using System.Security.Permissions;
using System.Drawing;
using Infragistics.Win.Misc.UltraWinNavigationBar;
using System.Runtime.Serialization;

namespace Infragistics.Win.Misc
{
    /// <summary>
    /// The UltraNavigationBarLocation class is the object model representation of locations within the navigation bar.
    /// It controls the text, drop-down list, and other behaviors of each location.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(UltraNavigationBarLocation.UltraNavigationBarLocationTypeConverter))]
    [MiscLocalizedDescription("UltraNavigationBarLocation_ClassDescription")]
    public class UltraNavigationBarLocation : KeyedSubObjectBase, ISerializable, ISubObjectOwner
    {

        #region Constants (Private)

        /// <summary>
        /// Serves as the field's initial value, as the baseline
        /// ShouldSerializeIncludeTextInFullPath compares against, and as the value
        /// ResetIncludeTextInFullPath restores.
        /// </summary>
        private static readonly bool defaultIncludeTextInFullPath = true;

        /// <summary>
        /// Initial value of the visible field; ShouldSerializeVisible compares against it and
        /// ResetVisible restores it.
        /// </summary>
        private static readonly bool defaultVisible = true;

        /// <summary>
        /// Lower bound on MaximumTextButtonWidthResolved: whatever the settings or bar width give,
        /// the resolved maximum is never below 16.
        /// </summary>
        private static readonly int minimumTextButtonWidth = 16;

        #endregion Constants (Private)

        #region TypeConverter

        /// <summary>
        /// Class for type conversion
        /// </summary>
        public sealed class UltraNavigationBarLocationTypeConverter : TypeConverter
        {
            #region CanConvertTo

            /// <summary>
            /// Determines whether the converter can convert the object to the
            /// specified type.
            /// </summary>
            /// <param name="context">An ITypeDescriptorContext that provides context information.</param>
            /// <param name="destinationType">The destination type</param>
            /// <returns>true if the converter can convert the object to the specified type, otherwise false</returns>
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                // Reporting InstanceDescriptor support lets design-time code generation recreate a
                // location by calling a constructor, instead of treating the value as
                // unconvertible.
                if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
                {
                    return true;
                }
                return base.CanConvertTo(context, destinationType);
            }

            #endregion // CanConvertTo

            #region ConvertTo

            /// <summary>
            /// Converts the given value object to the specified type, using the specified context and culture information.
            /// </summary>
            /// <param name="context">An ITypeDescriptorContext that provides context information.</param>
            /// <param name="culture">A CultureInfo to be used as the current culture</param>
            /// <param name="value">The Object to convert</param>
            /// <param name="destinationType">The Type that represents the type to convert the object to.</param>
            /// <returns>An Object that represents the converted value.</returns>
            public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
            {
                // A null destination type is rejected before any comparison.
                if (null == destinationType)
                {
                    throw new ArgumentNullException("destinationType");
                }

                // convert to instance descriptor
                if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor)
                    && value is UltraNavigationBarLocation)
                {
                    // Uses the runtime type of the value, so a derived location class is rebuilt
                    // through its own public parameterless constructor; if that type has no such
                    // constructor, the lookup yields null and control falls through to the base
                    // converter.
                    System.Reflection.ConstructorInfo ci = value.GetType().GetConstructor(new Type[] { });

                    if (ci != null)
                    {
                        // The descriptor is marked incomplete (false), so the designer serializer
                        // still has to emit assignments for the location's properties after the
                        // constructor call.
                        return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ci, new object[] { }, false);
                    }
                }
                // Covers every other destination type, values that are not locations, and location
                // types without a parameterless constructor.
                return base.ConvertTo(context, culture, value, destinationType);
            }

            #endregion // ConvertTo

        }

        #endregion // TypeConverter

        #region Members (Private)

        // fields
        private string displayText                = string.Empty;
        /// <summary>
        /// Starts at the shared default; compared against it for serialization and reset.
        /// </summary>
        private bool includeTextInFullPath        = defaultIncludeTextInFullPath;
        /// <summary>
        /// Null means "not set": TextResolved then falls back to Key. An empty string counts as
        /// set, so ShouldSerializeText returns true for it and TextResolved returns the empty
        /// string, not the key.
        /// </summary>
        private string text;
        /// <summary>
        /// May become null through ResetToolTipText; the ToolTipText getter maps null back to an
        /// empty string.
        /// </summary>
        private string toolTipText                    = string.Empty;
        /// <summary>
        /// Changed only through the Visible setter, which also refreshes the parent collection's
        /// visible members and the bar's selection.
        /// </summary>
        private bool visible                        = defaultVisible;

        // sub-objects (serialization via ISerializable)
        private UltraNavigationBarLocationSettings settings;
        /// <summary>
        /// Child collection, created lazily by the Locations getter or set by deserialization; code
        /// that only inspects it (ShouldSerializeLocations, ResetLocations, OnDispose) checks the
        /// field so that no empty collection is allocated.
        /// </summary>
        private NavigationBarLocationsCollection locations;

        // parent
        private NavigationBarLocationsCollection parentCollection;

        // precached values
        private int cachedIndex                    = -1;
        /// <summary>
        /// Measured text size for the location's button; Size.Empty forces a measurement on the
        /// next GetButtonSize call.
        /// </summary>
        private Size cachedButtonTextSize        = Size.Empty;
        /// <summary>
        /// Measured text size for the drop-down list item, cached separately from the button text
        /// because it is measured by a different metrics call and tracked by its own version
        /// number.
        /// </summary>
        private Size cachedListItemTextSize        = Size.Empty;

       

        // version numbers   
        private VersionNumberManager versionNumbers = new VersionNumberManager();
        #endregion Members (Private)

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public UltraNavigationBarLocation()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="key">The key for this location</param>
        public UltraNavigationBarLocation(string key)
            : base(key)
        {

        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="key">The key for this location</param>
        /// <param name="text">The text for this location</param>
        public UltraNavigationBarLocation(string key, string text)
            : base(key)
        {
            // Writes the field directly, so this constructor raises no property-change
            // notification and does no path separator check; at this point the location has no
            // parent collection and therefore no bar to check against.
            this.text = text;
        }

        #region deserialization Constructor

        /// <summary>
        /// Constructor needed for deserialization.
        /// </summary>
        /// <param name="info">SerializationInfo</param>
        /// <param name="context">StreamingContext</param>
        protected UltraNavigationBarLocation(SerializationInfo info, StreamingContext context)
            : this()
        {
            // Walks every stored entry instead of looking names up one by one, so entry order
            // doesn't matter and only the names present in the stream overwrite the defaults set
            // by this().
            SerializationInfoEnumerator siEnum = info.GetEnumerator();
            while (siEnum.MoveNext())
            {
                SerializationEntry entry = siEnum.Current;
                string name = entry.Name;

                // Each case matches a name written by GetObjectData; an entry with any other name
                // is ignored unless it is the base class's tag entry.
                switch (name)
                {
                    case "DisplayText":
                        this.displayText = (string)Utils.DeserializeProperty(
                            entry, typeof(string), this.displayText);
                        break;
                    case "IncludeTextInFullPath":
                        this.includeTextInFullPath = (bool)Utils.DeserializeProperty(
                            entry, typeof(bool), this.includeTextInFullPath);
                        break;
                    case "Key":
                        // Goes through the Key property rather than a field, so the base class
                        // stores the key its own way.
                        this.Key = (string)Utils.DeserializeProperty(
                            entry, typeof(string), this.Key);
                        break;
                    case "Locations":
                        // A deserialized child collection is assigned straight to the field; the
                        // Locations getter creates and subscribes a collection only when the field
                        // is still null.
                        this.locations = (NavigationBarLocationsCollection)Utils.DeserializeProperty(
                            entry, typeof(NavigationBarLocationsCollection), this.locations);
                        break;
                    case "Settings":
                        this.settings = (UltraNavigationBarLocationSettings)Utils.DeserializeProperty(
                            entry, typeof(UltraNavigationBarLocationSettings), this.settings);
                        break;
                    case "Text":
                        this.text = (string)Utils.DeserializeProperty(
                            entry, typeof(string), this.text);
                        break;
                    case "ToolTipText":
                        this.toolTipText = (string)Utils.DeserializeProperty(
                            entry, typeof(string), this.toolTipText);
                        break;
                    case "Visible":
                        this.visible = (bool)Utils.DeserializeProperty(
                            entry, typeof(bool), this.visible);
                        break;
                    default:
                        // The tag entry name comes from the base class, and the value is stored in
                        // the base's tagValue field with object as the target type.
                        if (name == TagSerializationName)
                        {
                            this.tagValue = Utils.DeserializeProperty(
                                entry, typeof(object), this.tagValue);
                        }
                        break;
                }
            }
        }

        #endregion // deserialization Constructor

        #endregion // Constructors

        #region Functional Properties

        /// <summary>
        /// Gets or sets the text that is displayed to the end-user.
        /// </summary>
        /// <remarks>
        /// <para class="body">The <b>DisplayText</b> property overrides the text of the <see cref="UltraNavigationBarLocation"/>.
        /// The <see cref="UltraNavigationBarLocation"/> will display the <b>DisplayText</b> when it is set (not null and greater than zero length).</para>
        /// 
        /// <para class="body">Changing the <b>DisplayText</b> of a <see cref="UltraNavigationBarLocation"/> will not change the FullPath of that <see cref="UltraNavigationBarLocation"/>.</para>
        /// </remarks>
        [MiscLocalizedDescription("UltraNavigationBarLocation_P_DisplayText")]
        [AppStylistCategory(AppStylistCategory.LC_Behavior)]
        public string DisplayText
        {
            get
            {
                // Never returns null; after ResetDisplayText the field holds null but callers see
                // an empty string.
                return this.displayText != null ? displayText : string.Empty;
            }
            set
            {
                // Compares against the raw field, so assigning an empty string when the field is
                // null still counts as a change and raises a notification.
                if (value != this.displayText)
                {
                    this.displayText = value;
                    // For DisplayText, NotifyPropertyChange also checks the new text against the
                    // bar's path separator and invalidates cached text sizes before raising the
                    // change.
                    this.NotifyPropertyChange(NavigationBarPropertyIds.DisplayText);
                }
            }
        }
        /// <summary>
        /// Indicates whether the <see cref="DisplayText"/> should be serialized.
        /// </summary>
        /// <returns>True only if the <see cref="DisplayText"/> is not null and has a length greater than zero.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeDisplayText()
        {
            // Null and empty both count as unset, so an empty DisplayText is not written out.
            return this.displayText != null ? displayText.Length > 0 : false;
        }
        /// <summary>
        /// Resets the <see cref="DisplayText"/> to null.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetDisplayText()
        {
            // Assigns through the property so the usual change notification and cache invalidation
            // run.
            this.DisplayText = null;
        }


        /// <summary>
        /// [Browsable(false) - Infragistics consumption only (not COM compatible)]
        /// Gets the resolved DisplayText that will be displayed to the end-user.
        /// </summary>
        /// <remarks>
        /// <para class="body">The DisplayText is used when it is set (not null and greater than zero length); otherwise the resolved text
        /// of the <see cref="UltraNavigationBarLocation"/> is used, and if that is not set either, its key.</para>
        /// 
        /// <para class="body">Changing the DisplayText of a <see cref="UltraNavigationBarLocation"/> will not change the FullPath of that <see cref="UltraNavigationBarLocation"/>.</para>
        /// </remarks>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string DisplayTextResolved
        {
            get
            {
                // Resolution order is DisplayText, then TextResolved, then Key. For example, with
                // DisplayText empty, Text null and Key "docs", TextResolved already returns
                // "docs", so the result is "docs"; with Text set to "" the second test fails and
                // Key is returned directly.
                string displayText = this.DisplayText;

                // If the DisplayText property is not null and has at least one character, use it.
                //
                if (displayText != null && displayText.Length > 0)
                    return displayText;

                // If not, use the text of the location.
                //
                string text = this.TextResolved;
                // TextResolved returns Key when Text is null, so this null check also covers a
                // null key.
                if (text != null && text.Length > 0)
                    return text;

                // If that is not set either, use the key of the location.
                //
                return this.Key;
            }
        }


        /// <summary>
        /// [Browsable(false) - Infragistics consumption only (not COM compatible)]
        /// Gets the DropDownButtonVisible value for this <see cref="UltraNavigationBarLocation"/> taking into account the settings of the containing <see cref="UltraNavigationBar"/>.
        /// </summary>
        /// <remarks>
        /// <para class="body">The <see cref="UltraNavigationBarLocationSettings.DropDownButtonVisible"/> of the <see cref="Settings"/> of this location is applied first.
        /// If it is not set, then the value in <see cref="UltraNavigationBar.LocationSettings"/> is applied.
        /// If neither is set, root locations always show the drop-down button and other locations only show it when they have child locations.
        /// </para>
        /// </remarks>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual DropDownButtonVisible DropDownButtonVisibleResolved
        {
            get
            {

                // Resolves against the bar each time; a detached location gets a null bar and so
                // only its own settings count.
                UltraNavigationBar navigationBar = this.NavigationBar;

                // HasSettings is true only when the settings object differs from its defaults, so
                // an accessed but unchanged settings object is treated like no settings, and the
                // lazy Settings getter is not triggered.
                UltraNavigationBarLocationSettings locationSettings     = this.HasSettings ? this.settings : null;
                UltraNavigationBarLocationSettings navigationBarSettings = navigationBar != null && navigationBar.HasLocationSettings ? navigationBar.LocationSettings : null;

                DropDownButtonVisible dropDownButtonVisible = locationSettings != null ? locationSettings.DropDownButtonVisible : DropDownButtonVisible.Default;
                DropDownButtonVisible navigationBarDropDownButtonVisible = navigationBarSettings != null ? navigationBarSettings.DropDownButtonVisible : DropDownButtonVisible.Default;

                // The location's own value wins over the bar's. For example, location Default with
                // bar IfHasChildren gives IfHasChildren, while both Default on a non-root location
                // also gives IfHasChildren, but through the final fallback.
                if (dropDownButtonVisible != DropDownButtonVisible.Default)
                    return dropDownButtonVisible;

                if (navigationBarDropDownButtonVisible != DropDownButtonVisible.Default)
                    return navigationBarDropDownButtonVisible;

                // We should only show dropdown buttons by default on the root locations
                //
                return this.IsRootLocation
                    ? DropDownButtonVisible.Always
                    : DropDownButtonVisible.IfHasChildren;
            }
        }

        /// <summary>
        /// True when the resolved style is Always, or IfHasChildren and the location has at least
        /// one child; every other resolved value gives no drop-down button. GetButtonSize reserves
        /// drop-down width on this basis, and TextButtonDrawsOuterRightBorder reads it.
        /// </summary>
        internal bool HasDropDownButton
        {
            get
            {
                switch (this.DropDownButtonVisibleResolved)
                {
                    case DropDownButtonVisible.Always:
                        return true;
                    case DropDownButtonVisible.IfHasChildren:
                        // HasLocations reads the Locations getter, so this can create an empty
                        // child collection as a side effect.
                        return this.HasLocations;
                }
                return false;
            }
        }


        /// <summary>
        /// Gets or sets a value that determines whether the displayed text of this location is included when the displayed text of the containing navigation bar is accessed.
        /// </summary>
        /// <remarks>
        /// <para class="body">This property, combined with the <see cref="UltraNavigationBar.PathSeparator"/> property, determines how an <see cref="UltraNavigationBarLocation"/> is represented at runtime.</para>
        /// </remarks>
        [MiscLocalizedDescription("UltraNavigationBarLocation_P_IncludeTextInFullPath")]
        [AppStylistCategory(AppStylistCategory.LC_Behavior)]
        public bool IncludeTextInFullPath
        {
            get
            {
                return includeTextInFullPath;
            }
            set
            {
                // Raises a change notification only for an actual change; this id is not one of
                // the ids NotifyPropertyChange treats as text-related, so no separator check or
                // cache invalidation runs.
                if (value != this.includeTextInFullPath)
                {
                    this.includeTextInFullPath = value;
                    this.NotifyPropertyChange(NavigationBarPropertyIds.IncludeTextInFullPath);
                }
            }
        }
        /// <summary>
        /// Indicates whether the <see cref="IncludeTextInFullPath"/> should be serialized.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeIncludeTextInFullPath()
        {
            // Serialized only when the value differs from the default of true.
            return this.includeTextInFullPath != UltraNavigationBarLocation.defaultIncludeTextInFullPath;
        }
        /// <summary>
        /// Resets the <see cref="IncludeTextInFullPath"/> to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetIncludeTextInFullPath()
        {
            // Assigns through the property so the change notification fires when the value
            // actually changes.
            this.IncludeTextInFullPath = UltraNavigationBarLocation.defaultIncludeTextInFullPath;
        }
        /// <summary>
        /// [Browsable(false) - Infragistics consumption only (not COM compatible)]
        /// Gets a value indicating whether the text of this <see cref="UltraNavigationBarLocation"/> is in the display path of the containing <see cref="UltraNavigationBar"/>.
        /// </summary>
        /// <remarks>
        /// Text is in the display path of the <see cref="UltraNavigationBar"/> if:
        /// <list type="bullet">
        /// <item>The locations' IncludeTextInFullPath property is set to true, and</item>
        /// <item>The <b>TextResolved</b> is set (greater than zero length).</item>
        /// </list>
        /// </remarks>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IncludeTextInFullPathResolved
        {
            get
            {
                // Uses TextResolved (Text, or Key when Text is null) and ignores DisplayText. For
                // example, Text "" gives false even with a non-empty key, and Text null with Key
                // "a" gives true.
                return this.includeTextInFullPath ? this.TextResolved.Length > 0 : false;
            }
        }


        /// <summary>
        /// Each of these Is... flags recomputes the whole State, which walks to the bar and
        /// searches the UI element tree; code that needs several flags can read State once and test
        /// the bits itself.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsButtonActive
        {
            get
            {
                LocationUIState state = this.State;

                // State is a flags value, so the test masks the single bit instead of comparing
                // the whole value.
                return (state & LocationUIState.ButtonActive) == LocationUIState.ButtonActive;
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsListItemActive
        {
            get
            {
                LocationUIState state = this.State;

                return (state & LocationUIState.ListItemActive) == LocationUIState.ListItemActive;
            }
        }


        /// <summary>
        /// Set only when the location's UI element reports hot tracking of the text button through
        /// its HotTrackingState, and never in design mode.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsTextButtonHotTracked
        {
            get
            {
                return (this.State & LocationUIState.TextButtonHotTracked) == LocationUIState.TextButtonHotTracked;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsDropDownButtonHotTracked
        {
            get
            {
                return (this.State & LocationUIState.DropDownButtonHotTracked) == LocationUIState.DropDownButtonHotTracked;
            }
        }

        /// <summary>
        /// Set by State only while this location's parent is the expanded location and the shared
        /// hot-tracked list item belongs to this location.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsListItemHotTracked
        {
            get
            {
                return (this.State & LocationUIState.ListItemHotTracked) == LocationUIState.ListItemHotTracked; ;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsExpanded
        {
            // True when the bar's ExpandedLocation is this location; State reports Normal in
            // design mode, so this reads false there.
            get
            {
                return (this.State & LocationUIState.Expanded) == LocationUIState.Expanded;
            }
            set
            {
                UltraNavigationBar navigationBar = this.NavigationBar;

                // Expanding requires an attached bar and throws otherwise; setting false on a
                // detached location is silently ignored.
                if (value == true && navigationBar == null)
                    throw new Exception(SR.GetString("UltraNavigationBarLocation_Exception_CannotExpand"));

                // Setting false clears the bar's ExpandedLocation whichever location is currently
                // expanded, not only when it is this one.
                if (navigationBar != null)
                    navigationBar.ExpandedLocation = value ? this : null;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsPressed
        {
            get
            {
                return (this.State & LocationUIState.Pressed) == LocationUIState.Pressed;
            }
        }

        /// <summary>
        /// Virtual, so subclasses can change how selection is reported; the base reads the Selected
        /// bit that State sets from the bar's SelectedLocations.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IsSelected
        {
            get
            {
                return (this.State & LocationUIState.Selected) == LocationUIState.Selected;
            }
        }


        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int MaximumTextButtonWidthResolved
        {
            get
            {
                // A location-level value of 0 means "not set" and lets the bar's location settings
                // supply the width.
                int width = this.HasSettings ? this.Settings.MaximumTextButtonWidth : 0;
                UltraNavigationBar navigationBar = this.NavigationBar;
                // The bar's value is consulted only when the location value is exactly 0; any
                // other location value, even a negative one, leaves navigationBarWidth at 0.
                int navigationBarWidth = width == 0 && navigationBar != null && navigationBar.HasLocationSettings ? navigationBar.LocationSettings.MaximumTextButtonWidth : 0;

                width = Math.Max(width, navigationBarWidth);
                // Non-positive results fall back to the bar's full width, or to 200 when detached.
                // Examples: location 0 and bar 150 give 150; both 0 with a bar 400 wide give 400;
                // location 10 gives 10, which the next line raises to 16.
                width = width > 0 ? width : navigationBar == null ? 200 : navigationBar.Width;

                // Clamped from below by minimumTextButtonWidth, so the result is at least 16.
                return Math.Max(width, UltraNavigationBarLocation.minimumTextButtonWidth);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int MaximumDropDownItemsResolved
        {
            get
            {
                UltraNavigationBar navigationBar = this.NavigationBar;

                // -1 marks "not set" at the location level, so the bar's setting is consulted only
                // in that case.
                int maxItems = this.HasSettings ? this.Settings.MaximumDropDownItems : -1;
                int navigationBarMax = maxItems == -1 && navigationBar != null && navigationBar.HasLocationSettings ? navigationBar.LocationSettings.MaximumDropDownItems : -1;

                // Max merges the two values because at most one of them can differ from -1 here,
                // unless the location holds a value below -1, in which case Max yields -1.
                maxItems = Math.Max(maxItems, navigationBarMax);

                // Positive values are used as given. For example, location -1 with bar 5 gives 5.
                if (maxItems > 0)
                    return maxItems;

                // 0 means "show every child": the count of visible child locations is returned,
                // which also creates the child collection if needed.
                if (maxItems == 0)
                    return this.Locations.VisibleCount;

                // Neither level set (both -1): a built-in limit of 18 items applies.
                return 18;
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UltraNavigationBar NavigationBar
        {
            // Recomputed on every access by walking the parent chain, and many resolved properties
            // call it; keep that in mind before adding it to hot paths.
            get { return this.GetNavigationBar(); }
        }
        /// <summary>
        /// Starts from Parent rather than this, climbs until it finds an ancestor that reports
        /// IsRootLocation, and lets that root's own, overridable GetNavigationBar supply the bar. A
        /// chain that ends without reaching a root gives null, as does a detached location.
        /// </summary>
        internal virtual UltraNavigationBar GetNavigationBar()
        {
            UltraNavigationBarLocation location = this.Parent;

            while (location != null)
            {
                if (location.IsRootLocation)
                    return location.GetNavigationBar();

                location = location.Parent;
            }

            return null;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UltraNavigationBarLocation SelectedLocation
        {
            // Delegates to the bar's SelectedLocations for the selection that belongs under this
            // location; detached locations have none.
            get
            {
                UltraNavigationBar navigationBar = this.NavigationBar;

                if (navigationBar == null)
                    return null;

                return navigationBar.SelectedLocations.GetSelectedLocation(this);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public NavigationBarLocationsCollection Locations
        {
            get
            {
                // Lazily created on first access and hooked to SubObjectPropChangeHandler so
                // changes inside the collection reach OnSubObjectPropChanged and are reported as a
                // Locations change.
                if (this.locations == null)
                {
                    this.locations = new NavigationBarLocationsCollection(this);
                    this.locations.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                return this.locations;
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasLocations
        {
            get
            {
                // Reads through the Locations getter, so asking this question allocates an empty
                // collection when none exists yet.
                return this.Locations.Count >= 1;
            }
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeLocations()
        {
            // Checks the field first so that the serialization check never creates a collection.
            return null != this.locations && this.locations.ShouldSerialize();
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetLocations()
        {
            // The parameterless reset passes false for reInitialize.
            this.ResetLocations(false);
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetLocations(bool reInitialize)
        {
            // Does nothing when the collection was never created; otherwise the collection's own
            // Reset decides what reInitialize changes.
            if (null != this.locations)
                this.locations.Reset(reInitialize);
        }


        /// <summary>
        /// The base class always answers false; only a subclass override can make a location a
        /// root. GetNavigationBar, Level, DropDownButtonVisibleResolved and
        /// TextButtonDisplayStyleResolved all depend on this answer.
        /// </summary>
        internal virtual bool IsRootLocation
        {
            get
            {
                return false;
            }
        }

        internal bool IsRootLocationAndSelectedLocation
        {
            get
            {
                UltraNavigationBar navigationBar = this.NavigationBar;

                // True only for a root location that is attached to a bar and is that bar's
                // currently selected location.
                return this.IsRootLocation && navigationBar != null && navigationBar.SelectedLocation == this;
            }
        }


        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UltraNavigationBarLocation Parent
        {
            get
            {
                // The parent is the owner of the collection this location sits in, so a location
                // has a parent only while it belongs to a collection.
                return this.parentCollection == null
                    ? null
                    : this.parentCollection.Parent;
            }
        }
        /// <summary>
        /// Set by InitParentCollection and cleared by OnRemovedFromCollection; Parent, Index, Level
        /// and the Visible setter all read this field.
        /// </summary>
        internal NavigationBarLocationsCollection ParentCollection
        {
            get { return this.parentCollection; }
        }


        /// <summary>
        /// Only records the collection; the cached index is refreshed lazily by Index when the
        /// collection's version differs from the last synced one.
        /// </summary>
        internal void InitParentCollection(NavigationBarLocationsCollection parentCollection)
        {
            this.parentCollection = parentCollection;
        }


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [MergableProperty(false)]
        public int Index
        {
            get
            {
                NavigationBarLocationsCollection parentCollection = this.parentCollection;

                // Recomputes when the collection's version differs from the one last synced or
                // when no index is cached. IndexOf is linear, so the cache avoids repeated scans
                // between collection changes.
                if (parentCollection != null && (this.versionNumbers.ParentCollectionVersion != parentCollection.Version
                    || this.cachedIndex == -1))
                {
                    // The version is synced before IndexOf runs, so the cached index and the
                    // stored version always describe the same collection state.
                    this.versionNumbers.SyncParentCollectionVersion(parentCollection.Version);
                    this.cachedIndex = parentCollection.IndexOf(this);
                }

                // A detached location returns whatever is cached, which OnRemovedFromCollection
                // resets to -1.
                return this.cachedIndex;
            }
        }

        /// <summary>
        /// Gets or sets the settings to apply to this <see cref="UltraNavigationBarLocation"/>.
        /// </summary>
        [MiscLocalizedDescription("UltraNavigationBarLocation_P_Settings")]
        [AppStylistCategory(AppStylistCategory.LC_Behavior)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public UltraNavigationBarLocationSettings Settings
        {
            get
            {
                // Created on first read and subscribed so that changes inside it arrive in
                // OnSubObjectPropChanged as a Settings change. Reading Settings alone doesn't make
                // HasSettings true; a value must differ from its default first.
                if (this.settings == null)
                {
                    this.settings = new UltraNavigationBarLocationSettings(this);
                    this.settings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }
                return this.settings;
            }
        }
        /// <summary>
        /// Gets a value indicating whether the contents of the <see cref="Settings"/> property should be serialized into code.
        /// </summary>
        /// <returns>
        /// True if the contents of the <see cref="Settings"/> property should be serialized into code otherwise false.
        /// </returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeSettings()
        {
            // Doesn't use the Settings getter, so the check never creates a settings object.
            return this.settings != null ? this.settings.ShouldSerialize() : false;
        }
        /// <summary>
        /// Resets the <see cref="Settings"/> to their default values.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetSettings()
        {
            // A never-created settings object has nothing to reset.
            if (this.settings != null)
                this.settings.Reset();
        }

        internal bool HasSettings
        {
            get
            {
                // Relies on the serialization check, so "has settings" means "has settings that
                // differ from defaults".
                return this.ShouldSerializeSettings();
            }
        }



        /// <summary>
        /// Gets or sets the text associated with this location.
        /// </summary>
        [MiscLocalizedDescription("UltraNavigationBarLocation_P_Text")]
        [AppStylistCategory(AppStylistCategory.LC_Behavior)]
        public string Text
        {
            get
            {
                // Never returns null, but callers that must tell "unset" from empty should use
                // ShouldSerializeText or TextResolved, which still see the null.
                return this.text != null ? this.text : string.Empty;
            }
            set
            {
                // Compares with the raw field, so assigning "" over null counts as a change, and
                // the notification path then checks the text against the path separator and may
                // throw.
                if (value != this.text)
                {
                    this.text = value;
                    NotifyPropertyChange(NavigationBarPropertyIds.Text);
                }
            }
        }
        /// <summary>
        /// Indicates whether the <see cref="Text"/> should be serialized.
        /// </summary>
        /// <returns>True only if the <see cref="Text"/> has been set (is not null).</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeText()
        {
            // Any non-null text is serialized, including an empty string, which keeps an
            // explicitly empty text distinct from an unset one.
            return this.text != null;
        }
        /// <summary>
        /// Resets the <see cref="Text"/> to null.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetText()
        {
            // Sets the field back to null through the property, so TextResolved falls back to the
            // key again and the change notification runs.
            this.Text = null;
        }

        /// <summary>
        /// [Browsable(false) - Infragistics consumption only (not COM compatible)]
        /// Gets the resolved text, which is the key when no text has been set.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string TextResolved
        {
            get
            {
                // Only null falls back to the key; an empty Text is returned as is. For example,
                // Key "c" with Text "" gives "", which makes IncludeTextInFullPathResolved false.
                if (this.text == null)
                    return this.Key;

                return this.text;
            }
        }


        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TextButtonDisplayStyle TextButtonDisplayStyleResolved
        {
            get
            {
                UltraNavigationBar navigationBar = this.NavigationBar;

                // Same precedence as DropDownButtonVisibleResolved: the location's non-default
                // settings, then the bar's, then a built-in rule.
                UltraNavigationBarLocationSettings locationSettings = this.HasSettings ? this.settings : null;
                UltraNavigationBarLocationSettings navigationBarSettings = navigationBar != null && navigationBar.HasLocationSettings ? navigationBar.LocationSettings : null;

                TextButtonDisplayStyle textButtonDisplayStyle = locationSettings != null ? locationSettings.TextButtonDisplayStyle : TextButtonDisplayStyle.Default;
                TextButtonDisplayStyle navigationBarTextButtonDisplayStyle = navigationBarSettings != null ? navigationBarSettings.TextButtonDisplayStyle : TextButtonDisplayStyle.Default;

                if (textButtonDisplayStyle != TextButtonDisplayStyle.Default)
                    return textButtonDisplayStyle;

                if (navigationBarTextButtonDisplayStyle != TextButtonDisplayStyle.Default)
                    return navigationBarTextButtonDisplayStyle;

                bool isRootLocation = this.IsRootLocation;

                // The built-in rule differs by role. For an attached root location it returns
                // TextOnly only when the root is the bar's selected location and has non-empty
                // DisplayTextResolved, otherwise Hidden. Every other location gets TextOnly. Image
                // styles therefore only come from explicit settings.
                if (navigationBar != null && isRootLocation)
                {
                    bool locationIsSelected = navigationBar.SelectedLocation == this;
                    bool hasText = this.DisplayTextResolved.Length > 0;

                    // The root location only shows its text when it is selected and has text
                    //
                    bool display = locationIsSelected && hasText;

                    return display ? TextButtonDisplayStyle.TextOnly : TextButtonDisplayStyle.Hidden;
                }

                return TextButtonDisplayStyle.TextOnly;
            }
        }

        internal bool HasTextButton
        {
            get
            {
                // Each of these three properties resolves the display style again through
                // GetTextButtonInfo; callers needing more than one flag can call GetTextButtonInfo
                // once instead.
                bool hasTextButton;
                bool hasText;
                bool hasImage;

                this.GetTextButtonInfo(out hasTextButton, out hasText, out hasImage);

                return hasTextButton;
            }
        }

        internal bool HasText
        {
            get
            {
                bool hasTextButton;
                bool hasText;
                bool hasImage;

                this.GetTextButtonInfo(out hasTextButton, out hasText, out hasImage);

                return hasText;
            }
        }

        internal bool HasImage
        {
            get
            {
                bool hasTextButton;
                bool hasText;
                bool hasImage;

                this.GetTextButtonInfo(out hasTextButton, out hasText, out hasImage);

                return hasImage;
            }
        }
        /// <summary>
        /// Maps the resolved style to three flags: any style other than Hidden gets a text button;
        /// ImageAndText and ImageOnly set hasImage; ImageAndText and TextOnly set hasText.
        /// GetButtonSize uses hasImage and hasText to decide which widths to count.
        /// </summary>
        internal void GetTextButtonInfo(out bool hasTextButton, out bool hasText, out bool hasImage)
        {
            TextButtonDisplayStyle textButtonDisplayStyle = this.TextButtonDisplayStyleResolved;

            hasTextButton = textButtonDisplayStyle != TextButtonDisplayStyle.Hidden;
            hasImage = textButtonDisplayStyle == TextButtonDisplayStyle.ImageAndText ||
                       textButtonDisplayStyle == TextButtonDisplayStyle.ImageOnly;
            hasText = textButtonDisplayStyle == TextButtonDisplayStyle.ImageAndText ||
                      textButtonDisplayStyle == TextButtonDisplayStyle.TextOnly;
        }


        /// <summary>
        /// Gets or sets the tool tip text associated with this location.
        /// </summary>
        /// <remarks>
        /// The <see cref="ToolTipText"/> property determines the tool tip displayed when the mouse hovers over this location.
        /// </remarks>
        [MiscLocalizedDescription("UltraNavigationBarLocation_P_ToolTipText")]
        [AppStylistCategory(AppStylistCategory.LC_Behavior)]
        public string ToolTipText
        {
            get
            {
                // Never returns null, although Reset stores null in the field.
                return this.toolTipText != null ? this.toolTipText : string.Empty;
            }
            set
            {
                // Compares with the raw field and notifies only on a real change; tool tip text is
                // not checked against the path separator.
                if (value != this.toolTipText)
                {
                    this.toolTipText = value;
                    this.NotifyPropertyChange(NavigationBarPropertyIds.ToolTipText);
                }
            }
        }
        /// <summary>
        /// Indicates whether the <see cref="ToolTipText"/> should be serialized.
        /// </summary>
        /// <returns>True only if the ToolTipText is not null and has a length greater than zero.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeToolTipText()
        {
            // Null and empty both count as "no tool tip text", so neither is serialized.
            return this.toolTipText != null ? this.toolTipText.Length > 0 : false;
        }
        /// <summary>
        /// Resets the <see cref="ToolTipText"/> to null.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetToolTipText()
        {
            // Sets the field to null through the property so the change is reported.
            this.ToolTipText = null;
        }


        internal bool HasToolTipText
        {
            // Shares the serialization rule, so DisplayToolTip uses ToolTipText only when it is
            // non-empty.
            get { return this.ShouldSerializeToolTipText(); }
        }


        /// <summary>
        /// Gets or sets a value indicating whether this location will be visible in the <see cref="UltraNavigationBar"/> display area.
        /// </summary>
        [MiscLocalizedDescription("UltraNavigationBarLocation_P_Visible")]
        [AppStylistCategory(AppStylistCategory.LC_Behavior)]
        public virtual bool Visible
        {
            get
            {
                return this.visible;
            }
            set
            {
                // The steps run in order: store the flag, let the parent collection rebuild its
                // visible-member data, re-check the selection only when the location became
                // hidden, then raise the notification.
                if (value != this.visible)
                {
                    this.visible = value;

                    // Without this reset the parent collection's visible members would still
                    // reflect the old flag, for example in the VisibleCount used by
                    // MaximumDropDownItemsResolved.
                    if (this.parentCollection != null)
                        this.parentCollection.ResetVisibleMembers();

                    UltraNavigationBar navigationBar = null;

                    // The bar is looked up only when hiding; showing a location skips the
                    // selection check.
                    if (this.visible == false)
                        navigationBar = this.NavigationBar;

                    if (navigationBar != null)
                        navigationBar.SelectedLocations.VerifyForVisibility();

                    this.NotifyPropertyChange(NavigationBarPropertyIds.Visible);
                }
            }
        }
        /// <summary>
        /// Indicates whether the <see cref="Visible"/> should be serialized.
        /// </summary>
        /// <returns>True only if the <see cref="Visible"/> property has been set to a value other than its default (True).</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeVisible()
        {
            // Serialized only when the flag is false, the opposite of the default.
            return this.visible != UltraNavigationBarLocation.defaultVisible;
        }
        /// <summary>
        /// Resets the <see cref="Visible"/> to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetVisible()
        {
            // Goes through the setter so the collection and selection bookkeeping run as well.
            this.Visible = UltraNavigationBarLocation.defaultVisible;
        }

        /// <summary>
        /// [Browsable(false) - Infragistics consumption only (not COM compatible)]
        /// Gets a value indicating if this <see cref="UltraNavigationBarLocation"/> is visible on the <see cref="UltraNavigationBar"/> or if one of its ancestors is not visible.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool VisibleResolved
        {
            get
            {
                // Checks this location and every ancestor that still has a parent; the top of the
                // chain, which has no parent, is never tested. For example, a visible grandchild
                // under a hidden child returns false, while a hidden root alone does not make its
                // descendants return false.
                UltraNavigationBarLocation location = this;

                while (location.Parent != null)
                {
                    if (location.Visible == false)
                        return false;

                    location = location.Parent;
                }

                return true;
            }
        }


        /// <summary>
        /// Returns the strings a location can be matched by: the resolved text (or key when that is
        /// empty), followed by DisplayText when it is set. LocationFromText matches against them
        /// and VerifyTextAgainstPathSeparator checks them.
        /// </summary>
        internal string[] ComparisonStrings
        {
            get
            {
                string textResolved = this.TextResolved;
                // TextResolved is already the key when Text is null, so this fallback changes the
                // result only when Text is an empty string.
                string text = textResolved != null && textResolved.Length > 0
                    ? textResolved
                    : this.Key;

                bool hasText = text.Length > 0;
                bool hasDisplayText = this.displayText != null && this.displayText.Length > 0;

                // Example: Text "", Key "docs", DisplayText "Documents" gives {"docs",
                // "Documents"}; with no DisplayText it gives {"docs"}.
                if (hasText && hasDisplayText)
                    return new string[] { text, this.displayText };

                if (hasText)
                    return new string[] { text };

                // Reached only when both the text and the key are empty; DisplayText is then also
                // empty or null, so the single element is empty or null.
                // VerifyTextAgainstPathSeparator skips such strings.
                return new string[] { this.displayText };
            }
        }

        #endregion // Functional Properties

        #region Visual Properties

        /// <summary>
        /// The combined width of the text and drop-down buttons; the individual widths from
        /// GetButtonSize are discarded here.
        /// </summary>
        internal Size Size
        {
            get
            {
                int textButtonWidth;
                int dropDownButtonWidth;

                return this.GetButtonSize(out textButtonWidth, out dropDownButtonWidth);
            }
        }

        /// <summary>
        /// The text button draws the outer right edge itself only when no drop-down button follows
        /// it; GetButtonSize takes one pixel off the text button width in that case.
        /// </summary>
        internal bool TextButtonDrawsOuterRightBorder
        {
            get
            {
                return this.HasDropDownButton == false;
            }
        }


        /// <summary>
        /// Searches the bar's element tree for the LocationUIElement whose context is this location
        /// on every access; null when the bar is detached, has no element yet, or this location is
        /// not currently displayed.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public LocationUIElement UIElement
        {
            get
            {
                UltraNavigationBar navigationBar = this.NavigationBar;
                UltraNavigationBarUIElement navigationBarUIElement = navigationBar == null ? null : navigationBar.UIElement;

                if (navigationBarUIElement == null)
                    return null;

                LocationUIElement locationUIElement = navigationBarUIElement.GetDescendant(typeof(LocationUIElement), this) as LocationUIElement;

                return locationUIElement;
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public LocationUIState State
        {
            get
            {
                UltraNavigationBar navigationBar = this.NavigationBar;

                // In design mode, or without a bar, only Normal is reported, so none of the Is...
                // flags can be true there.
                if (navigationBar == null || navigationBar.IsDesignMode)
                    return LocationUIState.Normal;

                LocationUIState state = LocationUIState.Normal;

                LocationUIElement locationUIElement = this.UIElement;

                if (locationUIElement != null)
                {
                    // Hot-tracking and pressed bits come from the location's current UI element,
                    // so they are missing while the location is not displayed.
                    state |= locationUIElement.HotTrackingState;
                    state |= locationUIElement.PressedState;
                }

                // The active location is marked as an active list item while any location is
                // expanded (a drop-down is open), otherwise as the active button.
                if (navigationBar.ActiveLocation == this)
                    state |= navigationBar.ExpandedLocation != null ? LocationUIState.ListItemActive : LocationUIState.ButtonActive;

                UltraNavigationBarLocation expandedLocation = navigationBar.ExpandedLocation;

                if (expandedLocation != null)
                {
                    if (expandedLocation == this)
                    {
                        state |= LocationUIState.Expanded;
                    }
                    else if (expandedLocation == this.Parent)
                    {
                        // The hot-tracked list item is held in a static field of
                        // LocationExpansionManager shared by every location, so the bit is set
                        // only when this location's parent is the expanded location and that
                        // shared item belongs to this location.
                        LocationListItemUIElement hotTrackingItem = LocationExpansionManager.hotTrackingItem;

                        if (hotTrackingItem != null && hotTrackingItem.Location == this)
                            state |= LocationUIState.ListItemHotTracked;
                    }
                }

                // Selection comes from the bar's SelectedLocations collection, independent of any
                // UI element.
                if (navigationBar.SelectedLocations.IsSelected(this))
                    state |= LocationUIState.Selected;

                return state;
            }
        }

        /// <summary>
        /// [Browsable(false) - Infragistics consumption only (not COM compatible)]
        /// Gets the level of this <see cref="UltraNavigationBarLocation"/>, relative to other locations.
        /// </summary>
        /// <remarks>
        /// <para class="body">If this is the root location, then it has a level of zero.  Each successive level of child location, increments the level by one.</para>
        /// </remarks>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Level
        {
            get
            {
                // Root locations are level 0 and detached non-root locations report -1.
                if (this.IsRootLocation)
                    return 0;

                if (this.parentCollection == null)
                    return -1; // Not attached.

                // Counts steps up to the first root ancestor; for example, a child of the root
                // gives 1 and its child 2. The loop expects an attached location's ancestors to
                // end at a root location.
                int level = 0;
                UltraNavigationBarLocation location = this;

                while (location.IsRootLocation == false)
                {
                    ++level;

                    location = location.Parent;
                }

                return level;
            }
        }

        #endregion Visual Properties

        #region Methods (Internal)

        /// <summary>
        /// The base class answers false; a subclass returning true lets
        /// VerifyTextAgainstPathSeparator skip two leading backslashes before looking for the
        /// separator.
        /// </summary>
        internal virtual bool CanStartWithNetworkPrefix
        {
            get
            {
                return false;
            }
        }


        /// <summary>
        /// Called when the location leaves its collection. The bar is looked up before
        /// parentCollection is cleared because NavigationBar walks the parent chain; after the
        /// clear it would be null.
        /// </summary>
        internal void OnRemovedFromCollection()
        {
            UltraNavigationBar navigationBar = this.NavigationBar;

            if (navigationBar != null && navigationBar.ActiveLocation == this)
                navigationBar.SetActiveLocationHelper(null, true, true);

            this.parentCollection = null;
            // Resetting the cache makes Index report -1 while detached and recompute once the
            // location is attached again.
            this.cachedIndex = -1;
        }

        /// <summary>
        /// Changes raised inside the settings object or the child collection are re-raised as
        /// Settings or Locations changes of this location; changes from any other source are not
        /// forwarded.
        /// </summary>
        protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
        {
            if (propChange.Source == this.settings)
                this.NotifyPropertyChange(NavigationBarPropertyIds.Settings, propChange);
            else if (propChange.Source == this.locations)
                this.NotifyPropertyChange(NavigationBarPropertyIds.Locations, propChange);
        }
        /// <summary>
        /// The base class handles its own processing first. A key change on an attached location
        /// then gets the same treatment as a text change, because the key feeds TextResolved and
        /// ComparisonStrings.
        /// </summary>
        protected override void OnObjectPropChanged(PropChangeInfo propChange)
        {
            base.OnObjectPropChanged(propChange);

            // The as-cast to a nullable NotifyId yields null for property ids of any other type,
            // so only a genuine Key change matches.
            if ( this.NavigationBar != null &&
                (propChange.PropId as SubObjectBase.NotifyId?) == SubObjectBase.NotifyId.Key )
            {
                this.OnTextRelatedPropertyChanged(true);
            }
        }

        #region NotifyPropertyChange

        /// <summary>
        /// Builds the change info with this location as source and no nested trigger.
        /// </summary>
        private void NotifyPropertyChange(NavigationBarPropertyIds propId)
        {
            this.NotifyPropertyChange(propId, new PropChangeInfo(this, propId, null));
        }
        /// <summary>
        /// Text and DisplayText changes are checked against the path separator and dirty the cached
        /// text sizes; a Settings change only dirties the sizes, since settings don't alter the
        /// strings. Every id is then passed on through NotifyPropChange.
        /// </summary>
        private void NotifyPropertyChange(NavigationBarPropertyIds propId, PropChangeInfo trigger)
        {
            if (propId == NavigationBarPropertyIds.Text || propId == NavigationBarPropertyIds.DisplayText)
                this.OnTextRelatedPropertyChanged(true);
            else if (propId == NavigationBarPropertyIds.Settings)
                this.OnTextRelatedPropertyChanged(false);
            
            this.NotifyPropChange(propId, trigger);

        }
        /// <summary>
        /// Runs in a fixed order: the separator check (which may throw and so stop the rest), then
        /// the text size caches are marked dirty, then, for a selected location, the bar's metrics
        /// are told to re-evaluate whether the navigation path fits.
        /// </summary>
        private void OnTextRelatedPropertyChanged(bool verifyAgainstPathSeparator)
        {
            UltraNavigationBar navigationBar = this.NavigationBar;

            if (verifyAgainstPathSeparator && navigationBar != null)
                this.VerifyTextAgainstPathSeparator(navigationBar);

            // Resetting both text-size versions to the dirty number makes the next GetButtonSize
            // and GetListItemSize re-measure, as long as the bar's text-size version is not itself
            // 0.
            this.versionNumbers.DirtyTextSizeVersions();

            if (navigationBar != null && this.IsSelected)
                navigationBar.Metrics.DirtyNavigationPathFullyVisible();
        }

        #endregion //NotifyPropertyChange

        /// <summary>
        /// Disposes the owned settings and child collection and clears the fields, so the lazy
        /// getters would create fresh objects if used afterwards; the base disposal runs last.
        /// </summary>
        protected override void OnDispose()
        {
            if (this.settings != null)
            {
                this.settings.Dispose();
                this.settings = null;
            }

            if (this.locations != null)
            {
                this.locations.Dispose();
                this.locations = null;
            }

            base.OnDispose();
        }


        /// <summary>
        /// Builds the path by prepending, starting from this location and climbing through its
        /// parents. With AllAncestors every ancestor with non-empty resolved text is included;
        /// otherwise the walk stops at the first ancestor whose IncludeTextInFullPathResolved is
        /// false.
        /// </summary>
        public string GetFullPath(FullPathFormat format)
        {
            StringBuilder sb = new StringBuilder();

            this.GetFullPathHelper(sb, true, format == FullPathFormat.AllAncestors);

            return sb.ToString();
        }
        /// <summary>
        /// Example with separator "\": a grandchild "G" (terminal) adds "G"; its parent "C" adds
        /// "C\" in front, giving "C\G"; a root whose TextResolved is empty then stops the default
        /// walk, or adds nothing under AllAncestors. The result is "C\G" either way.
        /// </summary>
        private bool GetFullPathHelper(StringBuilder sb, bool terminalLocation, bool includeAllAncestors)
        {
            // The terminal location is always considered and takes no separator after its text.
            // Once an ancestor is excluded, none of the ancestors above it are visited either.
            if (includeAllAncestors == false &&
                terminalLocation == false && this.IncludeTextInFullPathResolved == false)
                return false;

            UltraNavigationBar navigationBar = this.NavigationBar;

            // A detached location falls back to a single backslash as separator.
            string separator = terminalLocation
                ? string.Empty
                : navigationBar == null
                    ? "\\"
                    : navigationBar.PathSeparator;
            string text = this.TextResolved;
            // Uses TextResolved, so DisplayText never appears in the path and a location with
            // empty resolved text adds nothing, not even a separator.
            string locationPrefix = text.Length > 0
                ? string.Format("{0}{1}", text, separator)
                : string.Empty;

            if (locationPrefix.Length > 0)
                sb.Insert(0, locationPrefix);

            UltraNavigationBarLocation parent = this.Parent;

            if (parent != null)
                return parent.GetFullPathHelper(sb, false, includeAllAncestors);

            // No more locations in the path.
            //
            return false;
        }

        /// <summary>
        /// True when the text matches one of this location's comparison strings under
        /// current-culture, case-insensitive comparison; children are not searched.
        /// </summary>
        internal bool TextEquals(string text)
        {
            return this.LocationFromText(text, false) == this;
        }
        /// <summary>
        /// Public-facing lookup is always case-insensitive; the third argument exists for the
        /// private overload's recursion.
        /// </summary>
        internal UltraNavigationBarLocation LocationFromText(string text, bool recursive)
        {
            return this.LocationFromText(text, recursive, true);
        }
        /// <summary>
        /// Depth-first search: this location is matched first. If it doesn't match and is itself
        /// part of the path, the search stops with null, so only children of locations excluded
        /// from the path are searched. Children are visited in collection order and the first match
        /// wins.
        /// </summary>
        private UltraNavigationBarLocation LocationFromText(string text, bool recursive, bool ignoreCase)
        {
            StringComparison stringComparison = ignoreCase
                ? StringComparison.CurrentCultureIgnoreCase
                : StringComparison.CurrentCulture;

            string[] stringsToCompare = this.ComparisonStrings;

            if (DoAnyStringsMatch(text, stringsToCompare, stringComparison))
                return this;

            // A location whose text belongs in the path must be matched directly; its children are
            // reached through separate path segments, not through this lookup.
            if (this.IncludeTextInFullPathResolved)
                return null;

            UltraNavigationBarLocation location = null;

            // Children are examined only for a recursive call on a location that has any;
            // HasLocations may create an empty collection here.
            NavigationBarLocationsCollection locations = recursive && this.HasLocations
                ? this.Locations
                : null;

            if (locations != null)
            {
                int count = locations.Count;

                for (int i = 0; i < count; i++)
                {
                    UltraNavigationBarLocation childLocation = locations[i];

                    // Children are always searched recursively with the same case rule, regardless
                    // of how deep the lookup started.
                    location = childLocation.LocationFromText(text, true, ignoreCase);

                    if (location != null)
                        break;
                }
            }

            return location;
        }

        private static bool DoAnyStringsMatch(string text, string[] comparisonStrings, StringComparison stringComparison)
        {
            // string.Equals with a StringComparison treats two nulls as equal, so a null entry
            // from ComparisonStrings matches only a null text.
            for (int i = 0; i < comparisonStrings.Length; i++)
            {
                string possibleText = comparisonStrings[i];

                if (string.Equals(text, possibleText, stringComparison))
                    return true;
            }

            return false;
        }


        /// <summary>
        /// Convenience overload for callers that don't need to know whether the text fits.
        /// </summary>
        internal Size GetButtonSize(out int textButtonWidth, out int dropDownButtonWidth)
        {
            bool isTextFullyVisible = true;

            return this.GetButtonSize(out textButtonWidth, out dropDownButtonWidth, out isTextFullyVisible);
        }
        internal Size GetButtonSize(out int textButtonWidth, out int dropDownButtonWidth, out bool isTextFullyVisible)
        {
            // Ensure if the return value is examined, it will not display incorrect values
            //
            textButtonWidth = 0;
            // All outputs are zeroed first so that a detached location, which returns Size.Empty,
            // never leaves stale widths behind.
            dropDownButtonWidth = 0;
            isTextFullyVisible = false;

            UltraNavigationBar navigationBar = this.NavigationBar;

            if (navigationBar == null)
                return Size.Empty;

            // Get the text area of this location for the button
            //
            bool hasTextButton;
            bool hasText;
            bool hasImage;
            this.GetTextButtonInfo(out hasTextButton, out hasText, out hasImage);

            int buttonTextSizeVersion = this.versionNumbers.ButtonTextSizeVersion;
            int navigationBarLocationTextSizeVersion = navigationBar.versionManager.LocationTextSizeVersion;

            // Re-measures when nothing is cached yet or when this location's synced version
            // differs from the bar's text-size version, which covers both bar-wide invalidation
            // and the dirty value set by OnTextRelatedPropertyChanged.
            bool needToUpdateButtonTextSize = cachedButtonTextSize.IsEmpty == true ||
                buttonTextSizeVersion != navigationBarLocationTextSizeVersion;

            if (needToUpdateButtonTextSize)
            {
                // The version is synced before measuring so that cache and version always move
                // together.
                this.versionNumbers.SyncButtonTextSizeVersion(navigationBarLocationTextSizeVersion);
                this.cachedButtonTextSize = navigationBar.Metrics.GetLocationButtonTextSize(this);
            }

            Margins textPadding = NavigationBarMetrics.LocationButtonTextPadding;
            // The cached size is the bare measured text; padding is added on every call, so
            // changes to the padding constants need no cache invalidation.
            Size buttonTextSize = new Size(cachedButtonTextSize.Width + textPadding.Width, cachedButtonTextSize.Height + textPadding.Height);

            // Get the image area of this location for the button
            //
            Size imageSize = navigationBar.ImageSizeResolved;
            Margins imagePadding = NavigationBarMetrics.LocationButtonImagePadding;

            imageSize.Width += imagePadding.Width;
            imageSize.Height += imagePadding.Height;

            // Only the parts the resolved display style shows are counted in the width.
            int imageWidth = hasImage ? imageSize.Width : 0;
            int textWith = hasText ? buttonTextSize.Width : 0;

            textButtonWidth = textWith + imageWidth;

            int maximumTextButtonWidth = this.MaximumTextButtonWidthResolved;
            // The combined text and image width is clamped to the resolved maximum, which is at
            // least 16.
            textButtonWidth = Math.Min(textButtonWidth, maximumTextButtonWidth);
            // Compares only the padded text width, without the image, against the maximum; callers
            // such as the tool tip logic use this to decide whether the text was cut off.
            isTextFullyVisible = maximumTextButtonWidth == 0 || buttonTextSize.Width <= maximumTextButtonWidth;
            // The drop-down button has a fixed content width of 11 before borders are added.
            dropDownButtonWidth = this.HasDropDownButton
                ? 11
                : 0;

            Size bordersSize = NavigationBarMetrics.LocationButtonBorders;

            // Border width is added only to buttons that exist, and the text button loses one
            // pixel when it draws the outer right border itself. Example: measured text 60 plus 8
            // of padding gives 68, no image and a 200 maximum keep 68, then borders are added and
            // 1 is subtracted when there is no drop-down.
            if (textButtonWidth > 0)
            {
                textButtonWidth += bordersSize.Width;
                textButtonWidth -= this.TextButtonDrawsOuterRightBorder ? 1 : 0;
            }

            if (dropDownButtonWidth > 0)
            {
                dropDownButtonWidth += bordersSize.Width;
            }

            Size returnValue = Size.Empty;

            returnValue.Width = textButtonWidth + dropDownButtonWidth;
            // Height is the taller of the padded image and the padded text, even when the image or
            // text is not shown, plus the border height, so every button keeps the same height.
            returnValue.Height = Math.Max(imageSize.Height, buttonTextSize.Height);

            returnValue.Height += bordersSize.Height;

            return returnValue;
        }

        internal Size GetListItemSize()
        {
            int textAreaWidth = 0;

            return this.GetListItemSize(out textAreaWidth);
        }
        /// <summary>
        /// Mirrors GetButtonSize for an item in a drop-down list, with its own cached measurement
        /// and version number.
        /// </summary>
        internal Size GetListItemSize(out int textAreaWidth)
        {
            textAreaWidth = 0;

            UltraNavigationBar navigationBar = this.NavigationBar;

            if (navigationBar == null)
                return Size.Empty;

            // Get the text area of this location for the button
            //
            int textSizeVersion = this.versionNumbers.ListItemTextSizeVersion;
            int navigationBarLocationTextSizeVersion = navigationBar.versionManager.LocationTextSizeVersion;

            // Same invalidation rule as the button text size, but tracked by the list-item
            // version, so DirtyLocationTextButtonMetrics leaves this cache alone.
            bool needToUpdateButtonTextSize = this.cachedListItemTextSize.IsEmpty == true ||
                textSizeVersion != navigationBarLocationTextSizeVersion;

            if (needToUpdateButtonTextSize)
            {
                this.versionNumbers.SyncListItemTextSizeVersion(navigationBarLocationTextSizeVersion);
                this.cachedListItemTextSize = navigationBar.Metrics.GetLocationListItemTextSize(this);
            }

            Margins textPadding = NavigationBarMetrics.LocationListItemTextPadding;
            Size textSize = new Size(this.cachedListItemTextSize.Width + textPadding.Width, this.cachedListItemTextSize.Height + textPadding.Height);

            // Reports the measured text width without padding, the area in which the text itself
            // is drawn.
            textAreaWidth = this.cachedListItemTextSize.Width;

            // Get the image area of this location for the list item
            //
            Size imageSize = navigationBar.ImageSizeResolved;
            Margins imagePadding = NavigationBarMetrics.LocationListItemImagePadding;

            imageSize.Width += imagePadding.Width;
            imageSize.Height += imagePadding.Height;

            Margins borders = NavigationBarMetrics.LocationListItemBorders;

            // Room for the selected state graphic.
            int selectedItemSelectionWidth = 2;

            Size returnValue = Size.Empty;

            // The padded image width is always included, even when the location has no image, plus
            // 2 pixels for the selection marker; border width is not added, only border height.
            returnValue.Width = (textSize.Width + imageSize.Width) + selectedItemSelectionWidth;
            returnValue.Height = Math.Max(imageSize.Height, textSize.Height);
            returnValue.Height += borders.Height;

            return returnValue;
        }
        #endregion Methods (Internal)

        #region Methods (Public)

        /// <summary>
        /// Indicates whether any properties on the UltraNavigationBarLocation currently differ from their default values.
        /// </summary>
        /// <returns>True only if any properties are to be serialized otherwise false.</returns>
        public bool ShouldSerialize()
        {
            // True as soon as any property differs from its default; the checks for Locations and
            // Settings look only at the fields, so none of these calls creates a sub-object.
            return
                this.ShouldSerializeDisplayText() ||
                this.ShouldSerializeIncludeTextInFullPath() ||
                this.ShouldSerializeKey() ||
                this.ShouldSerializeLocations() ||
                this.ShouldSerializeSettings() ||
                this.ShouldSerializeTag() ||
                this.ShouldSerializeText() ||
                this.ShouldSerializeToolTipText() ||
                this.ShouldSerializeVisible() ||
                false;
        }

        /// <summary>
        /// Each property is reset through its own reset method, so change notifications and the
        /// Visible bookkeeping run just as for individual resets.
        /// </summary>
        public void Reset()
        {
            this.ResetDisplayText();
            this.ResetIncludeTextInFullPath();
            this.ResetKey();
            this.ResetLocations();
            this.ResetSettings();
            this.ResetTag();

            this.ResetText();
            this.ResetToolTipText();

            this.ResetVisible();
        }

        #endregion //Methods (Public)

        #region Methods (Private)


        /// <summary>
        /// Chooses the tool tip text by element kind, lets LocationToolTipDisplaying handlers
        /// change the text or position or cancel, and shows the tip only when the final text is
        /// non-empty.
        /// </summary>
        internal void DisplayToolTip(LocationElementKind elementKind, bool isFullyVisible, Point screenLocation)
        {
            UltraNavigationBar navigationBar = this.NavigationBar;

            if (navigationBar == null)
                return;

            string toolTipText = string.Empty;

            switch (elementKind)
            {
                case LocationElementKind.TextButton:
                    // For the text button, a location that has a text button starts with no text;
                    // otherwise the explicit tool tip is used, falling back to the display text.
                    toolTipText = this.HasTextButton ? string.Empty : this.HasToolTipText ? this.ToolTipText : this.DisplayTextResolved;
                    break;
                case LocationElementKind.DropDownButton:
                    // Drop-down buttons and list items show the explicit tool tip when set;
                    // otherwise they show the display text only when it was not fully visible.
                    toolTipText = this.HasToolTipText ? this.ToolTipText : isFullyVisible ? string.Empty : this.DisplayTextResolved;
                    break;
                case LocationElementKind.ListItem:
                    toolTipText = this.HasToolTipText ? this.ToolTipText : isFullyVisible ? string.Empty : this.DisplayTextResolved;
                    break;
            }

            // The event arguments carry the proposed text, position, location, element kind and
            // visibility flag so handlers can decide with full context.
            LocationToolTipDisplayingEventArgs e = new LocationToolTipDisplayingEventArgs(toolTipText, screenLocation, this, elementKind, isFullyVisible);

            navigationBar.EventManager.FireEvent(UltraNavigationBarEventIds.LocationToolTipDisplaying, e);

            // A cancelled event suppresses the tip; otherwise the handler's text and position
            // replace the proposed ones.
            toolTipText = e.Cancel ? string.Empty : e.ToolTipText;
            screenLocation = e.ScreenLocation;

            if (toolTipText.Length > 0)
                navigationBar.DisplayToolTip(toolTipText, screenLocation);
        }


        /// <summary>
        /// Throws when any comparison string contains the bar's path separator, because such text
        /// would break full-path building and lookups. A detached location is not checked.
        /// </summary>
        internal void VerifyTextAgainstPathSeparator(UltraNavigationBar navigationBar)
        {
            if (navigationBar == null)
                return;

            string separator = navigationBar.PathSeparator;
            string[] stringsToCompare = this.ComparisonStrings;

            for (int i = 0; i < stringsToCompare.Length; i++)
            {
                string str = stringsToCompare[i];

                // Null or empty comparison strings cannot contain a separator and are skipped.
                if (string.IsNullOrEmpty(str) == false)
                {
                    int startIndex = 0;

                    // Locations that allow a network prefix skip the two leading backslashes of
                    // the string. For example, with separator "\" a text of two backslashes plus
                    // "server" passes, but adding "\share" after it still throws.
                    if (this.CanStartWithNetworkPrefix == true && str.StartsWith("\\\\"))
                        startIndex += "\\\\".Length;

                    if (str.IndexOf(separator, startIndex) >= 0)
                        throw new Exception(SR.GetString("UltraNavigationBar_Exception_LocationTextCannotContainSeparator"));
                }
            }
        }

        #endregion Methods (Private)

        #region ISerializable Members

        /// <summary>
        /// Provides support for the System.Runtime.Serialization.ISerializable interface.
        /// </summary>
        /// <param name="info">An instance of System.Runtime.Serialization.SerializationInfo for this object.</param>
        /// <param name="context">An instance of System.Runtime.Serialization.StreamingContext describing the source or destination of this serialization.</param>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Each property is written only when its ShouldSerialize check passes, under the same
            // names the deserialization constructor switches on, so the defaults set by this()
            // fill in anything left out.
            if (this.ShouldSerializeDisplayText())
                Utils.SerializeProperty(info, "DisplayText", this.DisplayText);

            if (this.ShouldSerializeIncludeTextInFullPath())
                Utils.SerializeProperty(info, "IncludeTextInFullPath", this.IncludeTextInFullPath);

            if (this.ShouldSerializeKey())
                Utils.SerializeProperty(info, "Key", this.Key);

            // Reached only when the field is non-null, so reading Locations here does not create a
            // collection.
            if (this.ShouldSerializeLocations())
                Utils.SerializeProperty(info, "Locations", this.Locations);

            if (this.ShouldSerializeSettings())
                Utils.SerializeProperty(info, "Settings", this.Settings);

            // The tag is written by the base class helper, matching the base's
            // TagSerializationName on the way back in.
            if (this.ShouldSerializeTag())
                this.SerializeTag(info);

            if (this.ShouldSerializeText())
                Utils.SerializeProperty(info, "Text", this.Text);

            if (this.ShouldSerializeToolTipText())
                Utils.SerializeProperty(info, "ToolTipText", this.ToolTipText);

            if (this.ShouldSerializeVisible())
                Utils.SerializeProperty(info, "Visible", this.Visible);
        }

        #endregion ISerializable Members

        #region ISubObjectOwner Members

        /// <summary>
        /// The owning control a settings sub-object sees is the bar this location belongs to, or
        /// null while detached.
        /// </summary>
        UltraNavigationBar ISubObjectOwner.Control
        {
            get { return this.NavigationBar; }
        }

        /// <summary>
        /// Lets a settings object dirty only the button text-size version; the cached list-item
        /// size is left untouched.
        /// </summary>
        void ISubObjectOwner.DirtyLocationTextButtonMetrics()
        {
            this.versionNumbers.DirtyButtonTextSizeVersion();
        }

        #endregion //ISubObjectOwner Members

        /// <summary>
        /// Holds the version numbers this location last synced from the bar (text sizes) and from
        /// its parent collection (index). A cached value is trusted only while its stored version
        /// matches the source's current version.
        /// </summary>
        internal class VersionNumberManager
        {
            /// <summary>
            /// The dirty value is 0; resetting a version to it forces recomputation whenever the
            /// source's current version is not 0.
            /// </summary>
            private const int dirtyNumber           = 0;

            private int buttonTextSizeVersion;
            private int listItemTextSizeVersion;
            private int parentCollectionVersion;

            internal int ButtonTextSizeVersion
            {
                get { return this.buttonTextSizeVersion; }
            }

            internal int ListItemTextSizeVersion
            {
                get { return this.listItemTextSizeVersion; }
            }

            internal int ParentCollectionVersion
            {
                get { return this.parentCollectionVersion; }
            }

            /// <summary>
            /// Dirties the button and list-item text-size versions together;
            /// OnTextRelatedPropertyChanged uses it whenever text, key or settings change.
            /// </summary>
            internal void DirtyTextSizeVersions()
            {
                this.DirtyButtonTextSizeVersion();
                this.DirtyListItemTextSizeVersion();
            }

            internal void DirtyButtonTextSizeVersion()
            {
                this.buttonTextSizeVersion = dirtyNumber;
            }
            /// <summary>
            /// Stores the bar's current version right before the cached size is re-measured.
            /// </summary>
            internal void SyncButtonTextSizeVersion(int value)
            {
                this.buttonTextSizeVersion = value;
            }

            internal void DirtyListItemTextSizeVersion()
            {
                this.listItemTextSizeVersion = dirtyNumber;
            }
            internal void SyncListItemTextSizeVersion(int value)
            {
                this.listItemTextSizeVersion = value;
            }

            /// <summary>
            /// Resetting this version makes Index recompute on the next call if the collection's
            /// version is not 0.
            /// </summary>
            internal void DirtyParentCollectionVersion()
            {
                this.parentCollectionVersion = dirtyNumber;
            }
            /// <summary>
            /// Called from Index just before IndexOf, so the stored version always matches the
            /// cached index.
            /// </summary>
            internal void SyncParentCollectionVersion(int value)
            {
                this.parentCollectionVersion = value;
            }

        }
    }
}
