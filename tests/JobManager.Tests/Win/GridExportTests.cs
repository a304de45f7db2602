/*
 * Tests the grid's Excel export and print parts without a live grid, reaching internal types,
 * constructors and methods by reflection. Each test instance gets its own temporary folder, which
 * the constructor creates and Dispose deletes with everything in it. xUnit calls Dispose after the
 * test. The Call helper finds a method by name and by the runtime types of its arguments, then
 * invokes it. Rethrow unwraps the TargetInvocationException that reflection puts around a thrown
 * exception, so Assert.Throws sees the real type. Workbooks built here are saved into the folder
 * and loaded back, so the asserts check what reached the file and not only what is in memory.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using Infragistics.Documents.Excel;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using Xunit;

namespace JobManager.Tests.Win
{
    // The grid's Excel export and printing: the exporter writes an UltraGrid's rows and the print document prints one,
    // and the grid stays refused by the licence rule, so both run here through what they hold without a grid: the
    // exporter's hidden value-list and formula sheets saved and loaded back, and the print document's page printed as a
    // print preview prints it.
    public class GridExportTests : IDisposable
    {
        /// <summary>
        /// A GUID in the name gives each test instance its own folder, so instances running at the
        /// same time never share files.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "GridExportTests_" + Guid.NewGuid().ToString("N"));

        public GridExportTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            // The recursive delete also removes the workbooks the tests saved.
            Directory.Delete(folder, true);
        }

        [Fact]
        public void ExporterTakesNoWorkbookSheetWithoutAGrid()
        {
            Workbook workbook = new Workbook(WorkbookFormat.Excel2007);
            using (UltraGridExcelExporter exporter = new UltraGridExcelExporter())
            {
                // Both overloads are checked: the one that fills a given workbook and the one that
                // writes a file by path.
                Assert.Throws<ArgumentNullException>(() => exporter.Export(null, workbook));
                Assert.Throws<ArgumentNullException>(() => exporter.Export(null, Path.Combine(folder, "jobs.xlsx"), WorkbookFormat.Excel2007));
            }

            // The failed calls must leave nothing behind: no sheet added to the workbook and no
            // file created.
            Assert.Equal(0, workbook.Worksheets.Count);
            Assert.False(File.Exists(Path.Combine(folder, "jobs.xlsx")));
        }

        [Fact]
        public void ValueListsGoToAHiddenSheetThatLoadsBackWithTheirTexts()
        {
            Workbook workbook = new Workbook(WorkbookFormat.Excel2007);
            workbook.Worksheets.Add("Jobs");
            // The helper sheet's name is taken in advance to show that the manager picks another
            // name instead of reusing this sheet.
            workbook.Worksheets.Add("ValueList_Helper");

            ValueList states = new ValueList();
            states.ValueListItems.Add(1, "Waiting");
            states.ValueListItems.Add(2, "Running");
            states.ValueListItems.Add(3, "Done");
            ValueList servers = new ValueList();
            servers.ValueListItems.Add("A", "Server A");

            // ValueListManager is internal, so it is built through its non-public constructor,
            // which takes the workbook.
            object manager = CreateValueListManager(workbook);
            object statesRule = GetRule(manager, states);

            Assert.IsType<ListDataValidationRule>(statesRule);
            // The same list gives back the same rule object and a different list gives a different
            // one. An empty list or a null gives no rule at all.
            Assert.Same(statesRule, GetRule(manager, states));
            Assert.NotSame(statesRule, GetRule(manager, servers));
            Assert.Null(GetRule(manager, new ValueList()));
            Assert.Null(GetRule(manager, null));

            // A sheet of the name already there is kept; the lists take the columns of a new hidden one.
            Assert.Equal(3, workbook.Worksheets.Count);
            // The name gets the suffix _1 because the plain name is taken. A count of three sheets
            // means both lists share a single new helper sheet.
            Worksheet helper = workbook.Worksheets["ValueList_Helper_1"];
            Assert.Equal(WorksheetVisibility.Hidden, helper.DisplayOptions.Visibility);

            string path = Path.Combine(folder, "lists.xlsx");
            workbook.Save(path);
            // The sheet is read from a freshly loaded workbook, so the texts and the hidden state
            // are shown to survive saving.
            Worksheet loaded = Workbook.Load(path).Worksheets["ValueList_Helper_1"];

            // Each list takes its own column, the first list column 0 and the second column 1,
            // with one item per row from row 0 in the order added. The display texts are written,
            // not the data values 1, 2, 3 or "A".
            Assert.Equal("Waiting", loaded.Rows[0].Cells[0].Value);
            Assert.Equal("Running", loaded.Rows[1].Cells[0].Value);
            Assert.Equal("Done", loaded.Rows[2].Cells[0].Value);
            Assert.Equal("Server A", loaded.Rows[0].Cells[1].Value);
            // Row 3 of the first column is empty because the states list has only three items.
            Assert.Null(loaded.Rows[3].Cells[0].Value);
            Assert.Equal(WorksheetVisibility.Hidden, loaded.DisplayOptions.Visibility);
        }

        [Fact]
        public void FormulaCellsOfScatteredRowsAreGatheredIntoOneRangeOfAHiddenSheet()
        {
            Workbook workbook = new Workbook(WorkbookFormat.Excel2007);
            Worksheet jobs = workbook.Worksheets.Add("Jobs");
            workbook.Worksheets.Add("Calc_Helper");
            // Values are set in rows 1, 4 and 2 of column 2, so the order of the gathered copy can
            // be told apart from the sheet's row order.
            jobs.Rows[1].Cells[2].Value = 12.5;
            jobs.Rows[4].Cells[2].Value = 30.0;
            jobs.Rows[2].Cells[2].Value = 7.5;

            // The list must be a List of the exact cell-info type, because Call picks the method
            // by the runtime types of its arguments.
            Type cellInfoType = FormulaType("WorksheetCellInfo");
            System.Collections.IList cells = (System.Collections.IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(cellInfoType));
            object scattered = Activator.CreateInstance(FormulaType("WorksheetCellRangeInfo"));
            // Rows go in as 4, 1, 2: not adjacent and not in order.
            foreach (int row in new[] { 4, 1, 2 })
            {
                // The column index is passed as a short so that Activator finds the constructor
                // that takes a short.
                object cellInfo = Activator.CreateInstance(cellInfoType, jobs, row, (short)2);
                cells.Add(cellInfo);
                Call(scattered, "AddWorksheetCellInfo", cellInfo);
            }

            // Rows 1, 2 and 4 leave a gap at row 3, so the range is not contiguous and cannot give
            // one region. Rethrow unwraps the InvalidOperationException from the reflective call.
            Assert.False((bool)Call(scattered, "get_IsContiguous"));
            Assert.Throws<InvalidOperationException>(() => Rethrow(() => Call(scattered, "GetWorksheetRegion")));

            // A column with a null band and the key Duration is built through its non-public
            // constructor.
            object column = Activator.CreateInstance(typeof(UltraGridColumn), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { null, "Duration" }, null);
            // The manager is built with null as its first argument and the workbook its sheet goes
            // into.
            object hidden = Activator.CreateInstance(FormulaType("HiddenWorksheetManager"), null, workbook);
            object gathered = Call(hidden, "GetHiddenWorksheetCells", column, cells);

            WorksheetRegion region = (WorksheetRegion)Call(gathered, "GetWorksheetRegion");
            // The new sheet is named with a space and 0, so the existing Calc_Helper sheet is left
            // as it was.
            Assert.Equal("Calc_Helper 0", region.Worksheet.Name);
            Assert.Equal(WorksheetVisibility.Hidden, region.Worksheet.DisplayOptions.Visibility);
            // The three cells land in rows 0 to 2 of column 0, which is one contiguous region.
            Assert.Equal(new[] { 0, 2, 0, 0 }, new[] { region.FirstRow, region.LastRow, region.FirstColumn, region.LastColumn });

            string path = Path.Combine(folder, "formulas.xlsx");
            workbook.Save(path);
            Worksheet loaded = Workbook.Load(path).Worksheets["Calc_Helper 0"];
            // The copies follow the order the cells were listed in (rows 4, 1, 2), giving 30, 12.5
            // and 7.5 rather than the sheet's row order.
            Assert.Equal(30.0, loaded.Rows[0].Cells[0].Value);
            Assert.Equal(12.5, loaded.Rows[1].Cells[0].Value);
            Assert.Equal(7.5, loaded.Rows[2].Cells[0].Value);
        }

        [Fact]
        public void PrintDocumentPrintsItsPageWithoutTheRefusedGrid()
        {
            using (UltraGridPrintDocument document = new UltraGridPrintDocument())
            {
                // No grid is assigned, and the page must still print.
                Assert.Null(document.Grid);

                document.Header.TextCenter = "Jobs";
                int pages = 0;
                // Counts the pages the document reports as printed.
                document.PagePrinted += (sender, e) => pages++;

                // Under Mono no PrintController starts without an installed printer: the page is printed on a picture of an A4
                // page as a print preview's controller prints it.
                Bitmap page = new Bitmap(827, 1169);
                // 827 by 1169 is an A4 page in hundredths of an inch, the unit of the page bounds.
                // The margin rectangle leaves 100 on every side, so the body runs from 100 to 727
                // across and from 100 to 1069 down.
                PrintPageEventArgs e;
                using (Graphics graphics = Graphics.FromImage(page))
                {
                    graphics.Clear(Color.White);
                    e = new PrintPageEventArgs(graphics, new Rectangle(100, 100, 627, 969), new Rectangle(0, 0, 827, 1169), new PageSettings());
                    // The three protected handlers are called in the order a print controller
                    // calls them. Call finds them even though they are not public.
                    Call(document, "OnBeginPrint", new PrintEventArgs());
                    Call(document, "OnPrintPage", e);
                    Call(document, "OnEndPrint", new PrintEventArgs());
                }

                Assert.Equal(1, pages);
                // HasMorePages stays false, so one page holds everything, which matches the single
                // PagePrinted event.
                Assert.False(e.HasMorePages);
                // The header is looked for in rows 100 to 129, just inside the top margin.
                Assert.True(HasInk(page, 100, 130), "the header is printed at the top of the page");
                // From row 140 down to the bottom margin at 1069, the page must stay white.
                Assert.False(HasInk(page, 140, 1069), "no grid, no rows in the page's body");
            }
        }

        /// <summary>
        /// Scans every pixel of rows top through bottom minus 1 across the full width. Any pixel
        /// with a brightness below 0.5 counts as ink, so the white background does not.
        /// </summary>
        private static bool HasInk(Bitmap page, int top, int bottom)
        {
            for (int y = top; y < bottom; y++)
                for (int x = 0; x < page.Width; x++)
                    if (page.GetPixel(x, y).GetBrightness() < 0.5f)
                        return true;
            return false;
        }

        private static Type FormulaType(string name)
        {
            // Passing true makes GetType throw when the type is not found, instead of returning
            // null and failing later.
            return typeof(UltraGridExcelExporter).Assembly.GetType("Infragistics.Win.UltraWinGrid.ExcelExport.FormulaExporting." + name, true);
        }

        private static object Call(object target, string method, params object[] args)
        {
            // Every argument must be non-null, because its runtime type is read to pick the
            // overload.
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Array.ConvertAll(args, a => a.GetType()), null).Invoke(target, args);
        }

        private static void Rethrow(Action action)
        {
            try
            {
                action();
            }
            catch (TargetInvocationException e)
            {
                // Throwing the inner exception hands the test the exception the invoked method
                // raised.
                throw e.InnerException;
            }
        }

        private static object CreateValueListManager(Workbook workbook)
        {
            // The type is internal to the exporter's assembly, so it is found by its full name and
            // built through its non-public constructor.
            Type type = typeof(UltraGridExcelExporter).Assembly.GetType("Infragistics.Win.UltraWinGrid.ExcelExport.ValueListExporting.ValueListManager", true);
            return Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { workbook }, null);
        }

        private static object GetRule(object manager, IValueList valueList)
        {
            // The method is looked up by name alone, so it must have no overloads, or GetMethod
            // throws an ambiguous match.
            return manager.GetType().GetMethod("GetListDataValidationRule").Invoke(manager, new object[] { valueList });
        }

        [Fact]
        public void AHeaderTakesAnEditorBeforeItsColumnBelongsToABand()
        {
            UltraGridColumn column = (UltraGridColumn)Activator.CreateInstance(typeof(UltraGridColumn), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { null, "State" }, null);
            EditorWithText editor = new EditorWithText();

            // The column belongs to no band, yet the header keeps the editor it is given and
            // returns the same object.
            column.Header.Editor = editor;

            Assert.Same(editor, column.Header.Editor);
        }

        [Fact]
        public void AnExportStartedOnAnotherThreadHasTheDefaultSlices()
        {
            // the settings are per thread: the first thread's were set by the class's initializer, another's must be too
            Assert.True(AsynchronousExportManager.AsynchronousExportInterval > 0);
            // The thread writes the two values into these locals, and Join makes those writes
            // visible before the assert.
            int interval = 0, duration = 0;
            System.Threading.Thread thread = new System.Threading.Thread(() =>
            {
                interval = AsynchronousExportManager.AsynchronousExportInterval;
                duration = AsynchronousExportManager.AsynchronousExportDuration;
            });
            thread.Start();
            thread.Join();

            // A new thread sees 50 for the interval and 30 for the duration.
            Assert.Equal(new[] { 50, 30 }, new[] { interval, duration });
        }

        [Fact]
        public void AFreshLayoutsOverrideTakesTheRowLayoutCellSizing()
        {
            // a layout that has no bands yet
            UltraGridLayout layout = new UltraGridLayout();
            // The value is set on the layout's own Override before any band exists, and reading it
            // back shows it is kept.
            layout.Override.AllowRowLayoutCellSizing = RowLayoutSizing.Vertical;

            Assert.Equal(RowLayoutSizing.Vertical, layout.Override.AllowRowLayoutCellSizing);
        }

        [Fact]
        public void AChangeOfABoxsButtonAppearanceIsReportedAsAButtonAppearanceChange()
        {
            UltraGridLayout layout = new UltraGridLayout();
            AppearanceBase addNewButtons = layout.AddNewBox.ButtonAppearance;
            AppearanceBase groupByButtons = layout.GroupByBox.ButtonAppearance;
            var ids = new List<object>();
            // Both boxes add to one list, so its order is the order in which the changes were
            // reported.
            layout.AddNewBox.SubObjectPropChanged += change => ids.Add(change.PropId);
            layout.GroupByBox.SubObjectPropChanged += change => ids.Add(change.PropId);

            addNewButtons.BackColor = Color.Red;
            groupByButtons.BackColor = Color.Red;

            // Exactly two entries: each box reports its single change once, under
            // ButtonAppearance.
            Assert.Equal(new object[] { PropertyIds.ButtonAppearance, PropertyIds.ButtonAppearance }, ids);
        }

        [Fact]
        public void TheLeastRowHeightOfALayoutIsTakenOverItsVisibleBands()
        {
            // band zero needs 60 pixels, its child band of the jobs what its font needs and the hidden band of the
            // steps 50 pixels
            UltraGridLayout layout = new UltraGridLayout();
            // SortedBands and InternalAdd are non-public. Bands are added straight into the
            // layout's collection with a parent band and, for child bands, a column of the parent
            // made with the key.
            BandsCollection bands = (BandsCollection)typeof(UltraGridLayout).GetProperty("SortedBands", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(layout);
            MethodInfo add = typeof(BandsCollection).GetMethod("InternalAdd", BindingFlags.Instance | BindingFlags.NonPublic, null,
                new[] { typeof(UltraGridBand), typeof(UltraGridColumn), typeof(UltraGridBand[]) }, null);
            // The root band gets no column. Each child gets a new column of its parent, created
            // with the child's key.
            Func<UltraGridBand, string, UltraGridBand> addBand = (parent, key) => (UltraGridBand)add.Invoke(bands, new object[] { parent,
                key == null ? null : Activator.CreateInstance(typeof(UltraGridColumn), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { parent, key }, null), null });
            UltraGridBand root = addBand(null, null);
            UltraGridBand jobs = addBand(root, "Jobs");
            UltraGridBand steps = addBand(root, "Steps");
            root.Override.MinRowHeight = 60;
            steps.Override.MinRowHeight = 50;
            // Hiding the steps band must keep its 50 out of the layout's minimum.
            steps.Hidden = true;
            int jobsHeight = (int)typeof(UltraGridBand).GetMethod("GetMinRowHeight", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(jobs, null);

            // A value below 50 shows that the hidden band's height was not taken. The layout's
            // minimum then equals the jobs band's value, which is lower than the root's 60.
            Assert.True(jobsHeight < 50);
            Assert.Equal(jobsHeight, typeof(UltraGridLayout).GetProperty("MinRowHeight", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(layout));
        }

        [Fact]
        public void ARowScrollRegionSavedHiddenIsLoadedHidden()
        {
            // a layout file's region is read before it belongs to the layout's regions
            var info = new System.Runtime.Serialization.SerializationInfo(typeof(RowScrollRegion), new System.Runtime.Serialization.FormatterConverter());
            // Only the Hidden entry is supplied, and the region must read it without belonging to
            // any layout.
            info.AddValue("Hidden", true);
            // This non-public constructor takes a SerializationInfo and a StreamingContext, the
            // pair that deserialization passes.
            RowScrollRegion region = (RowScrollRegion)Activator.CreateInstance(typeof(RowScrollRegion), BindingFlags.Instance | BindingFlags.NonPublic, null,
                new object[] { info, new System.Runtime.Serialization.StreamingContext() }, null);

            Assert.True(region.Hidden);
        }
    }
}
