using System;

namespace Infragistics.Win.Printing
{
	/// <summary>
	/// Handles the <see cref="UltraPrintDocument.PagePrinting"/> event.
	/// </summary>
	public delegate void PagePrintingEventHandler( object sender, PagePrintingEventArgs e );
}
