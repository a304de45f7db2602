using System;

namespace Infragistics.Win.Printing
{
	/// <summary>
	/// Handles the <see cref="UltraPrintDocument.PageBodyPrinting"/> event.
	/// </summary>
	public delegate void PageBodyPrintingEventHandler( object sender, PageBodyPrintingEventArgs e );
}
