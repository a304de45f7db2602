/*
 * Decides whether a cell's numeric value lies above or below the mean of the rule's regions,
 * optionally moved by a whole number of standard deviations. The comparison threshold is computed
 * once from Utilities.CalculateAverage and Utilities.CalculateStandardDeviation over Regions and
 * stored in CachedValue, so later cells reuse it while that cache is not NaN. The two public
 * properties write through a static ChangeInfo table indexed by small integer IDs. Copies are made
 * by CreateInstance, which builds an empty instance, followed by InitializeFrom, which copies the
 * state into it.
 */
namespace Infragistics.Documents.Excel.ConditionalFormatting
{
    #region Imports directives
    using System;
    using System.Collections.Generic;

    using Infragistics.Documents.Excel;
    using Infragistics.Documents.Excel.Serialization;

    using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
    #endregion Imports directives 

	/// <summary>
	/// A static format with the given fill pattern, font, and 
	/// border formatting properties is applied when a value is above or below 
	/// the average value for the selected range of cells.
	/// </summary>
	public sealed class AverageConditionalFormat : ConditionalFormatBase
	{
		#region Constants

		/// <summary>
		/// Names under which the two properties are registered in the change-info table.
		/// </summary>
		internal const string AboveBelowPropertyName = "AboveBelow";
		internal const string NumericStandardDeviationPropertyName = "NumericStandardDeviation";

		#endregion Constants

		#region Constructors

		private AverageConditionalFormat()
		{
		}

		/// <summary>
		/// AboveAverage is the default mode, and NumericStandardDeviation starts at 0, so no
		/// deviation offset applies until it is set.
		/// </summary>
		internal AverageConditionalFormat( IList<WorksheetRegion> regions, FormatConditionAboveBelow aboveBelow = FormatConditionAboveBelow.AboveAverage )
            : base( regions, FormatConditionType.Average )
		{
			_aboveBelow = aboveBelow;
		}

		#endregion Constructors

		#region Constants

		#region ChangeInfos

		#region AboveBelowID
		/// <summary>
		/// Indices into _ChangeInfos. NextID is one past the last index and sizes the array, so a
		/// new property needs its own ID placed before NextID.
		/// </summary>
		private const int AboveBelowID = 0;
		#endregion AboveBelowID

		#region NumericStandardDeviationID
		private const int NumericStandardDeviationID = 1;
		#endregion NumericStandardDeviationID

		#region NextID
		private const int NextID = NumericStandardDeviationID + 1;
		#endregion NextID

		#region _ChangeInfos
		private static readonly ChangeInfo[] _ChangeInfos = CreateChangeInfos();
		#endregion _ChangeInfos

		#endregion ChangeInfos

		#endregion Constants

		#region Properties

		#region Public Properties

		#region AboveBelow

		/// <summary>
		/// Returns/sets a <see cref="FormatConditionAboveBelow"/> value that indicates above or below what is considered for formatting purposes.
		/// </summary>
		public FormatConditionAboveBelow AboveBelow
		{
			get
			{
				return _aboveBelow;
			}

            // Equal values are ignored. Any other write goes through the AboveBelow change-info
            // entry rather than straight to the field.
            set
            {
                if ( value != _aboveBelow )
                    _ChangeInfos[ AboveBelowID ].UpdateField( this, ref _aboveBelow, value );
            }
		}
		#endregion AboveBelow 

		#region NotificationType

		/// <summary>
		/// The rule is re-evaluated when any cell in its regions changes, because such a change can
		/// move the average.
		/// </summary>
		internal override FormatConditionNotificationType NotificationType
		{
			get
			{
				return FormatConditionNotificationType.WhenCellInRegionChanges;
			}
		}

        #endregion NotificationType
        #region NumericStandardDeviation

        /// <summary>
        /// Returns/sets a positive integer that indicates the standard deviation to base the formatting on.
        /// </summary>
        public int NumericStandardDeviation
        {
            get
            {
                return _numericStandardDeviation;
            }

            // A value of 0 makes MeetsCriteria skip the deviation offset, even in the
            // standard-deviation modes.
            set
            {
                if ( value != _numericStandardDeviation )
                    _ChangeInfos[ NumericStandardDeviationID ].UpdateField( this, ref _numericStandardDeviation, value );
            }
        }
        #endregion NumericStandardDeviation

        #endregion Public Properties

        #endregion Properties

        #region Methods

        #region Private Methods

        private static ChangeInfo CreateChangeInfo<TValue>( string name, Func<AverageConditionalFormat, TValue> getter, Action<AverageConditionalFormat, TValue> setter, Action<AverageConditionalFormat, TValue> setterCore = null, bool isUndoable = true, WorksheetPermissions permissionsRequired = WorksheetPermissions.FormatCells )
		{
			// Every entry is tagged with the ConditionalFormat change action. By default an entry
			// is undoable and needs FormatCells permission.
			return new ChangeInfo<AverageConditionalFormat, TValue>( name, ExcelChangeAction.ConditionalFormat, getter, setter, setterCore, isUndoable, permissionsRequired );
		}

