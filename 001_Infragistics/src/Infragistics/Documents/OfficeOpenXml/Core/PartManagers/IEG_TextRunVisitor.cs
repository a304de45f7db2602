using Infragistics.Documents.Core;
using Infragistics.Documents.Core.Packaging;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.OfficeOpenXml.Excel.PartManagers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using ChartDml = Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using ChartEx = Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx;
using CoreNamespaces = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using ExcelNamespaces = Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;
using SerializationUtils = Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils;

namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
	internal interface IEG_TextRunVisitor<TArg, TResult>
	{
		TResult VisitCT_RegularTextRun(CT_RegularTextRun value, TArg paragraph);
	}
}
