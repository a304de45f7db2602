namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The values of the grid's AllowMultiCellOperation setting.
	/// </summary>
	[System.Flags]
	public enum AllowMultiCellOperation
	{
		None = 0,
		Default = 1,
		Copy = 2,
		CopyWithHeaders = 4,
		Cut = 8,
		Delete = 16,
		Paste = 32,
		Undo = 64,
		Redo = 128
	}
}
