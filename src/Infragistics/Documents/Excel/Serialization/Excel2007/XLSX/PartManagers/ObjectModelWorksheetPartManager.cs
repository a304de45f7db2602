/*
 * Holds the state a worksheet part manager keeps for one worksheet: lists of control and legacy
 * shapes, dictionaries of formulas keyed by int and by string, the current column index, the
 * workbook format used while saving, and flags for full recalculation and auto filter loading.
 */
using System.Collections.Generic;
using System.Windows;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
using Infragistics.Documents.OfficeOpenXml;
using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.OfficeOpenXml.Excel.PartManagers;
namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
	internal sealed partial class ObjectModelWorksheetPartManager : WorksheetPartManager
	{
		private const string DescriptionNewline = "_x000a_";
		/// <summary>
		/// Public, unlike the other constant, so code outside this class can use the same prefix.
		/// </summary>
		public const string CommentShapeIdPrefix = "_x0000_s";

		private List<UnknownShape> _controlShapesInCurrentWorksheet;

		private short _currentColumnIndex;

		private WorkbookFormat _currentFormatDuringSave;

		private List<WorksheetShape> _legacyShapesInCurrentWorksheet;

		private Dictionary<int, Formula> _sharedFormulas;

		private Dictionary<string, Formula> _parsedNormalFormulas;

		private Worksheet _worksheet;

		private bool _needsFullRecalc;

		private bool _loadingAutoFilter;

		internal ConditionalFormatInfo _conditionalFormatInfo;
	}
}
