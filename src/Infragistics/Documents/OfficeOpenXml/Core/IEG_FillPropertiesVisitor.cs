/*
 * One method per fill kind: picture, group, none and solid. IEG_FillProperties.Accept takes a
 * visitor of this type with an argument of its TArg and returns its TResult.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal interface IEG_FillPropertiesVisitor<TArg, TResult>
	{
		TResult VisitCT_BlipFillProperties(CT_BlipFillProperties value, TArg workbook);
		TResult VisitCT_GroupFillProperties(CT_GroupFillProperties value, TArg workbook);
		TResult VisitCT_NoFillProperties(CT_NoFillProperties value, TArg workbook);
		TResult VisitCT_SolidFillProperties(CT_SolidFillProperties value, TArg workbook);
	}
}
