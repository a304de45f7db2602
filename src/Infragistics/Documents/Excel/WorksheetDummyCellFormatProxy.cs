/*
 * Wraps format data in a cell format proxy that reports no worksheet and no change infos.
 */
namespace Infragistics.Documents.Excel
{
	internal sealed class WorksheetDummyCellFormatProxy : WorksheetCellFormatProxy
	{
		/// <summary>
		/// The base constructor gets null for both remaining arguments.
		/// </summary>
		public WorksheetDummyCellFormatProxy(WorksheetCellFormatData data)
			: base(data, null, null)
		{
		}

		protected override ChangeInfo[] ChangeInfos
		{
			get { return null; }
		}

		protected internal override ExcelChangeAction ChangeType
		{
			get { return ExcelChangeAction.CellFormat; }
		}

		protected internal override Worksheet Worksheet
		{
			get { return null; }
		}
	}
}
