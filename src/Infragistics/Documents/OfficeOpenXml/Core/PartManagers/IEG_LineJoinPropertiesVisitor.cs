/*
 * Visitor over the three line-join kinds, bevel, miter and round: one method per kind, each given
 * the value and a TArg, returning TResult.
 */
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
	internal interface IEG_LineJoinPropertiesVisitor<TArg, TResult>
	{
		TResult VisitCT_LineJoinBevel(CT_LineJoinBevel value, TArg partManager);
		TResult VisitCT_LineJoinMiterProperties(CT_LineJoinMiterProperties value, TArg partManager);
		TResult VisitCT_LineJoinRound(CT_LineJoinRound value, TArg partManager);
	}
}
