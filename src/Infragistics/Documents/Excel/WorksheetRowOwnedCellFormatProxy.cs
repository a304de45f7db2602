/*
 * Ties a cell format proxy to a row owner, so format edits are reported as row-format changes that
 * need both cell and row formatting permissions.
 */
using Infragistics.Documents.Excel;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A cell format proxy for the format of a worksheet row.
	/// </summary>
	internal sealed class WorksheetRowOwnedCellFormatProxy : WorksheetCellFormatProxy
	{
		#region Private members

		// Cached because of high frequency of use
		private static readonly ChangeInfo[] _ChangeInfos = WorksheetCellFormatProxy.CreateChangeInfos(
			ExcelChangeAction.RowFormat,
			WorksheetPermissions.FormatCells | WorksheetPermissions.FormatRows);

		#endregion Private members


		#region Constructor

		public WorksheetRowOwnedCellFormatProxy(GenericCachedCollectionEx<WorksheetCellFormatData> data, IWorksheetCellFormatProxyOwner owner) 
			: base(data, owner)
		{
		}

		#endregion


		#region Base class overrides

		protected override ChangeInfo[] ChangeInfos
		{
			get
			{
				// Returns the shared static array built once for the type, instead of creating
				// change infos on every access.
				return _ChangeInfos;
			}
		}

		protected internal override ExcelChangeAction ChangeType
		{
			get { return ExcelChangeAction.RowFormat; }
		}

		protected internal override Worksheet Worksheet
		{
			get
			{
				// The owner is typed only as the interface, so an owner that is not a row yields a
				// null worksheet.
				WorksheetRow ownerAsRow = this.Owner as WorksheetRow;
				if (ownerAsRow != null)
					return ownerAsRow.Worksheet;

				return null;
			}
		}

		#endregion
	}
}
