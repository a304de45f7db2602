/*
 * Collects the chart types placed on one axis group, admitting a new type only when
 * ComboChartGroupValidator says it can share the axis with each type already held. ToString joins
 * the types with commas.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Infragistics.Documents.Excel.Charts;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel
{
	class SeriesAxisGroup : IEnumerable<ChartType>
	{
		public SeriesAxisGroup()
		{
			ChartTypes = new List<ChartType>();
		}

		/// <summary>
		/// An empty group accepts any type. Otherwise the check stops at the first conflicting
		/// type, and a false result leaves the list unchanged.
		/// </summary>
		public bool TryAdd( ChartType chartType )
		{
			var result = true;

			foreach( var existingChartType in ChartTypes )
			{
				if( !ComboChartGroupValidator.CanExistOnSameAxis( existingChartType, chartType, false ) )
				{
					result = false;
					break;
				}
			}

			if ( result )
				ChartTypes.Add( chartType );

			return result;
		}

		private List<ChartType> ChartTypes { get; set; }

		public override string ToString()
		{
			var sb = new StringBuilder();
			for ( int i = 0; i < ChartTypes.Count; ++i )
			{
				var item = ChartTypes[i];
				if ( i > 0 )
					sb.Append( ", " );

				sb.Append( item );
			}
			return sb.ToString();
		}

		IEnumerator<ChartType> IEnumerable<ChartType>.GetEnumerator()
		{
			return ChartTypes.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return ChartTypes.GetEnumerator();
		}
	}
}
