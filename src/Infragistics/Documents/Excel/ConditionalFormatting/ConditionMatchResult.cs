/*
 * Holds the outcome of testing one conditional-format condition against a cell: a match flag and
 * at most one payload, which is a color, data bar info or icon info. Every payload constructor
 * chains to the private constructor with true, so a result that carries a payload always counts as
 * a match.
 */
namespace Infragistics.Documents.Excel.ConditionalFormatting
{
	internal class ConditionMatchResult
	{		
		#region Member Variables

		internal readonly bool Matches;

		private WorkbookColorInfo _color;
		private CellDataBarInfo _databarInfo;
		private CellIconInfo _iconInfo;

		#endregion //Member Variables

		#region Constructor

		internal ConditionMatchResult(WorkbookColorInfo color)
			: this(true)
		{
			_color = color;
		}

		internal ConditionMatchResult(CellDataBarInfo databarInfo)
			: this(true)
		{
			_databarInfo = databarInfo;
		}

		internal ConditionMatchResult(CellIconInfo iconInfo)
			: this(true)
		{
			_iconInfo = iconInfo;
		}

		#endregion //Constructor

		#region Properties

		internal WorkbookColorInfo Color
		{
			get { return _color; }
		}

		internal CellDataBarInfo DatabarInfo
		{
			get { return _databarInfo; }
		}

		internal CellIconInfo IconInfo
		{
			get { return _iconInfo; }
		}

		#endregion //Properties

		#region Private Constructor

		private ConditionMatchResult(bool matches)
		{
			this.Matches = matches;
		}

		#endregion Private Constructor

		#region Static Members

		/// <summary>
		/// Shared instances that carry only the flag; callers that need a color, data bar or icon
		/// build a new result with a payload constructor.
		/// </summary>
		internal static readonly ConditionMatchResult Match = new ConditionMatchResult(true);
		internal static readonly ConditionMatchResult NoMatch = new ConditionMatchResult(false);

		#endregion Static Members
	}
}
