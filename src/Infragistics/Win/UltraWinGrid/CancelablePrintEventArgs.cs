using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Event data for the BeforePrint event: the print document, the page layout of each logical page and the layout being printed.
	/// </summary>
	public class CancelablePrintEventArgs : System.ComponentModel.CancelEventArgs
	{
		private System.Drawing.Printing.PrintDocument printDocument;
		private LogicalPageLayoutInfo defaultLogicalPageLayoutInfo;
		private UltraGridLayout printLayout;

		/// <summary>
		/// Creates the event data.
		/// </summary>
		/// <param name="printDocument">The print document of the event.</param>
		/// <param name="defaultLogicalPageLayoutInfo">The default logical page layout info of the event.</param>
		/// <param name="printLayout">The print layout of the event.</param>
		public CancelablePrintEventArgs( System.Drawing.Printing.PrintDocument printDocument, LogicalPageLayoutInfo defaultLogicalPageLayoutInfo, UltraGridLayout printLayout )
		{
			this.printDocument = printDocument;
			this.defaultLogicalPageLayoutInfo = defaultLogicalPageLayoutInfo;
			this.printLayout = printLayout;
		}

		/// <summary>
		/// The print document passed to the event.
		/// </summary>
		public System.Drawing.Printing.PrintDocument PrintDocument
		{
			get { return this.printDocument; }
		}

		/// <summary>
		/// The default logical page layout info passed to the event.
		/// </summary>
		public LogicalPageLayoutInfo DefaultLogicalPageLayoutInfo
		{
			get { return this.defaultLogicalPageLayoutInfo; }
		}

		/// <summary>
		/// The print layout passed to the event.
		/// </summary>
		public UltraGridLayout PrintLayout
		{
			get { return this.printLayout; }
		}
	}
}
