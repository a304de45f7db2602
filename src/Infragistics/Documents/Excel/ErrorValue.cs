using Infragistics.Documents.Excel.CalcEngine;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// An error value of a cell or a formula: #NULL!, #DIV/0!, #VALUE!, #REF!, #NAME?, #NUM!, #N/A
	/// (ECMA-376 Part 1), or the circular reference a calculation finds. There is one instance of each.
	/// </summary>
	public sealed class ErrorValue
	{
		#region Static Instances

		// The values are the BErr codes of the BIFF8 format (MS-XLS).

		/// <summary>#NULL!: the intersection of two ranges is empty.</summary>
		public static readonly ErrorValue EmptyCellRangeIntersection = new ErrorValue( 0x00, ExcelCalcErrorCode.Null );

		/// <summary>#DIV/0!: a division by zero.</summary>
		public static readonly ErrorValue DivisionByZero = new ErrorValue( 0x07, ExcelCalcErrorCode.Div );

		/// <summary>#VALUE!: an operand of the wrong type.</summary>
		public static readonly ErrorValue WrongOperandType = new ErrorValue( 0x0F, ExcelCalcErrorCode.Value );

		/// <summary>#REF!: a reference that is not valid.</summary>
		public static readonly ErrorValue InvalidCellReference = new ErrorValue( 0x17, ExcelCalcErrorCode.Reference );

		/// <summary>#NAME?: a name that is not known.</summary>
		public static readonly ErrorValue WrongFunctionName = new ErrorValue( 0x1D, ExcelCalcErrorCode.Name );

		/// <summary>#NUM!: a number that is not valid for the operation.</summary>
		public static readonly ErrorValue ValueRangeOverflow = new ErrorValue( 0x24, ExcelCalcErrorCode.Num );

		/// <summary>#N/A: no value is available.</summary>
		public static readonly ErrorValue ArgumentOrFunctionNotAvailable = new ErrorValue( 0x2A, ExcelCalcErrorCode.NA );

		/// <summary>
		/// A circular reference; it has no code of its own in the file formats (a cell holding it is written
		/// as 0).
		/// </summary>
		public static readonly ErrorValue Circularity = new ErrorValue( 0xFF, ExcelCalcErrorCode.Circularity );

		#endregion // Static Instances

		#region Member Variables

		private readonly byte value;
		private readonly ExcelCalcErrorCode calcErrorCode;

		#endregion // Member Variables

		#region Constructor

		private ErrorValue( byte value, ExcelCalcErrorCode calcErrorCode )
		{
			this.value = value;
			this.calcErrorCode = calcErrorCode;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// Gets the BErr code of the error (MS-XLS).
		/// </summary>
		internal byte Value
		{
			get { return this.value; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Gets the error of the BErr code; null for a code that is no error.
		/// </summary>
		internal static ErrorValue FromValue( byte value )
		{
			switch ( value )
			{
				case 0x00:
					return EmptyCellRangeIntersection;
				case 0x07:
					return DivisionByZero;
				case 0x0F:
					return WrongOperandType;
				case 0x17:
					return InvalidCellReference;
				case 0x1D:
					return WrongFunctionName;
				case 0x24:
					return ValueRangeOverflow;
				case 0x2A:
					return ArgumentOrFunctionNotAvailable;
				default:
					return null;
			}
		}

		/// <summary>
		/// Gets the error as the calculation engine holds it.
		/// </summary>
		internal ExcelCalcErrorValue ToCalcErrorValue()
		{
			return new ExcelCalcErrorValue( this.calcErrorCode );
		}

		/// <summary>
		/// Returns the error as a cell shows it, e.g. #DIV/0!.
		/// </summary>
		public override string ToString()
		{
			return ExcelCalcErrorValue.GetErrorText( this.calcErrorCode );
		}

		#endregion // Methods
	}
}
