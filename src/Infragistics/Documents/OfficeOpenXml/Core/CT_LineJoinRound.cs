/*
 * Marks a line's joins as rounded; it holds no data, so only its visitor method sets it apart.
 */
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// Round line joins (ECMA-376 CT_LineJoinRound).
	/// </summary>
	internal class CT_LineJoinRound : IEG_LineJoinProperties
	{
		TResult IEG_LineJoinProperties.Accept<TArg, TResult>(IEG_LineJoinPropertiesVisitor<TArg, TResult> visitor, TArg argument)
		{
			// Returns whatever the visitor's round-join method gives for this object and the
			// argument.
			return visitor.VisitCT_LineJoinRound(this, argument);
		}

	}
}
