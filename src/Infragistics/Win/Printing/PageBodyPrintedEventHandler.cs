using System;

namespace Infragistics.Win.Printing
{
	/// <summary>
	/// Handles the <see cref="UltraPrintDocument.PageBodyPrinted"/> event.
	/// </summary>
	public delegate void PageBodyPrintedEventHandler( object sender, PageBodyPrintedEventArgs e );
}
