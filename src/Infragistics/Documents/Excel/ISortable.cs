namespace Infragistics.Documents.Excel
{
	// Public: the public sort settings (SortSettings<T>, SortConditionCollection<T>) take it as the constraint of
	// what their conditions are keyed by (RelativeIndex, a table column).
	/// <summary>
	/// What a sort condition can be keyed by: a column or row of a sort region.
	/// </summary>
	public interface ISortable
	{
	}
}
