/*
 * Marks a line's joins as mitered, with an optional limit on how far a miter may reach.
 */
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// Mitered line joins (ECMA-376 CT_LineJoinMiterProperties).
	/// </summary>
	internal class CT_LineJoinMiterProperties : IEG_LineJoinProperties
	{
		TResult IEG_LineJoinProperties.Accept<TArg, TResult>(IEG_LineJoinPropertiesVisitor<TArg, TResult> visitor, TArg argument)
		{
			// Calls the visitor's miter method, so callers tell the join kind apart without type
			// tests.
			return visitor.VisitCT_LineJoinMiterProperties(this, argument);
		}

		/// <summary>
		/// Null leaves the limit unset.
		/// </summary>
		public ST_PositivePercentage? Lim { get; set; }
	}
}
