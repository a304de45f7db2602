/*
 * Lets code read the argument count, read or replace the called function, and reach the token
 * itself, without knowing the function token's class.
 */
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.Serialization;
using System;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	internal interface IFunctionToken
	{
		byte ArgumentCount { get; }
		Function Function { get; set; }
		FormulaToken FormulaToken { get; }
	}
}
