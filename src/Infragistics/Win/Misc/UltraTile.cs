namespace Infragistics.Win.Misc {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Data;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Runtime.Serialization;
    using System.Security;
    using System.Security.Permissions;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;
    using Infragistics.Shared;
    using Infragistics.Shared.Serialization;
    using Infragistics.Win;
    using Infragistics.Win.AppStyling;
    using Infragistics.Win.FormattedLinkLabel;
    using Infragistics.Win.Layout;
    using Infragistics.Win.Misc.TilePanel.UIActionNotification;
    using Infragistics.Win.UIActionNotification;

    [ Serializable(), DebuggerDisplay( "UltraTile [Caption: {Caption}]" ), DefaultEvent( "StateChanged" ), DefaultProperty( "Caption" ), Designer( "Infragistics.Win.Misc.Design.UltraTileDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof( IDesigner ) ), LicenseProvider( typeof( UltraLicenseProvider ) ), ToolboxItem( false ), ComponentName( "UltraTile" ) ]
    public class UltraTile : UltraControlBase, ISerializable, Infragistics.Shared.IUltraLicensedComponent
    {
        #region NormalModeTileComparer
        internal class NormalModeTileComparer : System.Collections.Generic.IComparer<UltraTile>
        {
            #region Constructor
            private NormalModeTileComparer() { }
            #endregion //Constructor
            #region Instance
            static public readonly UltraTile.NormalModeTileComparer Instance = new UltraTile.NormalModeTileComparer();
            #endregion //Instance
            #region IComparer<UltraTile> Members
            int System.Collections.Generic.IComparer<UltraTile>.Compare( UltraTile x, UltraTile y )
            {
                // Tiles with no logical position sort after every placed tile; among themselves
                // they keep their order in the owner's Tiles collection.
                bool isPositionInvalidX = x.IsPositionValid == false;
                bool isPositionInvalidY = y.IsPositionValid == false;

                // Both unplaced: the difference of collection indexes keeps the sort stable
                // relative to insertion order, e.g. indexes 5 and 2 give 3, so y sorts first.
                if ( isPositionInvalidX && isPositionInvalidY )
                {
                    // Owner must be set here; a tile compared without an owner throws on this
                    // line.
                    int indexX = x.Owner.Tiles.IndexOf( x );
                    int indexY = y.Owner.Tiles.IndexOf( y );
                    int combinedIndex = indexX - indexY;

                    return combinedIndex;
                }

                // A single unplaced tile sorts after the placed one regardless of which argument
                // it is.
                if ( isPositionInvalidX )
                    return 1;
                else if ( isPositionInvalidY )
                    return -1;

                // Placed tiles sort row first (Y), then column (X), e.g. (2,0) sorts before (0,1)
                // because its row is smaller.
                int verticalIndexLogicalDistance = x.PositionInNormalMode.Y - y.PositionInNormalMode.Y;

                if ( verticalIndexLogicalDistance != 0 )
                    return verticalIndexLogicalDistance;
                else
                {
                    int horizontalIndexLogicalDistance = x.PositionInNormalMode.X - y.PositionInNormalMode.X;
                    return horizontalIndexLogicalDistance;
                }
            }
            #endregion //IComparer<UltraTile> Members
        }
        #endregion //NormalModeTileComparer
        #region TileAccessibleObject Class
        /// <summary>
        /// Defines the accessibility object for a <see cref="UltraTile"/>.
        /// </summary>
        /// <seealso cref="Infragistics.Win.Misc.UltraTile"/>
        /// <seealso cref="Infragistics.Win.UltraControlBase.AccessibilityInstance"/>
        protected class TileAccessibleObject : UltraControlBase.UltraControlAccessibleObject
        {
            #region Member Variables
            private UltraTile tile;
            #endregion //Member Variables

            #region Constructor
            /// <summary>
            /// Initializes a new <see cref="TileAccessibleObject"/>
            /// </summary>
            /// <param name="tile">The associated <see cref="UltraTile"/></param>
            public TileAccessibleObject( UltraTile tile )
                : base( tile )
            {
                this.tile = tile;
            }
            #endregion //Constructor

            #region Base Overrides
            /// <summary>
            /// Gets the description of the action that can be performed on the object.
            /// </summary>
            /// <seealso cref="Infragistics.Win.Misc.UltraTile"/>
            /// <seealso cref="Infragistics.Win.UltraControlBase.AccessibilityInstance"/>
            /// <seealso cref="System.Windows.Forms.Control.AccessibilityObject"/>
            public override string DefaultAction
            {
                get
                {
                    // Only Normal and Large are handled; any other state yields an empty action
                    // text.
                    switch ( this.Tile.State )
                    {
                        case TileState.Normal:
                            return SR.GetString( "UltraTile_Normal_DefaultAction" );
                        case TileState.Large:
                            return SR.GetString( "UltraTile_Large_DefaultAction" );
                        default:
                            Debug.Fail( "Unknown value: " + this.Tile.State.ToString() );
                            break;
                    }

                    return string.Empty;
                }
            }

            /// <summary>
            /// Performs the default action associated with the accessible object.
            /// </summary>
            /// <seealso cref="Infragistics.Win.Misc.UltraTile"/>
            /// <seealso cref="Infragistics.Win.UltraControlBase.AccessibilityInstance"/>
            /// <seealso cref="System.Windows.Forms.Control.AccessibilityObject"/>
            public override void DoDefaultAction()
            {
                // The action is recorded like other actions, so UIAction.None is passed in.
                // 
                this.Tile.ProcessHeaderButtonClick( TileHeaderButtonType.StateChange, 
                    Infragistics.Win.UIActionNotification.UIAction.None );
            }

            /// <summary>
            /// Gets associated name of the accessible object.
            /// </summary>
            /// <seealso cref="Infragistics.Win.Misc.UltraTile"/>
            /// <seealso cref="Infragistics.Win.UltraControlBase.AccessibilityInstance"/>
            /// <seealso cref="System.Windows.Forms.Control.AccessibilityObject"/>
            public override string Name
            {
                get
                {
                    // An explicit AccessibleName wins, then the plain text of the formatted
                    // caption, then Text.
                    if ( null != this.Tile.AccessibleName )
                        return this.Tile.AccessibleName;

                    if ( null != this.Tile.CaptionFormatted )
                        return this.Tile.CaptionFormatted.GetText( true );

                    return this.Tile.Text;
                }
            }

            /// <summary>
            /// Gets the <see cref="UltraTile"/>
            /// </summary>
            /// <seealso cref="Infragistics.Win.Misc.UltraTile"/>
            /// <seealso cref="Infragistics.Win.UltraControlBase.AccessibilityInstance"/>
            /// <seealso cref="System.Windows.Forms.Control.AccessibilityObject"/>
            public UltraTile Tile
            {
                get
                {
                    return this.tile;
                }
            }
            #endregion //Base Overrides
        }
        #endregion //TileAccessibleObject Class

        #region TileLayoutEngine Class
        private class TileLayoutEngine : System.Windows.Forms.Layout.LayoutEngine
        {
            #region Member Variables
            private System.Windows.Forms.Layout.LayoutEngine layoutEngine;
            private UltraTile tile;
            #endregion //Member Variables

            #region Constructor
            public TileLayoutEngine( UltraTile tile, System.Windows.Forms.Layout.LayoutEngine layoutEngine )
            {
                this.layoutEngine = layoutEngine;
                this.tile = tile;
            }
            #endregion //Constructor

            public override void InitLayout( object child, BoundsSpecified specified )
            {
                this.layoutEngine.InitLayout( child, specified );
            }

            // Layout gets called when either this control is resized or
            // the tile control contained in this tile is resized.
            // 
            public override bool Layout( object container, LayoutEventArgs layoutEventArgs )
            {
                // The wrapped engine lays out first so the tile's own layout is settled before the
                // child control is placed over it.
                bool retVal = this.layoutEngine.Layout( container, layoutEventArgs );

                Control tileControl = this.tile.Control;

                // A control that is being disposed is left alone, since setting its bounds could
                // touch a destroyed handle.
                if ( null != tileControl && ! tileControl.IsDisposed && ! tileControl.Disposing )
                {
                    // Position the tile control respecting the strips' dock styles.
                    // 
                    Rectangle displayRect = this.tile.DisplayRectangle;

                    ToolStrip ts = tileControl as ToolStrip;

                    // A ToolStrip docked to an edge keeps its own thickness and is pinned to that
                    // edge; a filled strip or any other control takes the whole display rectangle.
                    if ( null != ts && DockStyle.Fill != ts.Dock )
                    {
                        if ( ts.Orientation == System.Windows.Forms.Orientation.Horizontal )
                        {
                            // Bottom docking moves the strip down so its bottom edge meets the
                            // display bottom, e.g. bottom 200 and height 25 gives Y 175.
                            if ( DockStyle.Bottom == ts.Dock )
                                displayRect.Y = displayRect.Bottom - tileControl.Height;

                            displayRect.Height = tileControl.Height;
                        }
                        else
                        {
                            // Right docking pins the vertical strip to the right edge, e.g. right
                            // 300 and width 30 gives X 270.
                            if ( DockStyle.Right == ts.Dock )
                                displayRect.X = displayRect.Right - tileControl.Width;

                            displayRect.Width = tileControl.Width;
                        }
                    }

                    tileControl.Bounds = displayRect;
                }

                return retVal;
            }
        }
        #endregion //TileLayoutEngine Class

        #region UltraTileRole Class

        /// <summary>
        /// Provides access to the appearance properties of an <see cref="UltraTile"/> control.
        /// </summary>
        /// <seealso cref="Infragistics.Win.Misc.UltraTile"/>
        /// <seealso cref="Infragistics.Win.UltraControlBase.ComponentRole"/>
        /// <seealso cref="Infragistics.Win.UIElement.Role"/>
        /// <seealso cref="Infragistics.Win.Misc.UltraTile.UltraTileRole.GetRoleNames"/>
        /// <seealso cref="Infragistics.Win.Misc.UltraTile.UltraTileRole.OnStyleChanged"/>
        protected internal class UltraTileRole : UltraControlRole
        {
            private string[] cachedRoleNames;

            /// <summary>
            /// Initializes a new <see cref="UltraTileRole"/>
            /// </summary>
            /// <param name="control">The controller containing the <see cref="UltraTileRole"/>.</param>
            public UltraTileRole( UltraTile control )
                : base( control, StyleUtils.GetComponentName( StyleUtils.ComponentType.UltraTile ) )
            {
                // The role caches 26 property values; this count must cover the role names
                // returned below.
                this.PropertiesCacheCount = 26;
            }

            /// <summary>
            /// Returns the cached, sorted role names.
            /// </summary>
            protected override string[] GetRoleNames()
            {
                // Role names are computed once per role instance and reused.
                if ( cachedRoleNames == null )
                    cachedRoleNames = StyleUtils.GetSortedRoleNamesForCaching();

                return cachedRoleNames;
            }

			/// <summary>
			/// Notification that the application style has changed.
			/// </summary>
			/// <seealso cref="Infragistics.Win.UltraControlBase.ComponentRole"/>
			/// <seealso cref="Infragistics.Win.UIElement.Role"/>
			/// <seealso cref="Infragistics.Win.Misc.UltraTile.UltraTileRole.GetRoleNames"/>
			protected override void OnStyleChanged()
            {
				UltraTile tileControl = this.Component as UltraTile;

				// The role can outlive or belong to something other than a tile; then there is
				// nothing to refresh.
				if ( null == tileControl )
                    return;

				tileControl.OnAppStyleChanged();
            }
		}
        #endregion //UltraTileRole Class

        #region Constants

        private static readonly Color DefaultBackColorInternal = Color.Empty;

        private static readonly object EVENT_CLOSED = new object();
        private static readonly object EVENT_CLOSING = new object();
        private static readonly object EVENT_DRAGGED = new object();
        private static readonly object EVENT_DRAGGING = new object();
        private static readonly object EVENT_DRAGOVERPOSITION = new object();
        private static readonly object EVENT_DROPPED = new object();
        private static readonly object EVENT_MOVED = new object();
        private static readonly object EVENT_MOVING = new object();
        private static readonly object EVENT_STATECHANGED = new object();
        private static readonly object EVENT_STATECHANGING = new object();

        private const string DefaultCaption = null;
        private const bool DefaultAllowMoving = true;
        /// <summary>
        /// (-1,-1) marks an unplaced tile; IsPositionValid is false for any negative coordinate.
        /// </summary>
        private static readonly Point DefaultPositionInNormalMode = new Point( -1, -1 );
        private const TileState DefaultState = TileState.Normal;
        #endregion //Constants

        #region Member Variables

        private string caption;
        private ParsedFormattedTextValue captionFormatted;
        private UltraTileControlUIElement controlElement;
        private Control control;
        private string deserializaedControlName;
        private bool isDragging;
        private bool isDragPending;
        private Point lastMouseDownLocation;
        private UltraLicense license;
        internal Point positionInNormalMode;
        private UltraTilePanel owner;
        private bool preventDragStartOnNextMouseMove;
        private bool preventScrollIntoViewWhenSelected;
        private bool preventSyncOfControl;
        private UltraTileSettings settings;
        private UltraTileSettingsResolved settingsResolved;
        private Point startDragMouseScreenLocation;
        private Point startDragTileLocation;
        private TileState state;
        private SubObjectPropChangeEventHandler subObjectPropChangeHandler;
        private Infragistics.Win.ToolTip tooltip;
        private bool allowMoving = DefaultAllowMoving;
        private Color backColorInternal = DefaultBackColorInternal;
        /// <summary>
        /// (-1,-1) means no drag is in progress, so no old position is held.
        /// </summary>
        private Point dragOldPosition = new Point( -1, -1 );
        /// <summary>
        /// (-1,-1) means no position is currently rejected; a real logical position never has
        /// negative coordinates.
        /// </summary>
        private Point draggedOverPositionWhichPreventedDrop = new Point( -1, -1 );
        /// <summary>
        /// -1 means the tile has no recorded index among the large tiles.
        /// </summary>
        private int indexInLargeTileCollection = -1;
        private bool visibleInternal = true;

        #endregion //Member Variables

        #region Constructors
        /// <summary>
        /// Initializes a new <see cref="UltraTile"/>
        /// </summary>
        public UltraTile()
        {
            // The license is validated before any style or state is set up.
            this.license = Infragistics.Win.Misc.Utilities.ValidateLicense( typeof( UltraTile ), this );

            // If the tile doesn't fill the whole width or height, then it was scrolling
            // around by itself.
            // 
            base.Margin = new Padding( 0 );

            this.SetStyle( ControlStyles.ContainerControl, true );
            // The tile itself never takes focus; focus goes to its child control.
            this.SetStyle( ControlStyles.Selectable, false );

            this.SetStyle( ControlStyles.SupportsTransparentBackColor, true );
            this.SetStyle( ControlStyles.OptimizedDoubleBuffer, true );                        

            // New tiles start unplaced so the owning panel can assign a position.
            this.ResetPosition();
        }

        /// <summary>
        /// Initializes a new <see cref="UltraTile"/>
        /// </summary>
        public UltraTile( string caption ) : this()
        {
            this.Caption = caption;
        }

        /// <summary>
        /// Initializes a new <see cref="UltraTile"/>
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> containing the data to deserialize the <see cref="UltraTile"/>.</param>
        /// <param name="context">The source <see cref="StreamingContext"/> for the serialized instance.</param>
        protected UltraTile( SerializationInfo info, StreamingContext context )
        {
            SerializationInfoEnumerator sie = info.GetEnumerator();
            while ( sie.MoveNext() )
            {
                SerializationEntry entry = sie.Current;
                string entryName = entry.Name;

                switch ( entryName )
                {
                    case "AllowMoving":
                        this.allowMoving = (bool)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( bool ), allowMoving );
                        break;
                    case "AlphaBlendMode":
                        this.AlphaBlendMode = (AlphaBlendMode)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( AlphaBlendMode ), this.AlphaBlendMode );
                        break;
                    case "BackColorInternal":
                        this.backColorInternal = (Color)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( Color ), backColorInternal );
                        break;
                    case "Caption":
                        this.caption = (string)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( string ), caption );
                        // The formatted caption is rebuilt right away; a null caption falls back
                        // to Text, which may not be restored yet at this point.
                        CacheCaptionFormatted( this.caption );
                        break;
                    case "ControlName":
                        // Only the control's name is restored; the actual control is matched later
                        // by ResolveDeserializedControl.
                        this.deserializaedControlName =
                            (string)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( string ), this.deserializaedControlName );
                        break;
                    case "PositionInNormalMode":
                        this.positionInNormalMode = (Point)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( Point ), positionInNormalMode );
                        break;
                    case "Settings":
                        // The handler is removed from any earlier settings before they are
                        // replaced, so the old object stops notifying this tile.
                        if ( this.settings != null )
                            this.settings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                        this.settings = (UltraTileSettings)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( UltraTileSettings ), this.settings );
                        if ( this.settings != null )
                        {
                            // Restored settings are bound to this tile before its change handler
                            // is attached.
                            this.settings.Initialize( this );
                            this.settings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                        }
                        break;
                    case "State":
                        // The state is written to the field directly, so no state events fire and
                        // no large-tile bookkeeping happens during deserialization.
                        this.state = (TileState)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( TileState ), this.state );
                        break;
                    case "StyleLibraryName":
                        this.StyleLibraryName = (string)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( string ), this.StyleLibraryName );
                        break;
                    case "StyleSetName":
                        this.StyleSetName = (string)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( string ), this.StyleSetName );
                        break;
                    case "Text":
                        this.Text = (string)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( string ), this.Text );
                        break;
                    case "TextRenderingMode":
                        this.TextRenderingMode = (TextRenderingMode)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( TextRenderingMode ), this.TextRenderingMode );
                        break;
                    case "UseAppStyling":
                        this.UseAppStyling = (bool)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( bool ), this.UseAppStyling );
                        break;
                    case "UseFlatMode":
                        this.UseFlatMode = (DefaultableBoolean)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( DefaultableBoolean ), this.UseFlatMode );
                        break;
                    case "UseOsThemes":
                        this.UseOsThemes = (DefaultableBoolean)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( DefaultableBoolean ), this.UseOsThemes );
                        break;
                    case "SupportsZooming":
                        this.SupportsZooming = (bool)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( bool ), this.SupportsZooming ); 
                        break;
                }
            }
        }

		#endregion //Constructors

		#region Events

		/// <summary>
		/// Occurs after the tile has been closed.
		/// </summary>
		[ LocalizedCategory( "LC_Action" ), LocalizedDescription( "LD_UltraTile_E_Closed" ) ]
		public event TileClosedEventHandler Closed
		{
			// Closed and Closing use the optimized event store, while the other events use the
			// standard Events list; each raiser must read from the same store its accessors write
			// to.
			add { this.EventsOptimized.AddHandler( EVENT_CLOSED, value ); }
			remove { this.EventsOptimized.RemoveHandler( EVENT_CLOSED, value ); }
		}

		/// <summary>
		/// Occurs before the tile is closed.
		/// </summary>
		[ LocalizedCategory( "LC_Action" ), LocalizedDescription( "LD_UltraTile_E_Closing" ) ]
		public event TileClosingEventHandler Closing
		{
			add { this.EventsOptimized.AddHandler( EVENT_CLOSING, value ); }
			remove { this.EventsOptimized.RemoveHandler( EVENT_CLOSING, value ); }
		}

		/// <summary>
		/// Occurs after the tile has started being dragged.
		/// </summary>
		[ LocalizedCategory( "LC_Action" ), LocalizedDescription( "LD_UltraTile_E_Dragged" ) ]
		public event TileDraggedEventHandler Dragged
		{
			add { this.Events.AddHandler( EVENT_DRAGGED, value ); }
			remove { this.Events.RemoveHandler( EVENT_DRAGGED, value ); }
		}

		/// <summary>
		/// Occurs before the tile starts being dragged.
		/// </summary>
		[ LocalizedCategory( "LC_Action" ), LocalizedDescription( "LD_UltraTile_E_Dragging" ) ]
		public event TileDraggingEventHandler Dragging
		{
			add { this.Events.AddHandler( EVENT_DRAGGING, value ); }
			remove { this.Events.RemoveHandler( EVENT_DRAGGING, value ); }
		}

		/// <summary>
		/// Occurs when the dragged tile is over a new position.
		/// </summary>
		[ LocalizedCategory( "LC_Action" ), LocalizedDescription( "LD_UltraTile_E_DragOverPosition" ) ]
		public event TileDragOverPositionEventHandler DragOverPosition
		{
			add { this.Events.AddHandler( EVENT_DRAGOVERPOSITION, value ); }
			remove { this.Events.RemoveHandler( EVENT_DRAGOVERPOSITION, value ); }
		}

		/// <summary>
		/// Occurs after the dragged tile has been dropped.
		/// </summary>
		[ LocalizedCategory( "LC_Action" ), LocalizedDescription( "LD_UltraTile_E_Dropped" ) ]
		public event TileDroppedEventHandler Dropped
		{
			add { this.Events.AddHandler( EVENT_DROPPED, value ); }
			remove { this.Events.RemoveHandler( EVENT_DROPPED, value ); }
		}

		/// <summary>
		/// Occurs after the tile has been moved.
		/// </summary>
		[ LocalizedCategory( "LC_Action" ), LocalizedDescription( "LD_UltraTile_E_Moved" ) ]
		public event TileMovedEventHandler Moved
		{
			add { this.Events.AddHandler( EVENT_MOVED, value ); }
			remove { this.Events.RemoveHandler( EVENT_MOVED, value ); }
		}

		/// <summary>
		/// Occurs before the tile is moved.
		/// </summary>
		[ LocalizedCategory( "LC_Action" ), LocalizedDescription( "LD_UltraTile_E_Moving" ) ]
		public event TileMovingEventHandler Moving
		{
			add { this.Events.AddHandler( EVENT_MOVING, value ); }
			remove { this.Events.RemoveHandler( EVENT_MOVING, value ); }
		}

		/// <summary>
		/// Occurs after the state of the tile has changed.
		/// </summary>
		[ LocalizedCategory( "LC_Action" ), LocalizedDescription( "LD_UltraTile_E_StateChanged" ) ]
		public event TileStateChangedEventHandler StateChanged
		{
			add { this.Events.AddHandler( EVENT_STATECHANGED, value ); }
			remove { this.Events.RemoveHandler( EVENT_STATECHANGED, value ); }
		}

		/// <summary>
		/// Occurs before the state of the tile changes.
		/// </summary>
		[ LocalizedCategory( "LC_Action" ), LocalizedDescription( "LD_UltraTile_E_StateChanging" ) ]
		public event TileStateChangingEventHandler StateChanging
		{
			add { this.Events.AddHandler( EVENT_STATECHANGING, value ); }
			remove { this.Events.RemoveHandler( EVENT_STATECHANGING, value ); }
		}

		#endregion //Events

		#region Properties

		#region Public Properties

		#region About
		/// <summary>
		/// Displays the About dialog.
		/// </summary>
		[ DesignOnly( true ), LocalizedDescription( "LD_UltraTile_P_About" ), LocalizedCategory( "LC_Design" ),
		EditorBrowsable( EditorBrowsableState.Never ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ),
		ParenthesizePropertyName( true ), Editor( typeof( AboutDialogEditor ), typeof( UITypeEditor ) ), MergableProperty( false ) ]
		public object About
		{
			get
			{
				return null;
			}
		}
		#endregion //About

		#region AllowMoving
		/// <summary>
		/// Gets or sets whether the user can move the tile.
		/// </summary>
		[ DefaultValue( DefaultAllowMoving ), LocalizedCategory( "LC_Behavior" ), LocalizedDescription( "LD_UltraTile_P_AllowMoving" ) ]
		public bool AllowMoving
		{
			get
			{
				return this.allowMoving;
			}
			set
			{
				// Setting the same value again raises no property change notification.
				if ( this.allowMoving == value )
					return;

				this.allowMoving = value;
				this.NotifyPropChange( TilePanelPropertyIds.AllowMoving );
			}
		}
		#endregion //AllowMoving

		#region Anchor
		/// <summary>
		/// This property does not apply to <see cref="UltraTile"/>. Attempting to set it will result in an error.
		/// </summary>
		[ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public override AnchorStyles Anchor
		{
			get
			{
				return base.Anchor;
			}
			set
			{
				// Tiles are placed by their panel's layout, so anchoring is refused outright.
				throw new InvalidOperationException( "The Anchor property is not valid on the UltraTile." );
			}
		}
		#endregion //Anchor
		
		#region BackColor
		/// <summary>
		/// This property is <see cref="Obsolete"/> for <see cref="UltraTile"/>.
		/// </summary>
		/// <remarks>
		/// <p class="body"><b>OBSOLETE: </b>Use <see cref="UltraTileSettings.Appearance"/> instead. </p>
		/// </remarks>
		[ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ),
         Obsolete("The BackColor is obsolete for the UltraTile. Please use the UltraTile.Settings.Appearance's BackColor property instead.") ]
		public override Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				// The value is also kept in BackColorInternal, which feeds SyncBackColor; the base
				// value alone would be overwritten on the next sync.
				base.BackColor = value;
				BackColorInternal = value;
			}
		}
		#endregion //BackColor

		#region BackColorInternal
		/// <summary>
		/// For internal use only.
		/// </summary>
		[ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ), DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ),
		DefaultValue( typeof( Color ), "" ) ]
		public Color BackColorInternal
		{
			get
			{
				return this.backColorInternal;
			}
			set
			{
				if ( this.backColorInternal == value )
					return;

				this.backColorInternal = value;
				// The shown back color is recomputed from the appearance settings with this value
				// as the fallback.
				this.SyncBackColor( );
			}
		}
		#endregion //BackColorInternal
		
		#region BackgroundImage
		/// <summary>
		/// This property is <see cref="Obsolete"/> for <see cref="UltraTile"/>.
		/// </summary>
		/// <remarks>
		/// <p class="body"><b>OBSOLETE: </b>Use <see cref="UltraTileSettings.Appearance"/> ImageBackground property instead. </p>
		/// </remarks>
		[ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ), 
		Obsolete("The BackColor is obsolete for the UltraTile. Please use the UltraTile.Settings.Appearance's ImageBackground property instead.", false) ]
		public override Image BackgroundImage
		{
			get
			{
				return base.BackgroundImage;
			}
			set
			{
				base.BackgroundImage = value;
			}
		}
		#endregion //BackgroundImage

		#region Caption
		/// <summary>
		/// Gets or sets the caption displayed in the tile's header.
		/// </summary>
		[ DefaultValue( DefaultCaption ),
		Editor( "Infragistics.Win.FormattedLinkLabel.Design.FormattedTextUITypeEditor, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof( UITypeEditor ) ),
		Localizable( true ), LocalizedCategory( "LC_Appearance" ), LocalizedDescription( "LD_UltraTile_P_Caption" ), TypeConverter( typeof( StringConverter ) ) ]
		public string Caption
		{
			get
			{
				return this.caption;
			}
			set
			{
				if ( this.caption == value )
					return;

				// The formatted caption is cached before the field changes; a null value makes the
				// cache follow Text instead.
				this.CacheCaptionFormatted( value );
				this.caption = value;
				this.NotifyPropChange( TilePanelPropertyIds.Caption );
			}
		}
		#endregion //Caption

		#region Control
		/// <summary>
		/// Gets or sets the control displayed in the tile.
		/// </summary>
		[ DefaultValue( null ), LocalizedCategory( "LC_Data" ), LocalizedDescription( "LD_UltraTile_P_Control" ),
		TypeConverter( "Infragistics.Win.Misc.Design.ControlPropertyTypeConverter, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb" ) ]
		public Control Control
		{
			get
			{
				return this.control;
			}
			set
			{
				if ( this.control == value )
					return;

				// The old control is released only after the field points at the new one, so
				// OnControlRemoved sees a non-matching control and does not clear the property
				// again.
				Control oldControl = this.control;
				this.control = value;
				this.UnhookControl( oldControl );

				if ( null != this.control )
				{
					// Parenting the new control raises OnControlAdded; since Control is already
					// set, it is not reassigned there.
					this.control.Parent = this;
					this.PerformLayout( );
					// Assigning a control always makes the tile visible.
					this.Visible = true;
				}

				this.NotifyPropChange( TilePanelPropertyIds.Control );
			}
		}
		#endregion //Control

		#region ControlUIElement
		/// <summary>
		/// Returns the root <see cref="ControlUIElementBase"/> object.
		/// </summary>
		protected override ControlUIElementBase ControlUIElement
		{
			get
			{
				// The root element is recreated lazily once disposed; Owner's setter disposes it
				// so the next access builds a fresh one.
				if ( null == this.controlElement || this.controlElement.Disposed )
					this.controlElement = new UltraTileControlUIElement( this );

				return this.controlElement;
			}
		}

		internal ControlUIElementBase ControlUIElementInternal
		{
			get
			{
				return this.ControlUIElement;
			}
		}

		#endregion //ControlUIElement

		#region CraeteAccessibilityIstance

		/// <summary>
		/// Returns the <see cref="AccessibleObject"/> for this <see cref="UltraTile"/>
		/// </summary>
		/// <seealso cref="Infragistics.Win.UltraControlBase.AccessibilityInstance"/>
		protected override AccessibleObject CreateAccessibilityInstance()
		{
            return new UltraTile.TileAccessibleObject(this);
		}
		
		#endregion //CraeteAccessibilityIstance
		
		#region CreateComponentRole
		/// <summary>
		/// Creates a <see cref="ComponentRole"/> for the control.
		/// </summary>
		/// <returns>The <see cref="ComponentRole"/> for the control.</returns>
		protected override AppStyling.ComponentRole CreateComponentRole()
        {
            return new UltraTile.UltraTileRole(this);
		}
		#endregion //CreateComponentRole
		
		#region DisplayRectangle
		/// <summary>
		/// Returns the display rectangle.
		/// </summary>
		public override Rectangle DisplayRectangle
		{
			get
			{
				Rectangle r = base.DisplayRectangle;
				// Take into account the tile's padding.
				//
				Padding padding = this.Padding;
				// Padding is removed from both sides: X moves by Left while Width shrinks by Left
				// plus Right.
				r.X += padding.Left;
				r.Width -= padding.Horizontal;
				
				r.Y += padding.Top;
				r.Height -= padding.Vertical;

				// Take into account the borders.
				// 
				UIElementBorderWidths bw = DrawUtility.CalculateBorderWidths(SettingsResolved.BorderStyle);
				// Borders are removed on each side, e.g. a 100x80 area with 1-pixel borders
				// becomes 98x78 at offset (1,1).
				r.X += bw.Left;
				r.Width -= bw.Left;	
				r.Y += bw.Top;
				r.Height -= bw.Top;
				r.Width -= bw.Right;				
				r.Height -= bw.Bottom;

				// Take into account the tile header extent.
				// 
				int headerExtent = SettingsResolved.HeaderExtent;
				TileHeaderPosition position = SettingsResolved.HeaderPosition;
				switch( position )
				{
					// A top header pushes the content down and shortens it; a bottom header only
					// shortens it. Any other header position does not reduce this rectangle.
					case TileHeaderPosition.Top:
						r.Y += headerExtent;
						r.Height -= headerExtent;
						break;
					case TileHeaderPosition.Bottom:						
						r.Height -= headerExtent;
						break;
					default:
						break;
				}

				// Width and height are clamped at zero when padding, borders and header exceed the
				// tile size.
				if ( r.Width < 0 )
					r.Width = 0;
				if ( r.Height < 0 )
					r.Height = 0;

				return r;
			}
		}
		#endregion //DisplayRectangle
		
		#region Dispose
		/// <summary>
		/// Overridden; releases the unmanaged resources used by the <see cref="UltraTile"/>.
		/// </summary>
		/// <param name="disposing">A value that determines whether the method releases the unmanaged resources or releases both unmanaged and managed resources.</param>
		protected override void Dispose( bool disposing )
        {
			// release resources.
			if ( disposing )
			{
                // The tooltip is disposed only on an explicit dispose; the finalizer path leaves
                // managed objects alone.
                if ( null != this.tooltip )
                {
                    this.tooltip.Dispose();
                    this.tooltip = null;
                }
            }
			
			// call the base method
            base.Dispose(disposing);
		}
		#endregion //Dispose
		
		#region Dock 
		/// <summary>
		/// This property does not apply to <see cref="UltraTile"/>. Attempting to set it will result in an error.
		/// </summary>
		[ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public override DockStyle Dock
		{
			get
			{
				return base.Dock;
			}
			set
			{
				throw new InvalidOperationException( SR.GetString( "UltraTile_InvalidOperationException_CannotSetDock" ) );
			}
		}
		#endregion //Dock

		#region IndexInLargeTileCollection
		/// <summary>
		/// For internal use only.
		/// </summary>
		[ Browsable( false ), DefaultValue( -1 ), EditorBrowsable( EditorBrowsableState.Never ) ]
		public int IndexInLargeTileCollection
		{
			get
			{
				return this.indexInLargeTileCollection;
			}
			set
			{
				this.indexInLargeTileCollection = value;
			}
		}
		#endregion //IndexInLargeTileCollection
		
		#region LayoutEngine
		/// <summary>
		/// Returns the layout engine that positions the tile's control.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public override System.Windows.Forms.Layout.LayoutEngine LayoutEngine
		{
			get
			{
				// A fresh wrapper is returned on every call, around the base engine, so the child
				// control is repositioned after every layout.
				return new TileLayoutEngine( this, base.LayoutEngine );
			}
		}
		#endregion //LayoutEngine
		
		#region Location
		/// <summary>
		/// Gets or sets the location of the tile within its container.
		/// </summary>
		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public new Point Location
        {
			get
			{
				return base.Location;
			}
			set
			{
				base.Location = value;
			}
			}
		#endregion //Location
		#region Margin
		/// <summary>
		/// This property is not relevant for UltraTile. Attempting to set this property will result in an error.
		/// </summary>
		[ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public new Padding Margin
		{
			get
			{
				return base.Margin;
			}
			set
			{
				throw new InvalidOperationException( SR.GetString( "UltraTile_InvalidOperationException_CannotModifyMargin" ) );
			}
		}
		#endregion //Margin
		#region MinimumSize
		/// <summary>
        /// This property does not apply to <b>UltraTile</b>. Attempting to set it to a non-empty
        /// size will result in an error.
		/// </summary>
		[ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public override Size MinimumSize
		{
			get
			{
				// We don't support setting of the MinimumSize. It uses Size to enfore min size which
				// causes the size to come back larger than what it was set to for small sizes which we
				// don't want.
				// 
				return Size.Empty;
			}
			set
			{
                // Empty is accepted silently so designers and serializers that reset this property
                // do not throw.
                if (value.IsEmpty)
                    return;

				throw new InvalidOperationException( SR.GetString( "UltraTile_InvalidOperationException_CannotSetMinimumSize" ) );
			}
		}
		#endregion //MinimumSize
        
		#region MaximumSize

		/// <summary>
		/// Gets or sets the max size of the control.
		/// </summary>
		public override Size MaximumSize
		{
			get
			{
				return base.MaximumSize;
			}
			set
			{
				if ( base.MaximumSize == value )
					return;

				base.MaximumSize = value;

				// A changed maximum size can change the whole arrangement, so the panel lays out
				// every tile again.
				if ( null != this.Owner )
					this.Owner.LayoutTiles( );
			}
		}

		#endregion //MaximumSize

		#region Owner
		/// <summary>
		/// Returns the <see cref="UltraTilePanel"/> that contains the tile.
		/// </summary>
		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public UltraTilePanel Owner
		{
			get
			{
				return this.owner;
			}
			internal set
			{
				if ( this.owner == value )
					return;

				// The old panel loses this tile's layout item and re-arranges the remaining tiles
				// with a reposition animation.
				if ( null != this.owner )
				{
					this.RemoveLayoutItem( );
					this.owner.LayoutTiles( true, AnimationType.TileReposition, null );
				}

				this.owner = value;

				// The element tree belongs to the old panel's context, so it is dropped and
				// rebuilt on next use.
				if ( null != this.controlElement )
				{
					this.controlElement.Dispose( );
					this.controlElement = null;
				}

				this.SyncTileRegion( );

				if ( null != this.owner )
				{
					bool addedToLargeTiles = false;

					// A tile already in Large state joins the end of the new panel's large tiles
					// unless the panel is suspending that synchronization.
					if ( TileState.Large == this.State && ! this.owner.ShouldSuspendLargeTileCollectionSynchronization )
					{
						LargeTileCollection largeTiles = this.Owner.LargeTiles;
						largeTiles.InternalInsert( largeTiles.Count, this );
						addedToLargeTiles = true;
					}

					Control parentContainer = this.ParentTileContainer;

					// During a mode change the tile is added to the panel's controls directly
					// rather than to a tile container.
					if ( this.owner.IsInModeChangeOperation )
						this.Owner.InternalAddControl( this );
					else
						this.Parent = parentContainer;

					// The layout item must be added after parenting and before LayoutTiles, so the
					// new layout includes this tile.
					this.AddLayoutItem( );
					this.owner.LayoutTiles( );
					StyleUtils.DirtyCachedPropertyVals( this );

					// Adding a large tile can exceed the panel's large-tile limit, so the count is
					// verified only after layout.
					if ( addedToLargeTiles )
					{
						bool added;
						this.Owner.VerifyLargeTileCount( out added );
					}
				}
				else
					this.Parent = null;
			}
		}
		#endregion //Owner

		#region PositionInNormalMode
		/// <summary>
		/// Gets or sets the logical position of the tile in normal mode.
		/// </summary>
		[ Browsable( false ) ]
		public Point PositionInNormalMode
		{
			get
			{
				return this.positionInNormalMode;
			}
			set
			{
				// The public setter always animates; use SetPositionInNormalMode to control
				// animation.
				this.SetPositionInNormalMode( value, true );
			}
		}

		/// <summary>
		/// Returns true if the <see cref="PositionInNormalMode"/> needs to be serialized.
		/// </summary>
		protected bool ShouldSerializePositionInNormalMode( )
		{
			// Only a placed tile writes its position to designer code.
			return this.positionInNormalMode != DefaultPositionInNormalMode;
		}
		#endregion //PositionInNormalMode

		#region Settings
		/// <summary>
		/// Returns the settings of the tile.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Content ), LocalizedCategory( "LC_Data" ), LocalizedDescription( "LD_UltraTile_P_Settings" ) ]
		public UltraTileSettings Settings
		{
			get
			{
				if ( null == this.settings )
				{
					// Settings are created lazily; the change handler is attached when they are
					// created.
					this.settings = new UltraTileSettings( this );
					this.settings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.settings;
			}
		}

		/// <summary>
		/// Returns true if the <see cref="Settings"/> need to be serialized.
		/// </summary>
		protected bool ShouldSerializeSettings( )
		{
			return null != this.settings && this.settings.ShouldSerialize( );
		}

		/// <summary>
		/// Resets the <see cref="Settings"/>.
		/// </summary>
		public void ResetSettings( )
		{
			if ( null != this.settings )
				this.settings.Reset( );
		}
		#endregion //Settings

		#region SettingsResolved
		/// <summary>
		/// Returns the resolved settings of the tile.
		/// </summary>
		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public UltraTileSettingsResolved SettingsResolved
		{
			get
			{
				// Resolved settings are created once and reused; they are never replaced after
				// creation.
				if ( null == this.settingsResolved )
					this.settingsResolved = new UltraTileSettingsResolved( this );

				return this.settingsResolved;
			}
		}
		#endregion //SettingsResolved

		#region State
		/// <summary>
		/// Gets or sets the state of the tile.
		/// </summary>
		[ DefaultValue( DefaultState ), LocalizedCategory( "LC_Layout" ), LocalizedDescription( "LD_UltraTile_P_State" ) ]
		public TileState State
		{
			get
			{
				return this.state;
			}
			set
			{
				// The property setter goes through the full state change path with its events and
				// animation.
				this.SetStateHelper( value, UIAction.None );
			}
		}
		#endregion //State
		
		#region OnClick
		/// <summary>
		/// Called when the control is clicked by the user
		/// </summary>
		/// <param name="e">An EventArgs containing event information</param>
		protected override void OnClick( EventArgs e )
		{
			// A click that ends a drag must not be reported as a click.
			if ( this.isDragging )
				return;

			base.OnClick( e );
		}
		#endregion //OnClick

		#region OnControlAdded
		/// <summary>
		/// Raises the ControlAdded event.
		/// </summary>
		/// <param name="e">A ControlEventArgs that contains the event data.</param>
		protected override void OnControlAdded( ControlEventArgs e )
		{
			// In the designer, the first control dropped onto an empty tile becomes its Control
			// unless syncing is suspended.
			if ( !this.PreventSyncOfControl && null == this.Control && this.DesignMode )
				this.Control = e.Control;
            
			base.OnControlAdded( e );
		}
		#endregion //OnControlAdded

		#region OnControlRemoved
		/// <summary>
		/// Raises the ControlRemoved event.
		/// </summary>
		/// <param name="e">A ControlEventArgs that contains the event data.</param>
		protected override void OnControlRemoved( ControlEventArgs e )
		{
			// Removing the tile's own control from its children clears the Control property so the
			// two stay in step.
			if ( !this.PreventSyncOfControl )
			{
				if ( e.Control == this.Control )
					this.Control = null;
			}
            
			base.OnControlRemoved( e );
		}
		#endregion //OnControlRemoved

		#region OnCreateControl

		/// <summary>
		/// Called to create a control.
		/// </summary>
		protected override void OnCreateControl()
		{
			base.OnCreateControl( );

			// The back color is applied once a handle exists so the resolved appearance is shown
			// from the first paint.
			this.SyncBackColor( );
		}

		#endregion //OnCreateControl

		#region OnGestureQueryStatus
		/// <summary>
		/// Disables gestures over the tile header.
		/// </summary>
		/// <param name="e">The event data.</param>
		protected internal override void OnGestureQueryStatus( Infragistics.Win.Touch.GestureQueryStatusEventArgs e )
		{
			UIElement element = null == this.controlElement ? null : this.controlElement.ElementFromPoint( e.Location );

			// Walk from the hit element up to the root; any header ancestor turns gestures off so
			// header presses can start drags.
			for ( ; null != element; element = element.Parent )
			{
				if ( element is TileHeaderUIElement )
				{
					e.Mode = Infragistics.Win.Touch.GestureModes.None;
					break;
				}
			}

			base.OnGestureQueryStatus( e );
		}
		#endregion //OnGestureQueryStatus

		#region OnMouseClick
		/// <summary>
		/// Raises the MouseClick event.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseClick( MouseEventArgs e )
		{
			if ( this.isDragging )
				return;

			base.OnMouseClick( e );
		}
		#endregion //OnMouseClick
		
		#region OnMouseDown
		/// <summary>
		/// Raises the OnMouseDown event
		/// </summary>
		/// <param name="e">An EventArgs containing event information</param>
		protected override void OnMouseDown( MouseEventArgs e )
		{
			// check for left mouse button
			if ( e.Button == MouseButtons.Left )
                this.InitializeDragOperation(e.Location);

            // The previous value is restored in finally, so nested or throwing mouse-down handling
            // still leaves the flag as it was.
            bool prevFlag = this.preventScrollIntoViewWhenSelected;

            try
            {
                // While the base handles the press, selecting the tile must not scroll it into
                // view.
                this.preventScrollIntoViewWhenSelected = true;
			    base.OnMouseDown( e );
            }
            finally
            {
                this.preventScrollIntoViewWhenSelected = prevFlag;
            }
		}
		#endregion //OnMouseDown
		
		#region OnMouseMove
		/// <summary>
		/// Raises the OnMouseMove event
		/// </summary>
		/// <param name="e">An EventArgs containing event information</param>
		protected override void OnMouseMove( MouseEventArgs e )
		{
			base.OnMouseMove( e );

			// Determine is we are dragging the item around.
			//
			// check if this item can be dragged
			if ( this.isDragPending )
			{
				// The first move after this flag is set only rebases the start point, so a drag
				// begins only after moving from the new point.
				if ( this.PreventDragStartOnNextMouseMove )
				{
					this.lastMouseDownLocation = e.Location;
					this.PreventDragStartOnNextMouseMove = false;
					return;
				}
				else
				{
					// have we moved beyond range of our initial click?
					Size size = ScaledSystemInformation.GetDragSize(this);
					
					// A drag starts only when movement exceeds the drag size on one axis, e.g. a
					// 4x4 size needs a move of 5 pixels horizontally or vertically.
					if ( size.Width < Math.Abs( e.X - this.lastMouseDownLocation.X ) ||
						size.Height < Math.Abs( e.Y - this.lastMouseDownLocation.Y ) )
					{
						// then we are no longer pending, we are dragging now
						this.isDragPending = false;

						StartDrag( this.lastMouseDownLocation );
					}
				}
            }

            // Checked after the pending check so the move that starts the drag is also applied to
            // it.
            if (this.isDragging)
                this.DragMouseMove(e);
        }

        #endregion //OnMouseMove

        #region OnMouseUp
        /// <summary>
        /// Raises the OnMouseUp event
        /// </summary>
        /// <param name="e">An EventArgs containing event information</param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
			base.OnMouseUp( e );

			// clear drag state
			this.isDragPending = false;

			// complete mouse drag
			if ( this.isDragging )
                this.EndDrag();
        }

        #endregion //OnMouseUp

        #region OnPropertyChanged

        /// <summary>
        /// Provides notification of a property change.
        /// </summary>
        /// <param name="e">A <see cref="Infragistics.Win.PropertyChangedEventArgs"/> that contains information about the property change.</param>
        protected override void OnPropertyChanged(Infragistics.Win.PropertyChangedEventArgs e)
        {
			if ( e.ChangeInfo.PropId is TilePanelPropertyIds )
			{
				switch ((TilePanelPropertyIds)e.ChangeInfo.PropId)
				{
					case TilePanelPropertyIds.Caption:
						this.PerformLayout();
						break;
					case TilePanelPropertyIds.Control:
						// Re-layout the tiles after the control has been added to the tile
						// so their positions get adjusted if the control doesn't fit.
						// 
						if ( null != this.Owner )
							this.Owner.LayoutTiles( );
						
						break;
				}
			}

			base.OnPropertyChanged(e);
		}

		#endregion OnPropertyChanged

        #region OnTextChanged
        /// <summary>
        /// Called when the control's text is changed.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
        protected override void OnTextChanged(EventArgs e)
        {
			// Text drives the header only while no Caption is set.
			if ( null == this.Caption )
				this.CaptionFormatted = TilePanelUtilities.ParseFormattedText( this.Text, ParsedFormattedTextValue.ValueType.Raw, true );

			base.OnTextChanged(e);
		}

		#endregion OnTextChanged

		#region Size
        /// <summary>
        /// Gets or sets the size of the tile.
        /// </summary>
        [ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public new Size Size 
		{
			get
			{
				return base.Size;
			}
			set
			{
				base.Size = value;
			}
		}
		#endregion //Size
		#region SetBoundsCore
		/// <summary>
		/// Performs the work of setting the specified bounds of this control.
		/// </summary>
		/// <param name="x">The new Left property value of the control.</param>
		/// <param name="y">The new Top property value of the control.</param>
		/// <param name="width">The new Width property value of the control.</param>
		/// <param name="height">The new Height property value of the control.</param>
		/// <param name="specified">A bitwise combination of the BoundsSpecified values.</param>
		protected override void SetBoundsCore( int x, int y, int width, int height, BoundsSpecified specified )
		{
			System.Drawing.Size oldSize = this.Size;

			// if the size changed, Invalidate the current bounds
			// so it gets repainted
			if (width != oldSize.Width || height != oldSize.Height)
			{
				// Any size change repaints the whole tile.
				this.Invalidate();
			}

			// Get the before and after bounds and invalidate the parent rather than the tile.
			// 
			Rectangle beforeInvalidateBounds = this.GetInvalidateBounds( );								

			base.SetBoundsCore( x, y, width, height, specified );

			Rectangle afterInvalidateBounds = this.GetInvalidateBounds( );
			this.InvalidateParent( Rectangle.Union( beforeInvalidateBounds, afterInvalidateBounds ) );

			// Only if the size changed, sync the tile's region.
			//
			if ( this.Size != oldSize )
				this.SyncTileRegion( );

			// Designer glyphs are refreshed only for changes made outside the panel's own layout
			// and update passes.
			if ( null != this.Owner && ! this.Owner.IsPerformingTileLayout && !this.Owner.IsUpdating && this.DesignMode )
			{											
				// Update the selection glyphs of the designer.
				// 
				System.ComponentModel.Design.IDesignerHost designerHost =
					(System.ComponentModel.Design.IDesignerHost)this.Site.GetService( typeof( System.ComponentModel.Design.IDesignerHost ) );
				if ( null != designerHost )
				{
					IUltraTilePanelDesigner designer = designerHost.GetDesigner( this ) as IUltraTilePanelDesigner;

					if ( null != designer )
						designer.DirtySelectionGlyphs( );
				}
			}
		}
		#endregion //SetBoundsCore

		#region SetVisibleCore
		/// <summary>
        /// Sets the visibility of the tile and updates the containing tile panel.
		/// </summary>
		/// <param name="value"></param>
		protected override void SetVisibleCore( bool value )
		{
			// A tile shown again gives up its remembered position if another tile now occupies it,
			// and goes back to unplaced.
			if ( ! visibleInternal && value )
			{
				// If the tile is being made visible and the position set for the 
				// previously invisible tile is occupied by another tile then 
				// reset it to its default position.
				if ( this.IsPositionValid && null != this.Owner && 
					null != this.Owner.TileFromPositionInNormalMode( this.PositionInNormalMode, false ) )
					this.ResetPosition( );
			}

			// visibleInternal holds the requested visibility, which can differ from Visible when a
			// parent is hidden.
			this.visibleInternal = value;
			
			base.SetVisibleCore( value );

			// Tiles are children of tile container and when
			// the tile visibility is set, we have to invalidate
			// the tile container (parent) bounds.
			//
			this.InvalidateParent( this.GetInvalidateBounds( ) );

			if ( null != this.Owner && ! this.Owner.IsVerifyingTileVisibility )
			{
				// A hidden tile that sits directly in the panel is moved back into its tile
				// container.
				if ( ! visibleInternal && this.Owner.Controls.Contains( this ) )
					this.Parent = this.ParentTileContainer;

				bool added;
				this.Owner.VerifyLargeTileCount( out added );

				this.Owner.VerifyLargeTileVisibility( );

				// Only call LayoutTiles if the tile was verified.
				// 
				if ( ! added )
					this.Owner.LayoutTiles( );
			}
		}
		#endregion

		#region Text
		/// <summary>
		/// Gets or sets the text of the tile. Use <see cref="UltraTile.Caption"/> for the header caption.
		/// </summary>
		[ Browsable( false ) ]
		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				base.Text = value;
			}
		}
		#endregion //Text
		#endregion //Public Properties

		#region Internal Properties

		#region AllowMovingResolved
		internal bool AllowMovingResolved
		{
			get
			{
				// Tiles are always movable in the designer regardless of AllowMoving.
				return this.AllowMoving || this.DesignMode;
			}
		}
		#endregion //AllowMovingResolved

		#region AnimationsEnabledResolved
		internal bool AnimationsEnabledResolved
		{
			get
			{
				// If the tile is not visible, then no animations regardless.
				// 
				if ( ! this.VisibleInternal )
					return false;

				// If the tile is not a part of any UltraTilePanel, then no
				// animations ...
				// 
				if ( null == this.Owner )
					return false;

				return this.Owner.AnimationsEnabledResolved;
			}
		}
		#endregion //AnimationsEnabledResolved

		#region CaptionFormatted
		internal ParsedFormattedTextValue CaptionFormatted
		{
			get
			{
				return this.captionFormatted;
			}
			private set
			{
				this.captionFormatted = value;
				// The header elements are dirtied so the new caption is drawn.
				this.DirtyControlElement( );
			}
		}
		#endregion //CaptionFormatted

		#region DeserializaedControlName
		internal string DeserializaedControlName
		{
			get 
			{
			    return this.deserializaedControlName; 
			}
			set 
			{
			    this.deserializaedControlName = value; 
			}
		}
		#endregion //DeserializaedControlName
		
		#region ImageList
		/// <summary>
		/// Returns the <see cref="UltraTilePanel.ImageList"/>.
		/// </summary>
		internal ImageList ImageList
		{
			get
			{
				return null == this.Owner ? null : this.Owner.ImageList;
			}
		}
		#endregion //ImageList

		#region IsDragging
		internal bool IsDragging
		{
			get
			{
				return this.isDragging;
			}
		}
		#endregion //IsDragging
		
		#region IsDragPending
		internal bool IsDragPending
		{
			get
			{
				return this.isDragPending;
			}
		}
		#endregion //IsDragPending

		#region IsPositionValid
		internal bool IsPositionValid
		{
			get
			{
				// Any negative coordinate means the tile has no logical position.
				return this.PositionInNormalMode.X >= 0 && this.PositionInNormalMode.Y >= 0;
			}
		}
		#endregion //IsPositionValid
		
		#region MainRole
		internal Infragistics.Win.AppStyling.UIRole MainRole
		{
			get
			{
				return StyleUtils.GetRole( this, StyleUtils.Role.UltraTile );
			}
		}		
		#endregion //MainRole

		#region ParentLayoutManager
		internal LayoutManagerBase ParentLayoutManager
		{
			get
			{
				if ( null == this.Owner )
					return null;

				// The layout manager depends on State, so a tile must leave its manager before its
				// state changes and join the new one afterwards.
				return this.Owner.GetLayoutManager( this.State );
			}
		}
		#endregion //ParentLayoutManager

		#region ParentTileContainer
		internal TileContainerPanel ParentTileContainer
		{
			get
			{
				if ( null == this.Owner )
					return null;

				switch ( this.State )
				{
					case TileState.Large:
						return this.Owner.TileContainerLarge;
					default:
						return this.Owner.TileContainerNormal;
				}
			}
		}
		#endregion //ParentTileContainer

		#region PreventDragStartOnNextMouseMove
		internal bool PreventDragStartOnNextMouseMove
		{
			get
			{
				return this.preventDragStartOnNextMouseMove;
			}
			set
			{
				this.preventDragStartOnNextMouseMove = value;
			}
		}
		#endregion //PreventDragStartOnNextMouseMove

		#region PreventScrollIntoViewWhenSelected

		internal bool PreventScrollIntoViewWhenSelected
		{
			get
			{
				return this.preventScrollIntoViewWhenSelected;
			}
		}

		#endregion //PreventScrollIntoViewWhenSelected

		#region PreventSyncOfControl
		internal bool PreventSyncOfControl
		{
			get
			{
				return preventSyncOfControl;
			}
			set
			{
				preventSyncOfControl = value;
			}
		} 
		#endregion //PreventSyncOfControl

		#region SubObjectPropChangeHandler
		internal SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			get
			{
				// The same delegate instance is kept so unsubscribing with -= removes the handler
				// that was added.
				if ( null == this.subObjectPropChangeHandler )
					this.subObjectPropChangeHandler = new SubObjectPropChangeEventHandler( this.OnSubObjectPropChanged );

				return this.subObjectPropChangeHandler;
			}
		}
		#endregion //SubObjectPropChangeHandler

		#region VisibleInternal
		internal bool VisibleInternal
		{
			get
			{
				return visibleInternal;
			}
		}
		#endregion //VisibleInternal
		#endregion //Internal Properties

		#region IUltraLicensedComponent
		UltraLicense Infragistics.Shared.IUltraLicensedComponent.License
		{
			get
			{
				return this.license;
			}
		}
		#endregion //IUltraLicensedComponent

		#endregion //Properties

		#region Methods

		#region Public Methods

		#region SetPositionInNormalMode
		/// <summary>
		/// Sets the logical position of the tile in normal mode, swapping it with the tile
		/// that occupies the new position.
		/// </summary>
		/// <param name="newPositionInNormalMode">The new logical position.</param>
		/// <param name="shouldAnimate">Whether the move should be animated.</param>
		/// <returns>True if the position was changed.</returns>
		public bool SetPositionInNormalMode( Point newPositionInNormalMode, bool shouldAnimate )
		{
			// Normal-mode positions cannot be changed while the panel is in large mode, except
			// while the panel initializes or in its designer.
			if ( null != this.Owner && ! this.Owner.IsInitializing && ! this.Owner.DesignModeInternal && this.Owner.IsInLargeMode )
				throw new InvalidOperationException( SR.GetString( "UltraTile_InvalidOperationException_CannotSetPositionInNormalMode" ) );

			// Negative coordinates are rejected; the unplaced marker can only be set through
			// ResetPosition.
			if ( newPositionInNormalMode.X < 0 )
				throw new ArgumentOutOfRangeException( "normalStatePosition", newPositionInNormalMode, SR.GetString( "UltraTile_InvalidOperationException_PositionInNormalModeColumnOutOfRange" ) );

			if ( newPositionInNormalMode.Y < 0 )
				throw new ArgumentOutOfRangeException( "normalStatePosition", newPositionInNormalMode, SR.GetString( "UltraTile_InvalidOperationException_PositionInNormalModeRowOutOfRange" ) );

			if ( newPositionInNormalMode == this.PositionInNormalMode )
				return false;

			// Without a panel there is nothing to swap or lay out, so the position is stored
			// without events.
			if ( null == this.Owner )
			{
				this.InternalSetPositionInNormalMode( newPositionInNormalMode );
				return true;
			}

			TileMovingEventArgs movingArgs = new TileMovingEventArgs( this, newPositionInNormalMode, UIAction.None );
			movingArgs.ShouldAnimate = shouldAnimate;
			this.FireEvent( TilePanelEventID.TileMoving, movingArgs );

			// A handler for either tile can cancel, and either can turn animation off for the
			// whole swap.
			if ( movingArgs.Cancel )
				return false;

			if ( ! movingArgs.ShouldAnimate )
				shouldAnimate = false;

			UltraTile otherTile = this.Owner.TileFromPositionInNormalMode( newPositionInNormalMode );

			if ( null != otherTile )
			{
				// The occupying tile is offered this tile's current position, which it takes when
				// both moves go ahead.
				TileMovingEventArgs otherMovingArgs = new TileMovingEventArgs( otherTile, this.PositionInNormalMode, UIAction.None );
				otherMovingArgs.ShouldAnimate = shouldAnimate;
				// The event is raised through the other tile, whose arguments name it.
				otherTile.FireEvent( TilePanelEventID.TileMoving, otherMovingArgs );

				if ( otherMovingArgs.Cancel )
					return false;

				if ( ! otherMovingArgs.ShouldAnimate )
					shouldAnimate = false;

				otherTile.InternalSetPositionInNormalMode( this.PositionInNormalMode );
			}

			Point oldPosition = this.PositionInNormalMode;
			this.InternalSetPositionInNormalMode( newPositionInNormalMode );

			// Moved events are collected and fired with the layout, after any animation finishes.
			TileEventGroup eventGroup = new TileEventGroup( );
			TileMovedEventArgs movedArgs = new TileMovedEventArgs( this, oldPosition, UIAction.None );
			eventGroup.AddEvent( this, TilePanelEventID.TileMoved, movedArgs );

			if ( null != otherTile )
			{
				// The other tile's old position is this tile's new position, read after the update
				// above.
				TileMovedEventArgs otherMovedArgs = new TileMovedEventArgs( otherTile, this.PositionInNormalMode, UIAction.None );
				eventGroup.AddEvent( otherTile, TilePanelEventID.TileMoved, otherMovedArgs );
			}

			this.Owner.LayoutTiles( shouldAnimate, AnimationType.TileReposition, eventGroup );
			this.NotifyPropChange( TilePanelPropertyIds.PositionInNormalMode );

			return true;
		}
		#endregion //SetPositionInNormalMode

		#region SetState
		/// <summary>
		/// Sets the state of the tile.
		/// </summary>
		/// <param name="newState">The new state.</param>
		/// <param name="shouldAnimate">Whether the state change should be animated.</param>
		/// <returns>True if the state was changed.</returns>
		public bool SetState( TileState newState, bool shouldAnimate )
		{
			return this.SetStateHelper( newState, "newState", shouldAnimate, false, UIAction.None );
		}
		#endregion //SetState

		#region SetVisible
		/// <summary>
		/// Shows or hides the tile.
		/// </summary>
		/// <param name="visible">Whether the tile should be visible.</param>
		/// <param name="shouldAnimate">Whether the change should be animated.</param>
		public void SetVisible( bool visible, bool shouldAnimate )
		{
			this.SetVisible( visible, shouldAnimate, UIAction.None );
		}

		private void SetVisible( bool visible, bool shouldAnimate, UIAction action )
		{
			// In the designer the property descriptor's value is used, as the designer can shadow
			// Visible.
			bool currentVisible = this.Visible;

			if ( this.DesignMode )
			{
				PropertyDescriptor descriptor = TypeDescriptor.GetProperties( this )[ "Visible" ];
				if ( null != descriptor )
					currentVisible = (bool)descriptor.GetValue( this );
			}

			// Requests that match the current visibility do nothing, raising no Closing or Closed.
			if ( currentVisible == visible )
				return;

			if ( shouldAnimate && ! this.AnimationsEnabledResolved )
				shouldAnimate = false;

			UltraTilePanel tilePanel = this.Owner;

			if ( ! visible )
			{
				TileClosingEventArgs closingArgs = new TileClosingEventArgs( this, action );
				this.FireEvent( TilePanelEventID.TileClosing, closingArgs );

				if ( closingArgs.Cancel )
					return;
			}

			AnimationType animationType = AnimationType.TileReposition;
			// Hiding or showing the last visible tile in this state changes the panel's mode, so
			// that animation is used instead.
			if ( null != tilePanel && tilePanel.Tiles.GetVisibleCount( this.State ) == 1 )
			{
				animationType = AnimationType.ModeChange;
				this.Owner.PrepareForModeChange( shouldAnimate );
			}

			// An animation context is opened only when there is a panel to own it, and closed
			// after the visibility change.
			if ( shouldAnimate && null != tilePanel )
				tilePanel.OpenAnimationContext( animationType );

			bool valueSet = false;
			if ( this.DesignMode )
			{
				PropertyDescriptor descriptor = TypeDescriptor.GetProperties( this )[ "Visible" ];
				if ( null != descriptor )
				{
					// Setting through the descriptor records the change in the designer.
					descriptor.SetValue( this, visible );
					valueSet = true;
				}
			}

			if ( ! valueSet )
				this.Visible = visible;

			if ( shouldAnimate && null != tilePanel )
				tilePanel.CloseAnimationContext( null );

			// Closed fires only after the tile is actually hidden.
			if ( ! visible )
			{
				TileClosedEventArgs closedArgs = new TileClosedEventArgs( this, action );
				this.FireEvent( TilePanelEventID.TileClosed, closedArgs );
			}
		}
		#endregion //SetVisible

		#endregion //Public Methods

		#region Protected and Internal Methods

		#region GetObjectData
		[ SecurityPermission( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter ) ]
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			this.GetObjectData( info, context );
		}

		/// <summary>
		/// Serializes the properties of the tile that differ from their defaults.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo"/> to populate.</param>
		/// <param name="context">The destination <see cref="StreamingContext"/>.</param>
		[ SecurityPermission( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter ),
		SecurityPermission( SecurityAction.InheritanceDemand, Flags = SecurityPermissionFlag.SerializationFormatter ) ]
		protected virtual void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// Only values that differ from their defaults are written; the constructor keeps
			// defaults for absent entries.
			if ( this.allowMoving != DefaultAllowMoving )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "AllowMoving", this.allowMoving );

			if ( this.AlphaBlendMode != AlphaBlendMode.Optimized )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "AlphaBlendMode", this.AlphaBlendMode );

			if ( this.backColorInternal != DefaultBackColorInternal )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "BackColorInternal", this.backColorInternal );

			if ( null != this.caption )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "Caption", this.caption );

			// Only the control's name is written, and only when it has one; the control itself is
			// matched by name on load.
			if ( null != this.Control && ! string.IsNullOrEmpty( this.Control.Name ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "ControlName", this.Control.Name );

			// The position is always written, even when unplaced.
			Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "PositionInNormalMode", this.positionInNormalMode );

			if ( null != this.settings && this.settings.ShouldSerialize( ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "Settings", this.settings );

			if ( this.state != DefaultState )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "State", this.state );

			if ( this.StyleLibraryName != string.Empty )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "StyleLibraryName", this.StyleLibraryName );

			if ( this.StyleSetName != string.Empty )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "StyleSetName", this.StyleSetName );

			if ( this.Text.Length != 0 )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "Text", this.Text );

			if ( this.TextRenderingMode != TextRenderingMode.Default )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "TextRenderingMode", this.TextRenderingMode );

			if ( ! this.UseAppStyling )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "UseAppStyling", this.UseAppStyling );

			if ( this.UseFlatMode != DefaultableBoolean.Default )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "UseFlatMode", this.UseFlatMode );

			if ( this.UseOsThemes != DefaultableBoolean.Default )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "UseOsThemes", this.UseOsThemes );

			if ( ! this.SupportsZooming )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "SupportsZooming", this.SupportsZooming );
		}
		#endregion //GetObjectData

		#region AddLayoutItem
		internal void AddLayoutItem( )
        {
			LayoutManagerBase layoutManager = this.ParentLayoutManager;

			if ( null == layoutManager )
				return;

			this.AddLayoutItem( layoutManager );
        }

		internal void AddLayoutItem( LayoutManagerBase layoutManager )
		{
			// Each call adds another item; RemoveLayoutItem removes all of them.
			layoutManager.LayoutItems.Add( new TileLayoutItem( this ), new TileLayoutConstraint( this ) );
		}
        #endregion //AddLayoutItem
        #region AfterStateChange
        internal void AfterStateChange( TileEventGroup eventGroup, TileState previousState, UIAction action )
		{
			TileStateChangedEventArgs args = new TileStateChangedEventArgs( this, previousState, action );			
			eventGroup.AddEvent( this, TilePanelEventID.TileStateChanged, args );
		}
		#endregion //AfterStateChange
		
		#region BeforeChangeToNormalState
		internal void BeforeChangeToNormalState( LargeTileCollection largeTiles, bool allTilesRemoved, bool shouldAnimate )
		{
			// First reparent the tile in preparation for animation.
			// 
			if ( shouldAnimate && ! allTilesRemoved )
			{
				// Prepare this tile for state change animation.
				//
				this.PrepareTileForStateChangeAnimation( );

				// Now remove the tile from the large tiles collection.
				//
				largeTiles.InternalRemove( this );
			}
			else
			{
				// Remove the tile from the large tiles collection.
				//
				largeTiles.InternalRemove( this );

				// To prevent flicker with child reparenting
				// 
				if ( ! shouldAnimate )
					this.Parent = this.ParentTileContainer;
			}
		}
		#endregion //BeforeChangeToNormalState

		#region DirtyControlElement
		internal void DirtyControlElement( )
		{
			if ( null == this.controlElement )
				return;

			if ( this.controlElement.Disposed )
				return;

			this.controlElement.DirtyChildElements( );
		}
		#endregion //DirtyControlElement

		#region FireEvent
		/// <summary>
		/// Fires the specified event.
		/// </summary>
		/// <param name="e">EventArgs</param>
		/// <param name="eventId">EventArgs</param>		
		internal void FireEvent( TilePanelEventID eventId, EventArgs e )
		{
			// No events are raised while the owner is loading or initializing.
			//
			if ( null != this.Owner && ( this.Owner.IsLoading || this.Owner.IsInitializing ) )
				return;

			switch ( eventId )
			{
				case TilePanelEventID.TileClosed:
					this.OnClosed( (TileClosedEventArgs) e );
					break;

				case TilePanelEventID.TileClosing:
					this.OnClosing( (TileClosingEventArgs) e );
					break;

				case TilePanelEventID.TileDragged:
					this.OnDragged( (TileDraggedEventArgs) e );
					break;

				case TilePanelEventID.TileDragging:
					this.OnDragging( (TileDraggingEventArgs) e );
					break;

				case TilePanelEventID.TileDragOverPosition:
					this.OnDragOverPosition( (TileDragOverPositionEventArgs) e );
					break;

				case TilePanelEventID.TileDropped:
					this.OnDropped( (TileDroppedEventArgs) e );
					break;

				case TilePanelEventID.TileMoved:
					this.OnMoved( (TileMovedEventArgs) e );
					break;

				case TilePanelEventID.TileMoving:
					this.OnMoving( (TileMovingEventArgs) e );
					break;

				case TilePanelEventID.TileStateChanged:
					this.OnStateChanged( (TileStateChangedEventArgs) e );
					break;

				case TilePanelEventID.TileStateChanging:
					this.OnStateChanging( (TileStateChangingEventArgs) e );
					break;
			}

			// Stop firing the events (namely TilePanel's events) when the event is cancelled.
			//
			TileCancelEventArgs eCancel = e as TileCancelEventArgs;
			if ( null != eCancel && eCancel.Cancel )
				return;

			if ( null != this.Owner )
				this.Owner.FireEvent( eventId, e );
		}
		#endregion //FireEvent

		#region GetCachedBitmap
		internal Image GetCachedBitmap( UltraTilePanel.CachedBitmapIndex index )
		{
			if ( null == this.Owner )
				return null;
			return this.Owner.GetCachedBitmap( index );
		} 
		#endregion //GetCachedBitmap

		#region HideToolTip
		internal void HideToolTip( )
		{
			if ( this.DesignMode )
				return;

			if ( null == this.tooltip )
				return;

			this.tooltip.Hide( );
			this.tooltip.Dispose( );
			this.tooltip = null;
		}
		#endregion //HideToolTip
		
		#region InitializeFrom
		/// <summary>
		/// Copies another tile's settings into this one; the settings object is shared rather than
		/// copied.
		/// </summary>
		internal void InitializeFrom( UltraTile tile )
		{
			this.allowMoving = tile.allowMoving;
			this.AlphaBlendMode = tile.AlphaBlendMode;
			this.backColorInternal = tile.backColorInternal;
			this.caption = tile.caption;
			this.CacheCaptionFormatted( this.caption );
			this.deserializaedControlName = tile.deserializaedControlName;
			this.positionInNormalMode = tile.positionInNormalMode;
			// The handler is moved off the old settings before the other tile's settings are taken
			// over.
			if ( this.settings != null )
				this.settings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			this.settings = tile.settings;
			if ( this.settings != null )
			{
				settings.Initialize( this );
				settings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
            }
            if (this.owner != null)
            {
                LargeTileCollection largeTiles = this.owner.LargeTiles;
                // With a panel, Normal and Large change membership in the large collection; the
                // state field is set directly only for other values.
                switch (tile.state)
                {
                    case TileState.Normal:
                        if (largeTiles.Contains(this))
                            largeTiles.InternalRemove(this);
                        break;

                    case TileState.Large:
                        if (!largeTiles.Contains(this))
                            largeTiles.InternalInsert(largeTiles.Count, this);
                        break;
                    default:
                        this.state = tile.state;
                        break;
                }

				// Re-parenting picks the container matching the resulting state.
				this.Parent = this.ParentTileContainer;
            }
            else
                this.state = tile.state;
			this.StyleLibraryName = tile.StyleLibraryName;
			this.StyleSetName = tile.StyleSetName;
			this.Text = tile.Text;
			this.TextRenderingMode = tile.TextRenderingMode;

			this.UseAppStyling = tile.UseAppStyling;
			this.UseFlatMode = tile.UseFlatMode;
			this.UseOsThemes = tile.UseOsThemes;
		}
		#endregion //InitializeFrom

		#region InternalSetPositionInNormalMode
		internal void InternalSetPositionInNormalMode( Point newPositionInNormalMode )
		{
			// Unchanged positions raise no designer change events.
			if ( this.positionInNormalMode == newPositionInNormalMode )
				return;

			// Need to fire the IComponentChangeService events if we're in designer
			//
			IComponentChangeService componentChangeService =
				(IComponentChangeService)this.GetService( typeof( IComponentChangeService ) );
			// Outside the designer there is no change service and the value is just set.
			if ( componentChangeService != null )
			{
				componentChangeService.OnComponentChanging( this, null );
			}

			// Change value
			//
			this.positionInNormalMode = newPositionInNormalMode;

			// Fire the changed event for the designer
			//
			if ( componentChangeService != null )
			{
				componentChangeService.OnComponentChanged( this, null, null, null );
			}
		}
		#endregion // InternalSetPositionInNormalMode

        #region IsAnimating
        internal bool IsAnimating()
        {
            if (null == this.Owner)
                return false;

            AnimationManager animationManager;
            ControlAnimationBase animationContext;

            return this.Owner.IsTileBeingAnimated(this, out animationManager, out animationContext);
        }
        #endregion //IsAnimating

        #region IsOverDraggableArea
        private bool IsOverDraggableArea(System.Drawing.Point point)
        {
			UIElement element = this.ControlUIElement.ElementFromPoint( point );

            // In the designer, anywhere except a header button starts a drag.
            if (this.DesignMode)
            {
                if ( null != element )
                {
					if ( null != element.GetAncestor( typeof( TileHeaderButtonUIElement ) ) )
						return false;									
				}

                return true;
            }

            if ( element == null )
                return false;

            // Header buttons handle their own clicks, so pressing one never starts a drag.
            UIElement headerButtonElement = element.GetAncestor(typeof(TileHeaderButtonUIElement));
			
			if ( null != headerButtonElement )
				return false;

			// Dragging is initiated over the header area.
			// 
			UIElement headerElement = element.GetAncestor( typeof( TileHeaderUIElement ) );
			if ( null != headerElement )
				return true; 

            return false;
        }
        #endregion // IsOverDraggableArea

        #region OnAppStyleChanged
        internal void OnAppStyleChanged( )
		{
			StyleUtils.DirtyCachedPropertyVals( this );
			this.SyncBackColor( );
			this.PerformLayout( );
			this.DirtyControlElement( );
		}
		#endregion //OnAppStyleChanged
		
		#region OnClosed
		/// <summary>
		/// Raises the <see cref="Closed"/> event.
		/// </summary>
		protected virtual void OnClosed( TileClosedEventArgs e )
		{
			TileClosedEventHandler eventHandler = (TileClosedEventHandler) this.EventsOptimized[EVENT_CLOSED];
			if (null != eventHandler)
				eventHandler(this, e);
		}

		#endregion //OnClosed
		
		#region OnClosing
		/// <summary>
		/// Raises the <see cref="Closing"/> event.
		/// </summary>
		protected virtual void OnClosing( TileClosingEventArgs e )
		{
			TileClosingEventHandler eventHandler = (TileClosingEventHandler) this.EventsOptimized[EVENT_CLOSING];
			if (null != eventHandler)
				eventHandler(this, e);
		}
		#endregion //OnClosing
		
		#region OnDragged
		/// <summary>
		/// Raises the <see cref="Dragged"/> event.
		/// </summary>
		protected virtual void OnDragged( TileDraggedEventArgs e )
		{
			TileDraggedEventHandler eventHandler = (TileDraggedEventHandler) this.Events[EVENT_DRAGGED];
			if (null != eventHandler)
				eventHandler(this, e);
		}
		#endregion //OnDragged
		
		#region OnDragging
		/// <summary>
		/// Raises the <see cref="Dragging"/> event.
		/// </summary>
		protected virtual void OnDragging( TileDraggingEventArgs e )
		{
			TileDraggingEventHandler eventHandler = (TileDraggingEventHandler) this.Events[EVENT_DRAGGING];
			if (null != eventHandler)
				eventHandler(this, e);
		}
		#endregion //OnDragging
		
		#region OnDragOverPosition
		/// <summary>
		/// Raises the <see cref="DragOverPosition"/> event.
		/// </summary>
		protected virtual void OnDragOverPosition( TileDragOverPositionEventArgs e )
		{
			TileDragOverPositionEventHandler eventHandler = (TileDragOverPositionEventHandler) this.Events[EVENT_DRAGOVERPOSITION];
			if (null != eventHandler)
				eventHandler(this, e);
		}
		#endregion //OnDragOverPosition
		
		#region OnDropped
		/// <summary>
		/// Raises the <see cref="Dropped"/> event.
		/// </summary>
		protected virtual void OnDropped( TileDroppedEventArgs e )
		{
			TileDroppedEventHandler eventHandler = (TileDroppedEventHandler) this.Events[EVENT_DROPPED];
			if (null != eventHandler)
				eventHandler(this, e);
		}
		#endregion //OnDropped
		
		#region OnMoved
		/// <summary>
		/// Raises the <see cref="Moved"/> event.
		/// </summary>
		protected virtual void OnMoved( TileMovedEventArgs e )
		{
			TileMovedEventHandler eventHandler = (TileMovedEventHandler) this.Events[EVENT_MOVED];
			if (null != eventHandler)
				eventHandler(this, e);
		}
		#endregion //OnMoved
		
		#region OnMoving
		/// <summary>
		/// Raises the <see cref="Moving"/> event.
		/// </summary>
		protected virtual void OnMoving( TileMovingEventArgs e )
		{
			TileMovingEventHandler eventHandler = (TileMovingEventHandler) this.Events[EVENT_MOVING];
			if (null != eventHandler)
				eventHandler(this, e);
		}
		#endregion //OnMoving

		#region OnStateChanged
		/// <summary>
		/// Raises the <see cref="StateChanged"/> event.
		/// </summary>
		protected virtual void OnStateChanged( TileStateChangedEventArgs e )
		{
			TileStateChangedEventHandler eventHandler = (TileStateChangedEventHandler) this.Events[EVENT_STATECHANGED];
			if ( null != eventHandler )
				eventHandler( this, e );
		}
		#endregion //OnStateChanged

		#region OnStateChanging
		/// <summary>
		/// Raises the <see cref="StateChanging"/> event.
		/// </summary>
		protected virtual void OnStateChanging( TileStateChangingEventArgs e )
		{
			TileStateChangingEventHandler eventHandler = (TileStateChangingEventHandler) this.Events[EVENT_STATECHANGING];
			if ( null != eventHandler )
				eventHandler( this, e );
		}
		#endregion //OnStateChanging

		#region OnSubObjectPropChanged
		/// <summary>
		/// Called when a property of the tile's settings has changed.
		/// </summary>
		protected virtual void OnSubObjectPropChanged( PropChangeInfo propChangeInfo )
		{
			if ( this.IsDisposed )
				return;

			// Only changes coming from this tile's own settings are handled.
			if ( propChangeInfo.Source == this.settings )
			{
				if ( propChangeInfo.PropId is TilePanelPropertyIds )
				{
					bool dirtyControlElement = true;

					switch ( (TilePanelPropertyIds)propChangeInfo.PropId )
					{
						case TilePanelPropertyIds.Appearance:
							this.SyncBackColor( );
							break;
						case TilePanelPropertyIds.BorderStyle:
							StyleUtils.DirtyCachedPropertyVals( this );
							this.SyncTileRegion( );
							this.PerformLayout( );
							break;
						case TilePanelPropertyIds.HeaderExtent:
						case TilePanelPropertyIds.HeaderMultilineCaption:
						case TilePanelPropertyIds.HeaderPosition:
						case TilePanelPropertyIds.ShowHeaderButtons:
                        case TilePanelPropertyIds.ShowTileShadow:
							this.PerformLayout( );
							break;
                        // A maximum size change re-runs the panel layout and needs no element
                        // refresh.
                        case TilePanelPropertyIds.MaximumSize:
                            if ( null != this.Owner )
                                this.Owner.LayoutTiles();
                            dirtyControlElement = false;
                            break;
						// Group header button appearance is drawn by the panel, so the panel's
						// elements are dirtied instead of this tile's.
						case TilePanelPropertyIds.GroupHeaderButtonAppearance:
							if ( null != this.Owner )
							{
								this.InvalidateParent( this.GetInvalidateBounds( ) );
								this.Owner.DirtyControlElement( false );
							}
							dirtyControlElement = false;
							break;
					}

					if ( dirtyControlElement )
						this.DirtyControlElement( );
				}

				// All settings changes are passed on as a Settings change to listeners.
				this.NotifyPropChange( TilePanelPropertyIds.Settings, propChangeInfo );
			}
		}
		#endregion //OnSubObjectPropChanged
		
		#region PrepareTileForStateChangeAnimation
		/// <summary>
		/// Reparents the tile to a safe parent so we can animate it while
		/// the tile panel performs its layout.
		/// </summary>
		internal void PrepareTileForStateChangeAnimation()
		{
            // The tile is moved to a parent that stays fixed during layout and brought to the top
            // so it paints above other tiles while animating.
            UltraTilePanel.ReparentControl( this, this.ParentTileContainer, this.Owner );

			this.BringToFront( );
		}
		#endregion //PrepareTileForStateChangeAnimation

		#region ProcessHeaderButtonClick
		internal void ProcessHeaderButtonClick( TileHeaderButtonType headerButtonType, UIAction action )
		{
			UltraTilePanel owner = this.Owner;

			if ( null != owner )
			{
				TileHeaderButtonClickingEventArgs e =
					new TileHeaderButtonClickingEventArgs(
					action, this, headerButtonType );
				// A handler can cancel before any action; the Clicked notification below then
				// still fires.
				owner.UIActionNotifier.FireEvent( TilePanelUINotification.TileHeaderButtonClicking, e );
				if ( e.Cancel )
					return;
			}

			System.ComponentModel.Design.DesignerTransaction transaction = null;
			try
			{
				switch ( headerButtonType )
				{
					case TileHeaderButtonType.Close:
						this.SetVisible( false, true, action );
						break;
					case TileHeaderButtonType.StateChange:
						// Enclose the state change, which may also change the positions of
						// other tiles, inside a single transaction.
						//
						if ( null != owner )
							transaction = owner.CreateTransaction( SR.GetString( "DesignTime_ChangeTileState" ) );

						// Fire the IComponentChangeService.OnComponentChanging event. We are going to be
						// changing propert value of tiles and their positions.
						//
						System.ComponentModel.Design.IComponentChangeService changeService 
							= (System.ComponentModel.Design.IComponentChangeService)this.GetService( typeof( System.ComponentModel.Design.IComponentChangeService ) );
						if ( null != changeService && null != this.Owner )
						{
							// Every tile is reported as changing, since enlarging one can move or
							// shrink the others.
							for ( int i = 0; i < this.Owner.Tiles.Count; i++ )
								changeService.OnComponentChanging( this.Owner.Tiles[i], null );
						}

						switch ( this.State )
						{
							case TileState.Normal:
                                // Going through the descriptor lets the designer record the
                                // change; without one the helper is called directly.
                                PropertyDescriptor descriptor = TypeDescriptor.GetProperties( this )[ "State" ];
                                if ( null != descriptor )
                                    descriptor.SetValue( this, TileState.Large );
                                else
                                    this.SetStateHelper( TileState.Large, action );

								break;
							case TileState.Large:
								// Leaving large mode clears all large tiles rather than only this
								// one.
								if ( null != owner )
									owner.LargeTiles.Clear( );
								break;
						}

						// If we're in design mode, bring the chosen large tile into view.
						// 
						if ( this.DesignMode )
						{
							this.ParentTileContainer.ScrollControlIntoView( this );
						}

						// Fire IComponentChangeService.OnComponentChanged event after the value has been
						// changed and its positions may have changed as well.
						//
						if ( null != changeService && null != this.Owner )
						{
							for ( int i = 0; i < this.Owner.Tiles.Count; i++ )
								changeService.OnComponentChanged( this.Owner.Tiles[i], null, null, null );
						}

						if ( null != transaction )
							transaction.Commit( );

						break;
					default:
						Debug.Assert( false, "Unknown value: " + headerButtonType.ToString( ) );
						break;
				}
			}
			catch ( Exception e )
			{
				// Any failure rolls back the designer transaction and is shown through the
				// designer's UI service if present.
				if ( null != transaction )
					transaction.Cancel( );

				IUIService uiService = (IUIService) this.GetService( typeof( IUIService ) );

				if ( uiService != null )
				{
					uiService.ShowError( e );
				}
			}

			if ( null != owner )
			{
				TileHeaderButtonClickedEventArgs e =
					new TileHeaderButtonClickedEventArgs(					
					action, this, headerButtonType );
				owner.UIActionNotifier.FireEvent( TilePanelUINotification.TileHeaderButtonClicked, e );
			}
		}
		#endregion //ProcessHeaderButtonClick

		#region RemoveLayoutItem
		internal void RemoveLayoutItem( )
		{
			// Use the layout manager that's chosen based on the 
			// state of the tile.
			//
			LayoutManagerBase layoutManager = this.ParentLayoutManager;
			if ( null == layoutManager )
				return;
			this.RemoveLayoutItem( layoutManager );
		}

		internal void RemoveLayoutItem( LayoutManagerBase layoutManager )
		{
			// There can be multiple layout items for this tile per layout manager.
			//
			for ( int i = layoutManager.LayoutItems.Count - 1; i >= 0; i-- )
			{
				TileLayoutItem layoutItem = layoutManager.LayoutItems[i] as TileLayoutItem;

				if ( null != layoutItem && layoutItem.Tile == this )
					layoutManager.LayoutItems.Remove( layoutItem );
			}
		}
		#endregion //RemoveLayoutItem

		#region ResetPosition
		internal void ResetPosition( )
		{
			this.InternalSetPositionInNormalMode( DefaultPositionInNormalMode );
		}
		#endregion //ResetPosition
		
		#region ResetPreventSyncOfControl
		internal void ResetPreventSyncOfControl( )
		{
			this.PreventSyncOfControl = false;
		}
		#endregion //ResetPreventSyncOfControl
		
		#region ResolveDeserializedControl
		internal void ResolveDeserializedControl( List<Control> oldControls )
		{
			// Nothing is matched without a stored name or without a panel.
			if ( string.IsNullOrEmpty( this.deserializaedControlName ) )
				return;
			if ( null == this.Owner )
				return;

			for ( int i = 0; i < oldControls.Count; i++ )
			{
				Control c = oldControls[i];

				if ( c.Name != this.deserializaedControlName )
					continue;

				// Only the first control with the matching name is taken; it is removed from the
				// list so no other tile can claim it.
				this.Control = c;
				oldControls.RemoveAt( i );
				break;
			}
		}
		#endregion //ResolveDeserializedControl

		#region SetStateHelper
		internal bool SetStateHelper( TileState value, UIAction action )
		{
			return this.SetStateHelper( value, "value", true, false, action );
		}
		#endregion

		#region SetStateHelper
		internal bool SetStateHelper( TileState newState, string parameterName, bool shouldAnimate, bool force, UIAction action )
		{
			// Values that are not defined TileState members are rejected before any other check.
			if ( ! Enum.IsDefined( typeof( TileState ), newState ) )
				throw new System.ComponentModel.InvalidEnumArgumentException( parameterName, (int)newState, typeof( TileState ) );

			if ( this.State == newState )
				return false;

			// If the tile is not contained by a tile panel, then just set the 
			// state and return. Tile panel manages moving the tiles to appropriate 
			// positions.
			// 
			if ( null == this.Owner )
			{
				this.state = newState;
				return true;
			}

			// Get the current large mode size.
			//
			int count = this.Owner.MaximumVisibleLargeTilesResolved;

			// A panel allowing no large tiles refuses any promotion, without raising
			// StateChanging.
			if ( 0 == count && TileState.Large == newState )
				return false;

			if ( shouldAnimate && ! this.AnimationsEnabledResolved )
				shouldAnimate = false;

			TileStateChangingEventArgs evt = new TileStateChangingEventArgs( this, newState, action );
			evt.ShouldAnimate = shouldAnimate;
			this.FireEvent( TilePanelEventID.TileStateChanging, evt );

			// force ignores a cancel from this tile's StateChanging handler.
			if ( ! force && evt.Cancel )
				return false;

			if ( ! evt.ShouldAnimate )
				shouldAnimate = false;

			LargeTileCollection largeTiles = this.Owner.LargeTiles;
			TileState prevState = this.State;
			bool animationContextInitiated = false;
			try
			{
				// Wrap the state change in its own begin/end update block.
				//
				this.Owner.BeginUpdate( );

                // This operation initiates its own animation context if one is not started already.
                // 
                animationContextInitiated = !this.Owner.IsAnimationContextOpen;

				switch ( newState )
				{
					case TileState.Normal:
					{
						AnimationType tilePanelAnimationType = AnimationType.TileStateChange;
						// Demoting the last large tile returns the panel to normal mode, so a mode
						// change animation is used.
						if ( largeTiles.Count == 1 )
						{
							tilePanelAnimationType = AnimationType.ModeChange;

							this.Owner.PrepareForModeChange( shouldAnimate );
						}

						if ( shouldAnimate && animationContextInitiated )
							this.Owner.OpenAnimationContext( tilePanelAnimationType );

						this.BeforeChangeToNormalState( largeTiles, tilePanelAnimationType == AnimationType.ModeChange, shouldAnimate );

						this.Owner.LayoutTiles( false, false );

						TileEventGroup eventGroup = new TileEventGroup( );
						
						this.AfterStateChange( eventGroup, prevState, action );

						if ( shouldAnimate )
						{
                            if ( animationContextInitiated )
								this.Owner.CloseAnimationContext( eventGroup );
						}
						else
							eventGroup.FireEvents( );
					}
						break;
					case TileState.Large:
					{
						// Check for large count of zero. If it is zero, then cancel the state change.
						//
						if ( 0 == count )
							return false;

						AnimationType tilePanelAnimationType = AnimationType.TileStateChange;
						// Promoting into an empty large collection puts the panel into large mode.
						if ( largeTiles.Count == 0 )
						{
							tilePanelAnimationType = AnimationType.ModeChange;

							this.Owner.PrepareForModeChange( shouldAnimate );
						}

						if ( shouldAnimate && animationContextInitiated )
							this.Owner.OpenAnimationContext( tilePanelAnimationType );

						// Demote visible large tiles until there is room for this tile.
						//
						List<UltraTile> originalLargeTiles = new List<UltraTile>( largeTiles );
						int i = 0;
						int visibleCount = largeTiles.GetVisibleCount( );
                        List<UltraTile> removedTiles = new List<UltraTile>( );

                        // Visible large tiles are demoted from the front until one slot is free,
                        // e.g. a limit of 2 with 2 visible demotes one.
                        while ( i < visibleCount && count - 1 < visibleCount )
                        {
                            UltraTile tile = largeTiles[i];

							// Tiles that are not visible are skipped.
							// 
							if ( ! tile.VisibleInternal )
							{
								i++;
								continue;
							}

							TileStateChangingEventArgs stateChangingEvent =
								new TileStateChangingEventArgs( tile, TileState.Normal, action );
							stateChangingEvent.ShouldAnimate = shouldAnimate;
							tile.FireEvent( TilePanelEventID.TileStateChanging, stateChangingEvent );

							if ( stateChangingEvent.Cancel )
							{
								i++;

								// A cancelled demotion skips to the next tile; only when the last
								// candidate refuses is the whole change undone or forced.
								if ( i != visibleCount )
									continue;

								// If the force flag is not set then restore the large tiles
								// and leave things unchanged.
								// 
								if ( ! force )
								{
									// The collection is rebuilt from the snapshot so earlier
									// demotions in this loop are undone.
									for ( int i2 = largeTiles.Count - 1; i2 >= 0; i2 -- )
										largeTiles.InternalRemoveAt( i2 );
									for ( int i2 = 0; i2 < originalLargeTiles.Count; i2 ++ )
										largeTiles.InternalInsert( i2, originalLargeTiles[i2] );                                

									if ( shouldAnimate && animationContextInitiated )
										this.Owner.CloseAnimationContext( null );
								
									return false;
								}

								// The force flag is set, so the state change of the last
								// tile goes ahead regardless.
								//
								i--;
							}

							if ( ! stateChangingEvent.ShouldAnimate )
								shouldAnimate = false;
						
							if ( shouldAnimate )
								tile.PrepareTileForStateChangeAnimation( );

							removedTiles.Add( tile );
							// Removing at i shifts the next tile into slot i, so i is not
							// advanced.
							largeTiles.InternalRemoveAt( i );
							visibleCount--;
						}

						if ( shouldAnimate && tilePanelAnimationType == AnimationType.TileStateChange )
							this.PrepareTileForStateChangeAnimation( );

						// The promoted tile always goes to the end of the large collection.
						largeTiles.InternalInsert( largeTiles.Count, this );

						// Reparent the tiles moved out of large state into the normal tile
						// container prior to reparenting this tile since we want this tile
						// to come out above the demoted tiles.
						// 
						if ( ! shouldAnimate )
						{
							Control largeContainer = this.ParentTileContainer;
							this.Parent = largeContainer;

							for ( int j = 0; j < removedTiles.Count; j++ )
							{
								UltraTile tile = removedTiles[j];
								tile.Parent = tile.ParentTileContainer;
							}
						}

						// Explicitly call layout tiles.
						//
						this.Owner.LayoutTiles( false, false );

						TileEventGroup eventGroup = new TileEventGroup( );
				
						// Fire the event for this tile...
						//
						this.AfterStateChange( eventGroup, prevState, action );						

						// ... then fire events for the removed tiles.
						//
						for ( int j = 0; j < removedTiles.Count; j++ )
						{
							UltraTile tile = removedTiles[j];

							tile.AfterStateChange( eventGroup, TileState.Large, action );
						}

						if ( shouldAnimate )
                        {
                            if ( animationContextInitiated )
								this.Owner.CloseAnimationContext( eventGroup );
						}
						else
							eventGroup.FireEvents( );
					}
						break;
					default:
						Debug.Assert( false, "Unknown new state: " + newState );
						return false;
				}

				this.NotifyPropChange( TilePanelPropertyIds.State );

				return true;
			}
			finally
			{
				// EndUpdate runs on every exit, including the early returns inside the switch.
				this.Owner.EndUpdate( );
			}
        }
        #endregion //SetStateHelper
        #region SetStateInternal
        /// <summary>
        /// This sets the tile's State property. It doesn't move tile's around or change
        /// their UIElement's styles.
        /// 
        /// This is used when synchronizing the design host's UltraTilesCollection
        /// with our tiles.
        /// </summary>
        /// <param name="value"></param>
        internal void SetStateInternal( TileState value )
		{
			if ( this.state == value )
				return;

			// Need to fire the IComponentChangeService events if we're in
			// designer
			//			
			IComponentChangeService componentChangeService =
				(IComponentChangeService)this.GetService( typeof( IComponentChangeService ) );

			PropertyDescriptor member = TypeDescriptor.GetProperties( this )[ "State" ];
			if ( componentChangeService != null )
			{
				componentChangeService.OnComponentChanging( this, member );
			}

			// The layout item leaves the old state's manager before the state changes and joins
			// the new one after.
			this.RemoveLayoutItem( );

			TileState oldVal = this.state;

			// Change value
			//			
			this.state = value;

			this.AddLayoutItem( );

			// Fire the changed event for the designer
			//
			if ( componentChangeService != null )
			{
				// Fire the ComponentChanged designer event
				//				
				componentChangeService.OnComponentChanged( this, member, oldVal, this.state );
			}

			this.NotifyPropChange( TilePanelPropertyIds.State );
		}
		#endregion //SetStateInternal

		#region ShowToolTip
		internal void ShowToolTip( UIElement element, string toolTipText, bool showAlways )
		{
			if ( element == null )
				throw new ArgumentNullException( Shared.SR.GetString( "LE_V2_Exception_49" ) );

			// The null test is redundant after the throw above; element is never null here.
			this.ShowToolTip( element != null ? element.Control : null,
				toolTipText, showAlways );
		}

		internal void ShowToolTip( Control control, string toolTipText, bool showAlways )
		{
			if ( this.DesignMode )
				return;

			if ( null == control )
				return;

			this.HideToolTip( );

			// The old tooltip is always hidden first, so empty text just removes it.
			if ( toolTipText == null || toolTipText.Length == 0 )
				return;

			if ( showAlways )
			{
				var uiPermission = new System.Security.Permissions.UIPermission( System.Security.Permissions.UIPermissionWindow.AllWindows );

				try
				{
					if ( Infragistics.Win.Utilities.CanAssert )
						uiPermission.Assert( );

					// if there is no active form, don't show a floating tooltip since
					// they may get very confused
					//
					if ( null == Form.ActiveForm )
						return;

					CodeAccessPermission.RevertAssert( );
				}
				catch ( SecurityException )
				{
				}
			}

			if ( null == this.tooltip )
				this.tooltip = new Infragistics.Win.ToolTip( control, this.ComponentRole );

			tooltip.ToolTipText = toolTipText;
			this.tooltip.Show( );
			// Re-setting the cursor to its own position makes the new tooltip track it.
			UltraTile.ResetCursorPosition( );
		}
		#endregion // ShowToolTip

		#region SyncBackColor
		internal void SyncBackColor( )
		{
			// When the back color is set to a translucent color or the alpha blend mode
			// is set to have transparency, we do not want to set the BackColor of the
			// control to a translucent color, so the resolved back color of the tile's
			// element is used instead.
			//
			AppearanceData appData = new AppearanceData( );

			// We only need BackColor, AlphaLevel, and BackColorAlpha. However because of the optimizations
			// done in Control, we need to supply all the sames properties as Control.PropertyChange does.
			// 
			AppearancePropFlags propFlags = AppearancePropFlags.BackColor |
				AppearancePropFlags.AlphaLevel | AppearancePropFlags.BackColorAlpha | 
				AppearancePropFlags.BackColor2 | AppearancePropFlags.BackGradientStyle;

			this.SettingsResolved.ResolveAppearance( ref appData, ref propFlags, false );

			Color bc = Infragistics.Win.Utilities.ResolveControlBackColor( ref appData, this.backColorInternal );

			// If the back color is empty, then set it to the control back color.
			// Otherwise when it's empty, we end up rendering the tile without the
			// element.
			//
			if ( bc.IsEmpty )
				bc = System.Drawing.SystemColors.Control;

			base.BackColor = bc;
		}
		#endregion //SyncBackColor

		#region SyncTileRegion
		internal void SyncTileRegion( )
		{
			UIElementBorderStyle borderStyle = this.SettingsResolved.BorderStyle;

			// Rounded borders need a clipping region sized to the client area; other styles clear
			// it.
			if ( DrawUtility.IsRoundedBorderStyle( borderStyle ) )
			{
				this.Region = DrawUtility.CreateBorderRegion( this.ClientRectangle, borderStyle );
			}
			else
				this.Region = null;
        }
        #endregion //SyncTileRegion
        #endregion //Protected and Internal Methods

        #region Private Methods
        #region AutoScrollDuringDrag
        private void AutoScrollDuringDrag( Point currentScreenLocation )
		{
			TileContainerPanel tileContainer = this.ParentTileContainer;
			if ( null == tileContainer )
				return;

			// First compute the outside rectangle of the container and see if
			// current screen location is outside the tile container. If if it
			// is then we have to initiate auto-scrolling.
			//
			Rectangle outerRect = tileContainer.RectangleToScreen( tileContainer.ClientRectangle );
						
			// See how far outside the scroll area we are.
			// 
			Point dist = Point.Empty;
			if ( currentScreenLocation.X < outerRect.Left )
				dist.X = currentScreenLocation.X - outerRect.Left;
			else if ( outerRect.Right < currentScreenLocation.X )
				dist.X = currentScreenLocation.X - outerRect.Right;

			if ( currentScreenLocation.Y < outerRect.Top )
				dist.Y = currentScreenLocation.Y - outerRect.Top;
			else if ( outerRect.Bottom < currentScreenLocation.Y )
				dist.Y = currentScreenLocation.Y - outerRect.Bottom;
			
			if ( ! dist.IsEmpty )
			{
				// Scrolling speeds up with distance: 1 step beyond the edge plus 1 per 30 pixels,
				// e.g. 65 pixels out gives 65/30+1 = 3.
				int divisor = 30;
				int scrollAmount = dist.X / divisor;
				int scrollAmountY = dist.Y / divisor;

				if ( dist.X != 0 )
					scrollAmount += Math.Sign( dist.X );
				
				if ( dist.Y != 0 )
					scrollAmountY += Math.Sign( dist.Y );

				int curHorzScroll = tileContainer.HorizontalScrollValue;
				int curVertScroll = tileContainer.VerticalScrollValue;

				// Use the dynamicly computed horizontal and vertical maximum scroll
				// value.
				//
				int maxHorzScroll 
					= tileContainer.MaximumHorizontalScrollValueDuringTileDrag;
				int maxVertScroll 
					= tileContainer.MaximumVerticalScrollValueDuringTileDrag;

				Debug.Assert( 0 <= curHorzScroll && 0 <= curVertScroll );

				int horzScroll = 0;
				if ( tileContainer.IsHorizontalScrollbarVisible )
				{
					// In right-to-left layout horizontal scrolling runs the other way.
					if ( RightToLeft.Yes == this.RightToLeft )
						scrollAmount *= -1;

					// Ensure that the value is less than the max and greater than the min.
					//
					horzScroll = Math.Max( 0, Math.Min( curHorzScroll + scrollAmount, maxHorzScroll ) );
					tileContainer.HorizontalScrollValue = horzScroll;
				}

				int vertScroll = 0;
				if ( tileContainer.IsVerticalScrollbarVisible )
				{
					// Scroll values are clamped between 0 and the drag-time maximum.
					vertScroll = Math.Max( 0, Math.Min( curVertScroll + scrollAmountY, maxVertScroll ) );			
					tileContainer.VerticalScrollValue = vertScroll;
				}

				// Now adjust the scroll location of the container
				//
				Point aspl = tileContainer.AutoScrollPosition;
				
				Point curPos = new Point( horzScroll, vertScroll );

				if ( RightToLeft.Yes == this.RightToLeft
					&& tileContainer.IsHorizontalScrollbarVisible )
				{
					// In right-to-left layout the scroll value is mirrored against the maximum
					// before it becomes an auto-scroll position.
					curPos.X = maxHorzScroll - curPos.X;
				}
				
				// AutoScrollPosition reads back as negative, so it is negated before comparing.
				if ( curPos.X != -aspl.X || curPos.Y != -aspl.Y )
				{
					tileContainer.AutoScrollPosition = curPos;

					// When we scroll, we have to offset the coordinates of everything in the UltraTilePanel
					// by how much we scrolled.
					//
					Point offset = new Point( -( curPos.X + aspl.X ), -( curPos.Y + aspl.Y ) );
					
					this.Owner.OffsetCoordinates( offset );
					
					this.Owner.DirtyControlElement( false );
					this.Owner.Update( );
				}
			}
        }
        #endregion //AutoScrollDuringDrag
		
		#region CacheCaptionFormatted
		private void CacheCaptionFormatted( string captionValue )
		{
			// A set caption is parsed as formatted text when it looks like it; Text fallback is
			// always parsed as raw.
			if ( null != captionValue )
				this.CaptionFormatted =  TilePanelUtilities.ParseFormattedText( captionValue, ParsedFormattedTextValue.ValueType.AutoDetect, true );
			else
				// Not there, then use the text property of the control
				//
				this.CaptionFormatted = TilePanelUtilities.ParseFormattedText( this.Text, ParsedFormattedTextValue.ValueType.Raw, true );
		}
		#endregion //CacheCaptionFormatted

		#region DragMouseMove
		private void DragMouseMove( System.Windows.Forms.MouseEventArgs e )
		{
			// Screen coordinates keep the drag delta correct while the container scrolls under the
			// cursor.
			Point dragLocation = PointToScreen(e.Location);
			try
			{
				// The location of the mouse delta since we started dragging
				Point delta = new Point(
					dragLocation.X - this.startDragMouseScreenLocation.X,
					dragLocation.Y - this.startDragMouseScreenLocation.Y
					);

				// Current top-left position of the control tile.
				this.Location = new Point(
					this.startDragTileLocation.X + delta.X,
					this.startDragTileLocation.Y + delta.Y
					);
		
				// Calculate logical position
				//
				System.Drawing.Point screenPos = dragLocation;
				System.Drawing.Point parentPos = this.owner.PointToClient( screenPos );
				
				UltraTile toTile = this.Owner.TileFromPointInNormalMode( parentPos );

				Point logicalPosition;
				Owner.GetLogicalPositionInNormalMode( parentPos, out logicalPosition );

				// If the drag over this position was rejected, don't do anything.
				//
				if ( this.draggedOverPositionWhichPreventedDrop == logicalPosition )
					return;

				// If the position is invalid, then don't do anything.
				//
				if ( logicalPosition.X < 0 || logicalPosition.Y < 0 )
					return;

				// If the position has not changed, don't do anything.
				//
				if ( logicalPosition == this.PositionInNormalMode )
					return;
				
				{
					// Fire the tiledragoverposition event
					//
					TileDragOverPositionEventArgs dragOverPositionArgs = 
						new TileDragOverPositionEventArgs( this, logicalPosition, toTile, UIAction.MouseDrag );
							
					this.FireEvent( TilePanelEventID.TileDragOverPosition, dragOverPositionArgs );

					if ( !dragOverPositionArgs.AllowDrop )
					{
						// Store the rejected position to prevent firing the DragOverPosition
						// event on every MouseMove event.
						//
						this.draggedOverPositionWhichPreventedDrop = logicalPosition;
						return;
					}

					if ( null != toTile )
					{
						// Move the other tile out of the way
						//
						TileMovingEventArgs movingArgs =
							new TileMovingEventArgs( toTile, this.PositionInNormalMode, UIAction.MouseDrag );

						toTile.FireEvent( TilePanelEventID.TileMoving, movingArgs );

						if ( movingArgs.Cancel )
						{
							this.draggedOverPositionWhichPreventedDrop = logicalPosition;
							return;
						}

						// A tile still animating is stopped so the swap starts from its settled
						// place.
						if ( toTile.IsAnimating( ) )
							this.Owner.StopAnimatingTile( toTile );

						// Perform the swap
						//
						UltraTile.SwapTiles( this, toTile );                        

                        bool shouldAnimate = movingArgs.ShouldAnimate;
                        if (shouldAnimate && !this.AnimationsEnabledResolved)
                            shouldAnimate = false;

                        if (shouldAnimate)
                            owner.OpenAnimationContext(AnimationType.TileReposition);

                        owner.LayoutTiles(true, true);

                        TileEventGroup eventGroup = new TileEventGroup();

                        // After the swap, this tile's position is the target tile's old position.
                        TileMovedEventArgs movedEvent =
                            new TileMovedEventArgs( toTile, this.PositionInNormalMode, UIAction.MouseDrag );
                        eventGroup.AddEvent(toTile, TilePanelEventID.TileMoved, movedEvent);

                        if (shouldAnimate)
                            this.Owner.CloseAnimationContext(eventGroup);
                        else
                            eventGroup.FireEvents();
					}
					else
					{
						// Move from one logical position to another
						//
						this.InvalidateParent( this.Owner.GetTileBoundsFromPositionInNormalMode( this.PositionInNormalMode ) );
						this.InternalSetPositionInNormalMode( logicalPosition );
						this.InvalidateParent( this.Owner.GetTileBoundsFromPositionInNormalMode( this.PositionInNormalMode ) );

						owner.LayoutTiles( true, true );
					}

					// Reset the rejected position
					// 
                    this.draggedOverPositionWhichPreventedDrop = new Point(-1, -1);
				}
			}
			finally
			{
			    // Auto-scroll runs on every drag move, including those that return early.
			    this.AutoScrollDuringDrag(dragLocation);
			}
		}
		#endregion //DragMouseMove

		#region EndDrag
		private void EndDrag()
        {
			TileContainerPanel tileContainer = this.ParentTileContainer;
			if ( null != tileContainer )
				tileContainer.OnTileDragEnd( );

            // Cleared before the drop layout so this tile is laid out as a settled tile again.
            this.isDragging = false;

            TileEventGroup eventGroup = new TileEventGroup();

            // Fire Drop event
            //
            TileDroppedEventArgs dropArgs = new TileDroppedEventArgs(this, this.dragOldPosition, UIAction.MouseUp);
            eventGroup.AddEvent(this, TilePanelEventID.TileDropped, dropArgs);
            owner.LayoutTiles(dropArgs.ShouldAnimate, AnimationType.TileDropped, eventGroup);
			
			// Clear the dragged tile's old position since we are done 
			// dragging it.
			//
			this.dragOldPosition = new Point( -1, -1 );

			// Also clear the position that cancelled the dropping of the tile.
			//
            this.draggedOverPositionWhichPreventedDrop = new Point(-1, -1);
                                    
        }
        #endregion //EndDrag
		
		#region GetInvalidateBounds
		private Rectangle GetInvalidateBounds( )
		{
			Rectangle r = this.Bounds;

			if ( this.SettingsResolved.ShowTileShadow )
			{
				// The shadow extends 4 pixels right and down, e.g. a 100x50 tile invalidates
				// 104x54.
				r.Width  += 4;
				r.Height += 4;
			}

			return r;
		}
		#endregion //GetInvalidateBounds

		#region InitializeDragOperation
		private void InitializeDragOperation(Point mouseLocation)
        {
			if ( this.AllowMovingResolved == false )
				return;

            if (this.IsOverDraggableArea(mouseLocation) == false)
                return;

			// We can only drag tiles in normal mode.
			//
			if ( null == this.Owner || this.Owner.IsInLargeMode )
				return;

			// Prevent the dragging if 1x1 normal mode dimensions.
			//
			if ( this.Owner.NormalModeDimensions == new Size( 1, 1 ) )
				return;

            this.isDragPending = true;
            this.lastMouseDownLocation = mouseLocation;
        }
        #endregion //InitializeDragOperation

		#region InvalidateParent
		private void InvalidateParent( Rectangle bounds )
		{
			if ( null == this.Owner )
				return;

			TileContainerPanel parent = this.ParentTileContainer;

			if ( null == parent )
				return;

			// Since tiles are children of tile container, if we are a child of the tile container
			// then invalidate it.
			//
			if ( parent.Controls.Contains( this ) )
			{				
				parent.Invalidate( bounds );
				return;				
			}

			if ( ! this.Owner.Controls.Contains( this ) )
				return;

			// If we're in a mode change operation, then just invalidate the tile panel directly.
			// 
			if ( this.Owner.IsInModeChangeOperation )
			{
				// During a mode change tiles sit in the panel itself, so the panel is invalidated
				// directly.
				this.Owner.Invalidate( bounds );
				return;
			}

			if ( this.Owner.IsHandleCreated )
			{
				// Bounds are converted through screen space into each container's client space,
				// since the tile may overlap either.
				Rectangle parentBounds = this.Owner.RectangleToScreen( bounds );

				// Invalidate both tile containers.
				// 
				this.Owner.TileContainerNormal.Invalidate( this.Owner.TileContainerNormal.RectangleToClient( parentBounds ) );
				this.Owner.TileContainerLarge.Invalidate( this.Owner.TileContainerLarge.RectangleToClient( parentBounds ) );
			}
		}
        #endregion //InvalidateParent

        #region ResetCursorPosition
        private static void ResetCursorPosition()
        {
			Utilities.SetCursorPosition( Cursor.Position );
		}
		#endregion // ResetCursorPosition

		#region StartDrag
        private void StartDrag(Point dragStartLocation)
        {
            if (this.Owner == null)
                return;

			// We can only drag tiles in normal mode.
			//
			if ( this.Owner.IsInLargeMode )
				return;

			// Notify the tile container panel of when the tile begins being dragged.
			// 
			TileContainerPanel tileContainer = this.ParentTileContainer;
			if ( null != tileContainer )
				tileContainer.OnTileDragBegin( );

			// Fire the dragging event
			//
			TileDraggingEventArgs draggingEvent = new TileDraggingEventArgs( this, UIAction.MouseDrag );
			this.FireEvent( TilePanelEventID.TileDragging, draggingEvent );
			// A cancelled Dragging leaves the container in drag-begin state and isDragging false.
			if ( draggingEvent.Cancel )
				return;

			// The dragged tile is raised above the others so it paints over them.
			this.BringToFront( );

			// Store the current position incase the event is canceled
			//
			this.dragOldPosition = this.PositionInNormalMode;

			this.isDragging = true;

			// Use screen coordinates so the scrolling is taken into account.
			//                      
			this.startDragMouseScreenLocation = this.PointToScreen( dragStartLocation );
			
			this.startDragTileLocation = this.Location;

			// Layout is rerun now that isDragging is set, so the dragged tile is treated as being
			// dragged.
			owner.LayoutTiles();

			// Fire the dragged event
			//
			TileDraggedEventArgs draggedEvent = new TileDraggedEventArgs( this, UIAction.MouseDrag );
			this.FireEvent( TilePanelEventID.TileDragged, draggedEvent );
		}
		#endregion //StartDrag

		#region SwapTiles
		private static void SwapTiles( UltraTile tile1, UltraTile tile2 )
        {
            Point tile1Pos = tile1.PositionInNormalMode;
            Point tile2Pos = tile2.PositionInNormalMode;

            // Only the positions are exchanged; each change goes through the designer notification
            // path.
            UltraTile.SwapValues(ref tile1Pos, ref tile2Pos);

            tile1.InternalSetPositionInNormalMode(tile1Pos);
            tile2.InternalSetPositionInNormalMode(tile2Pos);
        }
        #endregion //SwapTiles

        #region SwapValues
        private static void SwapValues(ref Point value1, ref Point value2)
        {
            Point temp = value1;
            value1 = value2;
            value2 = temp;
        }
        #endregion //SwapValues

        #region UnhookControl
        private void UnhookControl(Control oldControl)
        {
            if (oldControl == null)
                return;

            if (!this.Controls.Contains(oldControl))
                return;

            // At design time, reparent to the tile panel's parent if there is one.
            // 
			if ( this.DesignMode )
            {
				Control newParent = this.ParentTileContainer;
				if ( null != this.Owner )
				{
					Control tilePanelParent = Infragistics.Win.Utilities.GetParent( this.Owner );
					if ( null != tilePanelParent )
						newParent = tilePanelParent;
				}
				oldControl.Parent = newParent;
            }
            else
            {
                // At run time the released control is left without a parent.
                oldControl.Parent = null;
            }
        }
        #endregion //UnhookControl
		#endregion // Private Methods

		#endregion // Methods
	}
}
