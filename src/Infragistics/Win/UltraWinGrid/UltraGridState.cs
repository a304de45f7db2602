namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The states of the grid that a key action mapping requires or excludes.
	/// </summary>
	[System.Flags]
	public enum UltraGridState
	{
		None = 0,
		Default = 1,
		HeaderRegion = 2,
		RowRegion = 4,
		Paste = 8,
		Row = 16,
		CanCopy = 32,
		CanCut = 64,
		CanDeleteCells = 128,
		CanPaste = 256,
		CanRedo = 512,
		CanUndo = 1024
	}
}
