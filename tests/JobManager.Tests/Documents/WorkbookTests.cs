/*
 * Saves workbooks to .xlsx and .xls files, loads them back, and checks what survives: values,
 * formulas with their cached results, names, styles, fills, comments, pictures, charts, filters,
 * tables, protection and encryption. xUnit builds a new instance of the class for each test, so
 * the constructor gives every test its own empty temporary folder and Dispose deletes it with all
 * the files the test wrote. Files read as input sit beside this source file and are found through
 * TestDataPath. Library members that are not public are reached by reflection, mostly through
 * CallInternal, CellFormat and ApplyFormula. FormulaAndValue recalculates the whole workbook
 * before it reads a cell, so each formula check sees the current inputs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.CalcEngine;
using Xunit;

namespace JobManager.Tests.Documents
{
    /// <summary>
    /// The spreadsheet jobs the command tools run: a workbook made, filled, saved to .xlsx and read back;
    /// an .xlsx written by LibreOffice Calc read; a file that is no workbook refused; the same with .xls files, with
    /// their comments, pictures, autofilters and tables.
    /// </summary>
    public class WorkbookTests : IDisposable
    {
        /// <summary>
        /// The Guid in "N" format is 32 hex digits without hyphens, so each test instance gets a
        /// folder name of its own under the temp path and parallel tests do not write into the same
        /// folder.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "DocumentsTests_" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Runs once per test, because xUnit makes a new instance for every test method;
        /// CreateDirectory also succeeds if the folder is already there.
        /// </summary>
        public WorkbookTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            // The recursive delete removes the folder and every file in it. A file still held open
            // would make it throw, so streams, readers and zip archives on these files have to be
            // closed before the test returns.
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// CallerFilePath fills sourceFile at build time with the path of the calling source file,
        /// so input files are looked up next to this .cs file in the source tree rather than in the
        /// test's run folder. That source tree must therefore be present where the tests run.
        /// </summary>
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
            // The ampersand and the angle brackets have to be escaped in the saved XML. The
            // GetText check after loading shows they come back as the plain characters.
            durations.Rows[0].Cells[2].Value = "Load & <Update>";
            durations.Rows[1].Cells[0].Value = "4711/A";
            // An int goes in; it comes back as the double 3d, as the check after loading expects.
            durations.Rows[1].Cells[1].Value = 3;
            // Math.Round(12.3456, 3) gives 12.346, the exact double compared after loading.
            durations.Rows[1].Cells[2].Value = Math.Round(12.3456, 3);
            // Row 2 is left empty and row 3 holds cells only at columns 27 and 28. The later
            // checks of row indexes 0, 1, 3 and column indexes 27, 28 show that loading recreates
            // only rows and cells that hold values.
            durations.Rows[3].Cells[27].Value = true;
            durations.Rows[3].Cells[28].Value = false;
            Worksheet dates = workbook.Worksheets.Add("Dates");
            // The second date carries a time of day; both come back as DateTime values equal to
            // the ones set here.
            dates.Rows[0].Cells[0].Value = new DateTime(2024, 3, 15);
            dates.Rows[0].Cells[1].Value = new DateTime(1999, 12, 31, 18, 30, 0);
            // The same text "ID" sits on both sheets, so a string repeated across sheets must
            // still load into each cell.
            dates.Rows[2].Cells[0].Value = "ID";
            workbook.Save(path);

            Workbook loaded = Workbook.Load(path);

            Assert.Equal(new[] { "Durations", "Dates" }, loaded.Worksheets.Select(w => w.Name).ToArray());
            // The name is written in lower case yet finds "Durations": worksheet lookup by name
            // ignores case.
            Worksheet loadedDurations = loaded.Worksheets["durations"];
            // Rows enumerates only rows that exist, so the never-touched row 2 is missing from the
            // list.
            Assert.Equal(new[] { 0, 1, 3 }, loadedDurations.Rows.Select(r => r.Index).ToArray());
            Assert.Equal("ID", loadedDurations.Rows[0].Cells[0].Value);
            // Column 1 of row 0 was never set, so it loads with a null value.
            Assert.Null(loadedDurations.Rows[0].Cells[1].Value);
            Assert.Equal("Load & <Update>", loadedDurations.Rows[0].Cells[2].GetText());
            Assert.Equal("4711/A", loadedDurations.Rows[1].Cells[0].Value);
            Assert.Equal(3d, loadedDurations.Rows[1].Cells[1].Value);
            Assert.Equal(12.346, loadedDurations.Rows[1].Cells[2].Value);
            // Cells enumerates only cells with values, so row 3 yields exactly the two set
            // columns.
            Assert.Equal(new[] { 27, 28 }, loadedDurations.Rows[3].Cells.Select(c => c.ColumnIndex).ToArray());
            Assert.Equal(true, loadedDurations.Rows[3].Cells[27].Value);
            // GetText gives the displayed text, and a false boolean shows as "FALSE".
            Assert.Equal("FALSE", loadedDurations.Rows[3].Cells[28].GetText());
            // Index 1 is the second sheet added, since the order of the sheets is kept.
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
            // A FormattedString keeps its text and runs of fonts separately. The bold run set
            // below has to come back at the same position.
            FormattedString rich = new FormattedString("Bold plain");
            // GetFont(0, 4) covers the four characters of "Bold", starting at index 0.
            rich.GetFont(0, 4).Bold = ExcelDefaultableBoolean.True;
            row.Cells[0].Value = "text";
            row.Cells[1].Value = -2.75;
            row.Cells[2].Value = false;
            row.Cells[3].Value = new DateTime(2024, 3, 15, 8, 30, 0);
            // Assert.Same below requires loading to hand back this very static ErrorValue
            // instance, not an equal copy.
            row.Cells[4].Value = ErrorValue.ArgumentOrFunctionNotAvailable;
            row.Cells[5].Value = rich;
            // The same text as cell 0, so two cells of one row share a repeated string.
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
            // GetFont(4, 6) covers " plain": the space at index 4 and the five letters after it, 6
            // characters in all, ending at the 10th and last character. That run must not be bold.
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
            // AssertFeatures runs on the file as loaded and again on the copy this workbook saves.
            // A feature that loads but is lost on save fails only the second call.
            AssertFeatures(workbook);
            string path = Path.Combine(folder, "features.xlsx");
            workbook.Save(path);

            AssertFeatures(Workbook.Load(path));
            // The saved package is opened as a zip to check the XML the library wrote, which the
            // loaded object model cannot show.
            using (System.IO.Compression.ZipArchive zip = System.IO.Compression.ZipFile.OpenRead(path))
            {
                string styles = ReadPart(zip, "xl/styles.xml");
                Assert.Contains("formatCode=\"0.000\"", styles);
                // By default "." in a regular expression does not match a line break, so the
                // pattern needs name, bold, colour and size in this order inside one font element,
                // all on one line.
                Assert.Matches("<x:font><x:name val=\"Arial\" />.*<x:b />.*<x:color rgb=\"FFFF0000\" />.*<x:sz val=\"14\" />", styles);
                Assert.Contains("<x:patternFill patternType=\"solid\"><x:fgColor rgb=\"FFFFFF00\" />", styles);
                Assert.Contains("<x:left style=\"thin\"><x:color rgb=\"FF0000FF\" /></x:left>", styles);
                Assert.Contains("<x:bottom style=\"double\" />", styles);
                string sheet = ReadPart(zip, "xl/worksheets/sheet1.xml");
                // min and max are 1-based column numbers, so 1 to 1 is column A alone.
                Assert.Contains("<x:col min=\"1\" max=\"1\" width=\"24.5\" customWidth=\"1\" />", sheet);
                // r="1" is the 1-based number of row index 0. Its height of 600 twips, checked in
                // AssertFeatures, is 600 / 20 = 30 points, the ht value.
                Assert.Contains("<x:row r=\"1\" ht=\"30\" customHeight=\"1\">", sheet);
                // The cached value 3 is B2's 1.5 times 2. The formula is written without its
                // leading "=", and the library's own tags are prefixed while the value element is
                // not.
                Assert.Contains("<x:c r=\"C2\"><x:f>B2*2</x:f><v>3</v></x:c>", sheet);
                Assert.Contains("<x:dataValidation sqref=\"E5\" type=\"whole\"", sheet);
            }
        }

        /// <summary>
        /// Checks, on a loaded workbook, each feature that the WorkbookFeatures.xlsx file holds.
        /// The same checks run on the original and on the resaved file, so both must match one set
        /// of expectations.
        /// </summary>
        private static void AssertFeatures(Workbook workbook)
        {
            Worksheet sheet = workbook.Worksheets["Parts"];
            // The cell holds a FormattedString rather than plain text because the shared string
            // has a bold run.
            FormattedString rich = Assert.IsType<FormattedString>(sheet.Rows[0].Cells[1].Value);
            Assert.Equal("Bold plain", rich.UnformattedString);
            Assert.Equal(ExcelDefaultableBoolean.True, rich.GetFont(0, 4).Bold);
            // Row height is kept in twips; 600 is 30 points.
            Assert.Equal(600, sheet.Rows[0].Height);
            Assert.Equal(1.5, sheet.Rows[1].Cells[1].Value);
            // Formula.ToString renders the formula with its leading "=".
            Assert.Equal("=B2*2", sheet.Rows[1].Cells[2].Value.ToString());
            // This is the formula whose cached value in the file is empty; it still loads as a
            // formula with its text intact.
            Assert.Equal("=A2&\"!\"", sheet.Rows[1].Cells[3].Value.ToString());
            // Assert.Single fails unless exactly one merged region exists, and returns it.
            Assert.Equal("A5:C6", Assert.Single(sheet.MergedCellsRegions).ToString());
            // Exactly one defined name is expected in the whole workbook.
            NamedReference name = Assert.Single(workbook.NamedReferences);
            Assert.Equal("Weights", name.Name);
            Assert.Equal("=Parts!$B$2:$B$3", name.Formula.ToString());
            WorksheetTable table = Assert.Single(sheet.Tables);
            Assert.Equal("Stock", table.Name);
            Assert.Equal("A8:B9", table.WholeTableRegion.ToString());
            // Table columns take their names from the header row, in order.
            Assert.Equal(new[] { "Part", "Qty" }, table.Columns.Select(c => c.Name).ToArray());
            // Only counts are checked for conditional formats and data validation here; their
            // content is checked in the raw XML and in other tests.
            Assert.Equal(1, sheet.ConditionalFormats.Count);
            Assert.Equal(1, sheet.DataValidationRules.Count);
            WorksheetHyperlink hyperlink = Assert.Single(sheet.Hyperlinks);
            Assert.Equal("A3", hyperlink.SourceAddress);
            Assert.Equal("http://example.com/parts", hyperlink.TargetAddress);
            // The comment hangs on cell A2 (row 1, column 0).
            WorksheetCellComment comment = sheet.Rows[1].Cells[0].Comment;
            Assert.Equal("Tester", comment.Author);
            Assert.Equal("Checked part", comment.Text.UnformattedString);
        }

        /// <summary>
        /// Reads one part of the package as text. GetEntry returns null for a name that is not in
        /// the archive, so a missing part makes this call throw.
        /// </summary>
        private static string ReadPart(System.IO.Compression.ZipArchive zip, string name)
        {
            // Disposing the reader also closes the entry's stream before the archive is disposed.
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
            // A 4 by 3 bitmap with one red pixel at x 1, y 2. The exact ARGB comparison after
            // loading needs that pixel to come back unchanged.
            System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(4, 3);
            bitmap.SetPixel(1, 2, System.Drawing.Color.Red);
            WorksheetImage image = new WorksheetImage(bitmap);
            // The rectangle is in twips: left 3000, top 600, width 1500, height 900.
            image.SetBoundsInTwips(sheet, new System.Drawing.Rectangle(3000, 600, 1500, 900), false);
            sheet.Shapes.Add(image);
            // The chart's source is A1:B3. The series names asserted after loading are the row
            // labels in A2 and A3.
            sheet.Shapes.AddChart(Infragistics.Documents.Excel.Charts.ChartType.ColumnClustered,
                new System.Drawing.Rectangle(3000, 2000, 6000, 4000), chart => chart.SetSourceData("A1:B3", true));
            workbook.Save(path);

            Worksheet loaded = Workbook.Load(path).Worksheets[0];

            // Two shapes are expected: the picture and the chart.
            Assert.Equal(2, loaded.Shapes.Count);
            // OfType picks shapes by type, so the check holds whatever order the shapes load in.
            WorksheetImage loadedImage = Assert.Single(loaded.Shapes.OfType<WorksheetImage>());
            System.Drawing.Bitmap loadedBitmap = new System.Drawing.Bitmap(loadedImage.Image);
            // ARGB integers are compared, since Color equality would also compare how the colour
            // was named.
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
            // The chartsheet is not part of Worksheets; only the worksheet is listed.
            Assert.Equal(new[] { "Data" }, workbook.Worksheets.Select(w => w.Name).ToArray());
            string path = Path.Combine(folder, "chartsheet.xlsx");
            workbook.Save(path);

            using (System.IO.Compression.ZipArchive zip = System.IO.Compression.ZipFile.OpenRead(path))
            {
                // The saved workbook part still lists the chartsheet by name although the object
                // model does not show it, so the chartsheet is carried through save.
                Assert.Contains("name=\"Sales chart\"", ReadPart(zip, "xl/workbook.xml"));
                Assert.Contains("drawing", ReadPart(zip, "xl/chartsheets/sheet1.xml"));
                // Single requires exactly one chart part whose path starts with xl/charts/chart,
                // whatever its number.
                string chart = ReadPart(zip, zip.Entries.Single(e => e.FullName.StartsWith("xl/charts/chart")).FullName);
                // The series reference keeps its absolute address to the worksheet's cells.
                Assert.Contains("Data!$B$2:$B$4", chart);
                Assert.Contains("barChart", chart);
            }
        }

        [Fact]
        public void SheetsLeftUnprotectedStayUnprotectedThroughSaveAndLoad()
        {
            // A sheet never protected has its permissions off; they must not come back as a protection.
            string path = Path.Combine(folder, "protection.xlsx");
            Workbook workbook = new Workbook(WorkbookFormat.Excel2007);
            workbook.Worksheets.Add("Open").Rows[0].Cells[0].Value = 1d;
            // Protect without a password.
            workbook.Worksheets.Add("Locked").Protect();
            workbook.Save(path);

            Workbook loaded = Workbook.Load(path);

            Assert.False(loaded.Worksheets["Open"].IsProtected);
            // A sheet protected without a password comes back protected, while the sheet that
            // never was stays unprotected.
            Assert.True(loaded.Worksheets["Locked"].IsProtected);
            // WithChartsheet.xlsx's chartsheet is not protected, so no protection is written for it.
            string chartsheetPath = Path.Combine(folder, "chartsheet.xlsx");
            // Resaved into this test's own folder, so the name used by the chartsheet test does
            // not collide.
            Workbook.Load(TestDataPath("WithChartsheet.xlsx")).Save(chartsheetPath);
            using (System.IO.Compression.ZipArchive zip = System.IO.Compression.ZipFile.OpenRead(chartsheetPath))
                Assert.DoesNotContain("sheetProtection", ReadPart(zip, "xl/chartsheets/sheet1.xml"));
        }

        [Fact]
        public void AProtectedSheetKeepsWhichCellsCanBeSelectedThroughSaveAndLoad()
        {
            string path = Path.Combine(folder, "selection.xlsx");
            Workbook workbook = new Workbook(WorkbookFormat.Excel2007);
            workbook.Worksheets.Add("All").Protect();
            Worksheet unlocked = workbook.Worksheets.Add("Unlocked");
            unlocked.Protect();
            // Only the second sheet changes the selection mode; the first keeps the default
            // AllCells, which is checked after loading.
            unlocked.Protection.SelectionMode = WorksheetProtectedSelectionMode.UnlockedCells;
            workbook.Save(path);

            Workbook loaded = Workbook.Load(path);

            Assert.Equal(WorksheetProtectedSelectionMode.AllCells, loaded.Worksheets["All"].Protection.SelectionMode);
            Assert.Equal(WorksheetProtectedSelectionMode.UnlockedCells, loaded.Worksheets["Unlocked"].Protection.SelectionMode);
        }

        [Fact]
        public void ALoadedProtectedSheetStaysProtectedWhenItsPasswordIsValidated()
        {
            // A loaded sheet holds only the hash of its password; the right password takes the hash's place.
            string path = Path.Combine(folder, "password.xlsx");
            Workbook workbook = new Workbook(WorkbookFormat.Excel2007);
            // Protected with a password, so the file keeps only a hash of it.
            workbook.Worksheets.Add("Locked").Protect("secret");
            workbook.Save(path);
            Worksheet loaded = Workbook.Load(path).Worksheets["Locked"];
            // PasswordInfo is a non-public field of the sheet's protection; it holds the loaded
            // hash.
            object passwordInfo = typeof(SheetProtection).GetField("PasswordInfo", BindingFlags.Instance | BindingFlags.NonPublic)
                .GetValue(loaded.Protection);

            // ValidatePassword is non-public, with a single string parameter.
            object valid = passwordInfo.GetType().GetMethod("ValidatePassword", BindingFlags.Instance | BindingFlags.NonPublic, null,
                new[] { typeof(string) }, null).Invoke(passwordInfo, new object[] { "secret" });

            Assert.True((bool)valid);
            // A successful validation must not drop the protection of the sheet.
            Assert.True(loaded.IsProtected);
        }

        [Fact]
        public void TakingOutCarriageReturnsLeavesTheStringTheyWereTakenFrom()
        {
            // StringElement is a non-public type of the library, reached through its assembly.
            Type stringElementType = typeof(Workbook).Assembly.GetType("Infragistics.Documents.Excel.StringElement", true);
            // The text holds a bare carriage return between two letters.
            object element = Activator.CreateInstance(stringElementType, "a\rb");

            // RemoveCarriageReturns takes a workbook and returns an element.
            object removed = stringElementType.GetMethod("RemoveCarriageReturns", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(element, new object[] { new Workbook(WorkbookFormat.Excel2007) });

            // The returned element has the carriage return turned into a line feed.
            Assert.Equal("a\nb", removed.ToString());
            // The element the method was called on must still hold its carriage return, so the
            // method works on a copy and leaves its source alone.
            Assert.Equal("a\rb", element.ToString());
        }

        [Fact]
        public void CommentsKeepTheirAuthorsWhenALaterAuthorSortsFirst()
        {
            // The second author sorts before the first, so the comments part's list of authors is reordered after
            // the first comment was taken in.
            string path = Path.Combine(folder, "comments.xlsx");
            Workbook workbook = new Workbook(WorkbookFormat.Excel2007);
            Worksheet parts = workbook.Worksheets.Add("Parts");
            // The first and third comments share an author, and the second author sorts before it,
            // so the list of authors is reordered after the first comment has been placed.
            string[] authors = { "Job server", "Anna Muster", "Job server" };
            for (int i = 0; i < authors.Length; i++)
            {
                WorksheetCellComment comment = new WorksheetCellComment();
                comment.Author = authors[i];
                comment.Text = new FormattedString("Step " + (i + 1));
                // Each comment box starts 300 twips lower than the one before: 0, 300 and 600 for
                // i = 0, 1, 2.
                comment.SetBoundsInTwips(parts, new System.Drawing.Rectangle(1500, 300 * i, 1500, 600));
                parts.Rows[i].Cells[0].Comment = comment;
            }
            workbook.Save(path);

            Worksheet loaded = Workbook.Load(path).Worksheets["Parts"];

            // Each row's comment must carry its own author in the order given, so no comment picks
            // up an author by its old position in the list.
            Assert.Equal(authors, new[] { 0, 1, 2 }.Select(r => loaded.Rows[r].Cells[0].Comment.Author).ToArray());
            // The text of the middle comment confirms that the texts stay with their cells.
            Assert.Equal("Step 2", loaded.Rows[1].Cells[0].Comment.Text.UnformattedString);
        }

        [Fact]
        public void PaneSplitOnlyAcrossKeepsTheRowItsBottomPaneIsScrolledTo()
        {
            string path = Path.Combine(folder, "split.xlsx");
            Workbook workbook = new Workbook(WorkbookFormat.Excel2007);
            Worksheet parts = workbook.Worksheets.Add("Parts");
            // Unfrozen panes are a split the user can drag, held apart from the frozen pane
            // settings.
            parts.DisplayOptions.PanesAreFrozen = false;
            // Only a top pane height is set, so the split runs across the sheet with no left pane.
            parts.DisplayOptions.UnfrozenPaneSettings.TopPaneHeight = 1500;
            // The first row index shown in the bottom pane; it has to survive save and load along
            // with the height.
            parts.DisplayOptions.UnfrozenPaneSettings.FirstRowInBottomPane = 20;
            workbook.Save(path);

            Worksheet loaded = Workbook.Load(path).Worksheets["Parts"];

            Assert.False(loaded.DisplayOptions.PanesAreFrozen);
            Assert.Equal(1500, loaded.DisplayOptions.UnfrozenPaneSettings.TopPaneHeight);
            Assert.Equal(20, loaded.DisplayOptions.UnfrozenPaneSettings.FirstRowInBottomPane);
        }

        [Fact]
        public void AutoFilterWithAnIconFilterIsSavedAndLoadedBack()
        {
            string path = Path.Combine(folder, "iconfilter.xlsx");
            Workbook workbook = new Workbook(WorkbookFormat.Excel2007);
            Worksheet parts = workbook.Worksheets.Add("Parts");
            for (int i = 0; i < 5; i++)
            {
                // Row 0 holds the headers. Rows 1 to 4 hold parts P1 to P4 with weights 4, 8, 12
                // and 16 (i times 4).
                parts.Rows[i].Cells[0].Value = i == 0 ? "Part" : "P" + i;
                parts.Rows[i].Cells[1].Value = i == 0 ? "Weight" : i * 4d;
            }
            // The filter region covers the header row and the four data rows.
            parts.FilterSettings.SetRegion("A1:B5");
            // Column 1 of the region, Weight, is filtered on the icon with index 1 of the
            // three-arrow set.
            parts.FilterSettings.ApplyIconFilter(1, FormatConditionIconSet.IconSet3Arrows, 1);
            workbook.Save(path);

            Worksheet loaded = Workbook.Load(path).Worksheets["Parts"];

            Assert.Equal("A1:B5", loaded.FilterSettings.Region.ToString());
            // GetFilter takes the column index within the filter region.
            var filter = Assert.IsType<Infragistics.Documents.Excel.Filtering.IconFilter>(loaded.FilterSettings.GetFilter(1));
            Assert.Equal(FormatConditionIconSet.IconSet3Arrows, filter.IconSet);
            Assert.Equal(1, filter.IconIndex);
        }

        [Fact]
        public void WorkbookInR1C1StyleWithAChartAndASparklineLoadsBack()
        {
            // The file stores chart and sparkline references in A1 style whatever the workbook's reference style.
            string path = Path.Combine(folder, "r1c1.xlsx");
            Workbook workbook = new Workbook(WorkbookFormat.Excel2007);
            Worksheet sheet = workbook.Worksheets.Add("Output");
            sheet.Rows[0].Cells[1].Value = "Press 1";
            sheet.Rows[1].Cells[0].Value = "Jan";
            sheet.Rows[1].Cells[1].Value = 120d;
            sheet.Rows[1].Cells[2].Value = 125d;
            sheet.Rows[2].Cells[0].Value = "Feb";
            sheet.Rows[2].Cells[1].Value = 132d;
            // The reference mode is switched to R1C1 before the chart and the sparkline are added,
            // so their source texts below are read in R1C1.
            workbook.CellReferenceMode = CellReferenceMode.R1C1;
            sheet.Shapes.AddChart(Infragistics.Documents.Excel.Charts.ChartType.ColumnClustered,
                new System.Drawing.Rectangle(3000, 2000, 6000, 4000), chart => chart.SetSourceData("R1C1:R3C2"));
            // The sparkline sits in R2C5, which is E2, and reads R2C2:R2C3, which is B2:C2.
            sheet.SparklineGroups.Add(Infragistics.Documents.Excel.Sparklines.SparklineType.Line, "R2C5", "Output!R2C2:R2C3");
            workbook.Save(path);

            Workbook loaded = Workbook.Load(path);

            // The reference mode of the workbook itself is saved and loaded.
            Assert.Equal(CellReferenceMode.R1C1, loaded.CellReferenceMode);
            Worksheet loadedSheet = loaded.Worksheets[0];
            WorksheetChart loadedChart = Assert.Single(loadedSheet.Shapes.OfType<WorksheetChart>());
            // The first series holds column B's values 120 and 132 from rows 2 and 3.
            Assert.Equal(new object[] { 120d, 132d }, loadedChart.SeriesCollection[0].Values.GetValues());
            WorksheetRegion location = loadedSheet.SparklineGroups[0].Sparklines[0].Location;
            // Row 2 and column 5 in R1C1 are the 0-based indexes 1 and 4 of E2.
            Assert.Equal(1, location.FirstRow);
            Assert.Equal(4, location.FirstColumn);
        }

        [Fact]
        public void WorkbookWrittenByLibreOfficeLoads()
        {
            // Reads an .xlsx file written by another spreadsheet program, which lays out its parts
            // differently from the library's own files.
            Workbook workbook = Workbook.Load(TestDataPath("MadeWithLibreOffice.xlsx"));

            Assert.Equal(2, workbook.Worksheets.Count);
            Worksheet parts = workbook.Worksheets["Parts"];
            // Cell texts of the header row, in column order.
            Assert.Equal(new[] { "Name", "Count", "Weight", "Released", "Checked" }, parts.Rows[0].Cells.Select(c => c.GetText()).ToArray());
            // First throws if no header reads "Released", so the column lookup fails loudly.
            Assert.Equal(3, parts.Rows[0].Cells.First(c => c.GetText() == "Released").ColumnIndex);
            Assert.Equal("Bracket A-100", parts.Rows[1].Cells[0].Value);
            Assert.Equal(12d, parts.Rows[1].Cells[1].Value);
            Assert.Equal(0.375, parts.Rows[1].Cells[2].Value);
            // A date written by the other program comes back as a DateTime.
            Assert.Equal(new DateTime(2024, 3, 15), parts.Rows[1].Cells[3].Value);
            // The Checked column loads as the numbers 1d and 0d, not as booleans.
            Assert.Equal(1d, parts.Rows[1].Cells[4].Value);
            // The ampersand in the text checks that XML escaping is read correctly.
            Assert.Equal("Schraube M6 & Mutter", parts.Rows[2].Cells[0].GetText());
            Assert.Equal(-3d, parts.Rows[2].Cells[1].Value);
            Assert.Equal(1250.5, parts.Rows[2].Cells[2].Value);
            Assert.Equal(new DateTime(1999, 12, 31), parts.Rows[2].Cells[3].Value);
            Assert.Equal(0d, parts.Rows[2].Cells[4].Value);
            Worksheet mapping = workbook.Worksheets[1];
            Assert.Equal("Mapping", mapping.Name);
            // The second sheet is checked by position and by one text cell only.
            Assert.Equal("item_id", mapping.Rows[1].Cells[1].GetText());
        }

        [Fact]
        public void XlsWorkbookWrittenByLibreOfficeLoads()
        {
            // The same data saved as .xls by the other program; the checks mirror the .xlsx test
            // above.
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
            // The last check reads the second sheet by index.
            Assert.Equal("item_id", workbook.Worksheets[1].Rows[1].Cells[1].GetText());
        }

        [Fact]
        public void XlsFileThatIsNoWorkbookOrIsTruncatedIsRefused()
        {
            string text = Path.Combine(folder, "notes.xls");
            // A text file with an .xls extension is refused with an ArgumentException.
            File.WriteAllText(text, "ID;Category\n4711;Load\n");
            Assert.Throws<ArgumentException>(() => Workbook.Load(text));

            // A compound file without a workbook stream: the name of the stream of a written workbook changed.
            Workbook workbook = new Workbook(WorkbookFormat.Excel97To2003);
            workbook.Worksheets.Add("Result").Rows[0].Cells[0].Value = 4711d;
            // The workbook is saved to memory so its bytes can be changed before they are written
            // to disk.
            MemoryStream written = new MemoryStream();
            workbook.Save(written);
            byte[] bytes = written.ToArray();
            // Encoding.Unicode is little-endian UTF-16, so the stream name "Workbook" appears as
            // its letters, each followed by a zero byte.
            byte[] name = System.Text.Encoding.Unicode.GetBytes("Workbook");
            // First takes the earliest position where the name's bytes appear in the file, and
            // throws if they do not appear.
            int at = Enumerable.Range(0, bytes.Length - name.Length).First(i => bytes.Skip(i).Take(name.Length).SequenceEqual(name));
            // Replacing the first byte, the low byte of "W", with "V" renames the stream while
            // every length and offset in the file stays the same.
            bytes[at] = (byte)'V';
            string noWorkbook = Path.Combine(folder, "noworkbook.xls");
            File.WriteAllBytes(noWorkbook, bytes);
            // The message has to state that no workbook stream is present, which tells this case
            // apart from the text file above.
            Assert.Contains("no workbook stream", Assert.Throws<ArgumentException>(() => Workbook.Load(noWorkbook)).Message);

            string truncated = Path.Combine(folder, "truncated.xls");
            // The first 3000 bytes of a valid .xls make a file cut off partway. It fails with
            // InvalidDataException, unlike the ArgumentException for input that is no workbook.
            File.WriteAllBytes(truncated, File.ReadAllBytes(TestDataPath("MadeWithLibreOffice.xls")).Take(3000).ToArray());
            Assert.Throws<InvalidDataException>(() => Workbook.Load(truncated));
        }

        [Fact]
        public void FileThatIsNoWorkbookIsRefused()
        {
            string text = Path.Combine(folder, "notes.xlsx");
            File.WriteAllText(text, "ID;Category\n4711;Load\n");
            // The same text under an .xlsx name is refused with ArgumentException.
            Assert.Throws<ArgumentException>(() => Workbook.Load(text));

            // A zip package without a workbook part is refused as well.
            string package = Path.Combine(folder, "package.xlsx");
            // A real zip package with a content types part is built, so this second case gets past
            // the zip layer and only lacks a workbook.
            using (System.IO.Compression.ZipArchive zip = System.IO.Compression.ZipFile.Open(package, System.IO.Compression.ZipArchiveMode.Create))
            {
                // The content types part declares only txt files, so the package names no workbook
                // part.
                using (StreamWriter writer = new StreamWriter(zip.CreateEntry("[Content_Types].xml").Open()))
                    writer.Write("<?xml version=\"1.0\" encoding=\"UTF-8\"?><Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"txt\" ContentType=\"text/plain\"/></Types>");
                using (StreamWriter writer = new StreamWriter(zip.CreateEntry("notes.txt").Open()))
                    writer.Write("no workbook");
            }
            // A valid package without a workbook part meets the same ArgumentException as plain
            // text.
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
            // The int -3 comes back as the double -3d.
            durations.Rows[2].Cells[1].Value = -3;
            // ApplyTo is non-public and is picked by its exact parameter types. It puts the
            // formula into row 3, column 1, that is B4; the trailing 0 is passed as the flags
            // value.
            typeof(Formula).GetMethod("ApplyTo", BindingFlags.Instance | BindingFlags.NonPublic, null,
                new[] { typeof(WorksheetRow), typeof(short), typeof(Formula).Assembly.GetType("Infragistics.Documents.Excel.ApplyFormulaFlags", true) }, null)
                .Invoke(Formula.Parse("=SUM(B2:B3)*2", CellReferenceMode.A1), new object[] { durations.Rows[3], (short)1, 0 });
            Worksheet checks = workbook.Worksheets.Add("Checks");
            // The date and the two booleans on the second sheet check value types the .xls format
            // stores differently from numbers.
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
            // The formula text comes back unchanged after the .xls round trip.
            Assert.Equal("=SUM(B2:B3)*2", formula.ToString(CellReferenceMode.A1));
            // The cached value is read without recalculating: (12.5 + -3) * 2 = 9.5 * 2 = 19.
            Assert.Equal(19d, ((Infragistics.Documents.Excel.CalcEngine.ExcelCalcValue)formula.GetType().GetProperty("CalculatedValue").GetValue(formula)).Value);
            Worksheet loadedChecks = loaded.Worksheets["Checks"];
            Assert.Equal(new DateTime(2024, 3, 15), loadedChecks.Rows[0].Cells[0].Value);
            Assert.Equal(true, loadedChecks.Rows[0].Cells[1].Value);
            Assert.Equal(false, loadedChecks.Rows[1].Cells[1].Value);
        }

        /// <summary>
        /// Puts a formula into a cell through the non-public ApplyTo, the same way as in the test
        /// above. The column is cast to short because ApplyTo takes it as short and reflection does
        /// not convert an int argument for that parameter.
        /// </summary>
        private static void ApplyFormula(Worksheet sheet, int row, int column, string formula)
        {
            typeof(Formula).GetMethod("ApplyTo", BindingFlags.Instance | BindingFlags.NonPublic, null,
                new[] { typeof(WorksheetRow), typeof(short), typeof(Formula).Assembly.GetType("Infragistics.Documents.Excel.ApplyFormulaFlags", true) }, null)
                .Invoke(Formula.Parse(formula, CellReferenceMode.A1), new object[] { sheet.Rows[row], (short)column, 0 });
        }

        // The formula of the cell as text, and its value calculated anew.
        private static string FormulaAndValue(Worksheet sheet, int row, int column)
        {
            // Recalculates every formula of the workbook first, so the value read reflects any
            // cell changed since the last call.
            sheet.Workbook.Recalculate();
            // GetCellCalcReference is non-public and takes the column as short; it gives the
            // calculation engine's view of the cell.
            object reference = typeof(WorksheetRow).GetMethod("GetCellCalcReference", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(sheet.Rows[row], new object[] { (short)column });
            // Value of the ExcelCalcValue is the raw result: a double, a string, or an error value
            // such as #NAME?, which is how the error shows in the returned text.
            object value = ((Infragistics.Documents.Excel.CalcEngine.ExcelCalcValue)reference.GetType().GetProperty("Value").GetValue(reference)).Value;
            // Formula text and value joined by one space, e.g. "=Rate*10 50". A cell holding no
            // Formula makes the cast throw.
            return ((Formula)sheet.Rows[row].Cells[column].Value).ToString(CellReferenceMode.A1) + " " + value;
        }

        /// <summary>
        /// Builds the same workbook in either file format. Rate is scoped to the workbook, Base to
        /// the sheet Daten; Lager 7!B2 holds 21 and B3 holds 5.
        /// </summary>
        private static Workbook CreateWorkbookWithNames(WorkbookFormat format)
        {
            Workbook workbook = new Workbook(format);
            Worksheet data = workbook.Worksheets.Add("Daten");
            // The space in the sheet name forces quotes around it in every reference below.
            Worksheet store = workbook.Worksheets.Add("Lager 7");
            store.Rows[1].Cells[1].Value = 21d;
            store.Rows[2].Cells[1].Value = 5d;
            // A workbook-scoped name with a comment that has to survive the save.
            workbook.NamedReferences.Add("Rate", "='Lager 7'!$B$3").Comment = "per part";
            // The third argument scopes the name to the sheet Daten, so a lookup without that
            // scope does not find it.
            workbook.NamedReferences.Add("Base", "='Lager 7'!$B$2", data);
            // 21 * 2 = 42.
            ApplyFormula(data, 0, 0, "='Lager 7'!B2*2");
            // Rate is B3, so 5 * 10 = 50.
            ApplyFormula(data, 1, 0, "=Rate*10");
            // SUM(21, 5) + Base 21 = 47.
            ApplyFormula(data, 2, 0, "=SUM('Lager 7'!B2:B3)+Base");
            return workbook;
        }

        [Fact]
        public void XlsWorkbookWithNamesAndSheetReferencesKeepsItsFormulasAndValues()
        {
            string path = Path.Combine(folder, "names.xls");
            Workbook workbook = CreateWorkbookWithNames(WorkbookFormat.Excel97To2003);
            // The value is checked once before saving, so a wrong result after loading points at
            // the file and not at the formula itself.
            Assert.Equal("=Rate*10 50", FormulaAndValue(workbook.Worksheets[0], 1, 0));
            workbook.Save(path);

            Workbook loaded = Workbook.Load(path);

            Worksheet data = loaded.Worksheets["Daten"];
            // Find without a scope looks only among workbook-scoped names.
            NamedReference rate = loaded.NamedReferences.Find("Rate");
            Assert.Equal("='Lager 7'!$B$3", rate.Formula.ToString(CellReferenceMode.A1));
            Assert.Equal("per part", rate.Comment);
            Assert.Equal("='Lager 7'!$B$2", loaded.NamedReferences.Find("Base", data).Formula.ToString(CellReferenceMode.A1));
            // Base is scoped to Daten, so a search without scope returns null.
            Assert.Null(loaded.NamedReferences.Find("Base"));
            Assert.Equal("='Lager 7'!B2*2 42", FormulaAndValue(data, 0, 0));
            Assert.Equal("=Rate*10 50", FormulaAndValue(data, 1, 0));
            Assert.Equal("=SUM('Lager 7'!B2:B3)+Base 47", FormulaAndValue(data, 2, 0));

            // A change of the cell the name stands for recalculates the formula that reads the name.
            loaded.Worksheets["Lager 7"].Rows[2].Cells[1].Value = 7d;
            Assert.Equal("=Rate*10 70", FormulaAndValue(data, 1, 0));

            // Through .xlsx the file keeps the value of the formula with the name, not #NAME?.
            string xlsx = Path.Combine(folder, "names.xlsx");
            // A fresh workbook from the same builder goes through .xlsx. The cached value 50 is
            // read straight from the loaded formula without any recalculation.
            CreateWorkbookWithNames(WorkbookFormat.Excel2007).Save(xlsx);
            Formula named = (Formula)Workbook.Load(xlsx).Worksheets[0].Rows[1].Cells[0].Value;
            Assert.Equal(50d, ((Infragistics.Documents.Excel.CalcEngine.ExcelCalcValue)named.GetType().GetProperty("CalculatedValue").GetValue(named)).Value);
        }

        [Fact]
        public void NamesThatReadEachOtherInACircleGiveTheNameError()
        {
            Workbook workbook = new Workbook(WorkbookFormat.Excel97To2003);
            Worksheet data = workbook.Worksheets.Add("Daten");
            // First is the constant 5, so Second = 6 and Second*2 = 12.
            NamedReference first = workbook.NamedReferences.Add("First", "=5");
            workbook.NamedReferences.Add("Second", "=First+1");
            ApplyFormula(data, 0, 0, "=Second*2");
            Assert.Equal("=Second*2 12", FormulaAndValue(data, 0, 0));

            // First now reads Second, which reads First: a circle with no value, which calculates
            // to the name error.
            first.SetFormula("=Second+1");
            Assert.Equal("=Second*2 #NAME?", FormulaAndValue(data, 0, 0));
        }

        [Fact]
        public void CountIfKeepsTheOperatorBeforeAWildcard()
        {
            Workbook workbook = new Workbook(WorkbookFormat.Excel2007);
            Worksheet fruit = workbook.Worksheets.Add("Fruit");
            string[] names = { "apple", "banana", "cherry", "date" };
            for (int i = 0; i < names.Length; i++)
                fruit.Rows[i].Cells[0].Value = names[i];
            // "<>a*" counts texts that do not start with "a".
            ApplyFormula(fruit, 0, 1, "=COUNTIF(A1:A4,\"<>a*\")");
            ApplyFormula(fruit, 1, 1, "=COUNTIF(A1:A4,\"<c*\")");

            // banana, cherry and date do not start with "a": 3.
            Assert.Equal("=COUNTIF(A1:A4,\"<>a*\") 3", FormulaAndValue(fruit, 0, 1));
            // Less than "c*" compares as text: apple and banana are lower, while cherry is greater
            // because "h" sorts after "*": 2.
            Assert.Equal("=COUNTIF(A1:A4,\"<c*\") 2", FormulaAndValue(fruit, 1, 1));
        }

        [Fact]
        public void DateTakesAZeroMonthOrDayFromTheMonthBeforeAndDateValueDropsTheTime()
        {
            Workbook workbook = new Workbook(WorkbookFormat.Excel2007);
            Worksheet dates = workbook.Worksheets.Add("Dates");
            // Multiplying by 1 makes the result the plain serial number rather than a formatted
            // date.
            ApplyFormula(dates, 0, 0, "=DATE(2020,3,0)*1");
            ApplyFormula(dates, 1, 0, "=DATE(2020,0,1)*1");
            ApplyFormula(dates, 2, 0, "=DATEVALUE(\"2020-03-15 13:45\")*1");

            // Day 0 of month 3 is the last day of month 2: serial 43890, one below day 1 of month
            // 3 at 43891.
            Assert.Equal("=DATE(2020,3,0)*1 43890", FormulaAndValue(dates, 0, 0));
            // Month 0 is month 12 of the year before, so day 1 of it is serial 43800.
            Assert.Equal("=DATE(2020,0,1)*1 43800", FormulaAndValue(dates, 1, 0));
            // DATEVALUE ignores the time of day: serial 43905, which is 43891 + 14, a whole number
            // with no fraction of a day.
            Assert.Equal("=DATEVALUE(\"2020-03-15 13:45\")*1 43905", FormulaAndValue(dates, 2, 0));
        }

        [Fact]
        public void FinancialFunctionsTakeAZeroRateAndAFractionalLife()
        {
            Workbook workbook = new Workbook(WorkbookFormat.Excel2007);
            Worksheet loans = workbook.Worksheets.Add("Loans");
            // With a zero rate each formula falls back to plain sums instead of dividing by the
            // rate.
            ApplyFormula(loans, 0, 0, "=FV(0,10,-100,-1000)");
            ApplyFormula(loans, 1, 0, "=PV(0,10,-100,-1000)");
            ApplyFormula(loans, 2, 0, "=PMT(0,10,-1000,-500)");
            ApplyFormula(loans, 3, 0, "=SLN(1000,0,2.5)");
            ApplyFormula(loans, 4, 0, "=SYD(1000,0,1.5,1)");

            // FV = -(pv + pmt * nper) = -(-1000 + -100 * 10) = 2000.
            Assert.Equal("=FV(0,10,-100,-1000) 2000", FormulaAndValue(loans, 0, 0));
            // PV = -(fv + pmt * nper) = -(-1000 - 1000) = 2000.
            Assert.Equal("=PV(0,10,-100,-1000) 2000", FormulaAndValue(loans, 1, 0));
            // PMT = -(pv + fv) / nper = 1500 / 10 = 150.
            Assert.Equal("=PMT(0,10,-1000,-500) 150", FormulaAndValue(loans, 2, 0));
            // SLN with a life of 2.5: (1000 - 0) / 2.5 = 400.
            Assert.Equal("=SLN(1000,0,2.5) 400", FormulaAndValue(loans, 3, 0));
            // SYD = (cost - salvage) * (life - per + 1) * 2 / (life * (life + 1)) = 1000 * 1.5 * 2
            // / (1.5 * 2.5) = 3000 / 3.75 = 800.
            Assert.Equal("=SYD(1000,0,1.5,1) 800", FormulaAndValue(loans, 4, 0));
        }

        [Fact]
        public void FindOfEmptyTextAndSubstituteOfAMissingInstance()
        {
            Workbook workbook = new Workbook(WorkbookFormat.Excel2007);
            Worksheet texts = workbook.Worksheets.Add("Texts");
            ApplyFormula(texts, 0, 0, "=FIND(\"\",\"abc\")");
            ApplyFormula(texts, 1, 0, "=FIND(\"\",\"abc\",3)");
            ApplyFormula(texts, 2, 0, "=SUBSTITUTE(\"abcabc\",\"b\",\"X\",4)");

            // Empty text is found at the start position, which is 1 by default.
            Assert.Equal("=FIND(\"\",\"abc\") 1", FormulaAndValue(texts, 0, 0));
            // With a start of 3, the empty text is found at 3.
            Assert.Equal("=FIND(\"\",\"abc\",3) 3", FormulaAndValue(texts, 1, 0));
            // "abcabc" holds only two "b"s, so instance 4 does not exist and the text comes back
            // unchanged.
            Assert.Equal("=SUBSTITUTE(\"abcabc\",\"b\",\"X\",4) abcabc", FormulaAndValue(texts, 2, 0));
        }

        [Fact]
        public void ExponDistTakesXBeforeLambdaAndPermutCountsEveryOrder()
        {
            Workbook workbook = new Workbook(WorkbookFormat.Excel2007);
            Worksheet stats = workbook.Worksheets.Add("Stats");
            // EXPONDIST(x, lambda, FALSE) is the density lambda * e^(-lambda * x) = 2 * e^-2 ≈
            // 0.27067; times 10000 and rounded that is 2707. With the arguments swapped it would
            // be e^-0.5 / 2 ≈ 0.3033.
            ApplyFormula(stats, 0, 0, "=ROUND(EXPONDIST(1,2,FALSE)*10000,0)");
            // A lambda of 0 is out of range and gives #NUM!.
            ApplyFormula(stats, 1, 0, "=EXPONDIST(1,0,TRUE)");
            ApplyFormula(stats, 2, 0, "=PERMUT(5,3)");
            ApplyFormula(stats, 3, 0, "=PERMUT(4,4)");

            Assert.Equal("=ROUND(EXPONDIST(1,2,FALSE)*10000,0) 2707", FormulaAndValue(stats, 0, 0));
            Assert.Equal("=EXPONDIST(1,0,TRUE) #NUM!", FormulaAndValue(stats, 1, 0));
            // PERMUT(5,3) = 5 * 4 * 3 = 60; PERMUT(4,4) = 4! = 24.
            Assert.Equal("=PERMUT(5,3) 60", FormulaAndValue(stats, 2, 0));
            Assert.Equal("=PERMUT(4,4) 24", FormulaAndValue(stats, 3, 0));
        }

        [Fact]
        public void ReferenceOperatorsGiveTheLeftOperandsErrorWhenBothAreErrors()
        {
            // The intersection, range and union operators, picked by the class name suffix.
            foreach (string name in new[] { "XLIntersect", "XLRange", "XLUnion" })
            {
                // The function classes are non-public; the true argument lets Activator use their
                // non-public constructor.
                var function = (ExcelCalcFunction)Activator.CreateInstance(
                    typeof(Formula).Assembly.GetType("Infragistics.Documents.Excel.CalcEngine.UltraCalcFunction" + name, true), true);
                // The stack has a non-public constructor with two parameters, both given null
                // here.
                var stack = (ExcelCalcNumberStack)Activator.CreateInstance(
                    typeof(ExcelCalcNumberStack), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { null, null }, null);
                // The left operand is pushed first and the right one second, so the right operand
                // sits on top of the stack.
                stack.Push(new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA)));
                stack.Push(new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Reference)));

                // The evaluation with 2 arguments takes both operands off the stack and pushes one
                // result.
                function.PerformEvaluation(stack, 2);

                // The name is put on both sides so that a failing check shows which operator gave
                // the wrong error code.
                Assert.Equal(name + " " + ExcelCalcErrorCode.NA, name + " " + stack.Pop().ToErrorValue().Code);
            }
        }

        [Fact]
        public void XlsWithNamesWrittenByLibreOfficeLoadsAndIsSavedBack()
        {
            // NamesMadeWithLibreOffice.xls: the name Rate ('Lager 7'!$B$3), Daten!A1:A3 ='Lager 7'!B2*2, =Rate*10,
            // =SUM('Lager 7'!B2:B3)+Rate, and A4 a reference to a sheet of another file that LibreOffice wrote as a
            // sheet it does not know (an EXTERNSHEET entry of index -1).
            Workbook workbook = Workbook.Load(TestDataPath("NamesMadeWithLibreOffice.xls"));
            string path = Path.Combine(folder, "resaved.xls");
            workbook.Save(path);

            // The same checks run on the workbook as loaded and on the copy saved from it.
            foreach (Workbook loaded in new[] { workbook, Workbook.Load(path) })
            {
                Worksheet data = loaded.Worksheets["Daten"];
                Assert.Equal("='Lager 7'!$B$3", loaded.NamedReferences.Find("Rate").Formula.ToString(CellReferenceMode.A1));
                Assert.Equal("='Lager 7'!B2*2 42", FormulaAndValue(data, 0, 0));
                Assert.Equal("=Rate*10 50", FormulaAndValue(data, 1, 0));
                // SUM(21, 5) + Rate 5 = 31.
                Assert.Equal("=SUM('Lager 7'!B2:B3)+Rate 31", FormulaAndValue(data, 2, 0));
                // The unresolved reference loads as #REF! and calculates to #REF!.
                Assert.Equal("=#REF!*2 #REF!", FormulaAndValue(data, 3, 0));
            }
        }

        [Fact]
        public void BuiltInNamesAreSavedAsBuiltInNames()
        {
            // The print area of a sheet and the hidden filter database name of its filter region are built-in names:
            // .xls writes them by their number, .xlsx with the _xlnm. prefix; both are read back by their text.
            Workbook workbook = new Workbook(WorkbookFormat.Excel97To2003);
            Worksheet parts = workbook.Worksheets.Add("Parts");
            parts.Rows[0].Cells[0].Value = "Name";
            parts.Rows[1].Cells[0].Value = "Bracket";
            // Print_Area is scoped to the sheet Parts.
            workbook.NamedReferences.Add("Print_Area", "=Parts!$A$1:$B$2", parts);
            // Setting a filter region also makes the sheet's hidden filter database name.
            parts.FilterSettings.SetRegion("A1:A2");
            string path = Path.Combine(folder, "builtin.xls");
            workbook.Save(path);

            Workbook loaded = Workbook.Load(path);

            Assert.Equal("=Parts!$A$1:$B$2", loaded.NamedReferences.Find("Print_Area", loaded.Worksheets[0]).Formula.ToString(CellReferenceMode.A1));
            // Hidden names are not part of NamedReferences; they sit in a non-public list of the
            // workbook.
            var hidden = (System.Collections.Generic.List<NamedReference>)typeof(Workbook).GetProperty("HiddenNamedReferences", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(loaded);
            NamedReference filter = Assert.Single(hidden);
            Assert.Equal("_FilterDatabase", filter.Name);
            // The hidden name is scoped to the sheet, not to the workbook.
            Assert.Same(loaded.Worksheets[0], filter.Scope);
            Assert.Equal("=Parts!$A$1:$A$2", filter.Formula.ToString(CellReferenceMode.A1));
            // The scan looks for the name as UTF-16 text anywhere in the saved bytes; finding it
            // would mean it was written as text and not by its number.
            byte[] name = System.Text.Encoding.Unicode.GetBytes("Print_Area");
            byte[] bytes = File.ReadAllBytes(path);
            Assert.DoesNotContain(Enumerable.Range(0, bytes.Length - name.Length), i => bytes.Skip(i).Take(name.Length).SequenceEqual(name));

            // The non-public SetCurrentFormatInternal turns the loaded .xls workbook into the 2007
            // format, so the next Save writes .xlsx.
            typeof(Workbook).GetMethod("SetCurrentFormatInternal", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(loaded, new object[] { WorkbookFormat.Excel2007 });
            string xlsx = Path.Combine(folder, "builtin.xlsx");
            loaded.Save(xlsx);
            using (System.IO.Compression.ZipArchive zip = System.IO.Compression.ZipFile.OpenRead(xlsx))
            using (StreamReader reader = new StreamReader(zip.GetEntry("xl/workbook.xml").Open()))
            {
                string workbookXml = reader.ReadToEnd();
                Assert.Contains("name=\"_xlnm.Print_Area\"", workbookXml);
                Assert.Contains("name=\"_xlnm._FilterDatabase\"", workbookXml);
            }
        }

        [Fact]
        public void XlsCommentsAndPictureAreSavedAndLoadedBack()
        {
            string path = Path.Combine(folder, "checked.xls");
            Workbook workbook = new Workbook(WorkbookFormat.Excel97To2003);
            Worksheet parts = workbook.Worksheets.Add("Parts");
            parts.Rows[1].Cells[0].Value = "4711/A";
            WorksheetCellComment comment = new WorksheetCellComment();
            comment.Author = "Anna Muster";
            comment.Text = new FormattedString("Checked by job 4711");
            // Only this comment is made visible; the second sheet's comment keeps the default and
            // has to load as not visible.
            comment.Visible = true;
            parts.Rows[1].Cells[0].Comment = comment;
            System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(4, 3);
            bitmap.SetPixel(1, 2, System.Drawing.Color.Red);
            WorksheetImage image = new WorksheetImage(bitmap);
            // Placed by twips, so the corner cells and the positions inside them are derived from
            // the row heights and column widths.
            image.SetBoundsInTwips(parts, new System.Drawing.Rectangle(3000, 600, 1500, 900), false);
            parts.Shapes.Add(image);
            // A second sheet's drawing takes the next shape ids; its note finds its own comment.
            Worksheet log = workbook.Worksheets.Add("Log");
            WorksheetCellComment logComment = new WorksheetCellComment();
            logComment.Author = "Job server";
            logComment.Text = new FormattedString("Step 2 of 3");
            log.Rows[4].Cells[2].Comment = logComment;
            workbook.Save(path);

            Workbook loaded = Workbook.Load(path);

            Worksheet loadedParts = loaded.Worksheets["Parts"];
            WorksheetCellComment loadedComment = loadedParts.Rows[1].Cells[0].Comment;
            Assert.Equal("Anna Muster", loadedComment.Author);
            Assert.Equal("Checked by job 4711", loadedComment.Text.UnformattedString);
            Assert.True(loadedComment.Visible);
            WorksheetImage loadedImage = Assert.IsType<WorksheetImage>(Assert.Single(loadedParts.Shapes));
            // Corner cells are compared by their text address.
            Assert.Equal(image.TopLeftCornerCell.ToString(), loadedImage.TopLeftCornerCell.ToString());
            Assert.Equal(image.BottomRightCornerCell.ToString(), loadedImage.BottomRightCornerCell.ToString());
            // The points in the corner cells go in 1/1024 of a column's width and 1/256 of a row's height.
            Assert.InRange(loadedImage.TopLeftCornerPosition.X, image.TopLeftCornerPosition.X - 0.2f, image.TopLeftCornerPosition.X + 0.2f);
            Assert.InRange(loadedImage.BottomRightCornerPosition.Y, image.BottomRightCornerPosition.Y - 0.4f, image.BottomRightCornerPosition.Y + 0.4f);
            System.Drawing.Bitmap loadedBitmap = new System.Drawing.Bitmap(loadedImage.Image);
            Assert.Equal(System.Drawing.Color.Red.ToArgb(), loadedBitmap.GetPixel(1, 2).ToArgb());
            WorksheetCellComment loadedLogComment = loaded.Worksheets["Log"].Rows[4].Cells[2].Comment;
            Assert.Equal("Job server", loadedLogComment.Author);
            Assert.Equal("Step 2 of 3", loadedLogComment.Text.UnformattedString);
            Assert.False(loadedLogComment.Visible);
        }

        [Fact]
        public void XlsWithCommentAndAutoFilterWrittenByLibreOfficeLoadsTheCommentAndTheFilter()
        {
            // CommentAndAutoFilterMadeWithLibreOffice.xls (LibreOffice Calc 7.4, "MS Excel 97"): the sheet Parts with
            // Part, Status, Weight in A1:C1 and three parts below, an autofilter over A1:C4 whose column Status shows
            // "Released", and on B2 the hidden comment "Released after the check of job 4711" by Anna Muster.
            Workbook workbook = Workbook.Load(TestDataPath("CommentAndAutoFilterMadeWithLibreOffice.xls"));

            // The data file's sheet holds the comment and the autofilter described above.
            Worksheet parts = workbook.Worksheets["Parts"];
            WorksheetCellComment comment = parts.Rows[1].Cells[1].Comment;
            Assert.Equal("Anna Muster", comment.Author);
            Assert.Equal("Released after the check of job 4711", comment.Text.UnformattedString);
            // The comment is hidden in the file and loads as not visible.
            Assert.False(comment.Visible);
            // The drop-down arrows of the autofilter are objects of the drawing, but no shapes of the sheet.
            Assert.Empty(parts.Shapes);
            // Row 1 is the first data row; its Status is "Released".
            Assert.Equal("Released", parts.Rows[1].Cells[1].Value);
            // The region comes from the sheet's _FilterDatabase name; the AUTOFILTER record of the column Status holds
            // the condition equal to "Released" (not marked as a value picked from the list).
            Assert.Equal("A1:C4", parts.FilterSettings.Region.ToString());
            // Column 0 of the region has no filter.
            Assert.Null(parts.FilterSettings.GetFilter(0));
            Assert.IsType<Infragistics.Documents.Excel.Filtering.CustomFilter>(parts.FilterSettings.GetFilter(1));
            // ReapplyFilters evaluates the loaded condition again and sets the rows' Hidden flags
            // from it.
            parts.FilterSettings.ReapplyFilters();
            // Rows 1 and 3 show "Released" and stay visible; row 2 is hidden.
            Assert.Equal(new[] { false, true, false }, new[] { 1, 2, 3 }.Select(r => parts.Rows[r].Hidden).ToArray());
        }

        [Fact]
        public void XlsAutoFilterIsSavedAndLoadedBackWithItsFilter()
        {
            string path = Path.Combine(folder, "filtered.xls");
            Workbook workbook = new Workbook(WorkbookFormat.Excel97To2003);
            Worksheet parts = workbook.Worksheets.Add("Parts");
            // Row 0 is the header; rows 1 to 4 hold Released, In work, Released and Obsolete.
            string[] statuses = { "Status", "Released", "In work", "Released", "Obsolete" };
            for (int i = 0; i < statuses.Length; i++)
            {
                parts.Rows[i].Cells[0].Value = i == 0 ? "Part" : "P" + i;
                parts.Rows[i].Cells[1].Value = statuses[i];
            }

            parts.FilterSettings.SetRegion("A1:B5");
            // Column 1 keeps Released and Obsolete; false leaves blanks out, as the check after
            // loading confirms.
            parts.FilterSettings.ApplyFixedValuesFilter(1, false, "Released", "Obsolete");
            workbook.Save(path);

            Worksheet loaded = Workbook.Load(path).Worksheets["Parts"];

            // The region and the filter come back from the file.
            Assert.Equal("A1:B5", loaded.FilterSettings.Region.ToString());
            Assert.Null(loaded.FilterSettings.GetFilter(0));
            var filter = Assert.IsType<Infragistics.Documents.Excel.Filtering.FixedValuesFilter>(loaded.FilterSettings.GetFilter(1));
            // The values come back in the order given.
            Assert.Equal(new[] { "Released", "Obsolete" }, filter.DisplayValues.ToArray());
            Assert.False(filter.IncludeBlanks);
            // Only row 2, "In work", is hidden after loading; rows 1, 3 and 4 match one of the two
            // values.
            Assert.Equal(new[] { false, true, false, false }, new[] { 1, 2, 3, 4 }.Select(r => loaded.Rows[r].Hidden).ToArray());
            // The drop-down buttons of the filter are objects of the drawing, but no shapes of the sheet.
            Assert.Empty(loaded.Shapes);
        }

        [Fact]
        public void XlsFiltersBeyondAnAutoFilterRecordAndFiltersOfTableColumnsComeBack()
        {
            // Three texts and blanks need an AUTOFILTER12 record with its conditions in ContinueFrt12 records, a fill
            // one with the differential format of the colour, a top filter an AUTOFILTER record with its count; a table's column keeps a value filter in its field and an
            // average filter in an AUTOFILTER12 record of the table.
            string path = Path.Combine(folder, "filters.xls");
            Workbook workbook = new Workbook(WorkbookFormat.Excel97To2003);
            // P4 has no status, so the Status column holds a blank for the filter that includes
            // blanks.
            object[,] cells = { { "Part", "Status", "Weight" }, { "P1", "Released", 4d }, { "P2", "In work", 12d }, { "P3", "Obsolete", 7d }, { "P4", null, 9d } };
            Worksheet parts = workbook.Worksheets.Add("Parts");
            Worksheet stock = workbook.Worksheets.Add("Stock");
            for (int r = 0; r < cells.GetLength(0); r++)
                for (int c = 0; c < cells.GetLength(1); c++)
                    parts.Rows[r].Cells[c].Value = stock.Rows[r].Cells[c].Value = cells[r, c];
            parts.FilterSettings.SetRegion("A1:C5");
            // true makes this filter include blanks, on top of the three texts.
            parts.FilterSettings.ApplyFixedValuesFilter(1, true, "Released", "Obsolete", "In work");
            // The two highest weights of column 2.
            parts.FilterSettings.ApplyTopOrBottomFilter(2, Infragistics.Documents.Excel.Filtering.TopOrBottomFilterType.TopValues, 2);
            // A fill filter on column 0 with a solid colour the cells do not carry.
            parts.FilterSettings.ApplyFillFilter(0, CellFill.CreateSolidFill(Color.FromArgb(0xFF, 0xE6, 0x99)));
            // Tables.Add is reached through CallInternal; the null argument fits any parameter
            // type, so the overload is picked by the other four arguments.
            var table = (WorksheetTable)CallInternal(stock.Tables, "Add", stock.GetRegion("A1:C5"), true, workbook.StandardTableStyles["TableStyleMedium2"], null, false);
            table.IsFilterUIVisible = true;
            // FixedValuesFilter has a non-public constructor that takes the table column it
            // belongs to.
            var released = (Infragistics.Documents.Excel.Filtering.FixedValuesFilter)Activator.CreateInstance(typeof(Infragistics.Documents.Excel.Filtering.FixedValuesFilter), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { table.Columns[1] }, null);
            released.DisplayValues.Add("Released");
            // The Filter property has a non-public setter, fetched with GetSetMethod(true).
            typeof(WorksheetTableColumn).GetProperty("Filter").GetSetMethod(true).Invoke(table.Columns[1], new object[] { released });
            // An above-average filter with the average 8: the weights 4, 12, 7 and 9 add up to 32,
            // and 32 / 4 = 8.
            object aboveAverage = Activator.CreateInstance(typeof(Infragistics.Documents.Excel.Filtering.AverageFilter), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { table.Columns[2], Infragistics.Documents.Excel.Filtering.AverageFilterType.AboveAverage, 8d }, null);
            typeof(WorksheetTableColumn).GetProperty("Filter").GetSetMethod(true).Invoke(table.Columns[2], new[] { aboveAverage });
            workbook.Save(path);

            Workbook loaded = Workbook.Load(path);

            var filterSettings = loaded.Worksheets["Parts"].FilterSettings;
            var values = Assert.IsType<Infragistics.Documents.Excel.Filtering.FixedValuesFilter>(filterSettings.GetFilter(1));
            Assert.Equal(new[] { "Released", "Obsolete", "In work" }, values.DisplayValues.ToArray());
            // The blanks flag set with the three texts comes back too.
            Assert.True(values.IncludeBlanks);
            var top = Assert.IsType<Infragistics.Documents.Excel.Filtering.TopOrBottomFilter>(filterSettings.GetFilter(2));
            Assert.Equal(Infragistics.Documents.Excel.Filtering.TopOrBottomFilterType.TopValues, top.Type);
            Assert.Equal(2, top.Value);
            var fill = Assert.IsType<Infragistics.Documents.Excel.Filtering.FillFilter>(filterSettings.GetFilter(0));
            // CellFill is compared by value, so a fill rebuilt the same way counts as equal.
            Assert.Equal(CellFill.CreateSolidFill(Color.FromArgb(0xFF, 0xE6, 0x99)), fill.Fill);
            WorksheetTable loadedTable = Assert.Single(loaded.Worksheets["Stock"].Tables);
            // The table's filter buttons stay shown.
            Assert.True(loadedTable.IsFilterUIVisible);
            // The table's first column had no filter and loads without one.
            Assert.Null(loadedTable.Columns[0].Filter);
            var loadedReleased = Assert.IsType<Infragistics.Documents.Excel.Filtering.FixedValuesFilter>(loadedTable.Columns[1].Filter);
            Assert.Equal(new[] { "Released" }, loadedReleased.DisplayValues.ToArray());
            var average = Assert.IsType<Infragistics.Documents.Excel.Filtering.AverageFilter>(loadedTable.Columns[2].Filter);
            Assert.Equal(Infragistics.Documents.Excel.Filtering.AverageFilterType.AboveAverage, average.Type);
            // The stored average 8 comes back as set.
            Assert.Equal(8d, average.Average);
        }

        [Fact]
        public void XlsTableIsSavedAndLoadedBackWithItsStyleAndSortOrder()
        {
            string path = Path.Combine(folder, "stock.xls");
            Workbook workbook = new Workbook(WorkbookFormat.Excel97To2003);
            Worksheet stock = workbook.Worksheets.Add("Stock");
            object[,] cells = { { "Part", "Qty" }, { "Bracket", 4d }, { "Bolt", 12d }, { "Washer", 7d } };
            for (int r = 0; r < cells.GetLength(0); r++)
                for (int c = 0; c < cells.GetLength(1); c++)
                    stock.Rows[r].Cells[c].Value = cells[r, c];
            // A table over A1:B4 with a header row and the TableStyleLight9 style, added through
            // the non-public Add.
            var table = (WorksheetTable)CallInternal(stock.Tables, "Add", stock.GetRegion("A1:B4"), true, workbook.StandardTableStyles["TableStyleLight9"], null, false);
            table.DisplayBandedRows = true;
            table.DisplayFirstColumnFormatting = true;
            // A descending sort on the Qty column.
            table.SortSettings.SortConditions.Add(table.Columns[1], new Infragistics.Documents.Excel.Sorting.OrderedSortCondition(Infragistics.Documents.Excel.Sorting.SortDirection.Descending));
            workbook.Save(path);

            Worksheet loaded = Workbook.Load(path).Worksheets["Stock"];

            WorksheetTable loadedTable = Assert.Single(loaded.Tables);
            // The table got its name when it was added; that name has to survive save and load.
            Assert.Equal(table.Name, loadedTable.Name);
            Assert.Equal("A1:B4", loadedTable.WholeTableRegion.ToString());
            Assert.True(loadedTable.IsHeaderRowVisible);
            Assert.Equal(new[] { "Part", "Qty" }, loadedTable.Columns.Select(c => c.Name).ToArray());
            Assert.Equal("TableStyleLight9", loadedTable.Style.Name);
            Assert.True(loadedTable.DisplayBandedRows);
            Assert.True(loadedTable.DisplayFirstColumnFormatting);
            // Banded columns were never switched on, so they load off.
            Assert.False(loadedTable.DisplayBandedColumns);
            var sort = Assert.Single(loadedTable.SortSettings.SortConditions);
            // The sort key has to be the loaded table's own column object, not a copy.
            Assert.Same(loadedTable.Columns[1], sort.Key);
            Assert.IsType<Infragistics.Documents.Excel.Sorting.OrderedSortCondition>(sort.Value);
            Assert.Equal(Infragistics.Documents.Excel.Sorting.SortDirection.Descending, sort.Value.SortDirection);
        }

        [Fact]
        public void XlsWorkbookKeepsDatesMergedCellsColumnWidthsFillAndStyle()
        {
            string path = Path.Combine(folder, "lager.xls");
            Workbook workbook = new Workbook(WorkbookFormat.Excel97To2003);
            Worksheet lager = workbook.Worksheets.Add("Lager 7");
            lager.Rows[0].Cells[0].Value = new DateTime(2022, 6, 30);
            // CellFormat gives the cell's non-public format; the date format string has to come
            // back as text.
            CellFormat(lager.Rows[0], 0).FormatString = "dd.mm.yyyy";
            lager.Rows[1].Cells[0].Value = "Schraube";
            // The fill is set through the non-public SetValue with CellFormatValue.Fill.
            CallInternal(CellFormat(lager.Rows[1], 0), "SetValue", CellFormatValue.Fill, CellFill.CreateSolidFill(Color.FromArgb(0xFF, 0xE6, 0x99)));
            // Row 2, columns 0 to 2, loads back as A3:C3.
            lager.MergedCellsRegions.Add(2, 0, 2, 2);
            // OnColumnBlockLoaded sets column 1 alone (first 1, last 1) to a width of 6400, in
            // 256ths of a character width: 6400 / 256 = 25 characters.
            CallInternal(lager, "OnColumnBlockLoaded", (short)1, (short)1, 6400, false, (byte)0, null, true);
            // A user-defined style copied from the Normal style's format, then given a thick
            // bottom border.
            WorkbookStyle style = workbook.Styles.AddUserDefinedStyle(workbook.Styles.NormalStyle.StyleFormat, "Pruefstil");
            style.StyleFormat.BottomBorderStyle = CellBorderLineStyle.Thick;
            lager.Rows[3].Cells[0].Value = "geprueft";
            // The cell format's Style property is non-public and is set by reflection.
            CellFormat(lager.Rows[3], 0).GetType().GetProperty("Style", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(CellFormat(lager.Rows[3], 0), style);
            workbook.Save(path);

            Worksheet sheet = Workbook.Load(path).Worksheets["Lager 7"];
            Assert.Equal(new DateTime(2022, 6, 30), sheet.Rows[0].Cells[0].Value);
            // The date's format string is read back from the loaded cell's format.
            Assert.Equal("dd.mm.yyyy", CellFormat(sheet.Rows[0], 0).FormatString);
            CellFillPattern fill = (CellFillPattern)CallInternal(CellFormat(sheet.Rows[1], 0), "GetValue", CellFormatValue.Fill);
            Assert.Equal(Color.FromArgb(0xFF, 0xE6, 0x99), fill.BackgroundColorInfo.Color);
            Assert.Equal("A3:C3", Assert.Single(sheet.MergedCellsRegions).ToString());
            // GetColumnWidthIn256ths is non-public; it returns the width in the same units it was
            // set in.
            Assert.Equal(6400, CallInternal(sheet, "GetColumnWidthIn256ths", 1, false));
            IWorksheetCellFormat styled = CellFormat(sheet.Rows[3], 0);
            // The cell still points to the user-defined style by its name.
            Assert.Equal("Pruefstil", ((WorkbookStyle)styled.GetType().GetProperty("Style", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(styled)).Name);
            // The thick border reaches the cell through the style.
            Assert.Equal(CellBorderLineStyle.Thick, styled.BottomBorderStyle);
        }

        [Fact]
        public void XlsFillColoursComeBackThroughThePaletteAndASecondSave()
        {
            // A colour set in the palette is named by its index and needs the palette written with the file; a colour
            // the palette lacks is kept beside its nearest palette colour, also when a loaded file is saved again.
            string path = Path.Combine(folder, "colours.xls");
            Workbook workbook = new Workbook(WorkbookFormat.Excel97To2003);
            // Palette index 3 is given a custom colour, which the first cell's fill then uses.
            workbook.Palette[3] = Color.FromArgb(0x12, 0x34, 0x56);
            Worksheet sheet = workbook.Worksheets.Add("Farben");
            sheet.Rows[0].Cells[0].Value = "Palette";
            CallInternal(CellFormat(sheet.Rows[0], 0), "SetValue", CellFormatValue.Fill, CellFill.CreateSolidFill(Color.FromArgb(0x12, 0x34, 0x56)));
            sheet.Rows[1].Cells[0].Value = "Eigene";
            // The second fill colour is not in the palette.
            CallInternal(CellFormat(sheet.Rows[1], 0), "SetValue", CellFormatValue.Fill, CellFill.CreateSolidFill(Color.FromArgb(0xFF, 0xE6, 0x99)));
            workbook.Save(path);
            // Loaded and saved again over the same path, so the colours have to survive a load and
            // a second save, not only the first save.
            Workbook.Load(path).Save(path);

            Workbook loaded = Workbook.Load(path);
            // The custom palette entry comes back at its index.
            Assert.Equal(Color.FromArgb(0x12, 0x34, 0x56), loaded.Palette[3]);
            // Reads the background colour of a row's first cell on the reloaded workbook; the cast
            // throws if the fill is not a pattern fill.
            Func<int, Color?> fillColor = row => ((CellFillPattern)CallInternal(CellFormat(loaded.Worksheets[0].Rows[row], 0), "GetValue", CellFormatValue.Fill)).BackgroundColorInfo.Color;
            Assert.Equal(Color.FromArgb(0x12, 0x34, 0x56), fillColor(0));
            Assert.Equal(Color.FromArgb(0xFF, 0xE6, 0x99), fillColor(1));
        }

        // The format of a cell, which the library hands to its own callers only.
        private static IWorksheetCellFormat CellFormat(WorksheetRow row, int column)
        {
            // GetCellFormatInternal takes the column as short, so the int is cast; CallInternal
            // matches argument types by their runtime type.
            return (IWorksheetCellFormat)CallInternal(row, "GetCellFormatInternal", (short)column);
        }

        /// <summary>
        /// Calls a non-public instance method by name through reflection, for library members with
        /// no public access.
        /// </summary>
        private static object CallInternal(object target, string method, params object[] arguments)
        {
            // The first method with the name, the same number of parameters, and each argument
            // either null or an instance of its parameter's type is invoked. A boxed int does not
            // match a short or an enum parameter, so callers cast first. Private methods declared
            // on base types are not in the list, and First throws if nothing fits.
            return target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic)
                .First(m => m.Name == method && m.GetParameters().Length == arguments.Length
                    && m.GetParameters().Select((p, i) => arguments[i] == null || p.ParameterType.IsInstanceOfType(arguments[i])).All(fits => fits))
                .Invoke(target, arguments);
        }

        [Fact]
        public void XlsArrayFormulaMarkedToRecalculateAlwaysLoadsSoMarked()
        {
            // B1 and B2 hold =A1:A2*2. The library writes no ARRAY record, so the FORMULA record of B2 is made one of the
            // same length: the array B1:B2 with the always-recalculate flag and B2's tokens, padded with zeros.
            Workbook workbook = new Workbook(WorkbookFormat.Excel97To2003);
            Worksheet sheet = workbook.Worksheets.Add("Parts");
            sheet.Rows[0].Cells[0].Value = 1d;
            sheet.Rows[1].Cells[0].Value = 2d;
            // Both cells get their own formula, so the save writes two ordinary formula records.
            ApplyFormula(sheet, 0, 1, "=A1:A2*2");
            ApplyFormula(sheet, 1, 1, "=A1:A2*2");
            // Saved to memory so its bytes can be patched before loading.
            MemoryStream saved = new MemoryStream();
            workbook.Save(saved);
            byte[] file = saved.ToArray();
            // Single requires exactly one record start that fits the pattern, within the bytes up
            // to 32 before the end. The field 24 bytes after the start has to equal the record
            // length minus 22.
            int at = Enumerable.Range(0, file.Length - 32).Single(i => file[i] == 0x06 && file[i + 1] == 0 && file[i + 4] == 1
                && file[i + 5] == 0 && file[i + 6] == 1 && file[i + 7] == 0 && BitConverter.ToUInt16(file, i + 24) == BitConverter.ToUInt16(file, i + 2) - 22);
            // The length field in the record's header.
            int length = BitConverter.ToUInt16(file, at + 2);
            byte[] array = new byte[length];
            // The new body begins with these 8 fixed bytes, followed by 4 zero bytes.
            new byte[] { 0, 0, 1, 0, 1, 1, 1, 0 }.CopyTo(array, 0);
            // From offset 12, L - 20 bytes are copied from 24 bytes after the record start: the
            // field found above plus the L - 22 bytes after it. For a body of length L that leaves
            // its last 8 bytes zero.
            Array.Copy(file, at + 24, array, 12, length - 20);
            // Only the two type bytes change. The length bytes at at + 2 stay as they were, so
            // every later record keeps its offset.
            file[at] = 0x21;
            file[at + 1] = 0x02;
            // The body is written back just after the 4-byte header, over the old body of the same
            // length.
            array.CopyTo(file, at + 4);

            // GetCellValueInternal of B1 (row 0, column 1) returns a non-public holder whose
            // ArrayFormula property gives the array formula of the cell.
            object interior = CallInternal(Workbook.Load(new MemoryStream(file)).Worksheets[0].Rows[0], "GetCellValueInternal", (short)1);
            ArrayFormula loaded = (ArrayFormula)interior.GetType().GetProperty("ArrayFormula").GetValue(interior);
            Assert.Equal("=A1:A2*2", loaded.ToString(CellReferenceMode.A1));
            // RecalculateAlways is a non-public property of Formula that ArrayFormula inherits.
            Assert.True((bool)typeof(Formula).GetProperty("RecalculateAlways", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(loaded));
        }

        [Fact]
        public void XlsHyperlinksDataValidationAndTabColourComeBack()
        {
            // LinkRuleTab.xls (LibreOffice Calc): on the sheet Data, A5 links to https://example.com/parts as "Parts
            // list"; B2:B3 take a whole number from 1 to 100 (a warning with its titles and messages); the tab is blue.
            Workbook workbook = Workbook.Load(TestDataPath("LinkRuleTab.xls"));
            Worksheet data = workbook.Worksheets["Data"];
            // A link from C1 to the region B2:B3 on the same sheet, with a display text and a
            // tooltip.
            data.Hyperlinks.Add(new WorksheetHyperlink("C1", data.GetRegion("B2:B3"), "Counts", "Go to the counts"));
            // A link to a relative file path, with a display text and no tooltip.
            data.Hyperlinks.Add(new WorksheetHyperlink("C2", @"..\Reports\Week 12.xls", "Report"));
            string path = Path.Combine(folder, "links.xls");
            workbook.Save(path);

            // The same checks run on the workbook as loaded and on the one saved from it.
            foreach (Workbook checkedWorkbook in new[] { workbook, Workbook.Load(path) })
            {
                Worksheet sheet = checkedWorkbook.Worksheets["Data"];
                Assert.Equal(42d, sheet.Rows[1].Cells[1].Value);
                // Each link is printed as source, target, display text and tooltip, each followed
                // by a space; a missing tooltip leaves the text ending in that space.
                Assert.Equal(new[] { "A5 https://example.com/parts Parts list ", "C1 Data!B2:B3 Counts Go to the counts", @"C2 ..\Reports\Week 12.xls Report " },
                    sheet.Hyperlinks.Select(h => h.SourceAddress + " " + h.TargetAddress + " " + h.DisplayText + " " + h.ToolTip).ToArray());
                // A region target comes back as a WorksheetRegion, not as text.
                Assert.Equal(data.GetRegion("B2:B3").ToString(), Assert.IsType<WorksheetRegion>(sheet.Hyperlinks[1].Target).ToString());

                // Single: exactly one validation rule, together with the cells it covers.
                KeyValuePair<DataValidationRule, WorksheetReferenceCollection> entry = sheet.DataValidationRules.Single();
                TwoConstraintDataValidationRule rule = Assert.IsType<TwoConstraintDataValidationRule>(entry.Key);
                Assert.Equal(TwoConstraintDataValidationOperator.Between, rule.ValidationOperator);
                Assert.Equal(DataValidationCriteria.WholeNumber, rule.ValidationCriteria);
                // GetFormula1 and GetFormula2 are non-public and take one argument, given null
                // here; they give the two bounds as formulas.
                Assert.Equal(new[] { "=1", "=100" }, new[] { "GetFormula1", "GetFormula2" }.Select(name =>
                    ((Formula)typeof(DataValidationRule).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(rule, new object[] { null })).ToString(CellReferenceMode.A1)).ToArray());
                Assert.Equal(DataValidationErrorStyle.Warning, rule.ErrorStyle);
                // All three flags have to be set.
                Assert.True(rule.AllowNull && rule.ShowInputMessage && rule.ShowErrorMessageForInvalidValue);
                Assert.Equal(new[] { "Count", "A whole number from 1 to 100", "Wrong count", "Give 1 to 100" },
                    new[] { rule.InputMessageTitle, rule.InputMessageDescription, rule.ErrorMessageTitle, rule.ErrorMessageDescription });
                // The covered cells print as an absolute reference.
                Assert.Equal("$B$2:$B$3", entry.Value.ToString());

                // The tab colour is resolved against the workbook, so a colour stored by palette
                // index still compares as ARGB.
                Assert.Equal(System.Drawing.Color.FromArgb(0x33, 0x66, 0xFF).ToArgb(), sheet.DisplayOptions.TabColorInfo.GetResolvedColor(checkedWorkbook).ToArgb());
            }
        }

        [Fact]
        public void XlsWithAnOpenPasswordLoadsWithItAndIsRefusedWithoutIt()
        {
            // OpenPassword.xls (LibreOffice Calc, RC4 encrypted with the password "secret"): Item/Count, Bolt 42, Nut 7.5.
            string file = TestDataPath("OpenPassword.xls");
            // Without a password the encrypted file is refused with InvalidPasswordException.
            Assert.Throws<InvalidPasswordException>(() => Workbook.Load(file));
            // A wrong password gets the same exception.
            Assert.Throws<InvalidPasswordException>(() => Workbook.Load(file, new WorkbookLoadOptions("wrong")));

            Workbook workbook = Workbook.Load(file, new WorkbookLoadOptions("secret"));
            // Saved again, the workbook is encrypted with the password it was opened with.
            string path = Path.Combine(folder, "saved.xls");
            workbook.Save(path);
            // The resaved file also needs the password: loading it without one throws.
            Assert.Throws<InvalidPasswordException>(() => Workbook.Load(path));

            // The same checks run on the workbook opened with the password and on its resaved
            // copy.
            foreach (Workbook checkedWorkbook in new[] { workbook, Workbook.Load(path, new WorkbookLoadOptions("secret")) })
            {
                Worksheet sheet = checkedWorkbook.Worksheets["Data"];
                Assert.Equal(new[] { "Item", "Count" }, sheet.Rows[0].Cells.Select(c => c.GetText()).ToArray());
                Assert.Equal("Bolt", sheet.Rows[1].Cells[0].Value);
                Assert.Equal(42d, sheet.Rows[1].Cells[1].Value);
                // Row 2's count, 7.5, must keep its fraction through decryption and encryption.
                Assert.Equal(7.5, sheet.Rows[2].Cells[1].Value);
            }
        }

        [Fact]
        public void AFourByteNameInTheEncryptionRecordsIsReadWithTheFieldAfterIt()
        {
            // CryptoUtilities is a non-public type of the library; its two methods are invoked as
            // static methods.
            Type utilities = typeof(Formula).Assembly.GetType("Infragistics.Documents.Core.MsoCrypto.CryptoUtilities", true);
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            // A four-byte name, a null name and a longer name with a space, each followed by the
            // marker 7.
            foreach (string name in new[] { "AES1", null, "AES 128" })
            {
                utilities.GetMethod("WriteUTF8LpP4").Invoke(null, new object[] { name, writer });
                // The marker after each name shows where the reader stops: if a read takes more or
                // fewer bytes than were written, the next ReadUInt32 does not give 7.
                writer.Write(7u);
            }
            // Rewound so the same stream is read from its start.
            stream.Position = 0;
            BinaryReader reader = new BinaryReader(stream);

            foreach (string name in new[] { "AES1", null, "AES 128" })
            {
                // Each name comes back as written, and the null name comes back as null.
                Assert.Equal(name, utilities.GetMethod("ReadUTF8LpP4").Invoke(null, new object[] { reader }));
                Assert.Equal(7u, reader.ReadUInt32());
            }
            // Every written byte has been consumed, so no padding is left unread.
            Assert.Equal(stream.Length, stream.Position);
        }

        [Fact]
        public void FailedSaveLeavesTheFileAsItWas()
        {
            string path = Path.Combine(folder, "result.xls");
            // A file that already exists at the save path, holding known text.
            File.WriteAllText(path, "earlier result");
            Workbook workbook = new Workbook(WorkbookFormat.Excel97To2003);
            Worksheet result = workbook.Worksheets.Add("Result");
            result.Rows[0].Cells[0].Value = "new";
            // A value an .xls file cannot hold fails the save after part of the workbook is written.
            result.Rows[1].Cells[0].Value = new Version(1, 2);

            // Save throws NotSupportedException.
            Assert.Throws<NotSupportedException>(() => workbook.Save(path));
            // The old file still holds its old text after the failed save.
            Assert.Equal("earlier result", File.ReadAllText(path));
        }

        [Fact]
        public void TextConditionWithAQuoteIsSavedWithTheQuoteDoubledInItsFormula()
        {
            string path = Path.Combine(folder, "quoted.xlsx");
            Workbook workbook = new Workbook(WorkbookFormat.Excel2007);
            Worksheet sheet = workbook.Worksheets.Add("Parts");
            // The text to find holds a double quote.
            sheet.ConditionalFormats.AddTextCondition("A1:A5", "6\" bolt", Infragistics.Documents.Excel.ConditionalFormatting.FormatConditionTextOperator.Contains);

            workbook.Save(path);

            using (System.IO.Compression.ZipArchive zip = System.IO.Compression.ZipFile.OpenRead(path))
                Assert.Contains("<x:formula>NOT(ISERROR(SEARCH(\"6\"\" bolt\",A1)))</x:formula>", ReadPart(zip, "xl/worksheets/sheet1.xml"));
        }

        [Fact]
        public void WorksheetNamesAreUniqueAndLookedUp()
        {
            Workbook workbook = new Workbook(WorkbookFormat.Excel2007);
            workbook.Worksheets.Add("Result");

            // Adding "RESULT" clashes with "Result" because names are compared without regard to
            // case.
            Assert.Throws<ArgumentException>(() => workbook.Worksheets.Add("RESULT"));
            // A slash is not allowed in a worksheet name.
            Assert.Throws<ArgumentException>(() => workbook.Worksheets.Add("a/b"));
            // A missing name throws InvalidOperationException rather than returning null.
            Assert.Throws<InvalidOperationException>(() => workbook.Worksheets["Missing"]);
            // Column indexes run from 0 to 16383, so 16384 is one past the last.
            Assert.Throws<ArgumentOutOfRangeException>(() => workbook.Worksheets[0].Rows[0].Cells[16384]);
        }
    }
}
