using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel
{
	// The add-in functions the workbook's formulas call, as a reference of their own.
	public partial class Workbook
	{
		private AddInFunctionsWorkbookReference addInFunctionsWorkbookReference;

		/// <summary>
		/// Gets the reference that holds the names of the add-in functions the formulas call, made when first asked for.
		/// </summary>
		internal AddInFunctionsWorkbookReference AddInFunctionsWorkbookReference
		{
			get
			{
				if ( this.addInFunctionsWorkbookReference == null )
					this.addInFunctionsWorkbookReference = new AddInFunctionsWorkbookReference( this );

				return this.addInFunctionsWorkbookReference;
			}
		}
	}
}
