/*
 * Checks how the worksheet moves content when cells, rows and columns are inserted, along with
 * conditional-format results and default row heights. Cell values, comments, sort keys and sort
 * and filter regions are checked after the moves. Two of the tests save the workbook into a
 * temporary folder, reload it, and assert on the loaded copy, so whatever they check has also
 * survived the file format. xUnit builds a new class instance for each test, so every test gets
 * its own folder from the constructor, and Dispose removes it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.ConditionalFormatting;
using Infragistics.Documents.Excel.Sorting;
using Xunit;

namespace JobManager.Tests.Documents
{
    /// <summary>
    /// The worksheet's own shift of cells (Worksheet and its row collection): cells inserted at a region
    /// address (with or without the sheet name) and a row inserted move the cells after them, and the workbook is saved
    /// with the cells where they moved; sort conditions, sort and filter regions and comments move with inserted
    /// columns and rows; rows without a height of their own follow the default row height.
    /// </summary>
    public class WorksheetTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits with no dashes, so each instance's folder name is
        /// unique and fits in a plain path.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "DocumentsTests_" + Guid.NewGuid().ToString("N"));

        public WorksheetTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            // The recursive delete also removes the workbooks the tests saved inside the folder.
            Directory.Delete(folder, true);
        }

        [Theory]
        [InlineData("A1:A2")]
        [InlineData("Parts!A1:A2")]
        public void InsertedCellsAndRowsMoveTheCellsAndAreSavedThere(string address)
        {
            string path = Path.Combine(folder, "parts.xlsx");
            Workbook workbook = new Workbook(WorkbookFormat.Excel2007);
            Worksheet parts = workbook.Worksheets.Add("Parts");
            parts.Rows[0].Cells[0].Value = "Name";
            parts.Rows[0].Cells[1].Value = "Count";
            parts.Rows[1].Cells[0].Value = "Bracket";
            parts.Rows[1].Cells[1].Value = 12d;

            // Passing true moves cells to the right. Name goes from A1 to B1, Count from B1 to C1,
            // Bracket from A2 to B2, and 12 from B2 to C2. The same happens whether or not the
            // address carries the sheet name.
            parts.InsertCells(address, true);
            // Row 1 moves down to row 2, so Bracket ends in B3 and 12 in C3. Row 1 is left empty,
            // which is why only rows 0 and 2 are expected after loading.
            parts.Rows.Insert(1);
            workbook.Save(path);

            Worksheet loaded = Workbook.Load(path).Worksheets["Parts"];
            Assert.Equal(new[] { 0, 2 }, loaded.Rows.Select(r => r.Index).ToArray());
            Assert.Equal(new object[] { "Name", "Count" }, loaded.Rows[0].Cells.Select(c => c.Value).ToArray());
            Assert.Equal(new[] { 1, 2 }, loaded.Rows[2].Cells.Select(c => c.ColumnIndex).ToArray());
            Assert.Equal(new object[] { "Bracket", 12d }, loaded.Rows[2].Cells.Select(c => c.Value).ToArray());
        }

        // The colour a conditional format gives a cell: its fill's background (the effective format is internal).
        private static Color? ConditionalFillColour(Worksheet sheet, int row, int column)
        {
            // A cell with no conditional format applied gives a null CellFormat, and the helper
            // returns null for it.
            IWorksheetCellFormat format = sheet.GetCellConditionalFormat(row, column).CellFormat;
            if (format == null)
                return null;

            // The non-public flag is needed because the effective format object exposes Fill only
            // internally. The value is then cast to CellFillPattern so its background colour can
            // be read.
            PropertyInfo fill = format.GetType().GetProperty("Fill", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return ((CellFillPattern)fill.GetValue(format)).BackgroundColorInfo.Color;
        }

        [Fact]
        public void ColourScaleAndDataBarFollowTheirThresholdsAndLengths()
        {
            Worksheet sheet = new Workbook(WorkbookFormat.Excel2007).Worksheets.Add("Parts");
            for (int row = 0; row < 3; row++)
            {
                // Column A holds 0, 50 and 100, and column B holds 0, 5 and 10.
                sheet.Rows[row].Cells[0].Value = row * 50d;
                sheet.Rows[row].Cells[1].Value = row * 5d;
            }

            // A two-colour scale from 10 to 90 percent of the range, with its default colours.
            ColorScaleConditionalFormat scale = sheet.ConditionalFormats.AddColorScaleCondition("A1:A3", ColorScaleType.TwoColor);
            scale.MinimumThreshold.SetValue(10, FormatConditionValueType.Percentage);
            scale.MaximumThreshold.SetValue(90, FormatConditionValueType.Percentage);

            // Over 0..100 the thresholds fall at 10 and 90. The value 0 is below the minimum, so
            // it takes the minimum colour, and 100 is above the maximum, so it takes the maximum
            // colour.
            Assert.Equal(Color.FromArgb(0xFF, 0x71, 0x28), ConditionalFillColour(sheet, 0, 0));
            Assert.Equal(Color.FromArgb(0xFF, 0xEF, 0x9C), ConditionalFillColour(sheet, 2, 0));

            // A data bar from 10 to 90 percent of the cell, its axis placed automatically: the lowest value gets the
            // shortest bar, the highest the longest.
            DataBarConditionalFormat bar = sheet.ConditionalFormats.AddDataBarCondition("B1:B3");
            bar.AxisPosition = DataBarAxisPosition.Automatic;
            bar.FillPercentMin = 10;
            bar.FillPercentMax = 90;

            // Bars run from 0.1 to 0.9 over the range 0..10, so the position is 0.1 + value/10 ×
            // 0.8. That gives 0.1, 0.5 and 0.9, compared to six decimal places.
            Assert.Equal(0.1, sheet.GetCellConditionalFormat(0, 1).DataBarInfo.BarPositionTo, 6);
            Assert.Equal(0.5, sheet.GetCellConditionalFormat(1, 1).DataBarInfo.BarPositionTo, 6);
            Assert.Equal(0.9, sheet.GetCellConditionalFormat(2, 1).DataBarInfo.BarPositionTo, 6);
        }

        [Fact]
        public void ACopiedDataBarAndItsSourceKeepTheirOwnMinAndMaxPoints()
        {
            Worksheet sheet = new Workbook(WorkbookFormat.Excel2007).Worksheets.Add("Parts");
            DataBarConditionalFormat bar = sheet.ConditionalFormats.AddDataBarCondition("B1:B3");
            bar.MinPoint.SetValue(10, FormatConditionValueType.Percentage);
            bar.MaxPoint.SetValue(90, FormatConditionValueType.Percentage);

            // Clone is non-public on ConditionBase, so it is called through reflection with the
            // target region C1:C3 and false as its second argument.
            DataBarConditionalFormat copy = (DataBarConditionalFormat)typeof(ConditionBase)
                .GetMethod("Clone", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(bar, new object[] { new[] { sheet.GetRegion("C1:C3") }, false });
            // After cloning, the copy's minimum and the source's maximum are changed. If the two
            // formats shared their point objects, each change would show up in the other.
            copy.MinPoint.SetValue(20, FormatConditionValueType.Percentage);
            bar.MaxPoint.SetValue(80, FormatConditionValueType.Percentage);

            Assert.Equal(new[] { 10d, 80d }, new[] { bar.MinPoint.Value, bar.MaxPoint.Value });
            Assert.Equal(new[] { 20d, 90d }, new[] { copy.MinPoint.Value, copy.MaxPoint.Value });
        }

        [Fact]
        public void AnAddressThatIsNoRegionIsRefused()
        {
            Worksheet parts = new Workbook(WorkbookFormat.Excel2007).Worksheets.Add("Parts");

            // The address has no end cell after the colon, so it names no region.
            Assert.Throws<ArgumentException>(() => parts.InsertCells("A1:", true));
        }

        [Fact]
        public void SortConditionsAndSortAndFilterRegionsMoveWithInsertedColumnsAndRows()
        {
            Worksheet parts = new Workbook(WorkbookFormat.Excel2007).Worksheets.Add("Parts");
            for (int row = 0; row < 6; row++)
                for (int column = 0; column < 4; column++)
                    parts.Rows[row].Cells[column].Value = row * 10d + column;
            parts.SortSettings.SetRegion("A1:D6");
            parts.SortSettings.SortConditions.Add(new RelativeIndex(1), new OrderedSortCondition(SortDirection.Ascending));
            parts.SortSettings.SortConditions.Add(new RelativeIndex(2), new OrderedSortCondition(SortDirection.Descending));
            parts.FilterSettings.SetRegion("A1:D6");

            // Inserting at column B widens A1:D6 to A1:E6 and moves sort keys 1 and 2 to 2 and 3.
            // The two row inserts at 0 then move the region down to A3:E8.
            parts.Columns.Insert(1);
            parts.Rows.Insert(0);
            parts.Rows.Insert(0);

            Assert.Equal(new[] { "2 Ascending", "3 Descending" },
                parts.SortSettings.SortConditions.Select(c => c.Key.Index + " " + ((OrderedSortCondition)c.Value).SortDirection).ToArray());
            Assert.Equal("A3:E8", parts.SortSettings.Region.ToString());
            Assert.Equal("A3:E8", parts.FilterSettings.Region.ToString());
        }

        [Fact]
        public void CommentsInConsecutiveRowsMoveWithAnInsertedRowAndAreSaved()
        {
            string path = Path.Combine(folder, "notes.xls");
            // This test uses the older binary format, so comments are checked through the .xls
            // writer and reader.
            Workbook workbook = new Workbook(WorkbookFormat.Excel97To2003);
            Worksheet parts = workbook.Worksheets.Add("Parts");
            for (int row = 4; row < 7; row++)
            {
                WorksheetCellComment comment = new WorksheetCellComment();
                comment.Text = new FormattedString("Note " + row);
                parts.Rows[row].Cells[0].Comment = comment;
            }

            // Row 0 is inserted, so the comments in rows 4 to 6 move to rows 5 to 7.
            parts.Rows.Insert(0);
            workbook.Save(path);

            Worksheet loaded = Workbook.Load(path).Worksheets["Parts"];
            Assert.Equal(new[] { "Note 4", "Note 5", "Note 6" },
                new[] { 5, 6, 7 }.Select(r => loaded.Rows[r].Cells[0].Comment?.Text.UnformattedString).ToArray());
        }

        [Fact]
        public void RowsWithoutAHeightOfTheirOwnFollowEachNewDefaultRowHeight()
        {
            Worksheet parts = new Workbook(WorkbookFormat.Excel2007).Worksheets.Add("Parts");
            parts.DefaultRowHeight = 400;
            // Giving row 0 a value creates the row, but its height is left unset.
            parts.Rows[0].Cells[0].Value = "Bracket";
            parts.Rows[1].Height = 600;

            parts.DefaultRowHeight = 500;
            parts.DefaultRowHeight = 300;

            // -1 means the row has no height of its own and follows the current default. Row 1
            // keeps its explicit 600 through both default changes.
            Assert.Equal(-1, parts.Rows[0].Height);
            Assert.Equal(600, parts.Rows[1].Height);
        }
    }
}
