namespace Infragistics.Documents.Excel.Serialization
{
	internal sealed partial class CurrentWorkbookReference
	{
		/// <summary>
		/// The workbook refers to itself.
		/// </summary>
		public override Workbook TargetWorkbook
		{
			get { return this.workbook; }
		}
	}
}
