using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Handles the event that passes a <see cref="AlertButtonClickedEventArgs"/>.
	/// </summary>
	public delegate void AlertButtonClickedHandler( object sender, AlertButtonClickedEventArgs e );
}
