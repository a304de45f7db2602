/*
 * Declares an internal interface through which an implementer exposes a Worksheet to its callers.
 */
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Sorting;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

namespace Infragistics.Documents.Excel
{
	internal interface IWorksheetProvider
	{
		Worksheet Worksheet { get; }
	}
}
