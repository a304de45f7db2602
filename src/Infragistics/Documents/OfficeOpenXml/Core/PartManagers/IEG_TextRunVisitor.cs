/*
 * Visitor over text runs: only the regular run has a method here, taking a TArg and returning
 * TResult.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
	internal interface IEG_TextRunVisitor<TArg, TResult>
	{
		TResult VisitCT_RegularTextRun(CT_RegularTextRun value, TArg paragraph);
	}
}
