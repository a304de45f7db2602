/*
 * A geometry of a shape, handled through Accept with a visitor of matching argument and result
 * types.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal interface IEG_Geometry
	{
		TResult Accept<TArg, TResult>(IEG_GeometryVisitor<TArg, TResult> visitor, TArg argument);
	}
}
