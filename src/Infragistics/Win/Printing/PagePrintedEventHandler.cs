using System;

namespace Infragistics.Win.Printing
{
	/// <summary>
	/// Handles the <see cref="UltraPrintDocument.PagePrinted"/> event.
	/// </summary>
	public delegate void PagePrintedEventHandler( object sender, PagePrintedEventArgs e );
}
