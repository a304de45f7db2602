using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Handles the event that passes a <see cref="DropDownButtonClickedEventArgs"/>.
	/// </summary>
	public delegate void DropDownButtonClickedHandler( object sender, DropDownButtonClickedEventArgs e );
}
