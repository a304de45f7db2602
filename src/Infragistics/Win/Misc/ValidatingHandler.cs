using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Handles the event that passes a <see cref="ValidatingEventArgs"/>.
	/// </summary>
	public delegate void ValidatingHandler( object sender, ValidatingEventArgs e );
}
