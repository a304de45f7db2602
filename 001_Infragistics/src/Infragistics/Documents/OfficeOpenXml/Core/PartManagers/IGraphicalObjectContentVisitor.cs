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
	internal interface IGraphicalObjectContentVisitor<TArg, TResult>
	{
		TResult VisitAlternateGraphicalObjectContent(AlternateGraphicalObjectContent value, TArg argument);
		TResult VisitCT_Connector(CT_Connector value, TArg context);
		TResult VisitCT_GraphicalObjectFrame(CT_GraphicalObjectFrame value, TArg context);
		TResult VisitCT_GroupShape(CT_GroupShape value, TArg context);
		TResult VisitCT_Picture(CT_Picture value, TArg context);
		TResult VisitCT_Shape(CT_Shape value, TArg context);
	}
}
