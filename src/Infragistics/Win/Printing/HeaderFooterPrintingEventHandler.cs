using System;

namespace Infragistics.Win.Printing
{
	/// <summary>
	/// Handles the <see cref="UltraPrintDocument.PageHeaderPrinting"/> and <see cref="UltraPrintDocument.PageFooterPrinting"/> events.
	/// </summary>
	public delegate void HeaderFooterPrintingEventHandler( object sender, HeaderFooterPrintingEventArgs e );
}
