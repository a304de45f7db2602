using Infragistics.Documents;

namespace Infragistics.Documents.Excel
{
    /// <summary>
    /// A proxy to facilitate change tracking a <see cref="WorksheetCellFormatProxy"/>.
    /// </summary>
    internal sealed class WorksheetColumnOwnedFormatProxy : WorksheetCellFormatProxy
    {
        #region Constructor

        /// <summary>
        /// Creates an instance of <see cref="WorksheetColumnOwnedFormatProxy"/>
        /// </summary>
        /// <param name="collection">Data collection</param>
        /// <param name="column">Column that owns the data collection.</param>
        public WorksheetColumnOwnedFormatProxy(GenericCachedCollectionEx<WorksheetCellFormatData> collection, WorksheetColumn column)
            : base(column.Worksheet.GetColumnBlock(column.IndexInternal).CellFormat, collection, column)
        {
        }
        #endregion Constructor

        #region Base Overrides

        #region AfterSet

        /// <summary>
        /// Sets the element and copies it back to the column block.
        /// </summary>
        /// <param name="collection"></param>
        public override void AfterSet(GenericCachedCollection<WorksheetCellFormatData> collection)
        {
            base.AfterSet(collection);
            // Push the edited format into the block currently covering this column before the
            // column's after-change hook runs.
            this.GetColumnBlock().CellFormat = this.element;
            WorksheetColumnBlock columnBlock = ((WorksheetColumn)this.Owner).OnAfterColumnChange();
            // Re-read from the block the hook returns, so element always matches what is stored
            // there.
            this.element = columnBlock.CellFormat;

            ((WorksheetColumn)this.Owner).Worksheet.DirtyMeasuredRowHeight();
        }
        #endregion //AfterSet

        #region BeforeSet

        /// <summary>
        /// Called to make sure the actual place that stores the data has the data we want to change.
        /// Returns the WorksheetColumn's collection
        /// </summary>
        public override GenericCachedCollection<WorksheetCellFormatData> BeforeSet(bool willModifyElement)
        {
            // Fetch the block through the column's change hook first, and load its format into
            // element, so the base works on what the block holds now.
            WorksheetColumnBlock columnBlock = ((WorksheetColumn)this.Owner).OnBeforeColumnChange();
            this.element = columnBlock.CellFormat;
            GenericCachedCollection<WorksheetCellFormatData> collection = base.BeforeSet(willModifyElement);
            // The base call may replace element, so store it back in the block that will receive
            // the change.
            columnBlock.CellFormat = this.element;
            return collection;
        }
        #endregion //BeforeSet

        #region ChangeInfos

        /// <summary>
        /// Gets a collection of <see cref="ChangeInfo"/> instances
        /// </summary>
        protected override ChangeInfo[] ChangeInfos
        {
            get { return _ChangeInfos; }
        }
        #endregion //ChangeInfos

        #region ChangeType

        /// <summary>
        /// Returns the ChangeType we are tracking.
        /// </summary>
        protected internal override ExcelChangeAction ChangeType
        {
            get
            {
                return ExcelChangeAction.ColumnFormat;
            }
        }
        #endregion //ChangeType

        #region Element

        /// <summary>
        /// Returns the element stored inside.
        /// </summary>
        public override WorksheetCellFormatData Element
        {
            get
            {
                // Read from the block on every access rather than trusting the cached element,
                // since the block for this column index is looked up fresh each time.
                this.element = this.GetColumnBlock().CellFormat;
                return this.element;
            }
        }
        #endregion //Element

        #region Worksheet

        /// <summary>
        /// Worksheet that may be owned by the WorksheetColumn
        /// </summary>
        protected internal override Worksheet Worksheet
        {
            // Yields null when the owner is not a WorksheetColumn; the other members cast the
            // owner without this check.
            get { return this.Owner is WorksheetColumn ? ((WorksheetColumn)this.Owner).Worksheet : null; }
        }
        #endregion Worksheet
        #endregion Base Overrides

        #region Methods

        #region GetColumnBlock
        /// <summary>
        /// Returns the <see cref="WorksheetColumnBlock"/> that owns the data.
        /// </summary>
        private WorksheetColumnBlock GetColumnBlock()
        {
            WorksheetColumn column = (WorksheetColumn)this.Owner;
            return column.Worksheet.GetColumnBlock(column.IndexInternal);
        }
        #endregion //GetColumnBlock

        #endregion //Methods

        #region Statics
        /// <summary>
        /// Built once for the type: column format changes are checked against the FormatColumns
        /// permission.
        /// </summary>
        private static readonly ChangeInfo[] _ChangeInfos = WorksheetCellFormatProxy.CreateChangeInfos(
            ExcelChangeAction.ColumnFormat, WorksheetPermissions.FormatColumns);
        #endregion //Statics
        
    }
}
