/*
 * Visits a colour filter by its kind, a fill filter or a font colour filter, passing an argument
 * of TArg and giving a result of TResult; IColorFilter.Accept takes such a visitor.
 */
using Infragistics.Documents.Core;
using Infragistics.Documents.Excel.Charts;
using Infragistics.Documents.Excel.Filtering;
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;
using Infragistics.Documents.Excel.Sorting;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace Infragistics.Documents.Excel.Serialization
{
	internal interface IColorFilterVisitor<TArg, TResult>
	{
		/// <summary>
		/// Called for a filter by the cell's fill.
		/// </summary>
		TResult VisitFillFilter(FillFilter value, TArg argument);
		TResult VisitFontColorFilter(FontColorFilter value, TArg argument);
	}
}
