namespace Infragistics.Shared
{
	/// <summary>
	/// An item a sparse array holds (a row of a rows collection).
	/// </summary>
	public interface ISparseArrayItem
	{
	}
}
