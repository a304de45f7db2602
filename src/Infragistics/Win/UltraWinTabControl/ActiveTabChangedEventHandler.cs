using System;

namespace Infragistics.Win.UltraWinTabControl
{
	/// <summary>
	/// Handles the <see cref="UltraTabControlBase.ActiveTabChanged"/> event.
	/// </summary>
	public delegate void ActiveTabChangedEventHandler( object sender, ActiveTabChangedEventArgs e );
}
