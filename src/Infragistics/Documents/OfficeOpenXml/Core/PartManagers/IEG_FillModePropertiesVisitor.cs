/*
 * Visitor over the two fill-mode kinds, stretch and tile: one method per kind, each given the
 * value and a TArg, returning TResult.
 */
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
	internal interface IEG_FillModePropertiesVisitor<TArg, TResult>
	{
		TResult VisitCT_StretchInfoProperties(CT_StretchInfoProperties value, TArg partManager);
		TResult VisitCT_TileInfoProperties(CT_TileInfoProperties value, TArg partManager);
	}
}
