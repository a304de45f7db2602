/*
 * Content of a graphical object: Accept takes a content visitor and an argument and returns
 * TResult, and GetStrictElementName takes a document manager.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
	internal interface IGraphicalObjectContent
	{
		TResult Accept<TArg, TResult>(IGraphicalObjectContentVisitor<TArg, TResult> visitor, TArg argument);
		string GetStrictElementName(OfficeDocumentManager manager);
	}
}
