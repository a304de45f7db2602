using System;
using System.Text;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.Serialization;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// This object bundles together properties whose values are shared by all tiles and header areas in a <see cref="UltraTilePanel"/>.
	/// </summary>
	[Serializable]
	[TypeConverter( typeof(ExpandableObjectConverter) )]
	public sealed class UltraTileSettings : SubObjectBase, ISerializable
	{
		#region Fields

		/// <summary>
		/// Size.Empty is (0,0), meaning uncapped in both directions. It must stay consistent with
		/// the "0,0" given in the DefaultValue attribute on MaximumSize.
		/// </summary>
		private static readonly Size DefaultMaximumSize = Size.Empty;

		AppearancesManager appearancesManager;

		/// <summary>
		/// Each member's numeric value is the index passed to the appearances manager. The order
		/// must match the array in AppearancesManagerPropIds, so that index N maps to the property
		/// id at position N. Reordering or inserting in only one of the two lists would raise
		/// change notifications under the wrong property id.
		/// </summary>
		private enum AppearanceIds
		{
			Appearance,
			CloseButtonAppearance,
			CloseButtonHotTrackAppearance,
			HeaderAppearance,
			StateChangeButtonLargeAppearance,
			StateChangeButtonLargeHotTrackAppearance,
			StateChangeButtonNormalAppearance,
			StateChangeButtonNormalHotTrackAppearance
		}

		/// <summary>
		/// Initial value for the BorderStyle property.
		/// </summary>
		private const UIElementBorderStyle DefaultBorderStyle = UIElementBorderStyle.Default;

		private UIElementBorderStyle borderStyle;


		/// <summary>
		/// Initial value for the HeaderExtent property.
		/// </summary>
		private const int DefaultHeaderExtent = 0;
		private int headerExtent;


		/// <summary>
		/// Specifies which side of the tile the header for each tile should be displayed on.
		/// </summary>
		private const TileHeaderPosition DefaultHeaderPosition = TileHeaderPosition.Default;
		private TileHeaderPosition headerPosition;

		/// <summary>
		/// Specifies whether to show the close button.
		/// </summary>
		private const DefaultableBoolean DefaultShowCloseButton = DefaultableBoolean.Default;
		private DefaultableBoolean showCloseButton;

		/// <summary>
		/// Specifies whether to show the state change button.
		/// </summary>
		private const DefaultableBoolean DefaultShowStateChangeButton = DefaultableBoolean.Default;
		private DefaultableBoolean showStateChangeButton;

		/// <summary>
		/// Specifies whether to show the tile shadow.
		/// </summary>
		private const DefaultableBoolean DefaultShowTileShadow = DefaultableBoolean.Default;
		private DefaultableBoolean showTileShadow;

		/// <summary>
		/// The owner is held only to resolve the tile panel whose Appearances collection the
		/// manager uses.
		/// </summary>
		private object owner;

		/// <summary>
		/// This field initializer also runs in the deserialization constructor, so a stream without
		/// a MaximumSize entry yields (0,0).
		/// </summary>
		private Size maximumSize = DefaultMaximumSize;

		#endregion // Fields

		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="owner">The owner of this object.</param>
		internal UltraTileSettings( object owner )
		{
			// Construction only records the owner. The appearances manager is not created until it
			// is first accessed.
			this.Initialize( owner );
		}

		#endregion //Constructor

		#region Disposed

		/// <summary>
		/// Releases the unmanaged resources and, optionally, the managed resources used by the <see cref="T:Infragistics.Win.Misc.UltraTileSettings"/>
		/// </summary>
		public override void Dispose( )
		{
			// The base object is disposed first, then the manager, which releases the appearances
			// this object created.
			base.Dispose( );

			if ( null != this.appearancesManager )
				this.appearancesManager.Dispose( );
		}

		#endregion // Disposed

		#region Appearance Properties

		/// <summary>
		/// Returns or sets the appearance which will be used by object's display area.
		/// </summary>
		/// <remarks>
		/// <p class="body">If <see cref="Infragistics.Win.AppearanceBase.Tag"/> property on this appearance is null,
		/// then it will be set to an instance of the <see cref="Infragistics.Win.EmbeddableObjectColor"/> enumeration
		/// to indicate the source of resolution.</p>
		/// </remarks>
		[LocalizedDescription( "LD_UltraTileSettings_P_Appearance" )]
		[LocalizedCategory( "LC_Appearance" )]
		public AppearanceBase Appearance
		{
			get
			{
				// Reading the appearance goes through the manager. Depending on the manager, this
				// may create the appearance, so HasAppearance should be used to test whether one
				// exists without creating it.
				return this.AppearancesManager.GetAppearance( (int)AppearanceIds.Appearance );
			}
			set
			{
				// Changes to the appearance reach listeners through the manager's
				// SubObjectPropChanged event, not through a direct NotifyPropChange call here.
				this.AppearancesManager.SetAppearance( (int)AppearanceIds.Appearance, value );
			}
		}

		/// <summary>
		/// Returns true if the appearance is created.
		/// </summary>     
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasAppearance
		{
			get
			{
				// Reading this property creates the appearances manager if it does not exist yet,
				// although it does not create the appearance itself.
				return this.AppearancesManager.HasAppearance( (int)AppearanceIds.Appearance );
			}
		}

		private bool ShouldSerializeAppearance( )
		{
			// The designer finds this method by name. It is private because only the designer
			// needs it.
			return this.AppearancesManager.ShouldSerializeAppearance( (int)AppearanceIds.Appearance );
		}

		/// <summary>
		/// Resets the appearance to default (an empty appearance).
		/// </summary>
		public void ResetAppearance( )
		{
			this.AppearancesManager.ResetAppearance( (int)AppearanceIds.Appearance );
		}

		/// <summary>
		/// Specifies if the border of tiles in the tile panel is visible or not.
		/// </summary>
		[DefaultValue( DefaultBorderStyle )]
		[LocalizedDescription("LD_UltraTileSettings_P_BorderStyle")]
		[LocalizedCategory("LC_Appearance")]
		public UIElementBorderStyle BorderStyle
		{
			get
			{
				return this.borderStyle;
			}
			set
			{
				// Assigning the current value returns before validation, so no change notification
				// is raised for a no-op.
				if ( value == this.borderStyle )
					return;

				// Enum casts accept any integer, so undefined values are rejected explicitly
				// instead of being stored.
				if ( !Enum.IsDefined( typeof( UIElementBorderStyle ), value ) )
					throw new InvalidEnumArgumentException( "value", (int)value, typeof( UIElementBorderStyle ) );

				this.borderStyle = value;

				this.NotifyPropChange( TilePanelPropertyIds.BorderStyle );
			}
		}

		/// <summary>
		/// Returns or sets the appearance which will be used by the Close button displayed in tile headers.
		/// </summary>
		/// <remarks>
		/// <p class="body">If <see cref="Infragistics.Win.AppearanceBase.Tag"/> property on this appearance is null,
		/// then it will be set to an instance of the <see cref="Infragistics.Win.EmbeddableObjectColor"/> enumeration
		/// to indicate the source of resolution.</p>
		/// </remarks>
		[LocalizedDescription( "LD_UltraTileSettings_P_CloseButtonAppearance" )]
		[LocalizedCategory( "LC_Appearance" )]
		public AppearanceBase CloseButtonAppearance
		{
			get
			{
				return this.AppearancesManager.GetAppearance( (int)AppearanceIds.CloseButtonAppearance );
			}
			set
			{
				this.AppearancesManager.SetAppearance( (int)AppearanceIds.CloseButtonAppearance, value );
			}
		}

		/// <summary>
		/// Returns true if the appearance is created.
		/// </summary>     
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasCloseButtonAppearance
		{
			get
			{
				return this.AppearancesManager.HasAppearance( (int)AppearanceIds.CloseButtonAppearance );
			}
		}

		private bool ShouldSerializeCloseButtonAppearance( )
		{
			return this.AppearancesManager.ShouldSerializeAppearance( (int)AppearanceIds.CloseButtonAppearance );
		}

		/// <summary>
		/// Resets the appearance to default (an empty appearance).
		/// </summary>
		public void ResetCloseButtonAppearance( )
		{
			this.AppearancesManager.ResetAppearance( (int)AppearanceIds.CloseButtonAppearance );
		}

		/// <summary>
		/// Returns or sets the appearance which will be used by the Close button displayed in tile headers.
		/// </summary>
		/// <remarks>
		/// <p class="body">If <see cref="Infragistics.Win.AppearanceBase.Tag"/> property on this appearance is null,
		/// then it will be set to an instance of the <see cref="Infragistics.Win.EmbeddableObjectColor"/> enumeration
		/// to indicate the source of resolution.</p>
		/// </remarks>
		[LocalizedDescription( "LD_UltraTileSettings_P_CloseButtonHotTrackAppearance" )]
		[LocalizedCategory( "LC_Appearance" )]
		public AppearanceBase CloseButtonHotTrackAppearance
		{
			get
			{
				return this.AppearancesManager.GetAppearance( (int)AppearanceIds.CloseButtonHotTrackAppearance );
			}
			set
			{
				this.AppearancesManager.SetAppearance( (int)AppearanceIds.CloseButtonHotTrackAppearance, value );
			}
		}

		/// <summary>
		/// Returns true if the appearance is created.
		/// </summary>     
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasCloseButtonHotTrackAppearance
		{
			get
			{
				return this.AppearancesManager.HasAppearance( (int)AppearanceIds.CloseButtonHotTrackAppearance );
			}
		}

		private bool ShouldSerializeCloseButtonHotTrackAppearance( )
		{
			return this.AppearancesManager.ShouldSerializeAppearance( (int)AppearanceIds.CloseButtonHotTrackAppearance );
		}

		/// <summary>
		/// Resets the appearance to default (an empty appearance).
		/// </summary>
		public void ResetCloseButtonHotTrackAppearance( )
		{
			this.AppearancesManager.ResetAppearance( (int)AppearanceIds.CloseButtonHotTrackAppearance );
		}

		/// <summary>
		/// Returns or sets the appearance which will be used by the headers of tiles.
		/// </summary>
		/// <remarks>
		/// <p class="body">If <see cref="Infragistics.Win.AppearanceBase.Tag"/> property on this appearance is null,
		/// then it will be set to an instance of the <see cref="Infragistics.Win.EmbeddableObjectColor"/> enumeration
		/// to indicate the source of resolution.</p>
		/// </remarks>
		[LocalizedDescription( "LD_UltraTileSettings_P_HeaderAppearance" )]
		[LocalizedCategory( "LC_Appearance" )]
		public AppearanceBase HeaderAppearance
		{
			get
			{
				return this.AppearancesManager.GetAppearance( (int)AppearanceIds.HeaderAppearance );
			}
			set
			{
				this.AppearancesManager.SetAppearance( (int)AppearanceIds.HeaderAppearance, value );
			}
		}

		/// <summary>
		/// Returns true if the appearance is created.
		/// </summary>     
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasHeaderAppearance
		{
			get
			{
				return this.AppearancesManager.HasAppearance( (int)AppearanceIds.HeaderAppearance );
			}
		}

		private bool ShouldSerializeHeaderAppearance( )
		{
			return this.AppearancesManager.ShouldSerializeAppearance( (int)AppearanceIds.HeaderAppearance );
		}

		/// <summary>
		/// Resets the appearance to default (an empty appearance).
		/// </summary>
		public void ResetHeaderAppearance( )
		{
			this.AppearancesManager.ResetAppearance( (int)AppearanceIds.HeaderAppearance );
		}

		#endregion // Appearance Properties

		#region Non-Appearance Properties

		/// <summary>
		/// Gets or sets the extent of the header preceding or following each tile. The meaning of the property depend on the <see cref="HeaderPosition"/> setting. If HeaderPosition=Left or HeaderPosition=Right, then this property represents the width, whereas if HeaderPosition=Top or HeaderPosition=Bottom then this property represents the height. When this property is set to 0, the header is not displayed.
		/// </summary>
		[DefaultValue( DefaultHeaderExtent )]
		[LocalizedDescription("LD_UltraTileSettings_P_HeaderExtent")]
		[LocalizedCategory("LC_Layout")]
		public int HeaderExtent
		{
			get
			{
				return this.headerExtent;
			}
			set
			{
				if ( value == this.headerExtent )
					return;

				// A value of 0 hides the header, and any positive value is its width or height
				// depending on HeaderPosition. Negative values throw ArgumentOutOfRangeException.
				if ( value < 0 )
					throw new ArgumentOutOfRangeException( "value", value, SR.GetString( "UltraTileSettings_ArgumentOutOfRangeException_HeaderExtentOutOfRange" ) );

				this.headerExtent = value;
				// The change is reported only after the field is updated, so listeners read the
				// new value.
				this.NotifyPropChange( TilePanelPropertyIds.HeaderExtent );
			}
		}

		/// <summary>
		/// Returns or sets the position of the header
		/// </summary>
		[DefaultValue( DefaultHeaderPosition )]		
		[LocalizedDescription("LD_UltraTileSettings_P_HeaderPosition")]
		[LocalizedCategory("LC_Layout")]
		public TileHeaderPosition HeaderPosition
		{
			get
			{
				return this.headerPosition;
			}
			set
			{
				if ( value == this.headerPosition )
					return;

				if ( !Enum.IsDefined( typeof( TileHeaderPosition ), value ) )
					throw new InvalidEnumArgumentException( "value", (int)value, typeof( TileHeaderPosition ) );

				this.headerPosition = value;
				this.NotifyPropChange( TilePanelPropertyIds.HeaderPosition );
			}
		}

		#region MaximumSize

		/// <summary>
		/// Returns or sets the maximum size of tiles excluding the border, header and other such area 
		/// outside the client area of the tile. A value of 0 for width or height indicates that area is
		/// not capped. Default value is 0,0 indicating each tile is its maximum size.
		/// </summary>
		[DefaultValue( typeof( Size ), "0,0" )]
		[LocalizedDescription( "LD_UltraTileSettings_P_MaximumSize" )]
		[LocalizedCategory( "LC_Layout" )]
		public Size MaximumSize
		{
			get
			{
				return this.maximumSize;
			}
			set
			{
				if ( this.maximumSize == value )
					return;

				// Each dimension is checked independently. For example, (200,0) caps the width at
				// 200 and leaves the height uncapped, while (200,-1) throws. This throws
				// ArgumentException, not ArgumentOutOfRangeException as HeaderExtent does.
				if ( value.Width < 0 || value.Height < 0 )
					throw new ArgumentException( SR.GetString( "UltraTileSettings_ArgumentOutOfRangeException_MaximumSizeOutOfRange" ), "value" );

				this.maximumSize = value;

				this.NotifyPropChange( TilePanelPropertyIds.MaximumSize );
			}
		}

		#endregion // MaximumSize

		/// <summary>
		/// Specifies whether to show the close button.
		/// </summary>
		[DefaultValue( DefaultShowCloseButton )]		
		[LocalizedDescription("LD_UltraTileSettings_P_ShowCloseButton")]
		[LocalizedCategory("LC_Layout")]
		public DefaultableBoolean ShowCloseButton
		{
			get
			{
				return this.showCloseButton;
			}
			set
			{
				if ( this.showCloseButton == value )
					return;

				// An undefined DefaultableBoolean value is rejected here. Default is a valid value
				// and means the resolved setting comes from elsewhere.
				if ( !Enum.IsDefined( typeof( DefaultableBoolean ), value ) )
					throw new InvalidEnumArgumentException( "value", (int)value, typeof( DefaultableBoolean ) );

				this.showCloseButton = value;
				this.NotifyPropChange( TilePanelPropertyIds.ShowCloseButton );
			}
		}

		/// <summary>
		/// Specifies whether to show the state change button.
		/// </summary>
		[DefaultValue( DefaultShowStateChangeButton )]		
		[LocalizedDescription("LD_UltraTileSettings_P_ShowStateChangeButton")]
		[LocalizedCategory("LC_Layout")]
		public DefaultableBoolean ShowStateChangeButton
		{
			get
			{
				return this.showStateChangeButton;
			}
			set
			{
				if ( this.showStateChangeButton == value )
					return;

				if ( !Enum.IsDefined( typeof( DefaultableBoolean ), value ) )
					throw new InvalidEnumArgumentException( "value", (int)value, typeof( DefaultableBoolean ) );

				this.showStateChangeButton = value;
				this.NotifyPropChange( TilePanelPropertyIds.ShowStateChangeButton );
			}
		}

		/// <summary>
		/// Specifies whether to show the tile shadow.
		/// </summary>
		[DefaultValue( DefaultShowTileShadow )]		
		[LocalizedDescription("LD_UltraTileSettings_P_ShowTileShadow")]
		[LocalizedCategory("LC_Appearance")]
		public DefaultableBoolean ShowTileShadow
		{
			get
			{
				return this.showTileShadow;
			}
			set
			{
				if ( this.showTileShadow == value )
					return;

				if ( !Enum.IsDefined( typeof( DefaultableBoolean ), value ) )
					throw new InvalidEnumArgumentException( "value", (int)value, typeof( DefaultableBoolean ) );

				this.showTileShadow = value;
				this.NotifyPropChange( TilePanelPropertyIds.ShowTileShadow );
			}
		}
		#endregion Non-Appearance Properties

		#region New Appearance Properties

		#region StateChangeButton Appearances

		/// <summary>
		/// Returns or sets the appearance which will be used by the state change button in its large state.
		/// </summary>
		[LocalizedDescription( "LD_UltraTileSettings_P_StateChangeButtonLargeAppearance" )]
		[LocalizedCategory( "LC_Appearance" )]
		public AppearanceBase StateChangeButtonLargeAppearance
		{
			get
			{
				return this.AppearancesManager.GetAppearance( (int)AppearanceIds.StateChangeButtonLargeAppearance );
			}
			set
			{
				this.AppearancesManager.SetAppearance( (int)AppearanceIds.StateChangeButtonLargeAppearance, value );
			}
		}

		/// <summary>
		/// Returns true if the appearance is created.
		/// </summary>     
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasStateChangeButtonLargeAppearance
		{
			get
			{
				return this.AppearancesManager.HasAppearance( (int)AppearanceIds.StateChangeButtonLargeAppearance );
			}
		}

		private bool ShouldSerializeStateChangeButtonLargeAppearance( )
		{
			return this.AppearancesManager.ShouldSerializeAppearance( (int)AppearanceIds.StateChangeButtonLargeAppearance );
		}

		/// <summary>
		/// Resets the appearance to default (an empty appearance).
		/// </summary>
		public void ResetStateChangeButtonLargeAppearance( )
		{
			this.AppearancesManager.ResetAppearance( (int)AppearanceIds.StateChangeButtonLargeAppearance );
		}

		/// <summary>
		/// Returns or sets the appearance which will be used by the state change button in its large state when hot tracked.
		/// </summary>
		[LocalizedDescription( "LD_UltraTileSettings_P_StateChangeButtonLargeHotTrackAppearance" )]
		[LocalizedCategory( "LC_Appearance" )]
		public AppearanceBase StateChangeButtonLargeHotTrackAppearance
		{
			get
			{
				return this.AppearancesManager.GetAppearance( (int)AppearanceIds.StateChangeButtonLargeHotTrackAppearance );
			}
			set
			{
				this.AppearancesManager.SetAppearance( (int)AppearanceIds.StateChangeButtonLargeHotTrackAppearance, value );
			}
		}

		/// <summary>
		/// Returns true if the appearance is created.
		/// </summary>     
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasStateChangeButtonLargeHotTrackAppearance
		{
			get
			{
				return this.AppearancesManager.HasAppearance( (int)AppearanceIds.StateChangeButtonLargeHotTrackAppearance );
			}
		}

		private bool ShouldSerializeStateChangeButtonLargeHotTrackAppearance( )
		{
			return this.AppearancesManager.ShouldSerializeAppearance( (int)AppearanceIds.StateChangeButtonLargeHotTrackAppearance );
		}

		/// <summary>
		/// Resets the appearance to default (an empty appearance).
		/// </summary>
		public void ResetStateChangeButtonLargeHotTrackAppearance( )
		{
			this.AppearancesManager.ResetAppearance( (int)AppearanceIds.StateChangeButtonLargeHotTrackAppearance );
		}

		/// <summary>
		/// Returns or sets the appearance which will be used by the state change button in its normal state.
		/// </summary>
		[LocalizedDescription( "LD_UltraTileSettings_P_StateChangeButtonNormalAppearance" )]
		[LocalizedCategory( "LC_Appearance" )]
		public AppearanceBase StateChangeButtonNormalAppearance
		{
			get
			{
				return this.AppearancesManager.GetAppearance( (int)AppearanceIds.StateChangeButtonNormalAppearance );
			}
			set
			{
				this.AppearancesManager.SetAppearance( (int)AppearanceIds.StateChangeButtonNormalAppearance, value );
			}
		}

		/// <summary>
		/// Returns true if the appearance is created.
		/// </summary>     
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasStateChangeButtonNormalAppearance
		{
			get
			{
				return this.AppearancesManager.HasAppearance( (int)AppearanceIds.StateChangeButtonNormalAppearance );
			}
		}

		private bool ShouldSerializeStateChangeButtonNormalAppearance( )
		{
			return this.AppearancesManager.ShouldSerializeAppearance( (int)AppearanceIds.StateChangeButtonNormalAppearance );
		}

		/// <summary>
		/// Resets the appearance to default (an empty appearance).
		/// </summary>
		public void ResetStateChangeButtonNormalAppearance( )
		{
			this.AppearancesManager.ResetAppearance( (int)AppearanceIds.StateChangeButtonNormalAppearance );
		}

		/// <summary>
		/// Returns or sets the appearance which will be used by the state change button in its normal state when hot tracked.
		/// </summary>
		[LocalizedDescription( "LD_UltraTileSettings_P_StateChangeButtonNormalHotTrackAppearance" )]
		[LocalizedCategory( "LC_Appearance" )]
		public AppearanceBase StateChangeButtonNormalHotTrackAppearance
		{
			get
			{
				return this.AppearancesManager.GetAppearance( (int)AppearanceIds.StateChangeButtonNormalHotTrackAppearance );
			}
			set
			{
				this.AppearancesManager.SetAppearance( (int)AppearanceIds.StateChangeButtonNormalHotTrackAppearance, value );
			}
		}

		/// <summary>
		/// Returns true if the appearance is created.
		/// </summary>     
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasStateChangeButtonNormalHotTrackAppearance
		{
			get
			{
				return this.AppearancesManager.HasAppearance( (int)AppearanceIds.StateChangeButtonNormalHotTrackAppearance );
			}
		}

		private bool ShouldSerializeStateChangeButtonNormalHotTrackAppearance( )
		{
			return this.AppearancesManager.ShouldSerializeAppearance( (int)AppearanceIds.StateChangeButtonNormalHotTrackAppearance );
		}

		/// <summary>
		/// Resets the appearance to default (an empty appearance).
		/// </summary>
		public void ResetStateChangeButtonNormalHotTrackAppearance( )
		{
			this.AppearancesManager.ResetAppearance( (int)AppearanceIds.StateChangeButtonNormalHotTrackAppearance );
		}

		#endregion // StateChangeButton Appearances

		#region CreateAppearancesManager

		/// <summary>
		/// The manager is subscribed here so that changes to any appearance flow through
		/// OnSubObjectPropChanged and are re-raised as this object's own notifications.
		/// </summary>
		private void CreateAppearancesManager( )
		{
			Enum[] propIds = AppearancesManagerPropIds;
			this.appearancesManager = new AppearancesManager( propIds );
			this.appearancesManager.SubObjectPropChanged += this.SubObjectPropChangeHandler;
		}

		#endregion // CreateAppearancesManager

		#region AppearancesManager

		/// <summary>
		/// The manager is created on first access. Every access then re-points it at the owning
		/// panel's Appearances collection, so a settings object moved to another panel picks up
		/// that panel's collection. When the owner is neither a panel nor a tile, no collection is
		/// assigned here.
		/// </summary>
		private AppearancesManager AppearancesManager
		{
			get
			{
				if ( null == this.appearancesManager )
					this.CreateAppearancesManager( );

				// This is null when the owner is neither an UltraTilePanel nor an UltraTile, or
				// when the tile has no owner.
				UltraTilePanel ultraTile = this.TilePanel;
				if ( null != ultraTile )
					this.appearancesManager.Appearances = ultraTile.Appearances;

				return this.appearancesManager;
			}
		}

		#endregion // AppearancesManager

		#region AppearancesManagerPropIds

		private static Enum[] AppearancesManagerPropIds
		{
			get
			{
				// The order here must match AppearanceIds exactly, because OnSubObjectPropChanged
				// casts the manager's reported PropId back to TilePanelPropertyIds. A new array is
				// built on every call, but it is only read when the manager is created.
				return new Enum[] {
									  TilePanelPropertyIds.Appearance,
									  TilePanelPropertyIds.CloseButtonAppearance,
									  TilePanelPropertyIds.CloseButtonHotTrackAppearance,
									  TilePanelPropertyIds.HeaderAppearance,
									  TilePanelPropertyIds.StateChangeButtonLargeAppearance,
									  TilePanelPropertyIds.StateChangeButtonLargeHotTrackAppearance,
									  TilePanelPropertyIds.StateChangeButtonNormalAppearance,
									  TilePanelPropertyIds.StateChangeButtonNormalHotTrackAppearance };
			}
		}

		#endregion // AppearancesManagerPropIds

		#region OnSubObjectPropChanged

		/// <summary>
		/// Invoked when a property has changed on one of the subobjects.
		/// </summary>
		/// <param name="propChange">Class containing information about the property that has changed.</param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			// Notifications that arrive after Dispose are dropped, so no change is reported from a
			// disposed object.
			if ( this.Disposed )
				return;

			// handle appearancesMgr property changes
			//
			if ( propChange.Source == this.appearancesManager )
			{
				// The manager reports the id taken from the array it was built with, which holds
				// only TilePanelPropertyIds values, so this cast holds.
				TilePanelPropertyIds propId = (TilePanelPropertyIds)propChange.PropId;
				// The manager's own change record is replaced by the change that triggered it.
				// Listeners therefore see this object's property id, chained to the original
				// appearance change rather than to the manager's wrapper.
				propChange = propChange.Trigger;
				this.NotifyPropChange( propId, propChange );
			}
		}

		#endregion // OnSubObjectPropChanged

		#region TilePanel

		/// <summary>
		/// This resolves the panel whether the settings belong to the panel itself or to a single
		/// tile within it.
		/// </summary>
		private UltraTilePanel TilePanel
		{
			get
			{
				UltraTilePanel tilePanel = this.owner as UltraTilePanel;
				if ( null != tilePanel )
					return tilePanel;

				// For a tile, its Owner property is returned, and this may be null.
				UltraTile tile = this.owner as UltraTile;
				if ( null != tile )
					return tile.Owner;

				return null;
			}
		}

		#endregion // TilePanel

		#region TouchMetricsEnabled

		/// <summary>
		/// Returns true if the tile panel will use Touch specific metrics when applying its automatic element sizing semantics. e.g. when the TileLayoutStyle is set to Automatic.
		/// </summary>
		internal bool TouchMetricsEnabled { get; set; }

		#endregion // TouchMetricsEnabled

		#endregion // New Appearance Properties

		#region ISerializable

		/// <summary>
		/// Only values that differ from their defaults are written, which keeps the stream small.
		/// The same conditions are repeated in ShouldSerialize, and the two methods must be kept in
		/// step.
		/// </summary>
		[System.Security.Permissions.SecurityPermissionAttribute(
			System.Security.Permissions.SecurityAction.LinkDemand,
			SerializationFormatter = true )]
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// The manager is written only if it already exists. Properties that were never touched
			// do not force it to be created.
			if ( null != this.appearancesManager && this.appearancesManager.ShouldSerialize() )
				Utils.SerializeProperty( info, "AppearancesManager", this.appearancesManager );

			if ( UIElementBorderStyle.Default != this.borderStyle )
				Utils.SerializeProperty( info, "BorderStyle", this.borderStyle );

			if ( this.headerExtent != DefaultHeaderExtent )
				Utils.SerializeProperty( info, "HeaderExtent", this.headerExtent );

			if ( TileHeaderPosition.Default != this.headerPosition )
				Utils.SerializeProperty( info, "HeaderPosition", this.headerPosition );

			// Size equality compares both width and height, so a size of (0,5) is written and a
			// size of (0,0) is not.
			if ( DefaultMaximumSize != this.maximumSize )
				Utils.SerializeProperty( info, "MaximumSize", this.maximumSize );

			if ( DefaultableBoolean.Default != this.showCloseButton )
				Utils.SerializeProperty( info, "ShowCloseButton", this.showCloseButton );

			if ( DefaultableBoolean.Default != this.showStateChangeButton )
				Utils.SerializeProperty( info, "ShowStateChangeButton", this.showStateChangeButton );

			if ( DefaultableBoolean.Default != this.showTileShadow )
				Utils.SerializeProperty( info, "ShowTileShadow", this.showTileShadow );

			if ( ShouldSerializeTag() )
				this.SerializeTag(info);
		}

		/// <summary>
		/// This is the deserialization constructor. It never sets owner, so Initialize must be
		/// called afterwards before TilePanel can resolve a panel. Entries that are absent leave
		/// their fields at the values they had before the loop, and maximumSize keeps its field
		/// initializer. Unknown entry names are ignored.
		/// </summary>
		private UltraTileSettings( SerializationInfo info, StreamingContext context )
		{
			foreach ( SerializationEntry entry in info )
			{
				switch ( entry.Name )
				{
					// Each case name must match the key written in GetObjectData. A renamed key
					// would be skipped silently on load.
					case "AppearancesManager":
						this.appearancesManager = (AppearancesManager)Utils.DeserializeProperty( entry, typeof( AppearancesManager ), this.appearancesManager );
						if ( null != this.appearancesManager )
							this.appearancesManager.SubObjectPropChanged += this.SubObjectPropChangeHandler;
						break;
					case "BorderStyle":
						this.borderStyle = (UIElementBorderStyle)Utils.DeserializeProperty( entry, typeof( UIElementBorderStyle ), this.borderStyle );
						break;
					case "HeaderExtent":
						this.headerExtent = (int)Utils.DeserializeProperty( entry, typeof( int ), this.headerExtent );
						break;
					case "HeaderPosition":
						this.headerPosition = (TileHeaderPosition)Utils.DeserializeProperty( entry, typeof( TileHeaderPosition ), this.headerPosition );
						break;
					case "MaximumSize":
						this.maximumSize = (Size)Utils.DeserializeProperty( entry, typeof( Size ), this.maximumSize );
						break;
					case "ShowCloseButton":
						this.showCloseButton = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof( DefaultableBoolean ), this.showCloseButton );
						break;
					case "ShowStateChangeButton":
						this.showStateChangeButton = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof( DefaultableBoolean ), this.showStateChangeButton );
						break;
					case "ShowTileShadow":
						this.showTileShadow = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof( DefaultableBoolean ), this.showTileShadow );
						break;
                    case TagSerializationName:
                        this.DeserializeTag(entry);
                        break;                        
				}
			}
		}

		#endregion // ISerializable

		#region Initialize

		internal void Initialize( object owner )
		{
			this.owner = owner;
		}

		#endregion // Initialize

		#region Reset

		/// <summary>
		/// Fields are assigned directly rather than through the setters, so no property change
		/// notification is raised for any of them. TouchMetricsEnabled is left unchanged.
		/// </summary>
		internal void Reset()
		{
			if ( null != this.appearancesManager )
				this.appearancesManager.Reset( );

			this.borderStyle = DefaultBorderStyle;
			this.headerExtent = DefaultHeaderExtent;
			this.headerPosition = DefaultHeaderPosition;
			this.maximumSize = DefaultMaximumSize;
			this.showCloseButton = DefaultShowCloseButton;
			this.showStateChangeButton = DefaultShowStateChangeButton;
			this.showTileShadow = DefaultShowTileShadow;
		}

		#endregion // Reset

		#region ShouldSerialize

		/// <summary>
		/// This returns true when GetObjectData would write at least one entry. The manager is
		/// checked first and only if it exists, which avoids creating it just to ask.
		/// </summary>
		internal bool ShouldSerialize()
		{
			// Check if appearances should be serialized.
			// 
			if ( null != this.appearancesManager && this.appearancesManager.ShouldSerialize( ) )
				return true;

			return (
				DefaultBorderStyle != this.borderStyle ||
				DefaultHeaderExtent != this.headerExtent ||
				DefaultHeaderPosition != this.headerPosition ||
				 DefaultMaximumSize != this.maximumSize ||
				DefaultShowCloseButton != this.showCloseButton ||
				DefaultShowStateChangeButton != this.showStateChangeButton ||
				DefaultShowTileShadow != this.showTileShadow ||
                this.ShouldSerializeTag());
		}

		#endregion // ShouldSerialize
	}
}
