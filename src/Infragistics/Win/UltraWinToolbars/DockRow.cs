using System;
using System.Collections.Generic;
using System.Drawing;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// A row of toolbars in an <see cref="UltraToolbarsDockArea"/>. Its metrics are logical: X runs along the row,
	/// Y across it, whatever side the dock area is on.
	/// </summary>
	internal class DockRow : IDisposable
	{
		/// <summary>
		/// The space between two rows.
		/// </summary>
		private const int RowPadding = 2;

		private UltraToolbarsDockArea dockArea;
		private List<UltraToolbarBase> toolbars = new List<UltraToolbarBase>();
		private int cachedLogicalHeight;
		private Rectangle[] cachedToolbarPositions = new Rectangle[1];

		internal DockRow( UltraToolbarsDockArea dockArea )
		{
			this.dockArea = dockArea;
		}

		/// <summary>
		/// The toolbars of the row, in their order along it.
		/// </summary>
		internal List<UltraToolbarBase> Toolbars
		{
			get { return this.toolbars; }
		}

		internal int Padding
		{
			get { return RowPadding; }
		}

		/// <summary>
		/// The height of the row as <see cref="CalculateMetrics"/> found it.
		/// </summary>
		internal int CachedLogicalHeight
		{
			get { return this.cachedLogicalHeight; }
		}

		/// <summary>
		/// The place of each toolbar in the row, with one more entry after the last: its Y is the row's height, so
		/// that the distance from an entry to the next is the space the toolbar's line takes.
		/// </summary>
		internal Rectangle[] CachedToolbarPositions
		{
			get { return this.cachedToolbarPositions; }
		}

		/// <summary>
		/// The widths of the row's visible toolbars added up.
		/// </summary>
		internal int TotalToolbarWidth
		{
			get
			{
				int width = 0;

				foreach ( UltraToolbarBase toolbar in this.toolbars )
				{
					if ( toolbar.VisibleResolved )
						width += toolbar.Width;
				}

				return width;
			}
		}

		/// <summary>
		/// Places the toolbars one after the other along the row. A toolbar that does not fit in what is left of the
		/// dock area's width starts a new line of the row under the tallest toolbar of the line before.
		/// </summary>
		internal void CalculateMetrics()
		{
			int count = this.toolbars.Count;
			Rectangle[] positions = new Rectangle[ count + 1 ];
			int availableWidth = this.dockArea != null ? this.dockArea.LogicalWidth : int.MaxValue;

			int x = 0;
			int y = 0;
			int lineHeight = 0;

			for ( int i = 0; i < count; i++ )
			{
				UltraToolbarBase toolbar = this.toolbars[ i ];

				if ( !toolbar.VisibleResolved )
				{
					positions[ i ] = new Rectangle( x, y, 0, 0 );
					continue;
				}

				int width = toolbar.Width;
				int height = toolbar.Height;

				if ( x > 0 && availableWidth > 0 && x + width > availableWidth )
				{
					y += lineHeight;
					x = 0;
					lineHeight = 0;
				}

				positions[ i ] = new Rectangle( x, y, width, height );

				x += width;
				lineHeight = Math.Max( lineHeight, height );
			}

			this.cachedLogicalHeight = y + lineHeight;
			positions[ count ] = new Rectangle( 0, this.cachedLogicalHeight, 0, 0 );

			this.cachedToolbarPositions = positions;
		}

		/// <summary>
		/// Calculates the row's metrics again (after a toolbar was added or removed) and returns its height: 0 when no
		/// toolbar of the row is shown.
		/// </summary>
		internal int CalculateSingleRowLogicalHeight()
		{
			this.CalculateMetrics();
			return this.cachedLogicalHeight;
		}

		public void Dispose()
		{
			this.toolbars.Clear();
			this.dockArea = null;
		}
	}
}
