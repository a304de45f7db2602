using System;
using System.Collections.Generic;
using System.Globalization;

using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A formula: its tokens in postfix order (as the BIFF8 formula records and the evaluators read them), the kind of
	/// formula it is, the cell reference mode it was written in, and what a loaded formula says of itself (always
	/// recalculated, dirty on load, uses dynamic references, ...). A formula applied to a cell (or to a region, for an
	/// <see cref="ArrayFormula"/>) is owned by that cell through a <see cref="SingleTargetFormula"/> copy, which knows
	/// its workbook, sheet and cell; a formula of a shared formula group keeps its relative references as offsets
	/// (the N tokens) and the key of its group.
	/// </summary>
	public partial class Formula
	{
		#region Member Variables

		private readonly byte creationCellReferenceModeEncoded;
		private readonly FormulaType type;
		private FormulaToken[] postfixTokenList;
		private WorkbookFormat currentFormat = WorkbookFormat.Excel2007;

		private object sharedGroupKey;

		private bool isConnected;
		private bool recalculateAlways;
		private bool hasHyperlink;
		private bool mayUseDynamicReferences;
		private bool isDirtyOnLoad;
		private bool hasMissingFunctions;

		#endregion // Member Variables

		#region Constructors

		internal Formula( byte creationCellReferenceModeEncoded, FormulaType type )
		{
			this.creationCellReferenceModeEncoded = creationCellReferenceModeEncoded;
			this.type = type;
			this.postfixTokenList = new FormulaToken[ 0 ];
		}

		/// <summary>
		/// The part of an array formula in one of its cells: it evaluates the tokens of the array formula.
		/// </summary>
		internal Formula( ArrayFormula arrayFormula )
			: this( arrayFormula.creationCellReferenceModeEncoded, FormulaType.ArrayFormula )
		{
			this.postfixTokenList = arrayFormula.postfixTokenList;
			this.currentFormat = arrayFormula.currentFormat;
			this.recalculateAlways = arrayFormula.recalculateAlways;
			this.isDirtyOnLoad = arrayFormula.isDirtyOnLoad;
		}

		/// <summary>
		/// The formula of an interior cell of a data table, which holds the value the table calculates for it.
		/// </summary>
		internal Formula( WorksheetDataTable dataTable )
			: this( (byte)CellReferenceMode.A1, FormulaType.Formula )
		{
		}

		/// <summary>
		/// A copy of a formula with a token array of its own; with forceCloneTokenArray the tokens are copied as well.
		/// </summary>
		internal Formula( Formula formula, bool forceCloneTokenArray )
			: this( formula.creationCellReferenceModeEncoded, formula.type )
		{
			FormulaToken[] tokens = formula.postfixTokenList;
			this.postfixTokenList = new FormulaToken[ tokens.Length ];

			for ( int i = 0; i < tokens.Length; i++ )
			{
				this.postfixTokenList[ i ] = forceCloneTokenArray
					? tokens[ i ].Accept<FormulaToken>( CloneTokenVisitor.Instance )
					: tokens[ i ];
			}

			this.currentFormat = formula.CurrentFormat;
			this.sharedGroupKey = formula.sharedGroupKey;
			this.recalculateAlways = formula.recalculateAlways;
			this.hasHyperlink = formula.hasHyperlink;
			this.mayUseDynamicReferences = formula.mayUseDynamicReferences;
			this.isDirtyOnLoad = formula.isDirtyOnLoad;
			this.hasMissingFunctions = formula.hasMissingFunctions;
		}

		#endregion // Constructors

		#region Base Class Overrides

		/// <summary>
		/// Gets the text of the formula (with its equals sign) in the cell reference mode and culture of its workbook,
		/// or, outside a workbook, in the mode it was written in and the current culture.
		/// </summary>
		public override string ToString()
		{
			Workbook workbook = this.Workbook;

			if ( workbook != null )
				return this.ToString( workbook.CellReferenceMode, workbook.CultureResolved );

			return this.ToString( this.CreationCellReferenceMode, CultureInfo.CurrentCulture );
		}

		#endregion // Base Class Overrides

		#region Methods

		#region Public Methods

		/// <summary>
		/// Gets the text of the formula (with its equals sign) in the given cell reference mode and culture.
		/// </summary>
		public string ToString( CellReferenceMode cellReferenceMode, CultureInfo culture )
		{
			FormulaContext context = new FormulaContext( this.FormulaOwningTokensToEvaluate, cellReferenceMode, culture ?? CultureInfo.CurrentCulture );
			FormulaStringGenerator generator = FormulaStringGenerator.Initialize( context );
			EvaluationResult<string> result = generator.Evaluate();
			return result.Result;
		}

		/// <summary>
		/// Reads the text of a formula (which starts with an equals sign) in the given cell reference mode and the
		/// current culture.
		/// </summary>
		/// <exception cref="FormulaParseException">The text is no formula.</exception>
		public static Formula Parse( string value, CellReferenceMode cellReferenceMode )
		{
			return Formula.Parse( value, cellReferenceMode, WorkbookFormat.Excel2007, CultureInfo.CurrentCulture );
		}

		/// <summary>
		/// Reads the text of a formula in the given cell reference mode, file format (its numbers of rows and columns)
		/// and culture (its decimal and list separators).
		/// </summary>
		/// <exception cref="FormulaParseException">The text is no formula.</exception>
		public static Formula Parse( string value, CellReferenceMode cellReferenceMode, WorkbookFormat format, CultureInfo culture )
		{
			return Formula.Parse( value, cellReferenceMode, FormulaType.Formula, format, culture, null );
		}

		public static bool TryParse( string value, CellReferenceMode cellReferenceMode, out Formula formula )
		{
			return Formula.TryParse( value, cellReferenceMode, WorkbookFormat.Excel2007, CultureInfo.CurrentCulture, out formula );
		}

		public static bool TryParse( string value, CellReferenceMode cellReferenceMode, WorkbookFormat format, CultureInfo culture, out Formula formula )
		{
			FormulaParseException exception;
			return Formula.TryParse( value, cellReferenceMode, FormulaType.Formula, format, culture, null, out formula, out exception );
		}

		internal static Formula Parse( string value, CellReferenceMode cellReferenceMode, FormulaType type, WorkbookFormat format,
			CultureInfo culture, List<WorkbookReferenceBase> externalReferences )
		{
			Formula formula;
			FormulaParseException exception;
			if ( Formula.TryParse( value, cellReferenceMode, type, format, culture, externalReferences, out formula, out exception ) == false )
				throw exception;

			return formula;
		}

		internal static bool TryParse( string value, CellReferenceMode cellReferenceMode, FormulaType type, WorkbookFormat format,
			CultureInfo culture, List<WorkbookReferenceBase> externalReferences, out Formula formula, out FormulaParseException exception )
		{
			formula = FormulaParser.ParseFormula( value, cellReferenceMode, type, format, culture, externalReferences, -1, -1, out exception );
			return formula != null;
		}

		/// <summary>
		/// Reads the text of a formula in a context (a workbook, and the sheet and cell the formula will stand in).
		/// </summary>
		internal static Formula Parse( string value, FormulaType type, FormulaContext context, List<WorkbookReferenceBase> externalReferences )
		{
			FormulaParseException exception;
			Formula formula = FormulaParser.ParseFormula( value, type, context, out exception );
			if ( formula == null )
				throw exception;

			return formula;
		}

		#endregion // Public Methods

		#region Internal Methods

		/// <summary>
		/// Makes the formula the formula of a cell: the cell holds its own copy, which knows the cell.
		/// </summary>
		internal void ApplyTo( WorksheetRow row, short columnIndex, ApplyFormulaFlags flags )
		{
			if ( row == null )
				throw new ArgumentNullException( "row" );

			Formula cellFormula = this.CreateCellFormula();
			row.OnCellValueReplaced( columnIndex, row.GetCellValueInternal( columnIndex ), cellFormula );
			row.SetCellValue( columnIndex, cellFormula );
			row.SetCellFormulaTarget( columnIndex, cellFormula as SingleTargetFormula );
		}

		/// <summary>
		/// Makes a formula of a shared formula group, which stands in the origin cell, the formula of another cell of
		/// the group: its offsets (the N tokens) are read from the cell it is applied to.
		/// </summary>
		internal void ApplyTo( WorksheetRow originRow, short originColumnIndex, WorksheetRow row, short columnIndex, ApplyFormulaFlags flags )
		{
			if ( this.sharedGroupKey == null && originRow != null )
			{
				Formula shared = this.ToSharedFormula( originRow.Index, originColumnIndex, this.CurrentFormat );
				this.postfixTokenList = shared.postfixTokenList;
				this.sharedGroupKey = shared.sharedGroupKey;
			}

			this.ApplyTo( row, columnIndex, flags );
		}

		/// <summary>
		/// Gets the copy of the formula a cell owns.
		/// </summary>
		internal virtual Formula CreateCellFormula()
		{
			return new SingleTargetFormula( this, false );
		}

		internal virtual Formula Clone()
		{
			return new Formula( this, false );
		}

		/// <summary>
		/// Makes a formula of the given type (a defined name gets the formula of named references).
		/// </summary>
		internal static Formula CreateFormula( CellReferenceMode cellReferenceMode, FormulaType type )
		{
			switch ( type )
			{
				case FormulaType.NamedReferenceFormula:
				case FormulaType.ExternalNamedReferenceFormula:
					return new NamedReferenceFormula( (byte)cellReferenceMode, type );

				case FormulaType.ArrayFormula:
				case FormulaType.SharedArrayFormula:
				case FormulaType.Array:
					return new ArrayFormula( (byte)cellReferenceMode );

				default:
					return new SingleTargetFormula( (byte)cellReferenceMode, type );
			}
		}

		/// <summary>
		/// Makes the formula, as it stands in the given cell, a formula of a new shared formula group: its relative
		/// references become offsets from the cell that owns it (the N tokens).
		/// </summary>
		internal Formula ToSharedFormula( int rowIndex, short columnIndex, WorkbookFormat format )
		{
			FormulaContext context = new FormulaContext( this.Sheet, rowIndex, columnIndex, format, this, null, this.CreationCellReferenceMode );
			Formula shared = this.Clone();
			shared.ConvertTokens( SharedTokenConverter.Initialize( context, true ) );
			shared.sharedGroupKey = new object();
			return shared;
		}

		/// <summary>
		/// Takes the formula out of its shared formula group: its offsets become the references of the cell that owns it.
		/// </summary>
		internal void ConvertToNonShared( Workbook workbook )
		{
			if ( this.sharedGroupKey == null )
				return;

			this.ConvertTokens( SharedTokenConverter.Initialize( new FormulaContext( workbook, this ), false ) );
			this.sharedGroupKey = null;
		}

		private void ConvertTokens( SharedTokenConverter converter )
		{
			FormulaToken[] tokens = new FormulaToken[ this.postfixTokenList.Length ];

			for ( int i = 0; i < tokens.Length; i++ )
				tokens[ i ] = this.postfixTokenList[ i ].Accept<FormulaToken>( converter );

			this.postfixTokenList = tokens;
		}

		/// <summary>
		/// Points the sheet references of the formula (its 3D references) at the sheets of the workbook of the context.
		/// </summary>
		internal void ReconnectReferences( FormulaContext context )
		{
			Workbook workbook = context.Workbook;

			if ( workbook != null )
			{
				CurrentWorkbookReference workbookReference = workbook.CurrentWorkbookReference;

				foreach ( FormulaToken token in this.postfixTokenList )
				{
					// A name the formula's text gave is connected to the defined name of its text: the worksheet's
					// own first, then the workbook's.
					NameToken nameToken = token as NameToken;
					if ( nameToken != null && nameToken.NamedReference is NamedReferenceUnconnected && ( token is NameXToken ) == false )
					{
						NamedReferenceBase namedReference = null;
						workbook.FindNamedReference( nameToken.NamedReference.Name, context.Worksheet, ref namedReference );
						if ( namedReference != null )
							nameToken.NamedReference = namedReference;

						continue;
					}

					ReferenceToken referenceToken = token as ReferenceToken;
					if ( referenceToken == null )
						continue;

					WorksheetReference worksheetReference = referenceToken.WorksheetReference;
					if ( worksheetReference == null )
						continue;

					// A worksheet known only by its name (a formula read outside a workbook) is connected to the
					// worksheet of the name.
					if ( worksheetReference.IsConnected == false )
						referenceToken.WorksheetReference = worksheetReference.Connect( workbookReference );
					else if ( worksheetReference.IsExternal == false )
						referenceToken.SetWorkbookReference( workbookReference );
				}
			}

			this.isConnected = true;
		}

		internal void ReconnectReferences( Workbook workbook )
		{
			this.ReconnectReferences( new FormulaContext( workbook, this ) );
		}

		internal void DisconnectReferences()
		{
			this.isConnected = false;
		}

		/// <summary>
		/// Connects the references of a formula read before it had a workbook, before its tokens are resolved.
		/// </summary>
		internal void VerifyTokenReferences()
		{
			if ( this.isConnected )
				return;

			Workbook workbook = this.Workbook;
			if ( workbook != null )
				this.ReconnectReferences( workbook );
		}

		internal virtual void RefreshInCalcNetwork()
		{
		}

		#endregion // Internal Methods

		#endregion // Methods

		#region Properties

		internal CellReferenceMode CreationCellReferenceMode
		{
			get { return (CellReferenceMode)this.creationCellReferenceModeEncoded; }
		}

		/// <summary>
		/// Gets the tokens of the formula in postfix order.
		/// </summary>
		internal FormulaToken[] PostfixTokenList
		{
			get { return this.postfixTokenList; }
			set { this.postfixTokenList = value ?? new FormulaToken[ 0 ]; }
		}

		internal FormulaType Type
		{
			get { return this.type; }
		}

		/// <summary>
		/// Gets the formula whose tokens are evaluated for this one (the array formula for a cell of an array formula).
		/// </summary>
		internal virtual Formula FormulaOwningTokensToEvaluate
		{
			get { return this; }
		}

		internal virtual bool IsArrayInteriorFormula
		{
			get { return false; }
		}

		internal virtual bool IsDataTableInteriorFormula
		{
			get { return false; }
		}

		/// <summary>
		/// Gets whether the value of the formula is a reference (the formula of a defined name), which has no
		/// references of its own in the calculation network.
		/// </summary>
		internal bool IsReferenceFormula
		{
			get
			{
				switch ( this.type )
				{
					case FormulaType.NamedReferenceFormula:
					case FormulaType.ExternalNamedReferenceFormula:
					case FormulaType.NamedReference:
					case FormulaType.ExternalNamedReference:
					case FormulaType.DefinedName:
					case FormulaType.Defined:
					case FormulaType.Name:
					case FormulaType.SingleCellRef:
						return true;
				}

				return false;
			}
		}

		internal bool IsSharedFormula
		{
			get { return this.sharedGroupKey != null; }
		}

		/// <summary>
		/// Gets the key the formulas of one shared formula group have in common (null outside a group).
		/// </summary>
		internal object SharedGroupKey
		{
			get { return this.sharedGroupKey; }
		}

		internal bool IsConnected
		{
			get { return this.isConnected; }
		}

		internal bool RecalculateAlways
		{
			get { return this.recalculateAlways; }
			set { this.recalculateAlways = value; }
		}

		internal bool HasHyperlink
		{
			get { return this.hasHyperlink; }
			set { this.hasHyperlink = value; }
		}

		internal bool MayUseDynamicReferences
		{
			get { return this.mayUseDynamicReferences; }
			set { this.mayUseDynamicReferences = value; }
		}

		internal bool IsDirtyOnLoad
		{
			get { return this.isDirtyOnLoad; }
			set { this.isDirtyOnLoad = value; }
		}

		internal bool HasMissingFunctions
		{
			get { return this.hasMissingFunctions; }
			set { this.hasMissingFunctions = value; }
		}

		internal virtual Workbook Workbook
		{
			get { return null; }
		}

		internal virtual Sheet Sheet
		{
			get { return null; }
		}

		internal virtual WorkbookFormat CurrentFormat
		{
			get { return this.currentFormat; }
		}

		internal void SetCurrentFormat( WorkbookFormat format )
		{
			this.currentFormat = format;
		}

		internal virtual WorksheetRow OwningCellRow
		{
			get { return null; }
		}

		internal virtual short OwningCellColumnIndex
		{
			get { return -1; }
		}

		internal virtual WorksheetCellAddress OwningCellAddress
		{
			get { return WorksheetCellAddress.InvalidReference; }
		}

		#endregion // Properties
	}

	/// <summary>
	/// How a formula is applied to a cell.
	/// </summary>
	[Flags]
	internal enum ApplyFormulaFlags
	{
		None = 0,
	}
}
