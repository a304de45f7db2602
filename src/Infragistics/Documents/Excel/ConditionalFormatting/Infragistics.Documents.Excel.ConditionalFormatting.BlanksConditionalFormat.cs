/*
 * Matches cells that are empty or hold only whitespace text. Through CanMatchOnBlanks and
 * TestsNumbers, the rule reports that it looks at blank cells and does not test numbers. Copies
 * are made by CreateInstance plus InitializeFrom, and this class adds no state of its own to copy.
 */
namespace Infragistics.Documents.Excel.ConditionalFormatting
{
    #region Imports directives
    using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
    using System.Collections.Generic;
    #endregion Imports directives 

    /// <summary>
	/// Represents a conditional formatting rule that checks against blank cells.
	/// </summary>
	public sealed class BlanksConditionalFormat : ConditionalFormatBase
	{
		#region Constructors

		private BlanksConditionalFormat()
		{
		}

		internal BlanksConditionalFormat( IList<WorksheetRegion> regions )
            : base( regions, FormatConditionType.Blanks )
		{
		}

		#endregion Constructors

		#region Properties

		#region Internal Properties

		#region CanMatchOnBlanks

		internal override bool CanMatchOnBlanks
		{
			get { return true; }
		}

		#endregion CanMatchOnBlanks

		#region TestsNumbers

		internal override bool TestsNumbers
		{
			get { return false; }
		}

		#endregion TestsNumbers

		#endregion Internal Properties

		#endregion Properties

		#region Methods

		#region Internal Methods

		#region CreateInstance

		internal override ConditionBase CreateInstance()
		{
			return new BlanksConditionalFormat();
		}
		#endregion CreateInstance

		#region InitializeFrom

		internal override void InitializeFrom( ConditionBase source, bool keepSourceFormatting )
		{
			base.InitializeFrom( source, keepSourceFormatting );
		}
		#endregion InitializeFrom

		#region MeetsCriteria

		internal override ConditionMatchResult MeetsCriteria( object cellValue, int rowIndex, int columnIndex, RefBase cellRef )
		{

            // A null cell value counts as blank.
            if ( null == cellValue )
				return ConditionMatchResult.Match; 
			
			string str = cellValue as string;
			// Strings that are empty or contain only whitespace also count as blank. Any other
			// value, including 0 or false, gives no match.
			if ( null != str && string.IsNullOrWhiteSpace( str ) )
				return ConditionMatchResult.Match;

			return ConditionMatchResult.NoMatch;
		}
		#endregion MeetsCriteria

		#endregion Internal Methods

		#endregion Methods
	}
}