		private static ChangeInfo[] CreateChangeInfos()
		{
			ChangeInfo[] infos = new ChangeInfo[ NextID ];

			// The setter lambdas call the public properties, so a stored change that is applied
			// passes through the same equality check as user code.
			ChangeInfo.PopulateArray( infos, AboveBelowID, CreateChangeInfo<FormatConditionAboveBelow>( AboveBelowPropertyName, d => d.AboveBelow, ( d, v ) => d.AboveBelow = v ) );
            ChangeInfo.PopulateArray( infos, NumericStandardDeviationID, CreateChangeInfo<int>( NumericStandardDeviationPropertyName, d => d.NumericStandardDeviation, ( d, v ) => d.NumericStandardDeviation = v ) );
            
            return infos;
		}

		#endregion Private Methods

		#region Internal Methods

		#region CreateInstance

		internal override ConditionBase CreateInstance()
		{
			return new AverageConditionalFormat();
		}
		#endregion CreateInstance

		#region InitializeFrom

		/// <summary>
		/// Copies the fields directly, bypassing the change-info path. The source must be an
		/// AverageConditionalFormat.
		/// </summary>
		internal override void InitializeFrom( ConditionBase source, bool keepSourceFormatting )
		{
			base.InitializeFrom( source, keepSourceFormatting );

			AverageConditionalFormat averageCF = source as AverageConditionalFormat;

			_aboveBelow = averageCF._aboveBelow;
            _numericStandardDeviation = averageCF._numericStandardDeviation;
		}
		#endregion InitializeFrom

		#region MeetsCriteria

		internal override ConditionMatchResult MeetsCriteria( object cellValue, int rowIndex, int columnIndex, RefBase cellRef )
		{
			// Any value that GetComparableCellValue turns into NaN never matches.
			double cellNumericValue = ConditionBase.GetComparableCellValue( this.Workbook, cellValue );
			if ( double.IsNaN( cellNumericValue ) )
				return ConditionMatchResult.NoMatch;

			double resolvedVal = CachedValue;
			// If it's NaN that means we don't have a cached value, so calculate it and cache it.
            if ( double.IsNaN( resolvedVal ) )
            {
				// Calculate average.
				double avg = Utilities.CalculateAverage( Workbook, Regions );
				
				// Worked example: with an average of 50, a standard deviation of 10,
				// NumericStandardDeviation of 2 and BelowStandardDeviation, the threshold is 50 +
				// 2 × -1 × 10 = 30, so only cells under 30 match. With AboveStandardDeviation the
				// threshold would be 70.
				int stdDevMultiplier = 0;
				FormatConditionAboveBelow ab = this.AboveBelow;
				if ( ab == FormatConditionAboveBelow.AboveStandardDeviation || ab == FormatConditionAboveBelow.BelowStandardDeviation )
                    stdDevMultiplier = NumericStandardDeviation ;

				if ( 0 != stdDevMultiplier )
				{
					// Calculate standard deviation.
					double stdDev = Utilities.CalculateStandardDeviation( Workbook, Regions );
					int direction = FormatConditionAboveBelow.BelowStandardDeviation == AboveBelow ? -1 : 1;
					avg = avg + stdDevMultiplier * direction * stdDev;
				}

				resolvedVal = avg;
				// The value is cached after the deviation shift, so it holds the final threshold
				// for the current mode and multiplier, not the raw average.
				CachedValue = avg;
			}

			// A threshold of negative infinity gives no match for any cell.
			if ( double.IsNegativeInfinity( resolvedVal ) )
				return ConditionMatchResult.NoMatch;

			bool isMatch;
			// Only the EqualAboveAverage and EqualBelowAverage modes include the threshold itself.
			// AboveAverage and AboveStandardDeviation fall through to the default strict
			// greater-than test.
			switch ( AboveBelow )
			{
				case FormatConditionAboveBelow.BelowAverage:
				case FormatConditionAboveBelow.BelowStandardDeviation:
					isMatch = cellNumericValue < resolvedVal;
					break;

				case FormatConditionAboveBelow.EqualAboveAverage:
					isMatch = cellNumericValue >= resolvedVal;
					break;

				case FormatConditionAboveBelow.EqualBelowAverage:
					isMatch = cellNumericValue <= resolvedVal;
					break;

				default:
					isMatch = cellNumericValue > resolvedVal;
					break;
			}

			if ( !isMatch )
				return ConditionMatchResult.NoMatch;

			return ConditionMatchResult.Match;
		}
		#endregion MeetsCriteria

		#endregion Internal Methods

		#endregion Methods

		#region Fields

		#region Private Fields

		private FormatConditionAboveBelow _aboveBelow;
        private int _numericStandardDeviation;

		#endregion Private Fields

		#endregion Fields
	}
}
