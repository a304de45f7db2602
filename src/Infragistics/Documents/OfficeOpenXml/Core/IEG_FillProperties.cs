/*
 * A fill kind that hands itself to the matching IEG_FillPropertiesVisitor method through Accept.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal interface IEG_FillProperties
	{
		TResult Accept<TArg, TResult>(IEG_FillPropertiesVisitor<TArg, TResult> visitor, TArg argument);
	}
}
