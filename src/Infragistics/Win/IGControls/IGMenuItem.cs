/*
 * Owner-draws Windows Forms menu items in several visual styles, chosen from the style of the
 * IGContextMenu the item belongs to, or Standard when it belongs to none. The framework calls
 * OnMeasureItem and OnDrawItem, which dispatch through GetItemSize and DrawMenuItem to one
 * measuring routine and one drawing routine per style. Those routines share the layout helpers for
 * image size, image-area padding, pre-text space, arrow area and shortcut text. Measured sizes get
 * touch-mode adjustment and combined zoom and DPI scaling from the context menu, and DrawText
 * scales the menu font by the same factor so the drawn text fits the measured size. Each drawing
 * routine fills the background, then the image column and the selection highlight, then the image
 * or check glyph, and finally the text, disposing the temporary GDI+ objects it creates.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Security;
using Debug = System.Diagnostics.Debug;


namespace Infragistics.Win.IGControls
{
	/// <summary>
	/// Class that represents a menu item with Office 2003 style buttons
	/// </summary>
	[ToolboxItem(false)]
	public class IGMenuItem : MenuItem
	{
		/// <summary>
		/// IGMenuItem constructor
		/// </summary>
		public IGMenuItem()
		{
		}

		/// <summary>
		/// IGMenuItem constructor
		/// </summary>
		/// <param name="mergeType"></param>
		/// <param name="mergeOrder"></param>
		/// <param name="shortcut"></param>
		/// <param name="text"></param>
		/// <param name="onClick"></param>
		/// <param name="onPopup"></param>
		/// <param name="onSelect"></param>
		/// <param name="items"></param>
		public IGMenuItem(MenuMerge mergeType, int mergeOrder, Shortcut shortcut, string text,
			EventHandler onClick, EventHandler onPopup,	EventHandler onSelect, MenuItem[] items)
			: base(mergeType, mergeOrder, shortcut, text, onClick, onPopup, onSelect, items)
		{
		}

		/// <summary>
		/// IGMenuItem constructor
		/// </summary>
		/// <param name="text"></param>
		public IGMenuItem(string text) : base(text)
		{
		}

		/// <summary>
		/// IGMenuItem constructor
		/// </summary>
		/// <param name="text"></param>
		/// <param name="onClick"></param>
		public IGMenuItem(string text, EventHandler onClick)
			: base(text, onClick)
		{
		}

		/// <summary>
		/// IGMenuItem constructor
		/// </summary>
		/// <param name="text"></param>
		/// <param name="onClick"></param>
		/// <param name="shortcut"></param>
		public IGMenuItem(string text, EventHandler onClick, Shortcut shortcut)
			: base(text, onClick, shortcut)
		{
		}

		/// <summary>
		/// IGMenuItem constructor
		/// </summary>
		/// <param name="text"></param>
		/// <param name="items"></param>
		public IGMenuItem(string text, MenuItem[] items)
			: base(text, items)
		{
		}

		#region StyleResolved

		/// <summary>
		/// Returns the style of the context menu the item belongs to, or Standard if there is none.
		/// </summary>
		protected MenuStyle StyleResolved
		{
			get
			{
				// Only an IGContextMenu supplies a style. Items of a MainMenu or of a plain
				// ContextMenu resolve to Standard, so every non-Standard drawing path below runs
				// only for an item whose GetContextMenu returns an IGContextMenu.
				IGContextMenu cm = this.GetContextMenu() as IGContextMenu;
				return cm == null ? MenuStyle.Standard : cm.StyleResolved;
			}
		}

		#endregion // StyleResolved

		#region SeparatorSize

		/// <summary>
		/// Returns the seperator size.
		/// </summary>
		protected virtual Size SeparatorSize
		{
			get
			{
				MenuStyle style = this.StyleResolved;

				// The width is fixed at 2 and only the height varies by style. Styles without a
				// case here, such as ScenicRibbon, Office2010 and Office2013, fall through to the
				// 2x8 default. GetItemSize returns this size unchanged, so separators get no touch
				// or zoom adjustment.
				switch ( style )
				{
					case MenuStyle.Standard:
						return new Size( 2, 8 );
					case MenuStyle.Office2000:
						return new Size( 2, 10 );
					case MenuStyle.OfficeXP:
						return new Size( 2, 3 );
					case MenuStyle.Office2003:
					case MenuStyle.VisualStudio2005:
					case MenuStyle.Office2007:
					case MenuStyle.VisualStudio2008:
						return new Size( 2, 3 );
					case MenuStyle.OwnerStyled:
						return new Size( 2, 3 );
				}
				return new Size( 2, 8 );
			}
		}

		#endregion // SeparatorSize

		#region IsSeparator

		/// <summary>
		/// Returns true if the item is a separator item.
		/// </summary>
		protected bool IsSeparator
		{
			get
			{
				// An item counts as a separator only when its text is exactly a single hyphen.
				// IsBottomItem applies the same test to the following sibling.
				return this.Text == "-";
			}
		}

		#endregion // IsSeparator

		#region IsRightToLeft

		/// <summary>
		/// Returns true if the RightToLEft of the menu or the context menu are set.
		/// </summary>
		protected bool IsRightToLeft
		{
			get
			{
				ContextMenu cm = this.GetContextMenu( );
				// When the item is in a context menu, that menu's setting decides on its own and
				// the main menu is never consulted. RightToLeft.Inherit on either menu counts as
				// left-to-right.
				if ( null != cm )
				{
					if ( RightToLeft.Yes == cm.RightToLeft )
						return true;
					else
						return false;
				}

				MainMenu mm = this.GetMainMenu( );
				if ( null != mm && RightToLeft.Yes == mm.RightToLeft )
					return true;

				return false;
			}
		}

		#endregion // IsRightToLeft

		#region RequiresArrowArea

		/// <summary>
		/// Returns true if the menu item requires an arrow area for displaying the arrow glyphs.
		/// </summary>
		protected bool RequiresArrowArea
		{
			get
			{
				// Any child item means a submenu, which needs room for its arrow at the trailing
				// edge.
				return this.MenuItems.Count > 0;
			}
		}

		#endregion // RequiresArrowArea

		#region ArrowAreaWidth

		/// <summary>
		/// Returns the width of the arrow area.
		/// </summary>
		protected int ArrowAreaWidth
		{
			get
			{
				// The 16 pixels are not DPI-scaled here; GetItemSize scales the whole measured
				// size later.
				return this.RequiresArrowArea ? 16 : 0;
			}
		}

		#endregion // ArrowAreaWidth
	
		#region PreTextSpace

		/// <summary>
		/// Returns the space that the item uses before it's text.
		/// </summary>
		protected virtual int PreTextSpace
		{
			get
			{
				// This is the gap between the image area and the text. Separator lines also use it
				// to indent past the image column. OwnerStyled and any style not listed get 7.
				switch ( this.StyleResolved )
				{
					case MenuStyle.Standard:
						return 7;
					case MenuStyle.Office2000:
						return 2;
					case MenuStyle.OfficeXP:
					case MenuStyle.Office2003:
					case MenuStyle.VisualStudio2005:
					case MenuStyle.Office2007:
					case MenuStyle.VisualStudio2008:
                    case MenuStyle.ScenicRibbon:
                    case MenuStyle.Office2010:
					case MenuStyle.Office2013:
						return 8;  
				}
				return 7;
			}
		}

		#endregion // PreTextSpace

		#region ShortcutString

		/// <summary>
		/// Returns the localized text of the item's shortcut.
		/// </summary>
		protected virtual string ShortcutString
		{
			get
			{
				// The measuring routines and DrawText both read this property, so the measured
				// shortcut width matches the drawn one.
				return Utilities.GetLocalizedShortcutString( this.Shortcut );
			}
		}
		#endregion //ShortcutString

		#region ShowShortcutResolved

		/// <summary>
		/// Returns true if the shortcut of the item is to be displayed.
		/// </summary>
		protected virtual bool ShowShortcutResolved
		{
			get
			{
				// A context menu that turns shortcuts off hides them for all of its items.
				// Otherwise the item's own ShowShortcut flag applies, and an item with
				// Shortcut.None never shows one.
				IGContextMenu menu = this.GetContextMenu() as IGContextMenu;

				if ( menu != null && !menu.ShowShortcuts )
					return false;

				return this.ShowShortcut && this.Shortcut != Shortcut.None;
			}
		}
		#endregion //ShowShortcutResolved

		/// <summary>
		/// Every drawing path passes this flag to CopyImageHelper. When it is true, copied bitmaps
		/// are made transparent before they are drawn.
		/// </summary>
		private bool makeImageTransparent = true;

		/// <summary>
		/// Determines whether bitmap images are made transparent before they are drawn.
		/// </summary>
		internal bool MakeImageTransparent
		{
			get
			{
				return this.makeImageTransparent;
			}
			set
			{
				this.makeImageTransparent = value;
			}
		}

		#region MSColors

		internal MicrosoftColorTable MSColors
		{
			get
			{
				// Returns null for Standard, Office2000 and OfficeXP, which draw with system and
				// XP colors instead. Draw2003Item, Draw2008Item and DrawOwnerStyledItem read this
				// table directly; they get a non-null table because DrawMenuItem sends them only
				// styles that have one. OwnerStyled shares the Office2013 table.
				if ( this.StyleResolved == MenuStyle.Office2003 )
					return Office2003ColorTable.Colors;

				if ( this.StyleResolved == MenuStyle.VisualStudio2005 )
					return VisualStudio2005ColorTable.Colors;

				if ( this.StyleResolved == MenuStyle.Office2007 )
					return Office2007ColorTable.Colors;

				if (this.StyleResolved == MenuStyle.VisualStudio2008)
					return VisualStudio2008ColorTable.Colors;

                if (this.StyleResolved == MenuStyle.ScenicRibbon)
                    return ScenicRibbonColorTable.Colors;
                
                if (this.StyleResolved == MenuStyle.Office2010)
					return Office2010ColorTable.Colors;

				if (this.StyleResolved == MenuStyle.Office2013)
					return Office2013ColorTable.Colors;

				if (this.StyleResolved == MenuStyle.OwnerStyled)
					return Office2013ColorTable.Colors;

				return null;
			}
		}
		#endregion MSColors

		#region ThemesActive

		internal static bool ThemesActive
		{
			get
			{
				// All three theme checks must pass. Only the VisualStudio2005 branch of
				// Draw2003Item reads this, to switch the icon column to a blended gradient.
				if ( XPThemes.ThemesSupported && XPThemes.IsThemeActive && XPThemes.AppControlsThemeThemed )
					return true;

				return false;
			}
		}
		#endregion //ThemesActive

		#region Image

		/// <summary>
		/// Holds either an Image or a key into the context menu's ImageList. GetImage resolves the
		/// key each time the item is drawn, so the lookup uses whatever ImageList the menu has at
		/// that moment.
		/// </summary>
		private object image;

		/// <summary>
		/// Using this property one can either set an Image object or a string key for the image to use. If a string key is set, the image is taken from the image list associated with the context menu to which the menu item belongs.
		/// </summary>
		public object Image
		{
			set
			{
				this.image = value;
			}
			get
			{
				return this.image;
			}
		}

		#endregion // Image

		#region OnMeasureItem

		/// <summary>
		/// Overriden. Called by the system
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMeasureItem( MeasureItemEventArgs e )
		{
			// The base call raises MeasureItem first. Its width and height are then replaced
			// unconditionally, so values set by a MeasureItem handler are overwritten by
			// GetItemSize.
			base.OnMeasureItem( e );

			Size size = this.GetItemSize( e );
			e.ItemHeight = size.Height;
			e.ItemWidth = size.Width;
		}

		#endregion // OnMeasureItem

		#region OnDrawItem

		/// <summary>
		/// Overriden. Called by the system
		/// </summary>
		/// <param name="e"></param>
		protected override void OnDrawItem( DrawItemEventArgs e )
		{
			// The base call raises DrawItem before this class paints, and every style's drawing
			// routine begins by painting the item's background over what a DrawItem handler drew.
			base.OnDrawItem( e );

			this.DrawMenuItem( e );
		}

		#endregion // OnDrawItem

		#region CloneMenu

		/// <summary>
		/// Overriden. 
		/// </summary>
		public override MenuItem CloneMenu( )
		{
			// CloneMenu(this) copies the base MenuItem state into the new item. Image and Tag are
			// then assigned by reference, so the clone shares the same Image object or key.
			// MakeImageTransparent is not carried over, so the clone starts with true.
			IGMenuItem item = new IGMenuItem( );
			item.CloneMenu( this );
			item.Image = this.Image;

			// Clone the tag as well.
			item.Tag = this.Tag;
		
			return item;
		}

		#endregion // CloneMenu

		#region GetItemSize

		/// <summary>
		/// Returns the size of the menu item
		/// </summary>
		/// <param name="e"></param>
		protected virtual Size GetItemSize( MeasureItemEventArgs e )
		{
			// Separators return SeparatorSize before the style switch. The separator checks inside
			// the per-style routines therefore never trigger from here, and separator sizes skip
			// touch and zoom adjustment.
			MenuStyle style = this.StyleResolved;

			if ( this.IsSeparator )
				return this.SeparatorSize;

			Size itemSize;

			// VisualStudio2008 and OwnerStyled are measured by Get2003ItemSize even though they
			// have their own drawing routines. Get2003ItemSize and GetXPItemSize do the same
			// arithmetic, and values without a case fall back to the XP measurement.
			switch ( style )
			{
				case MenuStyle.Standard:
					itemSize = this.GetStandardItemSize( e ); 
					break;
				case MenuStyle.Office2000:
					itemSize = this.Get2000ItemSize( e );
					break;
				case MenuStyle.OfficeXP:
					itemSize = this.GetXPItemSize( e );
					break;
				case MenuStyle.Office2003:
				case MenuStyle.VisualStudio2005:
				case MenuStyle.Office2007:
				case MenuStyle.VisualStudio2008:
				case MenuStyle.ScenicRibbon:
                case MenuStyle.Office2010:
				case MenuStyle.Office2013:
				case MenuStyle.OwnerStyled:
					itemSize = this.Get2003ItemSize( e );
					break;
				default:
					itemSize = this.GetXPItemSize( e );
					break;
			}

			// The touch adjustment works on the unzoomed size and zoom is applied afterwards, so
			// the touch metrics are scaled as well.
			IGContextMenu contextMenu = this.GetContextMenu() as IGContextMenu;
			if ( contextMenu != null )
				itemSize = contextMenu.AdjustForTouchMode(null, itemSize);

			// Apply the zoom and dpi scaling to the menu dimensions.
			float? combinedZoom = this.GetCombinedZoomFactorAndDpiScalingFactorResolved();

			// For an item in an IGContextMenu the factor is never null, because it is at least the
			// DPI factor. Only items outside such a menu keep their raw size. For example, a
			// measured width of 130 with a combined factor of 1.5 becomes roughly 195.
			if (combinedZoom != null)
			{
				float combinedZoomFactor = (float)combinedZoom;

				itemSize.Width = Utilities.GetZoomedValue(itemSize.Width, combinedZoomFactor, false);
				itemSize.Height = Utilities.GetZoomedValue(itemSize.Height, combinedZoomFactor, false);
			}

			return itemSize;
		}

		#endregion // GetItemSize

		#region DrawMenuItem

		/// <summary>
		/// Actually draws the menu. Derived classes can override this to draw custom menu styles.  All other
		/// methods can be left unchanged.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void DrawMenuItem( DrawItemEventArgs e )
		{
			MenuStyle style = this.StyleResolved;

			// VisualStudio2008 is drawn by Draw2008Item but measured by Get2003ItemSize.
			// OwnerStyled is drawn by DrawOwnerStyledItem. The styles listed together here share
			// Draw2003Item, and unknown values fall back to the XP drawing.
			switch ( style )
			{
				case MenuStyle.Standard:
					this.DrawStandardItem( e );
					break;
				case MenuStyle.Office2000:
					this.Draw2000Item( e );
					break;
				case MenuStyle.OfficeXP:
					this.DrawXPItem( e );
					break;
				case MenuStyle.Office2003:
				case MenuStyle.VisualStudio2005:
				case MenuStyle.Office2007:
                case MenuStyle.ScenicRibbon:
				case MenuStyle.Office2010:
				case MenuStyle.Office2013:
					this.Draw2003Item( e );
					break;
				case MenuStyle.VisualStudio2008:
					this.Draw2008Item( e );
					break;
                case MenuStyle.OwnerStyled:
                    this.DrawOwnerStyledItem( e );
                    break;
                default:
					this.DrawXPItem( e );
					break;
			}
		}

		#endregion // DrawMenuItem

		#region IsBottomItem

		/// <summary>
		/// This method accepts an index and returns true if
		/// The item at the index passed in is the last item followed
		/// by a separator (or the last item in the menu item collection).
		/// </summary>
		/// <returns>True if the item's the last item by itself or the 
		/// item is the last item in the items collection that has a
		/// separator after it.</returns>
		protected bool IsBottomItem( int index )
		{
			// An item with no parent is never treated as a bottom item, so callers shrink it by
			// one pixel as they do for a middle item. Example with siblings [A, B, "-", C]: index
			// 0 gives false; index 1 gives true because the next item is a separator; index 3
			// gives true because Count - 1 = 3 is not below it.
			if ( null == this.Parent )
				return false;

			// This check is also true for any index past the end, so the lookup of index + 1 below
			// never goes out of range.
			if ( this.Parent.MenuItems.Count - 1 <= index )
				return true;

			MenuItem item = this.Parent.MenuItems[ index + 1 ];

			if ( "-" == item.Text )
				return true;

			// A BarBreak or Break on the next item starts a new column, which also ends this
			// item's run.
			if ( item.BarBreak )
				return true;
			else
				return item.Break;
		}

		#endregion // IsBottomItem

		#region GetStringFormat

		/// <summary>
		/// Returns the string format to use when drawing the menu item.
		/// </summary>
		/// <param name="selected"></param>
		/// <returns></returns>
		protected StringFormat GetStringFormat( bool selected )
		{
			// The selected flag has no effect on the format. Callers dispose the returned
			// StringFormat, and DrawText changes its Alignment while drawing.
			bool isRTL = this.IsRightToLeft;

			StringFormat format = new StringFormat( StringFormatFlags.FitBlackBox | StringFormatFlags.NoWrap );

			if ( isRTL )
				format.FormatFlags |= StringFormatFlags.DirectionRightToLeft;

			// Show underlines the character after an ampersand, and NoWrap keeps each item's text
			// on one line.
			format.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			format.Alignment = StringAlignment.Near;
			format.LineAlignment = StringAlignment.Center;
			return format;
		}

		#endregion // GetStringFormat

		#region GetImageSize

		/// <summary>
		/// This method checks of the user of this class specified the ImageSizeDefault 
		/// property on the IGContextMenu. If not, default size of 16x16 is used.
		/// </summary>
		/// <returns>Size of the arrow glyph</returns>
		protected Size GetImageSize( )
		{
			// Use the image size of the IGContextMenu if there is one, otherwise the default size.
			Size imgSize = IGContextMenu.ImageSizeDefault;
            // Without an IGContextMenu the static default size is used.
            IGContextMenu cm = this.GetContextMenu() as IGContextMenu;
			if ( null != cm )
				imgSize = cm.ImageSize;

			Size padding = this.ImageAreaPadding;
			// Grows the image to fill the menu font height when image plus padding would be
			// shorter. Example: a 16x16 image with 4 pixels of vertical padding and a 22-pixel
			// menu font gives 20 < 22, so the image becomes 18x18. The result is always square in
			// that case.
			if ( imgSize.Height + padding.Height < System.Windows.Forms.SystemInformation.MenuFont.Height )
			{
				int size = System.Windows.Forms.SystemInformation.MenuFont.Height - padding.Height;
				imgSize = new Size( size, size );
			}

			return imgSize;
		}

		#endregion // GetImageSize

		#region ImageAreaPadding

		/// <summary>
		/// Returns the padding around the image, scaled to the dpi of the source control.
		/// </summary>
		protected virtual Size ImageAreaPadding
		{
			get
			{
				// The padding is built from unscaled values and DPI-scaled at the end. Traced:
				// Office2000 gives 2+1+1=4 wide by 2+1=3 high; OfficeXP through Office2013 give
				// 2+2+3=7 by 4; Standard, OwnerStyled and any other style give 4 by 4.
				Size imageAreaPadding = Size.Empty;

				switch (this.StyleResolved)
				{
					case MenuStyle.Office2000:
						imageAreaPadding += new Size(2, 2);
						imageAreaPadding += new Size(1, 1);

						imageAreaPadding.Width += 1;
						break;
					case MenuStyle.OfficeXP:
					case MenuStyle.Office2003:
					case MenuStyle.VisualStudio2005:
					case MenuStyle.Office2007:
					case MenuStyle.VisualStudio2008:
                    case MenuStyle.ScenicRibbon:
                    case MenuStyle.Office2010:
					case MenuStyle.Office2013:
						imageAreaPadding += new Size(2, 2);
						imageAreaPadding += new Size(2, 2);

						imageAreaPadding.Width += 3;

						break;
					case MenuStyle.Standard:
					default:
						imageAreaPadding += new Size(4, 4);
						break;
				}


				Control control = this.GetControl();
				// Scales with the context menu's SourceControl, which is null for items outside a
				// context menu.
				imageAreaPadding = DpiUtilities.ConvertToScaledDpi(control, imageAreaPadding);

				return imageAreaPadding;
			}
		}

		#endregion // ImageAreaPadding

		#region GetImageAreaSize

		/// <summary>
		/// Returns the size of the area used to draw the image.
		/// </summary>
		/// <returns></returns>
		protected virtual Size GetImageAreaSize( )
		{
			Size imageRectSize = GetImageSize( );

			// Example: an 18x18 image with the XP group's 7x4 padding at unit scaling gives a
			// 25x22 area. The drawing routines then replace the height with the item's full
			// height.
			imageRectSize += this.ImageAreaPadding;

			return imageRectSize;
		}

		#endregion // GetImageAreaSize

		#region DrawMenuGlyph

		// The default Win32 implementation (that is used by the .Net Framework) draws
		// the check and radio check glyphs in black.
		// 
		/// <summary>
		/// Like ControlPaint.DrawMenuGlyph, except that it draws the glyphs in the specified foreColor.
		/// </summary>
		/// <param name="g"></param>
		/// <param name="rect"></param>
		/// <param name="glyph"></param>
		/// <param name="foreColor"></param>
		protected static void DrawMenuGlyph( Graphics g, Rectangle rect, MenuGlyph glyph, Color foreColor )
		{
			// Draw the glyph to a temporary bitmap having a black and white colors.
			// 
			Bitmap bmpTemp = null;
			Graphics gTemp = null;
			Graphics gTemp2 = null;
			Bitmap bmpTemp2 = null;
			ImageAttributes imgAttr = null;

			try
			{
				// Passing g makes each temporary bitmap take that Graphics' resolution. A zero
				// width or height in rect makes the Bitmap constructor throw, and the finally
				// block still runs.
				bmpTemp = new Bitmap( rect.Width, rect.Height, g );
				gTemp = Graphics.FromImage( bmpTemp );
				Rectangle glyphRect = new Rectangle( 0, 0, rect.Width, rect.Height );
				ControlPaint.DrawMenuGlyph( gTemp, glyphRect, glyph );

				// Now draw it to the original graphics. And as we draw, recolor it.
				// 
				bmpTemp2 = new Bitmap( rect.Width, rect.Height, g );
				gTemp2 = Graphics.FromImage( bmpTemp2 );
				imgAttr = new ImageAttributes( );
				ColorMap cm1 = new ColorMap( );
				cm1.OldColor = Color.Black;
				cm1.NewColor = foreColor;
				ColorMap cm2 = new ColorMap( );
				cm2.OldColor = Color.White;
				cm2.NewColor = Color.Transparent;
                imgAttr.SetRemapTable(new ColorMap[] { cm1, cm2 });
				gTemp2.DrawImage( bmpTemp, glyphRect, 0, 0, rect.Width, rect.Height, 
					GraphicsUnit.Pixel, imgAttr );
				
				// rect is a value copy, so shifting it one pixel right moves only this glyph and
				// not the caller's rectangle.
				rect.X ++;
				g.DrawImageUnscaled( bmpTemp2, rect );
			}
			finally
			{
				// Disposes whatever was created before any failure; the null checks skip objects
				// that were never allocated.
				if ( null != bmpTemp2 )
					bmpTemp2.Dispose( );
				if ( null != gTemp2 )
					gTemp2.Dispose( );
				if ( null != imgAttr )
					imgAttr.Dispose( );

				if ( null != bmpTemp )
					bmpTemp.Dispose( );
				if ( null != gTemp )
					gTemp.Dispose( );
			}
		}

		#endregion // DrawMenuGlyph

		#region GetImage

		/// <summary>
		/// Returns an Image, taking into account both the Image property
		/// being set as well as the Image string. Currently can not
		/// handle ImageIndex.
		/// </summary>
		/// <returns></returns>
		protected virtual object GetImage( )
		{
			// A direct Image wins. Any other non-null value is treated as an ImageList key and
			// needs an IGContextMenu with an ImageList. Otherwise no image is drawn, and checked
			// items fall back to a glyph.
			if ( this.image is Image )
				return this.image;

			if ( null == this.image )
				return null;

			IGContextMenu context = this.GetContextMenu() as IGContextMenu;

			if (context == null || context.ImageList == null)
				return null;

			return AppearanceData.GetImageFromImageList(this.image, context.ImageList);
		}

		#endregion // GetImage

		#region DrawText

		/// <summary>
		/// This method draws the Text and Shortcut strings
		/// if a shortcut string is available.
		/// </summary>
		/// <param name="g"></param>
		/// <param name="foreColor"></param>
		/// <param name="textRect"></param>
		/// <param name="stringFormat"></param>
		protected void DrawText( Graphics g, Color foreColor, Rectangle textRect, StringFormat stringFormat )
		{
			// Always dispose the font we create.
			Font font = SystemInformation.MenuFont;
			Font fontProvided = null;

			try
			{
				// Apply the zoom to the menu font.
				float? combinedZoom = this.GetCombinedZoomFactorAndDpiScalingFactorResolved();

				// For items in an IGContextMenu the factor is always present, so the text is
				// normally drawn with a scaled copy of the menu font, matching the scaling
				// GetItemSize applied to the measured size.
				if (combinedZoom != null)
				{
					fontProvided = Utilities.GetFontForZoomFactor(font, (float)combinedZoom, false);
					font = fontProvided;
				}

				// Apply a 0.5 offset to the rectangle, as ControlPaint also does.
				//
				RectangleF textRectf = new RectangleF( textRect.X, textRect.Y, textRect.Width, textRect.Height );
				textRectf.Offset( 0.5f, 0.5f );

				SolidBrush foreBrush = Utilities.CreateSolidBrush( foreColor );

				try
				{
					bool share = this.ShowShortcutResolved;
					// Text and shortcut are drawn into the same rectangle with opposite
					// alignments. Left-to-right, the text gets Near and the shortcut Far;
					// right-to-left with a shortcut, the text gets Far and the shortcut Near.
					stringFormat.Alignment = share && this.IsRightToLeft ? StringAlignment.Far : StringAlignment.Near;

					DrawUtility.DrawString( g, this.Text, font, foreBrush, textRectf, stringFormat );
					
					if ( share )
					{
						string shareString = this.ShortcutString;
						stringFormat.Alignment = this.IsRightToLeft ? StringAlignment.Near : StringAlignment.Far;
						
						DrawUtility.DrawString( g, shareString, font, foreBrush, textRectf, stringFormat );
					}
				}
				finally
				{
					// The brush has its own finally block, so it is released even if drawing
					// throws, before the outer finally releases the zoomed font.
					if ( null != foreBrush )
						foreBrush.Dispose( );
				}
			}
			finally
			{
				if ( fontProvided != null )
					fontProvided.Dispose();
			}
		}

		#endregion // DrawText

		#region DrawXPItem

		private static Pen CreatePen( Pen oldPen, Color color, float width )
		{
			// Handing the previous pen back in makes each drawing routine hold at most one pen,
			// which it disposes once at the end. Passing null always allocates a new pen that the
			// caller must dispose.
			if ( null == oldPen )
				return Utilities.CreatePen( color, width );
			
			// Making pens is expensive. Simply reuse the pen.
			// 
			oldPen.Color = Utilities.GetNonSystemColor( color );
			oldPen.Width = width;
			return oldPen;
		}

		private static void FillRect( Graphics g, Rectangle rect, Color color )
		{
			// A brush is created and released on every call.
			Brush brush = Utilities.CreateSolidBrush( color );
			g.FillRectangle( brush, rect );
			brush.Dispose( );
		}

		private static void DrawDisabledImage( Graphics g, Image img, Point destination, Size imgSize )
		{
			if ( null == img || null == g )
				return;

			Image tmpImg = img;
			Image bmp = null;
			Graphics gtmp = null;
			try
			{
				// If the image sizes don't match up then resize it.
				// 
				if ( tmpImg.Size != imgSize )
				{
					bmp = new Bitmap( imgSize.Width, imgSize.Height, g );
					gtmp = Graphics.FromImage( bmp );
					gtmp.DrawImage( tmpImg, 0, 0, imgSize.Width, imgSize.Height );
					tmpImg = bmp;
				}

				// Draws the resized copy when one was made, and the caller's image otherwise. The
				// image passed in is never disposed here.
				DrawUtility.DrawImageDisabled( g, tmpImg, destination.X, destination.Y, Color.Transparent );
			}
			finally
			{
				if ( null != bmp )
					bmp.Dispose( );
				if ( null != gtmp )
					gtmp.Dispose( );
			}
		}

		private static Image CopyImageHelper( Image original, Size imageSize, bool makeTransparent )
		{
			// The copy is scaled to imageSize. The parameterless MakeTransparent uses the bitmap's
			// lower-left pixel color as the transparent color. Any failure there is ignored and
			// the untreated copy is still returned. The caller owns the returned image and
			// disposes it.
			Image image = DrawUtility.CopyImage( original, null, imageSize );

			if ( makeTransparent && image is Bitmap )
			{
				try
				{
					((Bitmap)image).MakeTransparent( );
				}
				catch { }
			}

			return image;
		}

		private void DrawXPItem( DrawItemEventArgs e )
		{
			// The XP layout draws in this order: the full-item background, the icon column, the
			// selection highlight, and then either the separator line or the image, check and
			// text.
			bool isBottomItem = this.IsBottomItem( e.Index );

			Rectangle rect = e.Bounds;
			bool isSeparator = this.IsSeparator;
			// Selection comes from the draw state. A disabled item loses it only when the context
			// menu's HighlightDisableItemsResolved is False, so Default and True still highlight
			// it.
			bool selected    = 0 != ( DrawItemState.Selected & e.State );

            // Disabled items are not highlighted unless the context menu asks for it.
            IGContextMenu context = this.GetContextMenu() as IGContextMenu;
            if (!this.Enabled && context != null && context.HighlightDisableItemsResolved == DefaultableBoolean.False)
                selected = false;

			FillRect( e.Graphics, rect, Infragistics.Shared.XPItemColor.MenuDroppedBackColor );

			// Shrinking by one keeps DrawRectangle, which covers Width+1 by Height+1 pixels,
			// inside the item bounds.
			rect.Size -= new Size( 1, 1 );

			// A non-bottom item loses one more pixel of height, matching the extra pixel that
			// GetXPItemSize adds for it.
			if ( ! isBottomItem )
				rect.Height --;

			Size imageSize = this.GetImageSize( );
			Size imageRectSize = this.GetImageAreaSize();
			Rectangle rectDisplay = e.Bounds;
			// The icon column always spans the item's full height, whatever the image size.
			imageRectSize.Height = rectDisplay.Height;
			Pen pen = null;

			bool isRTL = this.IsRightToLeft;
			Rectangle imgRect = new Rectangle( rect.Location, imageRectSize );
			// Right-to-left mirrors the column within rect so that it sits at the right edge.
			if ( isRTL )
				UIElementDrawParams.MirrorRect( rect, ref imgRect, false );

			FillRect( e.Graphics, imgRect, Infragistics.Shared.XPItemColor.MenuIconArea );

			// rect now starts at bounds.X+1 with a width of bounds.Width-3, leaving one pixel of
			// background on each side of the highlight border.
			rect.Width -= 2;
			// Move by 1 pixel horizontally
			rect.X++;

			if ( !isSeparator & selected )
			{
				FillRect( e.Graphics, rect, Infragistics.Shared.XPItemColor.HighlightMouseOver );

				// Draw the border around the rect
				pen = CreatePen( pen, Infragistics.Shared.XPItemColor.HighlightBorder, 1 );
				e.Graphics.DrawRectangle( pen, rect );
			}

			if ( isSeparator )
			{
                // Example: with a 25-pixel image area and a PreTextSpace of 8, the line starts 33
                // pixels past rect.X, runs to rect's right edge, and sits one pixel below the top.
                rect.X += PreTextSpace + imageRectSize.Width;
				rect.Width -= PreTextSpace + imageRectSize.Width;
				rect.Y ++;
				Point start = rect.Location;
				Point end   = start;
				end.X += rect.Width;
				// The endpoints are mirrored across the full item bounds, so the indent moves to
				// the right side.
				if ( isRTL )
				{
					UIElementDrawParams.MirrorPoint( e.Bounds, ref start );
					UIElementDrawParams.MirrorPoint( e.Bounds, ref end );
                }

				pen = CreatePen( pen, Infragistics.Shared.XPItemColor.ToolSeparator, 1 );
				e.Graphics.DrawLine( pen, start, end );
			}
			else
			{
				Point imgStartPt = rect.Location;
				// In touch mode the image start point is aligned to the middle of rect before any
				// mirroring.
				this.AdjustImageStartPointForTouchMode( ref imgStartPt, imageSize, rect );
				// Mirroring the point gives the image's right edge, so subtracting the image width
				// gets back its left edge.
				if ( isRTL )
				{
					UIElementDrawParams.MirrorPoint( rect, ref imgStartPt );
					imgStartPt.X -= imageSize.Width;
				}

				if ( this.Checked )
				{
					// Draw a "Checked" rect around the image area.
					//
					int smallOffset  = isRTL ? -3 : 1;
					Rectangle	rcChecked = new Rectangle( imgStartPt.X + smallOffset, imgStartPt.Y + 1, imageSize.Width + 3, imageSize.Height + 3 );

					if ( selected )
						FillRect( e.Graphics, rcChecked, Infragistics.Shared.XPItemColor.HighlightMouseDown );

					// Draw the border around the rect
					pen = CreatePen( pen, Infragistics.Shared.XPItemColor.HighlightBorder, 1 );
					e.Graphics.DrawRectangle(pen, rcChecked);
				}
				
				rect.Inflate( -1, -1 );
				Image img = this.GetImage( ) as Image;

				Control control = this.GetControl();
				// The image sits 3 DPI-scaled pixels inside the start point. Right-to-left moves
				// it a further 4 scaled pixels left.
				int offset = DpiUtilities.ConvertToScaledDpi(control, 3);
				Rectangle rcImage = new Rectangle(imgStartPt.X + offset, imgStartPt.Y + offset, imageSize.Width, imageSize.Height );
				if ( isRTL )
                    rcImage.X -= DpiUtilities.ConvertToScaledDpi(control, 4);

				if ( null != img )
				{
					Image translucentImage = img;
					Image translucentImageRef = null;

                    try
                    {
                        // Only bitmaps are copied, resized to imageSize and optionally made
                        // transparent; other Image types are drawn as they are. Only the copy is
                        // disposed in finally, never the caller's image.
                        if (translucentImage is Bitmap)
                        {
                            Image tmpTranslucent = CopyImageHelper(translucentImage, imageSize, this.makeImageTransparent);
                            translucentImageRef = tmpTranslucent;
                            translucentImage = tmpTranslucent;
                        }

                        // A selected image gets a shadow and is shifted up and to the left.
                        offset = DpiUtilities.ConvertToScaledDpi(control, 1);
                        if (selected)
                        {
                            DrawDisabledImage(e.Graphics, translucentImage, new Point(rcImage.X + offset, rcImage.Y + offset), imageSize);
                            e.Graphics.DrawImage(translucentImage, rcImage.X - offset, rcImage.Y - offset, imageSize.Width, imageSize.Height);
                        }
                        else if (this.Enabled)
                            e.Graphics.DrawImage(translucentImage, rcImage.X, rcImage.Y, imageSize.Width, imageSize.Height);
                        else
                            DrawDisabledImage(e.Graphics, translucentImage, new Point(rcImage.X, rcImage.Y), imageSize);
                    }
                    finally
                    {
                        if (translucentImageRef != null)
							translucentImageRef.Dispose();
                    }
                }
				else if ( this.Checked )
				{
					// A checked item without an image shows a check mark, or a bullet when
					// RadioCheck is set, recolored to MenuText.
					MenuGlyph menuGlyph = this.RadioCheck ? MenuGlyph.Bullet : MenuGlyph.Checkmark;
					Color glyphColor = SystemColors.MenuText;

					DrawMenuGlyph( e.Graphics, rcImage, menuGlyph, glyphColor );
				}

				// The text rect loses the icon column's width. Left-to-right, it starts after the
				// column and also gives up ArrowAreaWidth on the right. Right-to-left, it keeps
				// its X, so the width comes off the right side, where the mirrored column sits.
				rect.Width -= imageRectSize.Width;

				if ( ! isRTL )
				{
					rect.X += imageRectSize.Width;
					rect.Width -= this.ArrowAreaWidth;
				}
					
				// Disabled takes precedence over selected; selected items use MenuText and all
				// others WindowText.
				Color foreColor;
				if ( ! this.Enabled )
					foreColor = SystemColors.GrayText;
				else if ( selected )
					foreColor = SystemColors.MenuText;
				else
					foreColor = SystemColors.WindowText;

				StringFormat stringFormat = this.GetStringFormat( selected );

				try 
				{
					this.DrawText( e.Graphics, foreColor, rect, stringFormat );
				}
				finally 
				{
					if ( null != stringFormat )
						stringFormat.Dispose( );
				}
			}

			// Release the cached objects.
			// 
			if ( null != pen )
				pen.Dispose( );
		}

		private void AdjustImageStartPointForTouchMode( ref Point imgStartPt, Size imgSize, Rectangle rect )
		{
			IGContextMenu contextMenu = this.GetContextMenu() as IGContextMenu;
			// Only an IGContextMenu with TouchMetricsEnabled moves the point; otherwise it is left
			// as passed in.
			if (contextMenu != null && contextMenu.TouchMetricsEnabled)
			{
				Rectangle alignedRect = new Rectangle(imgStartPt, imgSize);
				DrawUtility.AdjustVAlign(VAlign.Middle, ref alignedRect, rect);
				imgStartPt = alignedRect.Location;
			}
		}

		private Size GetXPItemSize( MeasureItemEventArgs e )
		{
			if ( this.IsSeparator )
				return this.SeparatorSize;

			bool isBottomItem = this.IsBottomItem( e.Index );
			Size imgAreaSize = this.GetImageAreaSize( );
			Font font        = SystemInformation.MenuFont;
			StringFormat sf  = this.GetStringFormat( false );
            // Text is measured with the unscaled menu font. GetItemSize scales the finished size,
            // which matches the scaled font that DrawText draws with.
            Size size = Size.Ceiling(DrawUtility.MeasureString(e.Graphics, this.Text, font,
				new PointF(0,0), sf) );

			if ( this.ShowShortcutResolved )
			{
				string shareString = this.ShortcutString;
                Size shareStringSize = Size.Ceiling( DrawUtility.MeasureString( e.Graphics, shareString, font,
                    new PointF(0,0), sf) );

				// The 3 pixels separate the text from the shortcut, and the height is that of the
				// taller string.
				size.Width += shareStringSize.Width + 3;
				size.Height = Math.Max( size.Height, shareStringSize.Height );
			}
							
			// Example: a 25x22 image area, a PreTextSpace of 8, 50x15 text, a 40x15 shortcut and
			// no submenu give a width of 25+8+(50+40+3)+0=126 and a height of max(22,15)=22.
			int width = imgAreaSize.Width + this.PreTextSpace + size.Width + this.ArrowAreaWidth;
			int height = Math.Max( imgAreaSize.Height, size.Height );
			Size itemSize = new Size( width, height );

			// Adds the margins the drawing routine uses up: 2 each way plus 2 more in width,
			// giving 130x24 in the example above. A non-bottom item gets one more pixel of height,
			// giving 130x25.
			itemSize += new Size(2,2);
			itemSize.Width += 2;
			if ( ! isBottomItem )
				itemSize.Height += 1;
			
			// Release the cached objects.
			// 
			if ( null != sf )
				sf.Dispose( );

			return itemSize;
		}

		#endregion // DrawXPItem

		#region Draw2003Item

		/// <summary>
		/// Used for Office2003, VisualStudio2005, Office2007, ScenicRibbon, Office2010 and
		/// Office2013. It follows the XP geometry but takes its colors from MSColors and chooses
		/// highlight, check-box and text colors per style.
		/// </summary>
		private void Draw2003Item( DrawItemEventArgs e )
		{
			bool isBottomItem = this.IsBottomItem( e.Index );

			Rectangle rect    = e.Bounds;
			bool isSeparator   = this.IsSeparator;
			bool selected      = 0 != ( DrawItemState.Selected & e.State );

			IGContextMenu context = this.GetContextMenu() as IGContextMenu;
			if ( !this.Enabled && context != null && context.HighlightDisableItemsResolved == DefaultableBoolean.False)
				selected = false;

			FillRect( e.Graphics, rect, this.MSColors.MenuDroppedBackColor );

			rect.Size -= new Size( 1, 1 );

			// If it's not at the bottom then the line drawn on the rect's bottom would overlap
			// onto the next item, so shrink by one to accomodate that line. 
			//
			if ( ! isBottomItem )
				rect.Height --;

			Size imageSize = this.GetImageSize( );
			Size imageRectSize = this.GetImageAreaSize( );
			Rectangle rectDisplay = e.Bounds;
			imageRectSize.Height = rectDisplay.Height;
			Pen pen = null;

			bool isRTL = this.IsRightToLeft;
			Rectangle imgRect = new Rectangle( rect.Location, imageRectSize );
			if ( isRTL )
				UIElementDrawParams.MirrorRect( rect, ref imgRect, false );

            // The icon column gets a horizontal light-to-dark gradient from the style's table.
            using (LinearGradientBrush brush = new LinearGradientBrush(imgRect,
                this.MSColors.MenuIconAreaGradientLight,
                this.MSColors.MenuIconAreaGradientDark, 
                LinearGradientMode.Horizontal))
			{
				// With themes active, VisualStudio2005 reshapes the gradient with a blend. The
				// dark color's share is 10% at the middle, 35% at 60% of the width, and full from
				// 95% to the right edge.
				if ( this.StyleResolved == MenuStyle.VisualStudio2005 && ThemesActive )
				{
					Blend blend = new Blend( );
					float[]	rgfFactors		= new float[] { 0.0f, .1f, .35f, 1.0f, 1.0f };
					float[] rgfPositions	= new float[] { 0.0f, .5f, .6f,  .95f, 1.0f };
					blend.Factors = rgfFactors;
					blend.Positions = rgfPositions;
					brush.Blend = blend;
				}

				e.Graphics.FillRectangle( brush, imgRect );
			}

			Control ctrl = this.GetControl();

			rect.Width -= 2;
			// Move by 1 pixel horizontally
			rect.X ++;

			if ( !isSeparator & selected )
			{
                // ScenicRibbon takes the Office2007 colors for this highlight. With factor 0 up to
                // the midpoint and 1 at the bottom, the blend keeps the top half at the dark start
                // color and ramps the lower half to the light color. A white overlay fading from
                // alpha 240 to 50 is then laid over the top half.
                if (this.StyleResolved == MenuStyle.Office2007 || this.StyleResolved == MenuStyle.ScenicRibbon)
				{
					float bottomOfHighlightRatio = 0.5f;

                    LinearGradientBrush gradientBrush = new LinearGradientBrush(rect,
                        Office2007ColorTable.Colors.ButtonHighlightGradientDark, Office2007ColorTable.Colors.ButtonHighlightGradientLight,
                        LinearGradientMode.Vertical);

					Blend gradientBlend2 = new Blend( 3 );
					gradientBlend2.Positions = new float[] { 0f, bottomOfHighlightRatio, 1f }; 
					gradientBlend2.Factors = new float[] { 0f, 0f, 1f };
					gradientBrush.Blend = gradientBlend2;
					 
					e.Graphics.FillRectangle( gradientBrush, rect );

					Rectangle glassRect = rect;
					// The overlay height is truncated: a 21-pixel rect gives a 10-pixel overlay.
					int glassHeight = (int)( rect.Height * bottomOfHighlightRatio );
					glassRect.Height = glassHeight;

					Color highlight = Color.FromArgb( 240, Color.White );
					Color fadedWhite = Color.FromArgb( 50, Color.White );

					LinearGradientBrush gradientBrush2 = new LinearGradientBrush( glassRect, 
						highlight, fadedWhite,
						LinearGradientMode.Vertical );
					e.Graphics.FillRectangle( gradientBrush2, glassRect );

					// Brushes are IDisposable, so we should dispose them.
					gradientBrush.Dispose();
					gradientBrush2.Dispose();

                    // The border colors also come from the Office2007 table, so ScenicRibbon uses
                    // them too.
                    DrawUtility.DrawOffice2007RibbonButtonBorders(e.Graphics, rect, rect, Corners.None,
                        Office2007ColorTable.Colors.ButtonHighlightBorderGradientDark, Office2007ColorTable.Colors.ButtonHighlightBorderGradientLight,
                        Office2007ColorTable.Colors.ButtonHighlightBorderInner);
				}
                else if (this.StyleResolved == MenuStyle.Office2010)
                {
                    // Fill the rect
                    float bottomOfHighlightRatio = 0.5f;
                    // The same two-layer highlight as Office2007, with Office2010 colors and the
                    // Office2010 border routine.
                    LinearGradientBrush gradientBrush = new LinearGradientBrush(rect,
                        Office2010ColorTable.Colors.ButtonHighlightGradientDark, Office2010ColorTable.Colors.ButtonHighlightGradientLight,
                        LinearGradientMode.Vertical);

                    Blend gradientBlend2 = new Blend(3);
                    gradientBlend2.Positions = new float[] { 0f, bottomOfHighlightRatio, 1f };
                    gradientBlend2.Factors = new float[] { 0f, 0f, 1f };
                    gradientBrush.Blend = gradientBlend2;

                    e.Graphics.FillRectangle(gradientBrush, rect);

                    Rectangle glassRect = rect;
                    int glassHeight = (int)(rect.Height * bottomOfHighlightRatio);
                    glassRect.Height = glassHeight;

                    Color highlight = Color.FromArgb(240, Color.White);
                    Color fadedWhite = Color.FromArgb(50, Color.White);

                    LinearGradientBrush gradientBrush2 = new LinearGradientBrush(glassRect,
                        highlight, fadedWhite,
                        LinearGradientMode.Vertical);

                    e.Graphics.FillRectangle(gradientBrush2, glassRect);

                    // Brushes are IDisposable, so we should dispose them.
                    gradientBrush.Dispose();
                    gradientBrush2.Dispose();

                    DrawUtility.DrawOffice2010ButtonBorders(e.Graphics,
                        rect, rect, Corners.None,
                       Office2010ColorTable.Colors.ButtonHighlightBorderColor, Office2010ColorTable.Colors.ButtonHighlightBorderInner);
                }
                else if (this.StyleResolved == MenuStyle.Office2013)
                {
                    // Office2013 highlights with a flat fill and no border.
                    FillRect(e.Graphics, rect, Office2013ColorTable.Colors.MenuItemBackColor);
                }
				else
				{
                    // Office2003 and VisualStudio2005 reach this branch: a fill with the table's
                    // highlight color, outlined with a one-pixel ToolBorder rectangle.
                    FillRect( e.Graphics, rect, this.MSColors.HighlightPopupMenuItem );

                    pen = CreatePen(pen, this.MSColors.ToolBorder, 1);
                    e.Graphics.DrawRectangle(pen, rect);
				}
			}

			if ( isSeparator )
			{
                rect.X += PreTextSpace + imageRectSize.Width;
				rect.Width -= PreTextSpace + imageRectSize.Width;
				rect.Y ++;
				Point start = rect.Location;
				Point end = start;
				end.X += rect.Width;
				if ( isRTL )
				{
					UIElementDrawParams.MirrorPoint( e.Bounds, ref start );
					UIElementDrawParams.MirrorPoint( e.Bounds, ref end );
                }

				// The separator uses the same geometry as the XP item and the table's
				// SeparatorDark color.
				Color sepColor = this.MSColors.SeparatorDark;
				
				pen = CreatePen( pen, sepColor, 1 );
                e.Graphics.DrawLine( pen, start, end );
            }
			else
			{
				Point imgStartPt = rect.Location;
				this.AdjustImageStartPointForTouchMode( ref imgStartPt, imageSize, rect );
				if ( isRTL )
				{
					UIElementDrawParams.MirrorPoint( rect, ref imgStartPt );
					imgStartPt.X -= imageSize.Width;
				}

				if ( this.Checked )
				{
					// Draw a "Checked" rect around the image area.
					//
					int smallOffset  = isRTL ? -3 : 1;
					Rectangle	rcChecked = new Rectangle( imgStartPt.X + smallOffset, imgStartPt.Y + 1, imageSize.Width + 3, imageSize.Height + 3 );

                    if (this.Enabled)
                    {
                        // Enabled check-box fill: Office2003 and VisualStudio2005 use the dark
                        // pressed color when selected and the light one otherwise. The four newer
                        // styles use their own table's image back color whatever the selection.
                        // Disabled items get only a GrayText outline.
                        if (selected && this.StyleResolved != MenuStyle.Office2007 && this.StyleResolved != MenuStyle.ScenicRibbon
                            && this.StyleResolved != MenuStyle.Office2010 && this.StyleResolved != MenuStyle.Office2013)
                            FillRect(e.Graphics, rcChecked, this.MSColors.HighlightPressedGradientDark);
                        else if (this.StyleResolved == MenuStyle.Office2007)
                            FillRect(e.Graphics, rcChecked, Office2007ColorTable.Colors.ContextMenuImageBackColor);
                        else if (this.StyleResolved == MenuStyle.ScenicRibbon)
                            FillRect(e.Graphics, rcChecked, ScenicRibbonColorTable.Colors.ContextMenuImageBackColor);
                        else if (this.StyleResolved == MenuStyle.Office2010)
                            FillRect(e.Graphics, rcChecked, Office2010ColorTable.Colors.ContextMenuImageBackColor);
                        else if (this.StyleResolved == MenuStyle.Office2013)
                            FillRect(e.Graphics, rcChecked, Office2013ColorTable.Colors.ContextMenuImageBackColor);
                        else
                            FillRect(e.Graphics, rcChecked, this.MSColors.HighlightPressedGradientLight);

                        if (this.StyleResolved == MenuStyle.Office2007)
                            pen = CreatePen(pen, Office2007ColorTable.Colors.ColorBoxHotTrackedBorder1, 1);
                        else if (this.StyleResolved == MenuStyle.ScenicRibbon)
                            pen = CreatePen(pen, ScenicRibbonColorTable.Colors.ContextMenuImageBorderColor, 1);
                        else if (this.StyleResolved == MenuStyle.Office2010)
                            pen = CreatePen(pen, Office2010ColorTable.Colors.ContextMenuImageBorderColor, 1);
                        else if (this.StyleResolved == MenuStyle.Office2013)
                            pen = CreatePen(pen, Office2013ColorTable.Colors.ContextMenuImageBorderColor, 1);
                        else
                            pen = CreatePen(pen, this.MSColors.PopupMenuBorder, 1);
					}
					else
					{
						pen = CreatePen( pen, SystemColors.GrayText, 1 );
					}
					e.Graphics.DrawRectangle( pen, rcChecked );
				}

				rect.Inflate( -1, -1 );
				Image img = this.GetImage( ) as Image;

				// The right-to-left shift comes after the check box is drawn, so it moves the
				// image and glyph but not the box.
				if ( isRTL )
					imgStartPt.X -= DpiUtilities.ConvertToScaledDpi(ctrl, 4);

				if ( null != img )
				{
					Image translucentImage = img;
					Image translucentImageRef = null;

					try
					{
						if ( translucentImage is Bitmap )
						{
							Image tmpTranslucent = CopyImageHelper( translucentImage, imageSize, this.makeImageTransparent );
							translucentImageRef = tmpTranslucent;
							translucentImage = tmpTranslucent;
						}

						// Unlike the XP path, a selected image gets no shadow. Enabled images draw
						// at a 3-pixel scaled inset, and disabled ones go through
						// DrawDisabledImage.
						int offset = DpiUtilities.ConvertToScaledDpi(ctrl, 3);

						if (this.Enabled)
							e.Graphics.DrawImage(translucentImage, imgStartPt.X + offset, imgStartPt.Y + offset, imageSize.Width, imageSize.Height);
						else
							DrawDisabledImage(e.Graphics, translucentImage, new Point(imgStartPt.X + offset, imgStartPt.Y + offset), imageSize);
					}
					finally
					{
						if (translucentImageRef != null)
							translucentImageRef.Dispose();
					}
				}
				else if ( this.Checked )
				{
					MenuGlyph menuGlyph = this.RadioCheck ? MenuGlyph.Bullet : MenuGlyph.Checkmark;

					ContextMenu cm = this.GetContextMenu();

					// These four styles draw a non-radio check with the context menu's
					// Office2007CheckGlyph bitmap, unscaled and 2 pixels in. Radio items and the
					// older styles use DrawMenuGlyph 3 pixels in.
					bool usesCheckGlyph = this.StyleResolved == MenuStyle.Office2007
						|| this.StyleResolved == MenuStyle.ScenicRibbon
						|| this.StyleResolved == MenuStyle.Office2010
						|| this.StyleResolved == MenuStyle.Office2013;

					if (usesCheckGlyph && cm is IGContextMenu && !this.RadioCheck)
					{
						Bitmap checkGlyph = ((IGContextMenu)cm).Office2007CheckGlyph;
						e.Graphics.DrawImageUnscaled(checkGlyph, new Rectangle(imgStartPt.X + 2, imgStartPt.Y + 2, checkGlyph.Width, checkGlyph.Height));
					}
					else
					{
						Color glyphColor;

						if (this.StyleResolved == MenuStyle.Office2007)
							glyphColor = Office2007ColorTable.Colors.ContextMenuForeColor;
						else if (this.StyleResolved == MenuStyle.ScenicRibbon)
							glyphColor = ScenicRibbonColorTable.Colors.MenuItemForeColor;
						else if (this.StyleResolved == MenuStyle.Office2010)
							glyphColor = Office2010ColorTable.Colors.MenuItemForeColor;
						else if (this.StyleResolved == MenuStyle.Office2013)
							glyphColor = Office2013ColorTable.Colors.MenuItemForeColor;
						else
							glyphColor = SystemColors.MenuText;

						DrawMenuGlyph( e.Graphics, 
							new Rectangle( imgStartPt.X + 3, imgStartPt.Y + 3, imageSize.Width, imageSize.Height ),
							menuGlyph, glyphColor );
					}
				}

				rect.Width -= imageRectSize.Width;

				if ( ! isRTL )
				{
					rect.X += imageRectSize.Width;
					rect.Width -= this.ArrowAreaWidth;
				}
					
				// Disabled text uses the table's disabled color for ScenicRibbon, Office2010 and
				// Office2013, and GrayText for the others, Office2007 included.
				Color foreColor;
				if ( ! this.Enabled )
				{
					if (this.StyleResolved == MenuStyle.ScenicRibbon)
						foreColor = ScenicRibbonColorTable.Colors.MenuItemForeColorDisabled;
					else if (this.StyleResolved == MenuStyle.Office2010)
					    foreColor = Office2010ColorTable.Colors.MenuItemForeColorDisabled;
					else if (this.StyleResolved == MenuStyle.Office2013)
						foreColor = Office2013ColorTable.Colors.MenuItemForeColorDisabled;
					else
						foreColor = SystemColors.GrayText;
				}
				else
				{
						if (this.StyleResolved == MenuStyle.Office2007)
							foreColor = Office2007ColorTable.Colors.ContextMenuForeColor;
                        else if (this.StyleResolved == MenuStyle.ScenicRibbon)
                            foreColor = ScenicRibbonColorTable.Colors.MenuItemForeColor;
                        else if (this.StyleResolved == MenuStyle.Office2010)
                            foreColor = Office2010ColorTable.Colors.MenuItemForeColor;
						else if (this.StyleResolved == MenuStyle.Office2013)
							foreColor = Office2013ColorTable.Colors.MenuItemForeColor;
						else
							foreColor = SystemColors.WindowText;
				}

				StringFormat stringFormat = this.GetStringFormat( selected );

				try 
				{
					this.DrawText( e.Graphics, foreColor, rect, stringFormat );
				}
				finally 
				{
					if ( null != stringFormat )
						stringFormat.Dispose( );
				}
			}

			// Release the cached objects.
			// 
			if ( null != pen )
				pen.Dispose( );
		}

		/// <summary>
		/// Does the same arithmetic as GetXPItemSize. It measures every style from Office2003
		/// through OwnerStyled, VisualStudio2008 included.
		/// </summary>
		private Size Get2003ItemSize( MeasureItemEventArgs e )
		{
			if ( this.IsSeparator )
				return this.SeparatorSize;

			bool isBottomItem = this.IsBottomItem( e.Index );
			Size imgAreaSize = this.GetImageAreaSize( );
			Font font        = SystemInformation.MenuFont;
			StringFormat sf  = this.GetStringFormat( false );
			Size size = Size.Ceiling( DrawUtility.MeasureString( e.Graphics, this.Text, font, 
				new PointF(0,0), sf ) );

			if ( this.ShowShortcutResolved )
			{
				string shareString = this.ShortcutString;
				Size shareStringSize = Size.Ceiling( DrawUtility.MeasureString( e.Graphics, shareString, font,
					new PointF(0,0), sf) );

				size.Width += shareStringSize.Width + 3;
				size.Height = Math.Max( size.Height, shareStringSize.Height );
			}
							
			int width = imgAreaSize.Width + this.PreTextSpace + size.Width + this.ArrowAreaWidth;
			int height = Math.Max( imgAreaSize.Height, size.Height );
			Size itemSize = new Size( width, height );

			itemSize += new Size(2,2);
			itemSize.Width += 2;
			if ( ! isBottomItem )
				itemSize.Height += 1;
			
			// Release the cached objects.
			// 
			if ( null != sf )
				sf.Dispose( );

			return itemSize;
		}


		#endregion // Draw2003Item

		#region Draw2000Item

		/// <summary>
		/// Draws the Office2000 look with system colors: no icon-column fill, an etched separator,
		/// and a 3D box around a checked image or a selected item's image.
		/// </summary>
		private void Draw2000Item( DrawItemEventArgs e )
		{
			Rectangle rect    = e.Bounds;
			bool isSeparator   = this.IsSeparator;
			bool selected      = 0 != ( DrawItemState.Selected & e.State );

			IGContextMenu context = this.GetContextMenu() as IGContextMenu;
			if ( !this.Enabled && context != null && context.HighlightDisableItemsResolved == DefaultableBoolean.False)
				selected = false;

			Size imageSize = this.GetImageSize( );
			Size imageRectSize = this.GetImageAreaSize();
			Rectangle rectDisplay = e.Bounds;			
			imageRectSize.Height = rectDisplay.Height;
			Pen pen = null;

			bool isRTL = this.IsRightToLeft;
			Control control = this.GetControl();

			if (isSeparator)
			{
				// The separator line is inset 12 DPI-scaled pixels from the leading edge.
				// Mirroring rect under right-to-left moves that inset to the right side.
				FillRect( e.Graphics, rect, SystemColors.Control );

                int offset = DpiUtilities.ConvertToScaledDpi(control, 12);
                rect.X += offset;
                rect.Width -= offset;	

				// A dark line at the vertical center with a light line just below it gives the
				// etched look. With the Office2000 separator height of 10, a row starting at Top
				// draws at Top+5 and Top+6.
				int center = rect.Top + rect.Height / 2;

				pen = CreatePen( pen, SystemColors.ControlDark, 1 );

				if ( isRTL )
					UIElementDrawParams.MirrorRect( e.Bounds, ref rect, false );
				e.Graphics.DrawLine( 
					pen,
					rect.Left , 
					center, 
					rect.Right, 
					center
					);

				center++;
				pen = CreatePen( pen, SystemColors.ControlLightLight, 1 );

				e.Graphics.DrawLine( 
					pen,
					rect.Left, 
					center, 
					rect.Right, 
					center
					);
            }
			else
			{
				Image img = this.GetImage( ) as Image;

				// Only plain items, with no check and no image, get the full-width highlight.
				// Checked items and items with an image keep the image area in Control color and
				// highlight just the text area further down.
				bool fillIt = ! this.Checked &&  null == img;
				if ( fillIt && selected )
					FillRect( e.Graphics, rect, SystemColors.Highlight );
				else
					FillRect( e.Graphics, rect, SystemColors.Control );

				Point imgStartPt = rect.Location;
				this.AdjustImageStartPointForTouchMode( ref imgStartPt, imageSize, rect );
				if ( isRTL )
				{
					UIElementDrawParams.MirrorPoint( rect, ref imgStartPt );
					imgStartPt.X -= imageSize.Width;
					// Space between the image and the text under RTL.
                    imgStartPt.X -= DpiUtilities.ConvertToScaledDpi(control, 4);
                }

				// A checked item gets a sunken box, dark on the top and left and light on the
				// bottom and right, over a 50% hatch. A selected unchecked item with an image gets
				// a raised box with the colors swapped. The box is two pixels larger than the
				// image.
				if ( this.Checked || ( selected && null != img ) )
				{
					Rectangle outerRect = new Rectangle( 
						imgStartPt.X,
						imgStartPt.Y,
						imageSize.Width + 2, 
						imageSize.Height + 2 );

					if ( this.Checked )
					{
						using ( HatchBrush hatchBrush = new HatchBrush( HatchStyle.Percent50, 
							Utilities.GetNonSystemColor( SystemColors.Control ), Utilities.GetNonSystemColor( SystemColors.ControlLightLight ) ) )
						{
							e.Graphics.FillRectangle( hatchBrush, outerRect );
						}
					}
					
					if ( this.Checked )
						pen = CreatePen( pen, SystemColors.ControlDark, 1 );
					else
						pen = CreatePen( pen, SystemColors.ControlLightLight, 1 );

					e.Graphics.DrawLine( pen, outerRect.Left, outerRect.Top, outerRect.Right - 1, outerRect.Top );					
					e.Graphics.DrawLine( pen, outerRect.Left, outerRect.Top, outerRect.Left, outerRect.Bottom - 1 );

					if ( this.Checked )
						pen = CreatePen( pen, SystemColors.ControlLightLight, 1 );
					else
						pen = CreatePen( pen, SystemColors.ControlDark, 1 );

					e.Graphics.DrawLine( pen, outerRect.Right, outerRect.Top, outerRect.Right, outerRect.Bottom );					
					e.Graphics.DrawLine( pen, outerRect.Left, outerRect.Bottom, outerRect.Right, outerRect.Bottom );
				}

				// The image sits one pixel inside the box. A checked item moves it one more pixel
				// down and right, for a pressed look.
				Rectangle imgRect = new Rectangle( imgStartPt.X + 1, imgStartPt.Y + 1, imageSize.Width, imageSize.Height );
				if ( this.Checked )
					imgRect.Offset( 1, 1 );

				if ( null != img )
				{
					Image translucentImage = img;
					Image translucentImageRef = null;

					try
					{
						if ( translucentImage is Bitmap )
						{
							Image tmpTranslucent = CopyImageHelper( translucentImage, imageSize, this.makeImageTransparent );
							translucentImageRef = tmpTranslucent;
							translucentImage = tmpTranslucent;
						}
							
						if ( ! this.Enabled )
							DrawDisabledImage( e.Graphics, translucentImage, imgRect.Location, imgRect.Size );
						else
							e.Graphics.DrawImage( translucentImage, imgRect.X, imgRect.Y, imgRect.Width, imgRect.Height );
					}
					finally
					{
						if (translucentImageRef != null)
							translucentImageRef.Dispose();
					}
				}
				else if ( this.Checked )
				{
					MenuGlyph menuGlyph = this.RadioCheck ? MenuGlyph.Bullet : MenuGlyph.Checkmark;
					Color glyphColor = SystemColors.MenuText;

					DrawMenuGlyph( e.Graphics, imgRect, menuGlyph, glyphColor );
				}

				rect.Width -= imageRectSize.Width;

				if ( ! isRTL )
				{
					rect.X += imageRectSize.Width;
					rect.Width -= this.ArrowAreaWidth;
				}

				// Highlights only the text area, so the 3D image box keeps its Control-colored
				// background.
				if ( selected )
                {
                    if (this.Checked || img != null)
						FillRect( e.Graphics, rect, SystemColors.Highlight );
				}
				
				Color foreColor;
				if ( ! this.Enabled )
					foreColor = SystemColors.GrayText;
				else if ( selected )
					foreColor = SystemColors.HighlightText;
				else
					foreColor = SystemColors.ControlText;

				StringFormat stringFormat = this.GetStringFormat( selected );

				try
				{
					this.DrawText( e.Graphics, foreColor, rect, stringFormat );
				}
				finally 
				{
					if ( null != stringFormat )
						stringFormat.Dispose( );
				}
			}

			// Release the cached objects.
			// 
			if ( null != pen )
				pen.Dispose( );
		}
		
		#endregion // Draw2000Item

		#region Get2000ItemSize

		/// <summary>
		/// Unlike the XP and 2003 measurements, no margins are added. The width is image area plus
		/// PreTextSpace plus text and shortcut plus arrow area, and the height is the taller of the
		/// image area and the text.
		/// </summary>
		private Size Get2000ItemSize( MeasureItemEventArgs e )
		{
			if ( this.IsSeparator )
				return this.SeparatorSize;

			Size imgAreaSize = this.GetImageAreaSize( );
			Font font        = SystemInformation.MenuFont;
			StringFormat sf  = this.GetStringFormat( false );
			Size size = Size.Ceiling( DrawUtility.MeasureString( e.Graphics, this.Text, font,
				new PointF(0,0), sf ) );

			if ( this.ShowShortcutResolved )
			{
				string shareString = this.ShortcutString;
				Size shareStringSize = Size.Ceiling( DrawUtility.MeasureString( e.Graphics, shareString, font,
					new PointF(0,0), sf) );

				size.Width += shareStringSize.Width + 3;
				size.Height = Math.Max( size.Height, shareStringSize.Height );
			}
							
			int width = imgAreaSize.Width + this.PreTextSpace + size.Width + this.ArrowAreaWidth;
			int height = Math.Max( imgAreaSize.Height, size.Height );
			Size itemSize = new Size( width, height );
			
			// Release the cached objects.
			// 
			if ( null != sf )
			    sf.Dispose( );

			return itemSize;
		}

		#endregion // Get2000ItemSize

		#region DrawStandardItem

		/// <summary>
		/// Used for items outside an IGContextMenu and for the Standard style. It fills the whole
		/// item with Highlight or Menu, draws the image or glyph at a 2-pixel scaled inset, then
		/// draws the text. No icon column is drawn.
		/// </summary>
		private void DrawStandardItem( DrawItemEventArgs e )
		{
			Rectangle rect    = e.Bounds;
			bool selected      = 0 != ( DrawItemState.Selected & e.State );

			IGContextMenu context = this.GetContextMenu() as IGContextMenu;
			if ( !this.Enabled && context != null && context.HighlightDisableItemsResolved == DefaultableBoolean.False)
				selected = false;

			Size imageSize = this.GetImageSize( );
			Size imageRectSize = this.GetImageAreaSize();

			if ( selected )
				FillRect( e.Graphics, rect, SystemColors.Highlight );
			else
				FillRect( e.Graphics, rect, SystemColors.Menu );

			Rectangle rectDisplay = e.Bounds;			
			imageRectSize.Height = rectDisplay.Height;
			Pen pen = null;

			bool isRTL = this.IsRightToLeft;
			Image img = this.GetImage( ) as Image;
			
			Point imgStartPt = rect.Location;
			this.AdjustImageStartPointForTouchMode( ref imgStartPt, imageSize, rect );
            Control ctrl = this.GetControl();
			if ( isRTL )
			{
				UIElementDrawParams.MirrorPoint( rect, ref imgStartPt );
				imgStartPt.X -= imageSize.Width;
                imgStartPt.X -= DpiUtilities.ConvertToScaledDpi(ctrl, 4);
            }

			// Shift the image so it doesn't overlap the edge of the item.
            int offset = DpiUtilities.ConvertToScaledDpi(ctrl, 2);
            Rectangle rcImage = new Rectangle( imgStartPt.X + offset, imgStartPt.Y + offset, imageSize.Width, imageSize.Height );
            if ( null != img )
			{
				Image translucentImage = img;
				Image translucentImageRef = null;

				try
				{
					if ( translucentImage is Bitmap )
					{
						Image tmpTranslucent = CopyImageHelper( translucentImage, imageSize, this.makeImageTransparent );
						translucentImageRef = tmpTranslucent;
						translucentImage = tmpTranslucent;
					}
					if ( ! this.Enabled )
						DrawDisabledImage( e.Graphics, translucentImage, rcImage.Location, rcImage.Size );
					else
						e.Graphics.DrawImage( translucentImage, rcImage.X, rcImage.Y, rcImage.Width, rcImage.Height );
				}
				finally
				{
					if (translucentImageRef != null)
						translucentImageRef.Dispose();
				}
			}
			else if ( this.Checked )
			{
				MenuGlyph menuGlyph = this.RadioCheck ? MenuGlyph.Bullet : MenuGlyph.Checkmark;
                // The glyph takes HighlightText when selected so that it stays visible on the
                // Highlight fill.
                Color glyphColor = !selected ? SystemColors.MenuText : SystemColors.HighlightText;

				DrawMenuGlyph( e.Graphics, rcImage, menuGlyph, glyphColor );
			}
								
			rect.Width -= imageRectSize.Width;

			if ( ! isRTL )
			{
				rect.X += imageRectSize.Width;
				rect.Width -= this.ArrowAreaWidth;
			}

			if ( selected )
            {
                if (this.Checked || img != null)
					FillRect( e.Graphics, rect, SystemColors.Highlight );
			}
			
			Color foreColor;
			
			if ( ! this.Enabled )
				foreColor = SystemColors.GrayText;
			else if ( selected )
				foreColor = SystemColors.HighlightText;
			else
				foreColor = SystemColors.MenuText;

			StringFormat stringFormat = this.GetStringFormat( selected );

			try
			{
				this.DrawText( e.Graphics, foreColor, rect, stringFormat );
			}
			finally 
			{
				if ( null != stringFormat )
					stringFormat.Dispose( );
			}

			// Release the cached objects.
			// 
			if ( null != pen )
				pen.Dispose( );
		}

		#endregion // DrawStandardItem
	
		#region GetStandardItemSize

		/// <summary>
		/// The same formula as Get2000ItemSize; PreTextSpace is 7 for Standard.
		/// </summary>
		private Size GetStandardItemSize( MeasureItemEventArgs e )
		{
			if ( this.IsSeparator )
				return this.SeparatorSize;

			Size imgAreaSize = this.GetImageAreaSize( );
			Font font        = SystemInformation.MenuFont;
			StringFormat sf  = this.GetStringFormat( false );
			Size size = Size.Ceiling( DrawUtility.MeasureString( e.Graphics, this.Text, font,
				new PointF(0,0), sf ) );

			if ( this.ShowShortcutResolved )
			{
				string shareString = this.ShortcutString;
				Size shareStringSize = Size.Ceiling( DrawUtility.MeasureString( e.Graphics, shareString, font,
					new PointF(0,0), sf) );

				size.Width += shareStringSize.Width + 3;
				size.Height = Math.Max( size.Height, shareStringSize.Height );
			}
							
			int width = imgAreaSize.Width + this.PreTextSpace + size.Width + this.ArrowAreaWidth;
			int height = Math.Max( imgAreaSize.Height, size.Height );
			Size itemSize = new Size( width, height );
							
			// Release the cached objects.
			// 
			if ( null != sf )
				sf.Dispose( );

			return itemSize;
		}

		#endregion // GetStandardItemSize
		
		#region Draw2008Item
	
		/// <summary>
		/// Draws the VisualStudio2008 look. The item is inset 2 pixels on each side, the icon
		/// column ends with a dark line and a white line, and the highlight is a vertical gradient
		/// with a rounded border.
		/// </summary>
		private void Draw2008Item(DrawItemEventArgs e)
		{
			bool isBottomItem = this.IsBottomItem(e.Index);

			Rectangle rect = e.Bounds;
			bool isSeparator = this.IsSeparator;
			bool selected = 0 != (DrawItemState.Selected & e.State);

			IGContextMenu context = this.GetContextMenu() as IGContextMenu;
			if (!this.Enabled && context != null && context.HighlightDisableItemsResolved == DefaultableBoolean.False)
				selected = false;
			
			FillRect(e.Graphics, rect, this.MSColors.MenuDroppedBackColor);

			// The width loses 4 and X moves 2 right, leaving two pixels of background on each
			// side. The height shrinks only for non-bottom items.
			rect.Size -= new Size(4, 0);
			rect.X += 2;

			if (!isBottomItem)
				rect.Height--;

			Size imageSize = this.GetImageSize();
			Size imageRectSize = this.GetImageAreaSize();
			Rectangle rectDisplay = e.Bounds;
			imageRectSize.Height = rectDisplay.Height;
			Pen pen = null;

			bool isRTL = this.IsRightToLeft;
			Rectangle imgRect = new Rectangle(rect.Location, imageRectSize);
			if (isRTL)
				UIElementDrawParams.MirrorRect(rect, ref imgRect, false);

			// The gradient rectangle starts one pixel left of the column and is one pixel wider,
			// so the visible fill begins slightly past the gradient's light end.
			using (LinearGradientBrush brush = new LinearGradientBrush((new Rectangle(imgRect.X - 1, imgRect.Y, imgRect.Width + 1, imgRect.Height)),
						VisualStudio2008ColorTable.Colors.MenuIconAreaGradientLight,
						VisualStudio2008ColorTable.Colors.MenuIconAreaGradientDark, 
						LinearGradientMode.Horizontal))
			{
				e.Graphics.FillRectangle(brush, imgRect);
			}

			using (Pen sep = new Pen(VisualStudio2008ColorTable.Colors.MenuIconAreaSeparator))
			{
				// The separator line sits on the column's right edge, and the white line one pixel
				// further right.
				e.Graphics.DrawLine(sep, imgRect.Right, imgRect.Top, imgRect.Right, imgRect.Bottom);
			}

			using (Pen thickWhite = new Pen(Color.White))
			{
				e.Graphics.DrawLine(thickWhite, imgRect.Right + 1, imgRect.Top, imgRect.Right + 1, imgRect.Bottom);
			}			

			rect.Width -= 2;
			// Move by 1 pixel horizontally
			rect.X++;

			if (!isSeparator & selected)
			{
				// Blend factors 0, 1, 1 at positions 0, 0.5, 1 ramp from the light color to the
				// dark color over the top half and hold dark in the bottom half. The fill is inset
				// one pixel so that the Rounded3 border drawn on rect surrounds it.
				float bottomOfHighlightRatio = 0.5f;

				using (LinearGradientBrush gradientBrush = new LinearGradientBrush(rect,
							VisualStudio2008ColorTable.Colors.MenuItemHighlightGradientLight, VisualStudio2008ColorTable.Colors.MenuItemHighlightGradientDark,
							LinearGradientMode.Vertical))
				{
					Blend gradientBlend2 = new Blend(3);
					gradientBlend2.Positions = new float[] { 0f, bottomOfHighlightRatio, 1f };
					gradientBlend2.Factors = new float[] { 0f, 1f, 1f };
					gradientBrush.Blend = gradientBlend2;

					e.Graphics.FillRectangle(gradientBrush, new Rectangle(rect.X + 1, rect.Y + 1, rect.Width - 2, rect.Height - 2));
				}

				using (TempDrawCache cache = new TempDrawCache(e.Graphics, ColorRenderMode.Color))
				{
					DrawUtility.DrawBorders(e.Graphics, UIElementBorderStyle.Rounded3, Border3DSide.All,
						VisualStudio2008ColorTable.Colors.MenuItemHighlightBorder, Color.Empty,
						Color.Empty, rect, rect, false, cache, false);
				}
			}

			Control ctrl = this.GetControl();

			if (isSeparator)
			{
				// The separator starts after the icon column and PreTextSpace and runs to the
				// right edge, one pixel below the top. These endpoints are not mirrored for
				// right-to-left.
				int offset = PreTextSpace + imageRectSize.Width;
				rect.X += offset;
				rect.Width -= offset;
				rect.Y++;
				Point start = rect.Location;
				Point end = start;
				end.X += rect.Width;

				pen = CreatePen(pen, MSColors.SeparatorDark, 1);
				e.Graphics.DrawLine(pen, start, end);
			}
			else
			{
				Point imgStartPt = rect.Location;
				this.AdjustImageStartPointForTouchMode( ref imgStartPt, imageSize, rect );
				if (isRTL)
				{
					UIElementDrawParams.MirrorPoint(rect, ref imgStartPt);
					imgStartPt.X -= imageSize.Width;
				}

				if (this.Checked)
				{
					// Draw a "Checked" rect around the image area.
					//
					int smallOffset = isRTL ? -3 : 1;
					Rectangle rcChecked = new Rectangle(imgStartPt.X + smallOffset, imgStartPt.Y + 1, imageSize.Width + 3, imageSize.Height + 3);

					if (this.Enabled)
					{
						// Enabled check boxes use the highlight pair of colors while selected and
						// the plain pair otherwise. Disabled ones get only a GrayText outline.
						if (selected)
						{
							FillRect(e.Graphics, rcChecked, VisualStudio2008ColorTable.Colors.MenuItemCheckmarkHighlight);
							pen = CreatePen(pen, VisualStudio2008ColorTable.Colors.MenuItemCheckmarkHighlightBorder, 1);
						}
						else
						{
							FillRect(e.Graphics, rcChecked, VisualStudio2008ColorTable.Colors.MenuItemCheckmark);
							pen = CreatePen(pen, VisualStudio2008ColorTable.Colors.MenuItemCheckmarkBorder, 1);
						}
					}
					else
						pen = CreatePen(pen, SystemColors.GrayText, 1);

					e.Graphics.DrawRectangle(pen, rcChecked);
				}

				rect.Inflate(-1, -1);
				Image img = this.GetImage() as Image;

				if (isRTL)
                {
                    imgStartPt.X -= DpiUtilities.ConvertToScaledDpi(ctrl, 4);
                }

				// The image and the glyph share this 3-pixel scaled inset. The right-to-left shift
				// above was applied after the check box was drawn.
				int offset = DpiUtilities.ConvertToScaledDpi(ctrl, 3);

				if ( null != img )
				{
					Image translucentImage = img;
					Image translucentImageRef = null;

					try
					{
						if ( translucentImage is Bitmap )
						{
							Image tmpTranslucent = CopyImageHelper( translucentImage, imageSize, this.MakeImageTransparent );
							translucentImageRef = tmpTranslucent;
							translucentImage = tmpTranslucent;
						}

						if ( this.Enabled )
							e.Graphics.DrawImage(translucentImage, imgStartPt.X + offset, imgStartPt.Y + offset, imageSize.Width, imageSize.Height);
						else
							DrawDisabledImage( e.Graphics, translucentImage, new Point( imgStartPt.X + offset, imgStartPt.Y + offset ), imageSize );
					}
					finally
					{
						if (translucentImageRef != null)
							translucentImageRef.Dispose();
					}
				}
				else if ( this.Checked )
				{
					MenuGlyph menuGlyph = this.RadioCheck ? MenuGlyph.Bullet : MenuGlyph.Checkmark;
					Color glyphColor = VisualStudio2008ColorTable.Colors.ContextMenuForeColor;

					DrawMenuGlyph(e.Graphics, new Rectangle(imgStartPt.X + offset, imgStartPt.Y + offset, imageSize.Width, imageSize.Height), menuGlyph, glyphColor);
				}

				// Only imageRectSize.Width less PreTextSpace comes off the width here, for example
				// 25 - 8 = 17 pixels. Left-to-right, the rect then moves right by the full column
				// width and gives up the arrow area. Right-to-left, it loses 4 more pixels.
				rect.Width -= (imageRectSize.Width - PreTextSpace);

				if (!isRTL)
				{
					rect.X += imageRectSize.Width;
					rect.Width -= this.ArrowAreaWidth;
				}
				else
					rect.Width -= 4;

				Color foreColor;

				if (!this.Enabled)
					foreColor = SystemColors.GrayText;
				else if (selected)
					foreColor = VisualStudio2008ColorTable.Colors.ContextMenuHighlightForeColor;
				else
					foreColor = VisualStudio2008ColorTable.Colors.ContextMenuForeColor;

				StringFormat stringFormat = this.GetStringFormat(selected);

				try
				{
					this.DrawText(e.Graphics, foreColor, rect, stringFormat);
				}
				finally 
				{
					if ( null != stringFormat )
						stringFormat.Dispose( );
				}
			}

			// Release the cached objects.
			// 
			if ( null != pen )
				pen.Dispose( );
		}

		#endregion // Draw2008Item
		
		#region DrawOwnerStyledItem

        /// <summary>
        /// Lets the application style the item. The context menu fires an event that fills an
        /// AppearanceData and can choose a border style. Unset values fall back to the Office2013
        /// table that MSColors returns for this style.
        /// </summary>
        private void DrawOwnerStyledItem(DrawItemEventArgs e)
        {
            bool isBottomItem = this.IsBottomItem(e.Index);

            Rectangle rect = e.Bounds;
            bool isSeparator = this.IsSeparator;
            bool selected = 0 != (DrawItemState.Selected & e.State);

            IGContextMenu context = this.GetContextMenu() as IGContextMenu;
            if (!this.Enabled && context != null && context.HighlightDisableItemsResolved == DefaultableBoolean.False)
                selected = false;
            rect.Width -= 4;
            rect.X += 2;

            // The appearance of the item is resolved once through the context menu.
            //
            UIElementBorderStyle borderStyle = UIElementBorderStyle.Default;
            // The event can change the border style through the ref argument. With no
            // IGContextMenu, an empty appearance is used.
            AppearanceData appData = context == null ? new AppearanceData() : 
                context.FireResolveOwnerStyledMenuItemAppearanceEvent(e, this, ref borderStyle);

            if (!appData.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                appData.BackColor = this.MSColors.MenuDroppedBackColor;

            // The border is drawn unless its alpha is Transparent, and only then is the background
            // clipped to the border region so that it stays inside that shape.
            bool hasBorder = appData.BorderAlpha != Alpha.Transparent;

            Region originalregion = null;
            Region region = DrawUtility.CreateBorderRegion(rect, borderStyle);

            try
            {
                // The previous clip is saved and restored so the borders and all later drawing are
                // not limited to the item's region. The region itself is disposed in finally.
                originalregion = e.Graphics.Clip;
                if (hasBorder)
                    e.Graphics.Clip = region;

                // DrawBackColor paints the appearance background. A background image is drawn only
                // when the appearance sets one.
                DrawUtility.DrawBackColor(null, e.Graphics, ref appData, rect, rect, this.Enabled);

                if (appData.HasPropertyBeenSet(AppearancePropFlags.ImageBackground))
                    DrawUtility.DrawImageBackground(e.Graphics, ref appData, AlphaBlendMode.Optimized, rect, null, rect, null);

                e.Graphics.Clip = originalregion;
            }
            finally
            {
                if (region != null)
                    region.Dispose();
            }

            // The borders are drawn after the clip is restored, on top of the background.
            if (hasBorder)
                DrawUtility.DrawBorders(e.Graphics, borderStyle, Border3DSide.All, ref appData, AlphaBlendMode.Standard, rect, rect, ColorRenderMode.Color);

            rect.Size -= new Size(1, 1);

            if (!isBottomItem)
                rect.Height--;

            Size imageSize = this.GetImageSize();
            Size imageRectSize = this.GetImageAreaSize();
            Rectangle rectDisplay = e.Bounds;
            imageRectSize.Height = rectDisplay.Height;

            bool isRTL = this.IsRightToLeft;
            Rectangle imgRect = new Rectangle(rect.Location, imageRectSize);
            if (isRTL)
                UIElementDrawParams.MirrorRect(rect, ref imgRect, false);

            Control ctrl2 = this.GetControl();

            if (isSeparator)
            {
				int preTextSpace = PreTextSpace;
            	int offset = preTextSpace + imageRectSize.Width;
                rect.X += offset;
                rect.Width -= offset;
                // Centers the line vertically. A 3-pixel separator row that is not at the bottom
                // leaves rect.Height at 1 after the reductions above, so Y moves by 1/2 + 1 = 1.
                rect.Y += rect.Height / 2 + 1;
				Point start = rect.Location;
				Point end = start;
				end.X += rect.Width;

				if (isRTL)
				{
					UIElementDrawParams.MirrorPoint(e.Bounds, ref start);
					UIElementDrawParams.MirrorPoint(e.Bounds, ref end);
				}

				// The separator color can be overridden by the appearance.
				Color separatorColor = MSColors.SeparatorDark;
				// The border base color takes precedence over the foreground color; with neither
				// set, the table's SeparatorDark is used. The pen is created fresh and disposed by
				// the using block.
				if (appData.HasPropertyBeenSet(AppearancePropFlags.BorderColor3DBase))
					separatorColor = appData.BorderColor3DBase;
				else if (appData.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
					separatorColor = appData.ForeColor;

				using (Pen sepPen = CreatePen(null, separatorColor, 1))
				{
					e.Graphics.DrawLine(sepPen, start, end);
				}
            }
            else
            {
                Point imgStartPt = rect.Location;
                this.AdjustImageStartPointForTouchMode(ref imgStartPt, imageSize, rect);

                if (isRTL)
                {
                    UIElementDrawParams.MirrorPoint(rect, ref imgStartPt);
                    imgStartPt.X -= imageSize.Width;
                }

                rect.Inflate(-1, -1);

                Image img;

                // An image set on the resolved appearance replaces the item's own Image.
                if (!appData.HasPropertyBeenSet(AppearancePropFlags.Image))
					img = this.GetImage() as Image;
                else
	                img = appData.GetImage(null);

                // A couple px of room is needed for drawing under RTL.
                if (isRTL)
                    imgStartPt.X -= DpiUtilities.ConvertToScaledDpi(ctrl2, 4);

                if (null != img)
                {
                    Image translucentImage = img;
                    Image translucentImageRef = null;

                    try
                    {
                        if (translucentImage is Bitmap)
                        {
                            Image tmpTranslucent = CopyImageHelper( translucentImage, imageSize, this.MakeImageTransparent );
                            translucentImageRef = tmpTranslucent;
                            translucentImage = tmpTranslucent;
                        }

                        int offset;
                        offset = DpiUtilities.ConvertToScaledDpi(ctrl2, 3);

						if (this.Enabled)
                        	e.Graphics.DrawImage(translucentImage, imgStartPt.X + offset, imgStartPt.Y + offset, imageSize.Width, imageSize.Height);
                        else
                            DrawDisabledImage(e.Graphics, translucentImage, new Point(imgStartPt.X + offset, imgStartPt.Y + offset), imageSize);
                    }
                    finally
                    {
                        if (translucentImageRef != null)
							translucentImageRef.Dispose();
                    }
                }
                else if (this.Checked)
                {
                    MenuGlyph menuGlyph = this.RadioCheck ? MenuGlyph.Bullet : MenuGlyph.Checkmark;                
					ContextMenu cm = this.GetContextMenu();

					// Non-radio checks here always use the Office2007CheckGlyph bitmap, unscaled
					// and 2 pixels in. Radio items get a bullet in the table's item fore color.
					if (cm is IGContextMenu && !this.RadioCheck)
					{
						Bitmap bmp1 = ((IGContextMenu)cm).Office2007CheckGlyph;
						e.Graphics.DrawImageUnscaled(bmp1, new Rectangle(imgStartPt.X + 2, imgStartPt.Y + 2, 
							bmp1.Width, bmp1.Height));
					}
                    else
                    {
						Color glyphColor = this.MSColors.MenuItemForeColor;

						DrawMenuGlyph(e.Graphics,
							new Rectangle(imgStartPt.X + 3, imgStartPt.Y + 3, imageSize.Width, imageSize.Height),
							menuGlyph, glyphColor);
                    }
                }

                rect.Width -= imageRectSize.Width;

                if (!isRTL)
                {
                    rect.X += imageRectSize.Width;
                    rect.Width -= this.ArrowAreaWidth;
                }

				Color foreColor;
				// Text colors also come from the appearance when it sets them, and from the table
				// otherwise.
				if (!this.Enabled)
 					foreColor = appData.HasPropertyBeenSet(AppearancePropFlags.ForeColorDisabled) ? appData.ForeColorDisabled : MSColors.MenuItemForeColorDisabled; 
				else
					foreColor = appData.HasPropertyBeenSet(AppearancePropFlags.ForeColor) ? appData.ForeColor : MSColors.MenuItemForeColor;

                StringFormat sf = this.GetStringFormat(selected);

                try
                {
                    this.DrawText(e.Graphics, foreColor, rect, sf);
                }
                finally
                {
                    if (null != sf)
                        sf.Dispose();
                }
            }
        }

		#endregion // DrawOwnerStyledItem
        
		#region GetCombinedZoomFactorAndDpiScalingFactorResolved

        /// <summary>
        /// Returns the combined zoom factor and dpi scaling factor of the context menu, or null if the item doesn't belong to an IGContextMenu.
        /// </summary>
        private float? GetCombinedZoomFactorAndDpiScalingFactorResolved()
        {
            // Returns null only when the item is not in an IGContextMenu. Example: a ZoomFactor of
            // 1.25 and a source-control scaling factor of 1.5 give 1.875; with no ZoomFactor, the
            // scaling factor alone is returned.
            IGContextMenu igContextMenu = this.GetContextMenu() as IGContextMenu;

            if (igContextMenu == null)
                return null;

            float? zoomFactor = igContextMenu.ZoomFactor;
            Control sourceControl = igContextMenu.SourceControl;
            float scalingFactor = DpiUtilities.GetControlDpiScalingFactor(sourceControl);

            if (zoomFactor != null)
                return (float)zoomFactor * scalingFactor;
            else
                return scalingFactor;
        }
		#endregion GetCombinedZoomFactorAndDpiScalingFactorResolved

        private System.Windows.Forms.Control GetControl()
        {
            // Returns null for items outside a context menu, and the DPI conversions that use this
            // result then receive null.
            System.Windows.Forms.ContextMenu cm = this.GetContextMenu();

            if (cm == null)
                return null;

            return cm.SourceControl;

        }
		
    }
}
