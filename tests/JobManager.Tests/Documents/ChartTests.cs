/*
 * Most tests build the same A1:C4 worksheet with NewWorksheetWithData and put a chart over it with
 * AddChart. They then check the chart in memory, load it back through SavedAndLoaded, or open the
 * saved bytes as a zip archive and read the chart part's XML. SaveEditAndLoad adds one step
 * between save and load: it rewrites chart1.xml so that a test can drop attributes the library
 * writes. The reflection helpers (NewXlsx, Get, Set, NewExtensionList) build internal
 * serialization objects. The style test stores them in two fields of the part manager's static
 * Instance for one save and sets both fields back to null in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Charts;
using Xunit;

namespace JobManager.Tests.Documents
{
    /// <summary>
    /// Charts over the cells of a worksheet: the series take their names and values from the cells of the chart's
    /// source range and follow the cells when they change; a title can show the text of a cell; removing the rows a
    /// series reads leaves it with no values; a chart's rotation, series x values and title reference are saved to
    /// .xlsx as set; an extended chart's one series takes its categories from the text column; its chart style and colour
    /// style parts are saved with their elements in schema order.
    /// </summary>
    public class ChartTests
    {
        // A1:C4 - the series names in the first row, the categories in the first column.
        private static Worksheet NewWorksheetWithData()
        {
            // Excel2007 format makes Save write the zip-based .xlsx package that the tests later
            // open with ZipArchive.
            Worksheet worksheet = new Workbook(WorkbookFormat.Excel2007).Worksheets.Add("Data");
            // Row 0 holds the series names and column 0 the categories; the null corner is skipped
            // below, so A1 stays without a value.
            object[,] cells =
            {
                { null, "North", "South" },
                { "Q1", 10d, 4d },
                { "Q2", 12d, 5d },
                { "Q3", 15d, 7d },
            };

            for (int row = 0; row < cells.GetLength(0); row++)
                for (int column = 0; column < cells.GetLength(1); column++)
                    if (cells[row, column] != null)
                        worksheet.Rows[row].Cells[column].Value = cells[row, column];

            return worksheet;
        }

        private static WorksheetChart AddChart(Worksheet worksheet, ChartType chartType)
        {
            WorksheetChart chart = worksheet.Shapes.AddChart(chartType, new Rectangle(0, 2000, 6000, 4000), null);
            // With this range each chart type except the extended ones gets two series: North from
            // B2:B4 (10, 12, 15) and South from C2:C4 (4, 5, 7), with categories Q1 to Q3 from
            // A2:A4.
            chart.SetSourceData("A1:C4");
            return chart;
        }

        // The workbook saved as .xlsx into memory, and the saved bytes.
        private static byte[] SaveToBytes(Workbook workbook)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                // The stream is written in the workbook's own format. ToArray copies the bytes, so
                // they stay usable after the stream is disposed.
                workbook.Save(stream);
                return stream.ToArray();
            }
        }

        private static WorksheetChart SavedAndLoaded(WorksheetChart chart)
        {
            Workbook loaded = Workbook.Load(new MemoryStream(SaveToBytes(chart.Sheet.Workbook)));
            // Assert.Single fails unless the first sheet of the loaded workbook holds exactly one
            // chart, and it returns that chart.
            return Assert.Single(loaded.Worksheets[0].Shapes.OfType<WorksheetChart>());
        }

        /// <summary>
        /// Pie and XYScatter are expected to take the same two series from the range as the column
        /// and line charts.
        /// </summary>
        [Theory]
        [InlineData(ChartType.ColumnClustered)]
        [InlineData(ChartType.Line)]
        [InlineData(ChartType.XYScatter)]
        [InlineData(ChartType.Pie)]
        public void ChartOverARangeTakesItsSeriesNamesAndValuesFromTheCells(ChartType chartType)
        {
            Worksheet worksheet = NewWorksheetWithData();

            WorksheetChart chart = AddChart(worksheet, chartType);

            Assert.Same(worksheet, chart.Sheet);
            Assert.Equal(chartType, chart.ChartType);
            Assert.Equal(2, chart.SeriesCollection.Count);
            Assert.Equal("North", chart.SeriesCollection[0].Name.ToString());
            Assert.Equal("South", chart.SeriesCollection[1].Name.ToString());
            Assert.Equal(new object[] { 10d, 12d, 15d }, chart.SeriesCollection[0].Values.GetValues());
            Assert.Equal(new object[] { 4d, 5d, 7d }, chart.SeriesCollection[1].Values.GetValues());
        }

        [Fact]
        public void AxisTitleShowsTheTextOfItsCell()
        {
            Worksheet worksheet = NewWorksheetWithData();
            // Rows[6].Cells[0] is A7, the cell that the formula "=Data!A7" below refers to.
            worksheet.Rows[6].Cells[0].Value = "Sales";
            WorksheetChart chart = AddChart(worksheet, ChartType.ColumnClustered);

            Axis valueAxis = chart.AxisCollection[AxisType.Value];
            valueAxis.AxisTitle = new ChartTitle();
            valueAxis.AxisTitle.SetFormula("=Data!A7");

            Assert.Equal("Sales", valueAxis.AxisTitle.Text.ToString());
            // The title is read again after the cell changes, so the text must come from the cell
            // each time and not from a copy taken when the formula was set.
            worksheet.Rows[6].Cells[0].Value = "Revenue";
            Assert.Equal("Revenue", valueAxis.AxisTitle.Text.ToString());
        }

        [Fact]
        public void ChangingACellOfASeriesRangeChangesTheSeriesValues()
        {
            Worksheet worksheet = NewWorksheetWithData();
            WorksheetChart chart = AddChart(worksheet, ChartType.ColumnClustered);

            // Rows[2].Cells[1] is B3, North's Q2 value, so the series changes from 10, 12, 15 to
            // 10, 20, 15.
            worksheet.Rows[2].Cells[1].Value = 20d;

            Assert.Equal(new object[] { 10d, 20d, 15d }, chart.SeriesCollection[0].Values.GetValues());
        }

        [Fact]
        public void RemovingTheRowsASeriesReadsLeavesItWithNoValues()
        {
            Worksheet worksheet = NewWorksheetWithData();
            WorksheetChart chart = AddChart(worksheet, ChartType.ColumnClustered);

            // Taking out the rows from index 2 on removes the Q2 and Q3 rows, so North's range
            // shrinks to B2 and holds only 10.
            worksheet.Rows.Remove(2, 3);

            Assert.Equal(new object[] { 10d }, chart.SeriesCollection[0].Values.GetValues());

            worksheet.Rows.Remove(0, 2);

            // The series' formula refers to no cell now (#REF!): its values are the empty array the chart checks for.
            Assert.Empty(chart.SeriesCollection[0].Values.GetValues());
        }

        [Fact]
        public void DataLabelsRangeGivenAsTextIsTheRangeTheLabelsShow()
        {
            Worksheet worksheet = NewWorksheetWithData();
            WorksheetChart chart = AddChart(worksheet, ChartType.ColumnClustered);
            SeriesDataLabels labels = chart.SeriesCollection[0].DataLabels;

            // The range is given without a leading "=" and is expected to read back with one.
            // Setting it leaves the labels' Formula null.
            labels.SetDataLabelsRange("Data!A2:A4");

            Assert.Equal("=Data!A2:A4", labels.DataLabelsRange?.ToString());
            Assert.Null(labels.Formula);
        }

        [Fact]
        public void ThreeDChartKeepsANegativeXRotationThroughSaveAndLoad()
        {
            WorksheetChart chart = AddChart(NewWorksheetWithData(), ChartType.Column3DClustered);
            // -20 is set before the save; the loaded chart must give back the same negative value.
            chart.RotationX = -20;

            Assert.Equal(-20, SavedAndLoaded(chart).RotationX);
        }

        [Fact]
        public void ScatterSeriesKeepTheirOwnXValuesThroughSaveAndLoad()
        {
            Worksheet worksheet = NewWorksheetWithData();
            // Fills E2:E4 with 1, 2, 3 and F2:F4 with 10, 20, 30, giving each scatter series x
            // values of its own.
            for (int row = 1; row <= 3; row++)
            {
                worksheet.Rows[row].Cells[4].Value = (double)row;
                worksheet.Rows[row].Cells[5].Value = row * 10d;
            }
            WorksheetChart chart = AddChart(worksheet, ChartType.XYScatter);
            chart.SeriesCollection[0].XValues = new XValues(worksheet, "=Data!$E$2:$E$4");
            chart.SeriesCollection[1].XValues = new XValues(worksheet, "=Data!$F$2:$F$4");

            WorksheetChart loaded = SavedAndLoaded(chart);

            // X values set from a reference are text values.
            Assert.Equal(new object[] { "1", "2", "3" }, loaded.SeriesCollection[0].XValues.GetValues());
            Assert.Equal(new object[] { "10", "20", "30" }, loaded.SeriesCollection[1].XValues.GetValues());
            // The second series' y values still come from the source range (South: 4, 5, 7) after
            // its x values are replaced.
            Assert.Equal(new object[] { 4d, 5d, 7d }, loaded.SeriesCollection[1].Values.GetValues());
        }

        [Fact]
        public void TitleOfACellIsSavedAsAReferenceWithoutAnEqualsSign()
        {
            Worksheet worksheet = NewWorksheetWithData();
            worksheet.Rows[6].Cells[0].Value = "Sales";
            WorksheetChart chart = AddChart(worksheet, ChartType.ColumnClustered);
            chart.ChartTitle = new ChartTitle();
            chart.ChartTitle.SetFormula("=Data!A7");

            // The package is expected to hold exactly one part whose name starts with
            // "xl/charts/chart". In it, the title set with "=Data!A7" must appear as a string
            // reference without the "=".
            using (ZipArchive zip = new ZipArchive(new MemoryStream(SaveToBytes(worksheet.Workbook))))
            using (StreamReader reader = new StreamReader(zip.Entries.Single(e => e.FullName.StartsWith("xl/charts/chart")).Open()))
                Assert.Contains("<c:title><c:tx><c:strRef><c:f>Data!A7</c:f>", reader.ReadToEnd());
        }

        [Fact]
        public void ExtendedChartTakesItsValuesFromTheFirstNumberColumnAndItsCategoriesFromTheTextColumn()
        {
            Worksheet worksheet = NewWorksheetWithData();

            // A waterfall chart over the same range gets only one series: North with 10, 12, 15,
            // plus the text column's Q1 to Q3 as its x values.
            WorksheetChart chart = AddChart(worksheet, ChartType.Waterfall);

            Series series = Assert.Single(chart.SeriesCollection);
            Assert.Equal("North", series.Name.ToString());
            Assert.Equal(new object[] { 10d, 12d, 15d }, series.Values.GetValues());
            Assert.Equal(new object[] { "Q1", "Q2", "Q3" }, series.XValues.GetValues());
        }

        // An internal type of the library's .xlsx serialization, made and filled through reflection.
        private static object NewXlsx(string typeName)
        {
            // GetType is called with throwOnError true, so a wrong type name fails at once.
            // CreateInstance with nonPublic true also reaches non-public parameterless
            // constructors.
            return Activator.CreateInstance(typeof(Workbook).Assembly.GetType("Infragistics.Documents.Excel.Serialization.XLSX." + typeName, true), true);
        }

        private static object Get(object instance, string property)
        {
            // Non-public properties are included. If no property has the name, GetProperty returns
            // null and the call ends in a NullReferenceException.
            return instance.GetType().GetProperty(property, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(instance);
        }

        private static void Set(object instance, string property, object value)
        {
            instance.GetType().GetProperty(property, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(instance, value);
        }

        // An extension list with one extension.
        private static object NewExtensionList()
        {
            // The extension goes into the Ext list reached through the list's Group property, so
            // the saved extLst element is not empty.
            object extensionList = NewXlsx("DML.CT_OfficeArtExtensionList");
            object extension = NewXlsx("DML.CT_OfficeArtExtension");
            Set(extension, "Uri", "{00000000-0000-0000-0000-000000000001}");
            ((System.Collections.IList)Get(Get(extensionList, "Group"), "Ext")).Add(extension);
            return extensionList;
        }

        private static List<string> ChildNames(XElement element)
        {
            return element.Elements().Select(e => e.Name.LocalName).ToList();
        }

        [Fact]
        public void ChartStyleAndColorStyleAreSavedWithTheirElementsInSchemaOrder()
        {
            // The default styles every extended chart saves, given an extension list, a pattern fill with both colours and
            // a text underline with both a line and a fill.
            Assembly documents = typeof(Workbook).Assembly;
            // Instance is a static field, so the style objects set below are used by every chart
            // save in the process until the finally block clears them.
            object partManager = documents.GetType("Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartExPartManager", true)
                .GetField("Instance").GetValue(null);
            FieldInfo chartStyleField = partManager.GetType().GetField("_defaultChartStyle", BindingFlags.Instance | BindingFlags.NonPublic);
            FieldInfo colorStyleField = partManager.GetType().GetField("_defaultColorStyle", BindingFlags.Instance | BindingFlags.NonPublic);
            // The default chart and colour styles are built by CreateDefault and then given the
            // extra content whose element order is checked.
            object chartStyle = documents.GetType("Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_ChartStyle", true)
                .GetMethod("CreateDefault").Invoke(null, null);
            object colorStyle = documents.GetType("Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle.CT_ColorStyle", true)
                .GetMethod("CreateDefault").Invoke(null, null);
            Set(chartStyle, "ExtLst", NewExtensionList());
            Set(colorStyle, "ExtLst", NewExtensionList());
            // The pattern fill gets both a foreground and a background colour, so the order of
            // fgClr and bgClr can be seen in the output.
            object patternFill = NewXlsx("DML.CT_PatternFillProperties");
            Set(patternFill, "FgClr", NewXlsx("DML.CT_Color_DML"));
            Set(patternFill, "BgClr", NewXlsx("DML.CT_Color_DML"));
            object shapeProperties = NewXlsx("DML.CT_ShapeProperties_DML");
            Set(Get(shapeProperties, "Group2"), "PattFill", patternFill);
            Set(Get(chartStyle, "Floor"), "SpPr", shapeProperties);
            // The title's default run properties get both an underline line and an underline fill,
            // which are saved as siblings under the same parent.
            object textProperties = Get(Get(chartStyle, "Title"), "DefRPr");
            Set(Get(textProperties, "Group_TextLine"), "ULnTx", NewXlsx("DML.CT_TextUnderlineLineFollowText"));
            Set(Get(textProperties, "Group_TextFill"), "UFillTx", NewXlsx("DML.CT_TextUnderlineFillFollowText"));

            chartStyleField.SetValue(partManager, chartStyle);
            colorStyleField.SetValue(partManager, colorStyle);
            XElement savedChartStyle, savedColorStyle;
            try
            {
                // A waterfall chart is used so that the save goes through the extended-chart part
                // manager whose fields were just replaced.
                WorksheetChart chart = AddChart(NewWorksheetWithData(), ChartType.Waterfall);
                using (ZipArchive zip = new ZipArchive(new MemoryStream(SaveToBytes(chart.Sheet.Workbook))))
                {
                    using (Stream part = zip.Entries.Single(e => e.FullName.StartsWith("xl/charts/style")).Open())
                        savedChartStyle = XElement.Load(part);
                    using (Stream part = zip.Entries.Single(e => e.FullName.StartsWith("xl/charts/colors")).Open())
                        savedColorStyle = XElement.Load(part);
                }
            }
            finally
            {
                chartStyleField.SetValue(partManager, null);
                colorStyleField.SetValue(partManager, null);
            }

            // The checks expect extLst once and as the last child of both style roots, and a
            // pattFill whose children are exactly fgClr then bgClr. If uFillTx were missing,
            // IndexOf would give -1 and the last check would fail.
            Assert.Equal("extLst", ChildNames(savedColorStyle).Last());
            Assert.Single(ChildNames(savedColorStyle), "extLst");
            Assert.Equal("extLst", ChildNames(savedChartStyle).Last());
            Assert.Single(ChildNames(savedChartStyle), "extLst");
            XElement savedPatternFill = savedChartStyle.Descendants().Single(e => e.Name.LocalName == "pattFill");
            Assert.Equal(new[] { "fgClr", "bgClr" }, ChildNames(savedPatternFill));
            List<string> underline = ChildNames(savedChartStyle.Descendants().Single(e => e.Name.LocalName == "uLnTx").Parent);
            Assert.True(underline.IndexOf("uLnTx") < underline.IndexOf("uFillTx"));
        }

        // Saves the chart's workbook, lets edit change the chart part's XML and loads the workbook back.
        private static WorksheetChart SaveEditAndLoad(WorksheetChart chart, System.Func<string, string> edit)
        {
            // The saved bytes are copied into an expandable MemoryStream, because Update mode
            // needs a stream it can read, write and seek.
            byte[] saved = SaveToBytes(chart.Sheet.Workbook);
            MemoryStream edited = new MemoryStream();
            edited.Write(saved, 0, saved.Length);
            // leaveOpen is true, so disposing the archive writes the changed zip into the stream
            // and keeps the stream open for loading.
            using (ZipArchive zip = new ZipArchive(edited, ZipArchiveMode.Update, true))
            {
                ZipArchiveEntry entry = zip.GetEntry("xl/charts/chart1.xml");
                string xml;
                using (StreamReader reader = new StreamReader(entry.Open()))
                    xml = reader.ReadToEnd();
                // The old entry is deleted and a new one made under the same name, so the edited
                // XML replaces the old content whole. If the edited text were shorter, writing
                // over the old entry could leave old bytes behind it.
                entry.Delete();
                using (StreamWriter writer = new StreamWriter(zip.CreateEntry("xl/charts/chart1.xml").Open()))
                    writer.Write(edit(xml));
            }

            // Writing the archive leaves the position at the end, and Load reads from the current
            // position. The cast takes the first shape to be the chart.
            edited.Position = 0;
            return (WorksheetChart)Workbook.Load(edited).Worksheets[0].Shapes[0];
        }

        [Fact]
        public void AChartElementWithoutItsValAttributeLoadsWithTheSchemaDefault()
        {
            // ECMA-376's chart schema: grouping clustered, legendPos r, tickLblPos nextTo, trendlineType linear,
            // holeSize 10; a 3-D bar chart without a shape is a box.
            System.Func<string, string> dropVal = xml => Regex.Replace(xml,
                "<c:(grouping|legendPos|tickLblPos|trendlineType|holeSize) val=\"[^\"]*\" />", "<c:$1 />");

            WorksheetChart column = AddChart(NewWorksheetWithData(), ChartType.ColumnClustered);
            // Left, Low and Polynomial are not the schema defaults. Reading back Right, NextToAxis
            // and Linear therefore shows that the defaults were used, not the saved values.
            column.Legend = new Legend { Position = LegendPosition.Left };
            column.AxisCollection[AxisType.Category].TickLabelPosition = TickLabelPosition.Low;
            column.SeriesCollection[0].TrendlineCollection.Add().TrendlineType = TrendlineType.Polynomial;
            column = SaveEditAndLoad(column, dropVal);
            Assert.Equal(ChartType.ColumnClustered, column.ChartType);
            Assert.Equal(LegendPosition.Right, column.Legend.Position);
            Assert.Equal(TickLabelPosition.NextToAxis, column.AxisCollection[AxisType.Category].TickLabelPosition);
            Assert.Equal(TrendlineType.Linear, column.SeriesCollection[0].TrendlineCollection[0].TrendlineType);

            WorksheetChart doughnut = SaveEditAndLoad(AddChart(NewWorksheetWithData(), ChartType.Doughnut), dropVal);
            // The doughnut's holeSize lost its value, so 10 must be read.
            Assert.Equal(10, doughnut.DoughnutHoleSize);

            WorksheetChart column3D = SaveEditAndLoad(AddChart(NewWorksheetWithData(), ChartType.Column3D),
                xml => Regex.Replace(xml, "<c:shape val=\"box\" />", string.Empty));
            Assert.Equal(ChartType.Column3D, column3D.ChartType);
        }

        [Theory]
        [InlineData(ChartType.Surface)]
        [InlineData(ChartType.SurfaceWireframe)]
        [InlineData(ChartType.SurfaceTopView)]
        [InlineData(ChartType.SurfaceTopViewWireframe)]
        public void ASurfaceChartIsLoadedBackWithTheTypeItWasSavedWith(ChartType chartType)
        {
            // Each of the four surface kinds must come back as the same ChartType after a save and
            // load.
            WorksheetChart chart = SavedAndLoaded(AddChart(NewWorksheetWithData(), chartType));

            Assert.Equal(chartType, chart.ChartType);
        }

        /// <summary>
        /// Surface and SurfaceWireframe are expected as surface3DChart with rotX 15; the two top
        /// views as surfaceChart with rotX 90. "&lt;c:surfaceChart&gt;" is not a substring of
        /// "&lt;c:surface3DChart&gt;", so each element is found only where it was written.
        /// </summary>
        [Theory]
        [InlineData(ChartType.Surface, "<c:surface3DChart>", 15)]
        [InlineData(ChartType.SurfaceWireframe, "<c:surface3DChart>", 15)]
        [InlineData(ChartType.SurfaceTopView, "<c:surfaceChart>", 90)]
        [InlineData(ChartType.SurfaceTopViewWireframe, "<c:surfaceChart>", 90)]
        public void ASurfaceChartIsSavedAs3DSurfaceOrAsContourSeenFromAbove(ChartType chartType, string element, int rotationX)
        {
            WorksheetChart chart = AddChart(NewWorksheetWithData(), chartType);

            using (ZipArchive zip = new ZipArchive(new MemoryStream(SaveToBytes(chart.Sheet.Workbook))))
            using (StreamReader reader = new StreamReader(zip.Entries.Single(e => e.FullName.StartsWith("xl/charts/chart")).Open()))
            {
                string xml = reader.ReadToEnd();
                Assert.Contains(element, xml);
                Assert.Contains("<c:rotX val=\"" + rotationX + "\" />", xml);
            }
        }

        [Fact]
        public void AChartWithFixedAxisUnitsIsSavedAndLoadedBack()
        {
            WorksheetChart chart = AddChart(NewWorksheetWithData(), ChartType.ColumnClustered);
            // Major unit 5 and minor unit 1 are set together. After the round trip only the two
            // auto flags are checked, and both must be false.
            chart.AxisCollection[AxisType.Value].SetMajorMinorUnit(5, 1);

            chart = SavedAndLoaded(chart);

            Axis valueAxis = chart.AxisCollection[AxisType.Value];
            Assert.False(valueAxis.MajorUnitIsAuto);
            Assert.False(valueAxis.MinorUnitIsAuto);
        }
    }
}
