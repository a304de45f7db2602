namespace Infragistics.Win.Misc
{
	using System.Drawing;
	using Infragistics.Shared;
	using System.Drawing.Imaging;
	using System.Windows.Forms;

	/// <summary>
	/// Represents the button in an <see cref="UltraTile"/> header.
	/// </summary>
	public class TileHeaderButtonUIElement : ButtonUIElementBase
	{
		#region Constants

		/// <summary>
		/// Glyph colour the cached button bitmaps are drawn in. PositionChildElements remaps this
		/// colour to the resolved fore colour, so it has to match the colour actually used in those
		/// bitmaps or the remap does nothing.
		/// </summary>
		private static readonly Color ImageForeColor = Color.FromArgb( 0x66, 0x66, 0x66 );

		#endregion // Constants

		#region Member Variables

		/// <summary>
		/// Set once by the constructor and again by Initialize, because a header reuses an existing
		/// button element for whichever button type it is positioning next.
		/// </summary>
		private TileHeaderButtonType headerButtonType;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="TileHeaderButtonUIElement"/>
		/// </summary>
		/// <param name="parent">The parent element</param>
		/// <param name="headerButtonType">The type of this button.</param>
		public TileHeaderButtonUIElement( UIElement parent, TileHeaderButtonType headerButtonType )
			: base( parent )
		{
			this.Initialize( headerButtonType );
		}

		#endregion // Constructor

		#region Base Class Overrides

		#region ButtonClick

		/// <summary>
		/// Performs the action when this button is clicked.
		/// </summary>
		/// <returns>True if the parent area needs to displayed.</returns>
		protected override bool ButtonClick()
		{
			// The tile comes from the element context and can be null while the element is
			// detached. The click is then swallowed, but true is still returned so the area gets
			// redrawn.
			UltraTile tile = this.Tile;

			if ( tile != null )
				tile.ProcessHeaderButtonClick( this.HeaderButtonType, UIActionNotification.UIAction.MouseClick );

			return true;
		}

		#endregion // ButtonClick

		#region ButtonStyle

		/// <summary>
		/// Gets the button style.
		/// </summary>
		public override UIElementButtonStyle ButtonStyle
		{
			get
			{
				return UIElementButtonStyle.Borderless;
			}
		}

		#endregion // ButtonStyle

		#region DefaultBackColor

		/// <summary>
		/// Returns the default background color which is <see cref="Color.Transparent"/>.
		/// </summary>
		protected override Color DefaultBackColor
		{
			get { return Color.Transparent; }
		}

		#endregion DefaultBackColor

		#region DefaultForeColor

		/// <summary>
		/// Returns the default foreground color, which is <see cref="ImageForeColor"/>.
		/// </summary>
		protected override Color DefaultForeColor
		{
			get
			{
				UltraTile tile = this.Tile;

				if ( tile != null )
				{
					// The ForeColor flag is cleared once the header appearance has supplied a
					// value. A flag still set afterwards means no fore colour was resolved, so the
					// fixed default is used.
					var appData = new AppearanceData();

					AppearancePropFlags flags = AppearancePropFlags.ForeColor;
					tile.SettingsResolved.ResolveHeaderAppearance( ref appData, ref flags );

					if ( flags == AppearancePropFlags.None )
						return appData.ForeColor;
				}

				return ImageForeColor;
			}
		}

		#endregion // DefaultForeColor

		#region IsButtonStyleMouseActive

		/// <summary>
		/// Returns true as the element needs to be shown even if not hottracked or selected.
		/// </summary>
		protected override bool IsButtonStyleMouseActive
		{
			get { return true; }
		}

		#endregion // IsButtonStyleMouseActive

		#region InitAppearance

		/// <summary>
		/// Initializes the appearance used by this UIElement.
		/// </summary>
		/// <param name="appearance">The structure containing the appearance properties.</param>
		/// <param name="requestedProps">The properties that still need to be initialized.</param>
		protected override void InitAppearance(
			ref AppearanceData			appearance, 
			ref AppearancePropFlags		requestedProps )
		{
			// Without a tile nothing is resolved here, and the base class is not called either, so
			// requestedProps comes back unchanged.
			UltraTile tile = this.Tile;

			if ( tile == null )
				return;

			bool isHotTracked = this.IsHotTracked;
			UltraTileSettingsResolved settings = tile.SettingsResolved;

			switch ( this.HeaderButtonType )
			{
				case TileHeaderButtonType.Close:
					settings.ResolveCloseButtonAppearance( ref appearance, ref requestedProps, isHotTracked );
					break;
				case TileHeaderButtonType.StateChange:
					// A tile state other than Normal or Large resolves no state-change button
					// appearance and falls through to the base defaults.
					switch ( tile.State )
					{
						case TileState.Normal:
							settings.ResolveStateChangeButtonNormalAppearance( ref appearance, ref requestedProps, isHotTracked );
							break;
						case TileState.Large:
							settings.ResolveStateChangeButtonLargeAppearance( ref appearance, ref requestedProps, isHotTracked );
							break;
					}
					break;
			}

			// resolve the other properties
			base.InitAppearance( ref appearance, ref requestedProps );
		}

		#endregion // InitAppearance

		#region OnMouseHover

		/// <summary>
		/// Processes the <see cref="ButtonUIElementBase.MouseHover"/> event when the mouse is hovered over this element.
		/// </summary>
		protected internal override void OnMouseHover()
		{
			UltraTile tile = this.Tile;

			if ( tile != null )
				tile.ShowToolTip( this, this.ToolTipText, true );
		}

		#endregion // OnMouseHover

		#region OnMouseLeave

		/// <summary>
		/// Processes the <see cref="UIElement.MouseLeave"/> event when the mouse leaves this element.
		/// </summary>
		protected internal override void OnMouseLeave()
		{
			UltraTile tile = this.Tile;

			if ( tile != null )
				tile.HideToolTip();

			base.OnMouseLeave();
		}

		#endregion // OnMouseLeave

		#region PositionChildElements

		/// <summary>
		/// Positions the child elements.
		/// </summary>
		protected override void PositionChildElements()
		{
			// get the list of old child elements
			UIElementsCollection oldElements = this.childElementsCollection;

			// We must set this to null first so the ChildElements property will
			// create a new collection.
			this.childElementsCollection = null;

			// The old children were already detached above, so returning early here leaves the
			// button with no image child.
			UltraTile tile = this.Tile;

			if ( tile == null )
				return;

			Color foreColor;

			// Get the image which is positioned within the border
			var image = this.GetImage( tile, out foreColor );

			if ( image == null )
				return;

			// get/create an ImageUIElement where
			ImageUIElement imageElement = (ImageUIElement)UIElement.ExtractExistingElement( oldElements, typeof( ImageUIElement ), true );
			
			if ( imageElement == null )
				imageElement = new ImageUIElement( this, image );
			else
				imageElement.Image = image;

			// An empty resolved fore colour cannot serve as a remap target, so the glyph falls
			// back to black.
			if ( foreColor.IsEmpty )
				foreColor = Color.Black;

			// The glyph is recoloured rather than redrawn. Every pixel of ImageForeColor in the
			// image is mapped to the resolved fore colour.
			var colorMaps = new ColorMap[] { CreateColorMap( ImageForeColor, foreColor ) };
			
			imageElement.CenterImage	= true;
            imageElement.ColorMaps      = colorMaps;

			imageElement.Rect = this.RectInsideBorders;

			// add the image element to our child collection
			this.ChildElements.Add( imageElement );
		}

		#endregion // PositionChildElements

		#region UIRole
		/// <summary>
		/// Returns the role associated with the element.
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				UltraTile tile = this.Tile;
				if (tile == null)
					return null;

				// A tile that has not been added to a panel takes its role from the tile itself.
				UltraControlBase parent = tile.Owner ?? (UltraControlBase)tile;

				StyleUtils.Role role = UltraTilePanel.GetTileHeaderButtonRole(
					this.HeaderButtonType, tile.State );

				return StyleUtils.GetRole( parent, role );
			}
		} 
		#endregion //UIRole	
    
		#region WantsMouseHoverNotification

		/// <summary>
		/// Indicates whether the <see cref="TileHeaderButtonUIElement"/> wants to receive <see cref="MouseHover"/> notifications from its parent.
		/// </summary>
		protected override bool WantsMouseHoverNotification
		{
			get { return true; }
		}

		#endregion // WantsMouseHoverNotification

		#endregion // Base Class Overrides

        #region Methods
        #region CreateColorMap

        private static ColorMap CreateColorMap( Color oldColor, Color newColor )
        {
            var colorMap = new ColorMap();
            colorMap.OldColor = oldColor;
            colorMap.NewColor = newColor;
            return colorMap;
        } 
        #endregion // CreateColorMap

		#region GetImage

		/// <summary>
		/// A user-supplied appearance image wins over the built-in ones. The cached bitmaps are
		/// used only when the resolved appearance carries no image.
		/// </summary>
		private Image GetImage( UltraTile tile, out Color foreColor )
		{
			AppearanceData appearance = new AppearanceData();
			AppearancePropFlags requestedProps = AppearancePropFlags.BackColor | 
				AppearancePropFlags.ForeColor | 
				AppearancePropFlags.Image |
				AppearancePropFlags.ImageBackground |
				AppearancePropFlags.BackColor2;

			this.InitAppearance( ref appearance, ref requestedProps );

            foreColor = appearance.ForeColor;

			Image image = appearance.GetImage( tile.ImageList );

			if ( image != null )
				return image;

			// When the appearance already gives a hot-tracked background (colour, gradient, image
			// or background image), the plain glyph is drawn instead of the hot-track bitmap, so
			// the glyph stays visible on that solid background.
			bool isHotTracked = this.IsHotTracked;

			// adjust the hot tracked flag to get a solid background.
			if ( isHotTracked &&
				(
				( appearance.BackColor != Color.Transparent && appearance.BackColor.IsEmpty == false ) ||
				appearance.BackColor2.IsEmpty == false ||
				appearance.GetImage( tile.ImageList ) != null ||
				appearance.ImageBackground != null) )
				isHotTracked = false;

			// Any other button type or tile state leaves image null, and the caller then shows no
			// image.
			switch ( this.HeaderButtonType )
			{
				case TileHeaderButtonType.Close:

					if ( isHotTracked )
						image = tile.GetCachedBitmap( UltraTilePanel.CachedBitmapIndex.CloseHotTrack );
					else
						image = tile.GetCachedBitmap( UltraTilePanel.CachedBitmapIndex.Close );

					break;

				case TileHeaderButtonType.StateChange:
					
					switch ( tile.State )
					{
						case TileState.Normal:

							if ( isHotTracked )
								image = tile.GetCachedBitmap( UltraTilePanel.CachedBitmapIndex.StateChangeNormalHotTrack );
							else
								image = tile.GetCachedBitmap( UltraTilePanel.CachedBitmapIndex.StateChangeNormal );

							break;

						case TileState.Large:

							if ( isHotTracked )
								image = tile.GetCachedBitmap( UltraTilePanel.CachedBitmapIndex.StateChangeLargeHotTrack );
							else
								image = tile.GetCachedBitmap( UltraTilePanel.CachedBitmapIndex.StateChangeLarge );

							break;
					}

					break;
			}

			return image;
		}

		#endregion // GetImage

		#region Initialize

		/// <summary>
		/// Initializes the element.
		/// </summary>
		/// <param name="headerButtonType">The type of this button.</param>
		public void Initialize( TileHeaderButtonType headerButtonType )
		{
			// Called both by the constructor and when an extracted element is reused for a
			// different button type.
			this.headerButtonType = headerButtonType;
		}

		#endregion // Initialize

        #endregion // Methods

        #region Properties

        #region HeaderButtonType

        /// <summary>
		/// Gets a value indicatig what kind of button this is.
		/// </summary>
		public TileHeaderButtonType HeaderButtonType
		{
			get { return this.headerButtonType; }
		}

		#endregion HeaderButtonType

		#region Tile

		internal UltraTile Tile
		{
			get { return (UltraTile)this.GetContext( typeof( UltraTile ) ); }
		}

		#endregion Tile

		#region ToolTipText

		/// <summary>
		/// The tooltip follows the tile state, so the state-change button describes the transition
		/// that is available from the current state.
		/// </summary>
		private string ToolTipText
		{
			get
			{
				UltraTile tile = this.Tile;

				if ( tile == null )
					return null;

				switch ( this.HeaderButtonType )
				{
					case TileHeaderButtonType.Close:
						return SR.GetString( "UltraTileButtonToolTipClose" );

					case TileHeaderButtonType.StateChange:
						switch ( tile.State )
						{
							case TileState.Normal:
								return SR.GetString( "UltraTileButtonToolTipStateChangeNormal" );

							case TileState.Large:
								return SR.GetString( "UltraTileButtonToolTipStateChangeLarge" );
						}
						break;
				}

				return null;
			}
		}

		#endregion ToolTipText

        #endregion // Properties
    }
}
