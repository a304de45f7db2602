using System;
using System.Globalization;
using System.Reflection;
using Infragistics.Documents.Excel;
using Xunit;

namespace JobManager.Tests.Documents
{
    /// <summary>
    /// The number format engine of the spreadsheet library (internal; the TEXT and DOLLAR functions call it),
    /// with the format codes its callers use.
    /// </summary>
    public class ValueFormatterTests
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        private static readonly Type FormatterType =
            typeof(Workbook).Assembly.GetType("Infragistics.Documents.Excel.CalcEngine.ValueFormatter", true);

        private static object Create(Workbook workbook, string format, string culture)
        {
            return Activator.CreateInstance(FormatterType, Members, null, new object[] { workbook, format, new CultureInfo(culture) }, null);
        }

        private static bool IsValid(object formatter)
        {
            return (bool)FormatterType.GetProperty("IsValid", Members).GetValue(formatter);
        }

        // The text of the value, or null when the formatter gives false.
        private static string Format(string format, double value, string text = null, string culture = "en-US", Workbook workbook = null)
        {
            object[] arguments = { value, text, null };
            bool formatted = (bool)FormatterType.GetMethod("TryFormatValue", Members).Invoke(Create(workbook, format, culture), arguments);
            return formatted ? (string)arguments[2] : null;
        }

        private static string SectionTypeOf(string format, double value)
        {
            return FormatterType.GetMethod("GetSectionType", Members).Invoke(Create(null, format, "en-US"), new object[] { value }).ToString();
        }

        [Fact]
        public void NumbersTakeTheirSectionWithThousandsDecimalsAndLiterals()
        {
            Assert.Equal("1,234.57", Format("#,##0.00", 1234.567));
            Assert.Equal("1.234,57", Format("#,##0.00", 1234.567, culture: "de-DE"));

            // DOLLAR's format: the negative section shows no minus sign of its own.
            Assert.Equal("$1,234.50", Format("$#,##0.00;($#,##0.00)", 1234.5));
            Assert.Equal("($1,234.50)", Format("$#,##0.00;($#,##0.00)", -1234.5));

            // The zero and text sections; percent, scaling and an exponent.
            Assert.Equal("none", Format("0.0;-0.0;\"none\";\"<\"@\">\"", 0));
            Assert.Equal("<abc>", Format("0.0;-0.0;\"none\";\"<\"@\">\"", 0, "abc"));
            Assert.Equal("15%", Format("0%", 0.145));
            Assert.Equal("1,235 k", Format("#,##0, \"k\"", 1234567));
            Assert.Equal("12.3E+3", Format("##0.0E+0", 12345));
            Assert.Equal("3 1/2", Format("# ?/?", 3.5));
            Assert.Equal("big 150", Format("[>=100][Red]\"big\" 0;\"small\" 0", 150));
            Assert.Equal("3.141592654", Format("General", Math.PI));

            Assert.Equal("Number", SectionTypeOf("#,##0.00", 45000));
            Assert.False(IsValid(Create(null, "0.00\"", "en-US")));
        }

        [Fact]
        public void DateCodesShowTheDayOfTheWorkbooksDateSystem()
        {
            Assert.Equal("Wednesday, March 15, 2023 6:30 PM", Format("dddd, mmmm d, yyyy h:mm AM/PM", 45000.7708333333));
            Assert.Equal("15.03.23 18:30:00", Format("dd.mm.yy hh:mm:ss", 45000.7708333333, culture: "de-DE"));
            Assert.Equal("36:00", Format("[h]:mm", 1.5));

            // Excel's 29 February 1900, and the 1904 system counted from 1 January 1904.
            Assert.Equal("1900-02-29", Format("yyyy-mm-dd", 60));
            Workbook workbook = new Workbook(WorkbookFormat.Excel2007);
            workbook.DateSystem = DateSystem.From1904;
            Assert.Equal("1904-01-02", Format("yyyy-mm-dd", 1, workbook: workbook));

            Assert.Equal("Date", SectionTypeOf("0.00;yyyy-mm-dd", -1));
            Assert.Null(Format("yyyy-mm-dd", -1));
        }
    }
}
