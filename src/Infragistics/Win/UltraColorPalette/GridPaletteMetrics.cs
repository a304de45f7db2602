/*
 * Computes and caches the pixel layout of a grid palette. It works out the top origin, height and
 * label height of each row, the left origin and width of each column, and the overall ideal size.
 * Sizes come from the control's PaletteInfo (RowHeight, ColumnWidth, per-item spacing) plus
 * measured font heights for labels and single-button rows. Every Resolved getter except
 * ResolvedRowLabelHeights calls Verify, which rebuilds all the arrays in one pass, and only while
 * the VersionTracker is dirty. Dirty must therefore be called after anything that affects layout
 * changes, or the old arrays are returned; those arrays are handed out directly.
 */
using System;
using System.Drawing;

namespace Infragistics.Win.UltraColorPalette
{
	/// <summary>
	/// Collection of methods for quickly returning the extent of a fortion of a sub-item within 
	/// a GridPalettePage.
	/// </summary>
	internal class GridPaletteMetrics
	{
        #region Private Members

        private UltraColorPalette ultraColorPalette;

		private const int colorBoxBorderThickness = 1;

		internal const int ROW_LABEL_PADDING = 2;
		internal const int ROW_SEPARATOR_PADDING = 6;
		/// <summary>
		/// Added both above and below the height of a single-button row, so it counts twice.
		/// </summary>
		internal const int ROW_SINGLEROWBUTTON_PADDING = 4;

		/// <summary>
		/// Dirty marks it, and Verify checks it and cleans it after a full recompute.
		/// </summary>
		private VersionTracker versionTracker = new VersionTracker();

		// Canned Arrays
		private int[ ] resolvedRowOrigins;
		private int[ ] resolvedRowHeights;
		private int[ ] resolvedColumnOrigins;
		private int[ ] resolvedColumnWidths;

		// Other values
		private Size resolvedIdealSize;

		/// <summary>
		/// Eight pixels on every side. Rows start at Top and columns at Left, and Right and Bottom
		/// are added to the ideal size.
		/// </summary>
		private Margins margins = new Margins(8, 8, 8, 8, false);

		private int[ ] resolvedRowLabelHeights;

        #endregion // Private Members

        #region Constructor

        public GridPaletteMetrics(UltraColorPalette ultraColorPalette)
		{
            this.Initialize(ultraColorPalette);
        }

        #endregion // Constructor

        #region Initialize
        internal void Initialize(UltraColorPalette ultraColorPalette)
        {
			this.ultraColorPalette = ultraColorPalette;

			this.Dirty( );
        }
        #endregion

        #region Dirty

        internal void Dirty()
		{			
			this.versionTracker.Dirty( );
		}
        #endregion

        #region ColumnCount
        public int ColumnCount
		{
			get
			{
				return this.UltraPaletteInfo.ColumnCount;
			}
        }

		#endregion // ColumnCount

		#region GetExtent (GridPaletteRow)

		/// <summary>
		/// Sums only the parts whose flags are set in itemExtentOptions, so one call can ask for a
		/// single part or any combination. Content depends on the row style: ColorWells rows use
		/// the palette RowHeight, SingleColorButton rows are measured, and any other style adds
		/// nothing. The Label part is the separator height, the measured label height or 0.
		/// </summary>
		internal int GetExtent (GridPaletteRow row, ItemExtentOptions itemExtentOptions)
		{
			int extent = 0;

			if (ItemExtentOptions.SpacingBefore == (itemExtentOptions & ItemExtentOptions.SpacingBefore))
				extent += row.SpacingBefore;

			if (ItemExtentOptions.SpacingAfter == (itemExtentOptions & ItemExtentOptions.SpacingAfter))
				extent += row.SpacingAfter;

			if (ItemExtentOptions.Content == (itemExtentOptions & ItemExtentOptions.Content))
			{
				switch (row.Style)
				{
					case GridPaletteRowStyle.ColorWells:
						extent += this.UltraPaletteInfo.RowHeight;
						break;
					case GridPaletteRowStyle.SingleColorButton:
						extent += this.GetResolvedSingleButtonRowHeight(row);
						break;
				}
			}

			if (ItemExtentOptions.Label == (itemExtentOptions & ItemExtentOptions.Label))
				extent += this.GetResolvedLabelHeight(row);

			return extent;
		}

        #endregion // GetExtent (GridPaletteRow)

