using System;
using System.Reflection;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.ConditionalFormatting;
using Xunit;

namespace JobManager.Tests.Documents
{
    /// <summary>
    /// The references of a formula follow the cells of a worksheet when cells are inserted, deleted or moved (the
    /// rule the worksheet's shift of cells, conditional formats, sparklines and charts rest on): a reference moves
    /// with its cells, an area grows or shrinks, a reference whose cells are deleted becomes #REF!. The shift and
    /// the formula members are internal; where the worksheet does not reach a rule, it is reached through reflection.
    /// </summary>
    public class FormulaShiftTests
    {
        private const int MaxRows = 1048576;
        private const int MaxColumns = 16384;

        private static readonly Assembly Documents = typeof(Workbook).Assembly;

        private static object CreateShift(Worksheet worksheet, CellShiftType type, int firstRow, int lastRow, int firstColumn, int lastColumn, int amount)
        {
            Type shiftType = Documents.GetType("Infragistics.Documents.Excel.CellShiftOperation", true);
            return Activator.CreateInstance(shiftType, worksheet, type, firstRow, lastRow, (short)firstColumn, (short)lastColumn, amount);
        }

        private static bool OnCellsShifted(Formula formula, Worksheet sheet, object shift)
        {
            Type referenceShiftType = Documents.GetType("Infragistics.Documents.Excel.ReferenceShiftType", true);
            MethodInfo method = typeof(Formula).GetMethod("OnCellsShifted", BindingFlags.Instance | BindingFlags.NonPublic);
            return (bool)method.Invoke(formula, new object[] { sheet, shift, Enum.ToObject(referenceShiftType, 0) });
        }

        private static Formula ParseInWorkbook(string text, Workbook workbook)
        {
            Formula formula = Formula.Parse(text, CellReferenceMode.A1);
            typeof(Formula).GetMethod("ReconnectReferences", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(Workbook) }, null)
                .Invoke(formula, new object[] { workbook });
            return formula;
        }

        [Fact]
        public void InsertedAndRemovedRowsMoveTheFormulasOfTheWorkbook()
        {
            Workbook workbook = new Workbook(WorkbookFormat.Excel2007);
            Worksheet sheet1 = workbook.Worksheets.Add("Sheet1");
            Worksheet sheet2 = workbook.Worksheets.Add("Sheet2");
            sheet1.Rows[0].Cells[1].Value = Formula.Parse("=A5+SUM(A2:A10)", CellReferenceMode.A1);
            sheet2.Rows[0].Cells[0].Value = ParseInWorkbook("=Sheet1!A5*2", workbook);

            sheet1.Rows.Insert(2, 2);
            Assert.Equal("=A7+SUM(A2:A12)", ((Formula)sheet1.Rows[0].Cells[1].Value).ToString(CellReferenceMode.A1));
            Assert.Equal("=Sheet1!A7*2", ((Formula)sheet2.Rows[0].Cells[0].Value).ToString(CellReferenceMode.A1));

            sheet1.Rows.Remove(6);
            Assert.Equal("=#REF!+SUM(A2:A11)", ((Formula)sheet1.Rows[0].Cells[1].Value).ToString(CellReferenceMode.A1));
            Assert.Equal("=Sheet1!#REF!*2", ((Formula)sheet2.Rows[0].Cells[0].Value).ToString(CellReferenceMode.A1));
        }

        [Fact]
        public void ConditionalFormatFormulaFollowsInsertedAndRemovedRows()
        {
            Workbook workbook = new Workbook(WorkbookFormat.Excel2007);
            Worksheet sheet = workbook.Worksheets.Add("Sheet1");
            FormulaConditionalFormat condition = sheet.ConditionalFormats.AddFormulaCondition("C1:C10", "=$A$20>5");

            sheet.Rows.Insert(0);
            Assert.Equal("=$A$21>5", condition.Formula.ToString(CellReferenceMode.A1));

            sheet.Rows.Remove(20);
            Assert.Equal("=#REF!>5", condition.Formula.ToString(CellReferenceMode.A1));
        }

