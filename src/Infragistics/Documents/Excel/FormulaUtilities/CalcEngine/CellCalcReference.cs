/*
 * Represents a single worksheet cell as a calc-engine reference, identified by its row object and
 * column index. Containment and subset checks first resolve the incoming reference and treat named
 * references as never contained. A cell is compared to another cell by row and column, and any
 * other reference is checked region by region. A one-slot, per-thread cache lets GetOrCreate reuse
 * an instance handed back through Free instead of allocating a new one.
 */
using System;
using System.Collections.Generic;

using Infragistics.Documents.Excel.CalcEngine;

namespace Infragistics.Documents.Excel.FormulaUtilities.CalcEngine
{
	internal sealed class CellCalcReference : CellCalcReferenceBase
	{
		#region Private Members


		/// <summary>
		/// Holds at most one freed instance per thread, and GetOrCreate empties the slot before
		/// reusing it so the same instance is not returned to two callers.
		/// </summary>
		[ThreadStatic]
		private static CellCalcReference _cachedInstance;
		#endregion //Private Members

		#region Constructor
		public CellCalcReference(WorksheetRow row, Int16 columnIndex) : base(row, columnIndex)
		{
		}
		#endregion //Constructor

		#region Base overrides
		#region ContainsReference
		public override bool ContainsReference(IExcelCalcReference inReference)
		{
			RefBase inRef = ExcelCalcEngine.GetResolvedReference(inReference) as RefBase;
			if (inRef == null || inRef is NamedCalcReferenceBase)
				return false;
			CellCalcReference cellReference = inRef as CellCalcReference;
			if (cellReference != null)
				return this.EqualsReferenceHelper(cellReference);

			IList<WorksheetRegion> regionGroup = CalcUtilities.GetRegionGroup(inRef);
			for (int i = 0; i < regionGroup.Count; i++)
			{
				// A cell inside any one region of a multi-region reference counts as contained.
				if (regionGroup[i].Contains(_rowReadOnly, _columnIndexReadOnly))
					return true;
			}
			return false;
		}
		#endregion //ContainsReference

		#region EqualsReferenceHelper
		protected override bool EqualsReferenceHelper(IExcelCalcReference resolvedReference)
		{
			CellCalcReference inRef = resolvedReference as CellCalcReference;
			if (inRef == null)
				return false;

			if (_rowReadOnly == inRef._rowReadOnly)
				return _columnIndexReadOnly == inRef._columnIndexReadOnly;
			return false;
		}
		#endregion //EqualsReferenceHelper

		#region GetHashCode
		public sealed override int GetHashCode()
		{
			// Mixes the row hash with the column shifted into the upper 16 bits, so column 3
			// contributes 0x30000; this matches the row-and-column test in EqualsReferenceHelper.
			return _rowReadOnly.GetHashCode() ^ (_columnIndexReadOnly << 16);
		}
		#endregion //GetHashCode

		#region IsSubsetReference
		public sealed override bool IsSubsetReference(IExcelCalcReference inReference)
		{
			return ContainsReference(inReference);
		}
		#endregion //IsSubsetReference
		#endregion //Base overries

		#region Methods

		/// <summary>
		/// Does nothing when the row's worksheet has no workbook; otherwise asks the workbook to
		/// bring this cell up to date.
		/// </summary>
		public void EnsureCalculated()
		{
			Workbook workbook = this.Workbook;
			if (workbook != null)
				workbook.EnsureCalculated(this);
		}

		internal void Free()
		{
			// Clearing the row releases this object's hold on the worksheet while it waits in the
			// cache, and the caller must not keep using the instance after freeing it.
			this.Initialize(null, 0);
			_cachedInstance = this;
		}

		internal static CellCalcReference GetOrCreate(WorksheetRow row, Int16 columnIndex)
		{
			CellCalcReference cachedInstance = _cachedInstance;
			if (cachedInstance != null)
			{
				_cachedInstance = null;
				cachedInstance.Initialize(row, columnIndex);
			}
			else
			{
				cachedInstance = new CellCalcReference(row, columnIndex);
			}
			return cachedInstance;
		}


		public bool ShouldBeRecalculatedOnNextLoad()
		{
			// if the reference is dirty or in a circularity then we need to calculate it
			if (this.IsDirty || this.IsInCircularity)
				return true;

			// if the formula is always dirty, then we should also calculate it. e.g. RAND()
			if (null != this.Formula && this.Formula.HasAlwaysDirty)
				return true;

			return false;
		}
		#endregion Methods
	}
}
