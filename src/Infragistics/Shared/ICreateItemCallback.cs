namespace Infragistics.Shared
{
	/// <summary>
	/// Creates the item of an empty slot of a sparse array when it is first asked for.
	/// </summary>
	public interface ICreateItemCallback
	{
		/// <summary>Creates, stores and returns the item of the array's slot at the index.</summary>
		object CreateItem( SparseArray array, int index );
	}
}
