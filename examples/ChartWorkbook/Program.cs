/*
 * Builds a small sheet of monthly figures, puts a column chart over it, writes the workbook as
 * .xlsx and reads the file back to print it. The cell table fills A1:C4, and a text in A6 becomes
 * the value axis title through a formula. PrintChart runs once on the chart as built and again on
 * each chart found on the loaded sheets, so the output shows the chart both before saving and
 * after loading.
 */
using System;
using System.Drawing;
using System.IO;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Charts;

namespace ChartWorkbook
{
    /// <summary>
    /// Makes a workbook with the monthly output of two presses and a column chart over it, saves it as .xlsx (the path
    /// given, else ChartWorkbook.xlsx in the temporary folder), loads the file back and prints its cells and its chart's series.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string path = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "ChartWorkbook.xlsx");

            Workbook workbook = new Workbook(WorkbookFormat.Excel2007);
            Worksheet worksheet = workbook.Worksheets.Add("Output");
            // Row 0 holds the series names and column 0 the month names; the null corner is
            // skipped by the fill loop, so A1 stays empty. The numbers carry the d suffix so the
            // cells get double values.
            object[,] cells =
            {
                { null, "Press 1", "Press 2" },
                { "Jan", 120d, 95d },
                { "Feb", 132d, 101d },
                { "Mar", 128d, 110d },
            };

            // Array indexes map straight to zero-based row and column indexes: cells[1, 2] (95)
            // lands in row 1, column 2, which is C2.
            for (int row = 0; row < cells.GetLength(0); row++)
                for (int column = 0; column < cells.GetLength(1); column++)
                    if (cells[row, column] != null)
                        worksheet.Rows[row].Cells[column].Value = cells[row, column];

            // Row index 5 is the sixth row, so this text sits in A6, the cell that the axis title
            // formula below points at.
            worksheet.Rows[5].Cells[0].Value = "Parts per month";

            WorksheetChart chart = worksheet.Shapes.AddChart(ChartType.ColumnClustered, new Rectangle(0, 1600, 7200, 4000), null);
            // The range covers exactly the table written above, header row and month column
            // included.
            chart.SetSourceData("A1:C4");
            chart.AxisCollection[AxisType.Value].AxisTitle = new ChartTitle();
            // The title's text is linked to A6 on the Output sheet rather than typed in.
            chart.AxisCollection[AxisType.Value].AxisTitle.SetFormula("=Output!A6");

            PrintChart(chart);

            workbook.Save(path);
            Console.WriteLine("Saved: " + path);

            Workbook loaded = Workbook.Load(path);
            foreach (Worksheet sheet in loaded.Worksheets)
            {
                Console.WriteLine("Sheet: " + sheet.Name);
                foreach (WorksheetRow row in sheet.Rows)
                {
                    // The cells in their columns, tab-separated (an empty cell leaves its column empty).
                    string line = string.Empty;
                    // column is the index of the next column still owed a tab. For row 0 the first
                    // cell present is at index 1, so one tab comes before "Press 1". For the Jan
                    // row the cells at 0, 1 and 2 give "Jan", then a tab and 120, then a tab and
                    // 95.
                    int column = 0;
                    foreach (WorksheetCell cell in row.Cells)
                    {
                        for (; column < cell.ColumnIndex; column++)
                            line += "\t";
                        line += cell.GetText();
                    }

                    // Index is zero-based; adding 1 prints the row number as a spreadsheet shows
                    // it.
                    Console.WriteLine("  " + (row.Index + 1) + ": " + line);
                }

                // A sheet's shapes need not all be charts; only the charts are printed.
                foreach (WorksheetShape shape in sheet.Shapes)
                    if (shape is WorksheetChart)
                        PrintChart((WorksheetChart)shape);
            }

            return 0;
        }

        private static void PrintChart(WorksheetChart chart)
        {
            Console.WriteLine("Chart: " + chart.ChartType + ", value axis: " + chart.AxisCollection[AxisType.Value].AxisTitle.Text);
            foreach (Series series in chart.SeriesCollection)
                Console.WriteLine("  " + series.Name + ": " + string.Join(", ", series.XValues.GetValues()) + " = " + string.Join(", ", series.Values.GetValues()));
        }
    }
}
