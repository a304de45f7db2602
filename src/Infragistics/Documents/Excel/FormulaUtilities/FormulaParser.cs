/*
 * Turns formula text into a postfix token list by recursive descent, then stores it on a formula.
 * ParseFormula builds a Parser over the text, its context and the target formula. Parse requires
 * the leading '=' and descends from ParseComparison to ParsePrimary; each level emits its operands
 * before its operator, so the list comes out in postfix order. The context supplies the culture's
 * argument and decimal separators, the A1 or R1C1 mode, the format's row, column and parameter
 * limits, the owning cell for R1C1 relative parts, and the workbook for sheet and name lookups.
 * Any FormulaParseException, which carries the text position, is caught by ParseFormula and turned
 * into a null result.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

using Infragistics.Documents.Excel.FormulaUtilities.Tokens;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities
{
	/// <summary>
	/// Reads the text of a formula (ECMA-376 Part 1 §18.17) into its tokens in postfix order: constants (numbers,
	/// text, TRUE/FALSE, error literals), cell and area references in A1 or R1C1 (on the formula's sheet or, with a
	/// sheet name or span of sheets before '!', 3D), names, function calls through the <see cref="Function"/> table
	/// (names it does not know become add-in calls), parentheses and the operators with Excel's precedence:
	/// negation, %, ^, * and /, + and -, &amp;, comparisons. Function arguments are separated by the list separator of
	/// the culture.
	/// </summary>
	internal static class FormulaParser
	{
		#region Separators

		/// <summary>
		/// Gets the union operator for a culture's decimal separator: a comma, or a semicolon where the comma is the
		/// decimal separator.
		/// </summary>
		internal static char GetUnionOperatorResolved( string decimalSeparator )
		{
			// A culture whose decimal separator is "," gets ';' as union operator, so "1,5" stays
			// a number; every other separator gives ','.
			return decimalSeparator == "," ? ';' : ',';
		}

		internal static char GetUnionOperatorResolved( CultureInfo culture )
		{
			// A null culture falls back to the thread's current culture, not the invariant one.
			return FormulaParser.GetUnionOperatorResolved( ( culture ?? CultureInfo.CurrentCulture ).NumberFormat.NumberDecimalSeparator );
		}

		/// <summary>
		/// Gets the separator of the values of a row of an array constant: a comma, or a backslash where the comma is
		/// the decimal separator (rows are separated by semicolons).
		/// </summary>
		internal static char GetMatrixValueSeparatorResolved( string decimalSeparator )
		{
			// Same split as the union operator: "," decimal cultures use '\\' between row values
			// so the comma stays free for decimals.
			return decimalSeparator == "," ? '\\' : ',';
		}

		private static char GetArgumentSeparator( CultureInfo culture )
		{
			// Only the first character of the list separator is used; an empty or null one falls
			// back to ','.
			string listSeparator = culture.TextInfo.ListSeparator;
			return string.IsNullOrEmpty( listSeparator ) ? ',' : listSeparator[ 0 ];
		}

		#endregion // Separators

		#region Public Methods

		/// <summary>
		/// Makes the context a formula is read in: the workbook, and the sheet and cell that will own it.
		/// </summary>
		internal static FormulaContext CreateFormulaContext( Workbook workbook, Sheet sheet, WorksheetRow row, int columnIndex,
			CultureInfo culture, CellReferenceMode cellReferenceMode, FormulaType formulaType )
		{
			// The formula is created first so that the context and the parser share the same
			// instance; the parsed tokens and any volatile or dynamic-reference flags land on it.
			Formula formula = Formula.CreateFormula( cellReferenceMode, formulaType );
			if ( workbook != null )
				formula.SetCurrentFormat( workbook.CurrentFormat );

			// A null row gives an owning row of -1, which makes R1C1 relative parts such as R[1]
			// or a bare R fail to parse, because ReadR1C1Part rejects a negative origin.
			return new FormulaContext( sheet, row != null ? row.Index : -1, (short)columnIndex,
				workbook != null ? workbook.CurrentFormat : formula.CurrentFormat, formula, culture, cellReferenceMode );
		}

		/// <summary>
		/// Reads a formula in the given context (its formula gets the tokens); null and an exception when the text is
		/// no formula.
		/// </summary>
		internal static Formula ParseFormula( string text, FormulaType type, FormulaContext context, out FormulaParseException exception )
		{
			// A formula already in the context is filled in place; otherwise a new one is made
			// from the context's reference mode and the given type.
			Formula formula = context.Formula ?? Formula.CreateFormula( context.CellReferenceMode, type );

			try
			{
				Parser parser = new Parser( text, context, formula );
				// Reference-type formulas let a lone top-level reference keep the Reference class;
				// every other type makes it a Value.
				formula.PostfixTokenList = parser.Parse( IsReferenceType( type ) ? TokenClass.Reference : TokenClass.Value );
			}
			catch ( FormulaParseException ex )
			{
				// Only FormulaParseException is caught; it also covers null text, which the Parser
				// constructor rejects by throwing one.
				exception = ex;
				return null;
			}

			exception = null;
			return formula;
		}

		/// <summary>
		/// Reads a formula as it stands in a cell of no sheet (sourceRowIndex and sourceColumnIndex give the cell
		/// relative references are read from in R1C1; -1 for none).
		/// </summary>
		internal static Formula ParseFormula( string text, CellReferenceMode cellReferenceMode, FormulaType type, WorkbookFormat format,
			CultureInfo culture, List<WorkbookReferenceBase> externalReferences, int sourceRowIndex, int sourceColumnIndex,
			out FormulaParseException exception )
		{
			Formula formula = Formula.CreateFormula( cellReferenceMode, type );
			formula.SetCurrentFormat( format );

			// The context has no sheet and so no workbook: sheet names become unconnected
			// references, spans of sheets are rejected, and names are made with a null owner.
			FormulaContext context = new FormulaContext( null, sourceRowIndex, (short)sourceColumnIndex, format, formula,
				culture ?? CultureInfo.CurrentCulture, cellReferenceMode );
			return FormulaParser.ParseFormula( text, type, context, out exception );
		}

		/// <summary>
		/// Gets the error value of an error literal (#NULL!, #DIV/0!, #VALUE!, #REF!, #NAME?, #NUM!, #N/A); null
		/// for other text.
		/// </summary>
		internal static ErrorValue ParseError( string text, CultureInfo culture )
		{
			if ( text == null )
				return null;

			// The trimmed text is matched against each literal's text case-insensitively, so "
			// #n/a " gives ArgumentOrFunctionNotAvailable.
			foreach ( ErrorValue value in ErrorLiterals )
			{
				if ( string.Equals( value.ToString(), text.Trim(), StringComparison.OrdinalIgnoreCase ) )
					return value;
			}

			return null;
		}

		/// <summary>
		/// Gets whether the text is the name of a defined name (a named reference is found by it), not a cell or area
		/// reference.
		/// </summary>
		internal static bool IsValidNamedReference( string text, WorkbookFormat format, CultureInfo culture )
		{
			FormulaParseException exception;
			// An '=' is added when missing, so "Sales" and "=Sales" are both tested.
			string formulaText = text != null && text.StartsWith( "=" ) ? text : "=" + text;
			Formula formula = FormulaParser.ParseFormula( formulaText, CellReferenceMode.A1, FormulaType.NamedReferenceFormula, format,
				culture, null, -1, -1, out exception );

			// Only a formula of exactly one NameToken passes: "Sales" does, but "A1" (a RefToken),
			// "TRUE" (a BoolToken) and "Sales+1" (three tokens) do not.
			return formula != null && formula.PostfixTokenList.Length == 1 && formula.PostfixTokenList[ 0 ] is NameToken;
		}

		#endregion // Public Methods

		#region Private Methods

		/// <summary>
		/// Error literals that ParseError and ReadError match by their ToString text, tried in this
		/// order.
		/// </summary>
		private static readonly ErrorValue[] ErrorLiterals = new ErrorValue[]
		{
			ErrorValue.EmptyCellRangeIntersection,
			ErrorValue.DivisionByZero,
			ErrorValue.WrongOperandType,
			ErrorValue.InvalidCellReference,
			ErrorValue.WrongFunctionName,
			ErrorValue.ValueRangeOverflow,
			ErrorValue.ArgumentOrFunctionNotAvailable,
		};

		/// <summary>
		/// Formula types whose top-level lone reference is read as a Reference rather than a Value
		/// (see Parse).
		/// </summary>
		private static bool IsReferenceType( FormulaType type )
		{
			switch ( type )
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

		#endregion // Private Methods

		#region Parser class

		/// <summary>
		/// One reading of a formula's text (recursive descent, one method per precedence level).
		/// </summary>
		private sealed class Parser
		{
			/// <summary>
			/// The whole formula text, read left to right through position.
			/// </summary>
			private readonly string text;
			private readonly FormulaContext context;
			private readonly Formula formula;
			/// <summary>
			/// The output in postfix order; operand boundaries are tracked as index ranges into it
			/// so SetOperandClass can adjust them afterwards.
			/// </summary>
			private readonly List<FormulaToken> tokens = new List<FormulaToken>();
			private readonly char argumentSeparator;
			private readonly string decimalSeparator;
			/// <summary>
			/// The read cursor; every Read/TryRead moves it, and backtracking steps restore it to a
			/// saved value.
			/// </summary>
			private int position;

			public Parser( string text, FormulaContext context, Formula formula )
			{
				// Rejected here so that no member ever has to handle a null text.
				if ( text == null )
					throw new FormulaParseException( "A formula cannot be null.", text, 0 );

				this.text = text;
				this.context = context;
				this.formula = formula;
				this.argumentSeparator = FormulaParser.GetArgumentSeparator( context.Culture );
				this.decimalSeparator = context.Culture.NumberFormat.NumberDecimalSeparator;
			}

			#region Parse

			public FormulaToken[] Parse( TokenClass resultClass )
			{
				this.SkipWhiteSpace();
				// Leading whitespace before '=' is allowed; the '=' itself is required.
				if ( this.Peek() != '=' )
					throw this.Error( "A formula must start with an equals sign." );

				this.position++;

				// Tokens from index start to the end are the whole top-level expression; a lone
				// reference there gets resultClass.
				int start = this.tokens.Count;
				this.ParseComparison();
				this.SetOperandClass( start, this.tokens.Count, resultClass );

				this.SkipWhiteSpace();
				// Any text left after a complete expression is an error, e.g. "=1 2" fails at '2'.
				if ( this.position < this.text.Length )
					throw this.Error( string.Format( CultureInfo.InvariantCulture, "Unexpected '{0}'.", this.text[ this.position ] ) );

				return this.tokens.ToArray();
			}

			#endregion // Parse

			#region Operators

			/// <summary>
			/// The lowest precedence level; comparisons are left-associative, so "=1&lt;2=TRUE"
			/// yields 1, 2, LT, TRUE, EQ.
			/// </summary>
			private void ParseComparison()
			{
				this.ParseConcatenation();

				while ( true )
				{
					this.SkipWhiteSpace();
					FormulaToken op;

					// Two-character operators are tried first so that "<>" and "<=" are not split
					// into "<" followed by another operator.
					if ( this.TryRead( "<>" ) ) op = NEOperator.Instance;
					else if ( this.TryRead( "<=" ) ) op = LEOperator.Instance;
					else if ( this.TryRead( ">=" ) ) op = GEOperator.Instance;
					else if ( this.TryRead( "<" ) ) op = LTOperator.Instance;
					else if ( this.TryRead( ">" ) ) op = GTOperator.Instance;
					else if ( this.TryRead( "=" ) ) op = EQOperator.Instance;
					else return;

					// The right operand is read before the operator is added, which is what keeps
					// the list postfix.
					this.ParseConcatenation();
					this.tokens.Add( op );
				}
			}

			private void ParseConcatenation()
			{
				this.ParseAdditive();

				while ( true )
				{
					this.SkipWhiteSpace();
					if ( this.TryRead( "&" ) == false )
						return;

					this.ParseAdditive();
					this.tokens.Add( ConcatOperator.Instance );
				}
			}

			/// <summary>
			/// "=1+2*3" yields 1, 2, 3, Mul, Add: the higher level consumes 2*3 before the '+'
			/// operator is emitted.
			/// </summary>
			private void ParseAdditive()
			{
				this.ParseMultiplicative();

				while ( true )
				{
					this.SkipWhiteSpace();
					FormulaToken op;

					if ( this.TryRead( "+" ) ) op = AddOperator.Instance;
					else if ( this.TryRead( "-" ) ) op = SubOperator.Instance;
					else return;

					this.ParseMultiplicative();
					this.tokens.Add( op );
				}
			}

			private void ParseMultiplicative()
			{
				this.ParsePower();

				while ( true )
				{
					this.SkipWhiteSpace();
					FormulaToken op;

					if ( this.TryRead( "*" ) ) op = MulOperator.Instance;
					else if ( this.TryRead( "/" ) ) op = DivOperator.Instance;
					else return;

					this.ParsePower();
					this.tokens.Add( op );
				}
			}

			/// <summary>
			/// Power is left-associative here: "=2^3^2" yields 2, 3, Pow, 2, Pow, that is (2^3)^2 =
			/// 64.
			/// </summary>
			private void ParsePower()
			{
				this.ParsePercent();

				while ( true )
				{
					this.SkipWhiteSpace();
					if ( this.TryRead( "^" ) == false )
						return;

					this.ParsePercent();
					this.tokens.Add( PowerOperator.Instance );
				}
			}

			/// <summary>
			/// Postfix '%' applies to the operand just read and may repeat: "=50%%" yields 50,
			/// Percent, Percent.
			/// </summary>
			private void ParsePercent()
			{
				this.ParseUnary();

				while ( true )
				{
					this.SkipWhiteSpace();
					if ( this.TryRead( "%" ) == false )
						return;

					this.tokens.Add( PercentOperator.Instance );
				}
			}

			/// <summary>
			/// Unary signs sit below '^' and '%', so "=-2^2" yields 2, Uminus, 2, Pow and evaluates
			/// as (-2)^2 = 4; repeated signs nest, so "--A1" yields Ref, Uminus, Uminus.
			/// </summary>
			private void ParseUnary()
			{
				this.SkipWhiteSpace();

				if ( this.TryRead( "-" ) )
				{
					this.ParseUnary();
					this.tokens.Add( UminusOperator.Instance );
				}
				else if ( this.TryRead( "+" ) )
				{
					this.ParseUnary();
					this.tokens.Add( UplusOperator.Instance );
				}
				else
				{
					this.ParsePrimary();
				}
			}

			#endregion // Operators

			#region Operands

			private void ParsePrimary()
			{
				this.SkipWhiteSpace();
				char c = this.Peek();

				// Peek returns '\0' at the end of the text, so a trailing operator such as "=1+"
				// fails here.
				if ( c == '\0' )
					throw this.Error( "The formula ends where an operand is expected." );

				if ( c == '(' )
				{
					this.position++;
					this.ParseComparison();
					this.SkipWhiteSpace();
					if ( this.TryRead( ")" ) == false )
						throw this.Error( "')' expected." );

					// The ParenToken follows the inner tokens, so a parenthesised reference
					// becomes two tokens and SetOperandClass leaves its class alone.
					this.tokens.Add( new ParenToken() );
					return;
				}

				if ( c == '"' )
				{
					this.tokens.Add( new StrToken( this.ReadString() ) );
					return;
				}

				if ( c == '#' )
				{
					this.tokens.Add( new ErrToken( this.ReadError() ) );
					return;
				}

				// In A1 mode "12" reads as a row with no column, which TryParseReference rejects,
				// so it falls through to ReadNumber; "1:3" is taken as an area; "1.5" is rejected
				// as a reference because the '.' after the row is a word character.
				if ( char.IsDigit( c ) || ( this.decimalSeparator.Length > 0 && c == this.decimalSeparator[ 0 ] ) )
				{
					// A row span (1:3) starts with digits too.
					if ( this.TryParseReference( null ) )
						return;

					this.tokens.Add( this.ReadNumber() );
					return;
				}

				if ( c == '\'' || c == '[' )
				{
					this.ParseSheetReference();
					return;
				}

				// '$' starts an absolute A1 reference and '\\' may start a name; ParseWord decides
				// between word kinds.
				if ( char.IsLetter( c ) || c == '_' || c == '$' || c == '\\' )
				{
					this.ParseWord();
					return;
				}

				throw this.Error( string.Format( CultureInfo.InvariantCulture, "Unexpected '{0}'.", c ) );
			}

			private void ParseWord()
			{
				int start = this.position;
				// The word may contain '$', '.', '\\' and '?', so "$A$1" and "a.b" are each read
				// as one word.
				string word = this.ReadWord();

				this.SkipWhiteSpace();
				char next = this.Peek();

				// Whitespace between a name and '(' is skipped, so "SUM (1)" is still a call.
				if ( next == '(' )
				{
					this.position++;
					this.ParseFunction( word );
					return;
				}

				// Both "Sheet1!A1" and "Sheet1:Sheet3!A1" are reparsed from the start of the word
				// as sheet references; IsSheetSpan keeps "A1:B2" from being taken as a span.
				if ( next == '!' || ( next == ':' && this.IsSheetSpan() ) )
				{
					this.position = start;
					this.ParseSheetReference();
					return;
				}

				if ( string.Equals( word, "TRUE", StringComparison.OrdinalIgnoreCase ) )
				{
					this.tokens.Add( BoolToken.TrueInstance );
					return;
				}

				if ( string.Equals( word, "FALSE", StringComparison.OrdinalIgnoreCase ) )
				{
					this.tokens.Add( BoolToken.FalseInstance );
					return;
				}

				// The word is reread from its start because a reference reader parses the text
				// itself; "A1" becomes a RefToken, while "A1B" or "Sales" fail and become names.
				this.position = start;
				if ( this.TryParseReference( null ) )
					return;

				// TryParseReference restored the position to start, so the cursor is moved past
				// the word again before the name token is added.
				this.position = start + word.Length;
				NameToken nameToken = new NameToken( TokenClass.Value, true );
				// The name is owned by the workbook when there is one, otherwise by the sheet;
				// with neither the owner is null.
				nameToken.NamedReference = new NamedReferenceUnconnected( word, (object)this.context.Workbook ?? this.context.Sheet );
				this.tokens.Add( nameToken );
			}

			/// <summary>
			/// Reads Sheet1!A1, 'My sheet'!A1:B2 or Sheet1:Sheet3!A1 (3D references to this workbook's sheets).
			/// </summary>
			private void ParseSheetReference()
			{
				if ( this.Peek() == '[' )
					throw this.Error( "References to other workbooks are not supported in formula text." );

				// A quoted name allows spaces and other characters ('My sheet'); an unquoted one
				// is a word.
				string firstName = this.ReadSheetName();
				string lastName = null;

				if ( this.Peek() == ':' )
				{
					this.position++;
					lastName = this.ReadSheetName();
				}

				if ( this.TryRead( "!" ) == false )
					throw this.Error( "'!' expected after the sheet name." );

				Workbook workbook = this.context.Workbook;
				// Without a workbook a single sheet can still be named (it becomes unconnected
				// below), but a span has nothing to resolve against.
				if ( workbook == null && lastName != null )
					throw this.Error( "A reference to a span of sheets needs the formula's workbook." );

				// Outside a workbook a sheet is known by its name; the formula connects it to the sheet of the name in
				// the workbook it is applied in.
				WorksheetReference worksheetReference = workbook == null
					? new WorksheetReferenceSingleUnconnected( firstName )
					: workbook.CurrentWorkbookReference.GetWorksheetReference( firstName, lastName );
				// A name not found in the workbook yields null from GetWorksheetReference and is
				// reported with the whole span text.
				if ( worksheetReference == null )
					throw this.Error( string.Format( CultureInfo.InvariantCulture, "There is no worksheet named '{0}'.", lastName == null ? firstName : firstName + ":" + lastName ) );

				if ( this.TryParseReference( worksheetReference ) == false )
					throw this.Error( "A cell or area reference is expected after '!'." );
			}

			private void ParseFunction( string name )
			{
				// A name the function table does not know yields null, which is what makes it an
				// add-in call.
				Function function = Function.GetFunction( name );
				List<int> argumentStarts = new List<int>();
				List<int> argumentEnds = new List<int>();

				bool isAddIn = function == null;
				if ( isAddIn )
				{
					// A function the table does not know is called as an add-in: its name is the first operand.
					function = Function.AddInFunction;
					// For an add-in, the name goes before the arguments so that it is the first
					// operand the call consumes.
					NameToken nameToken = new NameToken( TokenClass.Reference, true );
					nameToken.NamedReference = new NamedReferenceUnconnected( name, (object)this.context.Workbook ?? this.context.Sheet );
					this.tokens.Add( nameToken );
				}

				this.SkipWhiteSpace();
				if ( this.TryRead( ")" ) == false )
				{
					while ( true )
					{
						this.SkipWhiteSpace();
						// Each argument's token range is recorded so its class can be set once the
						// function's expected parameter classes are known.
						int start = this.tokens.Count;
						argumentStarts.Add( start );

						char c = this.Peek();
						// An empty argument, as in "IF(A1,,2)" or a trailing ",)", becomes a
						// MissArgToken so that argument positions stay counted.
						if ( c == this.argumentSeparator || c == ')' )
							this.tokens.Add( MissArgToken.Instance );
						else
							this.ParseComparison();

						argumentEnds.Add( this.tokens.Count );

						this.SkipWhiteSpace();
						if ( this.TryRead( ")" ) )
							break;

						// The separator is the culture's list separator, not always a comma.
						if ( this.Peek() != this.argumentSeparator )
							throw this.Error( string.Format( CultureInfo.InvariantCulture, "'{0}' or ')' expected.", this.argumentSeparator ) );

						this.position++;
					}
				}

				int argumentCount = argumentStarts.Count;
				if ( isAddIn == false )
				{
					// Add-ins are not counted against any limit; a table function must fit between
					// MinParams and the format's maximum.
					if ( argumentCount < function.MinParams || argumentCount > function.GetMaxParams( this.context.CurrentFormat ) )
						throw this.Error( string.Format( CultureInfo.InvariantCulture, "Wrong number of arguments to {0}.", function.Name ) );
				}

				for ( int i = 0; i < argumentStarts.Count; i++ )
					this.SetOperandClass( argumentStarts[ i ], argumentEnds[ i ], function.GetExpectedParameterClass( i ) );

				if ( function.IsVolatile )
					this.formula.RecalculateAlways = true;

				if ( function.MayUseDynamicReferences )
					this.formula.MayUseDynamicReferences = true;

				TokenClass returnClass = function.ReturnClass == TokenClass.Reference ? TokenClass.Reference : TokenClass.Value;
				// The variable-count operator is used whenever the count cannot be fixed by the
				// function alone; an add-in's count includes its name operand, so "MyFn(1,2)" gets
				// 3.
				if ( isAddIn || function.IsFuncV || function.MinParams != function.GetMaxParams( this.context.CurrentFormat ) )
					this.tokens.Add( new FunctionVOperator( function, (byte)( isAddIn ? argumentCount + 1 : argumentCount ), returnClass ) );
				else
					this.tokens.Add( new FunctionOperator( function, (byte)argumentCount, returnClass ) );
			}

			/// <summary>
			/// A reference that is the whole of an operand (tokens start to end) takes the class its place expects (a
			/// function argument that is a reference stays a reference); references are read as values elsewhere.
			/// </summary>
			private void SetOperandClass( int start, int end, TokenClass expectedClass )
			{
				// Only an operand that is exactly one token is adjusted: "SUM(A1:B2)" changes the
				// area token, but "SUM((A1:B2))" has an area and a ParenToken and keeps its class.
				if ( end != start + 1 )
					return;

				ReferenceToken reference = this.tokens[ start ] as ReferenceToken;
				if ( reference != null )
					reference.TokenClass = expectedClass;
			}

			#endregion // Operands

			#region References

			/// <summary>
			/// Reads a cell (A1, $A$1, R1C1, R[-1]C), an area (A1:B2, A:C, 1:3, R1C1:R2C2) at the position; false (and
			/// the position kept) when there is none.
			/// </summary>
			private bool TryParseReference( WorksheetReference worksheetReference )
			{
				// Saved so that every failure path can leave the cursor where it was, letting
				// callers try another reading.
				int start = this.position;

				CellAddress first;
				bool firstHasRow, firstHasColumn;
				if ( this.TryReadCellAddress( out first, out firstHasRow, out firstHasColumn ) == false )
				{
					this.position = start;
					return false;
				}

				int afterFirst = this.position;
				CellAddress last = null;
				bool lastHasRow = false, lastHasColumn = false;

				if ( this.Peek() == ':' )
				{
					this.position++;
					// When no address follows ':', the cursor goes back to before the ':' and only
					// the first address is used.
					if ( this.TryReadCellAddress( out last, out lastHasRow, out lastHasColumn ) == false )
					{
						last = null;
						this.position = afterFirst;
					}
				}

				// A reference directly followed by a word character or '(' is really part of a
				// longer word, e.g. "A1_x" or "B2.x", so this path gives up.
				if ( this.IsWordChar( this.Peek() ) || this.Peek() == '(' )
				{
					this.position = start;
					return false;
				}

				// Last row and column indexes of the format, used to complete whole-row and
				// whole-column areas.
				int maxRow = Workbook.GetMaxRowCount( this.context.CurrentFormat ) - 1;
				int maxColumn = Workbook.GetMaxColumnCount( this.context.CurrentFormat ) - 1;

				if ( last == null )
				{
					// A lone row or column (A or 1) is no reference.
					if ( firstHasRow == false || firstHasColumn == false )
					{
						this.position = start;
						return false;
					}

					this.tokens.Add( worksheetReference == null
						? (FormulaToken)new RefToken( first, TokenClass.Value )
						: new Ref3DToken( worksheetReference, first, TokenClass.Value ) );
					return true;
				}

				// Both ends must be the same kind: "A1:B2", "A:C" and "1:3" pass, but "A1:B" or
				// "A:3" do not.
				if ( firstHasRow != lastHasRow || firstHasColumn != lastHasColumn )
				{
					this.position = start;
					return false;
				}

				// A:C and 1:3 are whole columns and whole rows.
				if ( firstHasRow == false )
				{
					// "A:C" becomes rows 0 to the last row, with those rows absolute, and keeps
					// the columns' own relative flags.
					first = new CellAddress( 0, false, first.Column, first.ColumnAddressIsRelative );
					last = new CellAddress( maxRow, false, last.Column, last.ColumnAddressIsRelative );
				}
				else if ( firstHasColumn == false )
				{
					// "1:3" becomes columns 0 to the last column, again absolute, and keeps the
					// rows' own flags.
					first = new CellAddress( first.Row, first.RowAddressIsRelative, 0, false );
					last = new CellAddress( last.Row, last.RowAddressIsRelative, maxColumn, false );
				}

				CellAddressRange range = new CellAddressRange( first, last );
				this.tokens.Add( worksheetReference == null
					? (FormulaToken)new AreaToken( range, TokenClass.Value )
					: new Area3DToken( worksheetReference, range, TokenClass.Value ) );
				return true;
			}

			private bool TryReadCellAddress( out CellAddress address, out bool hasRow, out bool hasColumn )
			{
				if ( this.context.CellReferenceMode == CellReferenceMode.R1C1 )
					return this.TryReadR1C1Address( out address, out hasRow, out hasColumn );

				return this.TryReadA1Address( out address, out hasRow, out hasColumn );
			}

			private bool TryReadA1Address( out CellAddress address, out bool hasRow, out bool hasColumn )
			{
				address = null;
				hasRow = hasColumn = false;

				int maxRow = Workbook.GetMaxRowCount( this.context.CurrentFormat );
				int maxColumn = Workbook.GetMaxColumnCount( this.context.CurrentFormat );

				// No '$' means the column is relative.
				bool columnIsRelative = this.TryRead( "$" ) == false;
				int column = 0;
				int letters = 0;
				// Up to four ASCII letters are read; char.IsLetter alone would accept accented and
				// non-Latin letters too.
				while ( letters < 4 && this.position < this.text.Length && char.IsLetter( this.text[ this.position ] ) && this.text[ this.position ] < 128 )
				{
					// Letters count in base 26 without a zero: "AB" gives 1*26 + 2 = 28, stored
					// later as index 27.
					column = column * 26 + ( char.ToUpperInvariant( this.text[ this.position ] ) - 'A' + 1 );
					this.position++;
					letters++;
				}

				if ( letters > 0 )
				{
					// Column is still 1-based here, so comparing it with the count accepts exactly
					// the format's columns.
					if ( column > maxColumn )
						return false;

					hasColumn = true;
				}
				else if ( columnIsRelative == false )
				{
					// "$1" is the absolute row 1.
					this.position--;
				}

				bool rowIsRelative = this.TryRead( "$" ) == false;
				int row = 0;
				int digits = 0;
				while ( this.position < this.text.Length && char.IsDigit( this.text[ this.position ] ) )
				{
					row = row * 10 + ( this.text[ this.position ] - '0' );
					this.position++;
					digits++;

					// Checked on each digit so that a long run of digits fails before the int can
					// overflow.
					if ( row > maxRow )
						return false;
				}

				if ( digits > 0 )
				{
					// Row numbers are 1-based, so "A0" is not a reference.
					if ( row == 0 )
						return false;

					hasRow = true;
				}
				else if ( rowIsRelative == false )
				{
					// A '$' with no digits after it (as in "A$") is no reference.
					return false;
				}

				if ( hasRow == false && hasColumn == false )
					return false;

				// Parts are stored 0-based; a part that is missing is stored as 0 and told apart
				// by hasRow and hasColumn.
				address = new CellAddress( hasRow ? row - 1 : 0, rowIsRelative, hasColumn ? column - 1 : 0, columnIsRelative );
				return true;
			}

			/// <summary>
			/// R1C1: Rn and Cn are absolute (1-based), R[n] and C[n] are relative to the cell of the formula, a bare R or C
			/// is its own row or column.
			/// </summary>
			private bool TryReadR1C1Address( out CellAddress address, out bool hasRow, out bool hasColumn )
			{
				address = null;
				hasRow = hasColumn = false;

				// Relative R1C1 parts are turned into positions from this cell, so the address
				// holds a position with the relative flag set, not an offset.
				WorksheetCellAddress origin = this.context.OwningCellAddress;
				int row = 0, column = 0;
				bool rowIsRelative = false, columnIsRelative = false;

				if ( this.Peek() == 'R' || this.Peek() == 'r' )
				{
					this.position++;
					if ( this.ReadR1C1Part( origin.RowIndex, out row, out rowIsRelative ) == false )
						return false;

					hasRow = true;
				}

				// In a word such as "RATE", R is read as the own row, the 'A' stops this part, and
				// TryParseReference then rejects it because a word character follows.
				if ( this.Peek() == 'C' || this.Peek() == 'c' )
				{
					this.position++;
					if ( this.ReadR1C1Part( origin.ColumnIndex, out column, out columnIsRelative ) == false )
						return false;

					hasColumn = true;
				}

				if ( hasRow == false && hasColumn == false )
					return false;

				address = new CellAddress( row, rowIsRelative, column, columnIsRelative );
				return true;
			}

			private bool ReadR1C1Part( int origin, out int value, out bool isRelative )
			{
				value = 0;
				isRelative = false;

				if ( this.TryRead( "[" ) )
				{
					int offset;
					// The bracketed text is parsed as an invariant integer with an optional sign;
					// no closing ']' or a non-number fails.
					int end = this.text.IndexOf( ']', this.position );
					if ( end < 0 || int.TryParse( this.text.Substring( this.position, end - this.position ), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out offset ) == false )
						return false;

					this.position = end + 1;
					// With no owning cell (origin -1) there is nothing to count from.
					if ( origin < 0 )
						return false;

					// With the owning row at index 4, "R[-1]" gives 4 + (-1) = 3; a result below 0
					// leaves the sheet and fails.
					value = origin + offset;
					isRelative = true;
					return value >= 0;
				}

				int digitsStart = this.position;
				while ( this.position < this.text.Length && char.IsDigit( this.text[ this.position ] ) )
					this.position++;

				if ( this.position == digitsStart )
				{
					if ( origin < 0 )
						return false;

					// A bare R or C is the owning cell's own row or column.
					value = origin;
					isRelative = true;
					return true;
				}

				// "R3" gives index 2, while "R0" gives -1 and fails.
				value = int.Parse( this.text.Substring( digitsStart, this.position - digitsStart ), CultureInfo.InvariantCulture ) - 1;
				return value >= 0;
			}

			/// <summary>
			/// Gets whether the word just read is the first sheet of a span (Sheet1:Sheet3!A1).
			/// </summary>
			private bool IsSheetSpan()
			{
				// A pure look-ahead: the finally block restores the cursor on every path,
				// including the early return.
				int save = this.position;
				try
				{
					this.position++;
					// A quote after ':' can only start a quoted sheet name, so a span is assumed.
					if ( this.Peek() == '\'' )
						return true;

					this.ReadWord();
					// "Sheet1:Sheet3!A1" is a span because '!' follows the second word; "A1:B2" is
					// not.
					return this.Peek() == '!';
				}
				finally
				{
					this.position = save;
				}
			}

			private string ReadSheetName()
			{
				if ( this.Peek() != '\'' )
				{
					string word = this.ReadWord();
					if ( word.Length == 0 )
						throw this.Error( "A sheet name is expected." );

					return word;
				}

				this.position++;
				StringBuilder name = new StringBuilder();
				while ( true )
				{
					if ( this.position >= this.text.Length )
						throw this.Error( "The quoted sheet name is not closed." );

					char c = this.text[ this.position++ ];
					if ( c == '\'' )
					{
						// Inside quotes a doubled quote stands for one, so 'It''s' reads as It's;
						// a single quote ends the name.
						if ( this.Peek() != '\'' )
							break;

						this.position++;
					}

					name.Append( c );
				}

				return name.ToString();
			}

			#endregion // References

			#region Constants

			private string ReadString()
			{
				// Skips the opening quote; a doubled quote inside stands for one, so "a""b" reads
				// as a"b.
				this.position++;
				StringBuilder value = new StringBuilder();

				while ( true )
				{
					if ( this.position >= this.text.Length )
						throw this.Error( "The text constant is not closed." );

					char c = this.text[ this.position++ ];
					if ( c == '"' )
					{
						if ( this.Peek() != '"' )
							break;

						this.position++;
					}

					value.Append( c );
				}

				return value.ToString();
			}

			private ErrorValue ReadError()
			{
				foreach ( ErrorValue value in ErrorLiterals )
				{
					// Each literal is matched case-insensitively at the cursor; the first that
					// matches is taken.
					if ( this.TryRead( value.ToString() ) )
						return value;
				}

				throw this.Error( "Unknown error value." );
			}

			private FormulaToken ReadNumber()
			{
				int start = this.position;
				StringBuilder number = new StringBuilder();

				while ( this.position < this.text.Length && char.IsDigit( this.text[ this.position ] ) )
					number.Append( this.text[ this.position++ ] );

				if ( this.decimalSeparator.Length > 0 && this.TryRead( this.decimalSeparator ) )
				{
					// The culture's decimal separator is replaced by '.', so the text parses under
					// the invariant culture: "1,5" in a comma-decimal culture becomes 1.5.
					number.Append( '.' );
					while ( this.position < this.text.Length && char.IsDigit( this.text[ this.position ] ) )
						number.Append( this.text[ this.position++ ] );
				}

				if ( this.Peek() == 'E' || this.Peek() == 'e' )
				{
					int exponentStart = this.position;
					StringBuilder exponent = new StringBuilder( "E" );
					this.position++;

					if ( this.Peek() == '+' || this.Peek() == '-' )
						exponent.Append( this.text[ this.position++ ] );

					int digits = 0;
					while ( this.position < this.text.Length && char.IsDigit( this.text[ this.position ] ) )
					{
						exponent.Append( this.text[ this.position++ ] );
						digits++;
					}

					// An 'E' without exponent digits is not part of the number, so the cursor goes
					// back to the 'E'.
					if ( digits == 0 )
						this.position = exponentStart;
					else
						number.Append( exponent.ToString() );
				}

				double value;
				if ( double.TryParse( number.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out value ) == false )
				{
					// Reset so that the error points at the start of the number.
					this.position = start;
					throw this.Error( "A number is expected." );
				}

				// Whole numbers from 0 to 65535 become IntToken: 3 is an IntToken, while 2.5 and
				// 70000 are NumberTokens; negatives come from unary minus.
				if ( value >= 0 && value <= ushort.MaxValue && value == Math.Floor( value ) )
					return new IntToken( (ushort)value );

				return new NumberToken( value );
			}

			#endregion // Constants

			#region Reading

			private bool IsWordChar( char c )
			{
				// Characters that may continue a word or name; a reference followed by one of them
				// is not a reference.
				return char.IsLetterOrDigit( c ) || c == '_' || c == '.' || c == '\\' || c == '?';
			}

			private string ReadWord()
			{
				int start = this.position;
				// '$' is accepted inside words as well, so absolute references stay a single word.
				while ( this.position < this.text.Length && ( this.IsWordChar( this.text[ this.position ] ) || this.text[ this.position ] == '$' ) )
					this.position++;

				return this.text.Substring( start, this.position - start );
			}

			private char Peek()
			{
				// '\0' marks the end of the text so callers can peek without checking bounds.
				return this.position < this.text.Length ? this.text[ this.position ] : '\0';
			}

			private bool TryRead( string value )
			{
				// Matching ignores case, so "true", "r1c1" and "#n/a" are read like their
				// upper-case forms.
				if ( string.Compare( this.text, this.position, value, 0, value.Length, StringComparison.OrdinalIgnoreCase ) != 0 )
					return false;

				if ( this.position + value.Length > this.text.Length )
					return false;

				this.position += value.Length;
				return true;
			}

			private void SkipWhiteSpace()
			{
				while ( this.position < this.text.Length && char.IsWhiteSpace( this.text[ this.position ] ) )
					this.position++;
			}

			private FormulaParseException Error( string message )
			{
				// The exception carries the cursor position, which is where reading stopped.
				return new FormulaParseException( message, this.text, this.position );
			}

			#endregion // Reading
		}

		#endregion // Parser class
	}
}
