using Infragistics.Documents.Excel.Filtering;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel.Sorting;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Excel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;

namespace Infragistics.Documents.Excel
{
	internal interface IEG_ColorChoiceVisitor<TArg, TResult>
	{
		TResult VisitCT_SchemeColor(CT_SchemeColor value, TArg workbook);
		TResult VisitCT_SRgbColor(CT_SRgbColor value
				, TArg workbook);
		TResult VisitCT_SysColor(CT_SysColor value
				, TArg workbook);
		TResult VisitCT_PresetColor(CT_PresetColor_Core value, TArg workbook);
	}
}
