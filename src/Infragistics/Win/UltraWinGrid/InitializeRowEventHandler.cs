using System;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Handles the grid's InitializeRow event.
	/// </summary>
	public delegate void InitializeRowEventHandler( object sender, InitializeRowEventArgs e );
}
