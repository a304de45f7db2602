/*
 * Builds the lookup tables of the built-in spreadsheet functions once, under a lock, and answers
 * lookups by name or by number from them. Every lookup starts with EnsureTable. It fills local
 * dictionaries from CreateBuiltInFunctions through AddToTable, enters the add-in function by
 * number alone, and publishes the name map last. Name lookups drop an _xlfn. prefix, take the
 * functions whose names have the same length, and compare the name's invariant upper-case form
 * with each candidate's nameUpper. The private GetFunction overload adds a function that isn't
 * there yet, under the lock the table was built with, and the factories F, FVolatile and FTuples
 * fill the constructor's flags so each row gives only its name, number, argument range and operand
 * classes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using Infragistics.Documents.Excel.FormulaUtilities.Tokens;

namespace Infragistics.Documents.Excel.FormulaUtilities
{
	// The data of a function and the table of the built-in functions: their numbers in the function table of
	// the BIFF formula tokens (MS-XLS Ftab; the command functions of the macro sheets count from
	// 10000, MS-XLS Cetab), their argument counts, and the operand classes (MS-XLS) of
	// their result and arguments. Functions that came with Excel 2007 and later have no number in the table:
	// BIFF8 writes them as add-in calls (ptgFuncVar 255 with the name), SpreadsheetML writes those after
	// Excel 2007 with the _xlfn. prefix (MS-XLSX).
	internal partial class Function
	{
		#region Constants

		// The number of the add-in (user-defined) function in the function table; also the most arguments a
		// function has in the Excel 2007 formats.
		internal const int AddInFunctionID = 255;

		// The numbers of the functions the formula code treats apart.
		internal const int IFFunctionID = 1;
		/// <summary>
		/// This and IFFunctionID, REPTFunctionID, MATCHFunctionID and CHOOSEFunctionID equal the
		/// numbers in the matching rows of CreateBuiltInFunctions, so a constant and its row must
		/// change together.
		/// </summary>
		internal const int LOOKUPFunctionID = 28;

		// REPT's number is also the most arguments a function has in the Excel 97-2003 format (30).
		internal const int REPTFunctionID = 30;
		internal const int MATCHFunctionID = 64;
		internal const int CHOOSEFunctionID = 100;

		// The command functions of the macro sheets are numbered from here.
		private const int MacroFunctionIDOffset = 10000;

		// The numbers given to functions that are not in the BIFF function table: Excel 2007 functions
		// (written without a prefix) and later functions (written with the _xlfn. prefix).
		private const int Excel2007FunctionID = -1;
		/// <summary>
		/// Both numbers are negative, so they can't collide with a table number. AddToTable keeps
		/// only the first function given a number, so GetFunction(-1) yields IFERROR and
		/// GetFunction(-3) yields IFNA.
		/// </summary>
		private const int FutureFunctionID = -3;

		/// <summary>
		/// None of these names has a row in CreateBuiltInFunctions, so GetFunction(string) returns
		/// null for them unless the private GetFunction overload has entered them.
		/// </summary>
		internal const string SPELLING_CHECKFunctionName = "SPELLING.CHECK";
		internal const string STEPFunctionName = "STEP";
		internal const string TERMINATEFunctionName = "TERMINATE";
		internal const string TEXT_BOXFunctionName = "TEXT.BOX";
		internal const string UNREGISTERFunctionName = "UNREGISTER";
		internal const string VOLATILEFunctionName = "VOLATILE";
		internal const string WHILEFunctionName = "WHILE";
		internal const string WINDOW_TITLEFunctionName = "WINDOW.TITLE";
		internal const string WINDOWSFunctionName = "WINDOWS";

		/// <summary>
		/// Short aliases that let each row in CreateBuiltInFunctions read as name, number, argument
		/// range, result class and argument classes.
		/// </summary>
		private const TokenClass R = TokenClass.Reference;
		private const TokenClass V = TokenClass.Value;
		private const TokenClass A = TokenClass.Array;

		#endregion // Constants

		#region Member Variables

		private readonly string name;
		private readonly string nameLower;
		/// <summary>
		/// GetFunction(string) compares this field, not name, with the invariant upper-case form of
		/// the requested name.
		/// </summary>
		private readonly string nameUpper;
		/// <summary>
		/// Holds the table number, 10000 and up for macro-sheet command functions, 255 for the
		/// add-in entry, or -1 or -3 for functions outside the table.
		/// </summary>
		private readonly int functionID;
		private readonly byte minParams;
		/// <summary>
		/// Must be signed to hold -1, the no-fixed-maximum mark that FTuples and many F rows pass;
		/// minParams never needs it and fits in a byte.
		/// </summary>
		private readonly int maxParams;
		private readonly bool isVolatile;
		/// <summary>
		/// FTuples sets this to the count of argument classes it is given, and tuplesDegree to the
		/// group size. The other factories and the add-in entry pass 0 and 1.
		/// </summary>
		private readonly int tuplesStart;
		private readonly int tuplesDegree;
		/// <summary>
		/// The factories and the add-in entry pass null here; only the private GetFunction overload
		/// passes a caller's array.
		/// </summary>
		private readonly int[] forcedReferenceIndices;
		/// <summary>
		/// In the built-in rows this is A for LINEST, TREND, LOGEST, GROWTH, TRANSPOSE, MINVERSE,
		/// MMULT and FREQUENCY, R for IF, INDEX, OFFSET, CHOOSE and INDIRECT, and V for the rest;
		/// the add-in entry uses R.
		/// </summary>
		private readonly TokenClass returnClass;
		/// <summary>
		/// Can be shorter than the argument range: SUM allows any number of arguments yet lists one
		/// class.
		/// </summary>
		private readonly TokenClass[] paramClasses;
		private readonly bool isExcel2007OnlyFunction;
		private readonly bool needsFutureFunctionPrefix;
		private readonly string workbookPath;
		private bool isUnknownAddInFunction;

		/// <summary>
		/// Held while EnsureTable builds the table and while the private GetFunction overload adds
		/// to it; the public lookups read the dictionaries without taking it.
		/// </summary>
		private static readonly object tableLock = new object();
		/// <summary>
		/// Keyed by number. It holds the add-in entry under 255 and, for every other number, the
		/// first function entered with it.
		/// </summary>
		private static Dictionary<int, Function> functionsByID;
		/// <summary>
		/// Keyed by name length, so a name lookup scans only names of its own length. It is
		/// assigned last in EnsureTable, and a non-null value means the table is built.
		/// </summary>
		private static Dictionary<int, List<Function>> functionsByNameLength;
		private static Function addInFunction;

		#endregion // Member Variables

		#region Properties

		/// <summary>
		/// The private GetFunction overload passes functionID &gt;= 10000 for this flag. The
		/// built-in rows and the add-in entry pass false.
		/// </summary>
		internal bool IsMacroFunction { get; private set; }

		/// <summary>
		/// The add-in function of the function table: a call of a function the formula names (BIFF8 writes
		/// every add-in and every function not in the table this way).
		/// </summary>
		internal static Function AddInFunction
		{
			get
			{
				// addInFunction is only set inside EnsureTable, so it must run before the field is
				// read.
				Function.EnsureTable();
				return Function.addInFunction;
			}
		}

		/// <summary>
		/// Each get repeats the name lookup through GetFunction(string); nothing is cached.
		/// ERROR.TYPE has a row (number 261), so the result isn't null.
		/// </summary>
		internal static Function ERROR_TYPE
		{
			get { return Function.GetFunction( "ERROR.TYPE" ); }
		}

		/// <summary>
		/// Same pattern as ERROR_TYPE; SUM is row number 4.
		/// </summary>
		internal static Function SUM
		{
			get { return Function.GetFunction( "SUM" ); }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Gets the built-in function of the name (without regard to case, with or without the _xlfn. prefix);
		/// null when there is none.
		/// </summary>
		internal static Function GetFunction( string name )
		{
			// A null name returns before the table is touched, so EnsureTable doesn't run for it.
			if ( name == null )
				return null;

			const string FuturePrefix = "_xlfn.";
			// The prefix comparison ignores case: "_XLFN.ifna" becomes "ifna". Only one prefix is
			// removed, and a name without the prefix passes unchanged.
			if ( name.StartsWith( FuturePrefix, StringComparison.OrdinalIgnoreCase ) )
				name = name.Substring( FuturePrefix.Length );

			Function.EnsureTable();

			List<Function> functions;
			// When no function has this length, the lookup ends here without comparing any names;
			// for example, a 40-character name finds no entry among the rows here.
			if ( Function.functionsByNameLength.TryGetValue( name.Length, out functions ) == false )
				return null;

			string upperName = name.ToUpper( CultureInfo.InvariantCulture );
			// For "sum", the list holds every three-letter name, such as ABS, INT and MOD, and the
			// first equal nameUpper is returned.
			foreach ( Function function in functions )
			{
				if ( function.nameUpper == upperName )
					return function;
			}

			return null;
		}

		/// <summary>
		/// Gets the function of the number in the BIFF function table; null when there is none.
		/// </summary>
		internal static Function GetFunction( int functionID )
		{
			Function.EnsureTable();

			Function function;
			// 255 gives the add-in entry, and -1 and -3 give the first function entered with each.
			if ( Function.functionsByID.TryGetValue( functionID, out function ) )
				return function;

			return null;
		}

		// Gets the function of the name and number, made and entered in the table the first time it is asked for.
		private static Function GetFunction( string name, int functionID, byte minParameters, int maxParameters, bool isVolatile,
			int tuplesStart, int tuplesDegree, int[] forcedReferenceIndices, TokenClass returnClass, params TokenClass[] paramClasses )
		{
			// Makes sure the dictionaries exist before they are read and written under the lock
			// below.
			Function.EnsureTable();

			lock ( Function.tableLock )
			{
				// The lookup and the add happen under one lock, so two callers with the same name
				// share one instance. An existing function is returned as it is, even if the
				// number or argument data passed here differ from its own.
				Function function = Function.GetFunction( name );
				if ( function != null )
					return function;

				// Numbers of 10000 and above mark the command functions of macro sheets.
				function = new Function( name, functionID, minParameters, maxParameters, isVolatile, functionID >= MacroFunctionIDOffset,
					tuplesStart, tuplesDegree, forcedReferenceIndices, returnClass, paramClasses );
				// Goes into the shared dictionaries. AddToTable leaves the by-number map alone
				// when the number is taken or is 255.
				Function.AddToTable( function, Function.functionsByID, Function.functionsByNameLength );
				return function;
			}
		}

		private static void AddToTable( Function function, Dictionary<int, Function> byID, Dictionary<int, List<Function>> byNameLength )
		{
			// The first entry wins: a repeated number keeps the earlier function, which is why the
			// many rows numbered -1 leave only IFERROR under that number. 255 stays reserved for
			// the add-in entry that EnsureTable enters itself.
			if ( function.functionID != AddInFunctionID && byID.ContainsKey( function.functionID ) == false )
				byID.Add( function.functionID, function );

			// The name map receives every function passed here, even those left out of the
			// by-number map, so each can still be found by name.
			Function.AddFunctionToMap( function, byNameLength );
		}

		private static void EnsureTable()
		{
			// A cheap check without the lock for the common case where the table already exists.
			if ( Function.functionsByNameLength != null )
				return;

			lock ( Function.tableLock )
			{
				// Checked again under the lock, so a thread that waited here while another built
				// the table returns instead of building it twice.
				if ( Function.functionsByNameLength != null )
					return;

				// Filled as locals and assigned to the static fields only after every row is in.
				Dictionary<int, Function> byID = new Dictionary<int, Function>();
				Dictionary<int, List<Function>> byNameLength = new Dictionary<int, List<Function>>();

				// The add-in entry: number 255, one or more arguments, no fixed maximum, and
				// reference class for its result and arguments.
				Function addIn = new Function( string.Empty, AddInFunctionID, 1, -1, false, false, 0, 1, null, R, R );
				// Entered by number directly rather than through AddToTable, which skips 255. It
				// never goes into the name map, so GetFunction(string) doesn't return it.
				byID.Add( AddInFunctionID, addIn );

				// Rows are entered in the order CreateBuiltInFunctions yields them, and that order
				// decides which function keeps a shared number.
				foreach ( Function function in Function.CreateBuiltInFunctions() )
					Function.AddToTable( function, byID, byNameLength );

				Function.addInFunction = addIn;
				Function.functionsByID = byID;
				// Assigned last because the unlocked check in EnsureTable tests this field.
				// Setting it before functionsByID would let another thread skip the build and find
				// functionsByID still null.
				Function.functionsByNameLength = byNameLength;
			}
		}

		// A function of the table: fixed arguments when min equals max, any number (up to the format's limit)
		// when max is -1.
		private static Function F( string name, int id, byte min, int max, TokenClass returnClass, params TokenClass[] paramClasses )
		{
			// A plain row: not volatile, not a macro function, no argument groups (start 0, degree
			// 1) and no forced reference indices.
			return new Function( name, id, min, max, false, false, 0, 1, null, returnClass, paramClasses );
		}

		// A volatile function: it is calculated again on every calculation.
		private static Function FVolatile( string name, int id, byte min, int max, TokenClass returnClass, params TokenClass[] paramClasses )
		{
			// Same as F except for the volatile flag. It is used for RAND, NOW, OFFSET, CELL,
			// INDIRECT, TODAY, INFO and RANDBETWEEN.
			return new Function( name, id, min, max, true, false, 0, 1, null, returnClass, paramClasses );
		}

		// A function whose last arguments come in groups of the degree (e.g. the range and criteria pairs of SUMIFS).
		private static Function FTuples( string name, int id, byte min, int degree, TokenClass returnClass, params TokenClass[] paramClasses )
		{
			// SUMIFS passes R, R, V after its result class V, so its tuplesStart is 3, with degree
			// 2 and no fixed maximum.
			return new Function( name, id, min, -1, false, false, paramClasses.Length, degree, null, returnClass, paramClasses );
		}

		/// <summary>
		/// Yielded lazily; EnsureTable walks it once under the lock, and each walk makes new
		/// instances.
		/// </summary>
		private static IEnumerable<Function> CreateBuiltInFunctions()
		{
			// MS-XLS Ftab.
			yield return F( "COUNT", 0, 0, -1, V, R );
			// Argument classes follow argument order: the condition is value class, the two
			// branches are reference class, and the result is reference class.
			yield return F( "IF", 1, 2, 3, R, V, R, R );
			yield return F( "ISNA", 2, 1, 1, V, V );
			yield return F( "ISERROR", 3, 1, 1, V, V );
			// A single reference class covers any number of arguments, starting from zero.
			yield return F( "SUM", 4, 0, -1, V, R );
			yield return F( "AVERAGE", 5, 1, -1, V, R );
			yield return F( "MIN", 6, 1, -1, V, R );
			yield return F( "MAX", 7, 1, -1, V, R );
			yield return F( "ROW", 8, 0, 1, V, R );
			yield return F( "COLUMN", 9, 0, 1, V, R );
			// Functions without arguments give only the result class.
			yield return F( "NA", 10, 0, 0, V );
			yield return F( "NPV", 11, 2, -1, V, V, R );
			yield return F( "STDEV", 12, 1, -1, V, R );
			yield return F( "DOLLAR", 13, 1, 2, V, V );
			yield return F( "FIXED", 14, 1, 3, V, V );
			yield return F( "SIN", 15, 1, 1, V, V );
			yield return F( "COS", 16, 1, 1, V, V );
			yield return F( "TAN", 17, 1, 1, V, V );
			yield return F( "ATAN", 18, 1, 1, V, V );
			yield return F( "PI", 19, 0, 0, V );
			yield return F( "SQRT", 20, 1, 1, V, V );
			yield return F( "EXP", 21, 1, 1, V, V );
			yield return F( "LN", 22, 1, 1, V, V );
			yield return F( "LOG10", 23, 1, 1, V, V );
			yield return F( "ABS", 24, 1, 1, V, V );
			yield return F( "INT", 25, 1, 1, V, V );
			yield return F( "SIGN", 26, 1, 1, V, V );
			yield return F( "ROUND", 27, 2, 2, V, V );
			yield return F( "LOOKUP", 28, 2, 3, V, V, R, R );
			// Two classes for up to four arguments: the first is reference class, the second value
			// class.
			yield return F( "INDEX", 29, 2, 4, R, R, V );
			yield return F( "REPT", 30, 2, 2, V, V );
			yield return F( "MID", 31, 3, 3, V, V );
			yield return F( "LEN", 32, 1, 1, V, V );
			yield return F( "VALUE", 33, 1, 1, V, V );
			yield return F( "TRUE", 34, 0, 0, V );
			yield return F( "FALSE", 35, 0, 0, V );
			yield return F( "AND", 36, 1, -1, V, R );
			yield return F( "OR", 37, 1, -1, V, R );
			yield return F( "NOT", 38, 1, 1, V, V );
			yield return F( "MOD", 39, 2, 2, V, V );
			yield return F( "DCOUNT", 40, 3, 3, V, R );
			yield return F( "DSUM", 41, 3, 3, V, R );
			yield return F( "DAVERAGE", 42, 3, 3, V, R );
			yield return F( "DMIN", 43, 3, 3, V, R );
			yield return F( "DMAX", 44, 3, 3, V, R );
			yield return F( "DSTDEV", 45, 3, 3, V, R );
			yield return F( "VAR", 46, 1, -1, V, R );
			yield return F( "DVAR", 47, 3, 3, V, R );
			yield return F( "TEXT", 48, 2, 2, V, V );
			// Array result class, with four argument classes, one for each possible argument.
			yield return F( "LINEST", 49, 1, 4, A, R, R, V, V );
			yield return F( "TREND", 50, 1, 4, A, R, R, R, V );
			yield return F( "LOGEST", 51, 1, 4, A, R, R, V, V );
			yield return F( "GROWTH", 52, 1, 4, A, R, R, R, V );
			// The numbers jump from 52 to 56, so GetFunction(53) finds no row here.
			yield return F( "PV", 56, 3, 5, V, V );
			yield return F( "FV", 57, 3, 5, V, V );
			yield return F( "NPER", 58, 3, 5, V, V );
			yield return F( "PMT", 59, 3, 5, V, V );
			yield return F( "RATE", 60, 3, 6, V, V );
			yield return F( "MIRR", 61, 3, 3, V, R, V );
			yield return F( "IRR", 62, 1, 2, V, R, V );
			yield return FVolatile( "RAND", 63, 0, 0, V );
			yield return F( "MATCH", 64, 2, 3, V, V, R, R );
			yield return F( "DATE", 65, 3, 3, V, V );
			yield return F( "TIME", 66, 3, 3, V, V );
			yield return F( "DAY", 67, 1, 1, V, V );
			yield return F( "MONTH", 68, 1, 1, V, V );
			yield return F( "YEAR", 69, 1, 1, V, V );
			yield return F( "WEEKDAY", 70, 1, 2, V, V );
			yield return F( "HOUR", 71, 1, 1, V, V );
			yield return F( "MINUTE", 72, 1, 1, V, V );
			yield return F( "SECOND", 73, 1, 1, V, V );
			yield return FVolatile( "NOW", 74, 0, 0, V );
			yield return F( "AREAS", 75, 1, 1, V, R );
			yield return F( "ROWS", 76, 1, 1, V, R );
			yield return F( "COLUMNS", 77, 1, 1, V, R );
			// Volatile, with a reference result class, like INDIRECT below.
			yield return FVolatile( "OFFSET", 78, 3, 5, R, R, V );
			yield return F( "SEARCH", 82, 2, 3, V, V );
			yield return F( "TRANSPOSE", 83, 1, 1, A, A );
			yield return F( "TYPE", 86, 1, 1, V, V );
			yield return F( "ATAN2", 97, 2, 2, V, V );
			yield return F( "ASIN", 98, 1, 1, V, V );
			yield return F( "ACOS", 99, 1, 1, V, V );
			// Takes two or more arguments with no fixed maximum: an index of value class, then
			// choices of reference class.
			yield return F( "CHOOSE", 100, 2, -1, R, V, R );
			yield return F( "HLOOKUP", 101, 3, 4, V, V, R, R, V );
			yield return F( "VLOOKUP", 102, 3, 4, V, V, R, R, V );
			yield return F( "ISREF", 105, 1, 1, V, R );
			yield return F( "LOG", 109, 1, 2, V, V );
			yield return F( "CHAR", 111, 1, 1, V, V );
			yield return F( "LOWER", 112, 1, 1, V, V );
			yield return F( "UPPER", 113, 1, 1, V, V );
			yield return F( "PROPER", 114, 1, 1, V, V );
			yield return F( "LEFT", 115, 1, 2, V, V );
			yield return F( "RIGHT", 116, 1, 2, V, V );
			yield return F( "EXACT", 117, 2, 2, V, V );
			yield return F( "TRIM", 118, 1, 1, V, V );
			yield return F( "REPLACE", 119, 4, 4, V, V );
			yield return F( "SUBSTITUTE", 120, 3, 4, V, V );
			yield return F( "CODE", 121, 1, 1, V, V );
			yield return F( "FIND", 124, 2, 3, V, V );
			yield return FVolatile( "CELL", 125, 1, 2, V, V, R );
			yield return F( "ISERR", 126, 1, 1, V, V );
			yield return F( "ISTEXT", 127, 1, 1, V, V );
			yield return F( "ISNUMBER", 128, 1, 1, V, V );
			yield return F( "ISBLANK", 129, 1, 1, V, V );
			yield return F( "T", 130, 1, 1, V, R );
			yield return F( "N", 131, 1, 1, V, R );
			yield return F( "DATEVALUE", 140, 1, 1, V, V );
			yield return F( "TIMEVALUE", 141, 1, 1, V, V );
			yield return F( "SLN", 142, 3, 3, V, V );
			yield return F( "SYD", 143, 4, 4, V, V );
			yield return F( "DDB", 144, 4, 5, V, V );
			yield return FVolatile( "INDIRECT", 148, 1, 2, R, V );
			yield return F( "CLEAN", 162, 1, 1, V, V );
			yield return F( "MDETERM", 163, 1, 1, V, A );
			yield return F( "MINVERSE", 164, 1, 1, A, A );
			yield return F( "MMULT", 165, 2, 2, A, A );
			yield return F( "IPMT", 167, 4, 6, V, V );
			yield return F( "PPMT", 168, 4, 6, V, V );
			yield return F( "COUNTA", 169, 0, -1, V, R );
			yield return F( "PRODUCT", 183, 0, -1, V, R );
			yield return F( "FACT", 184, 1, 1, V, V );
			yield return F( "DPRODUCT", 189, 3, 3, V, R );
			yield return F( "ISNONTEXT", 190, 1, 1, V, V );
			yield return F( "STDEVP", 193, 1, -1, V, R );
			yield return F( "VARP", 194, 1, -1, V, R );
			yield return F( "DSTDEVP", 195, 3, 3, V, R );
			yield return F( "DVARP", 196, 3, 3, V, R );
			yield return F( "TRUNC", 197, 1, 2, V, V );
			yield return F( "ISLOGICAL", 198, 1, 1, V, V );
			yield return F( "DCOUNTA", 199, 3, 3, V, R );
			yield return F( "ROUNDUP", 212, 2, 2, V, V );
			yield return F( "ROUNDDOWN", 213, 2, 2, V, V );
			yield return F( "RANK", 216, 2, 3, V, V, R, V );
			yield return F( "ADDRESS", 219, 2, 5, V, V );
			yield return F( "DAYS360", 220, 2, 3, V, V );
			yield return FVolatile( "TODAY", 221, 0, 0, V );
			yield return F( "VDB", 222, 5, 7, V, V );
			yield return F( "MEDIAN", 227, 1, -1, V, R );
			yield return F( "SUMPRODUCT", 228, 1, -1, V, A );
			yield return F( "SINH", 229, 1, 1, V, V );
			yield return F( "COSH", 230, 1, 1, V, V );
			yield return F( "TANH", 231, 1, 1, V, V );
			yield return F( "ASINH", 232, 1, 1, V, V );
			yield return F( "ACOSH", 233, 1, 1, V, V );
			yield return F( "ATANH", 234, 1, 1, V, V );
			yield return F( "DGET", 235, 3, 3, V, R );
			yield return FVolatile( "INFO", 244, 1, 1, V, V );
			yield return F( "DB", 247, 4, 5, V, V );
			yield return F( "FREQUENCY", 252, 2, 2, A, R );
			// Read back by the ERROR_TYPE property.
			yield return F( "ERROR.TYPE", 261, 1, 1, V, V );
			yield return F( "AVEDEV", 269, 1, -1, V, R );
			yield return F( "BETADIST", 270, 3, 5, V, V );
			yield return F( "GAMMALN", 271, 1, 1, V, V );
			yield return F( "BETAINV", 272, 3, 5, V, V );
			yield return F( "BINOMDIST", 273, 4, 4, V, V );
			yield return F( "CHIDIST", 274, 2, 2, V, V );
			yield return F( "CHIINV", 275, 2, 2, V, V );
			yield return F( "COMBIN", 276, 2, 2, V, V );
			yield return F( "CONFIDENCE", 277, 3, 3, V, V );
			yield return F( "CRITBINOM", 278, 3, 3, V, V );
			yield return F( "EVEN", 279, 1, 1, V, V );
			yield return F( "EXPONDIST", 280, 3, 3, V, V );
			yield return F( "FDIST", 281, 3, 3, V, V );
			yield return F( "FINV", 282, 3, 3, V, V );
			yield return F( "FISHER", 283, 1, 1, V, V );
			yield return F( "FISHERINV", 284, 1, 1, V, V );
			yield return F( "FLOOR", 285, 2, 2, V, V );
			yield return F( "GAMMADIST", 286, 4, 4, V, V );
			yield return F( "GAMMAINV", 287, 3, 3, V, V );
			yield return F( "CEILING", 288, 2, 2, V, V );
			yield return F( "HYPGEOMDIST", 289, 4, 4, V, V );
			yield return F( "LOGNORMDIST", 290, 3, 3, V, V );
			yield return F( "LOGINV", 291, 3, 3, V, V );
			yield return F( "NEGBINOMDIST", 292, 3, 3, V, V );
			yield return F( "NORMDIST", 293, 4, 4, V, V );
			yield return F( "NORMSDIST", 294, 1, 1, V, V );
			yield return F( "NORMINV", 295, 3, 3, V, V );
			yield return F( "NORMSINV", 296, 1, 1, V, V );
			yield return F( "STANDARDIZE", 297, 3, 3, V, V );
			yield return F( "ODD", 298, 1, 1, V, V );
			yield return F( "PERMUT", 299, 2, 2, V, V );
			yield return F( "POISSON", 300, 3, 3, V, V );
			yield return F( "TDIST", 301, 3, 3, V, V );
			yield return F( "WEIBULL", 302, 4, 4, V, V );
			yield return F( "SUMXMY2", 303, 2, 2, V, A );
			yield return F( "SUMX2MY2", 304, 2, 2, V, A );
			yield return F( "SUMX2PY2", 305, 2, 2, V, A );
			yield return F( "CHITEST", 306, 2, 2, V, A );
			yield return F( "CORREL", 307, 2, 2, V, A );
			yield return F( "COVAR", 308, 2, 2, V, A );
			yield return F( "FORECAST", 309, 3, 3, V, V, A, A );
			yield return F( "FTEST", 310, 2, 2, V, A );
			yield return F( "INTERCEPT", 311, 2, 2, V, A );
			yield return F( "PEARSON", 312, 2, 2, V, A );
			yield return F( "RSQ", 313, 2, 2, V, A );
			yield return F( "STEYX", 314, 2, 2, V, A );
			yield return F( "SLOPE", 315, 2, 2, V, A );
			yield return F( "TTEST", 316, 4, 4, V, A, A, V, V );
			yield return F( "PROB", 317, 3, 4, V, A, A, V, V );
			yield return F( "DEVSQ", 318, 1, -1, V, R );
			yield return F( "GEOMEAN", 319, 1, -1, V, R );
			yield return F( "HARMEAN", 320, 1, -1, V, R );
			yield return F( "SUMSQ", 321, 0, -1, V, R );
			yield return F( "KURT", 322, 1, -1, V, R );
			yield return F( "SKEW", 323, 1, -1, V, R );
			yield return F( "ZTEST", 324, 2, 3, V, R, V );
			yield return F( "LARGE", 325, 2, 2, V, R, V );
			yield return F( "SMALL", 326, 2, 2, V, R, V );
			yield return F( "QUARTILE", 327, 2, 2, V, R, V );
			yield return F( "PERCENTILE", 328, 2, 2, V, R, V );
			yield return F( "PERCENTRANK", 329, 2, 3, V, R, V );
			yield return F( "MODE", 330, 1, -1, V, A );
			yield return F( "TRIMMEAN", 331, 2, 2, V, R, V );
			yield return F( "TINV", 332, 2, 2, V, V );
			// Like COUNT, SUM, COUNTA, PRODUCT and SUMSQ, this open-ended function also accepts
			// zero arguments here.
			yield return F( "CONCATENATE", 336, 0, -1, V, V );
			yield return F( "POWER", 337, 2, 2, V, V );
			yield return F( "RADIANS", 342, 1, 1, V, V );
			yield return F( "DEGREES", 343, 1, 1, V, V );
			// A function number of value class, then any number of reference-class arguments.
			yield return F( "SUBTOTAL", 344, 2, -1, V, V, R );
			yield return F( "SUMIF", 345, 2, 3, V, R, V, R );
			yield return F( "COUNTIF", 346, 2, 2, V, R, V );
			yield return F( "COUNTBLANK", 347, 1, 1, V, R );
			yield return F( "ISPMT", 350, 4, 4, V, V );
			yield return F( "DATEDIF", 351, 3, 3, V, V );
			yield return F( "ROMAN", 354, 1, 2, V, V );
			// Three classes for an open-ended list: value, then reference, then value.
			yield return F( "GETPIVOTDATA", 358, 2, -1, V, V, R, V );
			yield return F( "HYPERLINK", 359, 1, 2, V, V );
			yield return F( "AVERAGEA", 361, 1, -1, V, R );
			yield return F( "MAXA", 362, 1, -1, V, R );
			yield return F( "MINA", 363, 1, -1, V, R );
			yield return F( "STDEVPA", 364, 1, -1, V, R );
			yield return F( "VARPA", 365, 1, -1, V, R );
			yield return F( "STDEVA", 366, 1, -1, V, R );
			yield return F( "VARA", 367, 1, -1, V, R );

			// Excel 2007: the functions of the analysis add-in and the new conditional functions.
			yield return F( "IFERROR", Excel2007FunctionID, 2, 2, V, V );
			// Every row from here shares -1, so IFERROR, entered just before, is the only one of
			// them held in the by-number map; the rest are found by name.
			yield return FTuples( "SUMIFS", Excel2007FunctionID, 3, 2, V, R, R, V );
			// Classes R, V give a tuplesStart of 2, with groups of two.
			yield return FTuples( "COUNTIFS", Excel2007FunctionID, 2, 2, V, R, V );
			yield return F( "AVERAGEIF", Excel2007FunctionID, 2, 3, V, R, V, R );
			yield return FTuples( "AVERAGEIFS", Excel2007FunctionID, 3, 2, V, R, R, V );
			yield return F( "EDATE", Excel2007FunctionID, 2, 2, V, V );
			yield return F( "EOMONTH", Excel2007FunctionID, 2, 2, V, V );
			yield return F( "NETWORKDAYS", Excel2007FunctionID, 2, 3, V, V, V, R );
			yield return F( "WORKDAY", Excel2007FunctionID, 2, 3, V, V, V, R );
			yield return F( "YEARFRAC", Excel2007FunctionID, 2, 3, V, V );
			yield return F( "WEEKNUM", Excel2007FunctionID, 1, 2, V, V );
			yield return F( "EFFECT", Excel2007FunctionID, 2, 2, V, V );
			yield return F( "NOMINAL", Excel2007FunctionID, 2, 2, V, V );
			yield return F( "INTRATE", Excel2007FunctionID, 4, 5, V, V );
			yield return F( "MROUND", Excel2007FunctionID, 2, 2, V, V );
			yield return F( "QUOTIENT", Excel2007FunctionID, 2, 2, V, V );
			// The only volatile row among the functions numbered -1.
			yield return FVolatile( "RANDBETWEEN", Excel2007FunctionID, 2, 2, V, V );
			yield return F( "GCD", Excel2007FunctionID, 1, -1, V, R );
			yield return F( "LCM", Excel2007FunctionID, 1, -1, V, R );
			yield return F( "FACTDOUBLE", Excel2007FunctionID, 1, 1, V, V );
			yield return F( "SQRTPI", Excel2007FunctionID, 1, 1, V, V );
			yield return F( "MULTINOMIAL", Excel2007FunctionID, 1, -1, V, R );
			// Four argument classes for exactly four arguments; the last is array class.
			yield return F( "SERIESSUM", Excel2007FunctionID, 4, 4, V, V, V, V, A );
			yield return F( "DELTA", Excel2007FunctionID, 1, 2, V, V );
			yield return F( "GESTEP", Excel2007FunctionID, 1, 2, V, V );
			yield return F( "CONVERT", Excel2007FunctionID, 3, 3, V, V );
			yield return F( "DOLLARDE", Excel2007FunctionID, 2, 2, V, V );
			yield return F( "DOLLARFR", Excel2007FunctionID, 2, 2, V, V );
			yield return F( "ERF", Excel2007FunctionID, 1, 2, V, V );
			yield return F( "ERFC", Excel2007FunctionID, 1, 1, V, V );
			yield return F( "BIN2DEC", Excel2007FunctionID, 1, 1, V, V );
			yield return F( "BIN2HEX", Excel2007FunctionID, 1, 2, V, V );
			yield return F( "BIN2OCT", Excel2007FunctionID, 1, 2, V, V );
			yield return F( "DEC2BIN", Excel2007FunctionID, 1, 2, V, V );
			yield return F( "DEC2HEX", Excel2007FunctionID, 1, 2, V, V );
			yield return F( "DEC2OCT", Excel2007FunctionID, 1, 2, V, V );
			yield return F( "HEX2BIN", Excel2007FunctionID, 1, 2, V, V );
			yield return F( "HEX2DEC", Excel2007FunctionID, 1, 1, V, V );
			yield return F( "HEX2OCT", Excel2007FunctionID, 1, 2, V, V );
			yield return F( "OCT2BIN", Excel2007FunctionID, 1, 2, V, V );
			yield return F( "OCT2DEC", Excel2007FunctionID, 1, 1, V, V );
			yield return F( "OCT2HEX", Excel2007FunctionID, 1, 2, V, V );
			yield return F( "COMPLEX", Excel2007FunctionID, 2, 3, V, V );
			yield return F( "IMABS", Excel2007FunctionID, 1, 1, V, V );
			yield return F( "IMAGINARY", Excel2007FunctionID, 1, 1, V, V );
			yield return F( "IMARGUMENT", Excel2007FunctionID, 1, 1, V, V );
			yield return F( "IMCONJUGATE", Excel2007FunctionID, 1, 1, V, V );
			yield return F( "IMCOS", Excel2007FunctionID, 1, 1, V, V );
			yield return F( "IMDIV", Excel2007FunctionID, 2, 2, V, V );
			yield return F( "IMEXP", Excel2007FunctionID, 1, 1, V, V );
			yield return F( "IMLN", Excel2007FunctionID, 1, 1, V, V );
			yield return F( "IMLOG10", Excel2007FunctionID, 1, 1, V, V );
			yield return F( "IMLOG2", Excel2007FunctionID, 1, 1, V, V );
			yield return F( "IMPOWER", Excel2007FunctionID, 2, 2, V, V );
			yield return F( "IMPRODUCT", Excel2007FunctionID, 1, -1, V, R );
			yield return F( "IMREAL", Excel2007FunctionID, 1, 1, V, V );
			yield return F( "IMSIN", Excel2007FunctionID, 1, 1, V, V );
			yield return F( "IMSQRT", Excel2007FunctionID, 1, 1, V, V );
			yield return F( "IMSUB", Excel2007FunctionID, 2, 2, V, V );
			yield return F( "IMSUM", Excel2007FunctionID, 1, -1, V, R );

			// Excel 2010 and later: written with the _xlfn. prefix.
			yield return F( "IFNA", FutureFunctionID, 2, 2, V, V );
			// Every row from here shares -3, so IFNA, entered just before, is the only one found
			// by number; XOR and the rest are found by name.
			yield return F( "XOR", FutureFunctionID, 1, -1, V, R );
			yield return F( "DAYS", FutureFunctionID, 2, 2, V, V );
			yield return F( "ARABIC", FutureFunctionID, 1, 1, V, V );
			yield return F( "DECIMAL", FutureFunctionID, 2, 2, V, V );
			yield return F( "BITAND", FutureFunctionID, 2, 2, V, V );
			yield return F( "BITOR", FutureFunctionID, 2, 2, V, V );
			yield return F( "BITXOR", FutureFunctionID, 2, 2, V, V );
			yield return F( "BITLSHIFT", FutureFunctionID, 2, 2, V, V );
			yield return F( "BITRSHIFT", FutureFunctionID, 2, 2, V, V );
			yield return F( "ACOT", FutureFunctionID, 1, 1, V, V );
			yield return F( "ACOTH", FutureFunctionID, 1, 1, V, V );
			yield return F( "COT", FutureFunctionID, 1, 1, V, V );
			yield return F( "COTH", FutureFunctionID, 1, 1, V, V );
			yield return F( "CSC", FutureFunctionID, 1, 1, V, V );
			yield return F( "CSCH", FutureFunctionID, 1, 1, V, V );
			yield return F( "SEC", FutureFunctionID, 1, 1, V, V );
			yield return F( "SECH", FutureFunctionID, 1, 1, V, V );
			// Dotted names are matched whole: ERF.PRECISE is looked up among the 11-character
			// names.
			yield return F( "ERF.PRECISE", FutureFunctionID, 1, 1, V, V );
			yield return F( "ERFC.PRECISE", FutureFunctionID, 1, 1, V, V );
			yield return F( "PDURATION", FutureFunctionID, 3, 3, V, V );
			yield return F( "RRI", FutureFunctionID, 3, 3, V, V );
			yield return F( "PERMUTATIONA", FutureFunctionID, 2, 2, V, V );
			yield return F( "COMBINA", FutureFunctionID, 2, 2, V, V );
			// SHEET and SHEETS accept zero or one reference-class argument.
			yield return F( "SHEET", FutureFunctionID, 0, 1, V, R );
			yield return F( "SHEETS", FutureFunctionID, 0, 1, V, R );
			yield return F( "ISFORMULA", FutureFunctionID, 1, 1, V, R );
			yield return F( "FORMULATEXT", FutureFunctionID, 1, 1, V, R );
			yield return F( "STDEV.S", FutureFunctionID, 1, -1, V, R );
			yield return F( "STDEV.P", FutureFunctionID, 1, -1, V, R );
			yield return F( "VAR.S", FutureFunctionID, 1, -1, V, R );
			yield return F( "VAR.P", FutureFunctionID, 1, -1, V, R );
			yield return F( "SKEW.P", FutureFunctionID, 1, -1, V, R );
			yield return F( "PERCENTILE.INC", FutureFunctionID, 2, 2, V, R, V );
			yield return F( "PERCENTILE.EXC", FutureFunctionID, 2, 2, V, R, V );
			yield return F( "PERCENTRANK.INC", FutureFunctionID, 2, 3, V, R, V );
			yield return F( "PERCENTRANK.EXC", FutureFunctionID, 2, 3, V, R, V );
			yield return F( "POISSON.DIST", FutureFunctionID, 3, 3, V, V );
			yield return F( "EXPON.DIST", FutureFunctionID, 3, 3, V, V );
			yield return F( "WEIBULL.DIST", FutureFunctionID, 4, 4, V, V );
			yield return F( "COVARIANCE.P", FutureFunctionID, 2, 2, V, A );
			yield return F( "COVARIANCE.S", FutureFunctionID, 2, 2, V, A );
			// MAXIFS and MINIFS use the same group layout as SUMIFS: tuplesStart 3, degree 2.
			yield return FTuples( "MAXIFS", FutureFunctionID, 3, 2, V, R, R, V );
			yield return FTuples( "MINIFS", FutureFunctionID, 3, 2, V, R, R, V );
		}

		#endregion // Methods
	}
}