        #region GetExtent (GridPaletteColumn)
        /// <summary>
        /// Columns have no style or label. Only the two spacings and the palette ColumnWidth count,
        /// and a Label flag adds nothing.
        /// </summary>
        internal int GetExtent(GridPaletteColumn column, ItemExtentOptions itemExtentOptions)
        {
            int extent = 0;

            if (ItemExtentOptions.SpacingBefore == (itemExtentOptions & ItemExtentOptions.SpacingBefore))
                extent += column.SpacingBefore;

            if (ItemExtentOptions.SpacingAfter == (itemExtentOptions & ItemExtentOptions.SpacingAfter))
                extent += column.SpacingAfter;

            if (ItemExtentOptions.Content == (itemExtentOptions & ItemExtentOptions.Content))
                extent += this.UltraPaletteInfo.ColumnWidth;

            return extent;
        }

        #endregion // GetExtent (GridPaletteColumn)

        #region SingleRowButtonColorWellExtent
        internal int SingleRowButtonColorWellExtent
        {
            get
            {
                // the same button is used a a regular row button and spans 
                // multiple columns
                return this.UltraPaletteInfo.RowHeight + 3; // SingleRowButtonPage.ColorDisplayExtraBorderPadding
            }
        }
        #endregion // SingleRowButtonColorWellExtent

        #region RowCount
        public int RowCount
		{
			get
			{
				return this.UltraPaletteInfo.RowCount;
			}
        }
        #endregion // RowCount

        #region UltraPaletteInfo
        public UltraPaletteInfo UltraPaletteInfo
		{
			get
			{
				return this.ultraColorPalette.PaletteInfo;
			}
		}
        #endregion // UltraPaletteInfo
        
        #region ResolvedRowHeights
        
        public int[ ] ResolvedRowHeights
		{
			get
			{
				this.Verify( );
				return this.resolvedRowHeights;
			}
		}
        #endregion

        #region ResolvedRowLabelHeights
        public int[] ResolvedRowLabelHeights
        {
            get
            {
                // Does not call Verify. The array stays null until another Resolved property has
                // run Verify, and then it reflects the last recompute.
                return this.resolvedRowLabelHeights;
            }
        }
        #endregion

        #region ResolvedRowOrigins
		public int[ ] ResolvedRowOrigins
		{
			get
			{
				this.Verify( );
				return this.resolvedRowOrigins;
			}
		}
		#endregion

		#region ResolvedColumnWidths
		public int[ ] ResolvedColumnWidths
		{
			get
			{	
				this.Verify( );
				return this.resolvedColumnWidths;
			}
		}

		#endregion

		#region ResolvedColumnOrigins

		public int[ ] ResolvedColumnOrigins
		{
			get
			{
				this.Verify( );
				return this.resolvedColumnOrigins;
			}
        }
        #endregion

        #region ResolvedIdealSize
        public Size ResolvedIdealSize
		{
			get
			{
				this.Verify( );
				return this.resolvedIdealSize;
			}
        }
        #endregion

        #region GetResolvedLabelHeight
        /// <summary>
        /// A separator takes precedence over a label: a separator row yields ROW_SEPARATOR_PADDING
        /// + 1 = 7 whether or not it has a label. Otherwise a label's height is the measured height
        /// of a sample string in the resolved label font plus 8, so 13 pixels of text gives 21.
        /// Without a live control the fixed 18 is used.
        /// </summary>
        private int GetResolvedLabelHeight(GridPaletteRow row)
        {
            bool hasLabel = row.HasLabel;

			if ( row.HasSeparator )
				return ROW_SEPARATOR_PADDING + 1;

			if ( !hasLabel )
				return 0;

            UltraColorPalette pro = this.ultraColorPalette;
            if (pro != null && !pro.IsDisposed)
            {
				
				AppearanceData data =new AppearanceData();
                AppearancePropFlags flags = AppearancePropFlags.FontData;

                pro.ResolveGridPaletteRowLabelAppearance(ref data, ref flags);

                Font font = null;
                Font baseFont = pro.Font;
                if (data.HasFontData)
                {
                    font = data.CreateFont(baseFont);
                    if (font != null)
                        baseFont = font;
                }

                Graphics graphics = DrawUtility.GetCachedGraphics(pro);
                Size size = Size.Ceiling(DrawUtility.MeasureString(graphics, "Wj", baseFont));
                // Only the font created here from appearance data is disposed; the control's own
                // Font is left alone.
                if (font != null) 
					font.Dispose();

                DrawUtility.ReleaseCachedGraphics(graphics);

                return size.Height + 8;
			}
			
			return 18;
        }
        #endregion

