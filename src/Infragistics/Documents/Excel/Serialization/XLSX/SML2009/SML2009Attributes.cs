/*
 * Lists attribute local names for this namespace as string constants in one class with no methods
 * or state. Readers turn each attribute name into a string with GetStrictQualifiedName and compare
 * it against these values in switch statements, and writers pass them to WriteAttribute, as
 * CT_IgnoredError does for calculatedColumn. C# case labels must be compile-time constants, so
 * these are const fields rather than static readonly ones. A switch may mix constants from this
 * class with those of SML2006Attributes.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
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

    /// <summary>
    /// Attribute local names used when reading and writing elements of this namespace. Each value
    /// must match the XML attribute name exactly, including case, because reads compare names as
    /// plain strings in switch cases.
    /// </summary>
    internal class SML2009Attributes
    {
        #region Internal Fields

        /// <summary>
        /// Each constant's name equals its value, so a rename of either side breaks that match and
        /// silently drops the attribute on read.
        /// </summary>
        internal const string aboveAverage = "aboveAverage";

        /// <summary>
        /// Constants are kept in alphabetical order of their values, ignoring case, so
        /// lockedPosition comes before lockText. A new name goes at its sorted place.
        /// </summary>
        internal const string accuracyVersion = "accuracyVersion";

        internal const string activePresent = "activePresent";

        /// <summary>
        /// CT_OleItem reads and writes advise, icon and preferPic through the SML2006Attributes
        /// constants of the same names, not through these.
        /// </summary>
        internal const string advise = "advise";

        internal const string algorithmName = "algorithmName";

        internal const string allocationMethod = "allocationMethod";

        internal const string allowBlank = "allowBlank";

        internal const string altText = "altText";

        internal const string altTextSummary = "altTextSummary";

        /// <summary>
        /// The at sign is there only because "and" would clash as an identifier otherwise; the
        /// string value is still plain "and".
        /// </summary>
        internal const string @and = "and";

        internal const string autoApply = "autoApply";

        internal const string axisPosition = "axisPosition";

        internal const string border = "border";

        internal const string bottom = "bottom";

        /// <summary>
        /// Single-letter names such as this one are real attribute names and must be kept as they
        /// stand.
        /// </summary>
        internal const string c = "c";

        internal const string cache = "cache";

        /// <summary>
        /// CT_IgnoredError reads and writes its calculatedColumn flag through this constant. Its
        /// other eight flags use SML2006Attributes constants with the same identifiers, such as
        /// evalError and formula.
        /// </summary>
        internal const string calculatedColumn = "calculatedColumn";

        internal const string calculatedMembersInFilters = "calculatedMembersInFilters";

        internal const string caption = "caption";

        /// <summary>
        /// The at sign escapes the C# keyword; the XML attribute is still named "checked".
        /// </summary>
        internal const string @checked = "checked";

        internal const string colored = "colored";

        internal const string columnCount = "columnCount";

        /// <summary>
        /// Each value appears only once in this class. Changing one to a value already in use would
        /// make any switch that uses both as labels fail to compile.
        /// </summary>
        internal const string count = "count";

        internal const string crossFilter = "crossFilter";

        internal const string culture = "culture";

        internal const string custom = "custom";

        internal const string customList = "customList";

        internal const string customListSort = "customListSort";

        /// <summary>
        /// d, dx, n, nd and s differ by only a letter or two, so a one-letter slip would still
        /// compile but would match a different attribute.
        /// </summary>
        internal const string d = "d";

        internal const string dateAxis = "dateAxis";

        internal const string defaultImageDpi = "defaultImageDpi";

        internal const string defaultSlicerStyle = "defaultSlicerStyle";

        internal const string descending = "descending";

        internal const string direction = "direction";

        internal const string disablePrompts = "disablePrompts";

        internal const string discardImageEditData = "discardImageEditData";

        internal const string displayEmptyCellsAs = "displayEmptyCellsAs";

        internal const string displayFolder = "displayFolder";

        internal const string displayHidden = "displayHidden";

        internal const string displayXAxis = "displayXAxis";

        internal const string dropLines = "dropLines";

        internal const string dropStyle = "dropStyle";

        internal const string dx = "dx";

        internal const string dxfId = "dxfId";

        internal const string dynamicSet = "dynamicSet";

        internal const string editVal = "editVal";

        internal const string embeddedDataId = "embeddedDataId";

        /// <summary>
        /// CT_IgnoredError matches emptyCellReference, evalError, formula, formulaRange,
        /// listDataValidation, numberStoredAsText, twoDigitTextYear and unlockedFormula through
        /// SML2006Attributes, so editing any of these eight here has no effect on that class.
        /// </summary>
        internal const string emptyCellReference = "emptyCellReference";

        internal const string enableEdit = "enableEdit";

        internal const string equalAverage = "equalAverage";

        internal const string error = "error";

        internal const string errorStyle = "errorStyle";

        internal const string errorTitle = "errorTitle";

        internal const string evalError = "evalError";

        internal const string fillDownLabels = "fillDownLabels";

        internal const string fillDownLabelsDefault = "fillDownLabelsDefault";

        internal const string first = "first";

        /// <summary>
        /// first and firstButton are separate constants. A switch label matches the whole string
        /// and never a prefix, so first does not catch firstButton.
        /// </summary>
        internal const string firstButton = "firstButton";

        internal const string flattenHierarchies = "flattenHierarchies";

        internal const string fmlaGroup = "fmlaGroup";

        internal const string fmlaLink = "fmlaLink";

        internal const string fmlaRange = "fmlaRange";

        internal const string fmlaTxbx = "fmlaTxbx";

        internal const string formula = "formula";

        internal const string formulaRange = "formulaRange";

        internal const string gradient = "gradient";

        internal const string gte = "gte";

        internal const string hashValue = "hashValue";

        internal const string hideValuesRow = "hideValuesRow";

        internal const string hierarchizeDistinct = "hierarchizeDistinct";

        internal const string hierarchy = "hierarchy";

        internal const string hierarchyName = "hierarchyName";

        internal const string high = "high";

        internal const string horiz = "horiz";

        internal const string icon = "icon";

        internal const string iconId = "iconId";

        internal const string iconSet = "iconSet";

        /// <summary>
        /// A short, common name that is shared by many elements, so it cannot tell them apart by
        /// itself.
        /// </summary>
        internal const string id = "id";

        internal const string ignore = "ignore";

        internal const string imeMode = "imeMode";

        internal const string inc = "inc";

        internal const string justLastX = "justLastX";

        internal const string last = "last";

        internal const string level = "level";

        internal const string lineWeight = "lineWeight";

        internal const string listDataValidation = "listDataValidation";

        internal const string lockedPosition = "lockedPosition";

        internal const string lockText = "lockText";

        internal const string low = "low";

        internal const string manualMax = "manualMax";

        internal const string manualMin = "manualMin";

        internal const string markers = "markers";

        internal const string max = "max";

        internal const string maxAxisType = "maxAxisType";

        internal const string maxLength = "maxLength";

        internal const string mdxLong = "mdxLong";

        internal const string measuresSet = "measuresSet";

        internal const string min = "min";

        internal const string minAxisType = "minAxisType";

        internal const string minLength = "minLength";

        internal const string multiLine = "multiLine";

        internal const string multiSel = "multiSel";

        internal const string n = "n";

        /// <summary>
        /// CT_OleItem uses SML2006Attributes.name rather than this constant, so this value does not
        /// affect how that class reads or writes the object name.
        /// </summary>
        internal const string name = "name";

        internal const string nd = "nd";

        internal const string negative = "negative";

        /// <summary>
        /// Long names are stored whole, and nothing matches by prefix, so this constant and
        /// negativeBarColorSameAsPositive below are entirely separate.
        /// </summary>
        internal const string negativeBarBorderColorSameAsPositive = "negativeBarBorderColorSameAsPositive";

        internal const string negativeBarColorSameAsPositive = "negativeBarColorSameAsPositive";

        internal const string noThreeD = "noThreeD";

        /// <summary>
        /// The digit is part of the attribute name itself, so noThreeD and noThreeD2 never match
        /// each other.
        /// </summary>
        internal const string noThreeD2 = "noThreeD2";

        internal const string numberStoredAsText = "numberStoredAsText";

        internal const string objectType = "objectType";

        /// <summary>
        /// The at sign escapes the C# keyword; the XML attribute is still named "operator".
        /// </summary>
        internal const string @operator = "operator";

        internal const string page = "page";

        /// <summary>
        /// Like every constant here, password, passwordEdit, hashValue, saltValue, spinCount and
        /// algorithmName hold only attribute names; this class stores no attribute values.
        /// </summary>
        internal const string password = "password";

        internal const string passwordEdit = "passwordEdit";

        internal const string percent = "percent";

        internal const string pivot = "pivot";

        internal const string pivotCacheId = "pivotCacheId";

        internal const string pivotShowAs = "pivotShowAs";

        internal const string preferPic = "preferPic";

        internal const string priority = "priority";

        internal const string prompt = "prompt";

        internal const string promptTitle = "promptTitle";

        internal const string rank = "rank";

        /// <summary>
        /// The at sign escapes the C# keyword; the XML attribute is still named "ref".
        /// </summary>
        internal const string @ref = "ref";

        internal const string reverse = "reverse";

        internal const string rightToLeft = "rightToLeft";

        internal const string rowCount = "rowCount";

        internal const string rowHeight = "rowHeight";

        internal const string s = "s";

        internal const string saltValue = "saltValue";

        internal const string scope = "scope";

        internal const string securityDescriptor = "securityDescriptor";

        internal const string sel = "sel";

        internal const string seltype = "seltype";

        internal const string showCaption = "showCaption";

        internal const string showDropDown = "showDropDown";

        internal const string showErrorMessage = "showErrorMessage";

        internal const string showInputMessage = "showInputMessage";

        internal const string showMissing = "showMissing";

        internal const string showValue = "showValue";

        internal const string slicerData = "slicerData";

        internal const string sortBy = "sortBy";

        internal const string sortOrder = "sortOrder";

        internal const string sourceCaption = "sourceCaption";

        internal const string sourceField = "sourceField";

        internal const string sourceName = "sourceName";

        internal const string spinCount = "spinCount";

        internal const string startItem = "startItem";

        internal const string stdDev = "stdDev";

        internal const string stopIfTrue = "stopIfTrue";

        internal const string style = "style";

        internal const string supportAddCalcMems = "supportAddCalcMems";

        internal const string supportSubqueryCalcMem = "supportSubqueryCalcMem";

        internal const string supportSubqueryNonVisual = "supportSubqueryNonVisual";

        internal const string tabId = "tabId";

        internal const string text = "text";

        internal const string textHAlign = "textHAlign";

        internal const string textVAlign = "textVAlign";

        internal const string timePeriod = "timePeriod";

        internal const string twoDigitTextYear = "twoDigitTextYear";

        internal const string type = "type";

        /// <summary>
        /// A single-letter attribute name; keep the exact value, since matching is case-sensitive.
        /// </summary>
        internal const string u = "u";

        internal const string uniqueName = "uniqueName";

        internal const string unlockedFormula = "unlockedFormula";

        internal const string val = "val";

        internal const string verticalBar = "verticalBar";

        internal const string visualTotalsForSets = "visualTotalsForSets";

        internal const string weightExpression = "weightExpression";

        internal const string widthMin = "widthMin";

        /// <summary>
        /// A single-letter attribute name; keep the exact value, since matching is case-sensitive.
        /// </summary>
        internal const string x = "x";

        /// <summary>
        /// String switches compare ordinally, so an attribute spelled XWindow would not match this
        /// constant and would fall to a reader's default case.
        /// </summary>
        internal const string xWindow = "xWindow";

        internal const string yWindow = "yWindow";

        #endregion Internal Fields
    }
}
