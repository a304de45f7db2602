using Infragistics.Documents;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// An abstract base class for a collection of rows or columns.
	/// </summary>
	/// <seealso cref="RowColumnBase"/>
	/// <seealso cref="RowCollection"/>
	/// <seealso cref="ColumnCollection"/>
	public abstract class RowColumnCollectionBase<T> : WorksheetItemCollection<T>
		where T : class
	{
		#region Constructors

		/// <summary>
		/// Internal, so only types in this assembly can derive from it; maxCount is handed
		/// unchanged to the base collection.
		/// </summary>
		internal RowColumnCollectionBase( Worksheet parentWorksheet, int maxCount )
			: base( parentWorksheet, maxCount ) { }

		#endregion
	}
}
