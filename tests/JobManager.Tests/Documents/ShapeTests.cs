/*
 * Builds shapes, groups and an image on fresh worksheets and checks their cell anchors, each given
 * as a row index plus a percentage into that row. Most tests set bounds in twips and trace them
 * through a row height of 400. Two tests save an .xls workbook to a memory stream and load it
 * back, to compare a group and a shape's text runs. The internal run members are reached through
 * reflection.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Reflection;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.PredefinedShapes;
using Xunit;

namespace JobManager.Tests.Documents
{
    /// <summary>
    /// Shapes on a worksheet: placed by bounds in twips they are anchored to the cells their corners fall in (and
    /// where in them); they move with their rows and go when all their rows are deleted; a group's bounds hold its
    /// shapes, also when written to an .xls file and read back; an image placed keeping its aspect ratio is fitted and
    /// centred in the bounds.
    /// </summary>
    public class ShapeTests
    {
        // Rows of 400 twips: a distance from the top is row (distance / 400) at (distance % 400) / 4 percent.
        private static Worksheet NewWorksheet()
        {
            Worksheet worksheet = new Workbook(WorkbookFormat.Excel2007).Worksheets.Add("Shapes");
            // No row is sized on its own, so every row takes this height, and each anchor expected
            // below follows from 400 twips per row.
            worksheet.DefaultRowHeight = 400;
            return worksheet;
        }

        [Fact]
        public void ShapePlacedByBoundsIsAnchoredToTheCellsItsCornersFallIn()
        {
            Worksheet worksheet = NewWorksheet();
            RectangleShape shape = new RectangleShape();

            // Rectangle takes x, y, width, height: the top at 600 twips is row 1 at 200 / 4 = 50
            // percent, and the bottom at 600 + 400 = 1000 is row 2 at 50 percent.
            shape.SetBoundsInTwips(worksheet, new Rectangle(0, 600, 0, 400));

            Assert.Same(worksheet, shape.Worksheet);
            Assert.Equal(1, shape.TopLeftCornerCell.RowIndex);
            Assert.Equal(50f, shape.TopLeftCornerPosition.Y);
            Assert.Equal(2, shape.BottomRightCornerCell.RowIndex);
            Assert.Equal(50f, shape.BottomRightCornerPosition.Y);
        }

        [Fact]
        public void ShapeMovesWithItsRowsAndGoesWithThemWhenTheyAreDeleted()
        {
            Worksheet worksheet = NewWorksheet();
            DiamondShape shape = new DiamondShape();
            shape.SetBoundsInTwips(worksheet, new Rectangle(0, 1300, 0, 900));    // rows 3 (25%) to 5 (50%)
            worksheet.Shapes.Add(shape);

            // Two rows inserted at index 1, above the shape, move both corners down two rows while
            // the percentages stay: row 3 becomes 5 and row 5 becomes 7.
            worksheet.Rows.Insert(1, 2);

            Assert.Equal(5, shape.TopLeftCornerCell.RowIndex);
            Assert.Equal(25f, shape.TopLeftCornerPosition.Y);
            Assert.Equal(7, shape.BottomRightCornerCell.RowIndex);

            // Removing five rows from index 4 takes rows 4 to 8, which hold all of the shape's
            // rows 5 to 7, so the shape leaves the worksheet's shapes.
            worksheet.Rows.Remove(4, 5);

            Assert.Empty(worksheet.Shapes);
        }

        [Fact]
        public void GroupBoundsHoldItsShapesAndShrinkWhenOneLeaves()
        {
            Worksheet worksheet = NewWorksheet();
            EllipseShape upper = new EllipseShape();
            upper.SetBoundsInTwips(worksheet, new Rectangle(0, 500, 0, 300));     // rows 1 (25%) to 2 (0%)
            HeartShape lower = new HeartShape();
            lower.SetBoundsInTwips(worksheet, new Rectangle(0, 1300, 0, 900));    // rows 3 (25%) to 5 (50%)

            WorksheetShapeGroup group = new WorksheetShapeGroup();
            group.Shapes.Add(upper);
            group.Shapes.Add(lower);

            // The group's top comes from the upper shape (500 twips: row 1, 25 percent) and its
            // bottom from the lower one (2200 twips: row 5, 50 percent).
            Assert.Equal(1, group.TopLeftCornerCell.RowIndex);
            Assert.Equal(25f, group.TopLeftCornerPosition.Y);
            Assert.Equal(5, group.BottomRightCornerCell.RowIndex);
            Assert.Equal(50f, group.BottomRightCornerPosition.Y);

            group.Shapes.Remove(lower);

            // With the lower shape gone, the bottom shrinks to the upper shape's bottom at 800
            // twips, exactly the start of row 2.
            Assert.Equal(1, group.TopLeftCornerCell.RowIndex);
            Assert.Equal(2, group.BottomRightCornerCell.RowIndex);
            Assert.Equal(0f, group.BottomRightCornerPosition.Y);
        }

        [Fact]
        public void XlsGroupKeepsItsShapesWhereTheyWereAndHiddenAsTheyWere()
        {
            // Excel97To2003 writes the binary .xls format, whose storage of groups is what the
            // round trip checks.
            Workbook workbook = new Workbook(WorkbookFormat.Excel97To2003);
            Worksheet worksheet = workbook.Worksheets.Add("Shapes");
            WorksheetShapeGroup group = new WorksheetShapeGroup();
            RectangleShape rectangle = new RectangleShape();
            rectangle.SetBoundsInTwips(worksheet, new Rectangle(600, 3000, 1200, 600));
            rectangle.Text = new FormattedText("Press 1");
            EllipseShape ellipse = new EllipseShape();
            ellipse.SetBoundsInTwips(worksheet, new Rectangle(2400, 3600, 900, 900));
            // Only the ellipse is hidden, so a loaded visibility that came out the same for both
            // shapes would fail one of the two checks.
            ellipse.Visible = false;
            group.Shapes.Add(rectangle);
            group.Shapes.Add(ellipse);
            worksheet.Shapes.Add(group);
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            workbook.Save(stream);

            stream.Position = 0;
            Worksheet loaded = Workbook.Load(stream).Worksheets[0];

            WorksheetShapeGroup loadedGroup = Assert.IsType<WorksheetShapeGroup>(Assert.Single(loaded.Shapes));
            Assert.Equal(2, loadedGroup.Shapes.Count);
            RectangleShape loadedRectangle = Assert.IsType<RectangleShape>(loadedGroup.Shapes[0]);
            Assert.Equal("Press 1", loadedRectangle.Text.ToString());
            Assert.True(loadedRectangle.Visible);
            EllipseShape loadedEllipse = Assert.IsType<EllipseShape>(loadedGroup.Shapes[1]);
            Assert.False(loadedEllipse.Visible);
            // The loaded cells belong to another workbook, so the corners are compared by their
            // text.
            Assert.Equal(ellipse.TopLeftCornerCell.ToString(), loadedEllipse.TopLeftCornerCell.ToString());
            Assert.Equal(ellipse.BottomRightCornerCell.ToString(), loadedEllipse.BottomRightCornerCell.ToString());
            // Within a twip or two of where it was: the shapes' bounds in the group are rounded to whole twips.
            Assert.InRange(loadedEllipse.TopLeftCornerPosition.X, ellipse.TopLeftCornerPosition.X - 0.5f, ellipse.TopLeftCornerPosition.X + 0.5f);
            Assert.InRange(loadedEllipse.BottomRightCornerPosition.Y, ellipse.BottomRightCornerPosition.Y - 0.5f, ellipse.BottomRightCornerPosition.Y + 0.5f);
        }

        [Fact]
        public void XlsTextBoxKeepsTheFormattingOfALineAfterAnUnformattedOne()
        {
            // The runs of a shape's text are internal: the third line is made bold through them.
            BindingFlags members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            // The argument true makes GetType throw when the internal type is not found, rather
            // than return null and fail later.
            Type runType = typeof(Workbook).Assembly.GetType("Infragistics.Documents.Excel.FormattedTextRun", true);
            Func<object, Workbook, IWorkbookFont> font = (run, book) => (IWorkbookFont)runType.GetMethod("GetFont", members).Invoke(run, new object[] { book });
            // GetFormattingRuns is called with a null argument, and its result is read as a list
            // of the paragraph's runs.
            Func<FormattedTextParagraph, IList> runs = paragraph => (IList)typeof(FormattedTextParagraph).GetMethod("GetFormattingRuns", members).Invoke(paragraph, new object[] { null });

            Workbook workbook = new Workbook(WorkbookFormat.Excel97To2003);
            Worksheet worksheet = workbook.Worksheets.Add("Shapes");
            RectangleShape rectangle = new RectangleShape();
            rectangle.SetBoundsInTwips(worksheet, new Rectangle(600, 3000, 2400, 1200));
            // Each newline starts a paragraph, so "Bolt", "Nut" and "Washer" are paragraphs 0 to
            // 2.
            rectangle.Text = new FormattedText("Bolt\nNut\nWasher");
            FormattedTextParagraph washer = rectangle.Text.Paragraphs[2];
            // The non-public constructor takes the owning paragraph and the index of the first
            // character the run covers, here 0, the start of "Washer".
            object boldRun = Activator.CreateInstance(runType, members, null, new object[] { washer, 0 }, null);
            font(boldRun, workbook).Bold = ExcelDefaultableBoolean.True;
            typeof(FormattedTextParagraph).GetMethod("AddFormattingRun", members).Invoke(washer, new[] { boldRun });
            worksheet.Shapes.Add(rectangle);
            MemoryStream stream = new MemoryStream();
            workbook.Save(stream);

            stream.Position = 0;
            Workbook loadedWorkbook = Workbook.Load(stream);
            RectangleShape loaded = Assert.IsType<RectangleShape>(Assert.Single(loadedWorkbook.Worksheets[0].Shapes));

            // After loading, "Nut" must still have no run, and "Washer" exactly one, starting at
            // its first character and bold. So the unformatted line in between neither takes the
            // formatting nor drops it.
            Assert.Empty(runs(loaded.Text.Paragraphs[1]));
            object loadedRun = Assert.Single(runs(loaded.Text.Paragraphs[2]));
            Assert.Equal(0, runType.GetProperty("FirstFormattedCharInOwner", members).GetValue(loadedRun));
            Assert.Equal(ExcelDefaultableBoolean.True, font(loadedRun, loadedWorkbook).Bold);
        }

        [Fact]
        public void ImageKeepingItsAspectRatioIsFittedAndCentredInTheBounds()
        {
            Worksheet worksheet = NewWorksheet();
            // A 100 by 200 pixel bitmap is twice as high as wide; only this ratio matters for the
            // fitting.
            WorksheetImage image = new WorksheetImage(new Bitmap(100, 200));

            // 300 x 1200 twips: the image (twice as high as wide) fits 300 x 600, centred 300 twips down.
            image.SetBoundsInTwips(worksheet, new Rectangle(0, 0, 300, 1200), true);

            // The fitted top at 300 twips is row 0 at 300 / 4 = 75 percent; the bottom at 300 +
            // 600 = 900 is row 2 at 100 / 4 = 25 percent.
            Assert.Equal(0, image.TopLeftCornerCell.RowIndex);
            Assert.Equal(75f, image.TopLeftCornerPosition.Y);
            Assert.Equal(2, image.BottomRightCornerCell.RowIndex);
            Assert.Equal(25f, image.BottomRightCornerPosition.Y);
        }
    }
}
