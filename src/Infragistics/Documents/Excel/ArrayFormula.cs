using System;
using System.Globalization;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A formula applied to a region of cells as one (an array formula, entered in Excel with Ctrl+Shift+Enter): each
	/// cell of the region owns an <see cref="ArrayInteriorFormula"/>, which evaluates the tokens of this formula; the
	/// region is blocked for other values as a whole.
	/// </summary>
	public class ArrayFormula : Formula, IRegionBlockingValue
	{
		#region Member Variables

		private WorksheetRegion cellRange;

		#endregion // Member Variables

		#region Constructor

		internal ArrayFormula( byte creationCellReferenceModeEncoded )
			: base( creationCellReferenceModeEncoded, FormulaType.ArrayFormula )
		{
		}

		internal ArrayFormula( ArrayFormula formula, bool forceCloneTokenArray )
			: base( formula, forceCloneTokenArray )
		{
		}

		#endregion // Constructor

		#region Base Class Overrides

		internal override Formula Clone()
		{
			return new ArrayFormula( this, false );
		}

		internal override Workbook Workbook
		{
			get
			{
				Worksheet worksheet = this.cellRange != null ? this.cellRange.Worksheet : null;
				return worksheet != null ? worksheet.Workbook : null;
			}
		}

		internal override Sheet Sheet
		{
			get { return this.cellRange != null ? this.cellRange.Worksheet : null; }
		}

		internal override WorkbookFormat CurrentFormat
		{
			get
			{
				Workbook workbook = this.Workbook;
				return workbook != null ? workbook.CurrentFormat : base.CurrentFormat;
			}
		}

		internal override WorksheetRow OwningCellRow
		{
			get { return this.cellRange != null ? this.cellRange.Worksheet.Rows[ this.cellRange.FirstRow ] : null; }
		}

		internal override short OwningCellColumnIndex
		{
			get { return this.cellRange != null ? (short)this.cellRange.FirstColumn : (short)-1; }
		}

		/// <summary>
		/// The relative references of an array formula are read from the top-left cell of its region.
		/// </summary>
		internal override WorksheetCellAddress OwningCellAddress
		{
			get
			{
				return this.cellRange != null
					? new WorksheetCellAddress( this.cellRange.FirstRow, (short)this.cellRange.FirstColumn )
					: WorksheetCellAddress.InvalidReference;
			}
		}

		#endregion // Base Class Overrides

		#region Methods

		/// <summary>
		/// Reads the text of an array formula (which starts with an equals sign).
		/// </summary>
		/// <exception cref="FormulaParseException">The text is no formula.</exception>
		public static new ArrayFormula Parse( string value, CellReferenceMode cellReferenceMode, WorkbookFormat format, CultureInfo culture )
		{
			return (ArrayFormula)Formula.Parse( value, cellReferenceMode, FormulaType.ArrayFormula, format, culture, null );
		}

		/// <summary>
		/// Applies the formula to a region of cells: each cell of the region gets the part of the formula it owns.
		/// </summary>
		internal void ApplyTo( WorksheetRegion region )
		{
			if ( region == null )
				throw new ArgumentNullException( "region" );

			this.cellRange = region;

			Worksheet worksheet = region.Worksheet;
			for ( int rowIndex = region.FirstRow; rowIndex <= region.LastRow; rowIndex++ )
			{
				WorksheetRow row = worksheet.Rows[ rowIndex ];

				for ( int columnIndex = region.FirstColumn; columnIndex <= region.LastColumn; columnIndex++ )
				{
					ArrayInteriorFormula interiorFormula = new ArrayInteriorFormula( this );
					row.OnCellValueReplaced( (short)columnIndex, row.GetCellValueInternal( (short)columnIndex ), interiorFormula );
					row.SetCellValue( columnIndex, interiorFormula );
					row.SetCellFormulaTarget( (short)columnIndex, interiorFormula );
				}
			}
		}

		#region OnBeforeShift, OnAfterShift

		/// <summary>
		/// Called before the cells of the array's worksheet are shifted (the shift moves the array as a whole: one that
		/// would split it is refused before). Returns true when the shift deletes the array's cells; else shiftInfo
		/// keeps what the array needs to be applied again to its cells after the shift.
		/// </summary>
		internal bool OnBeforeShift( CellShiftOperation shiftOperation, WorksheetRegionAddress? deletedRegionAddress, out ShiftingArrayFormulaInfo shiftInfo )
		{
			shiftInfo = null;

			if ( this.cellRange == null )
				return false;

			WorksheetRegionAddress address = this.cellRange.Address;
			if ( deletedRegionAddress.HasValue && deletedRegionAddress.Value.Contains( address ) )
				return true;

			if ( shiftOperation.ShiftRegionAddress( ref address, true ).IsDeleted )
				return true;

			shiftInfo = new ShiftingArrayFormulaInfo( this );
			return false;
		}

		/// <summary>
		/// Called after the cells were shifted: the array is applied again to its cells where they are now (with the
		/// values calculated before, in manual calculation).
		/// </summary>
		internal void OnAfterShift( CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride, ShiftingArrayFormulaInfo shiftInfo )
		{
			if ( shiftInfo != null )
				shiftInfo.Reapply( shiftOperation, this );
		}

		/// <summary>
		/// The references of the array changed in a shift: each cell of the array takes them into the calculation
		/// network.
		/// </summary>
		internal override void OnReferencesShifted()
		{
			if ( this.cellRange == null )
				return;

			Worksheet worksheet = this.cellRange.Worksheet;
			for ( int rowIndex = this.cellRange.FirstRow; rowIndex <= this.cellRange.LastRow; rowIndex++ )
			{
				WorksheetRow row = worksheet.Rows[ rowIndex ];

				for ( int columnIndex = this.cellRange.FirstColumn; columnIndex <= this.cellRange.LastColumn; columnIndex++ )
				{
					ArrayInteriorFormula formula = row.GetCellValueInternal( (short)columnIndex ) as ArrayInteriorFormula;
					if ( formula != null && formula.ArrayFormula == this )
						formula.OnReferencesShifted();
				}
			}
		}

		#endregion // OnBeforeShift, OnAfterShift

		#endregion // Methods

		#region Properties

		/// <summary>
		/// Gets the region of cells the formula is applied to (null before it is applied).
		/// </summary>
		public WorksheetRegion CellRange
		{
			get { return this.cellRange; }
		}

		#endregion // Properties

		#region IRegionBlockingValue Members

		WorksheetRegion IRegionBlockingValue.BlockedRegion
		{
			get { return this.cellRange; }
		}

		void IRegionBlockingValue.ThrowBlockingException()
		{
			throw new InvalidOperationException( Utilities.GetString( "LE_InvalidOperationException_ChangePartOfArrayFormula" ) );
		}

		#endregion // IRegionBlockingValue Members
	}
}
