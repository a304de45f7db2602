using System;

namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// Represents the back wall of a 3-D chart. This member applies only to 3-D charts.
	/// </summary>
	public class Wall : ChartObject
	{
		#region Constants

		/// <summary>
		/// IDs index _ChangeInfos; NextID must stay one past the highest of them.
		/// </summary>
		private const int BorderID = 0;
		private const int FillID = 1;
		private const int ThicknessID = 2;
		private const int NextID = 3;

		#endregion //Constants

		#region Private Members

		private ChartBorder _border;
		private ChartFillBase _fill;
		/// <summary>
		/// Thickness starts at 0; no range is enforced by the setter.
		/// </summary>
		private int _thickness;

		private static readonly ChangeInfo[] _ChangeInfos = CreateChangeInfos();
		#endregion //Private Members

		#region Constructor
		internal Wall( IChartObject owner, WallType wallType )
			: base( owner )
		{
			// Type can be set only here, so a wall never changes type after it is created.
			this.Type = wallType;
		}

		#region Base Class Overrides

		#region GetChangeInfo

		internal override ChangeInfo GetChangeInfo( int index )
		{
			return _ChangeInfos[index];
		}

		#endregion //GetChangeInfo

		#endregion //Base Class Overrides
		#endregion //Constructor

		#region Public Properties

		#region Border

		/// <summary>
		/// Returns or sets the border of the <see cref="Wall"/> in the chart.
		/// </summary>
		public ChartBorder Border
		{
			get { return this._border; }
			set
			{
				if ( value != this._border )
				{
					if ( null != value )
					{
						// The incoming border is checked against this wall's owner and attached
						// before the current one is released, so a rejected value leaves the wall
						// unchanged.
						VerifyOwner( value.Owner, this.Owner );
						value.Initialize( this );
					}

					if ( null != this._border )
						this._border.Initialize( null );

					this.SetProperty( this, BorderID, ref this._border, value );
				}
			}
		}

		#endregion //Border

		#region Fill

		/// <summary>
		/// Returns or sets the fill of the <see cref="Wall"/> in the chart.
		/// </summary>
		public ChartFillBase Fill
		{
			get { return this._fill; }
			set
			{
				if ( value != this._fill )
				{
					if ( null != value )
					{
						// Same ownership order as Border: validate and attach the new fill, then
						// detach the old.
						VerifyOwner( value.Owner, this.Owner );
						value.Initialize( this );
					}

					if ( null != this._fill )
						this._fill.Initialize( null );

					this.SetProperty( this, FillID, ref this._fill, value );
				}
			}
		}

		#endregion //Fill

		#region Thickness

		/// <summary>
		/// Returns or sets an integer value that represents the thickness of the <see cref="Wall"/> in the chart.
		/// </summary>
		public int Thickness
		{
			get { return this._thickness; }
			set
			{
				if ( value != this._thickness )
				{
					// Any integer, including negative values, is accepted; the equality check only
					// suppresses unchanged assignments.
					this.SetProperty( this, ThicknessID, ref this._thickness, value );
				}
			}
		}

		#endregion //Thickness

		#region Type

		/// <summary>
		/// Returns or sets the type of the <see cref="Wall"/> in the chart.
		/// </summary>
		public WallType Type { get; private set; }

		#endregion //Type

		#endregion //Public Properties

		#region Private/Internal Static Methods

		private static ChangeInfo CreateChangeInfo<TValue>(
			string name,
			ExcelChangeAction changeType,
			Func<Wall, TValue> getter,
			Action<Wall, TValue> setter,
			Action<Wall, TValue> setterCore = null,
			bool isUndoable = true,
			WorksheetPermissions permissionsRequired = WorksheetPermissions.FormatCells)
		{
			return new ChangeInfo<Wall, TValue>( name, changeType, getter, setter, setterCore, isUndoable, permissionsRequired );
		}

		private static ChangeInfo[] CreateChangeInfos()
		{
			// Each descriptor's setter goes back through the public property, so undoing a change
			// runs the same ownership checks as a direct assignment.
			ChangeInfo[] infos = new ChangeInfo[NextID];
			infos.PopulateArray( BorderID, CreateChangeInfo( "Border", ( ExcelChangeAction )WallActions.Border, d => d.Border, ( d, v ) => d.Border = v, null, true, WorksheetPermissions.FormatCells ) );
			infos.PopulateArray( FillID, CreateChangeInfo( "Fill", ( ExcelChangeAction )WallActions.Fill, d => d.Fill, ( d, v ) => d.Fill = v, null, true, WorksheetPermissions.FormatCells ) );
			infos.PopulateArray( ThicknessID, CreateChangeInfo( "Thickness", ( ExcelChangeAction )WallActions.Thickness, d => d.Thickness, ( d, v ) => d.Thickness = v, null, true, WorksheetPermissions.FormatCells ) );

			return infos;
		}

		#endregion //Private/Internal Static Methods
	}
}
