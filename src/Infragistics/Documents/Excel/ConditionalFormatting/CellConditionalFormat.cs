namespace Infragistics.Documents.Excel.ConditionalFormatting
{
	/// <summary>
	/// An object representing the cell format, data bar and icon calculated for a cell by conditional formatting.
	/// </summary>
    #region CellConditionalFormat
    public class CellConditionalFormat
	{
		#region Member Variables

		private WorksheetCellFormatData _format;
        private CellDataBarInfo _dataBarInfo;
		private CellIconInfo _iconInfo;
		private bool _hasConditionalFormatting;
        #endregion Member Variables

        #region Constructor
		/// <summary>
		/// Used only for the shared NoConditonalFormatting instance, whose format, data bar and
		/// icon are all null.
		/// </summary>
		private CellConditionalFormat()
		{
			_hasConditionalFormatting = false;
		}
		internal CellConditionalFormat(WorksheetCellFormatData format, 
            CellDataBarInfo dataBarInfo,
			CellIconInfo iconInfo)
        {
			// Any computed result counts as having conditional formatting, even if some of its
			// parts are null.
			_hasConditionalFormatting = true;
            _format = format;
            _dataBarInfo = dataBarInfo;
			_iconInfo = iconInfo;
        }

        #endregion Constructor

        #region Properties

        #region CellFormat

        /// <summary>
        /// Gets the formatting to apply to the cell.
        /// </summary>
        public IWorksheetCellFormat CellFormat
        {
            get
            {
                return _format;
            }
        }
        internal WorksheetCellFormatData CellFormatInternal { get { return this._format ; } }

		#endregion CellFormat

		#region DataBarInfo

		/// <summary>
		/// Gets the calculated Data Bar Info when the cell containing this conditional 
		/// format instance has a Data Bar.
		/// </summary>
		public CellDataBarInfo DataBarInfo
		{
			get
			{
				return _dataBarInfo;
			}
		}

		#endregion DataBarInfo

        #region IconInfo

		/// <summary>
		/// Gets the calculated icon info to display in the cell.
		/// </summary>
        public CellIconInfo IconInfo
		{
			get
			{
				return _iconInfo;
			}
		}
		#endregion IconInfo

        #region HasConditionFormatting

		/// <summary>
		/// Indicates whether the cell has conditional formatting
		/// </summary>
		public bool HasConditionFormatting
        {
			get
			{
				return _hasConditionalFormatting;
			}
		}

		#endregion HasConditionFormatting


		#region NoConditonalFormatting
		/// <summary>
		/// A shared static instance; it is a mutable field, so it must not be reassigned.
		/// </summary>
		internal static CellConditionalFormat NoConditonalFormatting = new CellConditionalFormat();
		#endregion
		#endregion Properties
	}
	#endregion CellConditionalFormat

}
