namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The method that will be used to search through a dropdown's Rows collection.
	/// </summary>
	public enum DropDownSearchMethod
	{
		Default,
		Linear
	}
}
