/*
 * Visitor over the two line-fill kinds, no fill and solid fill: each method gets the value and a
 * TArg and returns TResult.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
	internal interface IEG_LineFillPropertiesVisitor<TArg, TResult>
	{
		TResult VisitCT_NoFillProperties(CT_NoFillProperties value, TArg workbook);
		TResult VisitCT_SolidFillProperties(CT_SolidFillProperties value, TArg workbook);
	}
}
