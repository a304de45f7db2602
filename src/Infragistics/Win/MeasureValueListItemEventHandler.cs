using System;

namespace Infragistics.Win
{
	/// <summary>
	/// Handles the <see cref="ValueList.MeasureValueListItem"/> event.
	/// </summary>
	public delegate void MeasureValueListItemEventHandler( object sender, MeasureValueListItemEventArgs e );
}
