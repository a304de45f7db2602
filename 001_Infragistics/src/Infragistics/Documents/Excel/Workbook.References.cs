using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel
{
	// The workbook as its formulas refer to it.
	public partial class Workbook
	{
		private CurrentWorkbookReference currentWorkbookReference;

		/// <summary>
		/// Gets the reference formulas use for this workbook (its worksheets by position and by name).
		/// </summary>
		internal CurrentWorkbookReference CurrentWorkbookReference
		{
			get
			{
				if ( this.currentWorkbookReference == null )
					this.currentWorkbookReference = new CurrentWorkbookReference( this );

				return this.currentWorkbookReference;
			}
		}
	}
}
