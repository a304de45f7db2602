/*
 * Holds one scroll bar look: appearance settings for the whole bar, its buttons, thumb and track,
 * plus layout sizes and flags, and resolves them into AppearanceData. Twelve appearance holders
 * (general, horizontal and vertical for each of the four parts) are created on first use. Each is
 * bound to the shared AppearancesCollection and hooked so that its changes come back as
 * ScrollBarPropertyIds notifications. Resolution runs app-style roles, callbacks or holder
 * appearances, an overridable ultimate-defaults hook, view-style colour tables and then system
 * colours, and a thumb falls back through the button chain to the bar. Custom serialization writes
 * only non-default values and hooks the restored holders again once the graph is complete. Static
 * helpers resolve sizes and flags against a ComponentRole.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Security.Permissions;

using Infragistics.Shared;
using Infragistics.Win.Design;
using Infragistics.Shared.Serialization;


namespace Infragistics.Win.UltraWinScrollBar
{
	/// <summary>
	/// UltraScrollbar look
	/// </summary>
	/// <remarks>
	/// Derive from this class to provide your own look. If you intend to serialize this class, 
	/// derive from SerializableScrollBarLook instead.
	/// </remarks>
	/// <seealso cref="SerializableScrollBarLook"/>
	[ Serializable(), TypeConverter( typeof(Infragistics.Win.UltraWinScrollBar.ScrollBarLookTypeConverter) ) ]
	public class ScrollBarLook : Infragistics.Shared.SubObjectBase, ISerializable, IDeserializationCallback, ISupportPresets
	{


		#region Constructors

		/// <summary>
		/// Default constructor
		/// </summary>
		public ScrollBarLook( )
		{
		}

		// Added Appearances collection to the UltraScrollBar.
		// 
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="appearances"></param>
		public ScrollBarLook( AppearancesCollection appearances )
		{
			// Holders created later by the appearance getters and setters take this collection as
			// their Collection, and InitializeAppearances can replace it on the look and on every
			// existing holder afterwards.
			this.appearances = appearances;
		}

		#endregion //Constructors


		#region SubObjectBase

		#region OnDispose

		/// <summary>
		/// Resets the <see cref="SubObjectBase"/> and unhooks listeners. Called from <see cref="Dispose"/>
		/// </summary>
		/// <remarks>
		/// Overridden to reset the <see cref="HasAppearance"/> and other appearance holders.
		/// </remarks>
		/// <see cref="SubObjectBase.OnDispose"/>
		protected override void OnDispose()
		{
			// Each holder is torn down only when it reports an allocated appearance. The handler
			// is removed before Reset so that anything Reset raises no longer reaches this look,
			// and then the field is cleared. A holder that exists but whose HasAppearance is false
			// is skipped, so its handler stays attached and the field keeps it.
			if ( this.HasAppearance )
			{
				this.appearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.appearanceHolder.Reset( );
				this.appearanceHolder = null;
			}

			// The horizontal and vertical holders are handled separately from the general one,
			// each guarded by its own Has* test.
			if ( this.HasAppearanceHorizontal )
			{
				this.appearanceHorizontalHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.appearanceHorizontalHolder.Reset( );
				this.appearanceHorizontalHolder = null;
			}

			if ( this.HasAppearanceVertical )
			{
				this.appearanceVerticalHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.appearanceVerticalHolder.Reset( );
				this.appearanceVerticalHolder = null;
			}

			// Button holders follow the same unhook, reset and clear order as the bar holders
			// above.
			if ( this.HasButtonAppearance )
			{
				this.buttonAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.buttonAppearanceHolder.Reset( );
				this.buttonAppearanceHolder = null;
			}

			if ( this.HasButtonAppearanceHorizontal )
			{
				this.buttonAppearanceHorizontalHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.buttonAppearanceHorizontalHolder.Reset( );
				this.buttonAppearanceHorizontalHolder = null;
			}

			if ( this.HasButtonAppearanceVertical )
			{
				this.buttonAppearanceVerticalHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.buttonAppearanceVerticalHolder.Reset( );
				this.buttonAppearanceVerticalHolder = null;
			}

			// Thumb holders use the same sequence; the order among holders does not matter because
			// each one is detached independently.
			if ( this.HasThumbAppearance )
			{
				this.thumbAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.thumbAppearanceHolder.Reset( );
				this.thumbAppearanceHolder = null;
			}

			if ( this.HasThumbAppearanceHorizontal )
			{
				this.thumbAppearanceHorizontalHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.thumbAppearanceHorizontalHolder.Reset( );
				this.thumbAppearanceHorizontalHolder = null;
			}

			if ( this.HasThumbAppearanceVertical )
			{
				this.thumbAppearanceVerticalHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.thumbAppearanceVerticalHolder.Reset( );
				this.thumbAppearanceVerticalHolder = null;
			}

			// Track holders come last in this sequence.
			if ( this.HasTrackAppearance )
			{
				this.trackAppearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.trackAppearanceHolder.Reset( );
				this.trackAppearanceHolder = null;
			}

			if ( this.HasTrackAppearanceHorizontal )
			{
				this.trackAppearanceHorizontalHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.trackAppearanceHorizontalHolder.Reset( );
				this.trackAppearanceHorizontalHolder = null;
			}

			if ( this.HasTrackAppearanceVertical )
			{
				this.trackAppearanceVerticalHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.trackAppearanceVerticalHolder.Reset( );
				this.trackAppearanceVerticalHolder = null;
			}

			// The base disposal runs only after every allocated holder has been detached and
			// cleared.
			base.OnDispose();
		}

		#endregion //OnDispose

		#region OnSubObjectPropChanged

		/// <summary>
		/// Invoked when a property of a subobject has changed
		/// </summary>
		/// <param name="propChangeInfo">The <see cref="PropChangeInfo"/> object that holds information about how the property changed.</param>
		/// <remarks>
		/// <p class="body">If the subobject is obtained using the <see cref="Tag"/> property, then a <see cref="PropChangeInfo.PropId"/>
		/// wouldn't be associated with the <see cref="PropChangeInfo"/>.</p>
		/// </remarks>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChangeInfo )
		{
			// Maps a holder change to its property id by comparing the event source with each
			// allocated holder's RootAppearance. The first match raises NotifyPropChange with that
			// id, passes the incoming info along as the second argument, and returns. A change
			// whose source matches none of the twelve holders, or that comes from a holder without
			// an allocated appearance, is dropped here without any notification.
			if ( this.HasAppearance &&
				propChangeInfo.Source == this.appearanceHolder.RootAppearance )
			{
				this.NotifyPropChange( Infragistics.Win.UltraWinScrollBar.ScrollBarPropertyIds.Appearance, propChangeInfo );
				return;
			}
			// The horizontal and vertical holders have ids of their own, so listeners can tell
			// which orientation-specific appearance changed.
			if ( this.HasAppearanceHorizontal &&
				propChangeInfo.Source == this.appearanceHorizontalHolder.RootAppearance )
			{
				this.NotifyPropChange( Infragistics.Win.UltraWinScrollBar.ScrollBarPropertyIds.AppearanceHorizontal, propChangeInfo );
				return;
			}
			if ( this.HasAppearanceVertical &&
				propChangeInfo.Source == this.appearanceVerticalHolder.RootAppearance )
			{
				this.NotifyPropChange( Infragistics.Win.UltraWinScrollBar.ScrollBarPropertyIds.AppearanceVertical, propChangeInfo );
				return;
			}
			// Button holders are tested after the three bar holders; each test still requires the
			// holder to report an allocated appearance.
			if ( this.HasButtonAppearance &&
				propChangeInfo.Source == this.buttonAppearanceHolder.RootAppearance )
			{
				this.NotifyPropChange( Infragistics.Win.UltraWinScrollBar.ScrollBarPropertyIds.ButtonAppearance, propChangeInfo );
				return;
			}
			if ( this.HasButtonAppearanceHorizontal &&
				propChangeInfo.Source == this.buttonAppearanceHorizontalHolder.RootAppearance )
			{
				this.NotifyPropChange( Infragistics.Win.UltraWinScrollBar.ScrollBarPropertyIds.ButtonAppearanceHorizontal, propChangeInfo );
				return;
			}
			if ( this.HasButtonAppearanceVertical &&
				propChangeInfo.Source == this.buttonAppearanceVerticalHolder.RootAppearance )
			{
				this.NotifyPropChange( Infragistics.Win.UltraWinScrollBar.ScrollBarPropertyIds.ButtonAppearanceVertical, propChangeInfo );
				return;
			}
			// Thumb holders follow the same source-to-id mapping.
			if ( this.HasThumbAppearance &&
				propChangeInfo.Source == this.thumbAppearanceHolder.RootAppearance )
			{
				this.NotifyPropChange( Infragistics.Win.UltraWinScrollBar.ScrollBarPropertyIds.ThumbAppearance, propChangeInfo );
				return;
			}
			if ( this.HasThumbAppearanceHorizontal &&
				propChangeInfo.Source == this.thumbAppearanceHorizontalHolder.RootAppearance )
			{
				this.NotifyPropChange( Infragistics.Win.UltraWinScrollBar.ScrollBarPropertyIds.ThumbAppearanceHorizontal, propChangeInfo );
				return;
			}
			if ( this.HasThumbAppearanceVertical &&
				propChangeInfo.Source == this.thumbAppearanceVerticalHolder.RootAppearance )
			{
				this.NotifyPropChange( Infragistics.Win.UltraWinScrollBar.ScrollBarPropertyIds.ThumbAppearanceVertical, propChangeInfo );
				return;
			}
			// Track holders are tested last; a source that passes none of the tests is ignored.
			if ( this.HasTrackAppearance &&
				propChangeInfo.Source == this.trackAppearanceHolder.RootAppearance )
			{
				this.NotifyPropChange( Infragistics.Win.UltraWinScrollBar.ScrollBarPropertyIds.TrackAppearance, propChangeInfo );
				return;
			}
			if ( this.HasTrackAppearanceHorizontal &&
				propChangeInfo.Source == this.trackAppearanceHorizontalHolder.RootAppearance )
			{
				this.NotifyPropChange( Infragistics.Win.UltraWinScrollBar.ScrollBarPropertyIds.TrackAppearanceHorizontal, propChangeInfo );
				return;
			}
			if ( this.HasTrackAppearanceVertical &&
				propChangeInfo.Source == this.trackAppearanceVerticalHolder.RootAppearance )
			{
				this.NotifyPropChange( Infragistics.Win.UltraWinScrollBar.ScrollBarPropertyIds.TrackAppearanceVertical, propChangeInfo );
				return;
			}
		}

		#endregion //OnSubObjectPropChanged

		#endregion //SubObjectBase

		#region Serialization

		#region Constructor (SerializationInfo, StreamingContext)

		/// <summary>
		/// Constructor for serializing the <see cref="ScrollBarLook"/> should be hooked up directly into the 
		/// serialization related events of the authoring control like <see cref="UltraScrollbar"/>.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected ScrollBarLook( SerializationInfo info, StreamingContext context )
		{
			// loop through the various values and initialize our members
			//
			SerializationInfoEnumerator serInfoEnum = info.GetEnumerator( );
			// Entries are matched by name, so the order in which GetObjectData wrote them does not
			// matter. Holders read here are stored without subscribing to SubObjectPropChanged;
			// IDeserializationCallback.OnDeserialization attaches the handlers once the graph is
			// complete. Each case converts its entry with Utils.DeserializeProperty, passing the
			// target type and the field's current value.
			while ( serInfoEnum.MoveNext( ))
			{
				SerializationEntry entry = serInfoEnum.Current;

				switch ( entry.Name )
				{
						// Renamed MinMaxButtonsVisible to ShowMinMaxButtons in 2007 Vol3.
						// 
					case "MinMaxButtonsVisible":
						// A legacy MinMaxButtonsVisible entry maps true to
						// DefaultableBoolean.True, while false leaves showMinMaxButtons as it is.
						// If a ShowMinMaxButtons entry is also present, whichever of the two
						// entries the enumerator yields later decides the value.
						bool val = (bool)Utils.DeserializeProperty( entry, typeof( bool ), false );
						if ( val )
							this.showMinMaxButtons = DefaultableBoolean.True;
						break;
					// The view style is stored straight into the field, so no Enum.IsDefined check
					// and no notification happen here.
					case "ViewStyle":
						this.viewStyle = (Infragistics.Win.UltraWinScrollBar.ScrollBarViewStyle)
							Utils.DeserializeProperty( entry, typeof( Infragistics.Win.UltraWinScrollBar.ScrollBarViewStyle ),
							this.viewStyle );
						break;
					// The tri-state value is written to the field directly, bypassing the
					// property's enum validation and its two notifications.
					case "ShowMinMaxButtons":
						this.showMinMaxButtons = (DefaultableBoolean)Utils.DeserializeProperty( entry,
							typeof( DefaultableBoolean ),
							this.showMinMaxButtons );
						break;
					case "ScrollBarArrowStyle":
						// Unlike the other cases, this one assigns through the ScrollBarArrowStyle
						// property. The value is therefore checked with Enum.IsDefined, and
						// NotifyPropChange runs while the object is still being constructed.
						this.ScrollBarArrowStyle = (ScrollBarArrowStyle)Utils.DeserializeProperty( entry,
							typeof( ScrollBarArrowStyle ),
							this.ScrollBarArrowStyle );
						break;
					case "Appearance":
						// Each of the twelve appearance cases replaces the holder field with the
						// deserialized AppearanceHolder. Its Collection is not set here, so it
						// stays unbound until a getter, a setter or InitializeAppearances assigns
						// one.
						this.appearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), this.appearanceHolder );
						break;
					case "AppearanceHorizontal":
						this.appearanceHorizontalHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), this.appearanceHorizontalHolder );
						break;
					case "AppearanceVertical":
						this.appearanceVerticalHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), this.appearanceVerticalHolder );
						break;
					case "ButtonAppearance":
						this.buttonAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), this.buttonAppearanceHolder );
						break;
					case "ButtonAppearanceHorizontal":
						this.buttonAppearanceHorizontalHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), this.buttonAppearanceHorizontalHolder );
						break;
					case "ButtonAppearanceVertical":
						this.buttonAppearanceVerticalHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), this.buttonAppearanceVerticalHolder );
						break;
					case "ThumbAppearance":
						this.thumbAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), this.thumbAppearanceHolder );
						break;
					case "ThumbAppearanceHorizontal":
						this.thumbAppearanceHorizontalHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), this.thumbAppearanceHorizontalHolder );
						break;
					case "ThumbAppearanceVertical":
						this.thumbAppearanceVerticalHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), this.thumbAppearanceVerticalHolder );
						break;
					case "TrackAppearance":
						this.trackAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), this.trackAppearanceHolder );
						break;
					case "TrackAppearanceHorizontal":
						this.trackAppearanceHorizontalHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), this.trackAppearanceHorizontalHolder );
						break;
					case "TrackAppearanceVertical":
						this.trackAppearanceVerticalHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), this.trackAppearanceVerticalHolder );
						break;
					
					// The thumb extents and the four scroll bar sizes below are assigned to their
					// fields directly, so the setters' negative-value checks and notifications are
					// skipped for restored values.
					case "MinimumThumbHeight":
						this.minimumThumbHeight = (int)Utils.DeserializeProperty( entry, typeof( int ), this.minimumThumbHeight );
						break;

					case "MinimumThumbWidth":
						this.minimumThumbWidth = (int)Utils.DeserializeProperty( entry, typeof( int ), this.minimumThumbWidth );
						break;
					// The Tag entry is recognised by the TagSerializationName constant and handed
					// to DeserializeTag rather than to Utils.DeserializeProperty.
					case TagSerializationName:
						this.DeserializeTag( entry );
						break;
					// The four size entries fall back to their field initializers, all 0, when
					// they are absent, and 0 means use the system metric.
					case "HorizontalScrollBarArrowWidth":
						this.horizontalScrollBarArrowWidth = (int)Utils.DeserializeProperty( entry, typeof( int ), this.horizontalScrollBarArrowWidth );
						break;
					case "HorizontalScrollBarHeight":
						this.horizontalScrollBarHeight = (int)Utils.DeserializeProperty( entry, typeof( int ), this.horizontalScrollBarHeight );
						break;
					case "VerticalScrollBarArrowHeight":
						this.verticalScrollBarArrowHeight = (int)Utils.DeserializeProperty( entry, typeof( int ), this.verticalScrollBarArrowHeight );
						break;
					case "VerticalScrollBarWidth":
						this.verticalScrollBarWidth = (int)Utils.DeserializeProperty( entry, typeof( int ), this.verticalScrollBarWidth );
						break;

					default:
						// An unknown entry name only trips a debug assertion. Debug.Assert is
						// compiled out of release builds, so there the entry is skipped and the
						// loop goes on reading the remaining entries.
						Debug.Assert( false, "Invalid entry in ScrollBarLook deserialization ctor!" );
						break;
				}
			}
		}

		#endregion //Constructor (SerializationInfo, StreamingContext)

		#region GetObjectData

		/// <summary>
		/// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
		/// <param name="context">The destination (see <see cref="StreamingContext"/>) for this serialization.</param>
		[SecurityPermissionAttribute(SecurityAction.LinkDemand,SerializationFormatter=true)]
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// Each appearance holder is written only when its ShouldSerialize method reports
			// something to keep. The names used must match the constructor's switch cases exactly;
			// renaming one side without the other would drop that value on reload.
			if ( this.ShouldSerializeAppearance() )
				Utils.SerializeProperty( info, "Appearance", this.appearanceHolder );

			// Orientation-specific holders are written under names of their own, so reloading
			// restores them into the matching fields.
			if (this.ShouldSerializeAppearanceHorizontal())
				Utils.SerializeProperty(info, "AppearanceHorizontal", this.appearanceHorizontalHolder);

			if (this.ShouldSerializeAppearanceVertical())
				Utils.SerializeProperty(info, "AppearanceVertical", this.appearanceVerticalHolder);

			if ( this.ShouldSerializeButtonAppearance() )
				Utils.SerializeProperty( info, "ButtonAppearance", this.buttonAppearanceHolder );

			if (this.ShouldSerializeButtonAppearanceHorizontal())
				Utils.SerializeProperty(info, "ButtonAppearanceHorizontal", this.buttonAppearanceHorizontalHolder);

			if (this.ShouldSerializeButtonAppearanceVertical())
				Utils.SerializeProperty(info, "ButtonAppearanceVertical", this.buttonAppearanceVerticalHolder);

			// Track entries are written before the thumb entries here; the write order has no
			// effect because reading is by name.
			if ( this.ShouldSerializeTrackAppearance() )
				Utils.SerializeProperty( info, "TrackAppearance", this.trackAppearanceHolder );

			if (this.ShouldSerializeTrackAppearanceHorizontal())
				Utils.SerializeProperty(info, "TrackAppearanceHorizontal", this.trackAppearanceHorizontalHolder);

			if (this.ShouldSerializeTrackAppearanceVertical())
				Utils.SerializeProperty(info, "TrackAppearanceVertical", this.trackAppearanceVerticalHolder);

			if ( this.ShouldSerializeThumbAppearance() )
				Utils.SerializeProperty( info, "ThumbAppearance", this.thumbAppearanceHolder );

			if (this.ShouldSerializeThumbAppearanceHorizontal())
				Utils.SerializeProperty(info, "ThumbAppearanceHorizontal", this.thumbAppearanceHorizontalHolder);

			if (this.ShouldSerializeThumbAppearanceVertical())
				Utils.SerializeProperty(info, "ThumbAppearanceVertical", this.thumbAppearanceVerticalHolder);

			// The arrow style is written only when it differs from ScrollBarArrowStyle.Default,
			// matching ShouldSerializeScrollBarArrowStyle.
			if (this.ShouldSerializeScrollBarArrowStyle())
				Utils.SerializeProperty(info, "ScrollBarArrowStyle", this.scrollBarArrowStyle);

			// SerializeTag writes the entry that the constructor recognises through
			// TagSerializationName.
			this.SerializeTag( info );

			// Renamed MinMaxButtonsVisible to ShowMinMaxButtons in 2007 Vol3.
			// 
			if ( this.ShowMinMaxButtons != 0 )
				Utils.SerializeProperty( info, "ShowMinMaxButtons", this.showMinMaxButtons );

			// The view style is written when it differs from the enum member
			// ScrollBarViewStyle.Default.
			if ( this.ViewStyle != ScrollBarViewStyle.Default )
				Utils.SerializeProperty( info, "ViewStyle", this.viewStyle );

			// Thumb minimums are written only when nonzero. Zero is DefaultMinScrollThumbExtent,
			// so a default value leaves no entry, and reloading keeps the field initializer's 0.
			if ( this.MinimumThumbHeight != 0 )
				Utils.SerializeProperty( info, "MinimumThumbHeight", this.minimumThumbHeight );

			if ( this.MinimumThumbWidth != 0 )
				Utils.SerializeProperty( info, "MinimumThumbWidth", this.minimumThumbWidth );

			// Each size is written only when it differs from its Default constant, and all of
			// those constants are 0.
			if(this.ShouldSerializeHorizontalScrollBarArrowWidth())
				Utils.SerializeProperty( info, "HorizontalScrollBarArrowWidth", this.horizontalScrollBarArrowWidth );

			if(this.ShouldSerializeHorizontalScrollBarHeight())
				Utils.SerializeProperty( info, "HorizontalScrollBarHeight", this.horizontalScrollBarHeight );

			if(this.ShouldSerializeVerticalScrollBarArrowHeight())
				Utils.SerializeProperty( info, "VerticalScrollBarArrowHeight", this.verticalScrollBarArrowHeight );

			if(this.ShouldSerializeVerticalScrollBarWidth())
				Utils.SerializeProperty( info, "VerticalScrollBarWidth", this.verticalScrollBarWidth );

			// Derived classes append their own entries last through the protected virtual
			// GetObjectData, which does nothing in this class.
			this.GetObjectData( info, context );
		}

		#endregion //GetObjectData

		#region OnDeserialization

		/// <summary>
		/// Runs after the whole object graph has been deserialized. The getters and setters only
		/// hook holders that they create themselves, so without this step a restored holder's
		/// changes would never reach OnSubObjectPropChanged. Every non-null holder gets
		/// SubObjectPropChangeHandler attached.
		/// </summary>
		void IDeserializationCallback.OnDeserialization( object sender )
		{
			// Hook the PropChange handlers to our subobjects
			//
			if ( this.appearanceHolder != null )
				this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			// Null holders, whose entries were absent from the stream, are skipped and will be
			// created and hooked on first access instead.
			if ( this.appearanceHorizontalHolder != null )
				this.appearanceHorizontalHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if (this.appearanceVerticalHolder != null)
				this.appearanceVerticalHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if ( this.buttonAppearanceHolder != null )
				this.buttonAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if (this.buttonAppearanceHorizontalHolder != null)
				this.buttonAppearanceHorizontalHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if (this.buttonAppearanceVerticalHolder != null)
				this.buttonAppearanceVerticalHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if ( this.thumbAppearanceHolder != null )
				this.thumbAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if (this.thumbAppearanceHorizontalHolder != null)
				this.thumbAppearanceHorizontalHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if (this.thumbAppearanceVerticalHolder != null)
				this.thumbAppearanceVerticalHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if ( this.trackAppearanceHolder != null )
				this.trackAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if (this.trackAppearanceHorizontalHolder != null)
				this.trackAppearanceHorizontalHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if (this.trackAppearanceVerticalHolder != null)
				this.trackAppearanceVerticalHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			// Derived classes finish their own restoration only after the base holders have been
			// hooked.
			this.OnDeserialization( sender );
		}

		#endregion //OnDeserialization

		#region Protected Virtual Methods

		#region GetObjectData

		/// <summary>
		/// Override that allows derived classes to serialize their additional state.
		/// </summary>
		/// <param name="info">The SerializationInfo instance needed for serialization.</param>
		/// <param name="context">The StreamingContext instance needed for serialization.</param>
		[SecurityPermissionAttribute(SecurityAction.LinkDemand,SerializationFormatter=true)]
		protected virtual void GetObjectData( SerializationInfo info, StreamingContext context )
		{
		}

		#endregion //GetObjectData

		#region OnDeserialization

		/// <summary>
		/// Override that allows derived classes to deserialize their additional state.
		/// </summary>
		/// <param name="sender"></param>
		protected virtual void OnDeserialization( object sender )
		{
		}

		#endregion //OnDeserialization 

		#endregion  //Protected Virtual Methods

		#endregion // Serialization

		#region Private Data members

		// Renamed MinMaxButtonsVisible to ShowMinMaxButtons in 2007 Vol3.
		// 
		private DefaultableBoolean showMinMaxButtons;
		/// <summary>
		/// Compile-time default for the arrow style, used only to initialise the field below.
		/// </summary>
		private const Infragistics.Win.UltraWinScrollBar.ScrollBarArrowStyle scrollBarArrowStyleDefault = Infragistics.Win.UltraWinScrollBar.ScrollBarArrowStyle.Default;
		private Infragistics.Win.UltraWinScrollBar.ScrollBarArrowStyle scrollBarArrowStyle = scrollBarArrowStyleDefault;

		// Added Appearances collection to the UltraScrollBar.
		// 
		// ----------------------------------------------------------------------------------------
		private AppearancesCollection appearances;
		/// <summary>
		/// Holders are null until first touched by a getter, a setter or deserialization. The Has*
		/// properties treat a null holder as having no appearance.
		/// </summary>
		private AppearanceHolder appearanceHolder;
		private AppearanceHolder buttonAppearanceHolder;
		private AppearanceHolder thumbAppearanceHolder;
		private AppearanceHolder trackAppearanceHolder;

		/// <summary>
		/// Orientation-specific holders. During resolution, the one that matches the requested
		/// orientation is merged before the general holder of the same part.
		/// </summary>
		private AppearanceHolder appearanceHorizontalHolder;
		private AppearanceHolder appearanceVerticalHolder;
		private AppearanceHolder buttonAppearanceHorizontalHolder;
		private AppearanceHolder buttonAppearanceVerticalHolder;
		private AppearanceHolder thumbAppearanceHorizontalHolder;
		private AppearanceHolder thumbAppearanceVerticalHolder;
		private AppearanceHolder trackAppearanceHorizontalHolder;
		private AppearanceHolder trackAppearanceVerticalHolder;

		/// <summary>
		/// When non-null, each callback replaces its part's three holders during resolution. This
		/// class does not serialize, reset or clone the callbacks.
		/// </summary>
		private ResolveAppearanceCallback appearanceCallback;
		private ResolveAppearanceCallback buttonAppearanceCallback;
		private ResolveAppearanceCallback thumbAppearanceCallback;
		private ResolveAppearanceCallback trackAppearanceCallback;
		// ----------------------------------------------------------------------------------------

		internal const int DefaultMinScrollThumbExtent = 0;
		/// <summary>
		/// Minimum thumb extents. 0 (DefaultMinScrollThumbExtent) is the unset value, and the
		/// setters reject negative values.
		/// </summary>
		private int minimumThumbWidth = DefaultMinScrollThumbExtent;
		private int minimumThumbHeight = DefaultMinScrollThumbExtent;
		/// <summary>
		/// Initial view style; ShouldSerializeViewStyle and ResetViewStyle compare against the
		/// virtual DefaultViewStyle instead.
		/// </summary>
		private Infragistics.Win.UltraWinScrollBar.ScrollBarViewStyle viewStyle = Infragistics.Win.UltraWinScrollBar.ScrollBarViewStyle.Default;

		/// <summary>
		/// Constant 5, exposed to internal callers as a static read-only property.
		/// </summary>
		internal static int ScrollButtonGlyphMinSize
		{
			get
			{
				return 5;
			}
		}

		/// <summary>
		/// Zero for any of these sizes means the system metric is used; the *Resolved properties
		/// and Get*Resolved methods substitute that metric.
		/// </summary>
		internal const int DefaultHorizontalScrollBarArrowWidth = 0;
		internal const int DefaultHorizontalScrollBarHeight = 0;
		internal const int DefaultVerticalScrollBarArrowHeight = 0;
		internal const int DefaultVerticalScrollBarWidth = 0;

		/// <summary>
		/// Size fields start at their Default constants, so a new look reports none of them for
		/// serialization.
		/// </summary>
		private int horizontalScrollBarArrowWidth = DefaultHorizontalScrollBarArrowWidth;
		private int horizontalScrollBarHeight = DefaultHorizontalScrollBarHeight;
		private int verticalScrollBarArrowHeight = DefaultVerticalScrollBarArrowHeight;
		private int verticalScrollBarWidth= DefaultVerticalScrollBarWidth;

		#endregion //Private Data members

		#region Public Properties

		#region MinMaxButtonsVisible

		// Renamed MinMaxButtonsVisible to ShowMinMaxButtons in 2007 Vol3.
		// 
		/// <summary>
		/// Determines whether or not to show down scroll button. In Outlook scrollbar the arrow buttons do not show unless the
		/// scroll bar's container is scrollable in that direction.
		/// </summary>
		[ LocalizedDescription("LD_ScrollBarLook_P_MinMaxButtonsVisible") ]
		[ LocalizedCategory("LC_Appearance") ]
		[Obsolete("The 'MinMaxButtonsVisible' property has been deprecated to support application styling. The 'ShowMinMaxButtons' property shoud be used instead.")]
		[ Browsable( false ) ]
		public bool MinMaxButtonsVisible
		{
			// Only DefaultableBoolean.True reads as true; both False and Default read as false.
			// The tri-state value therefore cannot round-trip through this obsolete property.
			get { return DefaultableBoolean.True == this.showMinMaxButtons; }
			// Writing maps true to True and false to False, never to Default. It goes through
			// ShowMinMaxButtons, so validation and both notifications happen there.
			set { this.ShowMinMaxButtons = value ? DefaultableBoolean.True : DefaultableBoolean.False; }
		}

		/// <summary>
		/// ShouldSerialize method for <see cref="ScrollBarLook.MinMaxButtonsVisible"/> property
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeMinMaxButtonsVisible( )
		{
			// Always false. The value is persisted only under the ShowMinMaxButtons name, so
			// designers never write this obsolete name.
			return false;
		}

		/// <summary>
		/// Resets the <see cref="ScrollBarLook.MinMaxButtonsVisible"/> property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetMinMaxButtonsVisible(  )
		{
			// Since ShowMinMaxButtons is a tri-state, reset it to Default.
			// 
			this.ShowMinMaxButtons = DefaultableBoolean.Default;
		}

		#endregion // MinMaxButtonsVisible

		#region ShowMinMaxButtons

		// Renamed MinMaxButtonsVisible to ShowMinMaxButtons in 2007 Vol3.
		// 
		/// <summary>
		/// Determines whether or not to show the down scroll button. Identifies a <see cref="DefaultableBoolean"/> that specifies whether the new button will be visible.
		/// </summary>
		/// <remarks>
		/// The value can be <b>True</b> or <b>False</b>. If <b>Default</b> is used, the buttons are not shown unless the application style shows them.
		/// </remarks>
		[ LocalizedDescription("LD_ScrollBarLook_P_ShowMinMaxButtons") ]
		[ LocalizedCategory("LC_Appearance") ]
		[ DefaultValue( DefaultableBoolean.Default ) ]
		public DefaultableBoolean ShowMinMaxButtons
		{
			// Returns the stored tri-state without resolving it against the application style;
			// GetShowMinMaxButtonsResolved does that.
			get { return this.showMinMaxButtons; }
			set
			{
				// Assigning the current value returns without validating or notifying.
				if ( value != this.showMinMaxButtons )
				{
					// Validation runs before the field is written, so an undefined value is
					// rejected and leaves the look unchanged.
					Utilities.VerifyEnumIsValid( value, "ShowMinMaxButtons" );

					this.showMinMaxButtons = value;
					// Both the obsolete id and the current id are raised, so listeners keyed to
					// either property name see the change.
					this.NotifyPropChange( ScrollBarPropertyIds.MinMaxButtonsVisible );
					this.NotifyPropChange( ScrollBarPropertyIds.ShowMinMaxButtons );
				}
			}
		}

		#endregion // ShowMinMaxButtons

		#region ScrollBarArrowStyle

		/// <summary>
		/// Determines the number of arrow buttons for a scroll bar (up/down or left right arrow buttons). Prior to 2007 Vol3 the default value
		/// was effectively the <b>OneAtEndEach</b>. Starting 2007 Vol3 the <b>Default</b> is <b>WindowsVista</b>.
		/// </summary>
		[ LocalizedDescription("LD_ScrollBarLook_P_ScrollBarArrowStyle") ]
		[ LocalizedCategory("LC_Appearance") ]
		public ScrollBarArrowStyle ScrollBarArrowStyle
		{
			get
			{
				// Returns the stored value; GetScrollBarArrowStyleResolved combines it with the
				// owning control's style settings.
				return this.scrollBarArrowStyle;
			}
			set
			{
				// Assigning the current value is a no-op with no notification.
				if ( value != this.scrollBarArrowStyle )
				{
					// Enum.IsDefined rejects an integer cast that matches no declared member with
					// InvalidEnumArgumentException, before the field is touched.
					if ( !Enum.IsDefined( typeof( Infragistics.Win.UltraWinScrollBar.ScrollBarArrowStyle ), value ) )
						throw new System.ComponentModel.InvalidEnumArgumentException( "value", (int)value, typeof( Infragistics.Win.UltraWinScrollBar.ScrollBarArrowStyle ) );

					this.scrollBarArrowStyle = value;
					this.NotifyPropChange( ScrollBarPropertyIds.ScrollBarArrowStyle );
				}
			}
		}

		/// <summary>
		/// Determines whether to serialize the ScrollBarArrowStyle property.
		/// </summary>
		/// <returns>True if the component's ScrollBarArrowStyle property should be persisted.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeScrollBarArrowStyle ()
		{
			// Persisted whenever the field differs from ScrollBarArrowStyle.Default.
			return (this.scrollBarArrowStyle != ScrollBarArrowStyle.Default);
		}

		/// <summary>
		/// Resets the ScrollBarArrowStyle to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetScrollBarArrowStyle ()
		{
			// Resets through the property, so the notification fires only when the value actually
			// changes.
			this.ScrollBarArrowStyle = ScrollBarArrowStyle.Default;
		}

		#endregion // ScrollBarArrowStyle

		#region Appearance

		/// <summary>
		/// Style for the border.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		[ LocalizedDescription("LD_ScrollBarLook_P_Appearance") ]
		[ LocalizedCategory("LC_Appearance") ]
		public AppearanceBase Appearance 
		{
			// Reading allocates and hooks a holder on first access, so merely reading Appearance
			// makes a holder exist. HasAppearance, not this getter, is the way to test for an
			// appearance without side effects.
			get
			{
				// Added Appearances collection to the UltraScrollBar.
				//
				if ( null == this.appearanceHolder )
				{
					this.appearanceHolder = new AppearanceHolder();
					this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;;
				}
				// Collection is assigned on every read, so the holder follows the current
				// appearances field, including a collection set later by InitializeAppearances.
				this.appearanceHolder.Collection = this.appearances;
				return this.appearanceHolder.Appearance;
			}
			set
			{
				// The setter proceeds when there is no holder, when the holder has no appearance
				// yet, or when the value differs. Assigning the same allocated appearance again
				// therefore raises no notification.
				if ( null == this.appearanceHolder
					|| !this.appearanceHolder.HasAppearance
					|| value != this.appearanceHolder.Appearance )
				{
					if ( null == this.appearanceHolder )
					{
						this.appearanceHolder = new AppearanceHolder();
						this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;;
					}

					// Added Appearances collection to the UltraScrollBar.
					//
					this.appearanceHolder.Collection = this.appearances;

					// Set the Appearance on the holder
					//
					this.appearanceHolder.Appearance = value;
					// Raised under the Appearance id itself. Later edits inside the assigned
					// appearance arrive instead through OnSubObjectPropChanged.
					this.NotifyPropChange( ScrollBarPropertyIds.Appearance );

				}
			}
		}

		/// <summary>
		/// Returns true if Appearance has been allocated
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		public bool HasAppearance
		{
			get
			{
				// No holder means no appearance; otherwise the holder's own HasAppearance decides.
				return null != this.appearanceHolder
					? this.appearanceHolder.HasAppearance
					: false;
			}
		}

		/// <summary>
		/// ShouldSerialize method for Appearance property.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public bool ShouldSerializeAppearance()
		{
			// Only an allocated appearance is asked whether it has anything to persist, so an
			// untouched look writes nothing for it.
			return this.HasAppearance ? this.appearanceHolder.ShouldSerialize() : false;
		}

		/// <summary>
		/// Resets Appearance to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetAppearance()
		{
			// Nothing happens when no appearance is allocated, so resetting an already-default
			// look fires no notification. The holder object itself is kept and stays hooked.
			if ( this.HasAppearance )
			{
				// No AppearanceChanged event
				//
				this.appearanceHolder.Reset();

				this.NotifyPropChange( ScrollBarPropertyIds.Appearance );
			}
		}

		#endregion // Appearance

		// Added Horizontal and Vertical appearances.
		// 
		#region AppearanceHorizontal

		/// <summary>
		/// Appearance pertaining to the horizontal scrollbars.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		[ LocalizedDescription("LD_ScrollBarLook_P_AppearanceHorizontal") ]
		[ LocalizedCategory("LC_Appearance") ]
		public AppearanceBase AppearanceHorizontal 
		{
			// Same lazy allocate-and-bind pattern as Appearance. The resolvers merge this holder
			// only when the orientation is Horizontal, ahead of Appearance.
			get
			{
				if ( null == this.appearanceHorizontalHolder )
				{
					this.appearanceHorizontalHolder = new AppearanceHolder();
					this.appearanceHorizontalHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				this.appearanceHorizontalHolder.Collection = this.appearances;
				return this.appearanceHorizontalHolder.Appearance;
			}
			set
			{
				// The same three conditions as the general setter decide whether the assignment
				// proceeds.
				if ( null == this.appearanceHorizontalHolder
					|| !this.appearanceHorizontalHolder.HasAppearance
					|| value != this.appearanceHorizontalHolder.Appearance )
				{
					if ( null == this.appearanceHorizontalHolder )
					{
						this.appearanceHorizontalHolder = new AppearanceHolder();
						this.appearanceHorizontalHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;;
					}
					this.appearanceHorizontalHolder.Collection = this.appearances;

					// Set the Appearance on the holder
					//
					this.appearanceHorizontalHolder.Appearance = value;
					// The orientation-specific id lets listeners tell this holder's change apart
					// from a change to the general Appearance.
					this.NotifyPropChange( ScrollBarPropertyIds.AppearanceHorizontal );
				}
			}
		}

		/// <summary>
		/// Returns true if Appearance has been allocated
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		public bool HasAppearanceHorizontal
		{
			get
			{
				// A holder created only by reading the getter can still report false here,
				// depending on the holder.
				return null != this.appearanceHorizontalHolder
					? this.appearanceHorizontalHolder.HasAppearance
					: false;
			}
		}

		/// <summary>
		/// ShouldSerialize method for Appearance property.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public bool ShouldSerializeAppearanceHorizontal()
		{
			// False without an allocated appearance; otherwise the holder decides whether there is
			// data to write under AppearanceHorizontal.
			return this.HasAppearanceHorizontal 
				? this.appearanceHorizontalHolder.ShouldSerialize() 
				: false;
		}

		/// <summary>
		/// Resets Appearance to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetAppearanceHorizontal()
		{
			// A missing appearance makes the reset a no-op with no notification.
			if ( this.HasAppearanceHorizontal )
			{
				// No AppearanceChanged event
				//
				this.appearanceHorizontalHolder.Reset();

				this.NotifyPropChange( ScrollBarPropertyIds.AppearanceHorizontal );
			}
		}

		#endregion // Appearance

		#region AppearanceVertical

		/// <summary>
		/// Appearance pertaining to the vertical scrollbars.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		[ LocalizedDescription("LD_ScrollBarLook_P_AppearanceVertical") ]
		[ LocalizedCategory("LC_Appearance") ]
		public AppearanceBase AppearanceVertical 
		{
			// Used by the resolvers only for Vertical orientation, where it is merged before the
			// general Appearance.
			get
			{
				if ( null == this.appearanceVerticalHolder )
				{
					this.appearanceVerticalHolder = new AppearanceHolder();
					this.appearanceVerticalHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				this.appearanceVerticalHolder.Collection = this.appearances;
				return this.appearanceVerticalHolder.Appearance;
			}
			set
			{
				// A null holder or an unallocated appearance always lets the assignment through,
				// even for a value that compares equal.
				if ( null == this.appearanceVerticalHolder
					|| !this.appearanceVerticalHolder.HasAppearance
					|| value != this.appearanceVerticalHolder.Appearance )
				{
					if ( null == this.appearanceVerticalHolder )
					{
						this.appearanceVerticalHolder = new AppearanceHolder();
						this.appearanceVerticalHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;;
					}
					this.appearanceVerticalHolder.Collection = this.appearances;

					// Set the Appearance on the holder
					//
					this.appearanceVerticalHolder.Appearance = value;
					// Raised only when the setter's guard let the assignment through.
					this.NotifyPropChange( ScrollBarPropertyIds.AppearanceVertical );
				}
			}
		}

		/// <summary>
		/// Returns true if Appearance has been allocated
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		public bool HasAppearanceVertical
		{
			get
			{
				// Reports allocation without creating a holder, so the resolvers and Clone can
				// test it cheaply.
				return null != this.appearanceVerticalHolder
					? this.appearanceVerticalHolder.HasAppearance
					: false;
			}
		}

		/// <summary>
		/// ShouldSerialize method for Appearance property.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public bool ShouldSerializeAppearanceVertical()
		{
			// Feeds both GetObjectData and ShouldSerialize for this look.
			return this.HasAppearanceVertical
				? this.appearanceVerticalHolder.ShouldSerialize() 
				: false;
		}

		/// <summary>
		/// Resets Appearance to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetAppearanceVertical()
		{
			// The holder is reset in place and stays hooked for later use.
			if ( this.HasAppearanceVertical )
			{
				// No AppearanceChanged event
				//
				this.appearanceVerticalHolder.Reset();

				this.NotifyPropChange( ScrollBarPropertyIds.AppearanceVertical );
			}
		}

		#endregion // Appearance

		#region ButtonAppearance

		/// <summary>
		/// Style for scroll button.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		[ LocalizedDescription("LD_ScrollBarLook_P_ButtonAppearance") ]
		[ LocalizedCategory("LC_Appearance") ]
		public AppearanceBase ButtonAppearance 
		{
			// Same lazy pattern for the button appearance, which ResolveButtonAppearance merges
			// after any orientation-specific button holder.
			get
			{
				// Added Appearances collection to the UltraScrollBar.
				//
				if ( null == this.buttonAppearanceHolder )
				{
					this.buttonAppearanceHolder = new AppearanceHolder();
					this.buttonAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;;
				}
				this.buttonAppearanceHolder.Collection = this.appearances;
				return this.buttonAppearanceHolder.Appearance;
			}
			set
			{
				// The setter guard is the same as for the other appearance properties.
				if ( null == this.buttonAppearanceHolder
					|| !this.buttonAppearanceHolder.HasAppearance
					|| value != this.buttonAppearanceHolder.Appearance )
				{
					if ( null == this.buttonAppearanceHolder )
					{
						this.buttonAppearanceHolder = new AppearanceHolder();
						this.buttonAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;;
					}

					// Added Appearances collection to the UltraScrollBar.
					//
					this.buttonAppearanceHolder.Collection = this.appearances;

					// Set the Appearance on the holder
					//
					this.buttonAppearanceHolder.Appearance = value;
					// Notifies with the ButtonAppearance id; a thumb that resolves through the
					// button chain is also affected by this value.
					this.NotifyPropChange( ScrollBarPropertyIds.ButtonAppearance );

				}
			}
		}

		/// <summary>
		/// Returns true if Appearance has been allocated
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		public bool HasButtonAppearance
		{
			get
			{
				// False when no button holder exists or the holder has no appearance.
				return null != this.buttonAppearanceHolder
					? this.buttonAppearanceHolder.HasAppearance
					: false;
			}
		}

		/// <summary>
		/// ShouldSerialize method for Appearance property.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public bool ShouldSerializeButtonAppearance()
		{
			// Serializing this holder also restores what the thumb inherits through the button
			// chain.
			return this.HasButtonAppearance ? this.buttonAppearanceHolder.ShouldSerialize() : false;
		}

		/// <summary>
		/// Resets Appearance to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetButtonAppearance()
		{
			// A missing button appearance makes this a silent no-op.
			if ( this.HasButtonAppearance )
			{
				// No AppearanceChanged event
				//
				this.buttonAppearanceHolder.Reset();

				this.NotifyPropChange( ScrollBarPropertyIds.ButtonAppearance );
			}
		}

		#endregion // Appearance

		#region ButtonAppearanceHorizontal

		/// <summary>
		/// Appearance pertaining to the buttons in the horizontal scrollbar.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		[ LocalizedDescription("LD_ScrollBarLook_P_ButtonAppearanceHorizontal") ]
		[ LocalizedCategory("LC_Appearance") ]
		public AppearanceBase ButtonAppearanceHorizontal 
		{
			// Merged only for horizontal buttons and thumbs, ahead of ButtonAppearance.
			get
			{
				if ( null == this.buttonAppearanceHorizontalHolder )
				{
					this.buttonAppearanceHorizontalHolder = new AppearanceHolder();
					this.buttonAppearanceHorizontalHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				this.buttonAppearanceHorizontalHolder.Collection = this.appearances;
				return this.buttonAppearanceHorizontalHolder.Appearance;
			}
			set
			{
				// Assignment proceeds under the same three conditions as the other appearance
				// setters.
				if ( null == this.buttonAppearanceHorizontalHolder
					|| !this.buttonAppearanceHorizontalHolder.HasAppearance
					|| value != this.buttonAppearanceHorizontalHolder.Appearance )
				{
					if ( null == this.buttonAppearanceHorizontalHolder )
					{
						this.buttonAppearanceHorizontalHolder = new AppearanceHolder();
						this.buttonAppearanceHorizontalHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;;
					}
					this.buttonAppearanceHorizontalHolder.Collection = this.appearances;

					// Set the Appearance on the holder
					//
					this.buttonAppearanceHorizontalHolder.Appearance = value;
					// Listeners receive the horizontal button id rather than the general button
					// id.
					this.NotifyPropChange( ScrollBarPropertyIds.ButtonAppearanceHorizontal );
				}
			}
		}

		/// <summary>
		/// Returns true if Appearance has been allocated
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		public bool HasButtonAppearanceHorizontal
		{
			get
			{
				// No holder or no allocated appearance reads as false.
				return null != this.buttonAppearanceHorizontalHolder
					? this.buttonAppearanceHorizontalHolder.HasAppearance
					: false;
			}
		}

		/// <summary>
		/// ShouldSerialize method for Appearance property.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public bool ShouldSerializeButtonAppearanceHorizontal()
		{
			// Persisted only when allocated and the holder reports data.
			return this.HasButtonAppearanceHorizontal
				? this.buttonAppearanceHorizontalHolder.ShouldSerialize() 
				: false;
		}

		/// <summary>
		/// Resets Appearance to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetButtonAppearanceHorizontal()
		{
			// Reset keeps the holder and fires the horizontal button id only when something was
			// allocated.
			if ( this.HasButtonAppearanceHorizontal )
			{
				// No AppearanceChanged event
				//
				this.buttonAppearanceHorizontalHolder.Reset();

				this.NotifyPropChange( ScrollBarPropertyIds.ButtonAppearanceHorizontal );
			}
		}

		#endregion // Appearance

		#region ButtonAppearanceVertical

		/// <summary>
		/// Appearance pertaining to the buttons in the vertical scrollbar.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		[ LocalizedDescription("LD_ScrollBarLook_P_ButtonAppearanceVertical") ]
		[ LocalizedCategory("LC_Appearance") ]
		public AppearanceBase ButtonAppearanceVertical 
		{
			// Merged only for vertical buttons and thumbs, ahead of ButtonAppearance.
			get
			{
				if ( null == this.buttonAppearanceVerticalHolder )
				{
					this.buttonAppearanceVerticalHolder = new AppearanceHolder();
					this.buttonAppearanceVerticalHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				this.buttonAppearanceVerticalHolder.Collection = this.appearances;
				return this.buttonAppearanceVerticalHolder.Appearance;
			}
			set
			{
				// Proceeds when the holder is missing, unallocated or holds a different
				// appearance.
				if ( null == this.buttonAppearanceVerticalHolder
					|| !this.buttonAppearanceVerticalHolder.HasAppearance
					|| value != this.buttonAppearanceVerticalHolder.Appearance )
				{
					if ( null == this.buttonAppearanceVerticalHolder )
					{
						this.buttonAppearanceVerticalHolder = new AppearanceHolder();
						this.buttonAppearanceVerticalHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;;
					}
					this.buttonAppearanceVerticalHolder.Collection = this.appearances;

					// Set the Appearance on the holder
					//
					this.buttonAppearanceVerticalHolder.Appearance = value;
					// Notifies with the vertical button id.
					this.NotifyPropChange( ScrollBarPropertyIds.ButtonAppearanceVertical );
				}
			}
		}

		/// <summary>
		/// Returns true if Appearance has been allocated
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		public bool HasButtonAppearanceVertical
		{
			get
			{
				// Used by the resolvers to decide whether to merge this holder at all.
				return null != this.buttonAppearanceVerticalHolder
					? this.buttonAppearanceVerticalHolder.HasAppearance
					: false;
			}
		}

		/// <summary>
		/// ShouldSerialize method for Appearance property.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public bool ShouldSerializeButtonAppearanceVertical()
		{
			// Only allocated holders are asked for serialization.
			return this.HasButtonAppearanceVertical
				? this.buttonAppearanceVerticalHolder.ShouldSerialize() 
				: false;
		}

		/// <summary>
		/// Resets Appearance to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetButtonAppearanceVertical()
		{
			// Skipped entirely when unallocated.
			if ( this.HasButtonAppearanceVertical )
			{
				// No AppearanceChanged event
				//
				this.buttonAppearanceVerticalHolder.Reset();

				this.NotifyPropChange( ScrollBarPropertyIds.ButtonAppearanceVertical );
			}
		}

		#endregion // Appearance

		#region ThumbAppearance

		/// <summary>
		/// Style for the thumb.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		[ LocalizedDescription("LD_ScrollBarLook_P_ThumbAppearance") ]
		[ LocalizedCategory("LC_Appearance") ]
		public AppearanceBase ThumbAppearance 
		{
			// Thumb appearance holder; ResolveScrollThumbAppearance merges it after any
			// orientation-specific thumb holder.
			get
			{
				// Added Appearances collection to the UltraScrollBar.
				//
				if ( null == this.thumbAppearanceHolder )
				{
					this.thumbAppearanceHolder = new AppearanceHolder();
					this.thumbAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;;
				}
				this.thumbAppearanceHolder.Collection = this.appearances;
				return this.thumbAppearanceHolder.Appearance;
			}
			set
			{
				// Same three-way guard as the other appearance setters.
				if ( null == this.thumbAppearanceHolder
					|| !this.thumbAppearanceHolder.HasAppearance
					|| value != this.thumbAppearanceHolder.Appearance )
				{
					if ( null == this.thumbAppearanceHolder )
					{
						this.thumbAppearanceHolder = new AppearanceHolder();
						this.thumbAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;;
					}

					// Added Appearances collection to the UltraScrollBar.
					//
					this.thumbAppearanceHolder.Collection = this.appearances;

					// Set the Appearance on the holder
					//
					this.thumbAppearanceHolder.Appearance = value;
					// Notifies with the ThumbAppearance id.
					this.NotifyPropChange( ScrollBarPropertyIds.ThumbAppearance );

				}
			}
		}

		/// <summary>
		/// Returns true if Appearance has been allocated
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		public bool HasThumbAppearance
		{
			get
			{
				// Reports allocation without creating the holder.
				return null != this.thumbAppearanceHolder
					? this.thumbAppearanceHolder.HasAppearance
					: false;
			}
		}

		/// <summary>
		/// ShouldSerialize method for Appearance property.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public bool ShouldSerializeThumbAppearance()
		{
			// False when unallocated.
			return this.HasThumbAppearance ? this.thumbAppearanceHolder.ShouldSerialize() : false;
		}

		/// <summary>
		/// Resets Appearance to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetThumbAppearance()
		{
			// Fires no notification when nothing was allocated.
			if ( this.HasThumbAppearance )
			{
				// No AppearanceChanged event
				//
				this.thumbAppearanceHolder.Reset();

				this.NotifyPropChange( ScrollBarPropertyIds.ThumbAppearance );
			}
		}

		#endregion // Appearance

		#region ThumbAppearanceHorizontal

		/// <summary>
		/// Appearance pertaining to the thumbs in the horizontal scrollbar.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		[ LocalizedDescription("LD_ScrollBarLook_P_ThumbAppearanceHorizontal") ]
		[ LocalizedCategory("LC_Appearance") ]
		public AppearanceBase ThumbAppearanceHorizontal 
		{
			// Merged only for horizontal thumbs, ahead of ThumbAppearance.
			get
			{
				if ( null == this.thumbAppearanceHorizontalHolder )
				{
					this.thumbAppearanceHorizontalHolder = new AppearanceHolder();
					this.thumbAppearanceHorizontalHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				this.thumbAppearanceHorizontalHolder.Collection = this.appearances;
				return this.thumbAppearanceHorizontalHolder.Appearance;
			}
			set
			{
				// Assignment guard matches the other appearance setters.
				if ( null == this.thumbAppearanceHorizontalHolder
					|| !this.thumbAppearanceHorizontalHolder.HasAppearance
					|| value != this.thumbAppearanceHorizontalHolder.Appearance )
				{
					if ( null == this.thumbAppearanceHorizontalHolder )
					{
						this.thumbAppearanceHorizontalHolder = new AppearanceHolder();
						this.thumbAppearanceHorizontalHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;;
					}
					this.thumbAppearanceHorizontalHolder.Collection = this.appearances;

					// Set the Appearance on the holder
					//
					this.thumbAppearanceHorizontalHolder.Appearance = value;
					// Horizontal thumb changes carry their own id.
					this.NotifyPropChange( ScrollBarPropertyIds.ThumbAppearanceHorizontal );
				}
			}
		}

		/// <summary>
		/// Returns true if Appearance has been allocated
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		public bool HasThumbAppearanceHorizontal
		{
			get
			{
				// No holder reads as no appearance.
				return null != this.thumbAppearanceHorizontalHolder
					? this.thumbAppearanceHorizontalHolder.HasAppearance
					: false;
			}
		}

		/// <summary>
		/// ShouldSerialize method for Appearance property.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public bool ShouldSerializeThumbAppearanceHorizontal()
		{
			// Persisted only when allocated and the holder has data.
			return this.HasThumbAppearanceHorizontal
				? this.thumbAppearanceHorizontalHolder.ShouldSerialize() 
				: false;
		}

		/// <summary>
		/// Resets Appearance to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetThumbAppearanceHorizontal()
		{
			// Resets in place; the holder stays hooked.
			if ( this.HasThumbAppearanceHorizontal )
			{
				// No AppearanceChanged event
				//
				this.thumbAppearanceHorizontalHolder.Reset();

				this.NotifyPropChange( ScrollBarPropertyIds.ThumbAppearanceHorizontal );
			}
		}

		#endregion // Appearance

		#region ThumbAppearanceVertical

		/// <summary>
		/// Appearance pertaining to the thumbs in the vertical scrollbar.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		[ LocalizedDescription("LD_ScrollBarLook_P_ThumbAppearanceVertical") ]
		[ LocalizedCategory("LC_Appearance") ]
		public AppearanceBase ThumbAppearanceVertical 
		{
			// Merged only for vertical thumbs, ahead of ThumbAppearance.
			get
			{
				if ( null == this.thumbAppearanceVerticalHolder )
				{
					this.thumbAppearanceVerticalHolder = new AppearanceHolder();
					this.thumbAppearanceVerticalHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				this.thumbAppearanceVerticalHolder.Collection = this.appearances;
				return this.thumbAppearanceVerticalHolder.Appearance;
			}
			set
			{
				// Proceeds for a missing holder, an unallocated appearance or a different value.
				if ( null == this.thumbAppearanceVerticalHolder
					|| !this.thumbAppearanceVerticalHolder.HasAppearance
					|| value != this.thumbAppearanceVerticalHolder.Appearance )
				{
					if ( null == this.thumbAppearanceVerticalHolder )
					{
						this.thumbAppearanceVerticalHolder = new AppearanceHolder();
						this.thumbAppearanceVerticalHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;;
					}
					this.thumbAppearanceVerticalHolder.Collection = this.appearances;

					// Set the Appearance on the holder
					//
					this.thumbAppearanceVerticalHolder.Appearance = value;
					// Vertical thumb changes carry their own id.
					this.NotifyPropChange( ScrollBarPropertyIds.ThumbAppearanceVertical );
				}
			}
		}

		/// <summary>
		/// Returns true if Appearance has been allocated
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		public bool HasThumbAppearanceVertical
		{
			get
			{
				// Null holder gives false.
				return null != this.thumbAppearanceVerticalHolder
					? this.thumbAppearanceVerticalHolder.HasAppearance
					: false;
			}
		}

		/// <summary>
		/// ShouldSerialize method for Appearance property.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public bool ShouldSerializeThumbAppearanceVertical()
		{
			// Persisted only when allocated.
			return this.HasThumbAppearanceVertical
				? this.thumbAppearanceVerticalHolder.ShouldSerialize() 
				: false;
		}

		/// <summary>
		/// Resets Appearance to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetThumbAppearanceVertical()
		{
			// No-op when unallocated.
			if ( this.HasThumbAppearanceVertical )
			{
				// No AppearanceChanged event
				//
				this.thumbAppearanceVerticalHolder.Reset();

				this.NotifyPropChange( ScrollBarPropertyIds.ThumbAppearanceVertical );
			}
		}

		#endregion // Appearance

		#region TrackAppearance

		/// <summary>
		/// Visual appearance for the track.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		[ LocalizedDescription("LD_ScrollBarLook_P_TrackAppearance") ]
		[ LocalizedCategory("LC_Appearance") ]
		public AppearanceBase TrackAppearance 
		{
			// Track appearance holder. Besides ResolveScrollTrackAppearance, it supplies the back
			// colour of pressed track sections in ResolveScrollTrackSectionAppearance.
			get
			{
				if ( null == this.trackAppearanceHolder )
				{
					this.trackAppearanceHolder = new AppearanceHolder();
					this.trackAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				this.trackAppearanceHolder.Collection = this.appearances;
				return this.trackAppearanceHolder.Appearance;
			}
			set
			{
				// Same assignment guard as the other appearance setters.
				if ( null == this.trackAppearanceHolder
					|| !this.trackAppearanceHolder.HasAppearance
					|| value != this.trackAppearanceHolder.Appearance )
				{
					if ( null == this.trackAppearanceHolder )
					{
						this.trackAppearanceHolder = new AppearanceHolder();
						this.trackAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}
					this.trackAppearanceHolder.Collection = this.appearances;

					// Set the Appearance on the holder
					//
					this.trackAppearanceHolder.Appearance = value;
					// Notifies with the TrackAppearance id.
					this.NotifyPropChange( ScrollBarPropertyIds.TrackAppearance );
				}
			}
		}

		/// <summary>
		/// Returns true if Appearance has been allocated
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		public bool HasTrackAppearance
		{
			get
			{
				// Reports allocation without side effects.
				return null != this.trackAppearanceHolder
					? this.trackAppearanceHolder.HasAppearance
					: false;
			}
		}

		/// <summary>
		/// ShouldSerialize method for Appearance property.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public bool ShouldSerializeTrackAppearance()
		{
			// False when unallocated.
			return this.HasTrackAppearance ? this.trackAppearanceHolder.ShouldSerialize() : false;
		}

		/// <summary>
		/// Resets Appearance to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetTrackAppearance()
		{
			// Fires the track id only when something was allocated.
			if ( this.HasTrackAppearance )
			{
				// No AppearanceChanged event
				//
				this.trackAppearanceHolder.Reset();

				this.NotifyPropChange( ScrollBarPropertyIds.TrackAppearance );
			}
		}

		#endregion // Appearance

		#region TrackAppearanceHorizontal

		/// <summary>
		/// Appearance pertaining to the tracks in the horizontal scrollbar.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		[ LocalizedDescription("LD_ScrollBarLook_P_TrackAppearanceHorizontal") ]
		[ LocalizedCategory("LC_Appearance") ]
		public AppearanceBase TrackAppearanceHorizontal 
		{
			// Merged only for horizontal tracks and pressed horizontal sections, ahead of
			// TrackAppearance.
			get
			{
				if ( null == this.trackAppearanceHorizontalHolder )
				{
					this.trackAppearanceHorizontalHolder = new AppearanceHolder();
					this.trackAppearanceHorizontalHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				this.trackAppearanceHorizontalHolder.Collection = this.appearances;
				return this.trackAppearanceHorizontalHolder.Appearance;
			}
			set
			{
				// Proceeds under the usual three conditions.
				if ( null == this.trackAppearanceHorizontalHolder
					|| !this.trackAppearanceHorizontalHolder.HasAppearance
					|| value != this.trackAppearanceHorizontalHolder.Appearance )
				{
					if ( null == this.trackAppearanceHorizontalHolder )
					{
						this.trackAppearanceHorizontalHolder = new AppearanceHolder();
						this.trackAppearanceHorizontalHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}
					this.trackAppearanceHorizontalHolder.Collection = this.appearances;

					// Set the Appearance on the holder
					//
					this.trackAppearanceHorizontalHolder.Appearance = value;
					// Horizontal track changes carry their own id.
					this.NotifyPropChange( ScrollBarPropertyIds.TrackAppearanceHorizontal );
				}
			}
		}

		/// <summary>
		/// Returns true if Appearance has been allocated
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		public bool HasTrackAppearanceHorizontal
		{
			get
			{
				// No holder reads as false.
				return null != this.trackAppearanceHorizontalHolder
					? this.trackAppearanceHorizontalHolder.HasAppearance
					: false;
			}
		}

		/// <summary>
		/// ShouldSerialize method for Appearance property.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public bool ShouldSerializeTrackAppearanceHorizontal()
		{
			// Persisted only when allocated and the holder has data.
			return this.HasTrackAppearanceHorizontal
				? this.trackAppearanceHorizontalHolder.ShouldSerialize() 
				: false;
		}

		/// <summary>
		/// Resets Appearance to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetTrackAppearanceHorizontal()
		{
			// Resets in place and keeps the holder hooked.
			if ( this.HasTrackAppearanceHorizontal )
			{
				// No AppearanceChanged event
				//
				this.trackAppearanceHorizontalHolder.Reset();

				this.NotifyPropChange( ScrollBarPropertyIds.TrackAppearanceHorizontal );
			}
		}

		#endregion // Appearance

		#region TrackAppearanceVertical

		/// <summary>
		/// Appearance pertaining to the tracks in the vertical scrollbar.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		[ LocalizedDescription("LD_ScrollBarLook_P_TrackAppearanceVertical") ]
		[ LocalizedCategory("LC_Appearance") ]
		public AppearanceBase TrackAppearanceVertical 
		{
			get
			{
				// Merged only for vertical tracks and pressed vertical sections, ahead of
				// TrackAppearance.
				if ( null == this.trackAppearanceVerticalHolder )
				{
					this.trackAppearanceVerticalHolder = new AppearanceHolder();
					this.trackAppearanceVerticalHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				this.trackAppearanceVerticalHolder.Collection = this.appearances;
				return this.trackAppearanceVerticalHolder.Appearance;
			}
			set
			{
				// Assignment guard matches the other holders.
				if ( null == this.trackAppearanceVerticalHolder
					|| !this.trackAppearanceVerticalHolder.HasAppearance
					|| value != this.trackAppearanceVerticalHolder.Appearance )
				{
					if ( null == this.trackAppearanceVerticalHolder )
					{
						this.trackAppearanceVerticalHolder = new AppearanceHolder();
						this.trackAppearanceVerticalHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}
					this.trackAppearanceVerticalHolder.Collection = this.appearances;

					// Set the Appearance on the holder
					//
					this.trackAppearanceVerticalHolder.Appearance = value;
					// Vertical track changes carry their own id.
					this.NotifyPropChange( ScrollBarPropertyIds.TrackAppearanceVertical );
				}
			}
		}

		/// <summary>
		/// Returns true if Appearance has been allocated
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		public bool HasTrackAppearanceVertical
		{
			get
			{
				// Null holder gives false.
				return null != this.trackAppearanceVerticalHolder
					? this.trackAppearanceVerticalHolder.HasAppearance
					: false;
			}
		}

		/// <summary>
		/// ShouldSerialize method for Appearance property.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public bool ShouldSerializeTrackAppearanceVertical()
		{
			// Persisted only when allocated.
			return this.HasTrackAppearanceVertical
				? this.trackAppearanceVerticalHolder.ShouldSerialize() 
				: false;
		}

		/// <summary>
		/// Resets Appearance to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetTrackAppearanceVertical()
		{
			// No-op when nothing was allocated.
			if ( this.HasTrackAppearanceVertical )
			{
				// No AppearanceChanged event
				//
				this.trackAppearanceVerticalHolder.Reset();

				this.NotifyPropChange( ScrollBarPropertyIds.TrackAppearanceVertical );
			}
		}

		#endregion // Appearance

		// Added Appearances collection to the UltraScrollBar.
		// 
		#region AppearanceCallback

		/// <summary>
		/// Callback to resolve appearance. You can use this callback to resolve appearance rather than
		/// use Appearance properties. If specified, the <see cref="ScrollBarLook.Appearance"/> and 
		/// orientation specific appearances of the look are ignored. If you want to use these, call
		/// them from within the callback.
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public ResolveAppearanceCallback AppearanceCallback
		{
			get
			{
				// Plain field access; reading never allocates anything.
				return this.appearanceCallback;
			}
			set
			{
				// Assigning raises no property-change notification, so listeners are not told that
				// resolution will change.
				this.appearanceCallback = value;
			}
		}

		#endregion // AppearanceCallback

		#region ButtonAppearanceCallback

		/// <summary>
		/// Callback to resolve appearance for buttons. You can use this callback to resolve appearance rather than
		/// use Appearance properties. If specified, <see cref="ScrollBarLook.ButtonAppearance"/> and other 
		/// related appearance properties fo the look are ignored. If you want to use these then callback 
		/// into them from within the callback.
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public ResolveAppearanceCallback ButtonAppearanceCallback
		{
			get
			{
				// Plain field access.
				return this.buttonAppearanceCallback;
			}
			set
			{
				// No notification on assignment. When set, it replaces the three button holders
				// and, through the wasCallBackUsed flag, also the bar-level appearances for
				// buttons.
				this.buttonAppearanceCallback = value;
			}
		}

		#endregion // ButtonAppearanceCallback

		#region ThumbAppearanceCallback

		/// <summary>
		/// Callback to resolve appearance for thumbs. You can use this callback to resolve appearance rather than
		/// use Appearance properties. If specified, <see cref="ScrollBarLook.ThumbAppearance"/> and other 
		/// related appearance properties fo the look are ignored. If you want to use these then callback 
		/// into them from within the callback.
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public ResolveAppearanceCallback ThumbAppearanceCallback
		{
			get
			{
				// Plain field access.
				return this.thumbAppearanceCallback;
			}
			set
			{
				// No notification on assignment. A thumb callback also suppresses button and bar
				// control info for the thumb.
				this.thumbAppearanceCallback = value;
			}
		}

		#endregion // ThumbAppearanceCallback

		#region TrackAppearanceCallback

		/// <summary>
		/// Callback to resolve appearance for tracks. You can use this callback to resolve appearance rather than
		/// use Appearance properties. If specified, <see cref="ScrollBarLook.TrackAppearance"/> and other 
		/// related appearance properties fo the look are ignored. If you want to use these then callback 
		/// into them from within the callback.
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public ResolveAppearanceCallback TrackAppearanceCallback
		{
			get
			{
				// Plain field access.
				return this.trackAppearanceCallback;
			}
			set
			{
				// No notification on assignment. When set, it also supplies pressed track sections
				// with their back colour.
				this.trackAppearanceCallback = value;
			}
		}

		#endregion // TrackAppearanceCallback

		#region MinimumThumbWidth

		/// <summary>
		/// Indicates the minimum scroll thumb width.
		/// </summary>
		[ LocalizedDescription("LD_ScrollBarLook_P_MinimumThumbWidth") ]
		[ LocalizedCategory("LC_Appearance") ]
		[ DefaultValue(DefaultMinScrollThumbExtent) ]
		public int MinimumThumbWidth
		{
			// Returns the raw value; GetMinimumThumbWidthResolved applies the style layer.
			get { return this.minimumThumbWidth; }
			set
			{
				// Equal values return first, so no validation and no notification happen for an
				// unchanged value.
				if ( value == this.minimumThumbWidth )
					return;

				// Negative widths are rejected with ArgumentOutOfRangeException, whose message is
				// built from the ValueBelowMinimum resource with the property name and 0.
				if ( value < 0 )
				{
					throw new System.ArgumentOutOfRangeException( "value", value, 
						SR.GetString("ValueBelowMinimum", "MinimumThumbWidth", DefaultMinScrollThumbExtent ));
				}

				this.minimumThumbWidth = value;
				// Raised only after the field has been updated.
				this.NotifyPropChange( ScrollBarPropertyIds.MinimumThumbWidth );
			}
		}

		#endregion // MinimumThumbWidth

		#region MinimumThumbHeight

		/// <summary>
		/// Indicates the minimum scroll thumb height.
		/// </summary>
		[ LocalizedDescription("LD_ScrollBarLook_P_MinimumThumbHeight") ]
		[ LocalizedCategory("LC_Appearance") ]
		[ DefaultValue(DefaultMinScrollThumbExtent) ]
		public int MinimumThumbHeight
		{
			// Returns the raw value; GetMinimumThumbHeightResolved applies the style layer.
			get { return this.minimumThumbHeight; }
			set
			{
				// An unchanged value returns before validation.
				if ( value == this.minimumThumbHeight )
					return;

				// Negative heights throw, with the message built from the ValueBelowMinimum
				// resource, leaving the field unchanged.
				if ( value < 0 )
				{
					throw new System.ArgumentOutOfRangeException( "value", value, 
						SR.GetString("ValueBelowMinimum", "MinimumThumbHeight", DefaultMinScrollThumbExtent ));
				}

				this.minimumThumbHeight = value;
				// Notification follows the field update.
				this.NotifyPropChange( ScrollBarPropertyIds.MinimumThumbHeight );
			}
		}

		#endregion // MinimumThumbHeight

		#region ViewStyle

		
		/// <summary>
		/// Look of the scrollbar.
		/// </summary>
		[ LocalizedDescription("LD_ScrollBarLook_P_ViewStyle") ]
		[ LocalizedCategory("LC_Appearance") ]
		public Infragistics.Win.UltraWinScrollBar.ScrollBarViewStyle ViewStyle
		{
			// Returns the stored style. The public resolve overloads pass it on to the view-style
			// colour methods.
			get { return this.viewStyle; }
			set
			{
				// Assigning the current value does nothing.
				if ( this.viewStyle != value )
				{
					// Values that match no declared ScrollBarViewStyle member throw
					// InvalidEnumArgumentException before the field changes.
					if ( !Enum.IsDefined( typeof( Infragistics.Win.UltraWinScrollBar.ScrollBarViewStyle ), value ) )
						throw new System.ComponentModel.InvalidEnumArgumentException( "value", (int)value, typeof( Infragistics.Win.UltraWinScrollBar.ScrollBarViewStyle ) );

					this.viewStyle = value;
					// Listeners learn of the new style through the ViewStyle id.
					this.NotifyPropChange( ScrollBarPropertyIds.ViewStyle );
				}
			}
		}

		/// <summary>
		/// Determines whether to serialize the ViewStyle property.
		/// </summary>
		/// <returns>True if the component's ViewStyle property should be persisted.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeViewStyle ()
		{
			// Added a new Office2007 value to the ViewStyle.
			// 
			return this.viewStyle != this.DefaultViewStyle;
		}

		/// <summary>
		/// Resets the ViewStyle to its default value.
		/// </summary>
		public void ResetViewStyle ()
		{
			// Added a new Office2007 value to the ViewStyle.
			// 
			this.ViewStyle = this.DefaultViewStyle;
		}

		#region DefaultViewStyle

		// Added a new Office2007 value to the ViewStyle.
		// 
		/// <summary>
		/// Gets the default <see cref="Infragistics.Win.UltraWinScrollBar.ScrollBarViewStyle"/>.
		/// </summary>
		protected virtual ScrollBarViewStyle DefaultViewStyle
		{
			get
			{
				// Derived looks can override this to change which style counts as default for
				// ShouldSerializeViewStyle and ResetViewStyle.
				return ScrollBarViewStyle.Default;
			}
		}

		#endregion // DefaultViewStyle

		#endregion // ViewStyle

		#region HorizontalScrollBarArrowWidth

		/// <summary>
		/// Width in pixels of the horizontal scrollbar arrow. 
		/// </summary>
		/// <remarks>
		/// If set to a value other than 0, that will used as the width of the arrow.
		/// If set to 0, then the default width of the arrow for SystemMetrics will be used for the scrollbar width.
		/// </remarks>
		[LocalizedDescription("LD_ScrollBarLook_P_HorizontalScrollBarArrowWidth")]
		[LocalizedCategory("LC_Appearance")]
		public int HorizontalScrollBarArrowWidth
		{
			get
			{
				// Raw value, where 0 means the system arrow width.
				return this.horizontalScrollBarArrowWidth;
			}
			set
			{
				// Validation runs only when the value changes.
				if( value != this.horizontalScrollBarArrowWidth )
				{
					// A negative width throws ArgumentOutOfRangeException with the property name
					// as the parameter, leaving the field unchanged.
					if( value < 0 )
					{
						throw new ArgumentOutOfRangeException( "HorizontalScrollBarArrowWidth", "HorizontalScrollBarArrowWidth cannot be negative" );
					}

					this.horizontalScrollBarArrowWidth = value;
					// Raised after the field update.
					this.NotifyPropChange(ScrollBarPropertyIds.HorizontalScrollBarArrowWidth);
				}
			}
		}

		/// <summary>
		/// Gets the value of the HorizontalScrollBarArrowWidth value resolving values of zero to the scrollbar defaults.
		/// </summary>
		[ Browsable(false)
		, DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )
		, EditorBrowsable( EditorBrowsableState.Advanced )
		]
		public int HorizontalScrollBarArrowWidthResolved
		{
			get
			{
				// 0 resolves to SystemInformation.HorizontalScrollBarArrowWidth; any other value
				// is returned as is, so 20 stays 20.
				return this.horizontalScrollBarArrowWidth == 0
					? System.Windows.Forms.SystemInformation.HorizontalScrollBarArrowWidth
					: this.horizontalScrollBarArrowWidth;
			}
		}

		/// <summary>
		/// Resets the value of HorizontalScrollBarArrowWidth to its default
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ),
		]
		public void ResetHorizontalScrollBarArrowWidth()
		{
			// Goes through the setter, so resetting from a nonzero width notifies once.
			this.HorizontalScrollBarArrowWidth = DefaultHorizontalScrollBarArrowWidth;
		}

		/// <summary>
		/// Determines whether the value of the HorizontalScrollBarArrowWidth should be serialized, which is determined by whether it has a an 
		/// value set or not.
		/// </summary>
		/// <returns>True if the value of the HorizontalScrollBarArrowWidth property should be serialized</returns>
		[ EditorBrowsable(EditorBrowsableState.Never) ]
		public bool ShouldSerializeHorizontalScrollBarArrowWidth()
		{
			// Persisted only when nonzero.
			return (this.horizontalScrollBarArrowWidth != DefaultHorizontalScrollBarArrowWidth );
		}

		#endregion // HorizontalScrollBarArrowWidth

		#region HorizontalScrollBarHeight

		/// <summary>
		/// Height in pixels of the horizontal scrollbar. 
		/// </summary>
		/// <remarks>
		/// If set to a value other than 0, that will used as the height of the scrollbar.
		/// If set to 0, then the default height of the horizontal scrollbar in SystemMetrics will be used for the scrollbar height.
		/// </remarks>
		[LocalizedDescription("LD_ScrollBarLook_P_HorizontalScrollBarHeight")]
		[LocalizedCategory("LC_Appearance")]
		public int HorizontalScrollBarHeight
		{
			get
			{
				// Raw value, where 0 means the system height.
				return this.horizontalScrollBarHeight;
			}
			set
			{
				// Unchanged values skip validation and notification.
				if( value != this.horizontalScrollBarHeight )
				{
					// Negative heights throw before any state changes.
					if( value < 0 )
					{
						throw new ArgumentOutOfRangeException( "HorizontalScrollBarHeight", "HorizontalScrollBarHeight cannot be negative" );
					}

					this.horizontalScrollBarHeight = value;
					// Raised only for a real change.
					this.NotifyPropChange(ScrollBarPropertyIds.HorizontalScrollBarHeight);
				}
			}
		}

		/// <summary>
		/// Gets the value of the HorizontalScrollBarHeight value resolving values of zero to the scrollbar defaults.
		/// </summary>
		[ Browsable(false)
		, DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )
		, EditorBrowsable( EditorBrowsableState.Advanced )
		, Obsolete( "This property is obsolete and does not account for Dpi Scaling on multiple monitors. Use the GetHorizontalScrollBarHeightResolved method that takes in a control." )
		]
		public int HorizontalScrollBarHeightResolved
		{
			get
			{
				// Passes a null control to ScaledSystemInformation, so the fallback height is not
				// tied to any particular control.
				return this.horizontalScrollBarHeight == 0
					? ScaledSystemInformation.GetHorizontalScrollBarHeight(null)
					: this.horizontalScrollBarHeight;
			}
		}

		/// <summary>
		/// Gets the value of the HorizontalScrollBarHeight resolving values of zero to the scrollbar height for the specified control.
		/// </summary>
		/// <param name="control">Control used to calculate the scrollbar size.</param>
		[ EditorBrowsable( EditorBrowsableState.Advanced )
		, Browsable(false)
		]
		public int GetHorizontalScrollBarHeightResolved( System.Windows.Forms.Control control )
		{
			// A stored 0 becomes the height ScaledSystemInformation reports for the given control;
			// a stored 17 stays 17.
			return this.horizontalScrollBarHeight == 0
				? ScaledSystemInformation.GetHorizontalScrollBarHeight( control )
				: this.horizontalScrollBarHeight;
		}

		/// <summary>
		/// Resets the value of HorizontalScrollBarHeight to its default
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ),
		]
		public void ResetHorizontalScrollBarHeight()
		{
			// Resetting through the setter notifies only if the height was nonzero.
			this.HorizontalScrollBarHeight = DefaultHorizontalScrollBarHeight;
		}

		/// <summary>
		/// Determines whether the value of the HorizontalScrollBarHeight should be serialized, which is determined by whether it has a an 
		/// value set or not.
		/// </summary>
		/// <returns>True if the value of the HorizontalScrollBarHeight property should be serialized</returns>
		[ EditorBrowsable(EditorBrowsableState.Never) ]
		public bool ShouldSerializeHorizontalScrollBarHeight()
		{
			// Persisted only when nonzero.
			return (this.horizontalScrollBarHeight != DefaultHorizontalScrollBarHeight );
		}

		#endregion // HorizontalScrollBarHeight

		#region VerticalScrollBarArrowHeight

		/// <summary>
		/// Height in pixels of the vertical scrollbar arrow. 
		/// </summary>
		/// <remarks>
		/// If set to a value other than 0, that will used as the height of the arrow.
		/// If set to 0, then the default height of the arrow in the SystemMetrics will be used for the arrow.
		/// </remarks>
		[LocalizedDescription("LD_ScrollBarLook_P_VerticalScrollBarArrowHeight")]
		[LocalizedCategory("LC_Appearance")]
		public int VerticalScrollBarArrowHeight
		{
			get
			{
				// Raw value, where 0 means the system arrow height.
				return this.verticalScrollBarArrowHeight;
			}
			set
			{
				// Validation runs only on change.
				if( value != this.verticalScrollBarArrowHeight )
				{
					// Negative values throw ArgumentOutOfRangeException before the field is
					// written.
					if( value < 0 )
					{
						throw new ArgumentOutOfRangeException( "VerticalScrollBarArrowHeight", "VerticalScrollBarArrowHeight cannot be negative" );
					}

					this.verticalScrollBarArrowHeight = value;
					// Notification follows a real change.
					this.NotifyPropChange(ScrollBarPropertyIds.VerticalScrollBarArrowHeight);
				}
			}
		}

		/// <summary>
		/// Gets the value of the VerticalScrollBarArrowHeight value resolving values of zero to the scrollbar defaults.
		/// </summary>
		[ Browsable(false)
		, DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )
		, EditorBrowsable( EditorBrowsableState.Advanced )
		]
		public int VerticalScrollBarArrowHeightResolved
		{
			get
			{
				// 0 resolves to SystemInformation.VerticalScrollBarArrowHeight; other values pass
				// through unchanged.
				return this.verticalScrollBarArrowHeight == 0
					? System.Windows.Forms.SystemInformation.VerticalScrollBarArrowHeight
					: this.verticalScrollBarArrowHeight;
			}
		}

		/// <summary>
		/// Resets the value of VerticalScrollBarArrowHeight to its default
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ),
		]
		public void ResetVerticalScrollBarArrowHeight()
		{
			// Reset uses the setter, so the usual notification applies.
			this.VerticalScrollBarArrowHeight = DefaultVerticalScrollBarArrowHeight;
		}

		/// <summary>
		/// Determines whether the value of the VerticalScrollBarArrowHeight should be serialized, which is determined by whether it has a an 
		/// value set or not.
		/// </summary>
		/// <returns>True if the value of the VerticalScrollBarArrowHeight property should be serialized</returns>
		[ EditorBrowsable(EditorBrowsableState.Never) ]
		public bool ShouldSerializeVerticalScrollBarArrowHeight()
		{
			// Persisted only when nonzero.
			return (this.verticalScrollBarArrowHeight != DefaultVerticalScrollBarArrowHeight );
		}

		#endregion // VerticalScrollBarArrowHeight

		#region VerticalScrollBarWidth

		/// <summary>
		/// Width in pixels of the vertical scrollbar. 
		/// </summary>
		/// <remarks>
		/// If set to a value other than 0, that will used as the width of the scrollbar.
		/// If set to 0, then the default width of the vertical scrollbar in SystemMetrics will be used for the scrollbar width.
		/// </remarks>
		[LocalizedDescription("LD_ScrollBarLook_P_VerticalScrollBarWidth")]
		[LocalizedCategory("LC_Appearance")]
		public int VerticalScrollBarWidth
		{
			get
			{
				// Raw value, where 0 means the system width.
				return this.verticalScrollBarWidth;
			}
			set
			{
				// Unchanged values are ignored.
				if( value != this.verticalScrollBarWidth )
				{
					// Negative widths throw before any change.
					if( value < 0 )
					{
						throw new ArgumentOutOfRangeException( "VerticalScrollBarWidth", "VerticalScrollBarWidth cannot be negative" );
					}

					this.verticalScrollBarWidth = value;
					// Raised after the field update.
					this.NotifyPropChange(ScrollBarPropertyIds.VerticalScrollBarWidth);
				}
			}
		}
		/// <summary>
		/// Gets the value of the VerticalScrollBarWidth value resolving values of zero to the scrollbar defaults.
		/// </summary>
		[ Browsable(false)
		, DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )
		, EditorBrowsable( EditorBrowsableState.Advanced )
		, Obsolete( "This property is obsolete and does not account for Dpi Scaling on multiple monitors. Use the GetVerticalScrollBarWidthResolved method that takes in a control." )
		]
		public int VerticalScrollBarWidthResolved
		{
			get
			{
				// Passes a null control, so the fallback width comes from ScaledSystemInformation
				// without a control.
				return this.verticalScrollBarWidth == 0
					? ScaledSystemInformation.GetVerticalScrollBarWidth(null)
					: this.verticalScrollBarWidth;
			}
		}

		/// <summary>
		/// Gets the value of the VerticalScrollBarWidth resolving values of zero to the scrollbar width for the specified control.
		/// </summary>
		/// <param name="control">Control used to calculate the scrollbar size.</param>
		[ EditorBrowsable( EditorBrowsableState.Advanced )
		, Browsable(false)
		, DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )
		]
		public int GetVerticalScrollBarWidthResolved( System.Windows.Forms.Control control )
		{
			// A stored 0 becomes the width reported for the given control; a nonzero value is
			// returned unchanged.
			return this.verticalScrollBarWidth == 0
				? ScaledSystemInformation.GetVerticalScrollBarWidth( control )
				: this.verticalScrollBarWidth;
		}

		/// <summary>
		/// Resets the value of VerticalScrollBarWidth to its default
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ),
		]
		public void ResetVerticalScrollBarWidth()
		{
			// Reset notifies only when the width was nonzero.
			this.VerticalScrollBarWidth = DefaultVerticalScrollBarWidth;
		}

		/// <summary>
		/// Determines whether the value of the VerticalScrollBarWidth should be serialized, which is determined by whether it has a an 
		/// value set or not.
		/// </summary>
		/// <returns>True if the value of the VerticalScrollBarWidth property should be serialized</returns>
		[ EditorBrowsable(EditorBrowsableState.Never) ]
		public bool ShouldSerializeVerticalScrollBarWidth()
		{
			// Persisted only when nonzero.
			return (this.verticalScrollBarWidth != DefaultVerticalScrollBarWidth );
		}

		#endregion // VerticalScrollBarWidth

		#endregion // Public Properties

		#region Internal Properties

		internal static System.Drawing.Color HighContrastHotTrackingColor
		{
			get
			{
				// With high contrast on, this is the system Highlight colour; otherwise it is a
				// fixed RGB colour.
				return SystemInformation.HighContrast
					? SystemColors.Highlight
					: System.Drawing.Color.FromArgb( 26, 235, 255 );
			}
		}

		/// <summary>
		/// Sets ultimate defaults on the <paramref name="appearance"/> parameter.
		/// </summary>
		/// <param name="appearance">Appearance data to set the ultimate defaults on.</param>
		/// <param name="requestedProps">Properties being requested.</param>
		/// <param name="orientation">Orientation of the UltraScrollBar.</param>
		/// <param name="state">Looked up from the <paramref name="roleName"/>.
		/// eg: DefaultButton_Vertical may include normal, hot, selected and disabled roles.</param>
		/// <param name="roleName">Role name to use for resolving the appearance states that 
		/// define how the borders and image are drawn.</param>
		protected internal virtual void ResolveAppearanceUltimateDefaults( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, Orientation orientation
			, string roleName, Infragistics.Win.AppStyling.RoleState state )
		{
		}


        // Added HighContrast protected virtual property so people can override it and return true
        // constantly if they need to for some reason.
        // 
		/// <summary>
		/// SystemInformation.HighContrast.
		/// </summary>
		protected internal virtual bool HighContrast
		{
			get
			{                
				// Reads the system setting on every access; derived looks can override it to
				// report a different value.
				return System.Windows.Forms.SystemInformation.HighContrast;
			}
		}

		#endregion // Internal Properties

		#region Resolve Appearance Methods

		#region ResolveButtonAppearance

		/// <summary>
		/// Resolves the appearance of the scroll buttons.
		/// </summary>
		/// <param name="appearance">Appearance data to resolve into.</param>
		/// <param name="requestedProps">Properties being requested.</param>
		[ Obsolete( "This method has been deprecated. An additional overload that accepts an UltraScrollbar 'Orientation' should be used instead.", false ) ]
		public void ResolveButtonAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// This obsolete overload fixes the orientation to Vertical, so only vertical-specific
			// holders and vertical view-style defaults take part.
			this.ResolveButtonAppearance( ref appearance, ref requestedProps, Orientation.Vertical );
		}

		/// <summary>
		/// Resolves the appearance of the scroll buttons for the specified orientation.
		/// </summary>
		/// <param name="appearance">Appearance data to resolve into.</param>
		/// <param name="requestedProps">Properties being requested.</param>
		/// <param name="orientation">Orientation of the UltraScrollBar.</param>
		public void ResolveButtonAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, Orientation orientation )
		{
			// Public entry point: no roles, ControlOnly resolution order, no callback used yet,
			// the look's own ViewStyle and the button item. Because both roles are null, every
			// style-before and style-after step below is skipped.
			this.ResolveButtonAppearance( ref appearance, ref requestedProps, orientation, null, null,
				new Infragistics.Win.AppStyling.ResolutionOrderInfo( Infragistics.Win.AppStyling.ResolutionOrder.ControlOnly ),
				false, this.ViewStyle, ScrollBarItem.ScrollBarButton );
		}

		internal void ResolveButtonAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, Orientation orientation,
			Infragistics.Win.AppStyling.UIRole buttonRole, Infragistics.Win.AppStyling.UIRole scrollBarRole,
			Infragistics.Win.AppStyling.ResolutionOrderInfo order, bool wasCallBackUsed, ScrollBarViewStyle viewStyle, ScrollBarItem item )
		{
			// Steps run in a fixed order: button role before, control info, button role after,
			// ultimate-defaults hook, image alignment, view-style colours, then the bar level.
			// Each step receives requestedProps by reference, so it sees what earlier steps left
			// requested.
			if ( null != buttonRole && order.UseStyleBefore )
				buttonRole.ResolveAppearance( ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal );

			// Control info is skipped when the caller has already run a callback. The thumb path
			// passes its own flag here, so a thumb callback also suppresses the button holders and
			// the button callback.
			if ( order.UseControlInfo && !wasCallBackUsed )
			{
				if ( null != this.ButtonAppearanceCallback )
				{
					// A non-null callback stands in for all three button holders. wasCallBackUsed
					// then travels into the bar-level ResolveAppearance, which skips the bar
					// appearances.
					this.ButtonAppearanceCallback( ref appearance, ref requestedProps );
					wasCallBackUsed = true;
				}
				else
				{
					// At most one orientation-specific holder is merged, and it is merged before
					// the general ButtonAppearance, which then receives requestedProps as that
					// merge left them.
					if ( this.HasButtonAppearanceHorizontal && orientation == Orientation.Horizontal )
						this.ButtonAppearanceHorizontal.MergeData( ref appearance, ref requestedProps );
					else if ( this.HasButtonAppearanceVertical && orientation == Orientation.Vertical )
						this.ButtonAppearanceVertical.MergeData( ref appearance, ref requestedProps );

					if ( this.HasButtonAppearance )
						this.ButtonAppearance.MergeData( ref appearance, ref requestedProps );
				}
			}

			// The style-after role pass can fill only what control info left requested.
			if ( null != buttonRole && order.UseStyleAfter )
				buttonRole.ResolveAppearance( ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal );

			// The role name comes from the item and orientation. The thumb path passes
			// ScrollBarButton here, so at this stage a thumb is resolved under the button role
			// name.
			string roleName = Utilities.ToRoleName( item, orientation );
			this.ResolveAppearanceUltimateDefaults( ref appearance, ref requestedProps, orientation, roleName, Infragistics.Win.AppStyling.RoleState.Normal );

			// Unset image alignment is centred horizontally and vertically. The flag is removed
			// with ^=, which clears it only while it is present in requestedProps.
			if ( Utilities.ShouldSetAppearanceProperty( ref appearance, ref requestedProps, AppearancePropFlags.ImageHAlign ) )
			{
				appearance.ImageHAlign = HAlign.Center;
				requestedProps ^= AppearancePropFlags.ImageHAlign;
			}

			if ( Utilities.ShouldSetAppearanceProperty( ref appearance, ref requestedProps, AppearancePropFlags.ImageVAlign ) )
			{
				appearance.ImageVAlign = VAlign.Middle;
				requestedProps ^= AppearancePropFlags.ImageVAlign;
			}

			// View-style colours come after alignment but before the bar level, so colour-table
			// values take precedence over anything the bar appearances would supply.
			ResolveScrollButtonViewStyle( ref appearance, ref requestedProps, orientation, viewStyle );

			// An image still requested here is removed from the request without anything being
			// assigned, so the bar-level step below cannot supply one.
			if ( Utilities.ShouldSetAppearanceProperty( ref appearance, ref requestedProps, AppearancePropFlags.Image ) )
				requestedProps ^= AppearancePropFlags.Image;

			// Finishes with the bar-level appearances and shouldResolveDefaults set to false, so
			// the system colour and border fallbacks there are never applied to buttons.
			this.ResolveAppearance( ref appearance, ref requestedProps, orientation, scrollBarRole, order, wasCallBackUsed, viewStyle, false );
		}

		#endregion // ResolveButtonAppearance

		#region ResolveScrollThumbAppearance

		/// <summary>
		/// Resolves the appearance of the scroll thumb.
		/// </summary>
		/// <param name="appearance">Appearance data to resolve into.</param>
		/// <param name="requestedProps">Properties being requested.</param>
		[ Obsolete( "This method has been deprecated. An additional overload that accepts an UltraScrollbar 'Orientation' should be used instead.", false ) ]
		public void ResolveScrollThumbAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// This obsolete overload resolves the thumb as if the bar were vertical.
			this.ResolveScrollThumbAppearance( ref appearance, ref requestedProps, Orientation.Vertical );
		}

		/// <summary>
		/// Resolves the appearance of the scroll thumb for the specified orientation.
		/// </summary>
		/// <param name="appearance">Appearance data to resolve into.</param>
		/// <param name="requestedProps">Properties being requested.</param>
		/// <param name="orientation">Orientation of the UltraScrollBar.</param>
		public void ResolveScrollThumbAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, Orientation orientation )
		{
			// Public thumb entry with no roles and ControlOnly order, using the look's ViewStyle.
			this.ResolveScrollThumbAppearance( ref appearance, ref requestedProps, orientation, null, null,
				new Infragistics.Win.AppStyling.ResolutionOrderInfo( Infragistics.Win.AppStyling.ResolutionOrder.ControlOnly ),
				this.ViewStyle );
		}

		internal void ResolveScrollThumbAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, Orientation orientation,
			Infragistics.Win.AppStyling.UIRole thumbRole, Infragistics.Win.AppStyling.UIRole scrollBarRole,
			Infragistics.Win.AppStyling.ResolutionOrderInfo order, ScrollBarViewStyle viewStyle )
		{
			// Starts false because the thumb is the outermost step of its chain; the flag is set
			// only by the thumb callback below.
			bool wasCallBackUsed = false;

			if ( null != thumbRole && order.UseStyleBefore )
				thumbRole.ResolveAppearance( ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal );

			// Control info is consulted only when the resolution order allows it.
			if ( order.UseControlInfo )
			{
				// A thumb callback stands in for the thumb holders. Through the flag it also
				// suppresses the button and bar control info further down the chain.
				if ( null != this.ThumbAppearanceCallback )
				{
					this.ThumbAppearanceCallback( ref appearance, ref requestedProps );
					wasCallBackUsed = true;
				}
				else
				{
					// The orientation-specific thumb holder goes first, then ThumbAppearance.
					if ( this.HasThumbAppearanceHorizontal && orientation == Orientation.Horizontal )
						this.ThumbAppearanceHorizontal.MergeData( ref appearance, ref requestedProps );
					else if ( this.HasThumbAppearanceVertical && orientation == Orientation.Vertical )
						this.ThumbAppearanceVertical.MergeData( ref appearance, ref requestedProps );

					if ( this.HasThumbAppearance )
						this.ThumbAppearance.MergeData( ref appearance, ref requestedProps );
				}
			}

			// The style-after role pass fills only what is still requested.
			if ( null != thumbRole && order.UseStyleAfter )
				thumbRole.ResolveAppearance( ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal );

			// Ultimate defaults are looked up under the thumb's own role name before the chain
			// falls back to the button.
			string roleName = Utilities.ToRoleName( ScrollBarItem.Thumb, orientation );
			this.ResolveAppearanceUltimateDefaults( ref appearance, ref requestedProps, orientation, roleName, Infragistics.Win.AppStyling.RoleState.Normal );

			// Thumb view-style colours are applied before the button chain, so they take
			// precedence over the button's view-style values for back colours, gradient and
			// border.
			ResolveScrollThumbViewStyle( ref appearance, ref requestedProps, orientation, viewStyle );

			// Whatever is still requested is resolved as for a button, with no button role and
			// only the scroll bar role. A thumb therefore inherits unset values from the button
			// holders (unless a callback ran), the button view style, and finally the bar-level
			// appearances.
			this.ResolveButtonAppearance( ref appearance, ref requestedProps, orientation, null, scrollBarRole, order, wasCallBackUsed, viewStyle, ScrollBarItem.ScrollBarButton );
		}

		#endregion // ResolveScrollThumbAppearance

		#region ResolveScrollThumbViewStyle

		/// <summary>
		/// Static, so it depends only on its arguments and the colour tables. Each supported style
		/// fills the requested and unset properties among BackColor, BackColor2, BackGradientStyle,
		/// BorderColor and ThemedElementAlpha, clearing each flag it fills. WindowsVista, Default
		/// and any style without a case leave the appearance untouched.
		/// </summary>
		internal static void ResolveScrollThumbViewStyle( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, Orientation orientation, ScrollBarViewStyle viewStyle )
		{
			switch ( viewStyle )
			{
				case ScrollBarViewStyle.Office2007:
					// Office2007 picks horizontal or vertical table colours. The flag is cleared
					// with &= ~, so it is safe whether or not the bit is still present.
					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) && 0 != ( requestedProps & AppearancePropFlags.BackColor ) )
					{
						appearance.BackColor = orientation == Orientation.Horizontal
							? Office2007ColorTable.Colors.ScrollBarThumbHorizontalBackColor
							: Office2007ColorTable.Colors.ScrollBarThumbVerticalBackColor;
						requestedProps &= ~AppearancePropFlags.BackColor;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) && 0 != ( requestedProps & AppearancePropFlags.BackColor2 ) )
					{
						appearance.BackColor2 = orientation == Orientation.Horizontal
							? Office2007ColorTable.Colors.ScrollBarThumbHorizontalBackColor2
							: Office2007ColorTable.Colors.ScrollBarThumbVerticalBackColor2;
						requestedProps &= ~AppearancePropFlags.BackColor2;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) && 0 != ( requestedProps & AppearancePropFlags.BackGradientStyle ) )
					{
						// Horizontal thumbs get a top glass gradient and vertical thumbs a left
						// glass gradient.
						appearance.BackGradientStyle = orientation == Orientation.Horizontal
							? GradientStyle.GlassTop50Bright
							: GradientStyle.GlassLeft50Bright;
						requestedProps &= ~AppearancePropFlags.BackGradientStyle;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) && 0 != ( requestedProps & AppearancePropFlags.BorderColor ) )
					{
						appearance.BorderColor = Office2007ColorTable.Colors.ScrollbarThumbBorderColor;
						requestedProps &= ~AppearancePropFlags.BorderColor;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ThemedElementAlpha ) && 0 != ( requestedProps & AppearancePropFlags.ThemedElementAlpha ) )
					{
						// A transparent ThemedElementAlpha is assigned to every view style handled
						// in this method.
						appearance.ThemedElementAlpha = Alpha.Transparent;
						requestedProps &= ~AppearancePropFlags.ThemedElementAlpha;
					}
					break;

				// Outlook2007 uses the Outlook thumb gradient colours, dark as BackColor and light
				// as BackColor2, chosen by orientation.
				case ScrollBarViewStyle.Outlook2007:
					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) && 0 != ( requestedProps & AppearancePropFlags.BackColor ) )
					{
						appearance.BackColor = orientation == Orientation.Horizontal
							? Office2007ColorTable.Colors.OutlookScrollbarThumbHorizontalGradientDark
							: Office2007ColorTable.Colors.OutlookScrollbarThumbVerticalGradientDark;
						requestedProps &= ~AppearancePropFlags.BackColor;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) && 0 != ( requestedProps & AppearancePropFlags.BackColor2 ) )
					{
						appearance.BackColor2 = orientation == Orientation.Horizontal
							? Office2007ColorTable.Colors.OutlookScrollbarThumbHorizontalGradientLight
							: Office2007ColorTable.Colors.OutlookScrollbarThumbVerticalGradientLight;
						requestedProps &= ~AppearancePropFlags.BackColor2;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) && 0 != ( requestedProps & AppearancePropFlags.BackGradientStyle ) )
					{
						appearance.BackGradientStyle = orientation == Orientation.Horizontal
							? GradientStyle.GlassTop50Bright
							: GradientStyle.GlassLeft50Bright;
						requestedProps &= ~AppearancePropFlags.BackGradientStyle;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) && 0 != ( requestedProps & AppearancePropFlags.BorderColor ) )
					{
						appearance.BorderColor = Office2007ColorTable.Colors.OutlookScrollbarThumbBorderColor;
						requestedProps &= ~AppearancePropFlags.BorderColor;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ThemedElementAlpha ) && 0 != ( requestedProps & AppearancePropFlags.ThemedElementAlpha ) )
					{
						appearance.ThemedElementAlpha = Alpha.Transparent;
						requestedProps &= ~AppearancePropFlags.ThemedElementAlpha;
					}
					break;

				// Vista thumbs get nothing here and go on to the button chain unchanged.
				case ScrollBarViewStyle.WindowsVista:
					break;

				// ScenicRibbon colours do not depend on orientation; only the gradient direction
				// does.
				case ScrollBarViewStyle.ScenicRibbon:
					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) && 0 != ( requestedProps & AppearancePropFlags.BackColor ) )
					{
						appearance.BackColor = ScenicRibbonColorTable.Colors.ScrollbarThumbGradientDark;
						requestedProps &= ~AppearancePropFlags.BackColor;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) && 0 != ( requestedProps & AppearancePropFlags.BackColor2 ) )
					{
						appearance.BackColor2 = ScenicRibbonColorTable.Colors.ScrollbarThumbGradientLight;
						requestedProps &= ~AppearancePropFlags.BackColor2;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) && 0 != ( requestedProps & AppearancePropFlags.BackGradientStyle ) )
					{
						appearance.BackGradientStyle = orientation == Orientation.Horizontal
							? GradientStyle.GlassTop50Bright
							: GradientStyle.GlassLeft50Bright;
						requestedProps &= ~AppearancePropFlags.BackGradientStyle;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) && 0 != ( requestedProps & AppearancePropFlags.BorderColor ) )
					{
						appearance.BorderColor = ScenicRibbonColorTable.Colors.ScrollbarThumbBorderColor;
						requestedProps &= ~AppearancePropFlags.BorderColor;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ThemedElementAlpha ) && 0 != ( requestedProps & AppearancePropFlags.ThemedElementAlpha ) )
					{
						appearance.ThemedElementAlpha = Alpha.Transparent;
						requestedProps &= ~AppearancePropFlags.ThemedElementAlpha;
					}
					break;

				// Office2010 uses the same colours for both orientations and GradientStyle.Default
				// for the gradient.
				case ScrollBarViewStyle.Office2010:
					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) && 0 != ( requestedProps & AppearancePropFlags.BackColor ) )
					{
						appearance.BackColor = Office2010ColorTable.Colors.ScrollbarThumbGradientDark;
						requestedProps &= ~AppearancePropFlags.BackColor;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) && 0 != ( requestedProps & AppearancePropFlags.BackColor2 ) )
					{
						appearance.BackColor2 = Office2010ColorTable.Colors.ScrollbarThumbGradientLight;
						requestedProps &= ~AppearancePropFlags.BackColor2;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) && 0 != ( requestedProps & AppearancePropFlags.BackGradientStyle ) )
					{
						appearance.BackGradientStyle = GradientStyle.Default;
						requestedProps &= ~AppearancePropFlags.BackGradientStyle;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) && 0 != ( requestedProps & AppearancePropFlags.BorderColor ) )
					{
						appearance.BorderColor = Office2010ColorTable.Colors.ScrollbarThumbBorderColor;
						requestedProps &= ~AppearancePropFlags.BorderColor;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ThemedElementAlpha ) && 0 != ( requestedProps & AppearancePropFlags.ThemedElementAlpha ) )
					{
						appearance.ThemedElementAlpha = Alpha.Transparent;
						requestedProps &= ~AppearancePropFlags.ThemedElementAlpha;
					}
					break;

				// Office2013 follows the Office2010 pattern with its own colour table.
				case ScrollBarViewStyle.Office2013:
					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) && 0 != ( requestedProps & AppearancePropFlags.BackColor ) )
					{
						appearance.BackColor = Office2013ColorTable.Colors.ScrollbarThumbGradientDark;
						requestedProps &= ~AppearancePropFlags.BackColor;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) && 0 != ( requestedProps & AppearancePropFlags.BackColor2 ) )
					{
						appearance.BackColor2 = Office2013ColorTable.Colors.ScrollbarThumbGradientLight;
						requestedProps &= ~AppearancePropFlags.BackColor2;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) && 0 != ( requestedProps & AppearancePropFlags.BackGradientStyle ) )
					{
						appearance.BackGradientStyle = GradientStyle.Default;
						requestedProps &= ~AppearancePropFlags.BackGradientStyle;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) && 0 != ( requestedProps & AppearancePropFlags.BorderColor ) )
					{
						appearance.BorderColor = Office2013ColorTable.Colors.ScrollbarThumbBorderColor;
						requestedProps &= ~AppearancePropFlags.BorderColor;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ThemedElementAlpha ) && 0 != ( requestedProps & AppearancePropFlags.ThemedElementAlpha ) )
					{
						appearance.ThemedElementAlpha = Alpha.Transparent;
						requestedProps &= ~AppearancePropFlags.ThemedElementAlpha;
					}
					break;
			}
		}

		#endregion // ResolveScrollThumbViewStyle

		#region ResolveScrollTrackViewStyle

		/// <summary>
		/// Track counterpart of the thumb view-style method. It fills only requested and unset
		/// properties and clears each filled flag. The set of styles is the same, but Vista
		/// supplies a track back colour here, and ScenicRibbon, Office2010 and Office2013 tracks
		/// use no gradient.
		/// </summary>
		internal static void ResolveScrollTrackViewStyle( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, Orientation orientation, ScrollBarViewStyle viewStyle )
		{
			switch ( viewStyle )
			{
				case ScrollBarViewStyle.Office2007:
					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) && 0 != ( requestedProps & AppearancePropFlags.BackColor ) )
					{
						// Office2007 track colours depend on orientation.
						appearance.BackColor = orientation == Orientation.Horizontal
							? Office2007ColorTable.Colors.ScrollBarTrackHorizontalBackColor
							: Office2007ColorTable.Colors.ScrollBarTrackVerticalBackColor;
						requestedProps &= ~AppearancePropFlags.BackColor;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) && 0 != ( requestedProps & AppearancePropFlags.BackColor2 ) )
					{
						appearance.BackColor2 = orientation == Orientation.Horizontal
							? Office2007ColorTable.Colors.ScrollBarTrackHorizontalBackColor2
							: Office2007ColorTable.Colors.ScrollBarTrackVerticalBackColor2;
						requestedProps &= ~AppearancePropFlags.BackColor2;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) && 0 != ( requestedProps & AppearancePropFlags.BackGradientStyle ) )
					{
						// The gradient depends on the resolved Office2007 colour scheme.
						// Horizontal: Blue gives None, Black and Silver give GlassBottom20.
						// Vertical: Blue gives GlassLeft20, Black gives Horizontal, Silver gives
						// None.
						Office2007ColorScheme colorScheme = Office2007ColorTable.ColorSchemeResolved;
						if ( orientation == Orientation.Horizontal )
						{
							switch ( colorScheme )
							{
								case Office2007ColorScheme.Blue:
									appearance.BackGradientStyle = GradientStyle.None;
									break;
								case Office2007ColorScheme.Black:
								case Office2007ColorScheme.Silver:
									appearance.BackGradientStyle = GradientStyle.GlassBottom20;
									break;
							}
						}
						else
						{
							switch ( colorScheme )
							{
								case Office2007ColorScheme.Blue:
									appearance.BackGradientStyle = GradientStyle.GlassLeft20;
									break;
								case Office2007ColorScheme.Black:
									appearance.BackGradientStyle = GradientStyle.Horizontal;
									break;
								case Office2007ColorScheme.Silver:
									appearance.BackGradientStyle = GradientStyle.None;
									break;
							}
						}
						// The flag is cleared even when the scheme matched no case, in which case
						// BackGradientStyle keeps whatever value the appearance already had.
						requestedProps &= ~AppearancePropFlags.BackGradientStyle;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ThemedElementAlpha ) && 0 != ( requestedProps & AppearancePropFlags.ThemedElementAlpha ) )
					{
						appearance.ThemedElementAlpha = Alpha.Transparent;
						requestedProps &= ~AppearancePropFlags.ThemedElementAlpha;
					}
					break;

				// Outlook2007 tracks use the Outlook track gradient with a glass direction that
				// follows orientation.
				case ScrollBarViewStyle.Outlook2007:
					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) && 0 != ( requestedProps & AppearancePropFlags.BackColor ) )
					{
						appearance.BackColor = Office2007ColorTable.Colors.OutlookScrollbarTrackGradientDark;
						requestedProps &= ~AppearancePropFlags.BackColor;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) && 0 != ( requestedProps & AppearancePropFlags.BackColor2 ) )
					{
						appearance.BackColor2 = Office2007ColorTable.Colors.OutlookScrollbarTrackGradientLight;
						requestedProps &= ~AppearancePropFlags.BackColor2;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) && 0 != ( requestedProps & AppearancePropFlags.BackGradientStyle ) )
					{
						appearance.BackGradientStyle = orientation == Orientation.Horizontal
							? GradientStyle.GlassTop20
							: GradientStyle.GlassLeft20;
						requestedProps &= ~AppearancePropFlags.BackGradientStyle;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ThemedElementAlpha ) && 0 != ( requestedProps & AppearancePropFlags.ThemedElementAlpha ) )
					{
						appearance.ThemedElementAlpha = Alpha.Transparent;
						requestedProps &= ~AppearancePropFlags.ThemedElementAlpha;
					}
					break;

				// Vista only supplies a back colour; gradient and alpha stay requested for later
				// steps.
				case ScrollBarViewStyle.WindowsVista:
					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) && 0 != ( requestedProps & AppearancePropFlags.BackColor ) )
					{
						appearance.BackColor = WindowsVistaColorTable.Colors.ScrollBarTrackBackColor;
						requestedProps &= ~AppearancePropFlags.BackColor;
					}
					break;

				// ScenicRibbon, Office2010 and Office2013 tracks share the pattern of a solid back
				// colour, no gradient and transparent themed alpha.
				case ScrollBarViewStyle.ScenicRibbon:
					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) && 0 != ( requestedProps & AppearancePropFlags.BackColor ) )
					{
						appearance.BackColor = ScenicRibbonColorTable.Colors.ScrollBarTrackBackColor;
						requestedProps &= ~AppearancePropFlags.BackColor;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) && 0 != ( requestedProps & AppearancePropFlags.BackGradientStyle ) )
					{
						appearance.BackGradientStyle = GradientStyle.None;
						requestedProps &= ~AppearancePropFlags.BackGradientStyle;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ThemedElementAlpha ) && 0 != ( requestedProps & AppearancePropFlags.ThemedElementAlpha ) )
					{
						appearance.ThemedElementAlpha = Alpha.Transparent;
						requestedProps &= ~AppearancePropFlags.ThemedElementAlpha;
					}
					break;

				case ScrollBarViewStyle.Office2010:
					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) && 0 != ( requestedProps & AppearancePropFlags.BackColor ) )
					{
						appearance.BackColor = Office2010ColorTable.Colors.ScrollBarTrackBackColor;
						requestedProps &= ~AppearancePropFlags.BackColor;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) && 0 != ( requestedProps & AppearancePropFlags.BackGradientStyle ) )
					{
						appearance.BackGradientStyle = GradientStyle.None;
						requestedProps &= ~AppearancePropFlags.BackGradientStyle;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ThemedElementAlpha ) && 0 != ( requestedProps & AppearancePropFlags.ThemedElementAlpha ) )
					{
						appearance.ThemedElementAlpha = Alpha.Transparent;
						requestedProps &= ~AppearancePropFlags.ThemedElementAlpha;
					}
					break;

				case ScrollBarViewStyle.Office2013:
					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) && 0 != ( requestedProps & AppearancePropFlags.BackColor ) )
					{
						appearance.BackColor = Office2013ColorTable.Colors.ScrollBarTrackBackColor;
						requestedProps &= ~AppearancePropFlags.BackColor;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) && 0 != ( requestedProps & AppearancePropFlags.BackGradientStyle ) )
					{
						appearance.BackGradientStyle = GradientStyle.None;
						requestedProps &= ~AppearancePropFlags.BackGradientStyle;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ThemedElementAlpha ) && 0 != ( requestedProps & AppearancePropFlags.ThemedElementAlpha ) )
					{
						appearance.ThemedElementAlpha = Alpha.Transparent;
						requestedProps &= ~AppearancePropFlags.ThemedElementAlpha;
					}
					break;
			}
		}

		#endregion // ResolveScrollTrackViewStyle

		#region ResolveScrollButtonViewStyle

		/// <summary>
		/// Button counterpart of the view-style methods, adding fore colours for the arrow glyphs.
		/// It fills only requested and unset properties and clears each filled flag. WindowsVista
		/// and styles without a case leave the appearance untouched.
		/// </summary>
		internal static void ResolveScrollButtonViewStyle( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, Orientation orientation, ScrollBarViewStyle viewStyle )
		{
			switch ( viewStyle )
			{
				case ScrollBarViewStyle.Office2007:
					// The Office2007 fore colour applies to both orientations.
					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) && 0 != ( requestedProps & AppearancePropFlags.ForeColor ) )
					{
						appearance.ForeColor = Office2007ColorTable.Colors.ScrollBarButtonForeColor;
						requestedProps &= ~AppearancePropFlags.ForeColor;
					}

					// Office2007 buttons take the vertical track colours only in vertical bars.
					// Horizontal buttons receive only a disabled back colour, taken from the
					// horizontal track colour, and leave BackColor requested for the bar-level
					// step.
					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) && 0 != ( requestedProps & AppearancePropFlags.BackColor )
						&& orientation == Orientation.Vertical )
					{
						appearance.BackColor = Office2007ColorTable.Colors.ScrollBarTrackVerticalBackColor;
						requestedProps &= ~AppearancePropFlags.BackColor;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) && 0 != ( requestedProps & AppearancePropFlags.BackColor2 )
						&& orientation == Orientation.Vertical )
					{
						appearance.BackColor2 = Office2007ColorTable.Colors.ScrollBarTrackVerticalBackColor2;
						requestedProps &= ~AppearancePropFlags.BackColor2;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColorDisabled ) && 0 != ( requestedProps & AppearancePropFlags.BackColorDisabled )
						&& orientation == Orientation.Horizontal )
					{
						appearance.BackColorDisabled = Office2007ColorTable.Colors.ScrollBarTrackHorizontalBackColor;
						requestedProps &= ~AppearancePropFlags.BackColorDisabled;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) && 0 != ( requestedProps & AppearancePropFlags.BackGradientStyle ) )
					{
						// Same scheme-to-gradient mapping as the Office2007 track, so buttons and
						// track get the same gradient for a given scheme and orientation.
						Office2007ColorScheme colorScheme = Office2007ColorTable.ColorSchemeResolved;
						if ( orientation == Orientation.Horizontal )
						{
							switch ( colorScheme )
							{
								case Office2007ColorScheme.Blue:
									appearance.BackGradientStyle = GradientStyle.None;
									break;
								case Office2007ColorScheme.Black:
								case Office2007ColorScheme.Silver:
									appearance.BackGradientStyle = GradientStyle.GlassBottom20;
									break;
							}
						}
						else
						{
							switch ( colorScheme )
							{
								case Office2007ColorScheme.Blue:
									appearance.BackGradientStyle = GradientStyle.GlassLeft20;
									break;
								case Office2007ColorScheme.Black:
									appearance.BackGradientStyle = GradientStyle.Horizontal;
									break;
								case Office2007ColorScheme.Silver:
									appearance.BackGradientStyle = GradientStyle.None;
									break;
							}
						}
						requestedProps &= ~AppearancePropFlags.BackGradientStyle;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ThemedElementAlpha ) && 0 != ( requestedProps & AppearancePropFlags.ThemedElementAlpha ) )
					{
						appearance.ThemedElementAlpha = Alpha.Transparent;
						requestedProps &= ~AppearancePropFlags.ThemedElementAlpha;
					}
					break;

				// Outlook2007 buttons reuse the Outlook track gradient, so they appear in the same
				// colours as the track.
				case ScrollBarViewStyle.Outlook2007:
					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) && 0 != ( requestedProps & AppearancePropFlags.ForeColor ) )
					{
						appearance.ForeColor = Office2007ColorTable.Colors.OutlookScrollbarButtonForeColor;
						requestedProps &= ~AppearancePropFlags.ForeColor;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) && 0 != ( requestedProps & AppearancePropFlags.BackColor ) )
					{
						appearance.BackColor = Office2007ColorTable.Colors.OutlookScrollbarTrackGradientDark;
						requestedProps &= ~AppearancePropFlags.BackColor;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) && 0 != ( requestedProps & AppearancePropFlags.BackColor2 ) )
					{
						appearance.BackColor2 = Office2007ColorTable.Colors.OutlookScrollbarTrackGradientLight;
						requestedProps &= ~AppearancePropFlags.BackColor2;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) && 0 != ( requestedProps & AppearancePropFlags.BackGradientStyle ) )
					{
						appearance.BackGradientStyle = orientation == Orientation.Horizontal
							? GradientStyle.GlassTop20
							: GradientStyle.GlassLeft20;
						requestedProps &= ~AppearancePropFlags.BackGradientStyle;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ThemedElementAlpha ) && 0 != ( requestedProps & AppearancePropFlags.ThemedElementAlpha ) )
					{
						appearance.ThemedElementAlpha = Alpha.Transparent;
						requestedProps &= ~AppearancePropFlags.ThemedElementAlpha;
					}
					break;

				// Vista buttons get nothing here.
				case ScrollBarViewStyle.WindowsVista:
					break;

				// ScenicRibbon also supplies a disabled fore colour for the glyph.
				case ScrollBarViewStyle.ScenicRibbon:
					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) && 0 != ( requestedProps & AppearancePropFlags.ForeColor ) )
					{
						appearance.ForeColor = ScenicRibbonColorTable.Colors.ScrollbarButtonForeColor;
						requestedProps &= ~AppearancePropFlags.ForeColor;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColorDisabled ) && 0 != ( requestedProps & AppearancePropFlags.ForeColorDisabled ) )
					{
						appearance.ForeColorDisabled = ScenicRibbonColorTable.Colors.ScrollbarButtonForeColorDisabled;
						requestedProps &= ~AppearancePropFlags.ForeColorDisabled;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) && 0 != ( requestedProps & AppearancePropFlags.BackColor ) )
					{
						appearance.BackColor = ScenicRibbonColorTable.Colors.ScrollBarTrackBackColor;
						requestedProps &= ~AppearancePropFlags.BackColor;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) && 0 != ( requestedProps & AppearancePropFlags.BackGradientStyle ) )
					{
						appearance.BackGradientStyle = GradientStyle.None;
						requestedProps &= ~AppearancePropFlags.BackGradientStyle;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ThemedElementAlpha ) && 0 != ( requestedProps & AppearancePropFlags.ThemedElementAlpha ) )
					{
						appearance.ThemedElementAlpha = Alpha.Transparent;
						requestedProps &= ~AppearancePropFlags.ThemedElementAlpha;
					}
					break;

				// Office2010 mirrors the ScenicRibbon pattern with its own table.
				case ScrollBarViewStyle.Office2010:
					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) && 0 != ( requestedProps & AppearancePropFlags.ForeColor ) )
					{
						appearance.ForeColor = Office2010ColorTable.Colors.ScrollbarButtonForeColor;
						requestedProps &= ~AppearancePropFlags.ForeColor;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColorDisabled ) && 0 != ( requestedProps & AppearancePropFlags.ForeColorDisabled ) )
					{
						appearance.ForeColorDisabled = Office2010ColorTable.Colors.ScrollbarButtonForeColorDisabled;
						requestedProps &= ~AppearancePropFlags.ForeColorDisabled;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) && 0 != ( requestedProps & AppearancePropFlags.BackColor ) )
					{
						appearance.BackColor = Office2010ColorTable.Colors.ScrollBarTrackBackColor;
						requestedProps &= ~AppearancePropFlags.BackColor;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) && 0 != ( requestedProps & AppearancePropFlags.BackGradientStyle ) )
					{
						appearance.BackGradientStyle = GradientStyle.None;
						requestedProps &= ~AppearancePropFlags.BackGradientStyle;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ThemedElementAlpha ) && 0 != ( requestedProps & AppearancePropFlags.ThemedElementAlpha ) )
					{
						appearance.ThemedElementAlpha = Alpha.Transparent;
						requestedProps &= ~AppearancePropFlags.ThemedElementAlpha;
					}
					break;

				case ScrollBarViewStyle.Office2013:
					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) && 0 != ( requestedProps & AppearancePropFlags.ForeColor ) )
					{
						appearance.ForeColor = Office2013ColorTable.Colors.ScrollbarButtonForeColor;
						requestedProps &= ~AppearancePropFlags.ForeColor;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColorDisabled ) && 0 != ( requestedProps & AppearancePropFlags.ForeColorDisabled ) )
					{
						appearance.ForeColorDisabled = Office2013ColorTable.Colors.ScrollbarButtonForeColorDisabled;
						requestedProps &= ~AppearancePropFlags.ForeColorDisabled;
					}

					// Office2013 buttons take the thumb's light gradient colour as back colour and
					// the thumb border colour, instead of track colours.
					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) && 0 != ( requestedProps & AppearancePropFlags.BackColor ) )
					{
						appearance.BackColor = Office2013ColorTable.Colors.ScrollbarThumbGradientLight;
						requestedProps &= ~AppearancePropFlags.BackColor;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) && 0 != ( requestedProps & AppearancePropFlags.BackGradientStyle ) )
					{
						appearance.BackGradientStyle = GradientStyle.None;
						requestedProps &= ~AppearancePropFlags.BackGradientStyle;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) && 0 != ( requestedProps & AppearancePropFlags.BorderColor ) )
					{
						appearance.BorderColor = Office2013ColorTable.Colors.ScrollbarThumbBorderColor;
						requestedProps &= ~AppearancePropFlags.BorderColor;
					}

					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ThemedElementAlpha ) && 0 != ( requestedProps & AppearancePropFlags.ThemedElementAlpha ) )
					{
						appearance.ThemedElementAlpha = Alpha.Transparent;
						requestedProps &= ~AppearancePropFlags.ThemedElementAlpha;
					}
					break;
			}
		}

		#endregion // ResolveScrollButtonViewStyle

		#region ResolveScrollTrackAppearance

		/// <summary>
		/// Resolves the appearance of the scroll track.
		/// </summary>
		/// <param name="appearance">Appearance data to resolve into.</param>
		/// <param name="requestedProps">Properties being requested.</param>
		[ Obsolete( "This method has been deprecated. An additional overload that accepts an UltraScrollbar 'Orientation' should be used instead.", false ) ]
		public void ResolveScrollTrackAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// This obsolete overload resolves the track as vertical.
			this.ResolveScrollTrackAppearance( ref appearance, ref requestedProps, Orientation.Vertical );
		}

		/// <summary>
		/// Resolves the appearance of the scroll track for the specified orientation.
		/// </summary>
		/// <param name="appearance">Appearance data to resolve into.</param>
		/// <param name="requestedProps">Properties being requested.</param>
		/// <param name="orientation">Orientation of the UltraScrollBar.</param>
		public void ResolveScrollTrackAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, Orientation orientation )
		{
			// Public track entry with no roles and ControlOnly order; it passes the viewStyle
			// field, which holds the same value the ViewStyle property returns.
			this.ResolveScrollTrackAppearance( ref appearance, ref requestedProps, orientation, null, null,
				new Infragistics.Win.AppStyling.ResolutionOrderInfo( Infragistics.Win.AppStyling.ResolutionOrder.ControlOnly ),
				this.viewStyle );
		}

		internal void ResolveScrollTrackAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, Orientation orientation,
			Infragistics.Win.AppStyling.UIRole trackRole, Infragistics.Win.AppStyling.UIRole scrollBarRole,
			Infragistics.Win.AppStyling.ResolutionOrderInfo order, ScrollBarViewStyle viewStyle )
		{
			// Starts false; only the track callback sets it.
			bool wasCallBackUsed = false;

			if ( null != trackRole && order.UseStyleBefore )
				trackRole.ResolveAppearance( ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal );

			if ( order.UseControlInfo )
			{
				// A track callback stands in for the three track holders and, through the flag,
				// for the bar-level appearances and the default track colour below.
				if ( null != this.TrackAppearanceCallback )
				{
					this.TrackAppearanceCallback( ref appearance, ref requestedProps );
					wasCallBackUsed = true;
				}
				else
				{
					// The orientation-specific track holder goes first, then TrackAppearance.
					if ( this.HasTrackAppearanceHorizontal && orientation == Orientation.Horizontal )
						this.TrackAppearanceHorizontal.MergeData( ref appearance, ref requestedProps );
					else if ( this.HasTrackAppearanceVertical && orientation == Orientation.Vertical )
						this.TrackAppearanceVertical.MergeData( ref appearance, ref requestedProps );

					if ( this.HasTrackAppearance )
						this.TrackAppearance.MergeData( ref appearance, ref requestedProps );
				}
			}

			if ( null != trackRole && order.UseStyleAfter )
				trackRole.ResolveAppearance( ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal );

			// The track's role name is used for the ultimate-defaults hook.
			string roleName = Utilities.ToRoleName( ScrollBarItem.Track, orientation );
			this.ResolveAppearanceUltimateDefaults( ref appearance, ref requestedProps, orientation, roleName, Infragistics.Win.AppStyling.RoleState.Normal );

			// View-style colours run after the hook, so a derived look's ultimate defaults take
			// precedence over the colour tables.
			ResolveScrollTrackViewStyle( ref appearance, ref requestedProps, orientation, viewStyle );

			// The computed default track colour is used only when no track callback ran and
			// BackColor is still needed. For the view styles handled in
			// ResolveScrollTrackViewStyle, BackColor has already been assigned or was already set
			// by this point.
			if ( !wasCallBackUsed && Utilities.ShouldSetAppearanceProperty( ref appearance, ref requestedProps, AppearancePropFlags.BackColor ) )
				this.ResolveDefaultTrackBackColor( ref appearance, ref requestedProps, orientation, scrollBarRole, order );

			// The bar level runs with shouldResolveDefaults false, so the system colour fallbacks
			// there do not apply to the track.
			this.ResolveAppearance( ref appearance, ref requestedProps, orientation, scrollBarRole, order, wasCallBackUsed, viewStyle, false );
		}

		#endregion // ResolveScrollTrackAppearance

		#region ResolveAppearance

		/// <summary>
		/// Resolves the appearance of the scrollbar.
		/// </summary>
		/// <param name="appearance">Appearance data to resolve into.</param>
		/// <param name="requestedProps">Properties being requested.</param>
		[ Obsolete( "This method has been deprecated. An additional overload that accepts an UltraScrollbar 'Orientation' should be used instead.", false ) ]
		public void ResolveAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// This obsolete overload resolves the bar as vertical.
			this.ResolveAppearance( ref appearance, ref requestedProps, Orientation.Vertical );
		}

		/// <summary>
		/// Resolves the appearance of the scrollbar for the specified orientation.
		/// </summary>
		/// <param name="appearance">Appearance data to resolve into.</param>
		/// <param name="requestedProps">Properties being requested.</param>
		/// <param name="orientation">Orientation of the UltraScrollBar.</param>
		public void ResolveAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, Orientation orientation )
		{
			// This public overload is the only call in this class that passes
			// shouldResolveDefaults as true, so only bar-level resolution requested directly gets
			// the system fallbacks below.
			this.ResolveAppearance( ref appearance, ref requestedProps, orientation, null,
				new Infragistics.Win.AppStyling.ResolutionOrderInfo( Infragistics.Win.AppStyling.ResolutionOrder.ControlOnly ),
				false, this.ViewStyle, true );
		}

		internal void ResolveAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, Orientation orientation,
			Infragistics.Win.AppStyling.UIRole scrollBarRole, Infragistics.Win.AppStyling.ResolutionOrderInfo order,
			bool wasCallBackUsed, ScrollBarViewStyle viewStyle, bool shouldResolveDefaults )
		{
			// The style-before role pass for the bar runs before any control appearance.
			if ( null != scrollBarRole && order.UseStyleBefore )
				scrollBarRole.ResolveAppearance( ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal );

			// When a part callback has already run, the bar's own callback and appearances are
			// skipped as well.
			if ( order.UseControlInfo && !wasCallBackUsed )
			{
				if ( null != this.AppearanceCallback )
				{
					// A bar callback stands in for the three bar holders. Unlike the part
					// callbacks it does not set wasCallBackUsed, so the defaults below still apply
					// after it.
					this.AppearanceCallback( ref appearance, ref requestedProps );
				}
				else
				{
					// The orientation-specific bar appearance is merged first, then the general
					// Appearance.
					if ( this.HasAppearanceHorizontal && orientation == Orientation.Horizontal )
						this.AppearanceHorizontal.MergeData( ref appearance, ref requestedProps );
					else if ( this.HasAppearanceVertical && orientation == Orientation.Vertical )
						this.AppearanceVertical.MergeData( ref appearance, ref requestedProps );

					if ( this.HasAppearance )
						this.Appearance.MergeData( ref appearance, ref requestedProps );
				}
			}

			if ( null != scrollBarRole && order.UseStyleAfter )
				scrollBarRole.ResolveAppearance( ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal );

			// A part resolved through a callback stops here, after the style-after pass, with none
			// of the hook, system colour or border defaults.
			if ( wasCallBackUsed )
				return;

			// The part resolvers stop here too; they pass false so that their unset properties
			// stay unset for the caller.
			if ( !shouldResolveDefaults )
				return;

			// The ultimate-defaults hook sees the bar under the ScrollBar role name.
			string roleName = Utilities.ToRoleName( ScrollBarItem.ScrollBar, orientation );
			this.ResolveAppearanceUltimateDefaults( ref appearance, ref requestedProps, orientation, roleName, Infragistics.Win.AppStyling.RoleState.Normal );

			// When BackColor was set by an earlier step, an unset and requested BorderColor3DBase
			// copies it; a bar with a set back colour thus gets a 3D border base of that same
			// colour. This runs before the BackColor fallback, so a back colour supplied only by
			// that fallback leaves BorderColor3DBase requested.
			if ( appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor )
				&& !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor3DBase )
				&& 0 != ( requestedProps & AppearancePropFlags.BorderColor3DBase ) )
			{
				appearance.BorderColor3DBase = appearance.BackColor;
				requestedProps &= ~AppearancePropFlags.BorderColor3DBase;
			}

			// Any still-needed back colour falls back to SystemColors.Control.
			if ( 0 != ( requestedProps & AppearancePropFlags.BackColor ) && !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
			{
				appearance.BackColor = SystemColors.Control;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			// Any still-needed fore colour falls back to SystemColors.ControlText.
			if ( 0 != ( requestedProps & AppearancePropFlags.ForeColor ) && !appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
			{
				appearance.ForeColor = SystemColors.ControlText;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}

			if ( 0 != ( requestedProps & AppearancePropFlags.BorderColor ) && !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
			{
				// The border colour comes from the view style's table. Default and styles without
				// a case leave BorderColor requested and unassigned.
				switch ( viewStyle )
				{
					case ScrollBarViewStyle.Office2007:
						appearance.BorderColor = Office2007ColorTable.Colors.ScrollBarBorderColor;
						requestedProps &= ~AppearancePropFlags.BorderColor;
						break;
					case ScrollBarViewStyle.Outlook2007:
						appearance.BorderColor = Office2007ColorTable.Colors.OutlookScrollbarBorderColor;
						requestedProps &= ~AppearancePropFlags.BorderColor;
						break;
					case ScrollBarViewStyle.WindowsVista:
						appearance.BorderColor = WindowsVistaColorTable.Colors.ScrollbarBorderColor;
						requestedProps &= ~AppearancePropFlags.BorderColor;
						break;
					case ScrollBarViewStyle.ScenicRibbon:
						appearance.BorderColor = ScenicRibbonColorTable.Colors.ScrollbarBorderColor;
						requestedProps &= ~AppearancePropFlags.BorderColor;
						break;
					case ScrollBarViewStyle.Office2010:
						appearance.BorderColor = Office2010ColorTable.Colors.ScrollbarBorderColor;
						requestedProps &= ~AppearancePropFlags.BorderColor;
						break;
					case ScrollBarViewStyle.Office2013:
						appearance.BorderColor = Office2013ColorTable.Colors.ScrollbarBorderColor;
						requestedProps &= ~AppearancePropFlags.BorderColor;
						break;
				}
			}
		}

		#endregion // ResolveAppearance

		#region ResolveDefaultTrackBackColor

		/// <summary>
		/// Picks a source colour: the bar role (style before), else the bar's orientation-specific
		/// then general appearance, else the bar role (style after). A found colour is lightened
		/// with DrawUtility.LightLight, or replaced by SystemColors.ScrollBar when the general
		/// Appearance's BackColor is SystemColors.Control. With nothing found, the track gets
		/// ControlLightLight and a 50% hatch over Control when themes are off, or ControlLight when
		/// they are on. BackColor is always cleared from the request at the end.
		/// </summary>
		private void ResolveDefaultTrackBackColor( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, Orientation orientation,
			Infragistics.Win.AppStyling.UIRole scrollBarRole, Infragistics.Win.AppStyling.ResolutionOrderInfo order )
		{
			Color backColor = Color.Empty;
			bool useRoleBackColor = false;

			// A role that has a BackColor and is consulted before control info takes precedence
			// outright.
			if ( order.UseStyleBefore && null != scrollBarRole
				&& scrollBarRole.HasAppearancePropertyBeenSet( Infragistics.Win.AppStyling.RoleState.Normal, AppearancePropFlags.BackColor ) )
			{
				useRoleBackColor = true;
			}
			else if ( order.UseControlInfo )
			{
				// Control info contributes a colour only from an appearance that has explicitly
				// set BackColor, checked orientation-specific first, then general.
				if ( orientation == Orientation.Horizontal && this.HasAppearanceHorizontal && this.AppearanceHorizontal.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
					backColor = this.AppearanceHorizontal.BackColor;
				else if ( orientation == Orientation.Vertical && this.HasAppearanceVertical && this.AppearanceVertical.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
					backColor = this.AppearanceVertical.BackColor;
				else if ( this.HasAppearance && this.Appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
					backColor = this.Appearance.BackColor;
			}

			// The style-after role is consulted only if no control colour was found.
			if ( order.UseStyleAfter && backColor.IsEmpty && null != scrollBarRole
				&& scrollBarRole.HasAppearancePropertyBeenSet( Infragistics.Win.AppStyling.RoleState.Normal, AppearancePropFlags.BackColor ) )
			{
				useRoleBackColor = true;
			}

			if ( useRoleBackColor )
			{
				// The role is resolved into a fresh AppearanceData that requests only BackColor,
				// so the caller's appearance and request flags are not touched by this lookup.
				AppearanceData roleAppearance = new AppearanceData();
				AppearancePropFlags roleProps = AppearancePropFlags.BackColor;
				scrollBarRole.ResolveAppearance( ref roleAppearance, ref roleProps, Infragistics.Win.AppStyling.RoleState.Normal );
				backColor = roleAppearance.BackColor;
			}

			if ( !backColor.IsEmpty )
			{
				// This comparison reads the general Appearance through its getter, which allocates
				// a holder if none exists. It applies even when backColor came from an
				// orientation-specific appearance or from the role.
				if ( this.Appearance.BackColor == SystemColors.Control )
					appearance.BackColor = SystemColors.ScrollBar;
				else
					appearance.BackColor = DrawUtility.LightLight( backColor );
			}
			else if ( !XPThemes.IsThemeActive )
			{
				// Without an active theme, BackColor2 and the hatch are filled only if they are
				// requested and unset; BackColor itself is assigned unconditionally.
				appearance.BackColor = SystemColors.ControlLightLight;

				if ( 0 != ( requestedProps & AppearancePropFlags.BackColor2 ) && !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) )
				{
					appearance.BackColor2 = SystemColors.Control;
					requestedProps &= ~AppearancePropFlags.BackColor2;
				}

				if ( 0 != ( requestedProps & AppearancePropFlags.BackHatchStyle ) && !appearance.HasPropertyBeenSet( AppearancePropFlags.BackHatchStyle ) )
				{
					appearance.BackHatchStyle = BackHatchStyle.Percent50;
					requestedProps &= ~AppearancePropFlags.BackHatchStyle;
				}
			}
			else
			{
				// With themes active, the track becomes a flat ControlLight with no second colour
				// or hatch.
				appearance.BackColor = SystemColors.ControlLight;
			}

			// BackColor counts as resolved after this call on every path.
			requestedProps &= ~AppearancePropFlags.BackColor;
		}

		#endregion // ResolveDefaultTrackBackColor

		#region ResolveScrollTrackSectionAppearance

		/// <summary>
		/// Resolves one section of the track. A pressed section gets its back colour inverted: the
		/// track source's colour if one supplies BackColor, otherwise the default track colour. An
		/// unpressed section with no back colour gets a transparent BackColorAlpha.
		/// </summary>
		internal void ResolveScrollTrackSectionAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, Orientation orientation,
			Infragistics.Win.AppStyling.UIRole trackRole, Infragistics.Win.AppStyling.UIRole scrollBarRole,
			Infragistics.Win.AppStyling.ResolutionOrderInfo order, UIElementButtonState state, ScrollBarItem item )
		{
			bool invertBackColor = false;
			// Pressed means every bit of MouseDownAndOver is present in state.
			bool isPressed = ( state & UIElementButtonState.MouseDownAndOver ) == UIElementButtonState.MouseDownAndOver;

			if ( null != trackRole && order.UseStyleBefore )
				trackRole.ResolveAppearance( ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal );

			// The track holders or callback are consulted here only for a pressed section whose
			// BackColor is still needed.
			if ( order.UseControlInfo && isPressed
				&& Utilities.ShouldSetAppearanceProperty( ref appearance, ref requestedProps, AppearancePropFlags.BackColor ) )
			{
				// A private flag limits the merge to BackColor, so a pressed section borrows only
				// the track's back colour and leaves other requested properties to later steps.
				AppearancePropFlags backColorFlag = AppearancePropFlags.BackColor;

				// A track callback takes precedence over the three track holders for this lookup
				// as well.
				if ( null != this.TrackAppearanceCallback )
				{
					this.TrackAppearanceCallback( ref appearance, ref backColorFlag );
				}
				else
				{
					if ( this.HasTrackAppearanceHorizontal && orientation == Orientation.Horizontal )
						this.TrackAppearanceHorizontal.MergeData( ref appearance, ref backColorFlag );
					else if ( this.HasTrackAppearanceVertical && orientation == Orientation.Vertical )
						this.TrackAppearanceVertical.MergeData( ref appearance, ref backColorFlag );

					if ( this.HasTrackAppearance )
						this.TrackAppearance.MergeData( ref appearance, ref backColorFlag );
				}

				// A zero flag means the callback or merges consumed the BackColor request.
				// BackColor then leaves the caller's request and the colour is marked for
				// inversion.
				if ( 0 == backColorFlag )
				{
					requestedProps ^= AppearancePropFlags.BackColor;
					invertBackColor = true;
				}
			}

			// The style-after role pass fills what control info left requested.
			if ( null != trackRole && order.UseStyleAfter )
				trackRole.ResolveAppearance( ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal );

			// The hook sees the section under the role name built from the item passed in, so
			// sections of different kinds can receive different ultimate defaults.
			string roleName = Utilities.ToRoleName( item, orientation );
			this.ResolveAppearanceUltimateDefaults( ref appearance, ref requestedProps, orientation, roleName, Infragistics.Win.AppStyling.RoleState.Normal );

			// Anything that still lacks a BackColor after the hook is a candidate for
			// transparency.
			bool makeTransparent = Utilities.ShouldSetAppearanceProperty( ref appearance, ref requestedProps, AppearancePropFlags.BackColor );

			// A pressed section with no colour yet gets the default track colour, which is then
			// inverted instead of being made transparent.
			if ( isPressed && makeTransparent )
			{
				this.ResolveDefaultTrackBackColor( ref appearance, ref requestedProps, orientation, scrollBarRole, order );
				invertBackColor = true;
				makeTransparent = false;
			}

			if ( invertBackColor )
			{
				// Whether BackColor2 is still needed is checked before the inversion, so a
				// BackColor2 set by the role or the hook is left alone.
				bool setBackColor2 = Utilities.ShouldSetAppearanceProperty( ref appearance, ref requestedProps, AppearancePropFlags.BackColor2 );

				// Each channel becomes Math.Abs(c - 255), which equals 255 - c for channel values
				// 0 to 255; for example, (200, 100, 0) becomes (55, 155, 255). Color.FromArgb with
				// three components makes the result fully opaque, whatever the original alpha was.
				if ( !appearance.BackColor.IsEmpty )
				{
					Color originalColor = appearance.BackColor;
					appearance.BackColor = Color.FromArgb(
						Math.Abs( originalColor.R - 255 ),
						Math.Abs( originalColor.G - 255 ),
						Math.Abs( originalColor.B - 255 ) );

					if ( setBackColor2 )
					{
						// When the original colour equals SystemColors.Control by ARGB value,
						// BackColor2 becomes the inverse of ControlLightLight; otherwise it
						// repeats the inverted BackColor.
						if ( originalColor.ToArgb() == SystemColors.Control.ToArgb() )
						{
							Color lightLight = SystemColors.ControlLightLight;
							appearance.BackColor2 = Color.FromArgb(
								Math.Abs( lightLight.R - 255 ),
								Math.Abs( lightLight.G - 255 ),
								Math.Abs( lightLight.B - 255 ) );
						}
						else
						{
							appearance.BackColor2 = appearance.BackColor;
						}

						// BackColor2 leaves the request whichever branch supplied it.
						requestedProps &= ~AppearancePropFlags.BackColor2;

						// A 50% hatch is added only when the two colours differ, since a hatch
						// between identical colours would show nothing.
						if ( appearance.BackColor != appearance.BackColor2
							&& Utilities.ShouldSetAppearanceProperty( ref appearance, ref requestedProps, AppearancePropFlags.BackHatchStyle ) )
						{
							appearance.BackHatchStyle = BackHatchStyle.Percent50;
						}
					}
				}
			}

			// The ^= toggle clears BackColorAlpha only while that flag is present in
			// requestedProps.
			if ( makeTransparent && Utilities.ShouldSetAppearanceProperty( ref appearance, ref requestedProps, AppearancePropFlags.BackColorAlpha ) )
			{
				appearance.BackColorAlpha = Alpha.Transparent;
				requestedProps ^= AppearancePropFlags.BackColorAlpha;
			}
		}

		#endregion // ResolveScrollTrackSectionAppearance

		#endregion // Resolve Appearance Methods

		#region Int methods

		/// <summary>
		/// Returns a clone of the exisiting ScrollBarLook
		/// </summary>
		/// <returns>A clone of the current instance</returns>
		public ScrollBarLook Clone()
		{
			// Added Appearances collection to the UltraScrollBar.
			//
			ScrollBarLook clone = new ScrollBarLook( this.appearances );

			// Each allocated appearance is cloned and assigned through the public setter. That
			// allocates and hooks a holder on the clone and raises a notification there.
			// Unallocated appearances stay null on the clone.
			if (this.HasAppearance)
				clone.Appearance = (AppearanceBase)this.Appearance.Clone();

			if (this.HasAppearanceHorizontal)
				clone.AppearanceHorizontal = (AppearanceBase)this.AppearanceHorizontal.Clone();

			if (this.HasAppearanceVertical)
				clone.AppearanceVertical = (AppearanceBase)this.AppearanceVertical.Clone();

			if (this.HasButtonAppearance)
				clone.ButtonAppearance = (AppearanceBase)this.ButtonAppearance.Clone();

			if (this.HasButtonAppearanceHorizontal)
				clone.ButtonAppearanceHorizontal = (AppearanceBase)this.ButtonAppearanceHorizontal.Clone();

			if (this.HasButtonAppearanceVertical)
				clone.ButtonAppearanceVertical = (AppearanceBase)this.ButtonAppearanceVertical.Clone();

			if ( this.HasThumbAppearance )
				clone.ThumbAppearance = (AppearanceBase)this.ThumbAppearance.Clone();

			if (this.HasThumbAppearanceHorizontal)
				clone.ThumbAppearanceHorizontal = (AppearanceBase)this.ThumbAppearanceHorizontal.Clone();

			if (this.HasThumbAppearanceVertical)
				clone.ThumbAppearanceVertical = (AppearanceBase)this.ThumbAppearanceVertical.Clone();

			if ( this.HasTrackAppearance )
				clone.TrackAppearance = (AppearanceBase)this.TrackAppearance.Clone();

			if (this.HasTrackAppearanceHorizontal)
				clone.TrackAppearanceHorizontal = (AppearanceBase)this.TrackAppearanceHorizontal.Clone();

			if (this.HasTrackAppearanceVertical)
				clone.TrackAppearanceVertical = (AppearanceBase)this.TrackAppearanceVertical.Clone();

			// Renamed MinMaxButtonsVisible to ShowMinMaxButtons in 2007 Vol3.
			// 
			clone.showMinMaxButtons = this.showMinMaxButtons;

			// The arrow style is copied through the property, so it is validated and notified on
			// the clone, while the values below are copied straight into fields without
			// notification.
			clone.ScrollBarArrowStyle = this.scrollBarArrowStyle;

			// The view style is copied straight into the field, with no notification on the clone.
			clone.viewStyle = this.viewStyle;

			// Thumb extents and sizes copy the raw values, including any zeros that mean use the
			// system metric.
			clone.minimumThumbWidth = this.minimumThumbWidth;
			clone.minimumThumbHeight = this.minimumThumbHeight;
			clone.horizontalScrollBarArrowWidth = this.horizontalScrollBarArrowWidth;
			clone.horizontalScrollBarHeight = this.horizontalScrollBarHeight;
			clone.verticalScrollBarArrowHeight = this.verticalScrollBarArrowHeight;
			clone.verticalScrollBarWidth = this.verticalScrollBarWidth;
			// Tag is assigned by reference, so a reference-type tag is shared between the look and
			// its clone.
			clone.Tag = this.Tag;

			// The four appearance callbacks are not copied, so the clone resolves from its cloned
			// appearances until callbacks are assigned to it again.
			return clone;
		}

		/// <summary>
		/// Initializes the appearance collection. This should be called when a look is also being used by a different UltraScrollbar.
		/// </summary>
		/// <param name="appearances">Appearances collection.</param>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void InitializeAppearances( AppearancesCollection appearances )
		{
			// Rebinds the stored collection and every existing holder. Holders created later pick
			// the collection up in their getters and setters.
			this.appearances = appearances;
			if ( null != this.appearanceHolder )
				this.appearanceHolder.Collection = appearances;
			if ( null != this.appearanceHorizontalHolder )
				this.appearanceHorizontalHolder.Collection = appearances;
			if ( null != this.appearanceVerticalHolder )
				this.appearanceVerticalHolder.Collection = appearances;
			if ( null != this.buttonAppearanceHolder )
				this.buttonAppearanceHolder.Collection = appearances;
			if ( null != this.buttonAppearanceHorizontalHolder )
				this.buttonAppearanceHorizontalHolder.Collection = appearances;
			if ( null != this.buttonAppearanceVerticalHolder )
				this.buttonAppearanceVerticalHolder.Collection = appearances;
			if ( null != this.thumbAppearanceHolder )
				this.thumbAppearanceHolder.Collection = appearances;
			if ( null != this.thumbAppearanceHorizontalHolder )
				this.thumbAppearanceHorizontalHolder.Collection = appearances;
			if ( null != this.thumbAppearanceVerticalHolder )
				this.thumbAppearanceVerticalHolder.Collection = appearances;
			if ( null != this.trackAppearanceHolder )
				this.trackAppearanceHolder.Collection = appearances;
			if ( null != this.trackAppearanceHorizontalHolder )
				this.trackAppearanceHorizontalHolder.Collection = appearances;
			if ( null != this.trackAppearanceVerticalHolder )
				this.trackAppearanceVerticalHolder.Collection = appearances;
		}

		/// <summary>
		/// Resets all the properties of this UltraScrollBarLook to their default values.
		/// </summary>
		public void Reset()
		{
			// Each appearance reset notifies only for an allocated appearance. The properties
			// reset further down go through their setters, so they notify only where a value
			// actually changes.
			this.ResetAppearance();
			this.ResetAppearanceHorizontal();
			this.ResetAppearanceVertical();
			this.ResetButtonAppearance();
			this.ResetButtonAppearanceHorizontal();
			this.ResetButtonAppearanceVertical();
			this.ResetThumbAppearance();
			this.ResetThumbAppearanceHorizontal();
			this.ResetThumbAppearanceVertical();
			this.ResetTrackAppearance();
			this.ResetTrackAppearanceHorizontal();
			this.ResetTrackAppearanceVertical();
			// The arrow style and the Tag are reset through their own methods.
			this.ResetMinMaxButtonsVisible();
			this.ResetScrollBarArrowStyle();
			this.ResetTag();

			// We need to reset the MinimumThumbHeight and MinimumThumbWidth.
			//
			this.MinimumThumbHeight = DefaultMinScrollThumbExtent;
            // Both thumb minimums return to 0, the unset value.
            this.MinimumThumbWidth = DefaultMinScrollThumbExtent;
			// Sets ScrollBarViewStyle.Default through the property; ResetViewStyle would use the
			// overridable DefaultViewStyle instead.
			this.ViewStyle = ScrollBarViewStyle.Default;

			// Added HorizontalScrollBarArrowWidth, HorizontalScrollBarHeight, VerticalScrollBarArrowHeight and
			// VerticalScrollBarWidth.
			// 
			this.ResetHorizontalScrollBarArrowWidth();
			// The remaining sizes go back to 0 through their reset methods.
			this.ResetHorizontalScrollBarHeight();
			this.ResetVerticalScrollBarArrowHeight();
			this.ResetVerticalScrollBarWidth();
		}

		/// <summary>
		/// Checks to see if any of the properties have been modified.
		/// </summary>
		/// <returns>True if any of the properties have been modified; false if all properties are set to their default values</returns>
		public bool ShouldSerialize()
		{
			// True as soon as any check finds a non-default value; the || chain stops evaluating
			// at the first true result. Callbacks and the appearances collection play no part.
			return ( this.ShouldSerializeAppearance() 
				|| this.ShouldSerializeAppearanceHorizontal()
				|| this.ShouldSerializeAppearanceVertical()
				|| this.ShouldSerializeButtonAppearance() 
				|| this.ShouldSerializeButtonAppearanceHorizontal()
				|| this.ShouldSerializeButtonAppearanceVertical()
				|| this.ShouldSerializeThumbAppearance() 
				|| this.ShouldSerializeThumbAppearanceHorizontal()
				|| this.ShouldSerializeThumbAppearanceVertical()
				|| this.ShouldSerializeTrackAppearance() 
				|| this.ShouldSerializeTrackAppearanceHorizontal()
				|| this.ShouldSerializeTrackAppearanceVertical()
				// Renamed MinMaxButtonsVisible to ShowMinMaxButtons in 2007 Vol3.
				// 
				|| this.showMinMaxButtons != DefaultableBoolean.Default
				|| this.ShouldSerializeScrollBarArrowStyle()
				|| this.ShouldSerializeTag()
				|| this.MinimumThumbHeight != DefaultMinScrollThumbExtent
				|| this.MinimumThumbWidth != DefaultMinScrollThumbExtent
				|| this.ShouldSerializeViewStyle()

				// Added HorizontalScrollBarArrowWidth, HorizontalScrollBarHeight, VerticalScrollBarArrowHeight and
				// VerticalScrollBarWidth.
				// 
				|| this.ShouldSerializeHorizontalScrollBarArrowWidth()
				|| this.ShouldSerializeHorizontalScrollBarHeight()
				|| this.ShouldSerializeVerticalScrollBarArrowHeight()
				|| this.ShouldSerializeVerticalScrollBarWidth() );
		}

		#endregion //Int methods

		#region ISupportPresets Implementation

		string[] ISupportPresets.GetPresetProperties( PresetType presetType )
		{
			System.Collections.Generic.List<string> collection = new System.Collections.Generic.List<string>();
			// Bitwise test, so a preset type that combines several flags still includes the
			// appearance names whenever the Appearance bit is present.
			if ( ( PresetType.Appearance & presetType ) == PresetType.Appearance )
			{
				// All twelve appearance property names are listed, general before
				// orientation-specific, for each part.
				collection.Add( "Appearance" );
				collection.Add( "AppearanceHorizontal" );
				collection.Add( "AppearanceVertical" );
				collection.Add( "ButtonAppearance" );
				collection.Add( "ButtonAppearanceHorizontal" );
				collection.Add( "ButtonAppearanceVertical" );
				collection.Add( "ThumbAppearance" );
				collection.Add( "ThumbAppearanceHorizontal" );
				collection.Add( "ThumbAppearanceVertical" );
				collection.Add( "TrackAppearance" );
				collection.Add( "TrackAppearanceHorizontal" );
				collection.Add( "TrackAppearanceVertical" );

				// Renamed MinMaxButtonsVisible to ShowMinMaxButtons in 2007 Vol3.
				// 
				collection.Add( "MinMaxButtonsVisible" );
				// The list names the obsolete MinMaxButtonsVisible rather than ShowMinMaxButtons,
				// together with the arrow style.
				collection.Add( "ScrollBarArrowStyle" );
			}

			// For a preset type without the Appearance bit, the array is empty.
			return collection.ToArray( );
		}
		string ISupportPresets.GetPresetTargetTypeName( )
		{
			// Fixed target type name reported for presets.
			return "ScrollBarLook";
		}

		#endregion ISupportPresets Implementation

		#region IsScrollBarArrowStyleResolved

		/// <summary>
		/// Resolves the ScrollBarArrowStyle for the look taking the owning control into account.
		/// </summary>
		/// <param name="owningControl">Owning control that this look belongs to.</param>
		/// <seealso cref="ScrollBarArrowStyle"/>
		public ScrollBarArrowStyle GetScrollBarArrowStyleResolved( IUltraControl owningControl )
		{
			// A null owning control throws ArgumentNullException without a parameter name.
			if ( null == owningControl )
				throw new ArgumentNullException( );

			// Only the control's ComponentRole is used; the static overload does the resolving.
			return GetScrollBarArrowStyleResolved( this, owningControl.ComponentRole );
		}

		internal static ScrollBarArrowStyle GetScrollBarArrowStyleResolved( ScrollBarLook look, Infragistics.Win.AppStyling.ComponentRole componentRole )
		{
			// With no component role, the ControlOnly order is used and no style value is passed.
			// The look's own value, or null when there is no look, comes next, followed by
			// ScrollBarArrowStyle.Default and OneAtEachEnd.
			return (ScrollBarArrowStyle)Infragistics.Win.AppStyling.StyleUtilities.CalculateResolvedValue(
				null != componentRole ? componentRole.ResolutionOrder : Infragistics.Win.AppStyling.ResolutionOrder.ControlOnly,
				null != componentRole ? componentRole.GetProperty( "ScrollBar", "ScrollBarArrowStyle" ) : null,
				null != look ? look.ScrollBarArrowStyle : null,
				Infragistics.Win.UltraWinScrollBar.ScrollBarArrowStyle.Default,
				Infragistics.Win.UltraWinScrollBar.ScrollBarArrowStyle.OneAtEachEnd );
		}

		#endregion // IsScrollBarArrowStyleResolved

		#region ShowMinMaxButtonsResolved

		/// <summary>
		/// Resolves the ShowMinMaxButtons for the look taking the owning control into account.
		/// </summary>
		/// <param name="owningControl">Owning control that this look belongs to.</param>
		/// <seealso cref="ScrollBarLook.ShowMinMaxButtons"/>
		public bool GetShowMinMaxButtonsResolved( IUltraControl owningControl )
		{
			if ( null == owningControl )
				throw new ArgumentNullException( );

			// The owning control contributes only its ComponentRole.
			return GetShowMinMaxButtonsResolved( this, owningControl.ComponentRole );
		}

		internal static bool GetShowMinMaxButtonsResolved( ScrollBarLook look, Infragistics.Win.AppStyling.ComponentRole componentRole )
		{
			// The resolved DefaultableBoolean is reduced to a bool, so only a resolved True shows
			// the buttons; False and Default both give false.
			return (Infragistics.Win.DefaultableBoolean)Infragistics.Win.AppStyling.StyleUtilities.CalculateResolvedValue(
				null != componentRole ? componentRole.ResolutionOrder : Infragistics.Win.AppStyling.ResolutionOrder.ControlOnly,
				null != componentRole ? componentRole.GetProperty( "ScrollBar", "ShowMinMaxButtons" ) : null,
				null != look ? look.ShowMinMaxButtons : null,
				Infragistics.Win.DefaultableBoolean.Default,
				Infragistics.Win.DefaultableBoolean.Default ) == Infragistics.Win.DefaultableBoolean.True;
		}

		#endregion // ShowMinMaxButtonsResolved

		#region GetMinimumThumbWidthResolved

		/// <summary>
		/// Resolves the MinimumThumbWidth for the look taking the owning control into account.
		/// </summary>
		/// <param name="owningControl">Owning control that this look belongs to.</param>
		/// <seealso cref="ScrollBarLook.MinimumThumbWidth"/>
		public int GetMinimumThumbWidthResolved( IUltraControl owningControl )
		{
			if ( null == owningControl )
				throw new ArgumentNullException( );

			// Delegates with the control's ComponentRole.
			return GetMinThumbWidthResolved( this, owningControl.ComponentRole );
		}

		internal static int GetMinThumbWidthResolved( ScrollBarLook look, Infragistics.Win.AppStyling.ComponentRole componentRole )
		{
			// The role order, the style library's ScrollBar/MinimumThumbWidth property and the
			// look's width are passed, followed by 0 and 8. A null role or look passes ControlOnly
			// and null values instead.
			return (int)Infragistics.Win.AppStyling.StyleUtilities.CalculateResolvedValue(
				null != componentRole ? componentRole.ResolutionOrder : Infragistics.Win.AppStyling.ResolutionOrder.ControlOnly,
				null != componentRole ? componentRole.GetProperty( "ScrollBar", "MinimumThumbWidth" ) : null,
				null != look ? look.MinimumThumbWidth : null,
				DefaultMinScrollThumbExtent,
				8 );
		}

		#endregion // GetMinimumThumbWidthResolved

		#region GetMinimumThumbHeightResolved

		/// <summary>
		/// Resolves the MinimumThumbHeight for the look taking the owning control into account.
		/// </summary>
		/// <param name="owningControl">Owning control that this look belongs to.</param>
		/// <seealso cref="ScrollBarLook.MinimumThumbHeight"/>
		public int GetMinimumThumbHeightResolved( IUltraControl owningControl )
		{
			if ( null == owningControl )
				throw new ArgumentNullException( );

			// Delegates with the control's ComponentRole.
			return GetMinThumbHeightResolved( this, owningControl.ComponentRole );
		}

		internal static int GetMinThumbHeightResolved( ScrollBarLook look, Infragistics.Win.AppStyling.ComponentRole componentRole )
		{
			// Same argument pattern as the width resolver, reading the
			// ScrollBar/MinimumThumbHeight style property.
			return (int)Infragistics.Win.AppStyling.StyleUtilities.CalculateResolvedValue(
				null != componentRole ? componentRole.ResolutionOrder : Infragistics.Win.AppStyling.ResolutionOrder.ControlOnly,
				null != componentRole ? componentRole.GetProperty( "ScrollBar", "MinimumThumbHeight" ) : null,
				null != look ? look.MinimumThumbHeight : null,
				DefaultMinScrollThumbExtent,
				8 );
		}

		#endregion // GetMinimumThumbHeightResolved

		#region GetHorizontalScrollBarArrowWidthResolved

		/// <summary>
		/// Resolves the HorizontalScrollBarArrowWidth for the look taking the owning control into account.
		/// </summary>
		/// <param name="owningControl">Owning control that this look belongs to.</param>
		/// <seealso cref="ScrollBarLook.HorizontalScrollBarArrowWidth"/>
		/// 
		[ Obsolete( "This overload is obsolete and does not account for Dpi Scaling on multiple monitors. Use the overload that takes in a control." ) ]
		public int GetHorizontalScrollBarArrowWidthResolved( IUltraControl owningControl )
		{
			if ( null == owningControl )
				throw new ArgumentNullException( );

			// Delegates to the obsolete static overload, which derives its control from the role.
			return GetHorizontalScrollBarArrowWidthResolved( this, owningControl.ComponentRole );
		}

		[ Obsolete( "This overload is obsolete and does not account for Dpi Scaling on multiple monitors. Use the overload that takes in a control." ) ]
		internal static int GetHorizontalScrollBarArrowWidthResolved( ScrollBarLook scrollBarLook, Infragistics.Win.AppStyling.ComponentRole componentRole )
		{
			// The role's component is used only when it is a Control, and only to compute the last
			// argument through the vertical bar width.
			System.Windows.Forms.Control scrollBarControl = null != componentRole ? componentRole.Component as System.Windows.Forms.Control : null;
			// The look's raw width is passed, where 0 means the system metric, together with 0 and
			// the resolved vertical scroll bar width in the positions commented Min and Max.
			return (int)Infragistics.Win.AppStyling.StyleUtilities.CalculateResolvedValue(
				null != componentRole ? componentRole.ResolutionOrder : Infragistics.Win.AppStyling.ResolutionOrder.ControlOnly,
				null != componentRole ? componentRole.GetProperty( "ScrollBar", "HorizontalScrollBarArrowWidth" ) : null,
				null != scrollBarLook ? scrollBarLook.HorizontalScrollBarArrowWidth : null,
				0, // Min
				GetVerticalScrollBarWidthResolved( scrollBarControl, scrollBarLook, componentRole ) ); // Max
		}

		internal static int GetHorizontalScrollBarArrowWidthResolved( ScrollBarLook scrollBarLook, Infragistics.Win.AppStyling.ComponentRole componentRole, System.Windows.Forms.Control control )
		{
			// Same as the obsolete overload, but the resolved vertical width is computed for the
			// supplied control instead of the role's component.
			return (int)Infragistics.Win.AppStyling.StyleUtilities.CalculateResolvedValue(
				null != componentRole ? componentRole.ResolutionOrder : Infragistics.Win.AppStyling.ResolutionOrder.ControlOnly,
				null != componentRole ? componentRole.GetProperty( "ScrollBar", "HorizontalScrollBarArrowWidth" ) : null,
				null != scrollBarLook ? scrollBarLook.HorizontalScrollBarArrowWidth : null,
				0, // Min
				ScrollBarLook.GetVerticalScrollBarWidthResolved( control, scrollBarLook, componentRole ) ); // Max
		}

		#endregion // GetHorizontalScrollBarArrowWidthResolved

		#region GetHorizontalScrollBarHeightResolved

		/// <summary>
		/// Resolves the HorizontalScrollBarHeight for the look taking the owning control into account.
		/// </summary>
		/// <param name="owningControl">Owning control that this look belongs to.</param>
		/// <seealso cref="ScrollBarLook.HorizontalScrollBarHeight"/>
		/// 
		[ Obsolete( "This overload is obsolete and does not account for Dpi Scaling on multiple monitors. Use the overload that takes in a control." ) ]
		public int GetHorizontalScrollBarHeightResolved( IUltraControl owningControl )
		{
			if ( null == owningControl )
				throw new ArgumentNullException( );

			// Delegates to the static overload that has no control.
			return GetHorizontalScrollBarHeightResolved( this, owningControl.ComponentRole );
		}

		[ Obsolete( "This overload is obsolete and does not account for Dpi Scaling on multiple monitors. Use the overload that takes in a control." ) ]
		public static int GetHorizontalScrollBarHeightResolved( ScrollBarLook scrollBarLook, Infragistics.Win.AppStyling.ComponentRole componentRole )
		{
			// The look's value is passed already resolved, so a stored 0 becomes the system height
			// before the style layer sees it. A null look passes that system height directly, and
			// the control is null throughout.
			return (int)Infragistics.Win.AppStyling.StyleUtilities.CalculateResolvedValue(
				null != componentRole ? componentRole.ResolutionOrder : Infragistics.Win.AppStyling.ResolutionOrder.ControlOnly,
				null != componentRole ? componentRole.GetProperty( "ScrollBar", "HorizontalScrollBarHeight" ) : null,
				null != scrollBarLook ? scrollBarLook.HorizontalScrollBarHeightResolved : ScaledSystemInformation.GetHorizontalScrollBarHeight( null ),
				0, // Min
				ScaledSystemInformation.GetHorizontalScrollBarHeight(null) ); // Max
		}

		/// <summary>
		/// Resolves the HorizontalScrollBarHeight for the look taking the owning control into account.
		/// </summary>
		/// <param name="control">Control used to calculate the scrollbar size if <see cref="ScrollBarLook.HorizontalScrollBarHeight"/>
		/// is not set.</param>
		/// <param name="owningControl">Owning control that this look belongs to.</param>
		/// <seealso cref="ScrollBarLook.HorizontalScrollBarHeight"/>
		/// 
		public int GetHorizontalScrollBarHeightResolved( System.Windows.Forms.Control control, IUltraControl owningControl )
		{
			if ( null == owningControl )
				throw new ArgumentNullException( );

			// Delegates with the supplied control and the owning control's ComponentRole.
			return GetHorizontalScrollBarHeightResolved( control, this, owningControl.ComponentRole );
		}

		/// <summary>
		/// Resolves the HorizontalScrollBarHeight using the supplied values. 
		/// </summary>
		/// <param name="control">Control used to calculate the scrollbar size if <see cref="ScrollBarLook.HorizontalScrollBarHeight"/>
		/// is not set.</param>
		/// <param name="scrollBarLook">ScrollBarLook the supplied the ComponentRole belongs to.</param>
		/// <param name="componentRole">ComponentRole that is being used.</param>
		/// <seealso cref="ScrollBarLook.HorizontalScrollBarHeight"/>
		/// 
		public static int GetHorizontalScrollBarHeightResolved( System.Windows.Forms.Control control, ScrollBarLook scrollBarLook, Infragistics.Win.AppStyling.ComponentRole componentRole )
		{
			// Like the overload without a control, but both the look's resolved height and the
			// system height are computed for the supplied control.
			return (int)Infragistics.Win.AppStyling.StyleUtilities.CalculateResolvedValue(
				null != componentRole ? componentRole.ResolutionOrder : Infragistics.Win.AppStyling.ResolutionOrder.ControlOnly,
				null != componentRole ? componentRole.GetProperty( "ScrollBar", "HorizontalScrollBarHeight" ) : null,
				null != scrollBarLook ? scrollBarLook.GetHorizontalScrollBarHeightResolved(control) : ScaledSystemInformation.GetHorizontalScrollBarHeight( control ),
				0, // Min
				ScaledSystemInformation.GetHorizontalScrollBarHeight( control) ); // Max
		}

		#endregion // GetHorizontalScrollBarHeightResolved

		#region GetVerticalScrollBarArrowHeightResolved

		/// <summary>
		/// Resolves the VerticalScrollBarArrowHeight for the look taking the owning control into account.
		/// </summary>
		/// <param name="owningControl">Owning control that this look belongs to.</param>
		/// <seealso cref="ScrollBarLook.VerticalScrollBarArrowHeight"/>
		/// 
		[ Obsolete( "This overload is obsolete and does not account for Dpi Scaling on multiple monitors. Use the overload that takes in a control." ) ]
		public int GetVerticalScrollBarArrowHeightResolved( IUltraControl owningControl )
		{
			if ( null == owningControl )
				throw new ArgumentNullException( );

			// Delegates to the obsolete static overload.
			return GetVerticalScrollBarArrowHeightResolved( this, owningControl.ComponentRole );
		}

		[ Obsolete( "This overload is obsolete and does not account for Dpi Scaling on multiple monitors. Use the overload that takes in a control." ) ]
		internal static int GetVerticalScrollBarArrowHeightResolved( ScrollBarLook scrollBarLook, Infragistics.Win.AppStyling.ComponentRole componentRole )
		{
			// The look's raw arrow height is passed with 0 in the position commented Min.
			return (int)Infragistics.Win.AppStyling.StyleUtilities.CalculateResolvedValue(
				null != componentRole ? componentRole.ResolutionOrder : Infragistics.Win.AppStyling.ResolutionOrder.ControlOnly,
				null != componentRole ? componentRole.GetProperty( "ScrollBar", "VerticalScrollBarArrowHeight" ) : null,
				null != scrollBarLook ? scrollBarLook.VerticalScrollBarArrowHeight : null,
				0, // Min
				// Use the resolved horizontal height since in Vista the resolved horizontal scrollbar
				// height accounts for both vertical/horizontal arrow heights.
				// 
				GetHorizontalScrollBarHeightResolved( scrollBarLook, componentRole ) ); // Max
		}

		/// <summary>
		/// Resolves the VerticalScrollBarArrowHeight for the look taking the owning control into account.
		/// </summary>
		/// <param name="control">Control used to calculate the scrollbar size if <see cref="ScrollBarLook.VerticalScrollBarArrowHeight"/>
		/// is not set.</param>
		/// <param name="owningControl">Owning control that this look belongs to.</param>
		/// <seealso cref="ScrollBarLook.VerticalScrollBarArrowHeight"/>
		/// 
		public int GetVerticalScrollBarArrowHeightResolved( System.Windows.Forms.Control control, IUltraControl owningControl )
		{
			if ( null == owningControl )
				throw new ArgumentNullException( );

			// Delegates with the supplied control.
			return GetVerticalScrollBarArrowHeightResolved( control, this, owningControl.ComponentRole );
		}

		internal static int GetVerticalScrollBarArrowHeightResolved( System.Windows.Forms.Control control, ScrollBarLook scrollBarLook, Infragistics.Win.AppStyling.ComponentRole componentRole )
		{
			// Here the resolved vertical scroll bar width for the control is passed in the
			// position commented Max.
			return (int)Infragistics.Win.AppStyling.StyleUtilities.CalculateResolvedValue(
				null != componentRole ? componentRole.ResolutionOrder : Infragistics.Win.AppStyling.ResolutionOrder.ControlOnly,
				null != componentRole ? componentRole.GetProperty( "ScrollBar", "VerticalScrollBarArrowHeight" ) : null,
				null != scrollBarLook ? scrollBarLook.VerticalScrollBarArrowHeight : null,
				0, // Min
				GetVerticalScrollBarWidthResolved( control, scrollBarLook, componentRole ) ); // Max
		}

		#endregion // GetVerticalScrollBarArrowHeightResolved

		#region GetVerticalScrollBarWidthResolved

		/// <summary>
		/// Resolves the VerticalScrollBarWidth for the look taking the owning control into account.
		/// </summary>
		/// <param name="owningControl">Owning control that this look belongs to.</param>
		/// <seealso cref="ScrollBarLook.VerticalScrollBarWidth"/>
		/// 
		[ Obsolete( "This overload is obsolete and does not account for Dpi Scaling on multiple monitors. Use the overload that takes in a control." ) ]
		public int GetVerticalScrollBarWidthResolved( IUltraControl owningControl )
		{
			if ( null == owningControl )
				throw new ArgumentNullException( );

			// Delegates to the obsolete static overload.
			return GetVerticalScrollBarWidthResolved( this, owningControl.ComponentRole );
		}

		/// <summary>
		/// Resolves the VerticalScrollBarWidth for the look taking the owning control into account.
		/// </summary>
		/// <param name="control">Control used to calculate the scrollbar size if <see cref="ScrollBarLook.VerticalScrollBarWidth"/>
		/// is not set.</param>
		/// <param name="owningControl">Owning control that this look belongs to.</param>
		/// <seealso cref="ScrollBarLook.VerticalScrollBarWidth"/>
		/// 
		public int GetVerticalScrollBarWidthResolved( System.Windows.Forms.Control control, IUltraControl owningControl )
		{
			if ( null == owningControl )
				throw new ArgumentNullException( );
				
			// Delegates with the supplied control and the owning control's ComponentRole.
			return GetVerticalScrollBarWidthResolved( control, this, owningControl.ComponentRole );
		}

		[ Obsolete( "This overload is obsolete and does not account for Dpi Scaling on multiple monitors. Use the overload that takes in a control." ) ]
		public static int GetVerticalScrollBarWidthResolved( ScrollBarLook scrollBarLook, Infragistics.Win.AppStyling.ComponentRole componentRole )
		{
			// The role's component, when it is a Control, stands in for a caller-supplied control
			// in both system-width lookups.
			System.Windows.Forms.Control scrollBarControl = null != componentRole ? componentRole.Component as System.Windows.Forms.Control : null;
			// Uses the look's obsolete resolved width, which ignores the control. A null look
			// instead passes the system width for the role's control.
			return (int)Infragistics.Win.AppStyling.StyleUtilities.CalculateResolvedValue(
				null != componentRole ? componentRole.ResolutionOrder : Infragistics.Win.AppStyling.ResolutionOrder.ControlOnly,
				null != componentRole ? componentRole.GetProperty( "ScrollBar", "VerticalScrollBarWidth" ) : null,
				null != scrollBarLook ? scrollBarLook.VerticalScrollBarWidthResolved : ScaledSystemInformation.GetVerticalScrollBarWidth( scrollBarControl ),
				0, // Min
				ScaledSystemInformation.GetVerticalScrollBarWidth( scrollBarControl ) ); // Max
		}

		/// <summary>
		/// Resolves the VerticalScrollBarWidth using the supplied values.
		/// </summary>
		/// <param name="control">Control used to calculate the scrollbar size if <see cref="ScrollBarLook.VerticalScrollBarWidth"/>
		/// is not set.</param>
		/// <param name="scrollBarLook">ScrollBarLook the supplied the ComponentRole belongs to.</param>
		/// <param name="componentRole">ComponentRole that is being used.</param>
		/// <seealso cref="ScrollBarLook.VerticalScrollBarWidth"/>
		/// 
		public static int GetVerticalScrollBarWidthResolved( System.Windows.Forms.Control control, ScrollBarLook scrollBarLook, Infragistics.Win.AppStyling.ComponentRole componentRole )
		{
            // A stored 0 is resolved for the supplied control before the style layer runs. The
            // same control-specific system width is passed in the position commented Max.
            return (int)Infragistics.Win.AppStyling.StyleUtilities.CalculateResolvedValue(
                null != componentRole ? componentRole.ResolutionOrder : Infragistics.Win.AppStyling.ResolutionOrder.ControlOnly,
                null != componentRole ? componentRole.GetProperty("ScrollBar", "VerticalScrollBarWidth") : null,
                null != scrollBarLook ? scrollBarLook.GetVerticalScrollBarWidthResolved(control) : ScaledSystemInformation.GetVerticalScrollBarWidth(control),
                0, // Min
                ScaledSystemInformation.GetVerticalScrollBarWidth(control)); // Max
		}

		#endregion // GetVerticalScrollBarWidthResolved
	}
}
