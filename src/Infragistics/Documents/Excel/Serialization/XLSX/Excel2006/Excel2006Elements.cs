/*
 * Collects string constants for the Excel 2006 main namespace URI and three element identifiers,
 * each built by appending a slash and an element name to that URI.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.Excel2006
{
    using Infragistics.Documents;
    using Infragistics.Documents.Excel;
    using Infragistics.Documents.Excel.CalcEngine;
    using Infragistics.Documents.Excel.Serialization;
    using Infragistics.Documents.Excel.Serialization.XLSX;
    using Infragistics.Documents.Excel.Serialization.XLSX.SML;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    using Infragistics.Documents.OfficeOpenXml.Excel;

    internal class Excel2006Elements
    {
        #region Internal Fields

        /// <summary>
        /// Base URI that the other three constants extend.
        /// </summary>
        internal const string Namespace = "http://schemas.microsoft.com/office/excel/2006/main";

        internal const string f = "http://schemas.microsoft.com/office/excel/2006/main/f";

        /// <summary>
        /// The leading @ lets the C# keyword ref serve as the field name; the string value itself
        /// contains no @.
        /// </summary>
        internal const string @ref = "http://schemas.microsoft.com/office/excel/2006/main/ref";

        internal const string sqref = "http://schemas.microsoft.com/office/excel/2006/main/sqref";

        #endregion Internal Fields
    }
}
