/*
 * Receives notice of workbook changes: each value change with its old and new value, cell value
 * and conditional format changes, an applied custom view, and a sheet being removed.
 */
using System;

namespace Infragistics.Documents.Excel
{
	internal interface IWorkbookOwner
	{
		void OnChange<TContext, TValue>(TContext context, bool createUndoUnitIfUndoable, TValue oldValue, TValue newValue, ChangeInfo<TContext, TValue> changeInfo);
		bool IsUndoEnabled { get; }
		void OnCellValueChange(WorksheetRow row, int columnIndex);
		void OnConditionalFormatChange(WorksheetRegion region);
		void OnCustomViewApplied(CustomView view);
		void OnSheetRemoving(Sheet sheet);
		/// <summary>
		/// The value this returns is what the matching OnTransactionalChangeEnd or
		/// OnTransactionalChangeRollback takes.
		/// </summary>
		object OnTransactionalChangeBegin(ExcelChangeAction changeType, string name);
		void OnTransactionalChangeEnd(object beginReturnValue);
		void OnTransactionalChangeRollback(object beginReturnValue);
	}
}