		#region GetResolvedSingleButtonRowHeight
        /// <summary>
        /// Height of a SingleColorButton row: the larger of the measured text height and
        /// SingleRowButtonColorWellExtent (RowHeight + 3), plus ROW_SINGLEROWBUTTON_PADDING on each
        /// side. With RowHeight 16 and text 15 pixels high, max(15, 19) = 19, and adding 8 gives
        /// 27. Without a live control or palette info the fixed 24 is used.
        /// </summary>
        private int GetResolvedSingleButtonRowHeight(GridPaletteRow row)
        {
            UltraColorPalette pro = this.ultraColorPalette;
            UltraPaletteInfo ppInfo = this.UltraPaletteInfo;
            if (pro != null && !pro.IsDisposed && ppInfo != null)
            {
                AppearanceData data = new AppearanceData();
                AppearancePropFlags flags = AppearancePropFlags.FontData;

                pro.ResolveGridPaletteRowSingleButtonAppearance(ref data, ref flags, default(UIElementButtonState));

                Font font = null;
                Font baseFont = pro.Font;
                if (data.HasFontData)
                {
                    font = data.CreateFont(baseFont);
                    if (font != null)
                        baseFont = font;
                }

                Graphics graphics = DrawUtility.GetCachedGraphics(pro);
                Size size = Size.Ceiling(DrawUtility.MeasureString(graphics, "Wj", baseFont));
                if (font != null)
                    font.Dispose();
                
                DrawUtility.ReleaseCachedGraphics(graphics);

                int contentHeight = this.SingleRowButtonColorWellExtent;
                // Text taller than the well makes the row taller; otherwise the well extent sets
                // the height.
                int scaledTextHeight = Math.Max(size.Height, contentHeight);

                // The extent is based on the rendered row height.
                int height = scaledTextHeight + ROW_SINGLEROWBUTTON_PADDING * 2;
                return height;
            }


            return 24;
		}
        #endregion

        #region Verify
        private void Verify( )
		{
			// Nothing is recomputed while the tracker is clean.
			if ( !this.versionTracker.IsDirty )
				return;

			int rowCount = this.UltraPaletteInfo.RowCount;
			int columnCount = this.UltraPaletteInfo.ColumnCount;

			if ( rowCount == 0 || columnCount == 0)
			{
				this.resolvedIdealSize = Size.Empty;
			}

			int x = margins.Left;
			int y = margins.Top;

			this.resolvedRowOrigins = new int[ rowCount ];
			this.resolvedRowHeights = new int[rowCount];
			this.resolvedRowLabelHeights = new int[rowCount];

			// Rows stack downwards from the top margin, and each origin skips the row's spacing
			// before and its label, so the label sits above the content. Example with margins of 8
			// and two rows of spacing 2 before, 3 after, content 20 and no label: row 0 has origin
			// 10 and y becomes 33; row 1 has origin 35 and y becomes 58; the bottom margin then
			// makes the height 66.
			for ( int i = 0; i < rowCount; i++ )
			{
				GridPaletteRow row = this.UltraPaletteInfo.Rows[i];

				int spacingBefore = this.GetExtent(row, ItemExtentOptions.SpacingBefore);
				int spacingAfter = this.GetExtent(row, ItemExtentOptions.SpacingAfter);
				int rowHeight = this.GetExtent(row, ItemExtentOptions.Content);
				int rowLabelHeight = this.GetExtent(row, ItemExtentOptions.Label);
				this.resolvedRowLabelHeights[i] = rowLabelHeight;

				this.resolvedRowOrigins[i] = y + spacingBefore + rowLabelHeight;
				this.resolvedRowHeights[i] = rowHeight;
				y += spacingBefore + spacingAfter + rowHeight + rowLabelHeight;
			}

			this.resolvedColumnOrigins = new int[ columnCount ];
			this.resolvedColumnWidths = new int[ columnCount ];

			// Columns advance left to right from the left margin in the same way, without a label
			// part.
			for ( int i = 0; i < columnCount; i++ )
			{
				GridPaletteColumn column = this.UltraPaletteInfo.Columns[i];

				int spacingBefore = this.GetExtent(column, ItemExtentOptions.SpacingBefore);
				int spacingAfter = this.GetExtent(column, ItemExtentOptions.SpacingAfter);
				int columnWidth = this.GetExtent(column, ItemExtentOptions.Content);

				this.resolvedColumnOrigins[i] = x + spacingBefore;
				this.resolvedColumnWidths[i] = columnWidth;
				x += spacingBefore + spacingAfter + columnWidth;
			}


			x += this.margins.Right;
			y += this.margins.Bottom;

			// The ideal size covers both stacks and all four margins, so with no rows the height
			// is just the two margins, 16.
			this.resolvedIdealSize = new Size( x, y );

			// Cleaning comes last, so an exception during the recompute leaves the tracker dirty
			// and the next access tries again.
			this.versionTracker.Clean( );
		}
		#endregion	// Verify
	}
}
