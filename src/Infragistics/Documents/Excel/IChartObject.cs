using System;

namespace Infragistics.Documents.Excel
{
	// An object of a chart. The chart the object belongs to stands in IChartObject.Charts.cs (it names
	// WorksheetChart).
	internal partial interface IChartObject
	{
		/// <summary>
		/// Whether a formula of the object refers to a cell of the region of the worksheet.
		/// </summary>
		bool IsReferencingAnythingInRegion( Worksheet ws, WorksheetRegionAddress region );

		/// <summary>
		/// Calls the callback with each formula of the object and the sheet it is on.
		/// </summary>
		void IterateFormulas( Action<Sheet, Formula> callback );

		/// <summary>
		/// A value of the object changed.
		/// </summary>
		void OnPropertyChanged();

		/// <summary>
		/// Moves the references of the object's formulas as the shift moves the cells; for each formula it changes
		/// the callback gets the object and what its undo needs.
		/// </summary>
		void OnShiftRegion( Action<IChartObject, object> callback, CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride );

		/// <summary>
		/// Puts back what a shift changed (the context the shift gave the callback); returns the context that puts it
		/// forth again.
		/// </summary>
		object UndoShift( object context );

		/// <summary>
		/// The worksheet is removed: the object's formulas that refer to it are updated.
		/// </summary>
		void VerifyFormulas( Worksheet removedWorksheet );
	}
}
