using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	// The shared formula groups of the worksheet as the calc side uses them: the region of each group by its key, and
	// what happens when a formula of a group leaves its cell. Worksheet.cs and Worksheet.3.cs declare these members
	// (with the shift of cells, which sets _isInShiftOperation, and the undo unit of a removed group, Worksheet.7.cs
	// and Worksheet.9.cs), waiting for the rest of the object model; when they join the build, this part goes (as
	// Worksheet.CellValues.cs). No owner that records undo units can be attached to a workbook yet
	// (Workbook.Owner), so the undo unit is left out here.
	public partial class Worksheet
	{
		private readonly Dictionary<object, WorksheetRegionAddress> _sharedFormulaRegionsBySharedGroupKey = new Dictionary<object, WorksheetRegionAddress>();

		private bool _isInShiftOperation;

		#region OnSharedFormulaRemoved

		/// <summary>
		/// Forgets the shared formula group only when no other cell in its region still uses the
		/// group key. During a shift the region entry is kept.
		/// </summary>
		internal void OnSharedFormulaRemoved(Formula formula, bool allowUndoUnitCreation = true)
		{
			#region OPTIMIZED_CODE_THAT_DUPLICATES_LOGIC_IN_Formula.DisconnectSharedFormulaReferences

			object key = formula.SharedGroupKey;
			WorksheetRegionAddress region;
			if (this._sharedFormulaRegionsBySharedGroupKey.TryGetValue(key, out region))
			{
				bool otherUsageFound = false;

				foreach (var row in this.Rows.GetItemsInRange(region.FirstRowIndex, region.LastRowIndex))
				{
					for (int columnIndex = region.FirstColumnIndex; columnIndex <= region.LastColumnIndex; columnIndex++)
					{
						Formula formulaInRegionCell = row.GetCellFormula(columnIndex);
						if (formulaInRegionCell != null && formulaInRegionCell != formula
							&& formulaInRegionCell.IsSharedFormula && formulaInRegionCell.SharedGroupKey == key)
						{
							otherUsageFound = true; 
							break;
						}
					}

					if (otherUsageFound)
						break;
				}

				if (otherUsageFound == false)
				{
					// The entry stays during a shift, because cells of the group may only have
					// moved.
					if (!this._isInShiftOperation)
						this._sharedFormulaRegionsBySharedGroupKey.Remove(key);
					formula.DisconnectReferences();
				}
			}

			#endregion //OPTIMIZED_CODE_THAT_DUPLICATES_LOGIC_IN_Formula.DisconnectSharedFormulaReferences
		}

		#endregion //OnSharedFormulaRemoved
	}
}
