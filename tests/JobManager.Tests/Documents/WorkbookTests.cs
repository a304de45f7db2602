using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Infragistics.Documents.Excel;
using Xunit;

namespace JobManager.Tests.Documents
{
    /// <summary>
    /// The spreadsheet jobs the command tools run: a workbook made, filled, saved to .xlsx and read back;
    /// an .xlsx written by LibreOffice Calc read; a file that is no workbook refused.
    /// </summary>
    public class WorkbookTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "DocumentsTests_" + Guid.NewGuid().ToString("N"));

        public WorkbookTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        private static string TestDataPath(string fileName, [CallerFilePath] string sourceFile = "")
        {
            return Path.Combine(Path.GetDirectoryName(sourceFile), fileName);
        }

        [Fact]
        public void SavedWorkbookLoadsWithItsSheetsAndValues()
        {
            string path = Path.Combine(folder, "durations.xlsx");
            Workbook workbook = new Workbook(WorkbookFormat.Excel2007);
            Worksheet durations = workbook.Worksheets.Add("Durations");
            durations.Rows[0].Cells[0].Value = "ID";
            durations.Rows[0].Cells[2].Value = "Load & <Update>";
            durations.Rows[1].Cells[0].Value = "4711/A";
            durations.Rows[1].Cells[1].Value = 3;
            durations.Rows[1].Cells[2].Value = Math.Round(12.3456, 3);
            durations.Rows[3].Cells[27].Value = true;
            durations.Rows[3].Cells[28].Value = false;
            Worksheet dates = workbook.Worksheets.Add("Dates");
            dates.Rows[0].Cells[0].Value = new DateTime(2024, 3, 15);
            dates.Rows[0].Cells[1].Value = new DateTime(1999, 12, 31, 18, 30, 0);
            dates.Rows[2].Cells[0].Value = "ID";
            workbook.Save(path);

            Workbook loaded = Workbook.Load(path);

            Assert.Equal(new[] { "Durations", "Dates" }, loaded.Worksheets.Select(w => w.Name).ToArray());
            Worksheet loadedDurations = loaded.Worksheets["durations"];
            Assert.Equal(new[] { 0, 1, 3 }, loadedDurations.Rows.Select(r => r.Index).ToArray());
            Assert.Equal("ID", loadedDurations.Rows[0].Cells[0].Value);
            Assert.Null(loadedDurations.Rows[0].Cells[1].Value);
            Assert.Equal("Load & <Update>", loadedDurations.Rows[0].Cells[2].GetText());
            Assert.Equal("4711/A", loadedDurations.Rows[1].Cells[0].Value);
            Assert.Equal(3d, loadedDurations.Rows[1].Cells[1].Value);
            Assert.Equal(12.346, loadedDurations.Rows[1].Cells[2].Value);
            Assert.Equal(new[] { 27, 28 }, loadedDurations.Rows[3].Cells.Select(c => c.ColumnIndex).ToArray());
            Assert.Equal(true, loadedDurations.Rows[3].Cells[27].Value);
            Assert.Equal("FALSE", loadedDurations.Rows[3].Cells[28].GetText());
            Worksheet loadedDates = loaded.Worksheets[1];
            Assert.Equal(new DateTime(2024, 3, 15), loadedDates.Rows[0].Cells[0].Value);
            Assert.Equal(new DateTime(1999, 12, 31, 18, 30, 0), loadedDates.Rows[0].Cells[1].Value);
            Assert.Equal("ID", loadedDates.Rows[2].Cells[0].Value);
        }

        [Fact]
        public void ValuesOfEveryTypeAndRichTextAreSavedAndLoadedBack()
        {
            string path = Path.Combine(folder, "values.xlsx");
            Workbook workbook = new Workbook(WorkbookFormat.Excel2007);
            WorksheetRow row = workbook.Worksheets.Add("Values").Rows[0];
            FormattedString rich = new FormattedString("Bold plain");
            rich.GetFont(0, 4).Bold = ExcelDefaultableBoolean.True;
            row.Cells[0].Value = "text";
            row.Cells[1].Value = -2.75;
            row.Cells[2].Value = false;
            row.Cells[3].Value = new DateTime(2024, 3, 15, 8, 30, 0);
            row.Cells[4].Value = ErrorValue.ArgumentOrFunctionNotAvailable;
            row.Cells[5].Value = rich;
            row.Cells[6].Value = "text";
            workbook.Save(path);

            WorksheetRow loaded = Workbook.Load(path).Worksheets[0].Rows[0];

            Assert.Equal("text", loaded.Cells[0].Value);
            Assert.Equal(-2.75, loaded.Cells[1].Value);
            Assert.Equal(false, loaded.Cells[2].Value);
            Assert.Equal(new DateTime(2024, 3, 15, 8, 30, 0), loaded.Cells[3].Value);
            Assert.Same(ErrorValue.ArgumentOrFunctionNotAvailable, loaded.Cells[4].Value);
            FormattedString loadedRich = Assert.IsType<FormattedString>(loaded.Cells[5].Value);
            Assert.Equal("Bold plain", loadedRich.UnformattedString);
            Assert.Equal(ExcelDefaultableBoolean.True, loadedRich.GetFont(0, 4).Bold);
            Assert.NotEqual(ExcelDefaultableBoolean.True, loadedRich.GetFont(4, 6).Bold);
            Assert.Equal("text", loaded.Cells[6].Value);
        }

        [Fact]
        public void FeaturesOfAFileAreSavedAndLoadedBack()
        {
            // WorkbookFeatures.xlsx: a shared string with a bold run, a cell format (bold red 14pt Arial, solid
            // yellow fill, thin blue left and double bottom border, number format 0.000), a column width and row
            // height, a merged region, a defined name, a formula with its cached result and one whose cached
            // value is empty (<v></v>), a table, a conditional format, a data validation, a hyperlink and a comment.
            Workbook workbook = Workbook.Load(TestDataPath("WorkbookFeatures.xlsx"));
            AssertFeatures(workbook);
            string path = Path.Combine(folder, "features.xlsx");
            workbook.Save(path);

            AssertFeatures(Workbook.Load(path));
            using (System.IO.Compression.ZipArchive zip = System.IO.Compression.ZipFile.OpenRead(path))
            {
                string styles = ReadPart(zip, "xl/styles.xml");
                Assert.Contains("formatCode=\"0.000\"", styles);
                Assert.Matches("<x:font><x:name val=\"Arial\" />.*<x:b />.*<x:color rgb=\"FFFF0000\" />.*<x:sz val=\"14\" />", styles);
                Assert.Contains("<x:patternFill patternType=\"solid\"><x:fgColor rgb=\"FFFFFF00\" />", styles);
                Assert.Contains("<x:left style=\"thin\"><x:color rgb=\"FF0000FF\" /></x:left>", styles);
                Assert.Contains("<x:bottom style=\"double\" />", styles);
                string sheet = ReadPart(zip, "xl/worksheets/sheet1.xml");
                Assert.Contains("<x:col min=\"1\" max=\"1\" width=\"24.5\" customWidth=\"1\" />", sheet);
                Assert.Contains("<x:row r=\"1\" ht=\"30\" customHeight=\"1\">", sheet);
                Assert.Contains("<x:c r=\"C2\"><x:f>B2*2</x:f><v>3</v></x:c>", sheet);
                Assert.Contains("<x:dataValidation sqref=\"E5\" type=\"whole\"", sheet);
            }
        }

        private static void AssertFeatures(Workbook workbook)
        {
            Worksheet sheet = workbook.Worksheets["Parts"];
            FormattedString rich = Assert.IsType<FormattedString>(sheet.Rows[0].Cells[1].Value);
            Assert.Equal("Bold plain", rich.UnformattedString);
            Assert.Equal(ExcelDefaultableBoolean.True, rich.GetFont(0, 4).Bold);
            Assert.Equal(600, sheet.Rows[0].Height);
            Assert.Equal(1.5, sheet.Rows[1].Cells[1].Value);
            Assert.Equal("=B2*2", sheet.Rows[1].Cells[2].Value.ToString());
            Assert.Equal("=A2&\"!\"", sheet.Rows[1].Cells[3].Value.ToString());
            Assert.Equal("A5:C6", Assert.Single(sheet.MergedCellsRegions).ToString());
            NamedReference name = Assert.Single(workbook.NamedReferences);
            Assert.Equal("Weights", name.Name);
            Assert.Equal("=Parts!$B$2:$B$3", name.Formula.ToString());
            WorksheetTable table = Assert.Single(sheet.Tables);
            Assert.Equal("Stock", table.Name);
            Assert.Equal("A8:B9", table.WholeTableRegion.ToString());
            Assert.Equal(new[] { "Part", "Qty" }, table.Columns.Select(c => c.Name).ToArray());
            Assert.Equal(1, sheet.ConditionalFormats.Count);
            Assert.Equal(1, sheet.DataValidationRules.Count);
            WorksheetHyperlink hyperlink = Assert.Single(sheet.Hyperlinks);
            Assert.Equal("A3", hyperlink.SourceAddress);
            Assert.Equal("http://example.com/parts", hyperlink.TargetAddress);
            WorksheetCellComment comment = sheet.Rows[1].Cells[0].Comment;
            Assert.Equal("Tester", comment.Author);
            Assert.Equal("Checked part", comment.Text.UnformattedString);
        }

        private static string ReadPart(System.IO.Compression.ZipArchive zip, string name)
        {
            using (StreamReader reader = new StreamReader(zip.GetEntry(name).Open()))
                return reader.ReadToEnd();
        }

        [Fact]
        public void PictureAndChartAreSavedAndLoadedBack()
        {
            string path = Path.Combine(folder, "chart.xlsx");
            Workbook workbook = new Workbook(WorkbookFormat.Excel2007);
            Worksheet sheet = workbook.Worksheets.Add("Output");
            sheet.Rows[0].Cells[1].Value = "Press 1";
            sheet.Rows[1].Cells[0].Value = "Jan";
            sheet.Rows[1].Cells[1].Value = 120d;
            sheet.Rows[2].Cells[0].Value = "Feb";
            sheet.Rows[2].Cells[1].Value = 132d;
            System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(4, 3);
            bitmap.SetPixel(1, 2, System.Drawing.Color.Red);
            WorksheetImage image = new WorksheetImage(bitmap);
            image.SetBoundsInTwips(sheet, new System.Drawing.Rectangle(3000, 600, 1500, 900), false);
            sheet.Shapes.Add(image);
            sheet.Shapes.AddChart(Infragistics.Documents.Excel.Charts.ChartType.ColumnClustered,
                new System.Drawing.Rectangle(3000, 2000, 6000, 4000), chart => chart.SetSourceData("A1:B3", true));
            workbook.Save(path);

            Worksheet loaded = Workbook.Load(path).Worksheets[0];

            Assert.Equal(2, loaded.Shapes.Count);
            WorksheetImage loadedImage = Assert.Single(loaded.Shapes.OfType<WorksheetImage>());
            System.Drawing.Bitmap loadedBitmap = new System.Drawing.Bitmap(loadedImage.Image);
            Assert.Equal(System.Drawing.Color.Red.ToArgb(), loadedBitmap.GetPixel(1, 2).ToArgb());
            WorksheetChart loadedChart = Assert.Single(loaded.Shapes.OfType<WorksheetChart>());
            Assert.Equal(Infragistics.Documents.Excel.Charts.ChartType.ColumnClustered, loadedChart.ChartType);
            Assert.Equal(new[] { "Jan", "Feb" }, loadedChart.SeriesCollection.Select(s => s.Name.ToString()).ToArray());
        }

        [Fact]
        public void ChartsheetHoldsItsChartThroughLoadAndSave()
        {
            // WithChartsheet.xlsx: the worksheet Data (A1:B4) and the chartsheet "Sales chart", whose drawing holds a
            // column chart of one series over Data!B2:B4.
            Workbook workbook = Workbook.Load(TestDataPath("WithChartsheet.xlsx"));
            Assert.Equal(new[] { "Data" }, workbook.Worksheets.Select(w => w.Name).ToArray());
            string path = Path.Combine(folder, "chartsheet.xlsx");
            workbook.Save(path);

            using (System.IO.Compression.ZipArchive zip = System.IO.Compression.ZipFile.OpenRead(path))
            {
                Assert.Contains("name=\"Sales chart\"", ReadPart(zip, "xl/workbook.xml"));
                Assert.Contains("drawing", ReadPart(zip, "xl/chartsheets/sheet1.xml"));
                string chart = ReadPart(zip, zip.Entries.Single(e => e.FullName.StartsWith("xl/charts/chart")).FullName);
                Assert.Contains("Data!$B$2:$B$4", chart);
                Assert.Contains("barChart", chart);
            }
        }

        [Fact]
        public void WorkbookWrittenByLibreOfficeLoads()
        {
            Workbook workbook = Workbook.Load(TestDataPath("MadeWithLibreOffice.xlsx"));

            Assert.Equal(2, workbook.Worksheets.Count);
            Worksheet parts = workbook.Worksheets["Parts"];
            Assert.Equal(new[] { "Name", "Count", "Weight", "Released", "Checked" }, parts.Rows[0].Cells.Select(c => c.GetText()).ToArray());
            Assert.Equal(3, parts.Rows[0].Cells.First(c => c.GetText() == "Released").ColumnIndex);
            Assert.Equal("Bracket A-100", parts.Rows[1].Cells[0].Value);
            Assert.Equal(12d, parts.Rows[1].Cells[1].Value);
            Assert.Equal(0.375, parts.Rows[1].Cells[2].Value);
            Assert.Equal(new DateTime(2024, 3, 15), parts.Rows[1].Cells[3].Value);
            Assert.Equal(1d, parts.Rows[1].Cells[4].Value);
            Assert.Equal("Schraube M6 & Mutter", parts.Rows[2].Cells[0].GetText());
            Assert.Equal(-3d, parts.Rows[2].Cells[1].Value);
            Assert.Equal(1250.5, parts.Rows[2].Cells[2].Value);
            Assert.Equal(new DateTime(1999, 12, 31), parts.Rows[2].Cells[3].Value);
            Assert.Equal(0d, parts.Rows[2].Cells[4].Value);
            Worksheet mapping = workbook.Worksheets[1];
            Assert.Equal("Mapping", mapping.Name);
            Assert.Equal("item_id", mapping.Rows[1].Cells[1].GetText());
        }

        [Fact]
        public void XlsWorkbookWrittenByLibreOfficeLoads()
        {
            Workbook workbook = Workbook.Load(TestDataPath("MadeWithLibreOffice.xls"));

            Assert.Equal(new[] { "Parts", "Mapping" }, workbook.Worksheets.Select(w => w.Name).ToArray());
            Worksheet parts = workbook.Worksheets["Parts"];
            Assert.Equal(new[] { "Name", "Count", "Weight", "Released", "Checked" }, parts.Rows[0].Cells.Select(c => c.GetText()).ToArray());
            Assert.Equal("Bracket A-100", parts.Rows[1].Cells[0].Value);
            Assert.Equal(12d, parts.Rows[1].Cells[1].Value);
            Assert.Equal(0.375, parts.Rows[1].Cells[2].Value);
            Assert.Equal(new DateTime(2024, 3, 15), parts.Rows[1].Cells[3].Value);
            Assert.Equal("Schraube M6 & Mutter", parts.Rows[2].Cells[0].GetText());
            Assert.Equal(-3d, parts.Rows[2].Cells[1].Value);
            Assert.Equal(1250.5, parts.Rows[2].Cells[2].Value);
            Assert.Equal(0d, parts.Rows[2].Cells[4].Value);
            Assert.Equal("item_id", workbook.Worksheets[1].Rows[1].Cells[1].GetText());
        }

        [Fact]
        public void XlsFileThatIsNoWorkbookOrIsTruncatedIsRefused()
        {
            string text = Path.Combine(folder, "notes.xls");
            File.WriteAllText(text, "ID;Category\n4711;Load\n");
            Assert.Throws<ArgumentException>(() => Workbook.Load(text));

            // A compound file without a workbook stream: the name of the stream of a written workbook changed.
            Workbook workbook = new Workbook(WorkbookFormat.Excel97To2003);
            workbook.Worksheets.Add("Result").Rows[0].Cells[0].Value = 4711d;
            MemoryStream written = new MemoryStream();
            workbook.Save(written);
            byte[] bytes = written.ToArray();
            byte[] name = System.Text.Encoding.Unicode.GetBytes("Workbook");
            int at = Enumerable.Range(0, bytes.Length - name.Length).First(i => bytes.Skip(i).Take(name.Length).SequenceEqual(name));
            bytes[at] = (byte)'V';
            string noWorkbook = Path.Combine(folder, "noworkbook.xls");
            File.WriteAllBytes(noWorkbook, bytes);
            Assert.Contains("no workbook stream", Assert.Throws<ArgumentException>(() => Workbook.Load(noWorkbook)).Message);

            string truncated = Path.Combine(folder, "truncated.xls");
            File.WriteAllBytes(truncated, File.ReadAllBytes(TestDataPath("MadeWithLibreOffice.xls")).Take(3000).ToArray());
            Assert.Throws<InvalidDataException>(() => Workbook.Load(truncated));
        }

        [Fact]
        public void FileThatIsNoWorkbookIsRefused()
        {
            string text = Path.Combine(folder, "notes.xlsx");
            File.WriteAllText(text, "ID;Category\n4711;Load\n");
            Assert.Throws<ArgumentException>(() => Workbook.Load(text));

            // A zip package without a workbook part is refused as well.
            string package = Path.Combine(folder, "package.xlsx");
            using (System.IO.Compression.ZipArchive zip = System.IO.Compression.ZipFile.Open(package, System.IO.Compression.ZipArchiveMode.Create))
            {
                using (StreamWriter writer = new StreamWriter(zip.CreateEntry("[Content_Types].xml").Open()))
                    writer.Write("<?xml version=\"1.0\" encoding=\"UTF-8\"?><Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"txt\" ContentType=\"text/plain\"/></Types>");
                using (StreamWriter writer = new StreamWriter(zip.CreateEntry("notes.txt").Open()))
                    writer.Write("no workbook");
            }
            Assert.Throws<ArgumentException>(() => Workbook.Load(package));
        }

        [Fact]
        public void XlsWorkbookSavedAndLoadedBackKeepsItsValues()
        {
            string path = Path.Combine(folder, "durations.xls");
            Workbook workbook = new Workbook(WorkbookFormat.Excel97To2003);
            Worksheet durations = workbook.Worksheets.Add("Durations");
            durations.Rows[0].Cells[0].Value = "ID";
            durations.Rows[0].Cells[1].Value = "Minutes";
            durations.Rows[1].Cells[0].Value = "4711/A";
            durations.Rows[1].Cells[1].Value = 12.5;
            durations.Rows[2].Cells[0].Value = "Schraube M6 & Mutter";
            durations.Rows[2].Cells[1].Value = -3;
            typeof(Formula).GetMethod("ApplyTo", BindingFlags.Instance | BindingFlags.NonPublic, null,
                new[] { typeof(WorksheetRow), typeof(short), typeof(Formula).Assembly.GetType("Infragistics.Documents.Excel.ApplyFormulaFlags", true) }, null)
                .Invoke(Formula.Parse("=SUM(B2:B3)*2", CellReferenceMode.A1), new object[] { durations.Rows[3], (short)1, 0 });
            Worksheet checks = workbook.Worksheets.Add("Checks");
            checks.Rows[0].Cells[0].Value = new DateTime(2024, 3, 15);
            checks.Rows[0].Cells[1].Value = true;
            checks.Rows[1].Cells[1].Value = false;
            workbook.Save(path);

            Workbook loaded = Workbook.Load(path);

            Assert.Equal(new[] { "Durations", "Checks" }, loaded.Worksheets.Select(w => w.Name).ToArray());
            Worksheet loadedDurations = loaded.Worksheets[0];
            Assert.Equal("ID", loadedDurations.Rows[0].Cells[0].Value);
            Assert.Equal("4711/A", loadedDurations.Rows[1].Cells[0].Value);
            Assert.Equal(12.5, loadedDurations.Rows[1].Cells[1].Value);
            Assert.Equal("Schraube M6 & Mutter", loadedDurations.Rows[2].Cells[0].GetText());
            Assert.Equal(-3d, loadedDurations.Rows[2].Cells[1].Value);
            // The result the file keeps with the formula.
            Formula formula = (Formula)loadedDurations.Rows[3].Cells[1].Value;
            Assert.Equal("=SUM(B2:B3)*2", formula.ToString(CellReferenceMode.A1));
            Assert.Equal(19d, ((Infragistics.Documents.Excel.CalcEngine.ExcelCalcValue)formula.GetType().GetProperty("CalculatedValue").GetValue(formula)).Value);
            Worksheet loadedChecks = loaded.Worksheets["Checks"];
            Assert.Equal(new DateTime(2024, 3, 15).ToOADate(), loadedChecks.Rows[0].Cells[0].Value);
            Assert.Equal(true, loadedChecks.Rows[0].Cells[1].Value);
            Assert.Equal(false, loadedChecks.Rows[1].Cells[1].Value);
        }

        [Fact]
        public void XlsHyperlinksDataValidationAndTabColourComeBack()
        {
            // LinkRuleTab.xls (LibreOffice Calc): on the sheet Data, A5 links to https://example.com/parts as "Parts
            // list"; B2:B3 take a whole number from 1 to 100 (a warning with its titles and messages); the tab is blue.
            Workbook workbook = Workbook.Load(TestDataPath("LinkRuleTab.xls"));
            Worksheet data = workbook.Worksheets["Data"];
            data.Hyperlinks.Add(new WorksheetHyperlink("C1", data.GetRegion("B2:B3"), "Counts", "Go to the counts"));
            data.Hyperlinks.Add(new WorksheetHyperlink("C2", @"..\Reports\Week 12.xls", "Report"));
            string path = Path.Combine(folder, "links.xls");
            workbook.Save(path);

            foreach (Workbook checkedWorkbook in new[] { workbook, Workbook.Load(path) })
            {
                Worksheet sheet = checkedWorkbook.Worksheets["Data"];
                Assert.Equal(42d, sheet.Rows[1].Cells[1].Value);
                Assert.Equal(new[] { "A5 https://example.com/parts Parts list ", "C1 Data!B2:B3 Counts Go to the counts", @"C2 ..\Reports\Week 12.xls Report " },
                    sheet.Hyperlinks.Select(h => h.SourceAddress + " " + h.TargetAddress + " " + h.DisplayText + " " + h.ToolTip).ToArray());
                Assert.Equal(data.GetRegion("B2:B3").ToString(), Assert.IsType<WorksheetRegion>(sheet.Hyperlinks[1].Target).ToString());

                KeyValuePair<DataValidationRule, WorksheetReferenceCollection> entry = sheet.DataValidationRules.Single();
                TwoConstraintDataValidationRule rule = Assert.IsType<TwoConstraintDataValidationRule>(entry.Key);
                Assert.Equal(TwoConstraintDataValidationOperator.Between, rule.ValidationOperator);
                Assert.Equal(DataValidationCriteria.WholeNumber, rule.ValidationCriteria);
                Assert.Equal(new[] { "=1", "=100" }, new[] { "GetFormula1", "GetFormula2" }.Select(name =>
                    ((Formula)typeof(DataValidationRule).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(rule, new object[] { null })).ToString(CellReferenceMode.A1)).ToArray());
                Assert.Equal(DataValidationErrorStyle.Warning, rule.ErrorStyle);
                Assert.True(rule.AllowNull && rule.ShowInputMessage && rule.ShowErrorMessageForInvalidValue);
                Assert.Equal(new[] { "Count", "A whole number from 1 to 100", "Wrong count", "Give 1 to 100" },
                    new[] { rule.InputMessageTitle, rule.InputMessageDescription, rule.ErrorMessageTitle, rule.ErrorMessageDescription });
                Assert.Equal("$B$2:$B$3", entry.Value.ToString());

                Assert.Equal(System.Drawing.Color.FromArgb(0x33, 0x66, 0xFF).ToArgb(), sheet.DisplayOptions.TabColorInfo.GetResolvedColor(checkedWorkbook).ToArgb());
            }
        }

        [Fact]
        public void XlsWithAnOpenPasswordLoadsWithItAndIsRefusedWithoutIt()
        {
            // OpenPassword.xls (LibreOffice Calc, RC4 encrypted with the password "secret"): Item/Count, Bolt 42, Nut 7.5.
            string file = TestDataPath("OpenPassword.xls");
            Assert.Throws<InvalidPasswordException>(() => Workbook.Load(file));
            Assert.Throws<InvalidPasswordException>(() => Workbook.Load(file, new WorkbookLoadOptions("wrong")));

            Workbook workbook = Workbook.Load(file, new WorkbookLoadOptions("secret"));
            // Saved again, the workbook is encrypted with the password it was opened with.
            string path = Path.Combine(folder, "saved.xls");
            workbook.Save(path);
            Assert.Throws<InvalidPasswordException>(() => Workbook.Load(path));

            foreach (Workbook checkedWorkbook in new[] { workbook, Workbook.Load(path, new WorkbookLoadOptions("secret")) })
            {
                Worksheet sheet = checkedWorkbook.Worksheets["Data"];
                Assert.Equal(new[] { "Item", "Count" }, sheet.Rows[0].Cells.Select(c => c.GetText()).ToArray());
                Assert.Equal("Bolt", sheet.Rows[1].Cells[0].Value);
                Assert.Equal(42d, sheet.Rows[1].Cells[1].Value);
                Assert.Equal(7.5, sheet.Rows[2].Cells[1].Value);
            }
        }

        [Fact]
        public void FailedSaveLeavesTheFileAsItWas()
        {
            string path = Path.Combine(folder, "result.xls");
            File.WriteAllText(path, "earlier result");
            Workbook workbook = new Workbook(WorkbookFormat.Excel97To2003);
            Worksheet result = workbook.Worksheets.Add("Result");
            result.Rows[0].Cells[0].Value = "new";
            // A value an .xls file cannot hold fails the save after part of the workbook is written.
            result.Rows[1].Cells[0].Value = new Version(1, 2);

            Assert.Throws<NotSupportedException>(() => workbook.Save(path));
            Assert.Equal("earlier result", File.ReadAllText(path));
        }

        [Fact]
        public void WorksheetNamesAreUniqueAndLookedUp()
        {
            Workbook workbook = new Workbook(WorkbookFormat.Excel2007);
            workbook.Worksheets.Add("Result");

            Assert.Throws<ArgumentException>(() => workbook.Worksheets.Add("RESULT"));
            Assert.Throws<ArgumentException>(() => workbook.Worksheets.Add("a/b"));
            Assert.Throws<InvalidOperationException>(() => workbook.Worksheets["Missing"]);
            Assert.Throws<ArgumentOutOfRangeException>(() => workbook.Worksheets[0].Rows[0].Cells[16384]);
        }
    }
}
