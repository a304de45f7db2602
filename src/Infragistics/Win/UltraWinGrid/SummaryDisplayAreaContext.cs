using System.Collections.Generic;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Where summaries are being shown: a footer area (bottom, top, fixed or scrolling), or a group-by row. A summary
	/// matches the context when it is shown there.
	/// </summary>
	public class SummaryDisplayAreaContext
	{
		/// <summary>The scrolling footer below the rows.</summary>
		internal static readonly SummaryDisplayAreaContext BottomScrollingSummariesContext = new SummaryDisplayAreaContext( SummaryDisplayAreas.Bottom );

		/// <summary>Every footer area, but not group-by rows.</summary>
		internal static readonly SummaryDisplayAreaContext AllExceptGroupbySummaries = new SummaryDisplayAreaContext( true );

		/// <summary>The group-by rows, of no particular row.</summary>
		internal static readonly SummaryDisplayAreaContext InGroupByRowsSummariesContext = new SummaryDisplayAreaContext( null );

		private readonly SummaryDisplayAreas displayArea;
		private readonly bool matchAny;
		private readonly bool isGroupByRowSummaries;
		private readonly UltraGridGroupByRow groupByRowContext;

		internal SummaryDisplayAreaContext( SummaryDisplayAreas displayArea )
		{
			this.displayArea = displayArea;
		}

		/// <summary>
		/// A context matching every footer area when matchAny is true, else the scrolling footer below the rows.
		/// </summary>
		internal SummaryDisplayAreaContext( bool matchAny )
		{
			this.matchAny = matchAny;
			this.displayArea = SummaryDisplayAreas.Bottom;
		}

		private SummaryDisplayAreaContext( UltraGridGroupByRow groupByRow )
		{
			this.isGroupByRowSummaries = true;
			this.groupByRowContext = groupByRow;
		}

		/// <summary>
		/// The context of the summaries shown in the group-by row.
		/// </summary>
		internal static SummaryDisplayAreaContext GetInGroupByRowsSummariesContext( UltraGridRow row )
		{
			return new SummaryDisplayAreaContext( row as UltraGridGroupByRow );
		}

		/// <summary>Whether the summaries are shown in group-by rows.</summary>
		internal bool IsGroupByRowSummaries
		{
			get { return this.isGroupByRowSummaries; }
		}

		/// <summary>The group-by row the summaries are shown in, if any.</summary>
		internal UltraGridGroupByRow GroupByRowContext
		{
			get { return this.groupByRowContext; }
		}

		/// <summary>Whether the area is above the rows.</summary>
		internal bool IsDisplayAreaTop
		{
			get { return 0 != ( this.displayArea & ( SummaryDisplayAreas.Top | SummaryDisplayAreas.TopFixed ) ); }
		}

		/// <summary>
		/// Whether the summary is shown in the context's area.
		/// </summary>
		internal bool DoesSummaryMatch( SummarySettings summary )
		{
			if ( this.isGroupByRowSummaries || this.matchAny )
				return true;

			return 0 != ( summary.SummaryDisplayArea & this.displayArea );
		}

		/// <summary>
		/// Whether the other context is of the same area and group-by row.
		/// </summary>
		public override bool Equals( object obj )
		{
			SummaryDisplayAreaContext other = obj as SummaryDisplayAreaContext;
			return null != other && EqualsWithoutGroupByRow( this, other ) && other.groupByRowContext == this.groupByRowContext;
		}

		/// <summary>
		/// The hash of the area.
		/// </summary>
		public override int GetHashCode( )
		{
			return (int)this.displayArea ^ ( this.matchAny ? 0x100 : 0 ) ^ ( this.isGroupByRowSummaries ? 0x200 : 0 );
		}

		private static bool EqualsWithoutGroupByRow( SummaryDisplayAreaContext x, SummaryDisplayAreaContext y )
		{
			return x.displayArea == y.displayArea && x.matchAny == y.matchAny && x.isGroupByRowSummaries == y.isGroupByRowSummaries;
		}

		/// <summary>
		/// Compares contexts by their area alone, whatever group-by row they are of.
		/// </summary>
		internal class EqualityComparerWithoutGroupByRowContext : IEqualityComparer<SummaryDisplayAreaContext>
		{
			public bool Equals( SummaryDisplayAreaContext x, SummaryDisplayAreaContext y )
			{
				if ( null == x || null == y )
					return x == y;

				return EqualsWithoutGroupByRow( x, y );
			}

			public int GetHashCode( SummaryDisplayAreaContext obj )
			{
				return null == obj ? 0 : obj.GetHashCode( );
			}
		}
	}
}
