using System.Globalization;

namespace Infragistics.Documents.Excel.Sorting
{
	/// <summary>
	/// A sort condition on the values of the cells: numbers (and dates), then text, then FALSE and TRUE, then errors,
	/// or the reverse; blank cells last.
	/// </summary>
	public class OrderedSortCondition : SortCondition
	{
		/// <summary>
		/// Makes an ascending condition.
		/// </summary>
		public OrderedSortCondition()
			: this( SortDirection.Ascending )
		{
		}

		/// <summary>
		/// Makes a condition in the direction.
		/// </summary>
		public OrderedSortCondition( SortDirection sortDirection )
			: base( sortDirection )
		{
		}

		internal override int CompareValues( object x, object y, CultureInfo culture, bool caseSensitive )
		{
			return SortCondition.CompareValuesDefault( x, y, culture, caseSensitive );
		}
	}
}
