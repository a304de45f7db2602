using System;
using System.IO;
using System.Linq;
using Infragistics.Documents.Excel;
using Xunit;

namespace JobManager.Tests.Documents
{
    /// <summary>
    /// The worksheet's own shift of cells (Worksheet and its row collection): cells inserted at a region
    /// address (with or without the sheet name) and a row inserted move the cells after them, and the workbook is saved
    /// with the cells where they moved.
    /// </summary>
    public class WorksheetTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "DocumentsTests_" + Guid.NewGuid().ToString("N"));

        public WorksheetTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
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

            parts.InsertCells(address, true);
            parts.Rows.Insert(1);
            workbook.Save(path);

            Worksheet loaded = Workbook.Load(path).Worksheets["Parts"];
            Assert.Equal(new[] { 0, 2 }, loaded.Rows.Select(r => r.Index).ToArray());
            Assert.Equal(new object[] { "Name", "Count" }, loaded.Rows[0].Cells.Select(c => c.Value).ToArray());
            Assert.Equal(new[] { 1, 2 }, loaded.Rows[2].Cells.Select(c => c.ColumnIndex).ToArray());
            Assert.Equal(new object[] { "Bracket", 12d }, loaded.Rows[2].Cells.Select(c => c.Value).ToArray());
        }

        [Fact]
        public void AnAddressThatIsNoRegionIsRefused()
        {
            Worksheet parts = new Workbook(WorkbookFormat.Excel2007).Worksheets.Add("Parts");

            Assert.Throws<ArgumentException>(() => parts.InsertCells("A1:", true));
        }
    }
}
