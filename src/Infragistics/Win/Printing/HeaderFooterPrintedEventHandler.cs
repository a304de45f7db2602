using System;

namespace Infragistics.Win.Printing
{
	/// <summary>
	/// Handles the <see cref="UltraPrintDocument.PageHeaderPrinted"/> and <see cref="UltraPrintDocument.PageFooterPrinted"/> events.
	/// </summary>
	public delegate void HeaderFooterPrintedEventHandler( object sender, HeaderFooterPrintedEventArgs e );
}
