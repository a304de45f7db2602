using System;
using System.Drawing;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// A UIElement that represents a lasso selection rectangle
	/// </summary>
	public class LassoSelectionRectangleUIElement : UIElement
	{
		/// <summary>
		/// Initializes a new instance
		/// </summary>
		/// <param name="parent">The <see cref="UIElement"/> from which this <see cref="LassoSelectionRectangleUIElement"/> derives its location and bounds</param>
		public LassoSelectionRectangleUIElement( UIElement parent ) : base( parent ) { }

		/// <summary>
		/// Initializes appearance.
		/// </summary>
		/// <param name="appearance">The <see cref="AppearanceData"/> instance to initialize.</param>
		/// <param name="requestedProps">An <see cref="AppearancePropFlags"/> value indicating which properties the caller is requesting.</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// Resolves the lasso manager's appearance before the base so values it sets take
			// priority over the defaults filled in afterwards.
			UltraListView listView = this.ListView;

			if ( listView != null )
				listView.LassoSelectionManager.ResolveAppearance( ref appearance, ref requestedProps );

			base.InitAppearance( ref appearance, ref requestedProps );
		}
		
		/// <summary>
		/// Gets the border style to be used. Can be overridden to provide an alternate value.
		/// </summary>
		public override UIElementBorderStyle BorderStyle 
		{
			get 
			{
				// Without an owning list view the rectangle falls back to a solid border.
				UltraListView listView = this.ListView;

				if ( listView != null )
					return listView.LassoSelectionManager.SelectionRectangleBorderStyle;

				return UIElementBorderStyle.Solid;
			}
		}
		
		/// <summary>
		/// Returns the <see cref="UltraListView"/> object for which this element is defined.
		/// </summary>
		public UltraListView ListView 
		{
			get { return this.Control as UltraListView; }
		}

		/// <summary>
		/// Gets the <see cref="Infragistics.Win.AppStyling.UIRole"/> associated with the element.
		/// </summary>
		/// <value>Returns the associated <see cref="Infragistics.Win.AppStyling.UIRole"/> instance from the container control's <see cref="Infragistics.Win.AppStyling.UIRoleCollection"/>.</value>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				UltraListView listView = this.ListView;
				// Yields a null role when the element is not hosted in an UltraListView or its
				// component role is of another type.
				UltraListViewRole role = listView == null ? null : listView.ComponentRole as UltraListViewRole;
				return role == null ? null : role.GetRole( UltraListViewRoleInfo.ToInteger(UltraListViewApplicationStylingRole.ListViewLassoSelectionRectangle) );
			}
		}
	}

	/// <summary>
	/// Computes item, sub-item and column sizes for the list view's current view style, caching the
	/// values that are costly to measure until DirtyCache clears them.
	/// </summary>
	internal class ItemMetrics
	{
		private UltraListView	listView;

		// Cache the text height here because obtaining it could be unnecessarily slow.
		//
		private int itemTextHeight, subItemTextHeight;

		// Cache the largest item width instead of computing it everytime 
		// GetAutoFitColumnWidth is called.
		//
		private int largestItemWidthList = -1;
		
		internal static readonly Size defaultImageSizeIcons = new Size(32, 32);
		internal static readonly Size defaultImageSizeTiles = new Size(48, 48);
		internal static readonly Size defaultImageSizeThumbnails = defaultImageSizeTiles;
		internal static readonly Size defaultImageSizeList = new Size(16, 16);
		internal static readonly Size defaultImageSizeDetails = defaultImageSizeList;

		internal static readonly Size defaultSpacingIcons = new Size(3, 6);
		internal static readonly Size defaultSpacingTiles = new Size(6, 12);
		internal static readonly Size defaultSpacingThumbnails = new Size(11, 10);
		internal static readonly Size defaultSpacingList = new Size(0, 2);
		internal static readonly Size defaultSpacingDetails = defaultSpacingList;

		// Additional column reserve width by default so the columns don't 
		// span to whole width of the control.
		//
		internal static readonly int additionalColumnWidthIcons = 8;
		internal static readonly int additionalColumnWidthTiles = 8;
		internal static readonly int additionalColumnWidthThumbnails = 4;

		internal static readonly int spaceBetweenTextAndImageIconic = 3;

		// More space when the textarea horizontal alignment is left/right for thumbnails.
		//
		internal static readonly int additionalTextWidthThumbnails			= 32;

		internal static readonly int borderWidthThumbnailsNonSelected		= 1;
		internal static readonly int borderWidthThumbnailsSelected			= 3;

		internal static readonly int itemHeightPaddingList = 1;

		internal static readonly Size checkBoxPadding = new Size( 1, 1 );

		internal static readonly Size textAreaPaddingIconic = new Size( 1, 1 );

		// If the text width ends up to less than this number of pixels, then we won't
		// display the image in order to make sure that the text has at least 4 pixels
		// to work with.
		//
		internal static readonly int minimumTextWidth = 4;

		internal ItemMetrics( UltraListView listView )
		{
			this.listView = listView;
		}

		public Size DefaultImageSize
		{
			get
			{
				UltraListViewStyle viewStyle = this.listView.View;

				switch (viewStyle)
				{
					case UltraListViewStyle.Details:
						return defaultImageSizeDetails;
					case UltraListViewStyle.Icons:
						return defaultImageSizeIcons;
					case UltraListViewStyle.List:
						return defaultImageSizeList;
					case UltraListViewStyle.Tiles:
						return defaultImageSizeTiles;
					case UltraListViewStyle.Thumbnails:
						return defaultImageSizeThumbnails;
					default:
						// Return an empty size, if it's unknown view style.
						//
						return Size.Empty;
				}
			}
		}

		public Size DefaultSpacing
		{
			get
			{
				UltraListViewStyle viewStyle = this.listView.View;

				switch (viewStyle)
				{
					case UltraListViewStyle.Details:
						return defaultSpacingDetails;
					case UltraListViewStyle.Icons:
						return defaultSpacingIcons;
					case UltraListViewStyle.List:
						return defaultSpacingList;
					case UltraListViewStyle.Tiles:
						return defaultSpacingTiles;
					case UltraListViewStyle.Thumbnails:
						return defaultSpacingThumbnails;
					default:
						// Return an empty size, if it's unknown view style.
						//
						return Size.Empty;
				}
			}
		}

		/// <summary>
		/// Item height in List view with the full-row-select border overlap already taken off.
		/// </summary>
		public int ItemHeightList
		{
			get
			{ 
				return this.GetItemHeightList( true );
			}
		}

		/// <summary>
		/// Height is the largest of text, image and padded checkbox, plus one pixel of padding top
		/// and bottom. For example a 13 pixel text, 16 pixel image and 13 pixel glyph give 16 + 2 =
		/// 18.
		/// </summary>
		public int GetItemHeightList( bool reduceForOverlap )
		{
			ItemSettingsResolved settings = this.listView.ItemSettingsResolved;

			Size imageSize = settings.ImageSize;
			int height = imageSize.Height;

			int textHeight = this.ItemTextHeight;

			int retVal = Math.Max( textHeight, height );

			// We need to take into account the height of the checkbox.
			//
			IUltraControlElement ctl = this.listView;
			ControlUIElementBase controlElement = null != ctl ? ctl.MainUIElement : null;
			Size checkGlyphSize = UIElementDrawParams.GetGlyphSize( GlyphType.CheckBox, null, null, controlElement );
			checkGlyphSize = this.listView.AdjustForTouchMode( checkGlyphSize );

			Size checkBoxPad = checkBoxPadding;			
			// The padding is applied on both sides, so a 13 by 13 glyph becomes 15 by 15.
			Size checkBoxSize = new Size( checkGlyphSize.Width + checkBoxPad.Width	* 2, checkGlyphSize.Height + checkBoxPad.Height * 2 );
			retVal = Math.Max( retVal, checkBoxSize.Height );

			retVal += itemHeightPaddingList * 2;
			
			// When full row select is enabled, we need to apply the border widths.
			//
			if ( settings.FullRowSelect )
			{	
				UIElementBorderWidths itemBorderWidths = DrawUtility.CalculateBorderWidths( settings.BorderStyle );

				retVal += itemBorderWidths.Top + itemBorderWidths.Bottom;

				// Neighbouring full-row items share part of their borders, so the overlap is
				// subtracted once per item when reduceForOverlap is set.
				if ( reduceForOverlap )
					retVal -= this.listView.Metrics.ItemBorderOverlap;
			}

			return retVal;
		}
		
		public int ItemTextHeight
		{
			get
			{
				// Zero and negative values both mean the cache is empty; DirtyCache sets -1 to
				// force a new measurement.
				if ( this.itemTextHeight <= 0 )
				{					
					AppearanceData itemAppearance = new AppearanceData();
					AppearancePropFlags requestedProps = AppearancePropFlags.FontData;

					this.listView.ItemSettingsResolved.AppearanceManager.ResolveGeneralItemAppearance( null, ref itemAppearance, ref requestedProps, true, ItemAppearanceResolutionContext.TextArea );
					// Make sure the item font for calculations of height is bold.
					//
					itemAppearance.FontData.Bold = DefaultableBoolean.True;

					Font fontToUse			= null; 
					Font itemFont			= this.listView.Font;

					if ( itemAppearance.HasFontData )
					{
						fontToUse = itemAppearance.CreateFont( itemFont );
						if ( null != fontToUse )
							itemFont = fontToUse;
					}

					int fontHeight = (int)Math.Ceiling((double)itemFont.Height);
					// Take into account the editor's margin.
					EmbeddableEditorBase embeddableEditor = this.listView.ItemSettingsResolved.Editor;
					// Measures the first item when one exists; otherwise a temporary item is made
					// and disposed further down.
					UltraListViewItem dummyItem = this.listView.Items.Count > 0 ? this.listView.Items[0] : new UltraListViewItem( "Wj", null );

					// Ignore touch mode adjustments as we are simply getting the item height.
					//
					bool oldIgnoreTouch = this.listView.IgnoreTouchMode;
					this.listView.IgnoreTouchMode = true;
					try
					{
						Size item = embeddableEditor.GetSize( 
							this.listView.ItemSettings.EditorOwner, dummyItem, true, true, false );
				
						// The result is never smaller than the font's own height, even when the
						// editor reports less.
						this.itemTextHeight = Math.Max( fontHeight, item.Height );
					}
					finally
					{
						this.listView.IgnoreTouchMode = oldIgnoreTouch;
					}

					// Only the temporary item is disposed; an item taken from the collection
					// belongs to the list view.
					if ( 0 == this.listView.Items.Count )
					{
						dummyItem.Dispose( );
						dummyItem = null;
					}

					// Only the merged font made here is disposed, never the control's own Font.
					if ( null != fontToUse )
						fontToUse.Dispose( );
				}

				return this.itemTextHeight;
			}
		}
		
		// Cache the sub item text height so unnecessary calls to MeasureString get avoided.
		//
		public int SubItemTextHeight
		{
			get
			{
				if ( this.subItemTextHeight <= 0 )
				{
					AppearanceData dataAppearance = new AppearanceData( );
					AppearancePropFlags requestedProps = AppearancePropFlags.FontData;

					this.listView.ItemSettingsResolved.AppearanceManager.ResolveGeneralSubItemAppearance( ref dataAppearance, ref requestedProps, true );

					// Bold and underline are both forced so the cached height covers the largest
					// styling a sub-item may use.
					dataAppearance.FontData.Bold = DefaultableBoolean.True;
				    dataAppearance.FontData.Underline = DefaultableBoolean.True;

					Font mergedFont			= null; 
					Font font				= this.listView.Font;

					if ( dataAppearance.HasFontData )
					{
						mergedFont = dataAppearance.CreateFont( font );
						if ( null != mergedFont )
							font = mergedFont;
					}

					int fontHeight	= (int)Math.Ceiling((double)font.Height);
					int measuredTextHeight = 0;
					// The Graphics object comes from the control and is disposed right after the
					// measurement.
					using ( Graphics g = this.listView.CreateGraphics() )
						measuredTextHeight = Size.Ceiling( DrawUtility.MeasureString( g, "Wj", font ) ).Height;

					this.subItemTextHeight = Math.Max( fontHeight, measuredTextHeight );

					if ( null != mergedFont )
						mergedFont.Dispose( );

					// The touch adjustment is applied before caching, so later reads return the
					// already adjusted height.
					this.subItemTextHeight = this.listView.AdjustForTouchMode( this.subItemTextHeight );
				}

				return this.subItemTextHeight;
			}
		}
		
		// The largest item width is cached instead of being computed everytime 
		// GetAutoFitColumnWidth is called.
		//
		public int AutoColumnWidthList
		{
			get
			{
				// The widest visible item text is cached; image, checkbox and text padding are
				// added on every read, so changes to those settings need no cache reset.
				if ( this.largestItemWidthList < 0 )
				{
					VisibleItemsCollection visibleItems = this.listView.VisibleItems;
					int count = visibleItems.Count;

					for ( int i = 0; i < count; i++ )
					{
						UltraListViewItem item = visibleItems[i];

						Size textSize = item.TextSizeList;
						largestItemWidthList = Math.Max( largestItemWidthList, textSize.Width );
					}
				}

				ItemSettingsResolved settings = this.listView.ItemSettingsResolved;
				Size imageSize	= settings.ImageSize;

				if ( !imageSize.IsEmpty )
				{
					Size	imgPad	= settings.ImagePadding;
					// Image padding counts on both sides, so a 16 pixel image with 2 pixel padding
					// takes 20 pixels.
					imageSize.Width = imageSize.Width + imgPad.Width * 2;
				}

				IUltraControlElement ctl = this.listView;
				ControlUIElementBase controlElement = null != ctl ? ctl.MainUIElement : null;
				Size checkGlyphSize = UIElementDrawParams.GetGlyphSize( GlyphType.CheckBox, null, null, controlElement );
				checkGlyphSize = this.listView.AdjustForTouchMode( checkGlyphSize );

				// The checkbox takes no width when the list view's check box style is None.
				int checkboxWidth = CheckBoxStyle.None ==  this.listView.ViewSettingsList.CheckBoxStyle ? 0 : 
					( checkGlyphSize.Width + checkBoxPadding.Width * 2 );
                
				// Since GetSize returns 0 when given 0 as the width argument, we need
				// to account for the additional 4 pixels here.
				//
				int textWidth = 4;

				// For example text 80, image 20, checkbox 15 and the 4 extra give a column 119
				// pixels wide.
				int retVal = this.largestItemWidthList + imageSize.Width + checkboxWidth + textWidth;

				return retVal;
			}
		}

		// Get the default column widths in Tiles and Icons mode as the size
		// of the icon.
		//
		public int GetDefaultIconicColumnWidth( bool includeSpacing )
		{
			UltraListViewStyle viewStyle = this.listView.View;

			if ( UltraListViewStyle.List == viewStyle || UltraListViewStyle.Details == viewStyle )
				return 0;

			int retVal = 0;

			Size imageSize = this.listView.ItemSettingsResolved.ImageSize;
			switch ( viewStyle )
			{
				case UltraListViewStyle.Icons:
					// Icons with a 32 pixel image give 32 * 2 + 8 = 72 before spacing.
					retVal = imageSize.Width * 2 + additionalColumnWidthIcons;
					break;
				case UltraListViewStyle.Tiles:
					retVal = imageSize.Width * 4 + additionalColumnWidthTiles;
					break;
				case UltraListViewStyle.Thumbnails:
					retVal = imageSize.Width * 2 + additionalColumnWidthThumbnails;
					break;
			}

			// Added more space when the textarea horizontal alignment is left/right for thumbnails.
			//
			if ( viewStyle == UltraListViewStyle.Thumbnails )
			{
				TextAreaAlignment textAreaAlignment = this.listView.ViewSettingsThumbnails.TextAreaAlignment;
				if ( TextAreaAlignment.Left == textAreaAlignment || TextAreaAlignment.Right == textAreaAlignment )
					retVal += additionalTextWidthThumbnails;
			}

			Size spacing = includeSpacing ? this.listView.ItemSettingsResolved.Spacing : Size.Empty;
			
			// Spacing is added on both sides of the column.
			return retVal + spacing.Width * 2;
		}

		public int GetDefaultIconicRowHeight( bool includeSpacing )
		{
			UltraListViewStyle viewStyle = this.listView.View;

			if ( UltraListViewStyle.List == viewStyle || UltraListViewStyle.Details == viewStyle )
				return 0;
			
			ItemSettingsResolved settings = this.listView.ItemSettingsResolved;
			Size imageSize = settings.ImageSize;

			TextAreaAlignment textAreaAlignment = this.listView.ItemSettingsResolved.TextAreaAlignment;
			bool horizontalAlignment = TextAreaAlignment.Top == textAreaAlignment || TextAreaAlignment.Bottom == textAreaAlignment;

			int maxLines = settings.MaxLines;
			
			// Text height scales with MaxLines, so a MaxLines of zero gives no item text height.
			int textHeight = this.ItemTextHeight * maxLines;

			// Use the total height of the subitem editors as the text height as if text for
			// each subitem is going to reside on its own line.
			// ------------------------------------------------------------------------------------------------
			int subitemTextHeight = viewStyle == UltraListViewStyle.Tiles
				? this.SubItemTextHeight * this.listView.VisibleColumns.Count
				: 0;
			textHeight += subitemTextHeight;
			// ------------------------------------------------------------------------------------------------

			// Only adjust for touch mode when the max lines is at most two.
			//
			if ( maxLines <= 2 )
				textHeight = this.listView.AdjustForTouchMode( textHeight, false, 0 );

			// Each line gets the padding above and below, plus one pixel. For example three lines
			// add 3 * 2 + 1 = 7 pixels.
			textHeight += maxLines * ( textAreaPaddingIconic.Height * 2 ) + 1;

			Size imagePadding = settings.ImagePadding;
			imageSize.Width += imagePadding.Width * 2;
			imageSize.Height += imagePadding.Height * 2;			

			// With text beside the image the taller of the two sets the row; with text above or
			// below the image, text and gap are stacked.
			int retVal = !horizontalAlignment
				? Math.Max( textHeight, imageSize.Height )
				: imageSize.Height + spaceBetweenTextAndImageIconic + textHeight;

			Size spacing = includeSpacing ? this.listView.ItemSettingsResolved.Spacing : Size.Empty;
			
			return retVal + spacing.Height * 2;
		}
		
		internal Size GetItemIconicTextSize( UltraListViewItem item )
		{
			return this.GetItemIconicTextSize( item, item.IsInEditMode );
		}

		/// <summary>
		/// The text area is the iconic item size minus the padded image and the gap on the axis the
		/// text shares with the image.
		/// </summary>
		internal Size GetItemIconicTextSize( UltraListViewItem item, bool isInEditMode )
		{
			if ( false == this.listView.IsViewIconic )
				return Size.Empty;

			ItemSettingsResolved settings = this.listView.ItemSettingsResolved;
			Size itemSize = settings.GetItemSizeIconic( true );
			Rectangle itemBounds = new Rectangle( Point.Empty, itemSize );
			Size imageSize = settings.ImageSize;

			Size imagePadding = settings.ImagePadding;
			imageSize.Width += imagePadding.Width * 2;
			imageSize.Height += imagePadding.Height * 2;			

			TextAreaAlignment textAreaAlignment = this.listView.ItemSettingsResolved.TextAreaAlignment;
			bool horizontalAlignment = TextAreaAlignment.Top == textAreaAlignment || TextAreaAlignment.Bottom == textAreaAlignment;

			if ( horizontalAlignment )
			{
				// Substract the spaceBetweenTextAndImageIconic amount.
				//
				itemBounds.Height -= imageSize.Height;
				itemBounds.Height -= spaceBetweenTextAndImageIconic;
			}
			else
			{
				itemBounds.Width -= imageSize.Width;
				// Substract the spaceBetweenTextAndImageIconic amount.
				//
				itemBounds.Width -= spaceBetweenTextAndImageIconic;
			}

			bool isEditable = settings.CanEditItem( item, true );
			// An item that can't be edited is measured as though it already has a valid value.
			bool hasValidValue = !isEditable;

			bool oldIgnoreTouch = this.listView.IgnoreTouchMode;
			// When we have two or more lines of text, ignore the touch mode.
			//
			if ( settings.MaxLines >= 2 )
				this.listView.IgnoreTouchMode = true;

			// While editing, the whole remaining text area is used, then cut down below to the
			// height of MaxLines editor lines.
			Size size = isInEditMode ? itemBounds.Size : settings.Editor.GetSize( 
				this.listView.ItemSettings.EditorOwner, item, hasValidValue, true, false, itemBounds.Width, 0 );

			if ( isInEditMode )
			{
				int maxLines = settings.MaxLines;

				// --------------------------------------------------------------------------------------
				this.listView.IgnoreTouchMode = true;

				Size editorSize = settings.Editor.GetSize( 
					this.listView.ItemSettings.EditorOwner, item, hasValidValue, true, false, 0, 0 );
				// Measured with no width limit, so editorSize.Height is one line tall.
				size.Height = Math.Min( maxLines * editorSize.Height, size.Height );
                
				// Border height.
				UIElementBorderWidths itemBorderWidths = DrawUtility.CalculateBorderWidths( UIElementBorderStyle.Solid );
				size.Height += itemBorderWidths.Top + itemBorderWidths.Bottom;

				// Touch enlargement is kept for single-line editing only.
				if ( maxLines < 2 )
					size.Height = this.listView.AdjustForTouchMode( size.Height, false, 0 );
				// --------------------------------------------------------------------------------------
			}

			// Restore the IgnoreTouchMode to its old value.
			//
			this.listView.IgnoreTouchMode = oldIgnoreTouch;

			// The result never goes past the text area left after the image is taken off.
			size.Width	= Math.Min( size.Width, itemBounds.Width );
			size.Height = Math.Min( size.Height, itemBounds.Height );

			return size;
		}

		internal Size GetSubItemIconicTextSize( UltraListViewItem item, UltraListViewSubItemColumn subItemColumn )
		{
			if ( UltraListViewStyle.Tiles != this.listView.View )
				return Size.Empty;

			ItemSettingsResolved settings = this.listView.ItemSettingsResolved;
			Size itemSize = settings.GetItemSizeIconic( true );
			Rectangle itemBounds = new Rectangle( Point.Empty, itemSize );
			Size imageSize = settings.ImageSize;

			// When the text is above or below the image, the text occupies the whole width of the
			// item, and there's no need to adjust the text area by the image width. Hence in such
			// a case, skip it; beside the image, on either side, the image and the gap are taken off.
			//
			switch ( this.listView.ItemSettingsResolved.TextAreaAlignment )
			{
				case TextAreaAlignment.Top:
				case TextAreaAlignment.Bottom:
					break;
				default:
				{
					itemBounds.Width -= imageSize.Width;
					itemBounds.Width -= spaceBetweenTextAndImageIconic;
					break;
				}
			}

			// A sub-item with no value still takes space when its column has NullText to show.
			bool hasValidValue = item.GetSubItemValue( subItemColumn ) != null || subItemColumn.SettingsResolved.NullText.Length > 0;

			Size size = hasValidValue ? subItemColumn.SettingsResolved.Editor.GetSize( subItemColumn.EditorOwner, item, true, true, false ) : Size.Empty;

			int width = Math.Min( size.Width, itemBounds.Width );
			
			// A zero width or height returns Size.Empty, so callers can test for an empty result.
			if ( 0 == width || 0 == size.Height )
				return Size.Empty;

			return new Size( width, size.Height );
		}

		// Clears the ItemTextHeight and the generic SubItemTextHeight caches.
		//
		public void DirtyCache( )
		{
			this.itemTextHeight = -1;
			this.subItemTextHeight = -1;			
			
			// Also need to dirty the largest item width cache so it can be re-cached.
			//
			this.DirtyLargestItemWidthList( );
		}
		
		public void DirtyLargestItemWidthList( )
		{
			this.largestItemWidthList = -1;
		}
	}
}
