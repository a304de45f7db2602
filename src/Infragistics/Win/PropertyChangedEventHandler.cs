using System;

namespace Infragistics.Win
{
	/// <summary>
	/// Handles the PropertyChanged event of the controls and components (the change's PropChangeInfo
	/// in the arguments).
	/// </summary>
	public delegate void PropertyChangedEventHandler( object sender, PropertyChangedEventArgs e );
}
