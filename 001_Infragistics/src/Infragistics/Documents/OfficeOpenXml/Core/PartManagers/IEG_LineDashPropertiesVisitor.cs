using Infragistics.Documents.Excel;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using System;
using System.Collections.Generic;
using System.Linq;
using AttributeValue = Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlReadManager.AttributeValue;
using IgnoreChildrenMarker = Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase.IgnoreChildrenMarker;

namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
	internal interface IEG_LineDashPropertiesVisitor<TArg, TResult>
	{
		TResult VisitCT_DashStopList(CT_DashStopList value, TArg partManager);
		TResult VisitCT_PresetLineDashProperties(CT_PresetLineDashProperties value, TArg partManager);
	}
}
