/*
 * Visitor over the two line-dash forms, a dash-stop list or a preset dash: one method per form,
 * each returning TResult.
 */
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
	internal interface IEG_LineDashPropertiesVisitor<TArg, TResult>
	{
		TResult VisitCT_DashStopList(CT_DashStopList value, TArg partManager);
		TResult VisitCT_PresetLineDashProperties(CT_PresetLineDashProperties value, TArg partManager);
	}
}
