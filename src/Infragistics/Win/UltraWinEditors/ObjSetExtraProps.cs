namespace Infragistics.Win.UltraWinEditors {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using Infragistics.Shared;
    using System.Text;

#region TickmarkSettingsBase
	/// <summary>
	/// Base class for tickmark settings
	/// </summary>
	/// <remarks>
	/// <p class="body">This class provides base functionality for settings the appearance and positioning of a <b>TrackBarEditor's</b> tickmarks, and is the base class for the <see cref="TickmarkSettings"/> and <see cref="MidpointSettings"/> classes. <b>TickmarkSettings</b> objects are used to control the appearance and positioning of the <see cref="TrackBarEditor.MajorTickmarks">Major</see> and <see cref="TrackBarEditor.MinorTickmarks">Minor</see> tickmarks of a <b>TrackBarEditor</b>. <b>MidpointSettings</b> objects are used to control the appearance and positioning of the <see cref="TrackBarEditor.Midpoint">Midpoint</see> tickmark of a <b>TrackBarEditor</b>.</p>
	/// <seealso cref="TrackBarEditor.MajorTickmarks"/>
	/// <seealso cref="TrackBarEditor.MinorTickmarks"/>
	/// <seealso cref="TrackBarEditor.Midpoint"/>
	/// <seealso cref="TickmarkSettings"/>
	/// <seealso cref="MidpointSettings"/>
	/// <seealso cref="TrackBarTickmarkDrawFilter"/>
	/// <seealso cref="TrackBarEditor"/>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class TickmarkSettingsBase : SubObjectBase
	{
		#region Constants
		/// <summary>
		/// The default value of the Thickness property. The value is 1.
		/// </summary>
		public const int DefaultThickness = 1;

		/// <summary>
		/// The default value of the TrackOffset property. The value is 11.
		/// </summary>
		public const int DefaultTrackOffset = 11;

		/// <summary>
		/// The default value of the Extent property of a major tickmark. The value is 5.
		/// </summary>
		public const int DefaultMajorExtent = 5;

		/// <summary>
		/// The default value of the Extent property of a minor tickmark. The value is 3.
		/// </summary>
		public const int DefaultMinorExtent = 3;

		/// <summary>
		/// The default value of the Extent property of a <see cref="TrackBarEditor.Midpoint">midpoint</see> tickmark. The value is 8.
		/// </summary>
		public const int DefaultMidpointExtent = 8;
		#endregion // Constants

		#region Member Variables

		/// <summary>
		/// Member variables for public properties.
		/// </summary>
		/// <remarks>
		/// <b>NOTE:</b> Use these member variables rather than the public properties in methods defined in this class.
		/// It's cleaner to use the member variables and doesn't require the additional execution time for the
		/// resolution of the properties.
		/// </remarks>
		protected int defaultExtent;
		private int extent;
		private int thickness = 1;
		private int trackOffset;
		private int defaultOffset;
		private TickmarkType tickmarkType;
		private DefaultableBoolean visible;
		private TickmarkLocation tickmarkLocation;

		private TrackBarEditor trackBarEditor;                        // A reference to the parent editor.
		private AppearanceHolder appearanceHolder;                    // An object that encapsulates the actual appearance and serialization.


		#endregion // Member Variables

		#region Constructor
		/// <summary>
		/// A constructor that creates a new TickmarkSettingsBase object, based on a given tickmarkType.
		/// </summary>
		/// <param name="trackBarEditor">The parent editor.</param>
		/// <param name="tickmarkType">The type of tickmark: major, minor, or midpoint.</param>
		/// <remarks>
		/// This constructor initializes the object to defaults described for the included parameters, and saves
		/// a reference to the appearance holder, the collection of objects that use the Appearance object, and
		/// the tickmarkType, which is used by this class and others to control the specific functionality of each
		/// tickmark type.
		/// </remarks>
		internal TickmarkSettingsBase(TrackBarEditor trackBarEditor, TickmarkType tickmarkType) : base()
		{
			// Picks the per-type default extent and default offset. The default branch sets only
			// the extent, so an unknown type keeps a default offset of 0, the same as the
			// midpoint.
			switch (tickmarkType)
			{
				case TickmarkType.Major:
					this.defaultExtent = TickmarkSettingsBase.DefaultMajorExtent;
					this.defaultOffset = TickmarkSettingsBase.DefaultTrackOffset;
					break;
				case TickmarkType.Minor:
					this.defaultExtent = TickmarkSettingsBase.DefaultMinorExtent;
					this.defaultOffset = TickmarkSettingsBase.DefaultTrackOffset;
					break;
				case TickmarkType.Midpoint:
					this.defaultExtent = TickmarkSettingsBase.DefaultMidpointExtent;
					this.defaultOffset = 0;
					break;
				default:
					this.defaultExtent = TickmarkSettingsBase.DefaultMinorExtent;
					break;
			}

			// Extent and TrackOffset start at their per-type defaults, so ShouldSerializeExtent
			// and ShouldSerializeTrackOffset report false until a value is changed. For example, a
			// major tickmark starts at extent 5 and offset 11.
			this.extent = this.defaultExtent;
			this.trackOffset = this.defaultOffset;
			this.tickmarkType = tickmarkType;
			this.trackBarEditor = trackBarEditor;
		}
		#endregion // Constructor

		#region PublicProperties


		#region AppearanceHolder int related
		
		/// <summary>
		/// Property: The backing data and serialization for Appearance of the object
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>Appearance</b> property returns or sets appearance object an object will use to determine the its visual attributes.</p>
		/// <p class="body">An <see cref="Infragistics.Win.Appearance"/> object encapsulates the runtime properties that control the visual apperance of items like the <see cref="TickmarkSettingsBase"/>. By changing the settings of an <b>Appearance</b> (such as the foreground or background color), you can control not only the appeareance of a single item, but also the look of an entire group of items all at once.</p>
		/// <p class="body">Unlike most controls, the <see cref="TickmarkSettingsBase"/> object uses the <see cref="Infragistics.Win.AppearanceData"/> structure to pass its <b>Appearance</b> settings to other objects that internally draw it.  The <b>AppearanceData</b> structure is a value type, so it directly holds the property values. Unlike an <b>Appearance</b> object, the four basic members of <b>AppearanceData</b> (<b>FontData</b>, <b>ImageBackground</b>, <b>BackColor</b> and <b>ForeColor</b>) cannot to refer to other <b>AppearanceData</b> objects for values; they contain <i>explicit</i> values.</p>
		/// <p class="body">The <see cref="Infragistics.Win.AppearanceData.ThemedElement"/> property of the AppearanceData specifies the element in the theme to use for drawing the element. A <b>null</b> reference for the <b>ThemedElement</b> property indicates that the control has no theme to be referenced for drawing. Themes are not available until version 5.2 of Infragistics WinMaster Suite.</p>
		/// <p class="body">The <see cref="Infragistics.Win.AppearanceData.UseTextHAlign"/>, <see cref="Infragistics.Win.AppearanceData.UseTextVAlign"/>, <see cref="Infragistics.Win.AppearanceData.UseFontData"/>, <see cref="Infragistics.Win.AppearanceData.UseBackColor"/>, <see cref="Infragistics.Win.AppearanceData.UseBorderColor"/>, <see cref="Infragistics.Win.AppearanceData.UseForeColor"/>, <see cref="Infragistics.Win.AppearanceData.UseImageBackground"/>, <see cref="Infragistics.Win.AppearanceData.UsePatternBorderColor"/> properties are used by the Infragistics <see cref="Infragistics.Win.AppearanceData" /> structure to determine if a property has been set and whether its value should be used or ignored.</p>
		/// <p class="deprecated">As of Version 6.1, any settings in an <b>AppearanceData</b> structure's <see cref="Infragistics.Win.AppearanceData.ThemedElement"/>  property are ignored.</p>
		/// </remarks>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_TickmarkSettings_P_Appearance")]
		public AppearanceBase Appearance
		{
			// The getter creates the holder on first access. Reading Appearance therefore has a
			// side effect, and HasAppearance alone, not the holder being null, tells whether an
			// appearance has been set.
			get
			{
				// if no appearance holder, create one
				//
				if ( null == this.appearanceHolder )
				{
					this.appearanceHolder = new AppearanceHolder();

					// When deserialingzing, this can hook up the right handler.
					// 
					appearanceHolder.SubObjectPropChanged += SubObjectPropChangeHandler;
				}

				return this.appearanceHolder.Appearance;
			}
			set
			{
				// The work is skipped only when the same appearance instance is assigned again to
				// a holder that already holds one. In every other case, including assigning null,
				// the holder is updated and a change is reported.
				if ( null == this.appearanceHolder ||
					 false == this.appearanceHolder.HasAppearance ||
					 value != this.appearanceHolder.Appearance )
				{
					// if no appearance holder, create one
					//
					if ( null == this.appearanceHolder )
					{
						this.appearanceHolder = new AppearanceHolder();

						// When deserialingzing, this can hook up the right handler.
						// 
						appearanceHolder.SubObjectPropChanged += SubObjectPropChangeHandler;
					}

					// The holder is assigned before the notification is raised, so listeners that
					// read Appearance see the new value.
					this.appearanceHolder.Appearance = value;

					this.NotifyPropChange( TrackBarPropertyIds.TickmarkAppearance );
				}
			}
		}

		/// <summary>
		/// Property: Returns true if holding an actual appearance object
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasAppearance
		{
			get
			{
				if ( null != this.appearanceHolder )
					return this.appearanceHolder.HasAppearance;
				else
					return false;
			}
		}

		/// <summary>
		/// Method used in serialization
		/// </summary>
		protected bool ShouldSerializeAppearance()
		{
			// The holder is asked only when it actually holds an appearance, so a holder created
			// just by reading Appearance never serializes.
			if ( this.HasAppearance )
				return this.appearanceHolder.ShouldSerialize();
			else
				return false;
		}

		/// <summary>
		/// Called to release the appearance holder back into the pool.
		/// </summary>
		public void ResetAppearance()
		{
			// When no appearance is held, nothing happens and no change notification is raised.
			if ( this.HasAppearance )
			{
				this.appearanceHolder.Reset();

				this.NotifyPropChange( TrackBarPropertyIds.TickmarkAppearance );
			}
			
		}
		#endregion

		#region Extent
		/// <summary>
		/// Property: Returns or sets the height of a <see cref="TrackBarEditor">TrackBarEditor's</see> major or minor tickmarks.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>Extent</b> property returns or sets the height, in pixels, of a <b>TrackBarEditor's</b> major or minor tickmarks. Defaults for the major and minor tickmark types are <see cref="TickmarkSettingsBase.DefaultMajorExtent"/> (5) and <see cref="TickmarkSettingsBase.DefaultMinorExtent"/> (3).</p>
		/// </remarks>
		/// <value>The integer used for the tickmark's height.</value>
		/// <seealso cref="TrackBarEditor.MajorTickmarks"/>
		/// <seealso cref="TrackBarEditor.MinorTickmarks"/>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_TickmarkSettings_P_Extent")]
		public int Extent
		{
			get { return extent; }
			set 
			{ 
				// Assigning the current value returns early. The range check and cache clearing
				// run only for a real change, so reassigning a negative value that is already
				// stored would not throw.
				if (extent != value)
				{
					// Zero is allowed; only negative values throw.
					if (value < 0) 
						throw new ArgumentOutOfRangeException( "Extent", SR.GetString("LE_ArgumentOutOfRangeException_111") );
					
					extent = value; 

					// Need to clear the cache, otherwise the width of the text preview cell
					// is set not to change.
					//
					this.TrackBarEditor.StylePropertyCache.ClearCachedPropertyValues( );

					this.NotifyPropChange( TrackBarPropertyIds.TickmarkExtent );
				}
			}
		}

		/// <summary>
		/// Property: Returns or sets the height of a <see cref="TrackBarEditor">TrackBarEditor's</see> major or minor tickmarks including the value returned by the <see cref="TickmarkSettingsBase.Thickness"/> property.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>ExtentResolved</b> property returns or sets the height, in pixels, of a <b>TrackBarEditor's</b> major or minor tickmarks. Defaults for the major and minor tickmark types are <see cref="TickmarkSettingsBase.DefaultMajorExtent"/> (5) and <see cref="TickmarkSettingsBase.DefaultMinorExtent"/> (3).</p>
		/// </remarks>
		/// <seealso cref="TrackBarEditor.MajorTickmarks"/>
		/// <seealso cref="TrackBarEditor.MinorTickmarks"/>
		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public int ExtentResolved
		{
			get 
			{
				// With no element being edited there is no owner to look up style values for, so
				// the raw property is returned without using the style cache.
				if ( null == this.trackBarEditor.ElementBeingEdited )
					return this.Extent;

				int stylePropertyId;
				switch ( this.tickmarkType )
				{
					case TickmarkType.Major:
						stylePropertyId = (int)StylePropertyIds.MajorTickmarksExtent;
						break;
					case TickmarkType.Minor:
						stylePropertyId = (int)StylePropertyIds.MinorTickmarksExtent;
						break;
					case TickmarkType.Midpoint:
						stylePropertyId = (int)StylePropertyIds.MidpointExtent;
						break;
					// An unknown tickmark type has no style property, so it returns the raw Extent
					// and skips the cache.
					default:
						return this.Extent;
				}

				object resolvedValueAsObject;
				if ( !this.TrackBarEditor.StylePropertyCache.GetCachedProperty(
					this.TrackBarEditor.ElementBeingEdited.Owner, 
					this.TrackBarEditor.ElementBeingEdited.OwnerContext,
					stylePropertyId, out resolvedValueAsObject ) )
				{
					// On a cache miss the value is resolved once and stored per owner and context.
					// The stored value is used until ClearCachedPropertyValues runs, which is why
					// the setters clear the cache.
					resolvedValueAsObject = this.TrackBarEditor.StylePropertyCache.CachePropertyValue(
						this.TrackBarEditor.ElementBeingEdited.Owner,
						this.TrackBarEditor.ElementBeingEdited.OwnerContext,
						stylePropertyId,
						this.extent, this.defaultExtent, this.defaultExtent );
				}

				// The cast assumes the cache returns a boxed int for this property id; anything
				// else would throw InvalidCastException.
				int resolvedValue = (int)resolvedValueAsObject;

				return resolvedValue;
			}
		}

		/// <summary>
		/// Returns true if to be serialized.
		/// </summary>
		protected bool ShouldSerializeExtent() { return this.extent != this.defaultExtent; }

		/// <summary>
		/// Resets the extent property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetExtent() { this.Extent = this.defaultExtent; }
		#endregion // Extent

		#region Location
		/// <summary>
		/// Property: Returns or sets whether to position a <see cref="TrackBarEditor">TrackBarEditor's</see> tickmarks on the top, bottom, left, right, or centered on the track.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>Location</b> property returns or sets whether a <b>TrackBarEditor's</b> major, minor, and midpoint (if applicable)tickmarks are located at the top, bottom, left, right, or are <see cref="TickmarkLocation">centered</see> on the track. The default value for the <b>Location</b> property is the <see cref="TickmarkLocation.Default">Default</see> setting, which is determined by the viewstyle of the <b>TrackBar</b>. For a <b>TrackBar</b> in <see cref="TrackBarViewStyle.Horizontal">horizontal</see> viewstyle, the <b>Location</b> property will always resolve to the <see cref="TickmarkLocation.BottomOrRight">BottomOrRight</see> setting. For a <b>TrackBar</b> in <see cref="TrackBarViewStyle.Vertical">vertical</see> viewstyle, the <b>Location</b> property will always resolve to BottomOrRight.</p>
		/// </remarks>
		/// <value>One of the tickmark location enumeraters, <see cref="TickmarkLocation"/>, consisting of <see cref="TickmarkLocation.Default">Default</see> (which resolves to <see cref="TickmarkLocation.Top">Top</see> or <see cref="TickmarkLocation.BottomOrRight">BottomOrRight</see>, depending on the viewstyle), <see cref="TickmarkLocation.Left">Left</see>, <see cref="TickmarkLocation.Right">Right</see>, <see cref="TickmarkLocation.TopOrLeft">TopOrLeft</see>, <see cref="TickmarkLocation.BottomOrRight">BottomOrRight</see>, <see cref="TickmarkLocation.LeftAndRight">LeftAndRight</see>, <see cref="TickmarkLocation.TopAndBottom">TopAndBottom</see>, and <see cref="TickmarkLocation.Center">Center</see>.</value>
		/// <seealso cref="LocationResolved"/>
		/// <seealso cref="TrackBarEditor.MajorTickmarks"/>
		/// <seealso cref="TrackBarEditor.MinorTickmarks"/>
		/// <seealso cref="TrackBarEditor.Midpoint"/>
		/// <seealso cref="TickmarkLocation"/>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_TickmarkSettings_P_Location")]
		public TickmarkLocation Location
		{
			get { return tickmarkLocation; }
			set 
			{
				if (value != tickmarkLocation)
				{
					// Undefined enum values cast to TickmarkLocation are rejected with
					// InvalidEnumArgumentException instead of being stored.
					if (!Enum.IsDefined(typeof(TickmarkLocation), value))
						throw new InvalidEnumArgumentException("value", (int)value, typeof(TickmarkLocation));

					tickmarkLocation = value;
					// LocationResolved is cached per owner, so the cache must be cleared here or
					// an old location would keep being used.
					this.TrackBarEditor.StylePropertyCache.ClearCachedPropertyValues( );

					this.NotifyPropChange( TrackBarPropertyIds.TickmarkLocation );
				}
			}
		}

		/// <summary>
		/// Property: Returns the resolved value of whether to position a <see cref="TrackBarEditor">TrackBarEditor's</see> tickmarks on the top, bottom, left, right, or centered on the track.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>LocationResolved</b> property returns the resolved value of whether a <b>TrackBarEditor's</b> major, minor, and midpoint (if applicable)tickmarks are located at the top, bottom, left, right, or are centered on the track.</p>
		/// </remarks>
		/// <value>One of the tickmark location enumeraters, <see cref="TickmarkLocation"/>, consisting of <see cref="TickmarkLocation.Default">Default</see>, <see cref="TickmarkLocation.Left">Left</see>, <see cref="TickmarkLocation.Right">Right</see>, <see cref="TickmarkLocation.TopOrLeft">TopOrLeft</see>, <see cref="TickmarkLocation.BottomOrRight">BottomOrRight</see>, <see cref="TickmarkLocation.LeftAndRight">LeftAndRight</see>, <see cref="TickmarkLocation.TopAndBottom">TopAndBottom</see>, and <see cref="TickmarkLocation.Center">Center</see>.</value>
		/// <seealso cref="Location"/>
		/// <seealso cref="TrackBarEditor.MajorTickmarks"/>
		/// <seealso cref="TrackBarEditor.MinorTickmarks"/>
		/// <seealso cref="TrackBarEditor.Midpoint"/>
		/// <seealso cref="TickmarkLocation"/>
		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public TickmarkLocation LocationResolved
		{
			get
			{
				int stylePropertyId;
				TickmarkLocation defaultLocationDesigntimeValue;
				// The default case reuses the minor tickmark style property and the BottomOrRight
				// default. An unknown type therefore resolves the same way as a minor tickmark.
				switch ( this.tickmarkType )
				{
					case TickmarkType.Major:
						defaultLocationDesigntimeValue = TickmarkLocation.BottomOrRight;
						stylePropertyId = (int) StylePropertyIds.MajorTickmarksLocation;
						break;
					case TickmarkType.Minor:
						defaultLocationDesigntimeValue = TickmarkLocation.BottomOrRight;
						stylePropertyId = (int) StylePropertyIds.MinorTickmarksLocation;
						break;
					case TickmarkType.Midpoint:
						defaultLocationDesigntimeValue = TickmarkLocation.Center;
						stylePropertyId = (int) StylePropertyIds.MidpointLocation;
						break;
					default:
						defaultLocationDesigntimeValue = TickmarkLocation.BottomOrRight;
						stylePropertyId = (int) StylePropertyIds.MinorTickmarksLocation;
						break;
				}

				// Without an edited element, a Location of Default (zero) becomes the design-time
				// default for the type. For example, a midpoint resolves to Center and major and
				// minor resolve to BottomOrRight.
				if ( null == this.trackBarEditor.ElementBeingEdited )
					return 0 == this.Location ? defaultLocationDesigntimeValue : this.Location;

				object resolvedValueAsObject;
				if ( !this.TrackBarEditor.StylePropertyCache.GetCachedProperty(
					this.TrackBarEditor.ElementBeingEdited.Owner, 
					this.TrackBarEditor.ElementBeingEdited.OwnerContext,
					stylePropertyId, out resolvedValueAsObject ) )
				{
					resolvedValueAsObject = this.TrackBarEditor.StylePropertyCache.CachePropertyValue(
						this.TrackBarEditor.ElementBeingEdited.Owner,
						this.TrackBarEditor.ElementBeingEdited.OwnerContext,
						stylePropertyId,
						this.tickmarkLocation, TickmarkLocation.Default, defaultLocationDesigntimeValue );
				}

				TickmarkLocation resolvedValue = (TickmarkLocation)resolvedValueAsObject;

				return resolvedValue;
			}
		}

		/// <summary>
		/// Returns true if to be serialized.
		/// </summary>
		protected bool ShouldSerializeLocation() { return TickmarkLocation.Default != this.tickmarkLocation; }

		/// <summary>
		/// Resets the Location property to its default value.
		/// </summary>
		public void ResetLocation()
		{ 
			// This goes through the setter so the cache is cleared and a change is raised, but
			// only when the value differs.
			this.Location = TickmarkLocation.Default; 
		}
		#endregion // Location

		#region Thickness
		/// <summary>
		/// Property: Returns or sets the number of pixels in each tickmark. In newer schema-based looks, the actual thickness is the value of the tickmark's thickness, plus one for a border on each side of the tick. Tickmark thickness indicates it's width.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>Thickness</b> property returns or sets the number of pixels in each <b>TrackBarEditor's</b> major or minor tickmark. In newer schema-based looks, the actual thickness is the value of the tickmark's thickness, plus one for a border on each side of the tick. Tickmark thickness indicates its width. The default value for the <b>Thickness</b> property is <see cref="TickmarkSettingsBase.DefaultThickness">1</see>.</p>
		/// </remarks>
		/// <value>The number of pixels in each tickmark.</value>
		/// <seealso cref="TrackBarEditor.MajorTickmarks"/>
		/// <seealso cref="TrackBarEditor.MinorTickmarks"/>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_TickmarkSettings_P_Thickness")]
		public int Thickness
		{
			get { return thickness; }
			set 
			{
				if (thickness != value)
				{
					// Zero thickness is accepted; only negative values throw.
					if (value < 0) 
						throw new ArgumentOutOfRangeException( "Thickness" ,SR.GetString("LE_ArgumentOutOfRangeException_111"));

					thickness = value;
					// This clears the cache so ThicknessResolved recomputes. The clear is done
					// only when the value actually changes.
					this.TrackBarEditor.StylePropertyCache.ClearCachedPropertyValues( );

					this.NotifyPropChange( TrackBarPropertyIds.TickmarkThickness );
				}
			}
		}

		/// <summary>
		/// Property: Returns the resolved value of the number of pixels in each tickmark. In newer schema-based looks, the actual thickness is the value of the tickmark's thickness, plus one for a border on each side of the tick. Tickmark thickness indicates it's width.
		/// </summary>
		/// <value>The number of pixels in each tickmark.</value>
		/// <seealso cref="TrackBarEditor.MajorTickmarks"/>
		/// <seealso cref="TrackBarEditor.MinorTickmarks"/>
		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public int ThicknessResolved
		{
			get
			{
				if ( null == this.trackBarEditor.ElementBeingEdited )
					return this.Thickness;

				int stylePropertyId;
				switch ( this.tickmarkType )
				{
					case TickmarkType.Major:
						stylePropertyId = (int)StylePropertyIds.MajorTickmarksThickness;
						break;
					case TickmarkType.Minor:
						stylePropertyId = (int)StylePropertyIds.MinorTickmarksThickness;
						break;
					case TickmarkType.Midpoint:
						stylePropertyId = (int)StylePropertyIds.MidpointThickness;
						break;
					default:
						return this.Thickness;
				}

				object resolvedValueAsObject;
				if ( !this.TrackBarEditor.StylePropertyCache.GetCachedProperty(
					this.TrackBarEditor.ElementBeingEdited.Owner, 
					this.TrackBarEditor.ElementBeingEdited.OwnerContext,
					stylePropertyId, out resolvedValueAsObject ) )
				{
					resolvedValueAsObject = this.TrackBarEditor.StylePropertyCache.CachePropertyValue(
						this.TrackBarEditor.ElementBeingEdited.Owner,
						this.TrackBarEditor.ElementBeingEdited.OwnerContext,
						stylePropertyId,
						this.Thickness, DefaultThickness, DefaultThickness );
				}

				int resolvedValue = (int)resolvedValueAsObject;

				return resolvedValue;
			}
		}

		/// <summary>
		/// Returns true if to be serialized.
		/// </summary>
		protected bool ShouldSerializeThickness() { return DefaultThickness != this.thickness; }

		/// <summary>
		/// Resets the Thickness property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetThickness() { this.Thickness = DefaultThickness; }
		#endregion // Thickness

		#region TrackBarEditor
		/// <summary>
		/// Property: Returns the parent TrackBarEditor.
		/// </summary>
		protected TrackBarEditor TrackBarEditor { get { return this.trackBarEditor; } }

		#endregion // TrackBarEditor

		#region TrackOffset
		/// <summary>
		/// Property: Returns or sets the offset between a <see cref="TrackBarEditor">TrackBarEditor's</see> track and its major tickmarks.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>TrackOffset</b> property returns or sets the offset, in pixels, between a <b>TrackBarEditor</b>'s track and its major tickmarks. The default value for both the <b>TrackOffset</b> property and the <b>MinorTickmarks</b> property's <b>TrackOffset</b> property is <see cref="TickmarkSettingsBase.DefaultTrackOffset">11</see>.</p>
		/// </remarks>
		/// <value>An integer indicating the number of pixels between the track and the tickmarks.</value>
		/// <seealso cref="TrackBarEditor.MajorTickmarks"/>
		/// <seealso cref="TrackBarEditor.MinorTickmarks"/>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_TickmarkSettings_P_TrackOffset")]
		public int TrackOffset
		{
			get { return trackOffset; }
			set 
			{ 
				// Unlike the other setters, this one does not clear the style property cache,
				// because the offset is not a cached style property here.
				if (trackOffset != value)
				{
					if (value < 0) 
						throw new ArgumentOutOfRangeException( "TrackOffset", SR.GetString("LE_ArgumentOutOfRangeException_111") );
					// The stored value is always zero or greater, since negative values throw
					// before this assignment.
					trackOffset = value;
					this.NotifyPropChange( TrackBarPropertyIds.TrackOffset );
				}
			}
		}

		/// <summary>
		/// Returns true if to be serialized.
		/// </summary>
		protected bool ShouldSerializeTrackOffset() { return this.trackOffset != this.defaultOffset; }

		/// <summary>
		/// Resets the TrackOffset property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetTrackOffset() { this.TrackOffset = this.defaultOffset; }
		#endregion // TrackOffset

        #region Type
		/// <summary>
		/// Property: Returns the type of tickmark: major, minor, or midpoint.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>Type</b> property will be <see cref="TickmarkType.Major">TickmarkType</see>, <b>TickmarkType.Minor</b>, or <b>TickmarkType.Midpoint</b>.</p>
		/// </remarks>
		/// <seealso cref="TrackBarEditor.MajorTickmarks"/>
		/// <seealso cref="TrackBarEditor.MinorTickmarks"/>
		/// <seealso cref="TrackBarEditor.Midpoint"/>
		/// <seealso cref="TickmarkType"/>
		protected TickmarkType Type { get { return this.tickmarkType; } }
		#endregion // Type

		#region Visible
		/// <summary>
		/// Property: Returns or sets whether the <see cref="TrackBarEditor">TrackBarEditor's</see> major, minor, or midpoint tickmarks are visible.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>Visible</b> property returns or sets whether a <b>TrackBarEditor's</b> major, minor, or midpoint tickmarks are visible. Since the <b>MajorTickmarks</b> and the <b>Midpoint</b> are visible by default, you use the <b>Visible</b> property to hide these tickmarks if necessary. You can always call the tickmark's <see cref="TrackBarEditor.ShowMajorTickmarks">Show</see> method to show these tickmarks. The default value for the <b>MajorTickmarks</b> and <b>Midpoint</b> 's <b>Visible</b> property is <b>True</b>. The default value for the <b>MinorTickmarks</b> property's <b>Visible</b> property is <b>False</b>.</p>
		/// </remarks>
		/// <value>One of the <see cref="Infragistics.Win.DefaultableBoolean"/> enumerators for setting the visibility of the tickmarks.</value>
		/// <seealso cref="TrackBarEditor.MajorTickmarks"/>
		/// <seealso cref="TrackBarEditor.MinorTickmarks"/>
		/// <seealso cref="TrackBarEditor.Midpoint"/>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_TickmarkSettings_P_Visible")]
		public DefaultableBoolean Visible
		{
			get { return visible; }
			set 
			{
				if (visible != value)
				{
					// The range check comes after the equality test, so it runs only when the
					// value really changes.
					if (!Enum.IsDefined(typeof(DefaultableBoolean), value))
						throw new InvalidEnumArgumentException("Visible", (int)value, typeof(DefaultableBoolean));

					visible = value;
					this.NotifyPropChange( TrackBarPropertyIds.TickmarkVisible );
				}
			}
		}

		/// <summary>
		/// Property: Returns the resolved value of whether the <see cref="TrackBarEditor">TrackBarEditor's</see> major, minor, or midpoint tickmarks are visible.
		/// </summary>
		/// <seealso cref="Visible"/>
		/// <seealso cref="TrackBarEditor.MajorTickmarks"/>
		/// <seealso cref="TrackBarEditor.MinorTickmarks"/>
		/// <seealso cref="TrackBarEditor.Midpoint"/>
		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool VisibleResolved
		{
			get
			{
				// Explicit True or False always wins. Default is resolved from the editor's
				// resolved view style and this settings object's type.
				switch ( this.visible )
				{
					case DefaultableBoolean.True:
						return true;
					case DefaultableBoolean.False:
						return false;
					default:
						// Under Default, XPTaskbar shows only minor tickmarks, Horizontal shows
						// only the midpoint, and Vertical shows none.
						switch ( this.trackBarEditor.ViewStyleResolved )
						{
							case TrackBarViewStyle.XPTaskbar:
								return TickmarkType.Minor == this.Type;
							case TrackBarViewStyle.Horizontal:
								return TickmarkType.Midpoint == this.Type;
							case TrackBarViewStyle.Vertical:
								return false;
							default:
								// Any other view style hits the assert in debug builds and
								// resolves to hidden.
								Debug.Assert( false, " Invalid button style !" );
								return false;
						}
				}
			}
		}

		/// <summary>
		/// Returns true if to be serialized.
		/// </summary>
		protected bool ShouldSerializeVisible() { return DefaultableBoolean.Default != this.visible; }

		/// <summary>
		/// Resets the Visible property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetVisible()
		{
			this.Visible = DefaultableBoolean.Default;
		}
		#endregion // Visible
		#endregion // PublicProperties

		#region Base class overrides
		/// <summary>
		/// Resets the object members to there default values
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public virtual void Reset() 
		{ 
			// Each reset goes through its public setter or reset method, so each changed property
			// raises its own notification and clears the cache where that setter does.
			this.ResetAppearance();
			this.ResetExtent();
			this.ResetLocation();
			this.ResetThickness();
			this.ResetTrackOffset();
			this.ResetVisible();
		}

		/// <summary>
		/// Returns true if to be serialized
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public virtual bool ShouldSerialize()
		{
			// Returns true as soon as any one property differs from its default. Subclasses add
			// their own checks after calling this.
			if ( this.ShouldSerializeAppearance() )
				return true;
			if ( this.ShouldSerializeExtent() )
				return true;
			if ( this.ShouldSerializeLocation() )
				return true;
			if ( this.ShouldSerializeThickness() )
				return true;
			if ( this.ShouldSerializeTrackOffset() )
				return true;
			if ( this.ShouldSerializeVisible() )
				return true;

			return false;
		}

		/// <summary>
		/// Called to clean up the appearance holder when the object is disposed.
		/// </summary>
		protected override void OnDispose()
		{
			// release the appearance holder if one was created
			//
			if ( this.HasAppearance )
			{
				// The holder is reset before the reference is dropped. A holder that exists but
				// holds no appearance is kept, and its event subscription stays in place.
				this.appearanceHolder.Reset();
				this.appearanceHolder = null;
			}

			// The base disposal runs after the holder is released.
			base.OnDispose();
		}

		/// <summary>
		/// Called when one of our sub objects has been notified of a change.
		/// </summary>
		/// <param name="propChange">Describes the change that occured.</param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			// Handle notifications from our appearance
			//
			if ( this.HasAppearance &&
				this.appearanceHolder.RootAppearance == propChange.Source )
			{
				this.NotifyPropChange( TrackBarPropertyIds.TickmarkAppearance );
			}

			base.OnSubObjectPropChanged( propChange );
		}

		/// <summary>
		/// Property: Stores a ValueType or Object associated with a particular control. Used to associate arbitrary data with the control (like a String). Use custom controls if you need to store more than one data item.
		/// </summary>
		///	<remarks>		
		///		<p class="body">The <b>Tag</b> property is a general purpose property used to provide a forward path to custom solutions. You can associate any ValueType or Object you wish with any of the components.</p>
		///		<p class="body">The <b>Tag</b> property return value is an <see cref="System.Object">Object</see> reference. If it was set to a String, you can obtain the value that was set by using a code statement such as <b>string myString = MyUltraControl.Tag.ToString();</b>The Tag property is not persisted or used by any of the components and is therefore free to be used for any purpose. For example, you can use it to store a string value like a current date. </p>
		/// </remarks>
		/// <value>Type: <see cref="System.Object">System.Object</see><br />Default: <see langword="null"/></value>
		[Browsable(false), EditorBrowsable( EditorBrowsableState.Never )]
		public override object Tag
		{
			get
			{
				return base.Tag;
			}
			set
			{
				base.Tag = value;
			}
		}

		/// <summary>
		/// Returns an empty string.
		/// </summary>
		public override string ToString( )
		{
			// An empty string keeps the expandable property grid row from showing a type name as
			// the value text.
			return String.Empty;
		}
		#endregion // Base class overrides
	}
	#endregion // TickmarkSettingsBase

	#region TickmarkSettings
	/// <summary>
	/// Settings object representing the properties of <see cref="TrackBarEditor.MajorTickmarks">Major</see>, and <see cref="TrackBarEditor.MinorTickmarks">Minor</see> tickmarks.
	/// </summary>
	/// <remarks>
	/// <p class="body">This class provides functionality for settings the appearance and positioning of a <see cref="TrackBarEditor">TrackBarEditor's</see> <see cref="TrackBarEditor.MajorTickmarks">Major</see> and <see cref="TrackBarEditor.MinorTickmarks">Minor</see> tickmarks. <b>TickmarkSettings</b> objects are used to control the appearance and positioning of the <see cref="TrackBarEditor.MajorTickmarks">Major</see> and <see cref="TrackBarEditor.MinorTickmarks">Minor</see> tickmarks of a <b>TrackBarEditor</b>. <b>MidpointSettings</b> objects are used to control the appearance and positioning of the <see cref="TrackBarEditor.Midpoint">Midpoint</see> tickmark of a <b>TrackBarEditor</b>.</p>
	/// <seealso cref="TrackBarEditor.MajorTickmarks"/>
	/// <seealso cref="TrackBarEditor.MinorTickmarks"/>
	/// <seealso cref="TrackBarEditor.Midpoint"/>
	/// <seealso cref="TickmarkSettingsBase"/>
	/// <seealso cref="MidpointSettings"/>
	/// <seealso cref="TrackBarTickmarkDrawFilter"/>
	/// <seealso cref="TrackBarEditor"/>
	/// </remarks>
	public class TickmarkSettings : TickmarkSettingsBase, ICloneable
	{
		/// <summary>
		/// The default value of the Frequency property. The value is -1.
		/// </summary>
		private const int DefaultFrequency = -1;

		/// <summary>
		/// -1 is the "not set" value. Frequency accepts -1 or higher, so any value other than -1 is
		/// an explicit frequency.
		/// </summary>
		private int frequency = DefaultFrequency;

		/// <summary>
		/// A constructor that creates a new TickmarkSettings object, based on a given tickmark type.
		/// </summary>
		/// <param name="trackBarEditor">The parent editor.</param>
		/// <param name="tickmarkType">The type of tickmark: Major or Minor.</param>
		/// <remarks>
		/// <p class="body">This constructor initializes the object, calling the base class constructor and passing it a reference variable that points to the appearance holder. Through the base class constructor, the object initializes the data members for the appearance.</p>
		/// </remarks>
		internal TickmarkSettings(TrackBarEditor trackBarEditor, TickmarkType tickmarkType) : base(trackBarEditor, tickmarkType) {}

		#region Frequency
		/// <summary>
		/// Property: Returns or sets the distance between major and minor tickmarks.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>Frequency</b> property returns or sets the distance between a <see cref="TrackBarEditor">TrackBarEditor's</see> major and minor tickmarks. The default value of a <b>TrackBarEditor's</b> <see cref="TrackBarEditor.MajorTickmarks">Major</see> <b>Frequency</b> property is equal to one tenth of the <see cref="TrackBarEditor.Maximum">Maximum</see> range. The default value of a <b>TrackBarEditor's</b> <see cref="TrackBarEditor.MinorTickmarks">Minor</see> <b>Frequency</b> property is equal to one third of the value of the <i>resolved</i> <see cref="TrackBarEditor.MajorTickmarks">Major</see> <b>Frequency</b> value.</p>
		/// </remarks>
		/// <value>The number that indicates the distance to use between tickmarks.</value>
		/// <seealso cref="TrackBarEditor.MajorTickmarks"/>
		/// <seealso cref="TrackBarEditor.MinorTickmarks"/>
		/// <seealso cref="TrackBarEditor.Minimum"/>
		/// <seealso cref="TrackBarEditor.Maximum"/>
		/// <seealso cref="TrackBarEditor.MajorTickmarkFrequencyResolved"/>
		/// <seealso cref="TrackBarEditor.MinorTickmarkFrequencyResolved"/>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_TickmarkSettings_P_Frequency")]
		public int Frequency
		{
			get { return frequency; }
			set 
			{ 
				if (frequency != value)
				{
					// -1 is the lowest allowed value. Anything below it throws, while -1 itself
					// resets the frequency to "not set".
					if (value < TickmarkSettings.DefaultFrequency) 
						throw new ArgumentOutOfRangeException( "Frequency", SR.GetString("LE_ArgumentOutOfRangeException_186") );
					frequency = value;
					this.NotifyPropChange( TrackBarPropertyIds.TickmarkFrequency );
				}
			}
		}

		/// <summary>
		/// Returns true if to be serialized.
		/// </summary>
		protected bool ShouldSerializeFrequency() { return TickmarkSettings.DefaultFrequency != this.frequency; }

		/// <summary>
		/// Resets the Frequency property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetFrequency() { this.Frequency = TickmarkSettings.DefaultFrequency; }
		#endregion // Frequency

		#region Base class overrides

		/// <summary>
		/// Resets the object members to there default values
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void Reset() 
		{ 
			base.Reset();
			this.ResetFrequency();
		}

		/// <summary>
		/// Returns true if to be serialized
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override bool ShouldSerialize()
		{
			if (  base.ShouldSerialize() )
				return true;

			if ( this.ShouldSerializeFrequency() )
				return true;

			return false;
		}
		#endregion // Base class overrides

		#region ICloneable Members

		/// <summary>
		/// Returns a clone of the <b>TickmarkSettings</b>.
		/// </summary>
		public object Clone()
		{
			// The constructor already sets the type defaults. The lines below copy only the
			// settable values, so the clone shares the same parent editor, and neither the
			// appearance nor the Tag is copied.
			TickmarkSettings newSettings = new TickmarkSettings( this.TrackBarEditor, this.Type );

			// defaultExtent is copied before Extent so the clone's serialization check compares
			// against the same default.
			newSettings.defaultExtent = defaultExtent;
			// Because the setters run, each differing value raises a change notification on the
			// new object and may clear the editor's shared style cache.
			newSettings.Extent = this.Extent;
			newSettings.Frequency = this.Frequency;
			newSettings.Location = this.Location;
			newSettings.Thickness = this.Thickness;
			newSettings.TrackOffset = this.TrackOffset;
			newSettings.Visible = this.Visible;

			return newSettings;
		}
		#endregion // ICloneable Members
	}
	#endregion // Tickmark
    
    #region MidpointTickmarkSettings

	/// <summary>
	/// Settings object representing the properties of <see cref="TrackBarEditor.Midpoint">Non-default Midpoint</see> tickmarks.
	/// </summary>
	/// <remarks>
	/// <p class="body">This class provides functionality for settings the appearance and positioning of a <see cref="TrackBarEditor.Midpoint"/>. <b>TickmarkSettings</b> objects are used to control the appearance and positioning of the <see cref="TrackBarEditor.MajorTickmarks">Major</see> and <see cref="TrackBarEditor.MinorTickmarks">Minor</see> tickmarks of a <b>TrackBarEditor</b>. <b>MidpointSettings</b> objects are used to control the appearance and positioning of the <see cref="TrackBarEditor.Midpoint">Midpoint</see> tickmark of a <b>TrackBarEditor</b>.</p>
	/// <seealso cref="TrackBarEditor.MajorTickmarks"/>
	/// <seealso cref="TrackBarEditor.MinorTickmarks"/>
	/// <seealso cref="TrackBarEditor.Midpoint"/>
	/// <seealso cref="TickmarkSettingsBase"/>
	/// <seealso cref="TickmarkSettings"/>
	/// <seealso cref="TrackBarTickmarkDrawFilter"/>
	/// <seealso cref="TrackBarEditor"/>
	/// </remarks>
	public class MidpointSettings : TickmarkSettingsBase, ICloneable
	{
		/// <summary>
		/// A null value means no explicit midpoint value has been set. Only a non-null value is
		/// serialized.
		/// </summary>
		private Nullable<int> value;

		/// <summary>
		/// A constructor that creates a new MidpointSettings object.
		/// </summary>
		/// <param name="trackBarEditor">The parent editor.</param>
		/// <remarks>
		/// <p class="body">This constructor initializes the object, calling the base class constructor and passing it a reference variable that points to the appearance holder. Through the base class constructor, the object initializes the data members for the appearance.</p>
		/// </remarks>
		internal MidpointSettings(TrackBarEditor trackBarEditor) : base(trackBarEditor, TickmarkType.Midpoint) {}

		#region Value

		/// <summary>
		/// Property: Returns or sets the value at which to draw the midpoint.
		/// </summary>
		/// <value>The number that indicates the value at which to draw the <see cref="TrackBarEditor.Midpoint"/>.</value>
		/// <seealso cref="TrackBarEditor.Midpoint"/>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_TrackBarMidpointSettings_P_Value")]
		public int? Value
		{
			get { return this.value; }
			set
			{
				// Comparing two null values counts as equal, so setting null again has no effect.
				if (this.value == value)
					return;

				// A non-null value must be within the editor's valid range at the moment it is
				// set. Null skips the range check.
				if (value.HasValue && this.TrackBarEditor.IsValueInValidRange(value.Value) == false )
					throw new ArgumentOutOfRangeException("Value", SR.GetString("LE_ArgumentOutOfRangeException_107"));

				this.value = value;
				this.NotifyPropChange(TrackBarPropertyIds.MidpointValue);
			}
		}

		/// <summary>
		/// Returns true if to be serialized.
		/// </summary>
		protected bool ShouldSerializeValue() { return this.value.HasValue; }

		/// <summary>
		/// Resets the Value property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetValue() { this.value = null; }
		#endregion // Value

		#region Base class overrides

		/// <summary>
		/// Resets the object members to there default values
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void Reset()
		{
			base.Reset();
			this.ResetValue();
		}

		/// <summary>
		/// Returns true if to be serialized
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override bool ShouldSerialize()
		{
			if (base.ShouldSerialize())
				return true;

			if (this.ShouldSerializeValue())
				return true;

			return false;
		}
		#endregion // Base class overrides

		#region ICloneable Members

		/// <summary>
		/// Returns a clone of the <b>MidpointSettings</b>.
		/// </summary>
		public object Clone()
		{
			// As with TickmarkSettings.Clone, the appearance and Tag are not copied, and the clone
			// shares the parent editor.
			MidpointSettings newSettings = new MidpointSettings(this.TrackBarEditor);

			newSettings.defaultExtent = defaultExtent;
			newSettings.Extent = this.Extent;
			newSettings.Location = this.Location;
			newSettings.Thickness = this.Thickness;
			newSettings.TrackOffset = this.TrackOffset;
			// The field is assigned directly, so the value is copied without the range check and
			// without a notification.
			newSettings.value = this.Value;
			newSettings.Visible = this.Visible;

			return newSettings;
		}
		#endregion // ICloneable Members
	}
	#endregion // MidpointTickmarkSettings
}
