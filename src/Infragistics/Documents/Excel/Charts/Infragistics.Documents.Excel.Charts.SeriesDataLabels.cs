/*
 * Adds series-wide settings to the DataLabel base: an optional formula naming the cells that
 * supply label text, the parent label layout and whether leader lines show. The three settings
 * change through SetProperty or SetEnumProperty with ids 29 to 31. GetChangeInfo maps those ids
 * into a local ChangeInfo table and sends lower ids to the base. The label range formula also
 * joins formula upkeep: it is reported during iteration and reference checks, shifted with cells,
 * restored on undo from its saved A1 text and dropped when its worksheet is removed.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Infragistics;
using Infragistics.Documents;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Charts;
using Infragistics.Documents.Excel.ConditionalFormatting;
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.Charts
{
	public class SeriesDataLabels : DataLabel
	{
		/// <summary>
		/// Ids continue after the base class's ids, which GetChangeInfo treats as everything below
		/// 29. NextSeriesDataLabelsID is the first id past this class's set.
		/// </summary>
		private const int DataLabelsRangeID = 29;

		private const int ParentLabelLayoutID = 30;

		private const int ShowLeaderLinesID = 31;

		internal const int NextSeriesDataLabelsID = 32;

		/// <summary>
		/// Tag marking the undo contexts this class produces for the label range.
		/// </summary>
		private const int DataLabelClassID = 200;

		private const ExcelChangeAction ChartChangeAction = (ExcelChangeAction)7;

		private ParentLabelLayout _parentLabelLayout = ParentLabelLayout.Overlapping;

		private SingleTargetFormula _dataLabelsRange;

		private bool _showLeaderLines = true;

		private static readonly ChangeInfo[] _ChangeInfos;

		/// <summary>
		/// The position, size, text and deletion members are overridden only to hide them from
		/// property grids and code completion; their behavior stays the base's.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override double Left
		{
			get
			{
				return base.Left;
			}
			set
			{
				base.Left = value;
			}
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override double Top
		{
			get
			{
				return base.Top;
			}
			set
			{
				base.Top = value;
			}
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override FormattedString Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				base.Text = value;
			}
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override bool IsDeleted
		{
			get
			{
				return base.IsDeleted;
			}
			set
			{
				base.IsDeleted = value;
			}
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override double Height
		{
			get
			{
				return base.Height;
			}
			set
			{
				base.Height = value;
			}
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override double Width
		{
			get
			{
				return base.Width;
			}
			set
			{
				base.Width = value;
			}
		}

		public Formula DataLabelsRange => _dataLabelsRange;

		internal SingleTargetFormula DataLabelsRangeInternal
		{
			get
			{
				return _dataLabelsRange;
			}
			set
			{
				// Stores the value through SetProperty with id 29. A formula with no target
				// reference is first anchored to cell (0, 0) of Sheet.
				if (value != _dataLabelsRange)
				{
					if (value != null && value.TargetReference == null)
					{
						InitializeTargetReference(Sheet, value);
					}
					SetProperty(this, 29, ref _dataLabelsRange, value);
				}
			}
		}

		internal string DataLabelsRangeString
		{
			get
			{
				if (_dataLabelsRange != null)
				{
					return _dataLabelsRange.ToString();
				}
				return null;
			}
		}

		public ParentLabelLayout ParentLabelLayout
		{
			get
			{
				return _parentLabelLayout;
			}
			set
			{
				if (value != _parentLabelLayout)
				{
					SetEnumProperty(this, 30, ref _parentLabelLayout, value);
				}
			}
		}

		public bool ShowLeaderLines
		{
			get
			{
				return _showLeaderLines;
			}
			set
			{
				if (value != _showLeaderLines)
				{
					SetProperty(this, 31, ref _showLeaderLines, value);
				}
			}
		}

		internal override SeriesDataLabels DataLabels => null;

		static SeriesDataLabels()
		{
			_ChangeInfos = CreateChangeInfos();
		}

		internal SeriesDataLabels(Series series)
			: base(series)
		{
		}

		public void SetDataLabelsRange(string formula, CellReferenceMode? cellReferenceMode = default(CellReferenceMode?))
		{
			// Adds a missing leading '=', so "A1:A3" and "=A1:A3" parse the same way. Null and
			// empty text reach the parser unchanged.
			if (formula != null && formula.Length > 0 && formula[0] != '=')
			{
				formula = '=' + formula;
			}
			DataLabelsRangeInternal = ConditionBase.ParseSingleTargetFormula(formula, Workbook, cellReferenceMode);
		}

		internal void SetDataLabelsRange(Sheet sheet, SingleTargetFormula formula)
		{
			// Sets the field directly, without going through SetProperty, and anchors the formula
			// to the given sheet.
			_dataLabelsRange = formula;
			InitializeTargetReference(sheet, formula);
		}

		private static SingleTargetFormula InitializeTargetReference(Sheet sheet, SingleTargetFormula f)
		{
			if (f != null)
			{
				TempCellCalcReference targetReference = new TempCellCalcReference(true, sheet, new WorksheetCellAddress(0, 0));
				f.SetTargetReference(targetReference, sheet.Workbook, false);
			}
			return f;
		}

		internal override bool IsReferencingAnythingInRegionImpl(Worksheet ws, WorksheetRegionAddress region)
		{
			if (_dataLabelsRange != null && _dataLabelsRange.IsReferencingAnythingInRegion(ws.Workbook, ws, region))
			{
				return true;
			}
			return base.IsReferencingAnythingInRegionImpl(ws, region);
		}

		internal override void IterateFormulasImpl(Action<Sheet, Formula> callback)
		{
			if (_dataLabelsRange != null)
			{
				callback(Sheet, _dataLabelsRange);
			}
			base.IterateFormulasImpl(callback);
		}

		internal override void OnShiftRegionImpl(Action<IChartObject, object> callback, CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride)
		{
			if (_dataLabelsRange != null)
			{
				Sheet sheet = Sheet;
				if (sheet != null)
				{
					// Captures the A1 text before the shift so undo can reparse the old reference.
					// The tagged tuple is reported only when OnCellsShifted says the formula
					// changed.
					string text = _dataLabelsRange.ToString(CellReferenceMode.A1, sheet.Workbook.CultureResolved);
					if (_dataLabelsRange.OnCellsShifted(sheet, shiftOperation, ReferenceShiftType.MaintainReference))
					{
						callback(this, Tuple.Create(200, text));
					}
				}
			}
			base.OnShiftRegionImpl(callback, shiftOperation, operationOverride);
		}

		internal override object UndoShiftImpl(object context)
		{
			// Contexts not tagged 200 belong to the base class.
			if (!(context is Tuple<int, string> tuple) || tuple.Item1 != 200)
			{
				return base.UndoShiftImpl(context);
			}
			Workbook workbook = Workbook;
			// Without a workbook, the current text is formatted with the invariant culture.
			CultureInfo provider = ((workbook == null) ? CultureInfo.InvariantCulture : workbook.CultureResolved);
			string text = _dataLabelsRange?.ToString(CellReferenceMode.A1, provider);
			// Reparses the saved text through the property setter and returns the replaced text,
			// tagged, so the undo can itself be undone.
			SetDataLabelsRange(tuple.Item2, CellReferenceMode.A1);
			return Tuple.Create(200, text);
		}

		internal override void VerifyFormulasImpl(Worksheet removedWorksheet)
		{
			// Clears the range by assigning the field directly, and only when its sheet is the
			// removed worksheet.
			if (_dataLabelsRange != null && _dataLabelsRange.Sheet == removedWorksheet)
			{
				_dataLabelsRange = null;
			}
			base.VerifyFormulasImpl(removedWorksheet);
		}

		internal override ChangeInfo GetChangeInfo(int index)
		{
			// Example: id 31 (ShowLeaderLines) maps to _ChangeInfos[2].
			if (index < 29)
			{
				return base.GetChangeInfo(index);
			}
			return _ChangeInfos[index - 29];
		}

		/// <summary>
		/// Entries default to undoable and to requiring the FormatCells permission.
		/// </summary>
		private static ChangeInfo CreateChangeInfo<TValue>(string name, ExcelChangeAction changeType, Func<SeriesDataLabels, TValue> getter, Action<SeriesDataLabels, TValue> setter, Action<SeriesDataLabels, TValue> setterCore = null, bool isUndoable = true, WorksheetPermissions permissionsRequired = WorksheetPermissions.FormatCells)
		{
			return new ChangeInfo<SeriesDataLabels, TValue>(name, changeType, getter, setter, setterCore, isUndoable, permissionsRequired, false, null, null);
		}

		private static ChangeInfo[] CreateChangeInfos()
		{
			int num = 29;
			// The size is NextSeriesDataLabelsID minus 29, one slot for each of the three ids.
			ChangeInfo[] array = new ChangeInfo[NextSeriesDataLabelsID - num];
			ChangeInfo.PopulateArray(array, DataLabelsRangeID - num, CreateChangeInfo("DataLabelsRangeInternal", ChartChangeAction, (SeriesDataLabels d) => d.DataLabelsRangeInternal, delegate(SeriesDataLabels d, SingleTargetFormula v)
			{
				d.DataLabelsRangeInternal = v;
			}));
			ChangeInfo.PopulateArray(array, ParentLabelLayoutID - num, CreateChangeInfo("ParentLabelLayout", ChartChangeAction, (SeriesDataLabels d) => d.ParentLabelLayout, delegate(SeriesDataLabels d, ParentLabelLayout v)
			{
				d.ParentLabelLayout = v;
			}));
			ChangeInfo.PopulateArray(array, ShowLeaderLinesID - num, CreateChangeInfo("ShowLeaderLines", ChartChangeAction, (SeriesDataLabels d) => d.ShowLeaderLines, delegate(SeriesDataLabels d, bool v)
			{
				d.ShowLeaderLines = v;
			}));
			return array;
		}
	}
}
