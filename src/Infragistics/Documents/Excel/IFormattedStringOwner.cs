/*
 * What a FormattedString reports to and asks of its owner: the owner is told when the plain text
 * changes, with the string as sender, or when the formatting changes, and it gives the default
 * font, a resolver of font defaults, and whether default values are allowed.
 */
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.Charts;
using Infragistics.Documents.Excel.ConditionalFormatting;
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.Serialization;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace Infragistics.Documents.Excel
{
	internal interface IFormattedStringOwner
	{
		bool AllowDefaultValues { get; }
		IWorkbookFont GetDefaultFont();
		IWorkbookFontDefaultsResolver GetFontDefaultsResolver();
		void OnUnformattedStringChanged(FormattedString sender);
		void OnFormattingChanged();
	}
}
