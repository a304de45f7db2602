namespace Infragistics.Win.Misc
{
	using System.Drawing;
	using System.Windows.Forms;
	using Infragistics.Win;
	using Infragistics.Win.FormattedLinkLabel;

	/// <summary>
	/// Represents the header area below an <see cref="UltraTile"/>.
	/// </summary>
	public class TileHeaderUIElement : UIElement
	{
		#region Constants

		/// <summary>
		/// Base sizes before touch adjustment. Layout code should read the Resolved properties
		/// instead of these constants.
		/// </summary>
		internal const int HeaderButtonHeight = 18;

		private const int HeaderButtonWidth = 32;

		#endregion // Constants

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="TileHeaderUIElement"/>
		/// </summary>
		/// <param name="parent">The parent element.</param>
		public TileHeaderUIElement( UIElement parent )
			: base( parent )
		{
		}

		#endregion // Constructor

		#region Base Class Overridles

		#region InitAppearance

		/// <summary>
		/// Initializes the appearance usede by this element.
		/// </summary>
		/// <param name="appearance">The structure containing the appearance properties.</param>
		/// <param name="requestedProps">The properties that still need to be initialized.</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			UltraTile tile = this.Tile;

			if ( tile != null )
				tile.SettingsResolved.ResolveHeaderAppearance( ref appearance, ref requestedProps );

			base.InitAppearance( ref appearance, ref requestedProps );
		}
    
		#endregion // InitAppearance

		#region OnMouseHover

		/// <summary>
		/// Processes the <see cref="UIElement.MouseHover"/> event when the mouse is hovered over this element.
		/// </summary>
		protected internal override void OnMouseHover()
		{
			// The false argument only searches the current children and does not remove the
			// element, so the caption stays in place.
			TileCaptionUIElement captionElement = (TileCaptionUIElement)UIElement.ExtractExistingElement( this.ChildElements, typeof( TileCaptionUIElement ), false );

			// don't show the tool tip if there is no caption or the caption is fully visible
			if ( captionElement == null || captionElement.IsDataFullyVisible )
				return;

			UltraTile tile = this.Tile;

			if ( tile != null )
				tile.ShowToolTip( this, tile.CaptionFormatted.GetText( true ), true );

			base.OnMouseHover();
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

			UltraTile tile = this.Tile;

			if ( tile == null )
				return;

			Rectangle workRect = this.RectInsideBorders;

			// The image is positioned first because it narrows workRect by reference. The buttons
			// and the caption are then laid out in the space that remains.
			this.PositionImageElement( ref workRect, tile, oldElements );

			bool showCloseButton = tile.SettingsResolved.ShowCloseButton;
			// Both buttons are anchored to the right edge of the same workRect, so they land on
			// top of each other until the state-change button is moved further left below.
			if ( showCloseButton )
				this.PositionHeaderButtonInTopRight( workRect, TileHeaderButtonType.Close, oldElements );

			bool showStateChangeButton = tile.SettingsResolved.ShowStateChangeButton;
			TileHeaderButtonUIElement stateChangeButton;
			if ( showStateChangeButton )
			{
				stateChangeButton = this.PositionHeaderButtonInTopRight( workRect, TileHeaderButtonType.StateChange, oldElements );

				// if the close button has been shown, adjust the location of the state change button.
				if ( showCloseButton )
				{
					Rectangle stateChangeButtonRect = stateChangeButton.Rect;
					// For example, with a width of 32 and a right edge at 200, the close button
					// covers 168 to 200 and the state-change button ends up at 136 to 168.
					stateChangeButtonRect.X = stateChangeButtonRect.X - this.HeaderButtonWidthResolved;
					stateChangeButton.Rect = stateChangeButtonRect;
				}
			}

			int buttonsCount = 0;
			if ( showCloseButton )
				buttonsCount++;
			if ( showStateChangeButton )
				buttonsCount++;

			if ( buttonsCount > 0 )
			{
				// Takes the button strip off the caption width, so two buttons at width 32 remove
				// 64 pixels. The width can drop below zero in a narrow header.
				workRect.Width -= buttonsCount * this.HeaderButtonWidthResolved;
			}

			// A tile without a caption gets no caption element, and OnMouseHover then shows no
			// tooltip.
			ParsedFormattedTextValue caption = this.Tile.CaptionFormatted;
			if ( caption != null )
			{
				TileCaptionUIElement captionElement = (TileCaptionUIElement)UIElement.ExtractExistingElement( oldElements, typeof( TileCaptionUIElement ), true );
				if ( captionElement == null )
					captionElement = new TileCaptionUIElement( this );
				captionElement.Value = caption;
				captionElement.Rect = workRect;

				this.ChildElements.Add( captionElement );
			}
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
				UltraTilePanel parent = tile != null ? tile.Owner : null;

				UltraControlBase control = parent ?? (UltraControlBase)tile;

				return StyleUtils.GetRole( control, StyleUtils.Role.TileHeader );
			}
		} 
		#endregion //UIRole
        
		#region WantsMouseHoverNotification

		/// <summary>
		/// Indicates whether the <see cref="TileHeaderUIElement"/> wants to receive mosue hover notifications from its parent.
		/// </summary>
		protected override bool WantsMouseHoverNotification
		{
			get { return true; }
		}

		#endregion // WantsMouseHoverNotification

		#endregion // Base Class Overridles

        #region Properties

        #region HeaderButtonWidthResolved
        /// <summary>
		/// Gets a value indicating the resolved header button width.
		/// </summary>
		private int HeaderButtonWidthResolved
		{
			get
			{
                return Infragistics.Win.Touch.TouchUtilities.AdjustForTouchMode(this.Control, this.AreTouchMetricsEnabled, HeaderButtonWidth, true, 0);
			}
		}
		#endregion HeaderButtonWidthResolved

		#region HeaderButtonHeightResolved
		/// <summary>
		/// Gets a value indicating the resolved header button height.
		/// </summary>
		internal int HeaderButtonHeightResolved
		{
			get
			{
                return Infragistics.Win.Touch.TouchUtilities.AdjustForTouchMode(this.Control, this.AreTouchMetricsEnabled, HeaderButtonHeight, true, 0);
			}
		}
		#endregion HeaderButtonHeightResolved

		#region Tile

		internal UltraTile Tile
		{
			get { return (UltraTile)this.GetContext( typeof( UltraTile ) ); }
		}

		#endregion Tile

		#endregion // Properties

        #region Methods
        #region PositionHeaderButtonInTopRight

        private TileHeaderButtonUIElement PositionHeaderButtonInTopRight( Rectangle workRect, TileHeaderButtonType headerButtonType, UIElementsCollection oldElements )
		{
			// search for the button with the type we're working with
			TileHeaderButtonUIElement button = (TileHeaderButtonUIElement)UIElement.ExtractExistingElement( oldElements, typeof( TileHeaderButtonUIElement ), true );
			
			if ( button == null )
				button = new TileHeaderButtonUIElement( this, headerButtonType );
			else
				button.Initialize( headerButtonType );

			// determine the rectangle for the button
			Rectangle buttonRect = new Rectangle( workRect.Right - this.HeaderButtonWidthResolved, workRect.Top, this.HeaderButtonWidthResolved, this.HeaderButtonHeightResolved );

			button.Rect = buttonRect;

			this.ChildElements.Add( button );

			return button;
		}

		#endregion PositionHeaderButtonInTopRight

		#region PositionImageElement

		private void PositionImageElement( ref Rectangle workRect, UltraTile tile, UIElementsCollection oldElements )
		{
			AppearanceData appearance = new AppearanceData();
			AppearancePropFlags requestedProps = AppearancePropFlags.ImageHAlign | AppearancePropFlags.ImageVAlign | AppearancePropFlags.Image;

			// get the image to use
			this.InitAppearance( ref appearance, ref requestedProps );

			Image image = appearance.GetImage( tile.ImageList );

			if ( image == null )
				return;

			// try to find an existing ImageUIElement
			ImageUIElement imageElement = (ImageUIElement)UIElement.ExtractExistingElement( oldElements, typeof( ImageUIElement ), true );
			if ( imageElement == null )
				imageElement = new ImageUIElement( this, image );
			else
				imageElement.Image = image;
			
			// intialize rectangle based on actual image size
			Rectangle imageRect = workRect;
			imageRect.Size = image.Size;

			DrawUtility.AdjustHAlign( appearance.ImageHAlign, ref imageRect, workRect );
			DrawUtility.AdjustVAlign( appearance.ImageVAlign, ref imageRect, workRect );

			// prevent the image rect from overlapping the text rect
			if ( appearance.ImageHAlign == HAlign.Default || appearance.ImageHAlign == HAlign.Left )
			{
				workRect.X += imageRect.Width;
				workRect.Width -= imageRect.Width;
			}
			else if ( appearance.ImageHAlign == HAlign.Right )
			{
				workRect.Width -= imageRect.Width;
			}

			imageElement.Rect = imageRect;

			this.ChildElements.Add( imageElement );
		}
    
		#endregion // PositionImageElement
        #endregion // Methods
    }
}
