/*
 * Computes the sizes of a tree column's header and cells, and presents each column's header and
 * cell to a grid-bag layout. ColumnMetrics creates one HeaderMetrics and one CellMetrics per
 * column on first use and provides the text measurement that both call. HeaderMetrics adds
 * padding, border widths, image space and sort indicator space to the measured header text. It
 * caches the unconstrained result against the control's MetricsVersion, and CellMetrics caches a
 * cell height the same way. HeaderLayoutItem and CellLayoutItem read the column's resolved
 * settings and layout info to supply sizes, origins, spans and weights. When labels share space
 * with the cell data, the label takes LabelSpanResolved of the column's span and the cell gets the
 * rest.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
	#region ColumnMetrics Class

	internal class ColumnMetrics
	{
		#region Private Members

		private UltraTreeNodeColumn column;
		private HeaderMetrics		headerMetrics;
		private CellMetrics			cellMetrics;

		#endregion //Private Members

		#region Constructor

		internal ColumnMetrics(UltraTreeNodeColumn column)
		{
			this.column = column;
		}

		#endregion Constructor

		#region Properties

		/// <summary>
		/// Created on first read and kept for the life of this ColumnMetrics; nothing here replaces
		/// it.
		/// </summary>
		internal HeaderMetrics HeaderMetrics
		{
			get 
			{
				if (headerMetrics == null)
					headerMetrics = new HeaderMetrics(column);

				return headerMetrics;
			}
		}

		internal CellMetrics CellMetrics
		{
			get 
			{
				if  (cellMetrics == null)
					cellMetrics = new CellMetrics(column);

				return cellMetrics;
			}
		}

		#endregion Properties

		/// <summary>
		/// Chooses the font from appData, measures with a graphics object taken from the tree's
		/// cache, and releases both before returning. Header and cell sizing both call this through
		/// column.Metrics.
		/// </summary>
		internal Size MeasureString(string text, ref AppearanceData appData, int constrainingWidth, bool wrapText)
		{
			UltraTree	tree				= this.column.Control;
			Font		boldFont			= null;
			Graphics	graphics			= TreeUtils.GetCachedGraphics( tree );
			Font		defaultFont			= tree.Font;

			// Only font data in appData changes the font; otherwise the tree's own Font is used
			// unchanged.
			if ( appData.HasFontData )
			{
				boldFont = appData.CreateFont( defaultFont );

				// CreateFont may return null, in which case measuring falls back to the tree font.
				if ( boldFont != null )
					defaultFont = boldFont;
			}

			SizeF textBounds = SizeF.Empty;

			// With wrapping off, or with a width of 0, the overload without a width is used, so 0
			// means no width limit rather than a zero-wide box.
			if ( !wrapText || constrainingWidth == 0)
			{
				textBounds = DrawUtility.MeasureString( graphics, text, defaultFont, DrawUtility.GetGdiDrawStringFlags( tree ) );
			}
			else
			{
				textBounds = DrawUtility.MeasureString( graphics,
					text, defaultFont, constrainingWidth, DrawUtility.GetGdiDrawStringFlags( tree ) );
			}

			// Only the font created above is disposed; the tree's Font is borrowed and must stay
			// alive.
			if ( boldFont != null )
				boldFont.Dispose();

			TreeUtils.ReleaseCachedGraphics( tree, graphics );
			// Rounds up rather than truncating, so 12.2 x 15.01 becomes 13 x 16 and the size never
			// comes out smaller than the measured text.
			Size textSize = new Size( (int) Math.Ceiling( textBounds.Width ),
				(int) Math.Ceiling( textBounds.Height ) );

			return textSize;
		}
	}

	#endregion //ColumnMetrics Class

	#region HeaderMetrics Class

	internal class HeaderMetrics
	{
		#region Private Members

		private UltraTreeNodeColumn column;

		/// <summary>
		/// Unscaled base values; the properties below pass them through DpiUtilities for the tree
		/// before use.
		/// </summary>
		private static readonly Size imagePadding			= new Size(2,2);
		private static readonly Size textPadding			= new Size(2,2);
		internal static readonly Size sortIndicatorSize		= new Size(8, 7);	//8x7
        internal static readonly Size sortIndicatorPadding = new Size(3, 3);//3, 3 
        private static readonly int minimumColumnWidth = 10;

		/// <summary>
		/// If the control is null on the first read, the current version is -1 and matches
		/// metricsVersion. This initial value is then returned as is unless its width is negative.
		/// </summary>
		private Size		cachedDefaultHeaderSize = ColumnSettingsUltimateDefaults.ColumnHeaderImageSize;
		/// <summary>
		/// -1 differs from any non-negative MetricsVersion, so the first read with a control
		/// recomputes the size.
		/// </summary>
		private int			metricsVersion = -1;

		#endregion //Private Members

		#region Constructor

		internal HeaderMetrics(UltraTreeNodeColumn column)
		{
			this.column = column;
		}

		#endregion Constructor

		#region Properties

		/// <summary>
		/// Recomputes through GetHeaderSize(0), which means no width constraint, when
		/// MetricsVersion has changed or DirtyHeaderTextSize has set a negative width.
		/// </summary>
		internal Size DefaultHeaderSize
		{
			get
			{
				int currentMetricsVersion = this.column.Control == null ? -1 : this.column.Control.MetricsVersion;

				if (this.metricsVersion != currentMetricsVersion || this.cachedDefaultHeaderSize.Width < 0)
				{
					this.metricsVersion = currentMetricsVersion;
					this.cachedDefaultHeaderSize = this.GetHeaderSize(0);
				}

				return this.cachedDefaultHeaderSize;
			}
		}

		#endregion Properties

		/// <summary>
		/// Width is text width plus any side image, sort indicator, doubled text padding and border
		/// widths. A positive constrainingWidth replaces that total and limits the text. Assuming
		/// scaled values equal the base ones, with no image, sorting on, 1-pixel borders and
		/// 50-pixel text: 50 + 14 + 4 + 2 = 70.
		/// </summary>
		internal Size GetHeaderSize(int constrainingWidth)
		{
			Size returnSize = Size.Empty;
			Size padding = this.TextPadding;
			// Padding is applied on both sides, so each dimension is doubled.
			padding.Width = padding.Width * 2;
			padding.Height = padding.Height * 2;

			// determine appearance settings

			AppearanceData appearance = new AppearanceData();
			// Only image placement and the image are requested here; font data is resolved
			// separately in MeasureString.
			AppearancePropFlags requestedProps = AppearancePropFlags.ImageHAlign | AppearancePropFlags.ImageVAlign | AppearancePropFlags.Image;
			column.SettingsResolved.ResolveColumnHeaderAppearance(ref appearance, ref  requestedProps);

			// check if an image is specified and get its size

			Image image = appearance.GetImage(column.Control == null ? null : column.Control.ImageList);
			// The reserved size comes from the ColumnHeaderImageSize setting, not from the image's
			// own pixels, and is empty when no image resolves.
			Size imageSize = image == null ? Size.Empty : column.SettingsResolved.ColumnHeaderImageSize;
			// A centered image aligned to the top or bottom counts as stacked with the text.
			bool imageAbove = imageSize.IsEmpty == false && (appearance.ImageHAlign == HAlign.Center && (appearance.ImageVAlign == VAlign.Top || appearance.ImageVAlign == VAlign.Bottom));
			// Left or right horizontal alignment counts as beside the text. A centered image with
			// middle vertical alignment is neither, so it reserves no space.
			bool imageBesideLeft = imageSize.IsEmpty == false && (appearance.ImageHAlign == HAlign.Left || appearance.ImageHAlign == HAlign.Right);

			// check if sorting indicator is displayed

			Size sortIndicatorSize = Size.Empty;

			if (column.SettingsResolved.AllowSorting)
			{
				Size indicatorSize = this.SortIndicatorSize;
				Size indicatorPadding = this.SortIndicatorPadding;
				// Padding goes on both sides of the indicator, so 8x7 with 3x3 padding gives 14 x
				// 13; only the width enters the header size below.
				sortIndicatorSize = new Size(indicatorSize.Width + indicatorPadding.Width * 2, indicatorSize.Height + indicatorPadding.Height * 2);
			}

			// get border widths for indicator

			Size borderSize = Size.Empty;

			// XP command and Vista styles take border widths from their button styles; every other
			// style uses the column header border style.
			if (column.SettingsResolved.HeaderStyle == HeaderStyle.WindowsXPCommand)
			{
				UIElementBorderWidths borderWidths = DrawUtility.CalculateButtonBorderWidths(UIElementButtonStyle.WindowsXPCommandButton, default(UIElementButtonState), Border3DSide.All, null, true);

				borderSize.Width = borderWidths.Left + borderWidths.Right;
				borderSize.Height = borderWidths.Top + borderWidths.Bottom;
			}
			else if (column.SettingsResolved.HeaderStyle == HeaderStyle.WindowsVista)
			{
				UIElementBorderWidths borderWidths = DrawUtility.CalculateButtonBorderWidths(UIElementButtonStyle.WindowsVistaButton, default(UIElementButtonState), Border3DSide.All, null, true);

				borderSize.Width = borderWidths.Left + borderWidths.Right;
				borderSize.Height = borderWidths.Top + borderWidths.Bottom;
			}
			else
			{
				UIElementBorderStyle borderStyle = column.SettingsResolved.BorderStyleColumnHeader;
				UIElementBorderWidths borderWidths = DrawUtility.CalculateBorderWidths(borderStyle);

				borderSize.Width = borderWidths.Left + borderWidths.Right;
				borderSize.Height = borderWidths.Top + borderWidths.Bottom;
			}

			// set the size of another elements: text, image - beside the text, indicator
            Size otherElementsSize = Size.Empty;
            otherElementsSize.Width += (imageBesideLeft ? imageSize.Width : 0);
            otherElementsSize.Width += sortIndicatorSize.Width;
			otherElementsSize.Width += padding.Width;
			otherElementsSize.Width += borderSize.Width;

            // The text gets whatever width the other elements leave, clamped at 0. If they fill
            // the whole constraint, 0 reaches MeasureString and the text is measured without a
            // width limit.
            int textConstrainingWidth = constrainingWidth <= 0 ? 0 : Math.Max(0, constrainingWidth - otherElementsSize.Width);
			Size textSize = GetHeaderTextSize(textConstrainingWidth);

			// Heights are added only after the text is measured, because they do not change the
			// width available to the text.
			otherElementsSize.Height += padding.Height;
			otherElementsSize.Height += borderSize.Height;

			// A stacked image adds its full height. A side image only raises padding plus borders
			// to at least its own height, and the text height is then added on top of that.
			if (imageAbove)
				otherElementsSize.Height += imageSize.Height;
			else if (imageBesideLeft)
				otherElementsSize.Height = Math.Max( otherElementsSize.Height, imageSize.Height );

			// With a constraint, the width is exactly constrainingWidth even if the content
			// measured wider.
			returnSize.Width = constrainingWidth <= 0 ? textSize.Width + otherElementsSize.Width : constrainingWidth;
			returnSize.Height = textSize.Height + otherElementsSize.Height;

			// Touch-mode adjustment runs last, on the finished size.
			returnSize = this.AdjustForTouchMode(returnSize);

			return returnSize;
		}

		/// <summary>
		/// The XP command style uses a fixed 1x1 padding without DPI scaling; other styles scale
		/// the 2x2 base.
		/// </summary>
		internal Size TextPadding
		{
			get
			{
				bool headerStyleXP = this.column.SettingsResolved.HeaderStyle == HeaderStyle.WindowsXPCommand;

				if (headerStyleXP)
					return new Size(1, 1);

				UltraTree tree = this.column.Control;

				return DpiUtilities.ConvertToScaledDpi(tree, textPadding); 
			}
		}

		internal Size ImagePadding
		{
			get 
			{ 
				UltraTree tree = this.column.Control;

				return DpiUtilities.ConvertToScaledDpi(tree, imagePadding); 
			}
		}

		internal Size SortIndicatorSize
		{
			get
			{
				UltraTree tree = this.column.Control;

				return DpiUtilities.ConvertToScaledDpi(tree, sortIndicatorSize);
			}
		}

		internal Size SortIndicatorPadding
		{
			get 
			{ 
				UltraTree tree = this.column.Control;

				return DpiUtilities.ConvertToScaledDpi(tree, sortIndicatorPadding);
			}
		}

		/// <summary>
		/// Walks column, ColumnSet, then the ColumnSet's Control. If any of them is null, the size
		/// is returned unadjusted.
		/// </summary>
		private Size AdjustForTouchMode(Size size)
		{
			if (this.column != null)
			{
				UltraTreeColumnSet columnSet = this.column.ColumnSet;

				if (columnSet != null)
				{
					UltraTree tree = columnSet.Control;

					if (tree != null)
						return tree.AdjustForTouchMode(size);
				}
			}

			return size;
		}

		/// <summary>
		/// Without a control this returns Size.Empty, so GetHeaderSize then sums only padding,
		/// borders, image and indicator.
		/// </summary>
		internal Size GetHeaderTextSize(int constrainingWidth)
		{
			if (column.Control == null)
				return Size.Empty;

			string text		= column.SettingsResolved.Text;
			// An empty caption is measured as "Wj", so the header still gets a text height instead
			// of an empty string's measure.
			text			= text.Length > 0 ? text : "Wj";
			Size textWidth	= MeasureString(text, constrainingWidth);

			return textWidth;
		}

		/// <summary>
		/// Scales the 10-pixel base against whichever control is passed, not necessarily this
		/// column's tree.
		/// </summary>
		public static int GetMinimumColumnWidth(Control control)
		{
			return DpiUtilities.ConvertToScaledDpi(control, minimumColumnWidth);
		}

		#region Private Methods

		/// <summary>
		/// Resolves only the header font, together with HeaderWrapText, and then hands the
		/// measuring to the column's shared ColumnMetrics.
		/// </summary>
		private Size MeasureString(string text, int constrainingWidth)
		{
			AppearanceData appearance = new AppearanceData();
			AppearancePropFlags requestedProps = AppearancePropFlags.FontData;
			column.SettingsResolved.ResolveColumnHeaderAppearance(ref  appearance, ref  requestedProps);
			bool wrapText = column.SettingsResolved.HeaderWrapText;

			return column.Metrics.MeasureString(text, ref appearance, constrainingWidth, wrapText);
		}

		/// <summary>
		/// Leaves metricsVersion and CellMetrics untouched; the cell height cache refreshes only
		/// when MetricsVersion changes.
		/// </summary>
		internal void DirtyHeaderTextSize()
		{
			// A -1 size marks the cached value as stale; DefaultHeaderSize recomputes it on the
			// next read.
			cachedDefaultHeaderSize = new Size(-1,-1);
		}
		#endregion
	}

	#endregion //HeaderMetrics Class

	#region CellMetrics Class

	internal class CellMetrics
	{
		#region Private Members

		private UltraTreeNodeColumn column;
		/// <summary>
		/// Unlike the header paddings, these are used without DPI scaling in CellTextHeight.
		/// </summary>
		internal static readonly Size imagePadding	= new Size(1,1);
		internal static readonly Size textPadding	= new Size(1,1);

		/// <summary>
		/// Starts at 0. If the control is null on the first read, the version check passes at -1
		/// and 0 is returned without measuring.
		/// </summary>
		private int			cachedDefaultCellHeight;
		private int			metricsVersion = -1;

		#endregion //Private Members

		#region Constructor

		internal CellMetrics(UltraTreeNodeColumn column)
		{
			this.column = column;
		}

		#endregion Constructor

		#region Properties

		/// <summary>
		/// Height of "Wj" measured on one line without a width limit, plus padding on both sides,
		/// plus top and bottom cell borders, then touch-adjusted. Example: text 15, padding 1 each
		/// side, borders 1 each side gives 19 before touch adjustment.
		/// </summary>
		internal int CellTextHeight
		{
			get 
			{
				int currentMetricsVersion = this.column.Control == null ? -1 : this.column.Control.MetricsVersion;

				if (this.metricsVersion != currentMetricsVersion)
				{
					this.metricsVersion = currentMetricsVersion;

					//get appearance data
					AppearanceData appearance = new AppearanceData();
					AppearancePropFlags resolveProps = AppearancePropFlags.FontData;
					column.SettingsResolved.ResolveCellAppearance(ref appearance, ref resolveProps);
					string cellText		= "Wj";
					Size textSize		= column.Metrics.MeasureString( cellText, ref appearance, 0, false);
					int height			= textSize.Height;
					Size textPadding	= CellMetrics.textPadding;
					height			   += textPadding.Height * 2;

					UIElementBorderStyle borderStyle = column.SettingsResolved.BorderStyleCell;
					UIElementBorderWidths borderWidths = DrawUtility.CalculateBorderWidths(borderStyle);
					height += borderWidths.Top + borderWidths.Bottom;

					height = this.AdjustForTouchMode(height);

					this.cachedDefaultCellHeight = height;
				}

				return this.cachedDefaultCellHeight;		
			}
		}

		#endregion Properties

		/// <summary>
		/// Same column, ColumnSet, Control chain as the header version; any null link leaves the
		/// height unchanged.
		/// </summary>
		private int AdjustForTouchMode(int height)
		{
			if (this.column == null)
				return height;

			UltraTreeColumnSet columnSet = this.column.ColumnSet;

			if (columnSet == null)
				return height;

			UltraTree tree = columnSet.Control;

			if (tree == null)
				return height;

			return tree.AdjustForTouchMode(height);
		}
	}

	#endregion //CellMetrics

	#region HeaderLayoutItem Class

	internal class HeaderLayoutItem : LayoutItemBase, Infragistics.Win.Layout.ILayoutItem, Infragistics.Win.Layout.IGridBagConstraint
	{
		internal HeaderLayoutItem(UltraTreeNodeColumn column)
			: base (column)
		{
			this.column = column;
		}

		#region ILayoutItem Members

		bool Infragistics.Win.Layout.ILayoutItem.IsVisible
		{
			get	
			{ 
				// The label is laid out only when both the column and its label are visible.
				return this.column.SettingsResolved.Visible && this.column.SettingsResolved.LabelVisible;
			}
		}

		Size Infragistics.Win.Layout.ILayoutItem.MinimumSize
		{
			get
			{
				// A column without a column set is treated as using the Separate label style.
				bool checkLabelStyle = this.column.ColumnSet != null;
				bool isSeparateStyle = checkLabelStyle ? this.column.ColumnSet.SettingsResolved.LabelStyle == NodeLayoutLabelStyle.Separate : true;

				// With separate labels and no label position, the header item keeps the cell's
				// width but takes no height.
				if (isSeparateStyle && this.column.SettingsResolved.LabelPosition == NodeLayoutLabelPosition.None)
				{
					Size cellSize = this.column.SettingsResolved.MinimumCellSize;

					return new Size(cellSize.Width, 0);
				}

				return this.column.SettingsResolved.MinimumLabelSize;						 
			}
		}

		Size Infragistics.Win.Layout.ILayoutItem.PreferredSize
		{
			get 
			{
				bool checkLabelStyle = this.column.ColumnSet != null;
				bool isSeparateStyle = checkLabelStyle ? this.column.ColumnSet.SettingsResolved.LabelStyle == NodeLayoutLabelStyle.Separate : true;

				if (isSeparateStyle && this.column.SettingsResolved.LabelPosition == NodeLayoutLabelPosition.None)
				{
					Size cellSize = this.column.SettingsResolved.PreferredCellSize;

					return new Size(cellSize.Width, 0);
				}

				return this.column.SettingsResolved.PreferredLabelSize;
			}
		}
		#endregion

		#region IGridBagConstraint
		/// <summary>
		/// With labels inside the cell data and on the right, the label starts where the column's
		/// span ends minus its label span. Example: origin 2, span 5, label span 1 gives 6.
		/// </summary>
		int Infragistics.Win.Layout.IGridBagConstraint.OriginX
		{
			get 
			{
				UltraTreeNodeLayoutInfo layoutInfo = column.LayoutInfo;

				if (column.ColumnSet != null && 
					column.ColumnSet.SettingsResolved.LabelStyle == NodeLayoutLabelStyle.WithCellData && 
					column.SettingsResolved.LabelPosition == NodeLayoutLabelPosition.Right)
				{
					return layoutInfo.OriginXResolved + layoutInfo.SpanXResolved - layoutInfo.LabelSpanResolved;
				}

				return layoutInfo.OriginXResolved; 
			}
		}

		Infragistics.Win.Layout.Insets Infragistics.Win.Layout.IGridBagConstraint.Insets
		{
			get { return this.column.LayoutInfo.LabelInsets; }
		}

		Infragistics.Win.Layout.FillType Infragistics.Win.Layout.IGridBagConstraint.Fill
		{
			get { return Infragistics.Win.Layout.FillType.Both; }
		}
		
		int Infragistics.Win.Layout.IGridBagConstraint.OriginY
		{
			get 
			{ 
				UltraTreeNodeLayoutInfo layoutInfo = column.LayoutInfo;

				if (column.ColumnSet != null && 
					column.ColumnSet.SettingsResolved.LabelStyle == NodeLayoutLabelStyle.WithCellData && 
					column.SettingsResolved.LabelPosition == NodeLayoutLabelPosition.Bottom)
				{
					// Same as OriginX but vertical: a bottom label starts at origin + SpanY -
					// label span.
					return layoutInfo.OriginYResolved + layoutInfo.SpanYResolved - layoutInfo.LabelSpanResolved;
				}

				return layoutInfo.OriginYResolved; 
			}
		}

		/// <summary>
		/// The label takes only LabelSpanResolved when it sits beside the cell data, left or right;
		/// otherwise it spans the full width.
		/// </summary>
		int Infragistics.Win.Layout.IGridBagConstraint.SpanX
		{
			get 
			{
				UltraTreeNodeLayoutInfo layoutInfo = column.LayoutInfo;

				if (column.ColumnSet != null &&
					column.ColumnSet.SettingsResolved.LabelStyle == NodeLayoutLabelStyle.WithCellData &&
					(column.SettingsResolved.LabelPosition == NodeLayoutLabelPosition.Left || 
					column.SettingsResolved.LabelPosition == NodeLayoutLabelPosition.Right) )
				{
					return layoutInfo.LabelSpanResolved;
				}

				return layoutInfo.SpanXResolved;
			}
		}
		
		int Infragistics.Win.Layout.IGridBagConstraint.SpanY
		{
			get 
			{
				UltraTreeNodeLayoutInfo layoutInfo = column.LayoutInfo;

				if (column.ColumnSet != null &&
					column.ColumnSet.SettingsResolved.LabelStyle == NodeLayoutLabelStyle.WithCellData &&
					(column.SettingsResolved.LabelPosition == NodeLayoutLabelPosition.Top ||
					column.SettingsResolved.LabelPosition == NodeLayoutLabelPosition.Bottom))
				{
					return layoutInfo.LabelSpanResolved;
				}

				return layoutInfo.SpanYResolved;
			}
		}

		/// <summary>
		/// Labels sharing space with cell data get no extra width. Otherwise the header reuses the
		/// cell item's weight, so the header and the cell take the same share of spare space.
		/// </summary>
		float Infragistics.Win.Layout.IGridBagConstraint.WeightX
		{
			get
			{
				if (column.ColumnSet != null && column.ColumnSet.SettingsResolved.LabelStyle == NodeLayoutLabelStyle.WithCellData)
					return 0;

				// The cast is needed because CellLayoutItem implements the interface explicitly.
				Infragistics.Win.Layout.IGridBagConstraint cellConstraint = column.CellLayoutItem;

				return cellConstraint.WeightX;
			}
		}

		float Infragistics.Win.Layout.IGridBagConstraint.WeightY
		{
			get 
			{
				if (column.ColumnSet != null && column.ColumnSet.SettingsResolved.LabelStyle == NodeLayoutLabelStyle.WithCellData)
					return 0;

				Infragistics.Win.Layout.IGridBagConstraint cellConstraint = column.CellLayoutItem;

				return cellConstraint.WeightY;
			}
		}

		Infragistics.Win.Layout.AnchorType Infragistics.Win.Layout.IGridBagConstraint.Anchor
		{
			get { return Infragistics.Win.Layout.AnchorType.Center; }
		}

		#endregion
	}
	#endregion // HeaderLayoutItem Class

	#region CellLayoutItem Class

	internal class CellLayoutItem : LayoutItemBase, Infragistics.Win.Layout.ILayoutItem, Infragistics.Win.Layout.IGridBagConstraint
	{
		internal CellLayoutItem(UltraTreeNodeColumn column)
			: base (column)
		{
			this.column = column;
		}
		#region ILayoutItem Members

		bool Infragistics.Win.Layout.ILayoutItem.IsVisible
		{
			get
			{ 
				// Hidden when the column or its cells are invisible, or when the column has no
				// column set.
				if (!this.column.SettingsResolved.Visible || 
					!this.column.SettingsResolved.CellVisible || 
					this.column.ColumnSet == null)
					return false;

				// When headers share space with cells, the cell is hidden if the label consumes
				// the whole span. This uses the column set's LabelPosition, not the column's.
				// Example: SpanX 2 with label span 2 leaves 0, so the cell is hidden.
				if (!this.column.ColumnSet.SettingsResolved.HeadersInSeparateArea)
				{
					NodeLayoutLabelPosition labelPosition = this.column.ColumnSet.SettingsResolved.LabelPosition;

					UltraTreeNodeLayoutInfo layoutInfo = this.column.LayoutInfo;

					if (labelPosition == NodeLayoutLabelPosition.Left || labelPosition == NodeLayoutLabelPosition.Right)
					{
						if (!(layoutInfo.SpanXResolved - layoutInfo.LabelSpanResolved > 0))
							return false;
					}
					else if (labelPosition == NodeLayoutLabelPosition.Top || labelPosition == NodeLayoutLabelPosition.Bottom)
					{
						if (!(layoutInfo.SpanYResolved - layoutInfo.LabelSpanResolved > 0))
							return false;
					}
				}

				return true;
			}
		}

		Size Infragistics.Win.Layout.ILayoutItem.MinimumSize
		{
			get
			{ 
				bool checkLabelStyle	= this.column.ColumnSet != null;
				bool separateStyle		= checkLabelStyle ? this.column.ColumnSet.SettingsResolved.LabelStyle == NodeLayoutLabelStyle.Separate : true;

				// In Separate style, LabelOnly gives the cell item the label's width and no
				// height.
				if (separateStyle && this.column.SettingsResolved.LabelPosition == NodeLayoutLabelPosition.LabelOnly)
				{
					Size labelSize = this.column.SettingsResolved.MinimumLabelSize;

					return new Size(labelSize.Width, 0);
				}

				return this.column.SettingsResolved.MinimumCellSize;						 
			}
		}

		Size Infragistics.Win.Layout.ILayoutItem.PreferredSize
		{
			get 
			{
				bool             checkLabelStyle     = this.column.ColumnSet != null;
				bool             separateStyle       = checkLabelStyle ? this.column.ColumnSet.SettingsResolved.LabelStyle == NodeLayoutLabelStyle.Separate : true;
				NodeLayoutLabelPosition labelPosition = this.column.SettingsResolved.LabelPosition;

				if (separateStyle && labelPosition == NodeLayoutLabelPosition.LabelOnly)
				{
					Size labelSize = this.column.SettingsResolved.PreferredLabelSize;
					return new Size(labelSize.Width, 0);
				}

				return this.column.SettingsResolved.PreferredCellSize;
			}
		}
		#endregion

		#region IGridBagConstraint
		/// <summary>
		/// A left label pushes the cell past it: origin 0 with label span 1 puts the cell at 1, and
		/// SpanX below shrinks by the same amount.
		/// </summary>
		int Infragistics.Win.Layout.IGridBagConstraint.OriginX
		{
			get 
			{
				UltraTreeNodeLayoutInfo layoutInfo = column.LayoutInfo;

				if (column.ColumnSet != null && 
					column.ColumnSet.SettingsResolved.LabelStyle == NodeLayoutLabelStyle.WithCellData && 
					column.SettingsResolved.LabelPosition == NodeLayoutLabelPosition.Left)
				{
					return layoutInfo.OriginXResolved + layoutInfo.LabelSpanResolved;
				}

				return layoutInfo.OriginXResolved; 
			}
		}

		Infragistics.Win.Layout.Insets Infragistics.Win.Layout.IGridBagConstraint.Insets
		{
			get { return this.column.LayoutInfo.CellInsets; }
		}

		Infragistics.Win.Layout.FillType Infragistics.Win.Layout.IGridBagConstraint.Fill
		{
			get	{ return Infragistics.Win.Layout.FillType.Both; }
		}
		
		/// <summary>
		/// A top label pushes the cell down by the label span, matching the reduced SpanY below.
		/// </summary>
		int Infragistics.Win.Layout.IGridBagConstraint.OriginY
		{
			get 
			{ 
				UltraTreeNodeLayoutInfo layoutInfo = column.LayoutInfo;

				if (column.ColumnSet != null && 
					column.ColumnSet.SettingsResolved.LabelStyle == NodeLayoutLabelStyle.WithCellData && 
					column.SettingsResolved.LabelPosition == NodeLayoutLabelPosition.Top)
				{
					return layoutInfo.OriginYResolved + layoutInfo.LabelSpanResolved;
				}

				return layoutInfo.OriginYResolved; 
			}
		}

		/// <summary>
		/// Complements the header's SpanX: with a side label inside cell data, the label span and
		/// the cell span add up to SpanXResolved.
		/// </summary>
		int Infragistics.Win.Layout.IGridBagConstraint.SpanX
		{
			get 
			{
				UltraTreeNodeLayoutInfo layoutInfo = column.LayoutInfo;

				if (column.ColumnSet != null &&
					column.ColumnSet.SettingsResolved.LabelStyle == NodeLayoutLabelStyle.WithCellData &&
					(column.SettingsResolved.LabelPosition == NodeLayoutLabelPosition.Left || 
					column.SettingsResolved.LabelPosition == NodeLayoutLabelPosition.Right) )
				{
					return layoutInfo.SpanXResolved - layoutInfo.LabelSpanResolved;
				}

				return layoutInfo.SpanXResolved;
			}
		}
		
		int Infragistics.Win.Layout.IGridBagConstraint.SpanY
		{
			get 
			{
				UltraTreeNodeLayoutInfo layoutInfo = column.LayoutInfo;

				if (column.ColumnSet != null &&
					column.ColumnSet.SettingsResolved.LabelStyle == NodeLayoutLabelStyle.WithCellData &&
					(column.SettingsResolved.LabelPosition == NodeLayoutLabelPosition.Top ||
					column.SettingsResolved.LabelPosition == NodeLayoutLabelPosition.Bottom))
				{
					return layoutInfo.SpanYResolved - layoutInfo.LabelSpanResolved;
				}

				return layoutInfo.SpanYResolved;
			}
		}

		/// <summary>
		/// Weights come straight from layout info; HeaderLayoutItem reuses these unless labels
		/// share space with the cell data.
		/// </summary>
		float Infragistics.Win.Layout.IGridBagConstraint.WeightX
		{
			get { return this.column.LayoutInfo.WeightX; }
		}

		float Infragistics.Win.Layout.IGridBagConstraint.WeightY
		{
			get { return this.column.LayoutInfo.WeightY; }
		}

		Infragistics.Win.Layout.AnchorType Infragistics.Win.Layout.IGridBagConstraint.Anchor
		{
			get { return Infragistics.Win.Layout.AnchorType.Center; }
		}
		

		#endregion
	}

	#endregion //CellLayoutItem Class

	#region LayoutItemBase Class

	/// <summary>
	/// Shared base of the header and cell layout items; it holds the column, which OwningColumn
	/// returns.
	/// </summary>
	internal class LayoutItemBase
	{
		protected UltraTreeNodeColumn column;

		internal LayoutItemBase(UltraTreeNodeColumn column)
		{
			this.column = column;
		}

		internal UltraTreeNodeColumn OwningColumn
		{
			get { return this.column; }
		}
	}

	#endregion // LayoutItemBase Class

}
