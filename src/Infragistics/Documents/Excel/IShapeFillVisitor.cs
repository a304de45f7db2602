/*
 * Visitor over the three shape fill kinds (image, no fill, solid); each visit takes the fill and
 * an argument of type TArg and returns a TResult.
 */
using Infragistics.Documents.Core;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using Ig = Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel
{
	internal interface IShapeFillVisitor<TArg, TResult>
	{
		TResult VisitImage(ShapeFillImage fill, TArg argument);
		TResult VisitNoFill(ShapeFillNoFill fill, TArg argument);
		TResult VisitSolid(ShapeFillSolid fill, TArg argument);
	}
}
