using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.ConditionalFormatting
{
	/// <summary>
	/// Specifies criteria based on whether a cell is or is not blank.
	/// </summary>
	/// <remarks>
	/// <p class="body">Use this class to apply a conditional format to a cell or group of cells based on whether that cell or cells contain a blank or white space value.</p>
	/// <p class="body">To create an instance of this class to insert into a <see cref="ConditionalFormat"/> object add that is added to the <see cref="ConditionalFormatCollection"/>, call the <see cref="Worksheet.CreateBlanksConditionalFormat(IList{WorksheetRegion})"/> method of the worksheet. This will create a new instance using the out of the box default formatting for this type of conditional format.</p>
	/// <p class="note">This conditional format type is only available in Excel 2007 and later.</p>
	/// </remarks>
	/// <seealso cref="ErrorsConditionalFormat"/>
	/// <seealso cref="ConditionalFormat"/>
	/// <seealso cref="ConditionBase"/>
	/// <seealso cref="ConditionType"/>
	public sealed class NoBlanksConditionalFormat : ConditionalFormatBase
	{
		#region Constructors

		/// <summary>
		/// Parameterless constructor used by CreateInstance. It creates an empty instance that
		/// InitializeFrom then fills.
		/// </summary>
		private NoBlanksConditionalFormat()
		{
			
		}

		internal NoBlanksConditionalFormat(IList<WorksheetRegion> regions)
			: base(regions, FormatConditionType.NoBlanks)
		{ }
        #endregion

        #region Base Class Overrides

        /// <summary>
        /// Blank testing is type-based, so numbers need no special handling.
        /// </summary>
        internal override bool TestsNumbers { get { return false; } }

        internal override ConditionBase CreateInstance()
		{
			return new NoBlanksConditionalFormat();
		}

		/// <summary>
		/// Initializes this instance from the specified condition object
		/// </summary>
		/// <param name="source">Source conditional format object to initialize this instance from</param>
		/// <param name="keepSourceFormatting">If true, then the any formatting applied to
		/// cells within the source condition will not be overriden by the format settings of
		/// this rule (the formula will still be valid in the destination context; however the format
		/// will not be applied).</param>
		internal override void InitializeFrom(ConditionBase source, bool keepSourceFormatting)
		{
			// All state lives in the base class. There is nothing type-specific to copy.
			base.InitializeFrom(source, keepSourceFormatting);
		}

		/// <summary>
		/// Determines whether the cell is blank by testing if it contains only a white space string or is <c>null</c>.
		/// </summary>
		/// <param name="cellValue">The cell's value.</param>
		/// <param name="rowIndex">The cell's row index.</param>
		/// <param name="columnIndex">The cell's column index.</param>
		/// <param name="cellRef">The cell's reference in R1C1 style. (This is set to <c>null</c> if <see cref="ConditionBase.NeedsCellReference"/> is <c>false</c>)</param>
		/// <returns>Interpreted result of whether the <paramref name="cellValue" /> meets the criteria for this condition</returns>
		internal override ConditionMatchResult MeetsCriteria(object cellValue, int rowIndex, int columnIndex, Infragistics.Documents.Excel.FormulaUtilities.CalcEngine.RefBase cellRef)
		{
			// Null means an empty cell, so it never matches.
			if (cellValue == null)
			{
				return ConditionMatchResult.NoMatch;
			}

			string str = cellValue as string;
			if (str != null)
			{
				// Strings that are empty or contain only white space count as blank. Every other
				// string matches, even "0".
				if (String.IsNullOrWhiteSpace(str))
				{
					return ConditionMatchResult.NoMatch;
				}
			}
			
			// Numbers, booleans, errors and any other non-null, non-string value count as not
			// blank.
			return ConditionMatchResult.Match;
		}

        #endregion // Base Class Overrides
	}

	/// <summary>
	/// Specifies criteria based on whether a cell contains an error value.
	/// </summary>
	/// <example>
	/// <para class="note">The following example illustrates conditionally formatting cells that contain errors.</para>
	/// <code source="..\sdk\NetAdvantage\XLsUltimateQuickstart\CS\UserGuideExamples.cs" region="ConditionalFormattingNoErrors" lang="C#" />
	/// <code source="..\sdk\NetAdvantage\XLsUltimateQuickstart\VB\VBUserGuideExamples.vb" region="ConditionalFormattingNoErrors" lang="VB.NET" />
	/// </example>
	/// <remarks>
	/// <p class="body">Use this class to apply a conditional format to a cell or group of cells based on whether that cell or cells contain an error value.</p>
	/// <p class="body">To create an instance of this class to insert into a <see cref="ConditionalFormat"/> object that is added to the <see cref="ConditionalFormatCollection"/>, call the <see cref="Worksheet.CreateErrorsConditionalFormat(IList{WorksheetRegion})"/> method of the worksheet. This will create a new instance using the out of the box default formatting for this type of conditional format.</p>
	/// <p class="note">This conditional format type is only available in Excel 2007 and later.</p>
	/// </remarks>
	/// <seealso cref="NoBlanksConditionalFormat"/>
	/// <seealso cref="ConditionalFormat"/>
	/// <seealso cref="ConditionBase"/>
	/// <seealso cref="ConditionType"/>
	public sealed class NoErrorsConditionalFormat : ConditionalFormatBase
	{
		#region Constructors

		/// <summary>
		/// Parameterless constructor used by CreateInstance. It creates an empty instance that
		/// InitializeFrom then fills.
		/// </summary>
		private NoErrorsConditionalFormat()
		{
			
		}

		internal NoErrorsConditionalFormat(IList<WorksheetRegion> regions)
			: base(regions, FormatConditionType.NoErrors)
        {
        }
		#endregion

		#region Base Class Overrides

        /// <summary>
        /// The test is only whether the value is an error, so numeric handling is not needed.
        /// </summary>
        internal override bool TestsNumbers { get { return false; } }

        internal override ConditionBase CreateInstance()
		{
			return new NoErrorsConditionalFormat();
		}

		/// <summary>
		/// Initializes this instance from the specified condition object
		/// </summary>
		/// <param name="source">Source conditional format object to initialize this instance from</param>
		/// <param name="keepSourceFormatting">If true, then the any formatting applied to
		/// cells within the source condition will not be overriden by the format settings of
		/// this rule (the formula will still be valid in the destination context; however the format
		/// will not be applied).</param>
		internal override void InitializeFrom(ConditionBase source, bool keepSourceFormatting)
		{
			base.InitializeFrom(source, keepSourceFormatting);
		}

		/// <summary>
		/// Determines whether the cell's value is an error object.
		/// </summary>
		/// <param name="cellValue">The cell's value.</param>
		/// <param name="rowIndex">The cell's row index.</param>
		/// <param name="columnIndex">The cell's column index.</param>
		/// <param name="cellRef">The cell's reference in R1C1 style. (This is set to <c>null</c> if <see cref="ConditionBase.NeedsCellReference"/> is <c>false</c>)</param>
		/// <returns>Interpreted result of whether the <paramref name="cellValue" /> meets the criteria for this condition</returns>
		/// <remarks>Use this test to determine if a cell contains an error value.</remarks>
		internal override ConditionMatchResult MeetsCriteria(object cellValue, int rowIndex, int columnIndex, Infragistics.Documents.Excel.FormulaUtilities.CalcEngine.RefBase cellRef)
		{
			// The only condition that fails is that a value is an error type. 
			if (cellValue is ErrorValue)
			{
				// Only ErrorValue instances fail. A null or empty cell still matches this rule.
				return ConditionMatchResult.NoMatch;
			}

			return ConditionMatchResult.Match;
		} 
		#endregion
	}
}
