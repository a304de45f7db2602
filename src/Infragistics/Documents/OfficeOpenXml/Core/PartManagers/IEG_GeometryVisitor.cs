/*
 * Visitor over the two geometry kinds, preset and custom 2D: one method per kind, each given the
 * value and a TArg, returning TResult.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
	internal interface IEG_GeometryVisitor<TArg, TResult>
	{
		TResult VisitCT_PresetGeometry2D(CT_PresetGeometry2D value, TArg argument);
		TResult VisitCT_CustomGeometry2D(CT_CustomGeometry2D value, TArg argument);
	}
}
