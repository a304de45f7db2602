using System;

namespace Infragistics.Win.UltraWinTabControl
{
	/// <summary>
	/// Handles the <see cref="UltraTabControlBase.PerformingAction"/> event.
	/// </summary>
	public delegate void PerformingActionEventHandler( object sender, PerformingActionEventArgs e );
}
