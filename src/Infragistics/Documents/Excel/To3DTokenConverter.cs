using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Converts the references of a worksheet's formula that name no sheet into 3D references to that
	/// worksheet, so the tokens keep their meaning in a defined name's formula (which has no sheet of its own).
	/// Relative parts stay as they are; references that already name a sheet, error references and all other
	/// tokens pass through unchanged.
	/// </summary>
	internal class To3DTokenConverter : FormulaTokenVisitor<FormulaToken>
	{
		#region Static Methods

		/// <summary>
		/// Gets the converter for the formula of the context, whose sheet must be a worksheet. There is one
		/// instance per thread: finish one conversion (and Reset) before initializing the next.
		/// </summary>
		public static To3DTokenConverter Initialize( FormulaContext context )
		{
			if ( _instance == null )
				_instance = new To3DTokenConverter();

			_instance.Context = context;
			_instance._worksheetReference = context.Workbook.CurrentWorkbookReference.GetWorksheetReference( context.Worksheet.Index );

			return _instance;
		}

		#endregion // Static Methods

		#region Variables

		[System.ThreadStatic()]
		static To3DTokenConverter _instance;

		// The worksheet of the formula, as the 3D tokens refer to it.
		private WorksheetReference _worksheetReference;

		#endregion // Variables

		#region Constructor

		private To3DTokenConverter()
		{
		}

		#endregion // Constructor

		#region Base class overrides

		public override FormulaToken DefaultVisit( FormulaToken token )
		{
			return token;
		}

		public override void Reset()
		{
			this._worksheetReference = null;
			base.Reset();
		}

		public override FormulaToken VisitRefToken( RefToken token )
		{
			return new Ref3DToken( this._worksheetReference, token.CellAddress, token.TokenClass );
		}

		public override FormulaToken VisitRefNToken( RefNToken token )
		{
			return new Ref3DNToken( this._worksheetReference, token.CellAddress, token.TokenClass );
		}

		public override FormulaToken VisitAreaToken( AreaToken token )
		{
			return new Area3DToken( this._worksheetReference, token.CellAddressRange, token.TokenClass );
		}

		public override FormulaToken VisitAreaNToken( AreaNToken token )
		{
			return new Area3DNToken( this._worksheetReference, token.CellAddressRange, token.TokenClass );
		}

		// The tokens that already name a sheet (and the 3D error tokens, which derive from them) are kept.

		public override FormulaToken VisitRef3DToken( Ref3DToken token )
		{
			return token;
		}

		public override FormulaToken VisitArea3DToken( Area3DToken token )
		{
			return token;
		}

		public override FormulaToken VisitArea3DNToken( Area3DNToken token )
		{
			return token;
		}

		#endregion // Base class overrides
	}
}
