using System;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Handles the grid's InitializeLayout event.
	/// </summary>
	public delegate void InitializeLayoutEventHandler( object sender, InitializeLayoutEventArgs e );
}
