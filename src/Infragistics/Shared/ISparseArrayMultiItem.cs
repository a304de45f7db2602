namespace Infragistics.Shared
{
	/// <summary>
	/// An item of a sparse array that stands for several scroll positions (a row with its expanded descendants).
	/// </summary>
	public interface ISparseArrayMultiItem : ISparseArrayItem
	{
	}
}
