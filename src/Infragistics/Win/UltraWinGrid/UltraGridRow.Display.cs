using System;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridRow
	{
		#region Selection state

		private bool selectedValue;

		#endregion // Selection state

		#region Display settings

		/// <summary>
		/// The tool tip shown over the row.
		/// </summary>
		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public string ToolTipText
		{
			get { return this.toolTipText; }
			set { this.toolTipText = value; }
		}

		/// <summary>
		/// Whether the row shows its auto preview area: the band's auto preview is enabled and the
		/// row's preview is not hidden.
		/// </summary>
		internal bool AutoPreviewEnabled
		{
			get
			{
				UltraGridBand band = this.BandInternal;
				return null != band && band.AutoPreviewEnabled && ! this.AutoPreviewHidden && this.SupportsCells;
			}
		}

		/// <summary>
		/// Whether the row arranges its cells with the band's row layout.
		/// </summary>
		internal bool UseRowLayoutResolved
		{
			get { return this.BandInternal.UseRowLayoutResolved; }
		}

		/// <summary>
		/// Whether printing starts a new page at the row.
		/// </summary>
		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool StartsNewPrintedPage
		{
			get { return this.startsNewPrintedPage; }
			set { this.startsNewPrintedPage = value; }
		}

		private bool startsNewPrintedPage;

		/// <summary>
		/// Whether the fixed row appearances apply: the row is a data row fixed on top or at the
		/// bottom of its rows.
		/// </summary>
		internal bool ShouldApplyFixedAppearance( )
		{
			return this.IsDataRow && this.FixedResolved;
		}

		/// <summary>
		/// Sets where the row is fixed, as its rows collection worked it out.
		/// </summary>
		internal void InternalSetFixedResolvedOverride( FixedRowStyle fixedStyle )
		{
			this.fixedResolvedLocationOverride = fixedStyle;
		}

		/// <summary>
		/// The text shown beside the scroll thumb while the row is scrolled to: the row's text of
		/// its band's scroll tip column (a group-by row's value); with includeAncestors the tips of
		/// its parent rows come first, one a line. tipPlacement gets the number of lines.
		/// </summary>
		internal string GetScrollTip( ref int tipPlacement, bool includeAncestors )
		{
			string tip = null;

			UltraGridGroupByRow groupByRow = this as UltraGridGroupByRow;
			if ( null != groupByRow )
				tip = groupByRow.GetDisplayText( );
			else if ( this.SupportsCells )
			{
				UltraGridColumn scrollTipColumn = this.BandInternal.ScrollTipCol;
				if ( null != scrollTipColumn )
					tip = this.GetCellText( scrollTipColumn );
			}

			tipPlacement = string.IsNullOrEmpty( tip ) ? 0 : 1;

			UltraGridRow parentRow = this.ParentRow;
			if ( includeAncestors && null != parentRow )
			{
				int parentLines = 0;
				string parentTip = parentRow.GetScrollTip( ref parentLines, true );
				if ( ! string.IsNullOrEmpty( parentTip ) )
				{
					tip = string.IsNullOrEmpty( tip ) ? parentTip : parentTip + Environment.NewLine + tip;
					tipPlacement += parentLines;
				}
			}

			return tip;
		}

		#endregion // Display settings

		#region Hot tracking

		/// <summary>
		/// Whether hot tracking the row changes its look: a hot track row or row cell appearance
		/// is set on an override, or the row role has a hot tracked appearance.
		/// </summary>
		internal bool HasRowHotTrackingAppearances
		{
			get
			{
				UltraGridBand band = this.BandInternal;
				return null != band
					&& ( band.HasBLOverrideAppearance( UltraGridOverride.OverrideAppearanceIndex.HotTrackRowAppearance, StyleUtils.Role.Row, RoleState.HotTracked )
					|| band.HasBLOverrideAppearance( UltraGridOverride.OverrideAppearanceIndex.HotTrackRowCellAppearance, StyleUtils.Role.Cell, RoleState.RowHotTracked ) );
			}
		}

		/// <summary>
		/// Whether hot tracking a cell of the column changes its look.
		/// </summary>
		internal bool HasCellHotTrackingAppearances( UltraGridColumn column )
		{
			UltraGridBand band = null != column ? column.Band : this.BandInternal;
			return null != band
				&& band.HasBLOverrideAppearance( UltraGridOverride.OverrideAppearanceIndex.HotTrackCellAppearance, StyleUtils.Role.Cell, RoleState.HotTracked );
		}

		/// <summary>
		/// Whether hot tracking the row changes the look of its row selector: the row selector role
		/// has a hot tracked appearance.
		/// </summary>
		internal bool HasRowSelectorHotTrackingAppearances
		{
			get
			{
				UltraGridBand band = this.BandInternal;
				if ( null == band )
					return false;

				ResolutionOrderInfo order;
				UIRole role = StyleUtils.GetRole( band, StyleUtils.Role.RowSelector, out order );
				return ( order.UseStyleBefore || order.UseStyleAfter ) && null != role && role.HasAppearance( RoleState.HotTracked );
			}
		}

		#endregion // Hot tracking

		#region Invalidation

		/// <summary>
		/// Redraws an element of the row, positioning its child elements again first when
		/// dirtyChildElements is true.
		/// </summary>
		internal void InvalidateElem( UIElement elem, bool dirtyChildElements )
		{
			if ( null == elem )
				return;

			if ( dirtyChildElements )
				elem.DirtyChildElements( );

			elem.Invalidate( );
		}

		/// <summary>
		/// Redraws the row's cell of the column in every scroll region.
		/// </summary>
		internal void InvalidateCellAllRegions( UltraGridColumn column, bool dirtyChildElements, bool verifyElements )
		{
			this.InvalidateCellAllRegions( column, dirtyChildElements, verifyElements, false, false );
		}

		/// <summary>
		/// Redraws the row's cell of the column in every scroll region, with the row selector (which
		/// shows the row's data error) and the auto preview area (which shows the cell's value)
		/// when asked.
		/// </summary>
		internal void InvalidateCellAllRegions( UltraGridColumn column, bool dirtyChildElements, bool verifyElements, bool invalidateRowSelector, bool invalidateAutoPreview )
		{
			UltraGridLayout layout = this.Layout;
			if ( null == layout || null == column || ! this.IsPotentiallyVisibleOnScreen )
				return;

			foreach ( RowScrollRegion rsr in layout.RowScrollRegions )
			{
				foreach ( ColScrollRegion csr in layout.ColScrollRegions )
				{
					UIElement rowElem = this.GetUIElement( rsr, csr, verifyElements );
					if ( null == rowElem )
						continue;

					this.InvalidateElem( rowElem.GetDescendant( typeof( CellUIElementBase ), column ), dirtyChildElements );

					if ( invalidateRowSelector )
						this.InvalidateElem( rowElem.GetDescendant( typeof( RowSelectorUIElementBase ) ), true );

					if ( invalidateAutoPreview )
						this.InvalidateElem( rowElem.GetDescendant( typeof( RowAutoPreviewUIElement ) ), true );
				}
			}
		}

		/// <summary>
		/// Tells the rows above that the number of rows the row scrolls as (itself and its expanded
		/// descendants) changed.
		/// </summary>
		internal void NotifyScrollCountChanged( )
		{
			RowsCollection rows = this.ParentCollection;
			if ( null == rows )
				return;

			rows.NotifyRowScrollCountChanged( this );
			rows.DirtyParentRowScrollCount( false );
		}

		#endregion // Invalidation

		#region Cell activation

		/// <summary>
		/// The activation of the row's cell of the column: the grid's own when it sets one, else
		/// the cell's when the cell is allocated, else the row's and column's.
		/// </summary>
		internal Activation GetCellActivationResolved( UltraGridColumn column )
		{
			UltraGridBase grid = this.GetGrid( );
			Activation? gridActivation = null != grid ? grid.GetCellActivationResolved( this, column ) : null;
			if ( gridActivation.HasValue )
				return gridActivation.Value;

			UltraGridCell cell = this.GetCellIfAllocated( column );
			return null != cell ? cell.ActivationResolvedInternal : this.GetResolvedCellActivation( column );
		}

		#endregion // Cell activation

		#region Accessibility

		/// <summary>
		/// The accessible object of the row.
		/// </summary>
		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public AccessibleObject AccessibilityObject
		{
			get
			{
				if ( null == this.accessibilityObject )
				{
					UltraGridBase grid = this.GetGrid( );
					if ( null != grid )
						this.accessibilityObject = grid.CreateAccessibilityInstance( this );
				}

				return this.accessibilityObject;
			}
		}

		#endregion // Accessibility
	}
}
