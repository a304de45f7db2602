using System;

namespace Infragistics.Win.UltraWinTabControl
{
	/// <summary>
	/// Handles the <see cref="UltraTabControlBase.ActiveTabChanging"/> event.
	/// </summary>
	public delegate void ActiveTabChangingEventHandler( object sender, ActiveTabChangingEventArgs e );
}
