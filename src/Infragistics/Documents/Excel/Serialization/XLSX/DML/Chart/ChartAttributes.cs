/*
 * Defines string constants whose values match their own identifiers, such as val = "val" and
 * formatCode = "formatCode", so chart code can name attributes without repeating literals.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using System.Xml.Schema;

using ex = Infragistics.Documents.Excel;

using Infragistics.Documents.OfficeOpenXml;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    /// <summary>
    /// Holds only constants. Each value equals its identifier, so changing a value changes the text
    /// seen by every user of that constant. Renaming an identifier affects only the C# references.
    /// </summary>
    internal class ChartAttributes
    {
        internal const string alignWithMargins = "alignWithMargins";
        /// <summary>
        /// Single-letter names such as b, l, r and t are kept as they stand, and their values are
        /// those same letters.
        /// </summary>
        internal const string b = "b";
        internal const string blackAndWhite = "blackAndWhite";
        internal const string copies = "copies";
        internal const string differentFirst = "differentFirst";
        internal const string differentOddEven = "differentOddEven";
        internal const string draft = "draft";
        internal const string firstPageNumber = "firstPageNumber";
        internal const string footer = "footer";
        internal const string formatCode = "formatCode";
        internal const string header = "header";
        internal const string horizontalDpi = "horizontalDpi";
        internal const string idx = "idx";
        internal const string l = "l";
        internal const string orientation = "orientation";
        internal const string paperSize = "paperSize";
        internal const string r = "r";
        internal const string sourceLinked = "sourceLinked";
        internal const string t = "t";
        internal const string uri = "uri";
        internal const string useFirstPageNumber = "useFirstPageNumber";
        internal const string val = "val";
        internal const string verticalDpi = "verticalDpi";
    }
}
