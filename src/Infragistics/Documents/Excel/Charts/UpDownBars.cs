using System;

namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// Represents the up and down bars in a line chart that displays a series of lines.
	/// </summary>
	public class UpDownBars : ChartObject
	{
		#region Constants

		private const int GapWidthID = 0;
		/// <summary>
		/// Sizes the change-info array; new IDs must stay below it.
		/// </summary>
		private const int NextID = GapWidthID + 1;

		/// <summary>
		/// GapWidth starts at 150 for a new instance.
		/// </summary>
		internal const int DefaultGapWidth = 150;

		#endregion Constants

		#region Member Variables

		private UpDownBar _upBar;
		private UpDownBar _downBar;
		private int _gapWidth = DefaultGapWidth;

		/// <summary>
		/// Shared by all instances and indexed by the ID constants.
		/// </summary>
		private static readonly ChangeInfo[] _ChangeInfos = CreateChangeInfos();

		#endregion Member Variables

		#region Constructor

		/// <summary>
		/// Creates a new instance.
		/// </summary>
		public UpDownBars()
			: base( null )
		{
		}

		#endregion //Constructor

		#region Base Class Overrides

		#region GetChangeInfo

		internal override ChangeInfo GetChangeInfo( int index )
		{
			return _ChangeInfos[ index ];
		}

		#endregion //GetChangeInfo

		#endregion //Base Class Overrides

		#region Public Properties

		/// <summary>
		/// Returns the the down bar, as a drop-down, used inside a chart object.
        /// </summary>
        public UpDownBar DownBar
		{
			get
			{
				// Created lazily on first access, so the down bar and the up bar exist only once
				// read and each keeps this object as its owner.
				if ( _downBar == null )
					_downBar = new UpDownBar( this, UpDownBarType.Down );

				return _downBar;
			}
		}

		/// <summary>
		/// Returns or sets the distance between the periods of the up-and-down bars on a stock chart.
		/// </summary>
		public int GapWidth
		{
			get { return _gapWidth; }
			set
			{
				if ( value != _gapWidth )
				{
					// Runs only on a real change, so setting the current width records no undo
					// step.
					SetProperty( this, GapWidthID, ref _gapWidth, value );
				}
			}
		}

		/// <summary>
		/// Returns the the up bar, as a drop-down, used inside a chart object.
		/// </summary>
		public UpDownBar UpBar
		{
			get
			{
				if ( _upBar == null )
					_upBar = new UpDownBar( this, UpDownBarType.Up );

				return _upBar;
			}
		}

		#endregion //Public Properties

		#region Private/Internal Static Methods

		private static ChangeInfo CreateChangeInfo<TValue>(
			string name,
			ExcelChangeAction changeType,
			Func<UpDownBars, TValue> getter,
			Action<UpDownBars, TValue> setter,
			Action<UpDownBars, TValue> setterCore = null,
			bool isUndoable = true,
			WorksheetPermissions permissionsRequired = WorksheetPermissions.FormatCells)
		{
			return new ChangeInfo<UpDownBars, TValue>( name, changeType, getter, setter, setterCore, isUndoable, permissionsRequired );
		}

		private static ChangeInfo[] CreateChangeInfos()
		{
			ChangeInfo[] infos = new ChangeInfo[NextID];
			infos.PopulateArray( GapWidthID, CreateChangeInfo( "GapWidth",
				( ExcelChangeAction )UpDownBarActions.GapWidth,
				d => d.GapWidth,
				( d, v ) => d.GapWidth = v,
				null,
				true,
				WorksheetPermissions.FormatCells ) );
			return infos;
		}

		#endregion //Private/Internal Static Methods	
	}
}
