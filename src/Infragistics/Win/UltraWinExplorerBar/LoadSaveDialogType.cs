namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// Whether the layout dialog loads a layout into the control or saves the control's layout.
	/// </summary>
	internal enum LoadSaveDialogType
	{
		Load,
		Save
	}
}
