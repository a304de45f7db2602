namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// How the row edit template is shown.
	/// </summary>
	public enum RowEditTemplateDisplayMode
	{
		/// <summary>
		/// In a dialog the user closes before going back to the grid.
		/// </summary>
		Modal,

		/// <summary>
		/// Beside the grid, which stays usable; the row's cells are edited only in the template.
		/// </summary>
		Modeless
	}
}
