using System.Globalization;

using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;

namespace Infragistics.Documents.Excel
{
	// The references of a formula follow the cells of a worksheet when cells are inserted, deleted or moved, as in
	// Excel. A reference to a cell of the shifted block moves with it; an area grows when cells are
	// inserted inside it and shrinks when some of its cells are deleted; a reference whose cells are all deleted
	// becomes #REF!. The cells are shifted by the CellShiftOperation; the tokens only take the addresses it gives.
	public partial class Formula
	{
		#region ToString

		/// <summary>
		/// Gets the text of the formula (with its equals sign) in the given cell reference mode, in the culture of its
		/// workbook, or the current culture outside a workbook.
		/// </summary>
		public string ToString( CellReferenceMode cellReferenceMode )
		{
			Workbook workbook = this.Workbook;
			return this.ToString( cellReferenceMode, workbook != null ? workbook.CultureResolved : CultureInfo.CurrentCulture );
		}

		#endregion // ToString

		#region IsReferencingAnythingInRegion

		/// <summary>
		/// Gets whether a cell or area reference of the formula refers to a cell of the region of the worksheet (the
		/// references without a sheet name refer to the formula's own sheet, or to the worksheet when the formula has
		/// none).
		/// </summary>
		internal bool IsReferencingAnythingInRegion( Workbook workbook, Worksheet worksheet, WorksheetRegionAddress region )
		{
			Sheet sheet = this.Sheet ?? worksheet;
			FormulaContext context = this.CreateShiftContext( sheet, this.OwningCellAddress );

			foreach ( FormulaToken token in this.postfixTokenList )
			{
				CellReferenceToken referenceToken = token as CellReferenceToken;
				if ( referenceToken == null || referenceToken.IsReferenceError )
					continue;

				if ( referenceToken.GetWorksheetContainingReference( context ) != worksheet )
					continue;

				WorksheetRegionAddress address = Formula.GetReferencedAddress( referenceToken, context );
				if ( address.IsValid && address.IntersectsWith( region ) )
					return true;
			}

			return false;
		}

		#endregion // IsReferencingAnythingInRegion

		#region OnCellsShifted

		/// <summary>
		/// Moves the references of the formula (which stands on the sheet) to the cells of the shifted worksheet as
		/// the shift moves those cells; the formula itself stays where it is. Returns whether a reference changed.
		/// </summary>
		internal bool OnCellsShifted( Sheet sheet, CellShiftOperation shiftOperation, ReferenceShiftType shiftType )
		{
			WorksheetCellAddress owner = this.OwningCellAddress;
			bool changed = this.ShiftReferences( sheet ?? this.Sheet, shiftOperation, owner, owner, false );

			if ( changed )
				this.OnReferencesShifted();

			return changed;
		}

		#endregion // OnCellsShifted

		#region OnShiftRegion

		/// <summary>
		/// Called once for each formula of the workbook (once for a shared formula group and for an array formula)
		/// after the cells of a worksheet were shifted: the references follow the cells, and a formula whose cell
		/// moved keeps referring to the same cells with its offsets (the N tokens of a shared formula).
		/// </summary>
		internal void OnShiftRegion( CellShiftOperation shiftOperation, Sheet sheet )
		{
			if ( sheet == null )
				sheet = this.Sheet;

			WorksheetCellAddress ownerBefore = this.OwningCellAddress;
			WorksheetCellAddress ownerAfter = ownerBefore;

			// Only the formulas of shared formula groups have offsets from the cell that owns them (the N tokens).
			if ( this.IsSharedFormula && ownerBefore.IsValid && sheet == shiftOperation.Worksheet && this.OwningCellRow != null )
			{
				if ( shiftOperation.RowInstancesShift )
				{
					// The rows moved as objects, so the cell that owns the formula is already at its new place.
					if ( shiftOperation.RegionAddressAfterShift.Contains( ownerAfter ) )
						ownerBefore = new WorksheetCellAddress( ownerAfter.RowIndex - shiftOperation.ShiftAmount, ownerAfter.ColumnIndex );
				}
				else
				{
					// The contents of the cells moved; the formula still knows the cell it came from.
					ShiftAddressResult result = shiftOperation.ShiftCellAddress( ref ownerAfter );
					if ( result.IsDeleted )
						ownerAfter = ownerBefore;
				}
			}

			// The formulas of a shared formula group have the tokens in common: they change once for all of them.
			if ( this.ShiftReferences( sheet, shiftOperation, ownerBefore, ownerAfter, this.IsSharedFormula ) )
				this.OnReferencesShifted();
		}

		#endregion // OnShiftRegion

		#region OnReferencesShifted

		/// <summary>
		/// Called when references of the formula changed in a shift: the owner of the formula takes them into the
		/// calculation network.
		/// </summary>
		internal virtual void OnReferencesShifted()
		{
		}

		#endregion // OnReferencesShifted

		#region Private Methods

		private FormulaContext CreateShiftContext( Sheet sheet, WorksheetCellAddress owner )
		{
			return new FormulaContext( sheet, owner.RowIndex, owner.ColumnIndex, this.CurrentFormat, this, null, CellReferenceMode.A1 );
		}

