/*
 * Computes layout metrics for the explorer bar: padding, button sizes and row heights for group
 * headers (HeaderMetrics), items (ItemMetrics) and the navigation pane (NavigationPaneMetrics),
 * plus a small read-only Padding type they share. Most padding values are built lazily on first
 * read from the control's view style or active theme, then cached in a field until the matching
 * ResetCachedMetrics clears it. The header and item GetHeight methods combine these paddings with
 * measured text, image sizes and border widths into a row height.
 * NavigationPaneMetrics.VerifyMetrics uses HeaderMetrics.GetHeight to decide how many group
 * headers fit above the current group area, and how many overflow buttons fit beside the quick
 * customize button.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Resources;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinExplorerBar
{
    /// <summary>
    /// Metrics utility class for <see cref="UltraExplorerBarGroup"/> headers.
    /// </summary>
    internal class HeaderMetrics
	{
		/// <summary>
		/// Control read by most properties below for its view style, theme state and DPI; they
		/// dereference it directly, so the constructor must receive a non-null control.
		/// </summary>
		private UltraExplorerBar				explorerBar;

		// HeaderPart padding
		private Padding							focusRectPadding;			// Usually fixed.
		private Padding							imagePadding;				// Usually fixed.
		private Padding							textPadding;				// Usually fixed.
		private Padding							paddingBetweenTextAndImage; // Usually fixed.

		// ExpandButtonPart Logical Size, Padding and BorderThickness
		private Padding							expandButtonPadding;
		/// <summary>
		/// This field, borderThicknessZero and expandButtonSizeZero are the fixed zero values
		/// returned when the control is not in explorer bar style. The cached fields are left
		/// untouched in that case, so switching back to that style reuses whatever was cached
		/// before.
		/// </summary>
		private Padding							expandButtonPaddingZero = new Padding( 0, 0, 0, 0 );

		private Padding							textPaddingNavigationPaneHeader;

        /// <summary>
        /// Cached lazily, with null meaning not yet computed; ResetCachedMetrics sets this and the
        /// other Padding caches back to null.
        /// </summary>
        private Padding							borderThickness;
		private Padding							borderThicknessZero = new Padding( 0, 0, 0, 0 );

		/// <summary>
		/// Size.Empty marks the cached size as not computed, because Size is a value type and
		/// cannot be null.
		/// </summary>
		private Size							expandButtonSize = Size.Empty;
		private Size							expandButtonSizeZero = new Size( 0, 0 );

		internal HeaderMetrics( UltraExplorerBar explorerBar )
		{
			this.explorerBar = explorerBar;
		}

		
        /// <summary>
        /// Border thickness of a normal group header. It is zero outside explorer bar style, the
        /// theme's header border margins when themes are active, or 1 on each side otherwise. The
        /// value is cached at first read, so a later theme change needs ResetCachedMetrics to take
        /// effect.
        /// </summary>
        internal Padding BorderThickness
		{
			get
			{
				if ( !this.explorerBar.IsExplorerBarStyle )
				{
					return this.borderThicknessZero;
				}
				if ( this.borderThickness == null )
				{
					if ( this.explorerBar.ThemesActive )
					{
						Margins	margins = XPThemes.Explorer.GetHeaderBorderThicknesses( ThemedExplorer.HeaderType.NormalGroupHeader );
						this.borderThickness = new Padding( margins.Left, margins.Top, margins.Right, margins.Bottom );
					}
					else
					{
						this.borderThickness = new Padding( 1, 1, 1, 1 );
					}
				}
				return this.borderThickness;
			}
		}

		/// <summary>
		/// Returns the logical size of the Expand (expansion indicator) button.
		/// </summary>
		internal Size ExpandButtonSize
		{
			// When themes are active, both the expand and the collapse glyph are measured so that
			// one size fits either state. If no cached Graphics is available, or themes are off, a
			// fixed 19 by 19 size is used instead.
			get
			{
				if ( !this.explorerBar.IsExplorerBarStyle )
				{
					return this.expandButtonSizeZero;
				}
				if ( this.expandButtonSize == Size.Empty )
				{
					if ( this.explorerBar.ThemesActive )
					{
						Graphics graphics = DrawUtility.GetCachedGraphics( this.explorerBar );

						if ( graphics != null )
						{
							// For example, an expand glyph of 16x17 and a collapse glyph of 17x16
							// give a cached size of 17x17.
							Size	expandButtonSizeExpand = XPThemes.Explorer.GetButtonSize( this.explorerBar, ThemedExplorer.ExplorerButtonType.NormalGroupExpand,   ThemedExplorer.ExplorerButtonState.Normal, graphics );

							Size	expandButtonSizeCollapse = XPThemes.Explorer.GetButtonSize( this.explorerBar, ThemedExplorer.ExplorerButtonType.NormalGroupCollapse, ThemedExplorer.ExplorerButtonState.Normal, graphics );

							// The cached Graphics is released after both measurements and before
							// the size is stored.
							DrawUtility.ReleaseCachedGraphics( graphics );
							graphics = null;
						
							// Use the larger width and larger height of the two controls.
							this.expandButtonSize = new Size( Math.Max( expandButtonSizeExpand.Width, expandButtonSizeCollapse.Width ), Math.Max( expandButtonSizeExpand.Height, expandButtonSizeCollapse.Height ) );
						}
						else
						{
							this.expandButtonSize = new Size( 9 + 7 + 3, 19 );
						}
					}
					else
					{
						this.expandButtonSize = new Size( 9 + 7 + 3, 19 );
					}
				}
				return this.expandButtonSize;
			}
		}

		/// <summary>
		/// Returns the logical padding of the Expand (expansion indicator) button.
		/// </summary>
		internal Padding ExpandButtonPadding
		{
			// Padding around the expand button: the theme's header padding when themed, else
			// 1,2,4,2. The first computed value is kept until ResetCachedMetrics clears it.
			get
			{
				if ( !this.explorerBar.IsExplorerBarStyle )
				{
					return this.expandButtonPaddingZero;
				}
				if ( this.expandButtonPadding == null )
				{
					if ( this.explorerBar.ThemesActive )
					{
						Margins	margins = XPThemes.Explorer.GetHeaderPadding( ThemedExplorer.HeaderType.NormalGroupHeader );
						(this.expandButtonPadding) = new Padding( margins.Left, margins.Top, margins.Right, margins.Bottom );
					}
					else
					{
						this.expandButtonPadding = new Padding( 1, 2, 4, 2 );
					}
				}
				return this.expandButtonPadding;
			}
		}
		
		/// <summary>
		/// Left plus right expand button padding, e.g. 1 + 4 = 5 unthemed; it is 0 outside explorer
		/// bar style because the zero padding is returned then.
		/// </summary>
		internal int ExpandButtonPaddingHorzTotal
		{
			get
			{
				return (this.ExpandButtonPadding).Left + (this.ExpandButtonPadding).Right;
			}
		}
		
		/// <summary>
		/// Depends only on whether the view style is the explorer bar view style; unlike the expand
		/// button values, it is not gated by IsExplorerBarStyle.
		/// </summary>
		internal Padding FocusRectPadding
		{
			get
			{
				if ( this.focusRectPadding == null )
				{
					if ( this.explorerBar.IsViewStyleExplorerBar )
					{
						this.focusRectPadding = new Padding( 2, 2, 2, 0 );
					}
					else
					{
						this.focusRectPadding = new Padding( 3, 3, 3, 2 );
					}
				}
				return this.focusRectPadding;
			}
		}
		
		/// <summary>
		/// 1 on each side in the explorer bar view style and 3 otherwise, cached until
		/// ResetCachedMetrics.
		/// </summary>
		internal Padding ImagePadding
		{
			get
			{
				if ( this.imagePadding == null )
				{
					if ( this.explorerBar.IsViewStyleExplorerBar )
					{
						this.imagePadding = new Padding( 1, 1, 1, 1 );
					}
					else
					{
						this.imagePadding = new Padding( 3, 3, 3, 3 );
					}
				}
				return this.imagePadding;
			}
		}

		internal int ImagePaddingHorzTotal
		{
			get
			{
				return (this.ImagePadding).Left + (this.ImagePadding).Right;
			}
		}
		
		/// <summary>
		/// Top plus bottom image padding, e.g. 1 + 1 = 2 in the explorer bar view style and 3 + 3 =
		/// 6 otherwise; GetHeight adds it to the group header image height.
		/// </summary>
		internal int ImagePaddingVertTotal
		{
			get
			{
				return (this.ImagePadding).Top + (this.ImagePadding).Bottom;
			}
		}
		
		/// <summary>
		/// 3 on each side in every style; cached only so ResetCachedMetrics can treat it like the
		/// other paddings.
		/// </summary>
		internal Padding PaddingBetweenTextAndImage
		{
			get
			{
				if ( this.paddingBetweenTextAndImage == null )
				{
					this.paddingBetweenTextAndImage = new Padding( 3, 3, 3, 3 );
				}
				return this.paddingBetweenTextAndImage;
			}
		}
		
		/// <summary>
		/// The checks run in order, so a toolbox-style control gets 3,1,3,1 even if a view style
		/// test further down would also match. A style matching none of the tests falls back to 3
		/// on every side.
		/// </summary>
		internal Padding TextPadding
		{
			get
			{
				if ( this.textPadding == null )
				{
					if ( this.explorerBar.IsToolboxStyle )
					{
						this.textPadding = new Padding( 3, 1, 3, 1 );
					}
					else if ( this.explorerBar.IsViewStyleExplorerBar )
					{
						this.textPadding = new Padding( 11, 5, 1, 4 );
					}
					else if ( this.explorerBar.IsViewStyleOffice2003 )
					{
						this.textPadding = new Padding( 3, 5, 3, 5 );
					}
					else if ( this.explorerBar.IsViewStyleVisualStudio2005 )
					{
						this.textPadding = new Padding( 3, 1, 0, 0 );
					}
					else // FOR ALL OTHERS
					{
						this.textPadding = new Padding( 3, 3, 3, 3 );
					}	
				}
				return this.textPadding;
			}
		}

		/// <summary>
		/// Used instead of TextPadding when a header is measured for the navigation pane's current
		/// group area; it is 1 on each side in every style.
		/// </summary>
		internal Padding TextPaddingNavigationPaneHeader
		{
			get
			{
				if ( this.textPaddingNavigationPaneHeader == null)
				{
					this.textPaddingNavigationPaneHeader = new Padding( 1, 1, 1, 1);
				}
				return this.textPaddingNavigationPaneHeader;
			}
		}
		
		internal int TextPaddingHorzTotal
		{
			get
			{
				return (this.TextPadding).Left + (this.TextPadding).Right;
			}
		}

		internal int TextPaddingHorzTotalNavigationPaneHeader
		{
			get
			{
				return this.TextPaddingNavigationPaneHeader.Left + this.TextPaddingNavigationPaneHeader.Right;
			}
		}
		
		/// <summary>
		/// Top plus bottom text padding, e.g. 5 + 4 = 9 in the explorer bar view style and 1 + 1 =
		/// 2 in toolbox style; GetHeight adds it to the measured text height.
		/// </summary>
		internal int TextPaddingVertTotal
		{
			get
			{
				return (this.TextPadding).Top + (this.TextPadding).Bottom;
			}
		}

		internal int TextPaddingVertTotalNavigationPaneHeader
		{
			get
			{
				return this.TextPaddingNavigationPaneHeader.Top + this.TextPaddingNavigationPaneHeader.Bottom;
			}
		}

		/// <summary>
		/// Both indicator values start from fixed logical pixels (9 and 5) and are converted to the
		/// control's DPI on every read rather than cached.
		/// </summary>
		internal int ExpansionIndicatorWidthAndHeight
		{
			get
			{
				return DpiUtilities.ConvertToScaledDpi( this.explorerBar, 9 );
			}
		}

		internal int ExpansionIndicatorHorizontalOffset
		{
			get
			{
				return DpiUtilities.ConvertToScaledDpi( this.explorerBar, 5 );
			}
		}

		/// <summary>
		/// Measures a regular group header, never the navigation pane variant.
		/// </summary>
		internal int GetHeight( UltraExplorerBarGroup group, int width )
		{
			return this.GetHeight( group, width, false );
		}

		/// <summary>
		/// Builds the header height in stages. It takes the larger of the padded text height and
		/// the padded image height, adds button border widths where they apply, raises the result
		/// to the padded expand button height in explorer bar style, and finally adjusts it for
		/// touch mode. A null group throws; a group with no control, a hidden header or a hidden
		/// navigation pane header yields 0.
		/// </summary>
		internal int GetHeight( UltraExplorerBarGroup group, int width, bool isNavigationPaneHeader )
		{
			if ( group == null )
			{
				throw new ArgumentException( SR.GetString( "LE_V2_Exception_22" ) );
			}

			UltraExplorerBar explorerBar = group.ExplorerBar;
			if ( explorerBar == null )
			{
				return 0;
			}
			if ( !group.SettingsResolved.HeaderVisible )
			{
				return 0;
			}

			if ( isNavigationPaneHeader && !explorerBar.NavigationCurrentGroupAreaHeaderVisible )
			{
				return 0;
			}

            int textHeight = 0;
			int headerHeight = 0;

            AppearanceData appData = new AppearanceData();
            AppearancePropFlags flags = AppearancePropFlags.FontName | AppearancePropFlags.ImageHAlign | AppearancePropFlags.Image |
                AppearancePropFlags.FontBold | AppearancePropFlags.FontItalic | AppearancePropFlags.FontUnderline | 
                AppearancePropFlags.FontStrikeout | AppearancePropFlags.FontSize;
            // Only font and image settings are resolved, and the header's current state (edit
            // mode, hot tracking, active, selected, large images) is passed in, so the measurement
            // reflects that state.
            group.ResolveHeaderAppearance( ref appData, ref flags, group.IsInEditMode, group.IsHeaderHotTracking, group.Active, group.Selected, group.IsDisplayingLargeHeaderImages, isNavigationPaneHeader );

            Font					font					= explorerBar.Font;
            Font					customFont				= null;
            if (appData.HasFontData)
            {
                // A font created from appearance data is owned by this method and disposed after
                // measuring; the control's own Font is never disposed.
                customFont = appData.CreateFont( font );
                if (customFont != null)
                    font = customFont;
            }

            Graphics									graphics				= DrawUtility.GetCachedGraphics( explorerBar );
            
            // An empty or null caption is measured with the sample text, so the header still gets
            // one line of height.
            string										textToMeasure			= group.Text != null && group.Text.Length > 0 
                                                                                  ? group.Text 
                                                                                  : "Wj";
            SizeF										singleLineTextSize		= DrawUtility.MeasureString( graphics, textToMeasure, font, DrawUtility.GetGdiDrawStringFlags( explorerBar ) );
		    Size										textSizeInt				= singleLineTextSize.ToSize();

            // Wrapping is measured only for a non-empty caption with MaxLines above 1; otherwise
            // the single-line height is used.
            if ( group.SettingsResolved.MaxLines > 1 && group.Text != null && group.Text.Length > 0 )
            {
                // Measure the caption wrapped within the width available for the header text
                // and limit it to the maximum number of lines.
                // 
                int									widthAvailableForHeaderText		= UltraExplorerBarUtility.GetWidthAvailableForHeaderText( group, width, ref appData, isNavigationPaneHeader );
                // The available width is reduced by 4 before the wrapped measurement.
                widthAvailableForHeaderText	= widthAvailableForHeaderText - 4;

                SizeF						textMeasureSizeMultiLine			= DrawUtility.MeasureString( graphics, group.Text, font, widthAvailableForHeaderText, DrawUtility.GetGdiDrawStringFlags( explorerBar ) );
                Size						multiLineTextSizeInt				= textMeasureSizeMultiLine.ToSize();

                // Caps the wrapped height at MaxLines lines. With a 15-pixel line, MaxLines 2 and
                // a wrapped height of 45, textHeight is min(30, 45) = 30; a caption that fits on
                // one line gives min(30, 15) = 15.
                textHeight = Math.Min( textSizeInt.Height * group.SettingsResolved.MaxLines, multiLineTextSizeInt.Height );
            }
            else
                textHeight = textSizeInt.Height;
			
			// The navigation pane header uses its own 1-pixel padding instead of the
			// style-dependent TextPadding.
			if ( isNavigationPaneHeader )
			{
				textHeight += explorerBar.Metrics.Header.TextPaddingVertTotalNavigationPaneHeader;
			}
			else
			{
				textHeight += explorerBar.Metrics.Header.TextPaddingVertTotal;
			}
            // The Graphics is released only after all measuring, and the custom font is disposed
            // after that; both steps must stay after the last use of graphics and font.
            DrawUtility.ReleaseCachedGraphics( graphics );

			if ( null != customFont )
				customFont.Dispose( );

			int							imageHeight			= 0;
            // The control-wide GroupHeaderImageSize is used rather than the image's own size, so
            // every header that has an image gets the same image height.
            if ( appData.Image != null )
            {
				// Unless large header images are used for the explorer bar view style,
				// account for the group header image size.
				// 
				if ( !explorerBar.IsExplorerBarStyle 
					|| !explorerBar.IsViewStyleExplorerBar
					|| !explorerBar.UseLargeGroupHeaderImagesResolved )
				{
					Size largeImageSize = explorerBar.GroupHeaderImageSize;
					imageHeight = largeImageSize.Height + explorerBar.Metrics.Header.ImagePaddingVertTotal;
				}
            }
			
			// E.g. a padded text height of 24 and an image of 16 + 2 = 18 give a content height of
			// 24.
			headerHeight	= Math.Max( textHeight, imageHeight );
			
			// Determine header height from borders and descendents.
			int							verticalPaddingBorderHorzTotal		= 0;
			int							buttonBorderTop						= 0;
			int							buttonBorderBottom					= 0;
			// Button border widths are skipped only for a themed control in the explorer bar view
			// style; otherwise the widths of the header button style in its pressed (MouseDown)
			// state are used.
			if ( !explorerBar.IsViewStyleExplorerBar || !explorerBar.ThemesActive )
			{
				UIElementBorderWidths	headerButtonBorderWidths			= DrawUtility.CalculateButtonBorderWidths( group.SettingsResolved.HeaderButtonStyle, UIElementButtonState.MouseDown );
				buttonBorderTop						= headerButtonBorderWidths.Top;
				buttonBorderBottom					= headerButtonBorderWidths.Bottom;
				verticalPaddingBorderHorzTotal		= headerButtonBorderWidths.Top + headerButtonBorderWidths.Bottom;
			}

			int							headerCalculatedHeight				= 0;
			if ( this.explorerBar.IsExplorerBarStyle )
			{
				Size						expandButtonSize					= this.ExpandButtonSize;
				int							expandButtonVerticalExtents			= expandButtonSize.Height + this.ExpandButtonPadding.Top + this.ExpandButtonPadding.Bottom;

				// The expand button extents include the header button borders when any exist, and
				// otherwise the BorderThickness values, so the two kinds of border are never added
				// together.
				if ( buttonBorderTop > 0 || buttonBorderBottom > 0 )
				{
					expandButtonVerticalExtents	+=  buttonBorderTop + buttonBorderBottom;
				}
				else
				{
					expandButtonVerticalExtents	+= this.BorderThickness.Top + this.BorderThickness.Bottom;
				}

				// Worked example, unthemed explorer bar style with 1-pixel button borders: content
				// 24 + 2 = 26, expand button 19 + 2 + 2 + 1 + 1 = 25, so the header height is 26.
				headerCalculatedHeight			= Math.Max( headerHeight + verticalPaddingBorderHorzTotal, expandButtonVerticalExtents );
			}
			else
			{
				headerCalculatedHeight			= headerHeight + verticalPaddingBorderHorzTotal;
			}

			// We need to take into account the touch mode while calculating the header height.
			// Pass in false for addOneForBorderThickness because that is already taken into
			// account within this method.
			// 
			headerCalculatedHeight = explorerBar.AdjustForTouchMode( headerCalculatedHeight, false, 0 );

			return headerCalculatedHeight;
		}
		
		/// <summary>
		/// Clears every cached header padding and size so the next read recomputes them from the
		/// current style and theme. It then marks the groups' header heights dirty, because those
		/// were built from the old values.
		/// </summary>
		internal void ResetCachedMetrics()
		{
			this.imagePadding = null;
			this.textPadding = null;
			this.paddingBetweenTextAndImage = null;
			this.focusRectPadding = null;
			this.textPaddingNavigationPaneHeader = null;
			this.expandButtonSize = Size.Empty;
			this.expandButtonPadding = null;
			this.borderThickness = null;

			this.explorerBar.Groups.DirtyCachedHeaderHeights();
		}
	}
	
	
	/// <summary>
	/// Immutable four-sided spacing in pixels. As a class, it lets null serve as the
	/// not-yet-computed marker in the lazy caches, and shared instances can be handed out because
	/// nothing can change them after construction.
	/// </summary>
	internal class Padding
	{
		private int left;
		private int top;
		private int right;
		private int bottom;

		internal Padding( int left, int top, int right, int bottom )
		{
			this.left = left;
			this.top = top;
			this.right = right;
			this.bottom = bottom;
		}

		internal int Left
		{
			get
			{
				return this.left;
			}
		}
		
		internal int Top
		{
			get
			{
				return this.top;
			}
		}
		
		internal int Right
		{
			get
			{
				return this.right;
			}
		}
		
		internal int Bottom
		{
			get
			{
				return this.bottom;
			}
		}
	}


    /// <summary>
    /// Metrics utility class for <see cref="Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup"/> items.
    /// </summary>
    internal class ItemMetrics
    {
        #region Private Vars

        /// <summary>
        /// Shared paddings of 5, 3 and 2 on each side; Padding has no setters, so one instance can
        /// serve every item.
        /// </summary>
        internal static readonly Padding ItemSmallImagePaddingFive = new Padding(5, 5, 5, 5);
        internal static readonly Padding ItemSmallImagePaddingThree = new Padding(3, 3, 3, 3);
        internal static readonly Padding ItemSmallImagePaddingTwo = new Padding(2, 2, 2, 2);
        /// <summary>
        /// Logical height of a horizontal separator, scaled by DPI in GetHeight.
        /// </summary>
        private static readonly int DEFAULT_SEPARATOR_HEIGHT = 5;
        private UltraExplorerBar explorerBar;
        /// <summary>
        /// Lazy caches, with null meaning not yet computed, cleared by ResetCachedMetrics.
        /// </summary>
        private Padding imagePaddingLarge;
        private Padding textPadding;
        private Padding paddingBetweenTextAndImage;

        #endregion // Private Vars

        #region Constructor

        /// <summary>
        /// <see cref="ItemMetrics"/> constructor.
        /// </summary>
        internal ItemMetrics(UltraExplorerBar explorerBar)
        {
            this.explorerBar = explorerBar;
        }

        #endregion // Constructor

        #region Properties

        #region ImagePaddingLarge

        /// <summary>
        /// 2 on each side for items showing large images, whatever the style.
        /// </summary>
        internal Padding ImagePaddingLarge
        {
            get
            {
                if (this.imagePaddingLarge == null)
                {
                    this.imagePaddingLarge = new Padding(2, 2, 2, 2);
                }

                return this.imagePaddingLarge;
            }
        }

        #endregion // ImagePaddingLarge

        #region ImagePaddingLargeVertTotal

        internal int ImagePaddingLargeVertTotal
        {
            get
            {
                return this.ImagePaddingLarge.Top + this.ImagePaddingLarge.Bottom;
            }
        }

        #endregion // ImagePaddingLargeVertTotal

        #region PaddingBetweenTextAndImage

        /// <summary>
        /// GetHeight reads only its Bottom value (2), as the gap between the image and the text in
        /// the text-below layout.
        /// </summary>
        internal Padding PaddingBetweenTextAndImage
        {
            get
            {
                if (this.paddingBetweenTextAndImage == null)
                {
                    this.paddingBetweenTextAndImage = new Padding(0, 2, 0, 2);
                }

                return this.paddingBetweenTextAndImage;
            }
        }

        #endregion // PaddingBetweenTextAndImage

        #region TextPadding

        /// <summary>
        /// 2,1,2,1 in the explorer bar view style and 3,1,3,1 otherwise; GetTextPadding may
        /// substitute a label padding for this.
        /// </summary>
        internal Padding TextPadding
        {
            get
            {
                if (this.textPadding == null)
                {
                    if (this.explorerBar.IsViewStyleExplorerBar)
                    {
                        this.textPadding = new Padding(2, 1, 2, 1);
                    }
                    else
                    {
                        this.textPadding = new Padding(3, 1, 3, 1);
                    }
                }

                return this.textPadding;
            }
        }

        #endregion // TextPadding

        #region TextPaddingHorzTotal

        internal int TextPaddingHorzTotal
        {
            get
            {
                return this.TextPadding.Left + this.TextPadding.Right;
            }
        }

        #endregion // TextPaddingHorzTotal

        #region TextPaddingVertTotal

        internal int TextPaddingVertTotal
        {
            get
            {
                return this.TextPadding.Top + this.TextPadding.Bottom;
            }
        }

        #endregion // TextPaddingVertTotal

        #endregion // Properties

        #region Methods

        #region GetEditorSize
        /// <summary>
        /// Asks the item's resolved editor for its size within maxTextWidth. Touch mode is forced
        /// off for items limited to at most two lines, and the finally block restores the previous
        /// flag even if GetSize throws, so the control's setting is never left changed.
        /// </summary>
        internal static Size GetEditorSize(UltraExplorerBarItem item, int maxTextWidth)
        {
            UltraExplorerBar explorerBar = item.ExplorerBar;

            bool origIgnoreTouchMode = explorerBar.IgnoreTouchMode;

            try
            {
                // Ignore the touch mode for items that display at most two lines of text.
                // 
                explorerBar.IgnoreTouchMode = item.SettingsResolved.MaxLines <= 2 ? true : origIgnoreTouchMode;
                return item.SettingsResolved.Editor.GetSize(explorerBar.EditorOwner, item, false, true, false, maxTextWidth);
            }
            finally
            {
                explorerBar.IgnoreTouchMode = origIgnoreTouchMode;
            }
        }
        #endregion

        #region GetHeight

        /// <summary>
        /// Returns the row height for an item. Horizontal separators get a fixed DPI-scaled 5
        /// before any other check; hidden items and items in ControlContainer groups get 0;
        /// image-only group styles use just the image height plus its padding. Other styles combine
        /// editor text height, image height and hot-track border widths, then take the larger of
        /// that and a second editor measurement within the width available for the item text.
        /// </summary>
        internal int GetHeight(UltraExplorerBarItem item)
        {
            if (item == null)
            {
                throw new ArgumentException(SR.GetString("LE_V2_Exception_23"));
            }

            UltraExplorerBar explorerBar = item.ExplorerBar;
            ItemStyle resolvedStyle = item.SettingsResolved.Style;

            // If it's a separator and the separator style is horizontal.
            if (ItemStyle.Separator == resolvedStyle &&
                SeparatorStyle.Horizontal == item.SettingsResolved.SeparatorStyle)
            {
                return DpiUtilities.ConvertToScaledDpi(explorerBar, DEFAULT_SEPARATOR_HEIGHT);
            }

            if (explorerBar == null || item.Group == null)
            {
                return 0;
            }

            UltraExplorerBarGroup group = item.Group;
            // Width used for the first editor measurement; the second measurement below uses the
            // width from GetWidthAvailableForItemText instead.
            int providerWidth = group.ItemAreaWidth;

            if (!item.VisibleResolved)
            {
                return 0;
            }

            Padding imagePadding = this.GetImagePadding(item);
            
            GroupStyle groupStyle = group.SettingsResolved.Style;


            if (GroupStyle.ControlContainer == groupStyle)
            {
                return 0;
            }

            // Large and small image styles share one formula, because GetImagePadding has already
            // picked large or small padding for this item.
            if (GroupStyle.LargeImages == groupStyle)
            {
                Size imageSize = item.ImageSize;
                return imageSize.Height + imagePadding.Top + imagePadding.Bottom;
            }
            else if (GroupStyle.SmallImages == groupStyle)
            {
                Size imageSize = item.ImageSize;
                return imageSize.Height + imagePadding.Top + imagePadding.Bottom;
            }

            int textHeight = 0;
            int imageHeight = 0;

            AppearanceData textAppearance = new AppearanceData();
            AppearancePropFlags textAppearanceFlags = AppearancePropFlags.FontName | AppearancePropFlags.Image |
                AppearancePropFlags.FontBold | AppearancePropFlags.FontItalic | AppearancePropFlags.FontUnderline |
                AppearancePropFlags.FontStrikeout | AppearancePropFlags.FontSize;
            item.ResolveAppearance(ref textAppearance, ref textAppearanceFlags);

            // Editor required height
            //
            Size size = ItemMetrics.GetEditorSize(item, providerWidth);
            textHeight = size.Height;

            // Add the text padding
            //
            Padding textPadding = explorerBar.Metrics.Item.GetTextPadding(item);
            
            textHeight +=
                textPadding.Top +
                textPadding.Bottom;

            if (textAppearance.Image != null ||
                // Also if we support making space for the images without having an image, account
                // for the height of the image.
                // 
                item.SettingsResolved.UseDefaultImage ||
                item.SettingsResolved.ReserveImageSpace)
            {
                size = item.ImageSize;
                imageHeight = size.Height;

                if (item.IsDisplayingLargeImages)
                    imageHeight += this.ImagePaddingLargeVertTotal;
                else
                    imageHeight += (imagePadding.Top + imagePadding.Bottom);
            }

            // Get the border widths
            //
            UIElementBorderWidths borderWidths = DrawUtility.CalculateBorderWidths(item.SettingsResolved.GetHotTrackBorderStyle(true), System.Windows.Forms.Border3DSide.All);
            // The border widths of the hot-track border style are counted on all four sides.
            int borderVerticalExtents = borderWidths.Top + borderWidths.Bottom;

            int calculatedHeight = 0;
            // Side-by-side styles take the taller of image and text, while the text-below style
            // stacks image, text and the Bottom gap. For any other style calculatedHeight stays 0
            // here, and the measurement below alone sets the height.
            if (GroupStyle.LargeImagesWithText == groupStyle ||
                GroupStyle.SmallImagesWithText == groupStyle)
            {
                calculatedHeight = Math.Max(imageHeight, textHeight) + borderVerticalExtents;
            }
            else if (GroupStyle.LargeImagesWithTextBelow == groupStyle)
            {
                Padding paddingBetweenTextAndImage = this.PaddingBetweenTextAndImage;

                calculatedHeight = imageHeight + textHeight + borderVerticalExtents + paddingBetweenTextAndImage.Bottom;
            }

            int widthAvailableForItemText2 = UltraExplorerBarUtility.GetWidthAvailableForItemText(
                item, ref textAppearance);
            size = GetEditorSize( item, widthAvailableForItemText2 );
            // Example: an editor height of 16, text padding 1 + 1 and borders 1 + 1 give 16 + 4 +
            // 2 + 2 = 24; the result is the larger of this and the layout height above.
            int height = size.Height + 4 + textPadding.Top + textPadding.Bottom + borderVerticalExtents;
            calculatedHeight = Math.Max( calculatedHeight, height );


            return calculatedHeight;
        }

        #endregion // GetHeight

        #region GetImagePadding
        /// <summary>
        /// A null item gets a new zero padding, large-image items share ImagePaddingLarge, and all
        /// other items use their own small padding.
        /// </summary>
        internal Padding GetImagePadding(UltraExplorerBarItem item)
        {
            if (item == null)
            {
                return new Padding(0, 0, 0, 0);
            }
            else if (item.IsDisplayingLargeImages)
            {
                return this.ImagePaddingLarge;
            }
            else
            {
                return item.ImagePaddingSmall;
            }
        }
        #endregion // GetImagePadding

        #region GetTextPadding
        /// <summary>
        /// Labels in the Office 2003 view style get a new 5,3,0,3 padding on each call, while other
        /// items share the cached TextPadding. The item must not be null.
        /// </summary>
        internal Padding GetTextPadding(UltraExplorerBarItem item)
        {
            if (item.IsLabel && item.ExplorerBar != null && item.ExplorerBar.IsViewStyleOffice2003)
                return new Padding(5, 3, 0, 3);

            return this.TextPadding;
        }

        #endregion // GetTextPadding

        #region GetDefaultIndentation

        /// <summary>
        /// Indentation is nonzero only for the two "with text" group styles: 10 for items that are
        /// neither labels nor separators in an Office 2003 navigation pane, 1 in listbar style, and
        /// 0 otherwise. A null control or group gives 0.
        /// </summary>
        internal int GetDefaultIndentation(UltraExplorerBarItem item)
        {
            if (item.ExplorerBar == null || item.Group == null)
            {
                return 0;
            }
            if (item.Group.SettingsResolved.Style != GroupStyle.LargeImagesWithText &&
                item.Group.SettingsResolved.Style != GroupStyle.SmallImagesWithText)
            {
                return 0;
            }
            if (item.ExplorerBar.IsViewStyleOffice2003 && item.ExplorerBar.IsOutlookNavigationPaneStyle)
            {
                return (!item.IsLabelStyle && !item.IsSeparatorStyle) ? 10 : 0;
            }
            if (item.ExplorerBar.IsListbarStyle)
            {
                return 1;
            }
            return 0;
        }

        #endregion // GetDefaultIndentation

        #region ResetCachedMetrics

        /// <summary>
        /// Also resets the small image padding that the control keeps for its groups, since that
        /// value is not held in this class.
        /// </summary>
        internal void ResetCachedMetrics()
        {
            if (this.explorerBar != null)
                this.explorerBar.ResetAllGroupImagePaddingSmall();

            this.imagePaddingLarge = null;
            this.textPadding = null;
            this.paddingBetweenTextAndImage = null;
        }

        #endregion // ResetCachedMetrics

        #endregion // Methods
    }

    /// <summary>
    /// Metrics utility class for <see cref="UltraExplorerBar"/> navigation pane.
    /// </summary>
    internal class NavigationPaneMetrics
	{
        #region Private Vars

        /// <summary>
        /// Logical splitter height before DPI scaling and touch adjustment.
        /// </summary>
        private static readonly int DEFAULT_SPLITTER_HEIGHT = 7;
        private UltraExplorerBar explorerBar;
        /// <summary>
        /// The four values below are produced together by VerifyMetrics and read through properties
        /// that call it first.
        /// </summary>
        private int currentGroupAreaHeight;
        private int navigationGroupHeaderAreaHeight;
        private int navigationGroupHeaderCount;
        private int navigationOverflowButtonCount;
        /// <summary>
        /// Starts true so that the first property read computes the layout.
        /// </summary>
        private bool metricsDirty = true;

        /// <summary>
        /// These padding caches are also cleared by VerifyMetrics on every recompute.
        /// </summary>
        private Padding navigationOverflowButtonPadding;

        // This is typically fixed.
        // 
        private Padding navigationOverflowButtonImagePadding;

        private Padding navigationOverflowQuickCustomizeButtonPadding;

        #endregion // Private Vars

        #region Constructor

        /// <summary>
        /// NavigationPaneMetrics constructor.
        /// </summary>
        /// <param name="explorerBar">The control whose navigation pane is measured.</param>
        internal NavigationPaneMetrics(UltraExplorerBar explorerBar)
		{
			this.explorerBar = explorerBar;
		}

        #endregion // Constructor

        #region Public Properties

        /// <summary>
        /// Returns the height of the currently displayed group area.
        /// </summary>
        internal int CurrentGroupAreaHeight
		{
			get
			{
				this.VerifyMetrics();
				return this.currentGroupAreaHeight;
			}
		}

		/// <summary>
		/// Returns the height of the area that contains the visible group headers.
		/// </summary>
		internal int NavigationGroupHeaderAreaHeight
		{
			get
			{
				this.VerifyMetrics();
				return this.navigationGroupHeaderAreaHeight;
			}
		}

		/// <summary>
		/// Returns the number of group headers that are visible.
		/// </summary>
		internal int NavigationGroupHeaderCount
		{
			get
			{
				this.VerifyMetrics();
				return this.navigationGroupHeaderCount;
			}
		}

		/// <summary>
		/// Returns the height of the area that contains the buttons representing the groups which are
		/// not visible because of space limitations.
		/// </summary>
		internal int NavigationOverflowButtonAreaHeight
		{
			get
			{
				// Computed on each read, without VerifyMetrics: 0 when the overflow area is
				// hidden, otherwise headerID plus the button and image vertical padding plus the
				// tallest overflow image height, adjusted for touch mode.
				if ( false == this.explorerBar.NavigationOverflowButtonAreaVisible )
				{
					return 0;
				}
				else
				{
					// Example for Office 2000 style, at a DPI where scaling leaves values
					// unchanged, with a 16-pixel image: 2 + (4 + 4) + (2 + 2) + 16 = 30 before
					// touch adjustment.
					int headerID = this.explorerBar.IsViewStyleOffice2000 ? 2 : 0;
					int areaHeight = headerID +
							this.NavigationOverflowButtonPaddingVertTotal +
							this.NavigationOverflowButtonImagePaddingVertTotal;

					Size imageSize = this.explorerBar.MaxNavigationOverflowButtonImageSizeResolved;
					areaHeight += imageSize.Height;

					areaHeight = this.explorerBar.AdjustForTouchMode( areaHeight, false, 0 );

					return areaHeight;
				}
			}
		}

		/// <summary>
		/// Returns the count of the overflow buttons.
		/// </summary>
		internal int NavigationOverflowButtonCount
		{
			get
			{
				this.VerifyMetrics();
				return this.navigationOverflowButtonCount;
			}
		}

		/// <summary>
		/// Returns the padding of the overflow buttons.
		/// </summary>
		internal Padding NavigationOverflowButtonPadding
		{
			get
			{
				// The style value is chosen first and then replaced by a DPI-scaled copy, so the
				// cache always holds scaled pixels.
				if ( null == this.navigationOverflowButtonPadding )
				{
					if ( this.explorerBar.IsViewStyleOffice2000 )
					{
						this.navigationOverflowButtonPadding = new Padding( 2, 4, 2, 4 );
					}
					else
					{
						this.navigationOverflowButtonPadding = new Padding( 2, 7, 2, 7 );
					}
					this.navigationOverflowButtonPadding = new Padding(	DpiUtilities.ConvertToScaledDpi( this.explorerBar, this.navigationOverflowButtonPadding.Left ),
																		DpiUtilities.ConvertToScaledDpi( this.explorerBar, this.navigationOverflowButtonPadding.Top ),
																		DpiUtilities.ConvertToScaledDpi( this.explorerBar, this.navigationOverflowButtonPadding.Right ),
																		DpiUtilities.ConvertToScaledDpi( this.explorerBar, this.navigationOverflowButtonPadding.Bottom ) );
				}
				return this.navigationOverflowButtonPadding;
			}
		}

		/// <summary>
		/// Returns the horizontal padding totals of the overflow buttons.
		/// </summary>
		internal int NavigationOverflowButtonPaddingHorzTotal
		{
			get
			{
				return this.NavigationOverflowButtonPadding.Left + this.NavigationOverflowButtonPadding.Right;
			}
		}

		/// <summary>
		/// Returns the vertical padding totals of the overflow buttons.
		/// </summary>
		internal int NavigationOverflowButtonPaddingVertTotal
		{
			get
			{
				return this.NavigationOverflowButtonPadding.Top + this.NavigationOverflowButtonPadding.Bottom;
			}
		}

		/// <summary>
		/// Returns the padding of the overflow button images.
		/// </summary>
		internal Padding NavigationOverflowButtonImagePadding
		{
			get
			{
				if ( null == this.navigationOverflowButtonImagePadding )
				{
					if ( this.explorerBar.IsViewStyleOffice2000 || this.explorerBar.IsViewStyleXP )
					{
						this.navigationOverflowButtonImagePadding = new Padding( 2, 2, 2, 2 );
					}
					else
					{
						this.navigationOverflowButtonImagePadding = new Padding( 0, 0, 0, 0 );
					}
					this.navigationOverflowButtonImagePadding = new Padding( DpiUtilities.ConvertToScaledDpi( this.explorerBar, this.navigationOverflowButtonImagePadding.Left ),
						DpiUtilities.ConvertToScaledDpi( this.explorerBar, this.navigationOverflowButtonImagePadding.Top ),
						DpiUtilities.ConvertToScaledDpi( this.explorerBar, this.navigationOverflowButtonImagePadding.Right ),
						DpiUtilities.ConvertToScaledDpi( this.explorerBar, this.navigationOverflowButtonImagePadding.Bottom ) );
				}
				return this.navigationOverflowButtonImagePadding;
			}
		}
		
		/// <summary>
		/// Returns the horizontal padding totals of the overflow button images.
		/// </summary>
		internal int NavigationOverflowButtonImagePaddingHorzTotal
		{
			get
			{
				return NavigationOverflowButtonImagePadding.Left + NavigationOverflowButtonImagePadding.Right;
			}
		}
		
		/// <summary>
		/// Returns the vertical padding totals of the overflow button images.
		/// </summary>
		internal int NavigationOverflowButtonImagePaddingVertTotal
		{
			get
			{
				return NavigationOverflowButtonImagePadding.Top + NavigationOverflowButtonImagePadding.Bottom;
			}
		}

		/// <summary>
		/// Returns the logical width of an overflow button.
		/// </summary>
		internal int NavigationOverflowButtonWidth
		{
			get
			{
				int					resultWidth			= 0;
				
				// Example with small images of width 16 in Office 2000 style, unscaled: 16 + (2 +
				// 2) + (2 + 2) = 24 before touch adjustment; a null control gives 0.
				if ( this.explorerBar != null )
				{
					Size			size;
					if ( this.explorerBar.UseLargeNavigationOverflowButtonImages )
					{
						size = this.explorerBar.ImageSizeLarge;
						resultWidth = size.Width + this.NavigationOverflowButtonPaddingHorzTotal + this.NavigationOverflowButtonImagePaddingHorzTotal;
					}
					else
					{
						size = this.explorerBar.ImageSizeSmall;
						resultWidth = size.Width + this.NavigationOverflowButtonPaddingHorzTotal + this.NavigationOverflowButtonImagePaddingHorzTotal;
					}

					resultWidth = this.explorerBar.AdjustForTouchMode( resultWidth );
				}
				else 
				{
					resultWidth = 0;
				}

				return resultWidth;
			}
		}

		/// <summary>
		/// Returns the padding of the QuickCustomize button.
		/// </summary>
		internal Padding NavigationOverflowQuickCustomizeButtonPadding
		{
			get
			{
				if ( null == this.navigationOverflowQuickCustomizeButtonPadding )
				{
					if ( this.explorerBar.IsViewStyleOffice2000 )
					{
						this.navigationOverflowQuickCustomizeButtonPadding = new Padding( 2, 4, 2, 4 );
					}
					else
					{
						this.navigationOverflowQuickCustomizeButtonPadding = new Padding( 1, 7, 1, 7 );
					}
				}
				return this.navigationOverflowQuickCustomizeButtonPadding;
			}
		}

		/// <summary>
		/// Returns the horizontal padding totals of the QuickCustomize button.
		/// </summary>
		internal int NavigationOverflowQuickCustomizeButtonPaddingHorzTotal
		{
			get
			{
				return this.NavigationOverflowQuickCustomizeButtonPadding.Left + this.NavigationOverflowQuickCustomizeButtonPadding.Right;
			}
		}

		/// <summary>
		/// Returns the vertical padding totals of the QuickCustomize button.
		/// </summary>
		internal int NavigationOverflowQuickCustomizeButtonPaddingVertTotal
		{
			get
			{
				return this.NavigationOverflowQuickCustomizeButtonPadding.Top + this.NavigationOverflowQuickCustomizeButtonPadding.Bottom;
			}
		}

		/// <summary>
		/// Returns the logical width of the QuickCustomize button.
		/// </summary>
		internal int NavigationQuickCustomizeButtonWidth
		{
			get
			{
				// Sum of the quick customize image width, its own horizontal padding and the
				// overflow image padding, then adjusted for touch mode; VerifyMetrics subtracts it
				// from the width available for overflow buttons.
				int					resultWidth			= this.explorerBar.NavigationOverflowQuickCustomizeImageResolved.Width 
														+ this.NavigationOverflowQuickCustomizeButtonPaddingHorzTotal 
														+ this.NavigationOverflowButtonImagePaddingHorzTotal;

				resultWidth = this.explorerBar.AdjustForTouchMode( resultWidth );
				
				return resultWidth;
			}
		}

		/// <summary>
		/// Returns the logical height of a splitter.
		/// </summary>
		internal int SplitterHeight
		{
			// Recomputed on each read from the 7-pixel default, DPI scaling and touch mode.
			get
			{
				int	height = DEFAULT_SPLITTER_HEIGHT;

				height = DpiUtilities.ConvertToScaledDpi( this.explorerBar, height );
				height = this.explorerBar.AdjustForTouchMode( height, false, 0 );

				return height;
			}
		} 
        #endregion //Public Properties

        #region Methods
        /// <summary>
        /// Only sets the dirty flag; the recompute happens on the next read of a property that
        /// calls VerifyMetrics.
        /// </summary>
        internal void ResetCachedMetrics()
		{
			this.metricsDirty = true;
		}


		/// <summary>
		/// Splits the inner height of the control into the splitter, the overflow button area, as
		/// many group headers as fit, and the current group area, then counts the overflow buttons
		/// that fit across the width.
		/// </summary>
		private void VerifyMetrics()
		{
			// Recomputes when dirty, and also whenever the visible groups manager is in the middle
			// of verifying visible groups, even if not dirty.
			if ( false == this.metricsDirty && false == this.explorerBar.VisibleGroupsManager.IsVerifyingVisibleGroups )
			{
				return;
			}

			this.metricsDirty = false;
			this.currentGroupAreaHeight = 0;
			this.navigationGroupHeaderAreaHeight = 0;
			this.navigationGroupHeaderCount = 0;
			this.navigationOverflowButtonCount = 0;
			// The padding caches are cleared so the properties used below rebuild them from the
			// current DPI and style.
			this.navigationOverflowButtonPadding = null;
			this.navigationOverflowButtonImagePadding = null;
			this.navigationOverflowQuickCustomizeButtonPadding = null;

			Rectangle		insideBordersMinusMargins	= UltraExplorerBarUtility.RectMinusMargins( this.explorerBar.UIElement.RectInsideBorders, this.explorerBar.MarginsResolved );
			
			int				remainingHeight				= insideBordersMinusMargins.Height;

			// The splitter and the overflow area are taken out first; what remains is shared
			// between the headers and the current group area.
			remainingHeight -= this.SplitterHeight;
			remainingHeight -= this.NavigationOverflowButtonAreaHeight;

			// The current group area has always a minimum height.
			if ( remainingHeight <= this.explorerBar.NavigationCurrentGroupAreaMinHeight )
			{
				// When remainingHeight is raised to the minimum here, the header loop below fits
				// no headers, because any header height leaves remainingHeight at or below the
				// minimum.
				remainingHeight = this.explorerBar.NavigationCurrentGroupAreaMinHeight;
			}

			int maxGroups = 0;
			// -1 means no limit; otherwise the limit is capped at the number of visible groups.
			if ( this.explorerBar.NavigationMaxGroupHeaders == -1 )
			{
				maxGroups = this.explorerBar.VisibleGroups.Count;
			}
			else
			{
				maxGroups = Math.Min( this.explorerBar.NavigationMaxGroupHeaders, this.explorerBar.VisibleGroups.Count );
			}

			// Trace: remaining 200, minimum 100, headers 30 each. Headers one to three leave 170,
			// 140 and 110; the fourth would leave 80, so the loop stops with 3 headers, an area
			// height of 90 and a current group area of 110.
			for ( int i = 0; i < maxGroups; i++ )
			{
				int itemHeight = this.explorerBar.Metrics.Header.GetHeight( this.explorerBar.VisibleGroups[i], insideBordersMinusMargins.Width );

                // Headers in the explorer bar view style get one extra pixel each.
                if (this.explorerBar.IsViewStyleExplorerBar)
                {
                    // Compensate for hot tracking metrics' total height.
                    // 
                    itemHeight += 1;
                }

				// A header is added only if the current group area keeps more than its minimum
				// height afterwards. The first header that does not fit ends the loop, even if
				// later headers are shorter.
				if ( remainingHeight - itemHeight <= this.explorerBar.NavigationCurrentGroupAreaMinHeight )
				{
					break;
				}

				this.navigationGroupHeaderCount++;
				this.navigationGroupHeaderAreaHeight	+= itemHeight;
				remainingHeight = remainingHeight - itemHeight;
			}
			
			this.currentGroupAreaHeight = remainingHeight;

			// Overflow buttons stand for the visible groups whose headers did not fit, starting
			// right after the last header shown.
			if ( this.navigationGroupHeaderCount < this.explorerBar.VisibleGroups.Count )
			{
                // Determine how many overflow buttons fit next to the
                // Quick Customize button.
                // 
                int widthForOverflowTabsArea = insideBordersMinusMargins.Width 
                    - this.NavigationQuickCustomizeButtonWidth;

                int totalOverflowTabsWidth = 0;
                for ( int i = this.navigationGroupHeaderCount; i < this.explorerBar.VisibleGroups.Count; i++ )
                {
                    // Exit the loop once we get to the point in which we cannot fit
                    // any more overflow buttons.
                    // 
                    if ( totalOverflowTabsWidth + this.NavigationOverflowButtonWidth > widthForOverflowTabsArea )
                        break;

                    totalOverflowTabsWidth += this.NavigationOverflowButtonWidth;
                    this.navigationOverflowButtonCount++;
                }
			}
			
		} // VerifyMetrics() 
		#endregion //Methods
	} // NavigationPaneMetrics
}
