using Infragistics.Documents.Excel;

namespace Infragistics.Documents.Excel
{
    internal sealed class WorksheetMergedRegionOwnedCellFormatProxy : WorksheetCellFormatProxy
    {
        #region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		public WorksheetMergedRegionOwnedCellFormatProxy(GenericCachedCollectionEx<WorksheetCellFormatData> data, IWorksheetCellFormatProxyOwner owner)
            : base(data, owner ) 
        {
        }

        #endregion //Constructor

        #region Base class overrides

            #region ChangeInfos

        /// <summary>
        /// Built once and shared by every instance, so all merged-region formats report the same
        /// cell-format action and require the FormatCells permission.
        /// </summary>
        private static readonly ChangeInfo[] _ChangeInfos = WorksheetCellFormatProxy.CreateChangeInfos(ExcelChangeAction.CellFormat, WorksheetPermissions.FormatCells);

        /// <summary>
        /// Returns an array of <see cref="ChangeInfo"/> objects that decribe the actions that can be performed by this object.
        /// </summary>
        protected override ChangeInfo[] ChangeInfos
        {
            get
            {
                return _ChangeInfos;
            }
        }
            #endregion //ChangeInfos

            #region ChangeType

        /// <summary>
        /// Returns the ExcelChangeAction for the object.
        /// </summary>
        protected internal override ExcelChangeAction
            ChangeType
        {
            // Kept in line with the action used to build _ChangeInfos.
            get { return ExcelChangeAction.CellFormat; }
        }
            #endregion //ChangeType	
    
            #region Worksheet

        /// <summary>
        /// Returns the associated worksheet.
        /// </summary>
        protected internal override Worksheet
            Worksheet
        {
            get
            {
                // Owner is typed as the owner interface, so a cast is needed; "as" yields null
                // when this proxy belongs to something other than a merged region.
                WorksheetMergedCellsRegion mcr = (object)this.Owner as WorksheetMergedCellsRegion;
                // With no merged-region owner there is no worksheet, so null is returned rather
                // than throwing.
                return mcr != null ? mcr.Worksheet : null;
            }
        }
            #endregion //Worksheet

        #endregion // Base class overrides
    } // WorksheetMergedRegionOwnedCellFormatProxy
}
