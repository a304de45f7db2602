using System;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Handles the grid's BeforeCustomRowFilterDialog event.
	/// </summary>
	public delegate void BeforeCustomRowFilterDialogEventHandler( object sender, BeforeCustomRowFilterDialogEventArgs e );
}