        [Fact]
        public void FormulaAppliedToACellIsCalculatedAndGivesRefErrorWhenTheRowItReadsIsRemoved()
        {
            Workbook workbook = new Workbook(WorkbookFormat.Excel2007);
            Worksheet sheet = workbook.Worksheets.Add("Sheet1");
            sheet.Rows[1].Cells[0].Value = 21d;
            MethodInfo applyTo = typeof(Formula).GetMethod("ApplyTo", BindingFlags.Instance | BindingFlags.NonPublic, null,
                new[] { typeof(WorksheetRow), typeof(short), Documents.GetType("Infragistics.Documents.Excel.ApplyFormulaFlags", true) }, null);
            applyTo.Invoke(Formula.Parse("=A2*2", CellReferenceMode.A1), new object[] { sheet.Rows[0], (short)1, 0 });

            Func<object> calculated = () =>
            {
                workbook.Recalculate();
                object reference = typeof(WorksheetRow).GetMethod("GetCellCalcReference", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(sheet.Rows[0], new object[] { (short)1 });
                return ((Infragistics.Documents.Excel.CalcEngine.ExcelCalcValue)reference.GetType().GetProperty("Value").GetValue(reference)).Value;
            };
            Assert.Equal(42d, calculated());

            // The row of A2 removed: the formula reads #REF! and is calculated again to that error.
            sheet.Rows.Remove(1);
            Assert.Equal("=#REF!*2", ((Formula)sheet.Rows[0].Cells[1].Value).ToString(CellReferenceMode.A1));
            var error = Assert.IsType<Infragistics.Documents.Excel.CalcEngine.ExcelCalcErrorValue>(calculated());
            Assert.Equal(Infragistics.Documents.Excel.CalcEngine.ExcelCalcErrorCode.Reference, error.Code);
        }

        [Fact]
        public void ReferenceTextWithASheetOrANameGivesItsRegion()
        {
            Workbook workbook = new Workbook(WorkbookFormat.Excel2007);
            Worksheet sheet1 = workbook.Worksheets.Add("Sheet1");
            workbook.Worksheets.Add("Sheet2");
            workbook.NamedReferences.Add("Totals", "=Sheet1!$B$2:$C$4", workbook);

            WorksheetRegion region = sheet1.GetRegion("Sheet1!A1:A5");
            Assert.Equal(new[] { 0, 0, 4, 0 }, new[] { region.FirstRow, region.FirstColumn, region.LastRow, region.LastColumn });

            WorksheetRegion named = sheet1.GetRegion("Totals");
            Assert.Equal(new[] { 1, 1, 3, 2 }, new[] { named.FirstRow, named.FirstColumn, named.LastRow, named.LastColumn });

            // A region of another sheet is no region of this one; an undefined name gives none, without an error.
            Assert.Throws<ArgumentException>(() => sheet1.GetRegion("Sheet2!A1:A5"));
            Assert.Null(sheet1.GetRegion("NoSuchName"));
        }

        [Fact]
        public void CalculatedFormulaMovesWithItsCellWhenCellsAreInserted()
        {
            Workbook workbook = new Workbook(WorkbookFormat.Excel2007);
            Worksheet sheet = workbook.Worksheets.Add("Sheet1");
            sheet.Rows[0].Cells[0].Value = 21d;
            MethodInfo applyTo = typeof(Formula).GetMethod("ApplyTo", BindingFlags.Instance | BindingFlags.NonPublic, null,
                new[] { typeof(WorksheetRow), typeof(short), Documents.GetType("Infragistics.Documents.Excel.ApplyFormulaFlags", true) }, null);
            applyTo.Invoke(Formula.Parse("=A1*2", CellReferenceMode.A1), new object[] { sheet.Rows[2], (short)0, 0 });

            // A cell inserted at A2 shifting column A down: the formula goes from A3 to A4, whose cell now owns it.
            sheet.InsertCells("A2", false);
            workbook.Recalculate();
            MethodInfo getReference = typeof(WorksheetRow).GetMethod("GetCellCalcReference", BindingFlags.Instance | BindingFlags.NonPublic);
            object moved = getReference.Invoke(sheet.Rows[3], new object[] { (short)0 });
            object left = getReference.Invoke(sheet.Rows[2], new object[] { (short)0 });
            Assert.Equal(42d, ((Infragistics.Documents.Excel.CalcEngine.ExcelCalcValue)moved.GetType().GetProperty("Value").GetValue(moved)).Value);
            Assert.Null(left.GetType().GetProperty("Formula").GetValue(left));
        }

        [Fact]
        public void InsertedCellsAndRemovedColumnsMoveOnlyTheReferencesTheyShift()
        {
            Workbook workbook = new Workbook(WorkbookFormat.Excel2007);
            Worksheet sheet = workbook.Worksheets.Add("Sheet1");
            sheet.Rows[0].Cells[3].Value = Formula.Parse("=A5+B5+SUM(A1:B10)", CellReferenceMode.A1);
            sheet.Rows[19].Cells[0].Value = Formula.Parse("=SUM(A1:E1)+C1+D1", CellReferenceMode.A1);

            // A cell inserted at A5 shifting column A down: only column A moves; an area wider than the shifted cells stays.
            sheet.InsertCells("A5", false);
            Assert.Equal("=A6+B5+SUM(A1:B10)", ((Formula)sheet.Rows[0].Cells[3].Value).ToString(CellReferenceMode.A1));

            // Column C removed: the columns after it move left, a reference to it becomes #REF!, the area shrinks.
            sheet.Columns.Remove(2);
            Assert.Equal("=SUM(A1:D1)+#REF!+C1", ((Formula)sheet.Rows[20].Cells[0].Value).ToString(CellReferenceMode.A1));
        }

        [Fact]
        public void DataTableFollowsTheShiftAndLeavesWhenItsCellsAreDeleted()
        {
            Workbook workbook = new Workbook(WorkbookFormat.Excel2007);
            Worksheet sheet = workbook.Worksheets.Add("Sheet1");
            MethodInfo getCachedRegion = typeof(Worksheet).GetMethod("GetCachedRegion", BindingFlags.Instance | BindingFlags.NonPublic, null,
                new[] { typeof(int), typeof(int), typeof(int), typeof(int) }, null);
            WorksheetRegion cells = (WorksheetRegion)getCachedRegion.Invoke(sheet, new object[] { 1, 0, 3, 2 });
            WorksheetDataTable table = sheet.DataTables.Add(cells, sheet.Rows[0].Cells[4], null);

            // Two rows inserted at the top: the table (A2:C4) and its column input cell (E1) move down two rows.
            sheet.Rows.Insert(0, 2);
            Assert.Equal(new[] { 3, 0, 5, 2 }, new[] { table.CellsInTable.FirstRow, table.CellsInTable.FirstColumn, table.CellsInTable.LastRow, table.CellsInTable.LastColumn });
            Assert.Equal(new[] { 2, 4 }, new[] { table.ColumnInputCell.RowIndex, table.ColumnInputCell.ColumnIndex });

            // Rows 4 to 6 removed: the table's cells are gone and it leaves the worksheet's data tables.
            sheet.Rows.Remove(3, 3);
            Assert.Equal(0, sheet.DataTables.Count);
        }

        [Fact]
        public void OnlyReferencesToTheShiftedSheetMove()
        {
            Workbook workbook = new Workbook(WorkbookFormat.Excel2007);
            Worksheet sheet1 = workbook.Worksheets.Add("Sheet1");
            Worksheet sheet2 = workbook.Worksheets.Add("Sheet2");

            // A row inserted before row 3 of Sheet1 moves A5 of the formula's own sheet, not Sheet2!A5.
            Formula formula = ParseInWorkbook("=Sheet2!A5+A5", workbook);
            Assert.True(OnCellsShifted(formula, sheet1, CreateShift(sheet1, CellShiftType.VerticalShift, 2, MaxRows - 2, 0, MaxColumns - 1, 1)));
            Assert.Equal("=Sheet2!A5+A6", formula.ToString(CellReferenceMode.A1));

            // The same on Sheet2 moves the 3D reference only.
            Assert.True(OnCellsShifted(formula, sheet1, CreateShift(sheet2, CellShiftType.VerticalShift, 2, MaxRows - 2, 0, MaxColumns - 1, 1)));
            Assert.Equal("=Sheet2!A6+A6", formula.ToString(CellReferenceMode.A1));

            // A shift below every reference changes nothing and says so (the callers record an undo step only on a change).
            Assert.False(OnCellsShifted(formula, sheet1, CreateShift(sheet1, CellShiftType.VerticalShift, 100, MaxRows - 2, 0, MaxColumns - 1, 1)));
            Assert.Equal("=Sheet2!A6+A6", formula.ToString(CellReferenceMode.A1));

            // The shift of cells converts the shared formulas that refer to the shifted cells: the sheet decides.
            MethodInfo isReferencing = typeof(Formula).GetMethod("IsReferencingAnythingInRegion", BindingFlags.Instance | BindingFlags.NonPublic);
            Type regionAddressType = Documents.GetType("Infragistics.Documents.Excel.WorksheetRegionAddress", true);
            object rowsFrom6 = Activator.CreateInstance(regionAddressType, 5, MaxRows - 1, (short)0, (short)(MaxColumns - 1));
            object rowsFrom7 = Activator.CreateInstance(regionAddressType, 6, MaxRows - 1, (short)0, (short)(MaxColumns - 1));
            Formula onSheet2 = ParseInWorkbook("=Sheet2!A6", workbook);
            Assert.True((bool)isReferencing.Invoke(onSheet2, new object[] { workbook, sheet2, rowsFrom6 }));
            Assert.False((bool)isReferencing.Invoke(onSheet2, new object[] { workbook, sheet1, rowsFrom6 }));
            Assert.False((bool)isReferencing.Invoke(onSheet2, new object[] { workbook, sheet2, rowsFrom7 }));
        }
    }
}
