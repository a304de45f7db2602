/*
 * Visitor over the two string element kinds, a plain StringElement and a FormattedStringElement;
 * each visit takes the element and an argument of type TArg and returns a TResult.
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

namespace Infragistics.Documents.Excel
{
	internal interface IStringElementVisitor<TArg, TResult>
	{
		TResult VisitFormattedStringElement(FormattedStringElement value, TArg argument);
		TResult VisitStringElement(StringElement value, TArg argument);
	}
}
