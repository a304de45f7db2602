using System;
using System.Collections.Generic;
using System.Drawing;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridLayout
	{
		#region Data area

		/// <summary>
		/// The rectangle of the grid's data area, where its scroll regions lie; empty before the
		/// grid's elements are positioned.
		/// </summary>
		internal Rectangle DataArea
		{
			get
			{
				UltraGridUIElement mainElement = this.element as UltraGridUIElement;
				DataAreaUIElement dataArea = null != mainElement ? mainElement.DataAreaElement : null;

				return null != dataArea ? dataArea.Rect : Rectangle.Empty;
			}
		}

		internal void DirtyDataAreaElement( )
		{
			this.DirtyDataAreaElement( true );
		}

		internal void DirtyDataAreaElement( bool invalidate )
		{
			this.DirtyDataAreaElement( invalidate, false );
		}

		internal void DirtyDataAreaElement( bool invalidate, bool resize )
		{
			this.DirtyDataAreaElement( invalidate, resize, false );
		}

		/// <summary>
		/// Marks the data area's element to position its child elements again (after the columns
		/// measure their widths again, when resize is true), invalidating it when invalidate is
		/// true and painting it at once when update is true.
		/// </summary>
		internal void DirtyDataAreaElement( bool invalidate, bool resize, bool update )
		{
			DataAreaUIElement dataArea = this.DataAreaElement;
			if ( null == dataArea )
				return;

			if ( resize && null != this.colScrollRegions )
				this.colScrollRegions.DirtyMetrics( );

			dataArea.DirtyChildElements( invalidate );

			if ( invalidate && update )
				dataArea.Invalidate( true );
		}

		#endregion // Data area

		#region Main element

		/// <summary>
		/// Replaces the grid's element, with the elements of the rows it showed, by a new one of
		/// the same rect.
		/// </summary>
		internal void ClearMainUIElement( )
		{
			if ( null == this.element )
				return;

			UIElement oldElement = this.element;
			Rectangle rect = oldElement.Rect;

			this.element = null;
			oldElement.Dispose( );

			UIElement newElement = this.UIElementInternal;
			if ( null != newElement )
				newElement.Rect = rect;
		}

		/// <summary>
		/// Draws again the header or row under the mouse, whose hot tracking look depends on the
		/// edit state.
		/// </summary>
		internal void InvalidateHotTrackedElement( )
		{
			ControlUIElementBase mainElement = this.element as ControlUIElementBase;
			if ( null == mainElement || mainElement.Disposed )
				return;

			UIElement hotTracked = mainElement.LastElementEntered;
			if ( null == hotTracked )
				return;

			UIElement owner = hotTracked.GetAncestor( typeof( HeaderUIElement ) );
			if ( null == owner )
				owner = hotTracked.GetAncestor( typeof( RowUIElementBase ) );

			( null != owner ? owner : hotTracked ).Invalidate( );
		}

		#endregion // Main element

		#region Extents and visible rows

		/// <summary>
		/// The width of the bands laid out side by side in the column scroll region, measured
		/// again first when the regions' metrics are dirty.
		/// </summary>
		internal int GetOverallExtent( ColScrollRegion colScrollRegion )
		{
			if ( null != this.colScrollRegions )
				this.colScrollRegions.InitializeMetrics( );

			return this.bandsOverallExtent;
		}

		/// <summary>
		/// The rows the row scroll regions show, each once, in the order the regions show them:
		/// the rows of rows (and of its descendant rows of the same band when
		/// includeDescendantRows is true), less the group-by rows and the special rows (filter,
		/// summary, template add and empty rows) unless they are asked for.
		/// </summary>
		internal List<UltraGridRow> GetVisibleRowsFromAllScrollRegions( RowsCollection rows,
			bool includeGroupByRows, bool includeSpecialRows, bool includeDescendantRows )
		{
			List<UltraGridRow> list = new List<UltraGridRow>( );
			if ( null == this.rowScrollRegions )
				return list;

			Dictionary<UltraGridRow, bool> added = new Dictionary<UltraGridRow, bool>( );

			foreach ( RowScrollRegion rsr in this.rowScrollRegions )
			{
				foreach ( VisibleRow visibleRow in rsr.VisibleRows )
				{
					UltraGridRow row = null != visibleRow ? visibleRow.Row : null;
					if ( null == row || added.ContainsKey( row ) )
						continue;

					if ( !includeGroupByRows && row.IsGroupByRow )
						continue;

					if ( !includeSpecialRows && !row.IsGroupByRow && !row.IsDataRow )
						continue;

					if ( null != rows && !UltraGridLayout.IsRowOf( row, rows, includeDescendantRows ) )
						continue;

					added[ row ] = true;
					list.Add( row );
				}
			}

			return list;
		}

		/// <summary>
		/// Whether the row is in rows, or (when descendants is true) in rows under a row of rows
		/// and of the same band as rows.
		/// </summary>
		private static bool IsRowOf( UltraGridRow row, RowsCollection rows, bool descendants )
		{
			RowsCollection parentRows = row.ParentCollection;
			if ( parentRows == rows )
				return true;

			if ( !descendants || row.Band != rows.Band )
				return false;

			while ( null != parentRows && null != parentRows.ParentRow )
			{
				parentRows = parentRows.ParentRow.ParentCollection;
				if ( parentRows == rows )
					return true;
			}

			return false;
		}

		#endregion // Extents and visible rows
	}
}
