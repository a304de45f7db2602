namespace Infragistics.Documents.Excel
{
    /// <summary>
    /// A place to cache the info associated with the last active cell we've seen.
    /// </summary>
    internal class ActiveCellChangedInfo
    {
        private readonly Workbook _workbook;

        /// <summary>
        /// Initializes a new instance of <see cref="ActiveCellChangedInfo"/>.
        /// </summary>
        /// <param name="workbook">The associated workbook.</param>
        internal ActiveCellChangedInfo(Workbook workbook)
        {
            // The workbook must already have WindowOptions, since Update reads them at once.
            _workbook = workbook;
            this.Update();
        }

        internal void Update()
        {
            // Reads through SelectedSheet, so a hidden selection may first be moved to a visible
            // sheet.
            Worksheet worksheet = _workbook.WindowOptions.SelectedWorksheet;
            this.Worksheet = worksheet;

            if (null == worksheet)
            {
                // Without a selected worksheet, both indexes fall back to 0 instead of holding
                // their old values.
                this.RowIndex = this.ColumnIndex = 0;
                return;
            }

            // Only the active pane's selection is used; if it has none, the indexes fall back to
            // 0.
            WorksheetPaneSelection paneSel = worksheet.DisplayOptions.Selection.GetSelection(worksheet.DisplayOptions.ActivePane);
            this.RowIndex = null == paneSel ? 0 : paneSel.ActiveCell.RowIndex;
            this.ColumnIndex = null == paneSel ? 0 : paneSel.ActiveCell.ColumnIndex;
        }

        public Worksheet Worksheet { get; private set; }
        public int RowIndex { get; private set; }
        public int ColumnIndex { get; private set; }
    }
}
