/*
 * A trendline label that adds two flags to ChartLabelBase: whether to show the equation and
 * whether to show R squared. Its property IDs continue the base numbering from 17. GetChangeInfo
 * sends lower indexes to the base class and maps 17 and 18 onto slots 0 and 1 of its own table,
 * which the static constructor builds once.
 */
using System;

namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// An object representing a the label for a <see cref="Trendline"/> object in a <see cref="Chart"/>.
	/// </summary>
	public class TrendlineLabel : ChartLabelBase
	{
		#region Constants

		/// <summary>
		/// Indexes below 17 go to the base class, so this start must sit above every ID the base
		/// uses.
		/// </summary>
		private const int DisplayEquationID = 17;
		private const int DisplayRSquaredID = DisplayEquationID + 1;

		/// <summary>
		/// Evaluates to 19, the first ID after this class's two.
		/// </summary>
		internal const int NextTrendlineLabelID = DisplayRSquaredID + 1;

		#endregion Constants

		#region Members

		private bool _displayEquation;
		private bool _displayRSquared;

		#endregion Members

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="TrendlineLabel"/> class.
		/// </summary>
		public TrendlineLabel()
			: base( null )
		{ }
		#endregion Constructor

		#region Public Methods and Properties

		#region DisplayEquation
		public bool DisplayEquation
		{
			get { return _displayEquation; }
			set
			{
				if ( value != _displayEquation )
					SetProperty( this, DisplayEquationID, ref _displayEquation, value, null );
			}
		}
		#endregion DisplayEquation
		#region DisplayRSquared
		public bool DisplayRSquared
		{
			get { return _displayRSquared; }
			set
			{
				if ( value != _displayRSquared )
					SetProperty( this, DisplayRSquaredID, ref _displayRSquared, value, null );
			}
		}
		#endregion DisplayRSquared
		#endregion Public Methods and Properties

		#region Private/Internal Methods

		#region GetChangeInfo

		/// <summary>
		/// For example, index 18 maps to _ChangeInfos[1], the DisplayRSquared entry, and index 5
		/// goes to the base. An index of 19 or more throws IndexOutOfRangeException.
		/// </summary>
		internal override ChangeInfo GetChangeInfo( int index )
		{
			if ( index < DisplayEquationID )
				return base.GetChangeInfo( index );

			return TrendlineLabel._ChangeInfos[ index - DisplayEquationID ];
		}

		#endregion GetChangeInfo

		#region CreateChangeInfo

		private static ChangeInfo CreateChangeInfo<TValue>(
			string name, ExcelChangeAction changeType,
			Func<TrendlineLabel, TValue> getter, Action<TrendlineLabel, TValue> setter, Action<TrendlineLabel, TValue> setterCore = null,
			bool isUndoable = true, WorksheetPermissions permissionsRequired = WorksheetPermissions.FormatCells )
		{
			return new ChangeInfo<TrendlineLabel, TValue>(
				name, changeType, getter, setter, setterCore, isUndoable, permissionsRequired );
		}

		#endregion CreateChangeInfo

		#region CreateChangeInfo

		/// <summary>
		/// The array length is 19 - 17 = 2. Each entry is placed at its ID minus 17.
		/// </summary>
		private static ChangeInfo[] CreateChangeInfos()
		{
			const int firstIndex = DisplayEquationID;
			var infos = new ChangeInfo[ NextTrendlineLabelID - firstIndex ];

			ChangeInfo.PopulateArray(
				infos,
				DisplayEquationID - firstIndex,
				CreateChangeInfo<bool>(
					"DisplayEquation",
					ExcelChangeAction.ChartModify,
					delegate( TrendlineLabel d ) { return d.DisplayEquation; },
					delegate( TrendlineLabel d, bool v ) { d.DisplayEquation = v; } ) );

			ChangeInfo.PopulateArray(
				infos,
				DisplayRSquaredID - firstIndex,
				CreateChangeInfo<bool>(
					"DisplayRSquared",
					ExcelChangeAction.ChartModify,
					delegate( TrendlineLabel d ) { return d.DisplayRSquared; },
					delegate( TrendlineLabel d, bool v ) { d.DisplayRSquared = v; } ) );

			return infos;
		}

		#endregion CreateChangeInfo
		#region _ChangeInfos

		private static readonly ChangeInfo[] _ChangeInfos;

		#endregion _ChangeInfos

		#region Static constructor

		/// <summary>
		/// Builds the readonly table once, before the type is first used.
		/// </summary>
		static TrendlineLabel()
		{
			_ChangeInfos = CreateChangeInfos();
		}

		#endregion Static constructor

		#endregion Private/Internal Methods

	}
}
