/*
 * Fills in the values a font leaves unset; UltimateFontDefaultsResolver and
 * WorksheetCellFormatData each resolve fonts through it.
 */
using Infragistics.Documents.Core;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using Ig = Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization
{
	internal interface IWorkbookFontDefaultsResolver
	{
		void ResolveDefaults(WorkbookFontData font);
	}
}
