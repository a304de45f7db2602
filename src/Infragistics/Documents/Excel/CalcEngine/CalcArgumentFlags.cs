using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// What <see cref="CalcArgumentHelper"/> does with the values of function arguments: which values it skips, which it
	/// takes as zero, and what the function tells it of itself. The flags the helper reads (the Skip*, Ignore* and
	/// Treat* flags) are single bits; the others are the caller's names for sets of them (with a bit of their own
	/// where the name says more than the set).
	/// </summary>
	[Flags]
	internal enum CalcArgumentFlags
	{
		/// <summary>No flag: every value is taken as the helper takes it by default.</summary>
		Normal = 0,

		/// <summary>Cells of references with no value are skipped.</summary>
		SkipEmptyReferences = 0x1,

		/// <summary>Cells of references with no value are skipped (same flag as <see cref="SkipEmptyReferences"/>).</summary>
		SkipEmptyCells = SkipEmptyReferences,

		/// <summary>Cells of references with no value are skipped (same flag as <see cref="SkipEmptyReferences"/>).</summary>
		SkipEmptyCellRefs = SkipEmptyReferences,

		/// <summary>Cells that are hidden (in the hidden columns and/or rows asked for) are skipped.</summary>
		SkipHiddenCells = 0x2,

		/// <summary>Hidden columns are the hidden cells looked for.</summary>
		SkipHiddenColumns = 0x4,

		/// <summary>Hidden rows are the hidden cells looked for.</summary>
		SkipHiddenRows = 0x8,

		/// <summary>Cells holding a SUBTOTAL (or AGGREGATE) formula are skipped.</summary>
		SkipSubtotals = 0x10,

		/// <summary>Text in arrays is skipped.</summary>
		IgnoreArrayString = 0x20,

		/// <summary>Text in cells of references is skipped.</summary>
		IgnoreRefString = 0x40,

		/// <summary>Booleans that are not given directly (in references and arrays) are skipped.</summary>
		IgnoreRefBoolean = 0x80,

		/// <summary>Booleans in arrays are skipped.</summary>
		IgnoreArrayBoolean = 0x100,

		/// <summary>Text that is not given directly counts as zero.</summary>
		TreatIndirectStringsAsZero = 0x200,

		/// <summary>Error values are skipped.</summary>
		IgnoreErrors = 0x400,

		/// <summary>Error values count as zero.</summary>
		TreatErrorsAsZero = 0x800,

		/// <summary>Values that are not there (empty cells, missing arguments) count as zero.</summary>
		TreatNullAsZero = 0x1000,

		/// <summary>Date values are counted in the 1904 date system of the workbook.</summary>
		AdjustFor1904System = 0x2000,

		/// <summary>The function takes arrays of any shape.</summary>
		AnyArray = 0x4000,

		/// <summary>The function takes the values of references and arrays one by one.</summary>
		Enumerable = 0x8000,

		/// <summary>The function takes no negative numbers.</summary>
		Nonnegative = 0x10000,

		/// <summary>Empty values are left out.</summary>
		IgnoreNulls = 0x20000,

		/// <summary>Values that are not numbers (text and booleans) are left out where they are not given directly.</summary>
		IgnoreNonPrimitives = 0x40000 | IgnoreRefString | IgnoreArrayString | IgnoreRefBoolean | IgnoreArrayBoolean,

		/// <summary>Text in references and arrays is not read as a number; it is left out.</summary>
		SkipTextConversion = 0x80000 | IgnoreRefString | IgnoreArrayString,

		/// <summary>Text in references and arrays counts (the *A functions: as zero).</summary>
		TextObjects = 0x100000,

		/// <summary>Empty cells count.</summary>
		Blanks = 0x200000,

		/// <summary>References are counted as the values of their cells.</summary>
		IncludeReferences = 0x400000,

		/// <summary>Booleans are counted.</summary>
		IncludeBoolean = 0x800000,

		/// <summary>Numbers are counted.</summary>
		IncludeDouble = 0x1000000,

		/// <summary>Text is counted.</summary>
		IncludeString = 0x2000000,

		/// <summary>Error values are counted.</summary>
		IncludeErrorValues = 0x4000000,

		/// <summary>Every value that is no error is counted.</summary>
		IncludeAllNonErrorValues = IncludeBoolean | IncludeDouble | IncludeString,

		/// <summary>
		/// What the statistical functions do by default (STDEV, VAR, DEVSQ, ...): of references and arrays only the
		/// numbers count; empty cells, text and booleans in them are left out; values given directly are read as
		/// numbers.
		/// </summary>
		FunctionDefaults = 0x8000000 | SkipEmptyReferences | IgnoreRefString | IgnoreArrayString | IgnoreRefBoolean | IgnoreArrayBoolean,

		/// <summary>Only the numbers of references and arrays, taken one by one (SMALL, LARGE, PERCENTILE, ...).</summary>
		EnumerableNumericOnlyFlags = Enumerable | SkipEmptyReferences | IgnoreRefString | IgnoreArrayString | IgnoreRefBoolean | IgnoreArrayBoolean,
	}
}
