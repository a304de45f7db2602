namespace Infragistics.Documents.Excel.Serialization
{
	internal sealed partial class CurrentWorkbookReference
	{
		/// <summary>
		/// Makes sure the worksheet has its reference among the references of the current workbook.
		/// </summary>
		public void UpdateWorksheetReference( Worksheet worksheet )
		{
			this.GetSingleReference( worksheet );
		}
	}
}
