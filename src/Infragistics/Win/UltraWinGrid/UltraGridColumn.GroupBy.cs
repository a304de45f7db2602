using System;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridColumn
	{
		private int groupByHierarchyVersion;

		#region GroupByHierarchyVersion

		/// <summary>
		/// Bumped whenever the group-by rows grouped by the column must be built again; a change
		/// of the column's place in the group-by hierarchy also changes its band's hierarchy.
		/// </summary>
		internal void BumpGroupByHierarchyVersion( )
		{
			this.groupByHierarchyVersion++;

			if ( null != this.band )
				this.band.BumpGroupByHierarchyVersion( );
		}

		internal int GroupByHierarchyVersion
		{
			get { return this.groupByHierarchyVersion; }
		}

		#endregion // GroupByHierarchyVersion
	}
}
