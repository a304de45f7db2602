namespace Infragistics.Documents.Excel.ConditionalFormatting
{
	#region Using Directives


	#endregion Using Directives 

	/// <summary>
	/// Information about the icon set associated with a cell.
	/// </summary>
	public class CellIconInfo
	{
		#region Private Members

		private bool _showValue;
		private int _iconIndex;
		private FormatConditionIcon _icon;
		private FormatConditionIconSet _iconSet;

		#endregion Private Members 

		#region Constructor

		/// <summary>
		/// This is an immutable snapshot. IconIndex is stored as given and is not checked against
		/// IconSet.
		/// </summary>
		internal CellIconInfo(
			FormatConditionIconSet iconSet,
			FormatConditionIcon icon,
			int iconIndex, 
			bool showValue)
		{
			_iconSet = iconSet;
			_icon = icon;
			_iconIndex = iconIndex;
			_showValue = showValue;
		}

		#endregion Constructor

		#region Public Properties

		#region Icon

		/// <summary>
		/// Indicates the icon in the set that applies to this cell.
		/// </summary>
		public FormatConditionIcon Icon
		{
			get
			{
				return _icon;
			}
		}
		#endregion Icon

		#region IconIndex

		/// <summary>
		/// Indicates the index of the icon in the set that applies to this cell.
		/// </summary>
		public int IconIndex
		{
			get
			{
				return _iconIndex;
			}
		}
		#endregion IconIndex

		#region IconSet

		/// <summary>
		/// Indicates the icon set applicable to this cell.
		/// </summary>
		public FormatConditionIconSet IconSet
		{
			get
			{
				return _iconSet;
			}
		}
		#endregion IconSet

		#region ShowValue

		/// <summary>
		/// Indicates whether the value for this cell is to be displayed.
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
