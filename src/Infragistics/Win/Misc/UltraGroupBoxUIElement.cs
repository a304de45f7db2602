using System;
using Infragistics.Win.AppStyling;
using System.Windows.Forms;
using System.Drawing;
using System.Text;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// UIElement for <see cref="Infragistics.Win.Misc.UltraGroupBox"/>.<br/>
	/// </summary>
	public class UltraGroupBoxUIElement : ControlUIElementBase
	{
		#region Member Variables

		private GroupBoxHeaderUIElement groupBoxHeaderUIElement;
		private GroupBoxContentAreaUIElement groupBoxContentAreaUIElement;
		private System.Drawing.Size captionSize = Size.Empty;

		#endregion Member Variables

		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="groupBoxControl"></param>
		public UltraGroupBoxUIElement( UltraControlBase groupBoxControl )
			: base( groupBoxControl, groupBoxControl )
		{
		}

		#endregion Constructor

		#region Public Methods
		/// <summary>
		/// Invalidates the element and, for an expandable group box, its panel as well.
		/// </summary>
		public override void Invalidate()
		{
			base.Invalidate();

			UltraExpandableGroupBox expandableGroupBox = this.GroupBox as UltraExpandableGroupBox;
			if ( expandableGroupBox != null )
				expandableGroupBox.Panel.Invalidate( );
		}

		#endregion Public Methods

		#region Public Properties

		/// <summary>
		/// Returns the ultra group box control.
		/// </summary>
		public UltraGroupBox GroupBox
		{
			get
			{
				return this.Control as UltraGroupBox;
			}
		}

		#region UIRole

		/// <summary>
		/// Returns <see cref="Infragistics.Win.AppStyling.UIRole.GroupBox"/>.
		/// </summary>
		public override UIRole UIRole
		{
			get
			{
				return StyleUtils.GetMainRole( this.GroupBox );
			}
		}

		#endregion // UIRole

		#endregion Public Properties

		#region Private Methods

		/// <summary>
		/// Called to initialize the appearance for this element.
		/// </summary>
		/// <param name="appearance">AppearanceData structure being built.</param>
		/// <param name="requestedProps">Structure flags indicating which properties still need to be resolved.</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			if ( this.GroupBox != null )
			{
				this.GroupBox.ResolveAppearance( ref appearance, ref requestedProps );
			}

			base.InitAppearance( ref appearance, ref requestedProps );
		}

		/// <summary>
		/// Given the group box and borders, determines the rectangles (in the UIElement hierarchy) for the header and main child element and positions
		/// the related elements as appropriate.
		/// </summary>
		protected override void PositionChildElements()
		{
			// first clear out all children since we're repositioning them all no matter what
			this.ChildElements.Clear( );

			// get reference to relavent objects for quick access
			var groupBox = this.GroupBox;
			// Header and ContentArea create their elements on first access and reuse them after
			// that, so these are the same instances on every layout pass.
			var header = Header;
			var contentArea = ContentArea;

			// If the control is not an UltraGroupBox, nothing is laid out and the child list is
			// left empty.
			if ( groupBox == null || header == null || contentArea == null )
				return;

			// set size and location of content area
			this.ConfigureContentArea( groupBox, contentArea );

			// set the correct size of the header
			this.DetermineHeaderSize( groupBox, contentArea, header );

			// now that we have the header size, update the size and location of the content area
			this.AdjustContentAreaSizeAndLocation( groupBox, contentArea, header );

			// now adjust the location of the header double check that its in the correct corner
			this.AdjustHeaderLocation( groupBox, contentArea, header );


			// add back the new children in correct zorder ( not important here since nothing overlaps )
			this.ChildElements.Add( contentArea );
			// The header is added after the content area so it sits later in the child list.
			this.ChildElements.Add( header );
		}

		internal Size CaptionSize
		{
			// This holds the result of the most recent GetSizeOfCaption call. It is only current
			// after a layout pass or a preferred-size query.
			get { return this.captionSize; }
		}

		internal GroupBoxContentAreaUIElement ContentArea
		{
			get
			{
				if ( this.groupBoxContentAreaUIElement == null )
				{
					this.groupBoxContentAreaUIElement = new GroupBoxContentAreaUIElement( this );
				}

				return this.groupBoxContentAreaUIElement;
			}
		}

		internal GroupBoxHeaderUIElement Header
		{
			get
			{
				if ( this.groupBoxHeaderUIElement == null )
				{
					this.groupBoxHeaderUIElement = new GroupBoxHeaderUIElement( this );
				}

				return this.groupBoxHeaderUIElement;
			}
		}

		/// <summary>
		/// Setups the rect of the given content area element.
		/// </summary>
		/// <param name="groupBox">Associated control</param>
		/// <param name="contentArea">Element to configure</param>
		private void ConfigureContentArea( UltraGroupBox groupBox, GroupBoxContentAreaUIElement contentArea )
		{
			// This starts at the full client rectangle. AdjustContentAreaSizeAndLocation later
			// shrinks it when the header sits outside the border or on it.
			contentArea.Rect = groupBox.ClientRectangle;
		}

		/// <summary>
		/// Returns or sets the image size.
		/// </summary>
		/// <param name="groupBox">UltraGroupBox</param>
		/// <param name="appData">AppearanceData</param>
		/// <returns>size of the image</returns>
		internal Size DetermineImageSize( UltraGroupBox groupBox, ref AppearanceData appData )
		{
			// With no image, the size stays empty and adds nothing to the header's width or
			// height.
			Size imageSize = Size.Empty;

			// Header appearance is resolved before the control appearance, so header values take
			// priority and the control only fills properties the header left unset. The resolved
			// appData is filled in for the caller as well, and it is later reused for font
			// measuring.
			AppearancePropFlags flags = AppearancePropFlags.AllRender;
			groupBox.ResolveHeaderAppearance( ref appData, ref flags );
			groupBox.ResolveAppearance( ref appData, ref flags );

			Image image = appData.GetImage( null );
			if ( image != null )
				imageSize = image.Size;

			return imageSize;
		}

		/// <summary>
		/// Calculates the width and height of the header based on it's bounds and sets the header elements rect property.
		/// </summary>
		/// <param name="groupBox">Parent UltraGroupBox.</param>
		/// <param name="contentArea">ContentArea UIElement.</param>
		/// <param name="header">Header UIElement.</param>
		private void DetermineHeaderSize( UltraGroupBox groupBox, GroupBoxContentAreaUIElement contentArea, GroupBoxHeaderUIElement header )
		{
			AppearanceData appData = new AppearanceData( );

			Size imageSize = this.DetermineImageSize( groupBox, ref appData );

			if ( groupBox.HeaderIsHorizontal )
				this.DetermineHorizontalHeaderSize( groupBox, contentArea, header, imageSize, ref appData );
			else
				this.DetermineVerticalHeaderSize( groupBox, contentArea, header, imageSize, ref appData );
		}

		/// <summary>
		/// Calculates the width and height of the header based on it's bounds for the top and bottom alignments and sets the header elements rect property.
		/// </summary>
		/// <param name="groupBox">Parent UltraGroupBox.</param>
		/// <param name="contentArea">ContentArea UIElement.</param>
		/// <param name="header">Header UIElement.</param>
		/// <param name="imageSize">Size of the image</param>
		/// <param name="appData">Appearance for the caption.</param>
		private void DetermineHorizontalHeaderSize( UltraGroupBox groupBox, GroupBoxContentAreaUIElement contentArea, GroupBoxHeaderUIElement header, Size imageSize, ref AppearanceData appData )
		{
			// start with minimum ( the size of the content area with borders )
			Size headerSize = contentArea.RectInsideBorders.Size;

			bool hasExpansionIndicator = groupBox.HasExpansionIndicator;

			// subtract off the space that is already taken
			int totalNonText = this.GetUnavailableHorizontalHeaderSpace( groupBox, contentArea, header, imageSize, ref appData );
			// Width left for the caption text, used as the wrap bound. For example, a content
			// width of 200 minus 46 pixels of image, padding and indicator leaves 154.
			headerSize.Width -= totalNonText;

			// then get the size of the text and add it
			Size textSize = this.GetSizeOfCaption( groupBox, ref appData, headerSize, false );

			// Calculate the height in this good old fashioned way instead of inflating a rect
			// because the height of the header height might be greater 
			Rectangle rect = new Rectangle( new Point( 0, 0 ), contentArea.RectInsideBorders.Size );

			// make sure height is big enough to hold everything
			rect.Height = Math.Max( imageSize.Height, textSize.Height );

			if ( hasExpansionIndicator )
				rect.Height = Math.Max( rect.Height, groupBox.ExpansionIndicatorSize.Height );

			// To accomodate for the outside header spacing, adjust the width of the element.
			// 
			rect.Width -= groupBox.OutsideHeaderSpacing * 2;

			// If a group box spans the entire content area then do the following.
			if ( groupBox.HeaderSpansEntireContentArea )
				rect.Width -= 2;

			// add a little bit to the height to accomidate for space between border and text
			if ( ( this.GroupBox.Text != null ) && ( this.GroupBox.Text != string.Empty || imageSize != Size.Empty ) )
				rect.Height += 2;

			// Also add top and bottom borders if there are.
			// 
			UIElementBorderWidths borders = header.GetBorderWidths( header.BorderStyle, header.BorderSides );
			// The border thickness is added after the content is measured, so the borders never
			// eat into the space for the caption.
			rect.Height += borders.Top + borders.Bottom;

			header.Rect = rect;
		}

		/// <summary>
		/// Calculates the width and height of the header based on it's bounds for the left and right alignments and sets the header elements rect property.
		/// </summary>
		/// <param name="groupBox">Parent UltraGroupBox.</param>
		/// <param name="contentArea">ContentArea UIElement.</param>
		/// <param name="header">Header UIElement.</param>
		/// <param name="imageSize">Size of the image</param>
		/// <param name="appData">Appearance for the caption.</param>
		private void DetermineVerticalHeaderSize( UltraGroupBox groupBox, GroupBoxContentAreaUIElement contentArea, GroupBoxHeaderUIElement header, Size imageSize, ref AppearanceData appData )
		{
			// start with minimum ( the size of the content area with borders )
			Size headerSize = contentArea.RectInsideBorders.Size;

			bool hasExpansionIndicator = groupBox.HasExpansionIndicator;

			// subtract off the space that is already taken
			int totalNonText = this.GetUnavailableVerticalHeaderSpace( groupBox, contentArea, header, imageSize, ref appData );
			// The vertical version mirrors the horizontal one with width and height swapped. Here
			// the leftover height bounds the text measurement.
			headerSize.Height -= totalNonText;

			// then get the size of the text and add it
			Size textSize = this.GetSizeOfCaption( groupBox, ref appData, headerSize, true );

			// Calculate the width in this good old fashioned way instead of inflating a rect
			// because the width of the header width might be greater 
			Rectangle rect = new Rectangle( new Point( 0, 0 ), contentArea.RectInsideBorders.Size );

			// make sure height is big enough to hold everything
			rect.Width = Math.Max( imageSize.Width, textSize.Width );

			if ( groupBox.HasExpansionIndicator )
				rect.Width = Math.Max( rect.Width, groupBox.ExpansionIndicatorSize.Width );

			// To accomodate for the outside header spacing, adjust the height of the element.
			// 
			rect.Height -= groupBox.OutsideHeaderSpacing * 2;

			// If a group box spans the entire content area then do the following.
			if ( groupBox.HeaderSpansEntireContentArea )
				rect.Height -= 2;

			// add a little bit to the height to accomidate for space between border and text
			if ( !string.IsNullOrEmpty( this.GroupBox.Text ) || imageSize != Size.Empty )
				rect.Width += 2;

			// Also add left and right borders if there are.
			// 
			UIElementBorderWidths borders = header.GetBorderWidths( header.BorderStyle, header.BorderSides );
			rect.Width += borders.Left + borders.Right;

			header.Rect = rect;
		}

		/// <summary>
		/// Determines the size of the caption based on the current appearance.
		/// </summary>
		/// <param name="groupBox">Ultra group box object.</param>
		/// <param name="appData">Current appearance.</param>
		/// <param name="availableSpace">Maximum space available to draw caption.</param>
		/// <param name="textIsVertical">If true, indicates that the text is to be rendered vertically.</param>
		/// <returns>Size of the caption.</returns>
		private Size GetSizeOfCaption( UltraGroupBox groupBox, ref AppearanceData appData, Size availableSpace, bool textIsVertical )
		{
			Font font = null;
			Graphics graphics = DrawUtility.GetCachedGraphics( groupBox );
			StringFormat stringFormat = null;

			try
			{
				// A new font is created only when the appearance carries font data. The finally
				// block disposes it only when it differs from the control's own font, so
				// groupBox.Font is never disposed here.
				font = appData.HasFontData == false ? groupBox.Font : appData.CreateFont( groupBox.Font );

				if ( font == null )
					font = groupBox.Font;

				stringFormat = new StringFormat();

				// Without wrapping, the text is measured on one line. The availableSpace bound is
				// then ignored, because the measurement starts from PointF.Empty.
				if ( !groupBox.WrapText )
					stringFormat.FormatFlags = stringFormat.FormatFlags | StringFormatFlags.NoWrap;

				if ( textIsVertical )
					stringFormat.FormatFlags = stringFormat.FormatFlags | StringFormatFlags.DirectionVertical;

				// With mnemonics on, the text is measured with marker ampersands stripped, so the
				// size matches what is drawn.
				string text = groupBox.UseMnemonic == false ? groupBox.Text : this.CaptionTextWithAmpersandsRemoved;

				if ( groupBox.WrapText )
				{
					// Size.Ceiling rounds up, so a measured 40.2 x 13.1 becomes 41 x 14 and the
					// text never clips.
					this.captionSize = Size.Ceiling( DrawUtility.MeasureString( graphics, text, font, availableSpace, stringFormat, DrawUtility.GetGdiDrawStringFlags( this ) ) );
				}
				else
				{
					this.captionSize = Size.Ceiling( DrawUtility.MeasureString( graphics, text, font, PointF.Empty, stringFormat, DrawUtility.GetGdiDrawStringFlags( this ) ) );

					if ( false == textIsVertical)
					{
						// Two pixels are added along the text direction only for non-wrapped text.
						// An empty caption keeps a zero size.
						if ( this.captionSize.Width > 0 )
							this.captionSize.Width += 2;
					}
					else
					{
						if ( this.captionSize.Height > 0 )
							this.captionSize.Height += 2;
					}
				}
			}
			finally
			{
				// The cached Graphics is always handed back, even when measuring throws.
				DrawUtility.ReleaseCachedGraphics( graphics );

				if ( font != groupBox.Font )
					font.Dispose();

				if ( stringFormat != null )
					stringFormat.Dispose();
			}

			return this.captionSize;
		}

		/// <summary>
		/// Modifies the content areas rect based on the current header size and element alignment.
		/// </summary>
		/// <param name="groupBox">UltraGroupBox associated with this Element.</param>
		/// <param name="contentArea">ContentArea UIElement</param>
		/// <param name="header">Header UIElement</param>
		private void AdjustContentAreaSizeAndLocation( UltraGroupBox groupBox, GroupBoxContentAreaUIElement contentArea, GroupBoxHeaderUIElement header )
		{
			// When the header sits inside the border, the content area keeps the full client
			// rectangle and the header is drawn over it.
			if ( !groupBox.HeaderIsInsideBorder )
			{
				Size sizeDeflation = this.CalculateDeflationSizeForContentArea( groupBox, header.Rect.Size );
				Rectangle contentAreaRect = contentArea.Rect;

				contentAreaRect.Width -= sizeDeflation.Width;
				contentAreaRect.Height -= sizeDeflation.Height;

				// make sure he content area has at least enough area for its border
				int minSize = groupBox.BorderWidth + 1;
				if ( contentAreaRect.Height < minSize )
				{
					sizeDeflation.Height -= ( minSize - contentAreaRect.Height );
					contentAreaRect.Height = minSize;
				}
				else if ( contentAreaRect.Width < minSize )
				{
					//adjust the size deflation to accound for the correction we made because the rect's size wasn't big enough
					sizeDeflation.Width -= ( minSize - contentAreaRect.Width );
					contentAreaRect.Width = minSize;
				}

				// if the header is anchored the the top or left of the control we need to push the content area over so that its starting
				// in the rigth place
				if ( groupBox.HeaderIsOnTop || groupBox.HeaderIsOnLeft )
					contentAreaRect.Offset( sizeDeflation.Width, sizeDeflation.Height );


				// set the new size and location
				contentArea.Rect = contentAreaRect;
			}
		}

		/// <summary>
		/// Resizes the content areas rect by determining how much the header intruds into the content areas space.
		/// </summary>
		/// <param name="groupBox">UltraGroupBox associated with this Element.</param>
		/// <param name="headerSize">Desired size for the header.</param>
		/// <returns>Size of what the content area should be inflated by.</returns>
		private Size CalculateDeflationSizeForContentArea( UltraGroupBox groupBox, Size headerSize )
		{
			Size deflationSize = Size.Empty;

			if ( groupBox.HeaderIsHorizontal )
			{
				// if the header is on the border then the content area only needs to be deflated by hafl the height
				if ( groupBox.HeaderIsOnBorder )
					deflationSize.Height = headerSize.Height / 2;
				else if ( headerSize.Height > 0 )
					deflationSize.Height = headerSize.Height + groupBox.HeaderOutsideBorderOffset;
			}
			else
			{
				if ( groupBox.HeaderIsOnBorder )
					deflationSize.Width = headerSize.Width / 2;
				else if ( headerSize.Width > 0 )
					deflationSize.Width = headerSize.Width + groupBox.HeaderOutsideBorderOffset;
			}

			return deflationSize;
		}

		/// <summary>
		/// Adjusts the location of the header to be over the correct border and in the correct corder.
		/// </summary>
		/// <param name="groupBox">UltraGroupBox associated with this Element.</param>
		/// <param name="contentArea">UIElement that is the intended parent of the Element.</param>
		/// <param name="header">Element to be adjusted.</param>
		private void AdjustHeaderLocation( UltraGroupBox groupBox, GroupBoxContentAreaUIElement contentArea, GroupBoxHeaderUIElement header )
		{
			if ( groupBox.HeaderIsHorizontal )
				this.AdjustHorizontalHeaderLocation( groupBox, contentArea, header );
			else
				this.AdjustVerticalHeaderLocation( groupBox, contentArea, header );

			// The inside-border adjustment runs after the side-specific placement and shifts the
			// rectangle that placement produced.
			if ( groupBox.HeaderIsInsideBorder )
			{
				this.AdjustHeaderLocationWhenInsideBorder( groupBox, contentArea, header );
			}
		}

		/// <summary>
		/// Adjusts the location of the header to be over the header for the Tob and Bottom alignment.
		/// </summary>
		/// <param name="groupBox">UltraGroupBox associated with this Element.</param>
		/// <param name="contentArea">UIElement that is the intended parent of the Element.</param>
		/// <param name="header">Element to be adjusted.</param>
		private void AdjustHorizontalHeaderLocation( UltraGroupBox groupBox, GroupBoxContentAreaUIElement contentArea, GroupBoxHeaderUIElement header )
		{
			// if a group box spans the entire top of the content area then the header is only offset by one pixel
			if ( groupBox.HeaderSpansEntireContentArea )
			{
				// Header.Offset moves the header from the origin set during sizing, so these
				// offsets are absolute positions.
				header.Offset(1, 0);
			}
			else
			{
				// Since there is a margin inside the client area, offset the header from the
				// left edge for appearance reasons so that there is no empty gap at the left.
				header.Offset(GroupBoxUtil.CaptionOffset, 0);
			}


			// if the alignment is on the bottom then we need to adjust the y position of the header
			if ( groupBox.HeaderIsOnBottom )
			{
				// The header is moved so its bottom edge meets the client rectangle's bottom. For
				// example, a bottom of 150 and a height of 22 put its top at 128.
				int newY = groupBox.ClientRectangle.Bottom - header.Rect.Height;
				int yOffset = newY - header.Rect.Top;

				header.Offset( 0, yOffset );
			}
		}

		/// <summary>
		/// Modifies the location of the header so the LowereRight corner is in alignment with the right edge of the ContentArea element.
		/// </summary>
		/// <param name="groupBox">UltraGroupBox associated with this Element.</param>
		/// <param name="contentArea">UIElement that is the intended parent of the Element.</param>
		/// <param name="header">Element to be adjusted.</param>
		private void AdjustHeaderLocationWhenInsideBorder( UltraGroupBox groupBox, GroupBoxContentAreaUIElement contentArea, GroupBoxHeaderUIElement header )
		{
			Rectangle rect = header.Rect;

			// With the Office2003, Office2007 or VisualStudio2005 styles and rounded borders, the
			// header keeps the position set earlier and none of the steps below apply.
			switch ( groupBox.ViewStyleResolved )
			{
				case GroupBoxViewStyle.Office2003:
				case GroupBoxViewStyle.Office2007:
				case GroupBoxViewStyle.VisualStudio2005:
				{
					// If the border style is rounded then don't adjust the postion.
					// 
					if (groupBox.BorderStyleResolved == GroupBoxBorderStyle.Rounded)
						return;
				}
					break;
			}

			// Rectangular borders pull the header in from both ends along its length by
			// BorderWidth. For example, BorderWidth 1 makes a 200-wide header 198 wide, starting 1
			// pixel further in.
			if (groupBox.BordersAreRectangular)
			{
				if (groupBox.HeaderIsHorizontal)
				{
					rect.Inflate(-groupBox.BorderWidth, 0);
				}
				else
				{
					rect.Inflate(0, -groupBox.BorderWidth);
				}
			}

			if (groupBox.HeaderIsHorizontal)
			{
				if (groupBox.HeaderIsOnTop)
				{
					// The header moves off the border toward the inside by BorderWidth plus
					// HeaderInsideBorderOffset, moving away from whichever side it is on.
					rect.Offset(0, groupBox.BorderWidth + groupBox.HeaderInsideBorderOffset);
				}
				else
				{
					rect.Offset(0, -groupBox.BorderWidth - groupBox.HeaderInsideBorderOffset);
				}
			}
			else
			{
				if (groupBox.HeaderIsOnLeft)
				{
					rect.Offset(groupBox.BorderWidth + groupBox.HeaderInsideBorderOffset, 0);

				}
				else
				{
					rect.Offset(-groupBox.BorderWidth - groupBox.HeaderInsideBorderOffset, 0);
				}
			}

			// finally set the rect of the header
			header.Rect = rect;
		}

		/// <summary>
		/// Adjusts the location of the header to be over the header for the right and left alignment.
		/// </summary>
		/// <param name="groupBox">UltraGroupBox associated with this Element.</param>
		/// <param name="contentArea">UIElement that is the intended parent of the Element.</param>
		/// <param name="header">Element to be adjusted.</param>
		private void AdjustVerticalHeaderLocation( UltraGroupBox groupBox, GroupBoxContentAreaUIElement contentArea, GroupBoxHeaderUIElement header )
		{
			// if a group box spans the entire side of the content area then the header is only offset by one pixel
			if ( groupBox.HeaderSpansEntireContentArea )
			{
				header.Offset(0, 1);
			}
			else
			{
				// Since there is a margin inside the client area, offset the header from the
				// top edge for appearance reasons so that there is no empty gap at the top.
				header.Offset(0, GroupBoxUtil.CaptionOffset); 

			}

			// if the caption needs to be right aligned and vertical then we need to adjust the x position
			if ( groupBox.HeaderIsOnRight )
			{
				// The header is moved so its right edge meets the client rectangle's right edge.
				int newX = groupBox.ClientRectangle.Right - header.Rect.Width;
				int xOffset = newX - header.Rect.Left;

				header.Offset( xOffset, 0 );

				header.Rect = new Rectangle( header.Rect.X, header.Rect.Y, header.Rect.Width, header.Rect.Height );
			}
		}

		/// <summary>
		/// Returns the amount of space in pixels that is used by elements (i.e. borders, padding) other then the text in calculating
		/// the full size of the header.
		/// </summary>
		/// <param name="groupBox">UltraGroupBox associated with this Element.</param>
		/// <param name="contentArea">UIElement that is the intended parent of the Element.</param>
		/// <param name="header">Element to be adjusted.</param>
		/// <param name="imageSize">Size of the image</param>
		/// <param name="appData">Appearance for the caption.</param>
		/// <returns>Amount of pixels used by elements other then the text.</returns>
		private int GetUnavailableVerticalHeaderSpace( UltraGroupBox groupBox, GroupBoxContentAreaUIElement contentArea, GroupBoxHeaderUIElement header, Size imageSize, ref AppearanceData appData )
		{
			int totalNonText = 0;

			bool hasExpansionIndicator = groupBox.HasExpansionIndicator;

			// We need to leave space accordingly to draw the expansion indicator.
			// 
			if ( hasExpansionIndicator )
				totalNonText += groupBox.ExpansionIndicatorOffsetFromBorder + groupBox.ExpansionIndicatorOffsetFromCaption + groupBox.ExpansionIndicatorSize.Height;

			// To accomodate for the outside header spacing, adjust the height of the element.
			// 
			totalNonText += groupBox.OutsideHeaderSpacing * 2;

			// An inside header gives up one border width at each end of its length.
			if ( groupBox.HeaderIsInsideBorder )
				totalNonText += groupBox.BorderWidth * 2;

			totalNonText += imageSize.Height;

			// If a group box spans the entire content area then do the following.
			if ( groupBox.HeaderSpansEntireContentArea )
				totalNonText += 2;

			totalNonText += groupBox.InsideHeaderCaptionPadding * 2;
			
			// This uses the resolved header border style, not the header element's BorderSides, so
			// it can differ from the borders added in DetermineVerticalHeaderSize.
			UIElementBorderWidths borders = DrawUtility.CalculateBorderWidths( groupBox.HeaderBorderStyleResolved );
			totalNonText += borders.Top + borders.Bottom;

			return totalNonText;
		}

		/// <summary>
		/// Returns the height of the header in pixels.
		/// </summary>
		/// <returns>Height of the header in pixels.</returns>
		public int GetPreferredVerticalHeaderHeight()
		{
			UltraGroupBox groupBox = this.GroupBox;
			GroupBoxHeaderUIElement header = this.Header;
			GroupBoxContentAreaUIElement contentArea = this.ContentArea;

			AppearanceData appData = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.AllRender;
			// Header appearance is resolved before the control appearance, matching
			// DetermineImageSize, so the size reported here uses the same font and image as
			// layout.
			groupBox.ResolveHeaderAppearance( ref appData, ref flags );
			groupBox.ResolveAppearance( ref appData, ref flags );
			Size imageSize = Size.Empty;

			// Use the Image property of the AppearanceData struct returned by 
			// ResolveHeaderAppearance and ResolveAppearance calls.
			// 
			if ( null != appData.Image )
				imageSize = ( appData.Image as Image ).Size;

			int totalNonText = this.GetUnavailableVerticalHeaderSpace( groupBox, contentArea, header, imageSize, ref appData );

			// Unbounded space means wrapped text is measured as if it had unlimited room. The
			// result is the length the caption wants, not what fits.
			Size textSize = this.GetSizeOfCaption( groupBox, ref appData, new Size( int.MaxValue, int.MaxValue ), true );

			// Preferred length = measured text length + all non-text space. For example, 60 + 34 =
			// 94.
			return textSize.Height + totalNonText;
		}

		/// <summary>
		/// Returns the amount of space in pixels that is used by elements (i.e. borders, padding) other then the text in calculating
		/// the full size of the header.
		/// </summary>
		/// <param name="groupBox">UltraGroupBox associated with this Element.</param>
		/// <param name="contentArea">UIElement that is the intended parent of the Element.</param>
		/// <param name="header">Element to be adjusted.</param>
		/// <param name="imageSize">Size of the image</param>
		/// <param name="appData">Appearance for the caption.</param>
		/// <returns>Amount of pixels used by elements other then the text.</returns>
		private int GetUnavailableHorizontalHeaderSpace( UltraGroupBox groupBox, GroupBoxContentAreaUIElement contentArea, GroupBoxHeaderUIElement header, Size imageSize, ref AppearanceData appData )
		{
			int totalNonText = 0;

			bool hasExpansionIndicator = groupBox.HasExpansionIndicator;

			// We need to leave space accordingly to draw the expansion indicator.
			// 
			if ( hasExpansionIndicator )
				totalNonText += groupBox.ExpansionIndicatorOffsetFromBorder + groupBox.ExpansionIndicatorOffsetFromCaption + groupBox.ExpansionIndicatorSize.Width;

			// To accomodate for the outside header spacing, adjust the width of the element.
			// 
			totalNonText += groupBox.OutsideHeaderSpacing * 2;

			if ( groupBox.HeaderIsInsideBorder )
				totalNonText += groupBox.BorderWidth * 2;

			totalNonText += imageSize.Width;

			// If a group box spans the entire content area then do the following.
			if ( groupBox.HeaderSpansEntireContentArea )
				totalNonText += 2;

			totalNonText += groupBox.InsideHeaderCaptionPadding * 2;
			
			UIElementBorderWidths borders = DrawUtility.CalculateBorderWidths( groupBox.HeaderBorderStyleResolved );
			totalNonText += borders.Left + borders.Right;

			return totalNonText;
		}

		/// <summary>
		/// Returns the width of the header in pixels.
		/// </summary>
		/// <returns>Width of the header in pixels.</returns>
		public int GetPreferredHorizontalHeaderWidth()
		{
			UltraGroupBox groupBox = this.GroupBox;
			GroupBoxHeaderUIElement header = this.Header;
			GroupBoxContentAreaUIElement contentArea = this.ContentArea;
            
			AppearanceData appData = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.AllRender;
			groupBox.ResolveHeaderAppearance( ref appData, ref flags );
			groupBox.ResolveAppearance( ref appData, ref flags );
			Size imageSize = Size.Empty;

			// Use the Image property of the AppearanceData struct returned by 
			// ResolveHeaderAppearance and ResolveAppearance calls.
			// 
			if ( null != appData.Image )
				imageSize = ( appData.Image as Image ).Size;

			int totalNonText = this.GetUnavailableHorizontalHeaderSpace( groupBox, contentArea, header, imageSize, ref appData );

			// The width counterpart of GetPreferredVerticalHeaderHeight. It uses the same
			// resolution order and measures with unbounded space.
			Size textSize = this.GetSizeOfCaption( groupBox, ref appData, new Size( int.MaxValue, int.MaxValue ), false );

			return textSize.Width + totalNonText;
		}

		/// <summary>
		/// Gets the text from the group box's caption and removes the ampersands from the string.
		/// </summary>
		private string CaptionTextWithAmpersandsRemoved
		{
			get
			{
				// This scans from the end so removing a character never shifts the indexes still
				// to visit. A lone marker ampersand is removed, and a doubled "&&" keeps one "&".
				// For example, "&Save && Exit" becomes "Save & Exit".
				StringBuilder captionBuilder = new StringBuilder( this.GroupBox.Text );

				// If the previous character was not an ampersand
				bool previousCharacterWasntUnbalancedAmpersand = true;

				// If there is an unbalanced ampersand at the end of the string
				bool endsOnUnbalancedAmpersand = false;

				// Remove the ampersands from the end to the beginning to keep the indexes from being off
				for ( int i = captionBuilder.Length - 1; i >= 0; i-- )
				{
					// Don't try to delete from an empty StringBuilder
					if ( captionBuilder.Length == 0 )
						break;

					// Look for the ampersands
					if ( captionBuilder[i] == '&' )
					{
						// If the ampersand is empty
						if ( previousCharacterWasntUnbalancedAmpersand )
						{
							// Then remove it (as it would be drawn as a blank space anyway)
							captionBuilder.Remove( i, 1 );
						}
						else
						{
							// Otherwise, remember that there was an unbalanced ampersand as
							// we need to draw that one
							endsOnUnbalancedAmpersand = true;
						}

						// Mark this character as an ampersand
						previousCharacterWasntUnbalancedAmpersand = endsOnUnbalancedAmpersand;

						// The next character will be balanced
						if ( endsOnUnbalancedAmpersand )
							endsOnUnbalancedAmpersand = false;
					}
					else
					{
						// If this isn't an ampersand, any previous character can't possibly
						// be an unbalanced ampersand
						previousCharacterWasntUnbalancedAmpersand = true;
					}
				}

				// A null Text gives an empty StringBuilder, so this returns an empty string rather
				// than null.
				return captionBuilder.ToString();
			}
		}
		#endregion Private Methods
	}
}