		// The cells a cell or area token refers to in the context (not valid when it leaves the sheet or, for an offset,
		// when the context has no owning cell).
		private static WorksheetRegionAddress GetReferencedAddress( CellReferenceToken token, FormulaContext context )
		{
			RefToken refToken = token as RefToken;
			if ( refToken != null )
			{
				WorksheetCellAddress cell = refToken.CellAddress.ToAbsoluteAddress( context, refToken.AreRelativeAddressesOffsets, true );
				return cell.IsValid ? new WorksheetRegionAddress( cell, cell ) : WorksheetRegionAddress.InvalidReference;
			}

			AreaToken areaToken = token as AreaToken;
			if ( areaToken != null )
				return areaToken.CellAddressRange.ToAbsoluteAddress( context, areaToken.AreRelativeAddressesOffsets, true );

			return WorksheetRegionAddress.InvalidReference;
		}

		/// <summary>
		/// Moves the cell and area references to the shifted worksheet as the shift moves their cells; the offsets of
		/// the N tokens count from ownerBefore before and from ownerAfter after the shift. A reference whose cells are
		/// all deleted becomes the equivalent #REF! token. With changeTokensInPlace the tokens themselves take the new
		/// addresses (the tokens a shared formula group has in common), else the formula gets new tokens (its tokens
		/// may be those of the formula it was made from).
		/// </summary>
		private bool ShiftReferences( Sheet sheet, CellShiftOperation shiftOperation, WorksheetCellAddress ownerBefore,
			WorksheetCellAddress ownerAfter, bool changeTokensInPlace )
		{
			Worksheet shiftedWorksheet = shiftOperation.Worksheet;
			bool ownerMoved = ownerBefore != ownerAfter;
			FormulaContext context = this.CreateShiftContext( sheet, ownerBefore );
			FormulaToken[] tokens = this.postfixTokenList;
			bool changed = false;

			for ( int i = 0; i < tokens.Length; i++ )
			{
				CellReferenceToken token = tokens[ i ] as CellReferenceToken;
				if ( token == null || token.IsReferenceError )
					continue;

				bool isOnShiftedWorksheet = token.GetWorksheetContainingReference( context ) == shiftedWorksheet;
				bool areOffsets = token.AreRelativeAddressesOffsets && token.HasRelativeAddresses;
				if ( isOnShiftedWorksheet == false && ( areOffsets == false || ownerMoved == false ) )
					continue;

				WorksheetRegionAddress address = Formula.GetReferencedAddress( token, context );
				if ( address.IsValid == false )
					continue;

				if ( isOnShiftedWorksheet )
				{
					ShiftAddressResult result;
					if ( token is RefToken )
					{
						WorksheetCellAddress cell = new WorksheetCellAddress( address.FirstRowIndex, address.FirstColumnIndex );
						result = shiftOperation.ShiftCellAddress( ref cell );
						address = new WorksheetRegionAddress( cell, cell );
					}
					else
					{
						result = shiftOperation.ShiftRegionAddress( ref address, false );
					}

					if ( result.IsDeleted )
					{
						tokens[ i ] = token.CreateEquivalentRefErrorToken();
						changed = true;
						continue;
					}
				}

				CellReferenceToken shifted = changeTokensInPlace
					? token
					: (CellReferenceToken)token.Accept<FormulaToken>( CloneTokenVisitor.Instance );

				if ( Formula.SetReferencedAddress( shifted, address, areOffsets ? ownerAfter : WorksheetCellAddress.InvalidReference ) == false )
					continue;

				tokens[ i ] = shifted;
				changed = true;
			}

			return changed;
		}

		// Gives the token the address (each corner keeps its absolute and relative parts; the relative parts of an
		// offset token count from the owner). Returns whether the token changed.
		private static bool SetReferencedAddress( CellReferenceToken token, WorksheetRegionAddress address, WorksheetCellAddress owner )
		{
			RefToken refToken = token as RefToken;
			if ( refToken != null )
			{
				CellAddress cellAddress = Formula.CreateCellAddress( refToken.CellAddress, address.FirstRowIndex, address.FirstColumnIndex, owner );
				if ( cellAddress.Equals( refToken.CellAddress ) )
					return false;

				refToken.CellAddress = cellAddress;
				return true;
			}

			AreaToken areaToken = (AreaToken)token;
			CellAddressRange range = areaToken.CellAddressRange;
			CellAddressRange newRange = new CellAddressRange(
				Formula.CreateCellAddress( range.TopLeftCellAddress, address.FirstRowIndex, address.FirstColumnIndex, owner ),
				Formula.CreateCellAddress( range.BottomRightCellAddress, address.LastRowIndex, address.LastColumnIndex, owner ) );

			if ( newRange.Equals( range ) )
				return false;

			areaToken.CellAddressRange = newRange;
			return true;
		}

		private static CellAddress CreateCellAddress( CellAddress template, int rowIndex, int columnIndex, WorksheetCellAddress owner )
		{
			bool rowIsOffset = owner.IsValid && template.RowAddressIsRelative;
			bool columnIsOffset = owner.IsValid && template.ColumnAddressIsRelative;

			return new CellAddress(
				rowIsOffset ? rowIndex - owner.RowIndex : rowIndex, template.RowAddressIsRelative,
				columnIsOffset ? columnIndex - owner.ColumnIndex : columnIndex, template.ColumnAddressIsRelative );
		}

		#endregion // Private Methods
	}
}
