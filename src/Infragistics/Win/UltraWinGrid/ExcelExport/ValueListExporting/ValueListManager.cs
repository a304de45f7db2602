/*
 * Turns grid value lists into Excel list data validation rules. Each list's display texts are
 * written into one column of a hidden worksheet, and the rule's values formula points at that
 * column. One rule is built per value list and then reused. Lists take successive columns, and
 * reaching the workbook's column limit starts a new hidden sheet at column 0.
 */
using System.Collections.Generic;
using Infragistics.Documents.Excel;

namespace Infragistics.Win.UltraWinGrid.ExcelExport.ValueListExporting
{
    internal class ValueListManager
    {
        public const string HIDDEN_WORKSHEET_BASE_NAME = "ValueList_Helper";

        private Workbook workbook;
        private Dictionary<IValueList, ListDataValidationRule> listValidationRules;
        private Worksheet hiddenWorkSheet;
        private int lastUsedColumn = -1;

        internal ValueListManager(Workbook workbook)
        {
            this.workbook = workbook;
        }

        /// <summary>
        /// A null or empty value list gets no rule, and that result is not cached.
        /// </summary>
        public ListDataValidationRule GetListDataValidationRule(IValueList valueList)
        {
            if (valueList == null || valueList.ItemCount <= 0)
                return null;

            ListDataValidationRule listDataValidationRule;
            bool gotValue = this.ListValidationRules.TryGetValue(valueList, out listDataValidationRule);

            if (!gotValue)
            {
                listDataValidationRule = this.BuildListDataValidationRule(valueList);
                this.ListValidationRules[valueList] = listDataValidationRule;
            }

            return listDataValidationRule;
        }

        /// <summary>
        /// lastUsedColumn starts at -1, so the first list lands in column 0. Reaching
        /// MaxColumnCount resets it to 0 and drops the sheet, so HiddenWorkSheet adds a fresh one.
        /// </summary>
        private void BumpLastColumnUsed()
        {
            this.lastUsedColumn++;

            if (this.lastUsedColumn >= workbook.MaxColumnCount)
            {
                this.lastUsedColumn = 0;
                this.hiddenWorkSheet = null;
            }
        }

        /// <summary>
        /// Item i's text goes to row i of the claimed column, and the rule's formula covers rows 0
        /// to ItemCount - 1 of that column.
        /// </summary>
        private ListDataValidationRule BuildListDataValidationRule(IValueList valueList)
        {
            this.BumpLastColumnUsed();

            int columnIndex = this.lastUsedColumn;

            for (int i = 0; i < valueList.ItemCount; i++)
                this.HiddenWorkSheet.Rows[i].SetCellValue(columnIndex, valueList.GetText(i));

            ListDataValidationRule listDataValidationRule = new ListDataValidationRule();

            // Reads the field directly. The loop above has already created the sheet through the
            // HiddenWorkSheet property.
            WorksheetRegion worksheetRegion = new WorksheetRegion(this.hiddenWorkSheet, 0, columnIndex, valueList.ItemCount - 1, columnIndex);

            string range = worksheetRegion.ToString(workbook.CellReferenceMode, true);

            string values = string.Format("={0}", range);

            listDataValidationRule.SetValuesFormula(values, null);

            // Turns off the error message Excel shows for values outside the list.
            listDataValidationRule.ShowErrorMessageForInvalidValue = false;

            return listDataValidationRule;
        }

        /// <summary>
        /// Tries "ValueList_Helper", then "ValueList_Helper_1", "_2" and so on, and returns the
        /// first name not yet in the workbook.
        /// </summary>
        private string GetHiddenWorkSheetName()
        {
            string name = ValueListManager.HIDDEN_WORKSHEET_BASE_NAME;
            int num = 0;
            while (this.workbook.Worksheets.Exists(name))
            {
                num++;
                name = string.Format("{0}_{1}", ValueListManager.HIDDEN_WORKSHEET_BASE_NAME, num.ToString());
            }
            return name;
        }

        private Worksheet HiddenWorkSheet
        {
            get
            {
                if (this.hiddenWorkSheet == null)
                {
                    string name = this.GetHiddenWorkSheetName();
                    this.hiddenWorkSheet = workbook.Worksheets.Add(name);
                    this.hiddenWorkSheet.DisplayOptions.Visibility = WorksheetVisibility.Hidden;
                }
                return this.hiddenWorkSheet;
            }
        }

        private Dictionary<IValueList, ListDataValidationRule> ListValidationRules
        {
            get
            {
                if (this.listValidationRules == null)
                    this.listValidationRules = new Dictionary<IValueList, ListDataValidationRule>();
                return this.listValidationRules;
            }
        }
    }

}
