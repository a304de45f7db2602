using Infragistics.Documents.Excel;
using Xunit;

namespace JobManager.Tests.Documents
{
    /// <summary>
    /// The cell styles of a workbook: a change of the Normal style reaches the worksheets that show it, and a hyperlink
    /// gives its cells the workbook's Hyperlink style, made once from the style's preset.
    /// </summary>
    public class StyleTests
    {
        [Fact]
        public void NormalStyleThickBorderRaisesTheDefaultRowHeightOfEveryWorksheet()
        {
            Workbook workbook = new Workbook(WorkbookFormat.Excel2007);
            Worksheet first = workbook.Worksheets.Add("First");
            Worksheet second = workbook.Worksheets.Add("Second");
            int plainHeight = first.DefaultRowHeight;
            Assert.Equal(plainHeight, second.DefaultRowHeight);

            workbook.Styles.NormalStyle.StyleFormat.BottomBorderStyle = CellBorderLineStyle.Thick;

            Assert.True(first.DefaultRowHeight > plainHeight);
            Assert.Equal(first.DefaultRowHeight, second.DefaultRowHeight);

            workbook.Styles.NormalStyle.StyleFormat.BottomBorderStyle = CellBorderLineStyle.None;

            Assert.Equal(plainHeight, first.DefaultRowHeight);
        }

        [Fact]
        public void HyperlinksShareOneHyperlinkStyleAddedToTheWorkbook()
        {
            Workbook workbook = new Workbook(WorkbookFormat.Excel2007);
            Worksheet sheet = workbook.Worksheets.Add("Links");
            Assert.Null(workbook.Styles["Hyperlink"]);

            sheet.Hyperlinks.Add(new WorksheetHyperlink(sheet.Rows[0].Cells[0], "http://127.0.0.1/a"));
            sheet.Hyperlinks.Add(new WorksheetHyperlink(sheet.Rows[1].Cells[0], "http://127.0.0.1/b"));

            WorkbookStyle hyperlinkStyle = workbook.Styles["hyperlink"];
            Assert.NotNull(hyperlinkStyle);
            Assert.True(hyperlinkStyle.IsBuiltIn);
            Assert.Equal(2, workbook.Styles.Count);
        }
    }
}
