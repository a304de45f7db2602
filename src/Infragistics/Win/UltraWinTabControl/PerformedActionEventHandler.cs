using System;

namespace Infragistics.Win.UltraWinTabControl
{
	/// <summary>
	/// Handles the <see cref="UltraTabControlBase.PerformedAction"/> event.
	/// </summary>
	public delegate void PerformedActionEventHandler( object sender, PerformedActionEventArgs e );
}
