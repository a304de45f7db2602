using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Handles the event that passes a <see cref="ValidationErrorEventArgs"/>.
	/// </summary>
	public delegate void ValidationErrorHandler( object sender, ValidationErrorEventArgs e );
}
