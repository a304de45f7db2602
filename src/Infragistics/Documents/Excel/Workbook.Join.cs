using System;
using System.Collections.Generic;
using System.Linq;

using Infragistics.Documents.Excel.FormulaUtilities;

namespace Infragistics.Documents.Excel
{
	// A visit of the formulas of the workbook, a region's address as text in the workbook's reference mode, an action
	// whose changes record undo units.
	public partial class Workbook
	{
		/// <summary>
		/// Calls the callback with each formula of the workbook and the sheet it stands on: the formulas of the cells
		/// (an array formula once, not each of its cells) and of the defined names (a name of the workbook's scope
		/// with a null sheet); with includeOwnedFormulas also the formulas of the conditional formats, which a shift
		/// of cells moves through their own collection.
		/// </summary>
		internal void IterateFormulas( Action<Sheet, Formula> callback, bool includeOwnedFormulas )
		{
			IEnumerable<NamedReferenceBase> namedReferences = this.NamedReferences;
			if ( this.HasHiddenNamedReferences )
				namedReferences = namedReferences.Concat( this.HiddenNamedReferences );

			this.IterateFormulas( callback, namedReferences, this.Worksheets, includeOwnedFormulas );
		}

		/// <summary>
		/// The text of a region (a cell alone, or its first and last cells) in the workbook's cell reference mode, with
		/// absolute references.
		/// </summary>
		internal string GetFormattedRegionAddress( int firstRowIndex, short firstColumnIndex, int lastRowIndex, short lastColumnIndex )
		{
			if ( this.CellReferenceMode == CellReferenceMode.R1C1 )
				return Utilities.GetFormattedRegionAddressR1C1( firstRowIndex, firstColumnIndex, lastRowIndex, lastColumnIndex, this.CultureResolved );

			string address = CellAddress.GetCellReferenceString( firstRowIndex, firstColumnIndex, this.CurrentFormat, false, false, -1, -1, false, CellReferenceMode.A1 );

			if ( firstRowIndex == lastRowIndex && firstColumnIndex == lastColumnIndex )
				return address;

			return address + ":" + CellAddress.GetCellReferenceString( lastRowIndex, lastColumnIndex, this.CurrentFormat, false, false, -1, -1, false, CellReferenceMode.A1 );
		}

		/// <summary>
		/// Runs the action with undo units allowed (a shift of cells, which records one unit for itself, runs with them
		/// prevented), so that the changes the action makes through their change infos are undone and redone with it.
		/// </summary>
		internal void PerformActionWithUndo( Action action )
		{
			bool oldPreventUndoUnitCreation = this.PreventUndoUnitCreation;
			this.PreventUndoUnitCreation = false;

			try
			{
				action();
			}
			finally
			{
				this.PreventUndoUnitCreation = oldPreventUndoUnitCreation;
			}
		}

		/// <summary>
		/// A conditional format over the region changed (its rule, its format or a value in its region): the owner of
		/// the workbook is told, as it is of a changed cell value.
		/// </summary>
		internal void OnConditonalFormatChanged( WorksheetRegion region )
		{
			if ( this.owner != null )
				this.owner.OnConditionalFormatChange( region );
		}
	}
}
