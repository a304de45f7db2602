using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	// The charts move the references of their formulas; what each one moved is recorded as one change of the
	// collection, whose undo moves them back (and records the redo).
	public partial class WorksheetShapeCollection
	{
		#region Constants

		private const int ShiftID = 0;

		#endregion // Constants

		#region ChangeInfos

		private static readonly ChangeInfo[] _ChangeInfos = CreateChangeInfos();

		private static ChangeInfo[] CreateChangeInfos()
		{
			ChangeInfo[] changeInfos = new ChangeInfo[ 1 ];
			ChangeInfo.PopulateArray( changeInfos, ShiftID, new ChangeInfo<ShiftChangeContext, object>
				( "Shift", ExcelChangeAction.ChartModify, d => null, ( d, v ) => d.Undo(), null, true, WorksheetPermissions.None, true, null, null ) );
			return changeInfos;
		}

		#endregion // ChangeInfos

		#region OnShiftRegion

		/// <summary>
		/// Moves the cell references of the charts among the shapes (those in groups included) as the shift moves the
		/// cells.
		/// </summary>
		internal void OnShiftRegion( CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride )
		{
			List<Tuple<IChartObject, object>> shifted = new List<Tuple<IChartObject, object>>();
			Action<IChartObject, object> callback = ( chartObject, context ) => shifted.Add( Tuple.Create( chartObject, context ) );

			this.OnShiftRegion( callback, shiftOperation, operationOverride );

			if ( shifted.Count > 0 )
				this.OnShifted( shifted );
		}

		private void OnShiftRegion( Action<IChartObject, object> callback, CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride )
		{
			foreach ( WorksheetShape shape in _shapes )
			{
				IChartObject chart = shape as IChartObject;
				if ( chart != null )
					chart.OnShiftRegion( callback, shiftOperation, operationOverride );

				WorksheetShapeCollection shapes = shape.ShapesInternal;
				if ( shapes != null )
					shapes.OnShiftRegion( callback, shiftOperation, operationOverride );
			}
		}

		// Records the chart references moved as one change (undo units are let through for it, as the shift itself
		// runs with them prevented).
		private void OnShifted( List<Tuple<IChartObject, object>> shifted )
		{
			Sheet sheet = _owner as Sheet;
			Workbook workbook = sheet == null ? null : sheet.Workbook;
			if ( workbook == null )
				return;

			bool preventUndoUnitCreation = workbook.PreventUndoUnitCreation;
			workbook.PreventUndoUnitCreation = false;

			var changeInfo = (ChangeInfo<ShiftChangeContext, object>)_ChangeInfos[ ShiftID ];
			changeInfo.OnChange( new ShiftChangeContext( this, sheet, shifted ), null, null );

			workbook.PreventUndoUnitCreation = preventUndoUnitCreation;
		}

		#endregion // OnShiftRegion

		#region ShiftChangeContext

		private struct ShiftChangeContext : IChangeInfoContext, IWorkbookProvider, ISheetProvider
		{
			private readonly WorksheetShapeCollection _collection;
			private readonly Sheet _sheet;
			private readonly Tuple<IChartObject, object>[] _shifted;

			internal ShiftChangeContext( WorksheetShapeCollection collection, Sheet sheet, List<Tuple<IChartObject, object>> shifted )
			{
				_collection = collection;
				_sheet = sheet;
				_shifted = shifted.ToArray();
			}

			// Each chart object puts back what it moved and gives what puts it forth again: that is recorded as the
			// change the redo undoes.
			public void Undo()
			{
				List<Tuple<IChartObject, object>> redo = new List<Tuple<IChartObject, object>>( _shifted.Length );

				for ( int i = _shifted.Length - 1; i >= 0; i-- )
				{
					IChartObject chartObject = _shifted[ i ].Item1;
					object redoContext = chartObject.UndoShift( _shifted[ i ].Item2 );
					redo.Insert( 0, Tuple.Create( chartObject, redoContext ) );
				}

				_collection.OnShifted( redo );
			}

			public Workbook Workbook
			{
				get { return _sheet == null ? null : _sheet.Workbook; }
			}

			public Sheet Sheet
			{
				get { return _sheet; }
			}

			public object Source
			{
				get { return _collection._owner; }
			}
		}

		#endregion // ShiftChangeContext
	}
}
