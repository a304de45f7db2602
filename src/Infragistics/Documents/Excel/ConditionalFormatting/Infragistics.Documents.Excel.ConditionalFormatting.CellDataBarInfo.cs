namespace Infragistics.Documents.Excel.ConditionalFormatting
{
	#region Using Directives


	#endregion Using Directives 

	/// <summary>
	/// Information about the data bar associated with a cell.
	/// </summary>
	public class CellDataBarInfo
	{
		#region Private Members

		/// <summary>
		/// Positions are fractions of the cell width from 0 to 1, as described on the public
		/// properties.
		/// </summary>
		private double _axisPosition;
		private double _barPositionFrom;
		private double _barPositionTo;
		private bool _isNegative;
		private bool _showValue;
		private DataBarDirection _direction;
		private DataBarFillType _barFillType;

		private WorkbookColorInfo _axisColor;
		private WorkbookColorInfo _barColor;
		private WorkbookColorInfo _barBorder;

		#endregion Private Members 

		#region Constructor

		/// <summary>
		/// All values are fixed at construction; the class exposes getters only.
		/// </summary>
		internal CellDataBarInfo(
						double axisPosition,
						double barPositionFrom,
						double barPositionTo, 
						bool isNegative, 
						bool showValue, 
						DataBarDirection direction, 
						DataBarFillType barFillType,
						WorkbookColorInfo axisColor,
						WorkbookColorInfo barColor,
						WorkbookColorInfo barBorder)
		{
			_axisPosition = axisPosition;
			_barPositionFrom = barPositionFrom;
			_barPositionTo = barPositionTo;
			_isNegative = isNegative;
			_showValue = showValue;
			_direction = direction;
			_barFillType = barFillType;
			_axisColor = axisColor;
			_barColor = barColor;
			_barBorder = barBorder;
		}

		#endregion Constructor

		#region Public Properties

		#region AxisColor

		/// <summary>
		/// The axis color associated with the data bar.
		/// </summary>
		public WorkbookColorInfo AxisColor
		{
			get
			{
				return _axisColor;
			}
		}
		#endregion AxisColor

		#region AxisPosition

		/// <summary>
		/// The position of the data bar axis as a percentage 0-1.
		/// </summary>
		public double AxisPosition
		{
			get
			{
				return _axisPosition;
			}
		}
		#endregion AxisPosition

		#region BarBorder

		/// <summary>
		/// The border color associated with the data bar.
		/// </summary>
		public WorkbookColorInfo BarBorder
		{
			get
			{
				return _barBorder;
			}
		}
		#endregion BarBorder

		#region BarColor

		/// <summary>
		/// The color associated with the data bar.
		/// </summary>
		public WorkbookColorInfo BarColor
		{
			get
			{
				return _barColor;
			}
		}
		#endregion BarColor

		#region BarFillType

		/// <summary>
		/// Indicates whether the data bar fill is a solid fill or a gradient fill.
		/// </summary>
		public DataBarFillType BarFillType
		{
			get
			{
				return _barFillType; 
			}
		}
		#endregion BarFillType

		#region BarPositionFrom

		/// <summary>
		/// Indicates the start position of the data bar as a percentage 0-1.
		/// </summary>
		public double BarPositionFrom
		{
			get 
			{ 
				return _barPositionFrom; 
			}
		}
		#endregion BarPositionFrom

		#region BarPositionTo

		/// <summary>
		/// Indicates the end position of the data bar as a percentage 0-1.
		/// </summary>
		public double BarPositionTo
		{
			get 
			{ 
				return _barPositionTo; 
			}
		}
		#endregion BarPositionTo

		#region Direction

		/// <summary>
		/// Indicates the direction to start drawing the bars.
		/// </summary>
		public DataBarDirection Direction
		{
			get
			{
				return _direction; 
			}
		}
		#endregion Direction

		#region IsNegative

		/// <summary>
		/// Indicates whether the cell value is negative.
		/// </summary>
		public bool IsNegative
		{
			get
			{
				return _isNegative; 
			}
		}
		#endregion IsNegative

		#region ShowValue

		/// <summary>
		/// Indicates whether to show the cell value in addition to drawing the data bar.
		/// </summary>
		public bool ShowValue
		{
			get
			{
				return _showValue; 
			}
		}
		#endregion ShowValue

		#endregion Public Properties 
	}
}
