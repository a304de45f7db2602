/*
 * Values passed beside a CellShiftOperation, as IChartObject.OnShiftRegion takes them, to describe
 * a shift: its count and index, whether it moves columns or rows, whether it is a removal or an
 * undo, and, through PerformsShift and PerformShift, whether it carries out the shift itself;
 * OnBeforeShift gets the operation ahead of that.
 */
using Infragistics;
using Infragistics.Documents.Core;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.ConditionalFormatting;
using Infragistics.Documents.Excel.Filtering;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel.Sorting;
using Infragistics.Documents.Excel.Sparklines;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;

namespace Infragistics.Documents.Excel
{
	internal interface ICellShiftOperationOverride
	{
		int Count { get; }
		int Index { get; }
		bool ShiftsColumns { get; }
		bool ShiftsRows { get; }
		bool IsRemoveOperation { get; }
		bool IsUndoOperation { get; }
		bool PerformsShift { get; }
		void OnBeforeShift(CellShiftOperation shiftOperation);
		bool PerformShift(CellShiftOperation shiftOperation);
		Worksheet Worksheet { get; }
	}
}
