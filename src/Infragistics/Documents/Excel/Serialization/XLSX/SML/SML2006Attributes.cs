namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{
    /// <summary>
    /// Attribute local names used when reading and writing elements of the SpreadsheetML main namespace (ECMA-376
    /// Part 1, 18). Each value must match the XML attribute name exactly, including case, because reads compare names
    /// as plain strings in switch cases.
    /// </summary>
    internal class SML2006Attributes
    {
        #region Internal Fields

        internal const string advise = "advise";

        internal const string emptyCellReference = "emptyCellReference";

        internal const string evalError = "evalError";

        internal const string formula = "formula";

        internal const string formulaRange = "formulaRange";

        internal const string icon = "icon";

        internal const string listDataValidation = "listDataValidation";

        internal const string name = "name";

        internal const string numberStoredAsText = "numberStoredAsText";

        /// <summary>
        /// The at sign escapes the C# keyword; the XML attribute is still named "operator".
        /// </summary>
        internal const string @operator = "operator";

        internal const string preferPic = "preferPic";

        internal const string sqref = "sqref";

        internal const string twoDigitTextYear = "twoDigitTextYear";

        internal const string unlockedFormula = "unlockedFormula";

        internal const string val = "val";

        #endregion Internal Fields
    }
}
