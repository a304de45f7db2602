using System;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridBand
	{
		#region Fields

		// Bumped when everything that row heights rest on changed, so every row measures again.
		private int majorRowHeightVersion;

		// The minimum row height of the fonts, padding and borders, valid while isMinRowHeightCached.
		private int cachedMinRowHeight;

		#endregion // Fields

		#region AutoPreview

		/// <summary>
		/// Whether the rows show the preview area beneath their cells, with the text of the
		/// AutoPreviewField column.
		/// </summary>
		public bool AutoPreviewEnabled
		{
			get { return this.autoPreviewEnabled; }
		}

		/// <summary>
		/// The key of the column whose text the preview area of each row shows.
		/// </summary>
		public string AutoPreviewField
		{
			get { return this.autoPreviewField; }
		}

		/// <summary>
		/// How far the preview area's text is indented from the left of the row.
		/// </summary>
		public int AutoPreviewIndentation
		{
			get { return this.autoPreviewIndentation; }
		}

		#endregion // AutoPreview

		#region ScrollTipField

		/// <summary>
		/// The key of the column whose text the scroll tip shows while the rows are scrolled with
		/// the scroll bar's thumb.
		/// </summary>
		public string ScrollTipField
		{
			get { return this.scrollTipField; }
			set
			{
				if ( value != this.scrollTipField )
				{
					this.scrollTipField = value;
					this.NotifyPropChange( PropertyIds.ScrollTipField );
				}
			}
		}

		/// <summary>
		/// The column ScrollTipField names; null when it names none of the band's columns.
		/// </summary>
		internal UltraGridColumn ScrollTipCol
		{
			get
			{
				if ( null == this.scrollTipField || this.scrollTipField.Length == 0 || null == this.columns )
					return null;

				return this.columns.Exists( this.scrollTipField ) ? this.columns[ this.scrollTipField ] : null;
			}
		}

		/// <summary>
		/// Whether a scroll tip is shown for the band's rows while the thumb is dragged.
		/// </summary>
		internal bool ScrollTipsEnabled
		{
			get { return TipStyle.Hide != this.TipStyleScrollResolved( false ); }
		}

		#endregion // ScrollTipField

		#region Header lines

		/// <summary>
		/// The number of text lines the column headers are high.
		/// </summary>
		public int ColHeaderLines
		{
			get { return this.colHeaderLines; }
		}

		/// <summary>
		/// The number of text lines the group headers are high.
		/// </summary>
		public int GroupHeaderLines
		{
			get { return this.groupHeaderLines; }
			set
			{
				if ( value != this.groupHeaderLines )
				{
					this.groupHeaderLines = value;
					this.NotifyPropChange( PropertyIds.GroupHeaderLines );
				}
			}
		}

		#endregion // Header lines

		#region ArrSum

		/// <summary>
		/// The sum of the values, 0 for none.
		/// </summary>
		internal static int ArrSum( int[] values )
		{
			int sum = 0;

			if ( null != values )
			{
				for ( int i = 0; i < values.Length; i++ )
					sum += values[i];
			}

			return sum;
		}

		#endregion // ArrSum

		#region Row heights

		/// <summary>
		/// Whether the user may not resize the band's rows.
		/// </summary>
		internal bool IsRowSizingFixed
		{
			get
			{
				RowSizing rowSizing = this.RowSizingResolved;
				return RowSizing.Fixed == rowSizing || RowSizing.AutoFixed == rowSizing;
			}
		}

		/// <summary>
		/// A row whose height was synchronized at an older version measures itself again.
		/// </summary>
		internal int MajorRowHeightVersion
		{
			get { return this.majorRowHeightVersion; }
		}

		internal void BumpMajorRowHeightVersion( )
		{
			this.majorRowHeightVersion++;
		}

		/// <summary>
		/// Bumped by ResizeRow each time the synchronized row height changes.
		/// </summary>
		internal int SynchronizedRowHeightVersion
		{
			get { return this.synchronizedRowHeightVersion; }
		}

		/// <summary>
		/// True from the moment the cached height values are cleared until the band's minimum
		/// row height is measured again.
		/// </summary>
		internal bool IsRowHeightDirty
		{
			get { return !this.isMinRowHeightCached; }
		}

		/// <summary>
		/// The least height a row of the band needs: one line of the tallest of the row and cell
		/// fonts (or what the columns' styles need), the cell padding and spacing on both sides and
		/// the cell borders. With applyMinRowHeightSetting the override's MinRowHeight raises it.
		/// </summary>
		internal int GetMinRowHeightHelper( bool applyMinRowHeightSetting )
		{
			if ( !this.isMinRowHeightCached && null != this.layout )
			{
				int fontHeight = Math.Max(
					this.GetBLOverrideAppearanceFontHeight( UltraGridOverride.OverrideAppearanceIndex.Row, StyleUtils.Role.Row, RoleState.Normal ),
					this.GetBLOverrideAppearanceFontHeight( UltraGridOverride.OverrideAppearanceIndex.Cell, false, StyleUtils.Role.Cell, RoleState.Normal ) );

				int contentHeight = Math.Max( fontHeight, this.MinHeightRequiredByColumns );

				this.cachedMinRowHeight = contentHeight
					+ 2 * ( this.CellPaddingResolved + this.CellSpacingResolved )
					+ 2 * this.layout.GetBorderThickness( this.BorderStyleCellResolved );

				this.isMinRowHeightCached = true;
			}

			int minRowHeight = this.cachedMinRowHeight;

			if ( applyMinRowHeightSetting )
				minRowHeight = Math.Max( minRowHeight, this.OverrideMinRowHeight );

			return minRowHeight;
		}

		#endregion // Row heights

		#region OnBaseFontChanged

		/// <summary>
		/// The grid's font changed: the heights measured from it are measured again.
		/// </summary>
		internal void OnBaseFontChanged( )
		{
			this.ClearCachedHeightValues( );
			this.ClearDrawCache( );
		}

		#endregion // OnBaseFontChanged

		#region ResolveRowSelectorHeaderAppearance

		/// <summary>
		/// Resolves the appearance of the header above the row selectors: the band's and the
		/// layout's RowSelectorHeaderAppearance first, then, when asked, the header appearance.
		/// </summary>
		internal void ResolveRowSelectorHeaderAppearance( ref AppearanceData appData, ref AppearancePropFlags flags, bool defaultToHeaderAppearance, bool resolveDefaultColors )
		{
			ResolutionOrderInfo order;
			UIRole role = StyleUtils.GetRole( this, StyleUtils.Role.Header, out order );

			this.MergeBLOverrideAppearances( ref appData, ref flags,
				UltraGridOverride.OverrideAppearanceIndex.RowSelectorHeaderAppearance,
				role, order, RoleState.Normal );

			if ( defaultToHeaderAppearance )
			{
				ResolveAppearanceContext context = new ResolveAppearanceContext( typeof( HeaderBase ), flags );
				context.Role = role;
				context.ResolutionOrder = order;
				context.ResolveDefaultColors = resolveDefaultColors;
				this.ResolveAppearance( ref appData, ref context );
				flags = context.UnresolvedProps;
			}
		}

		#endregion // ResolveRowSelectorHeaderAppearance
	}
}
