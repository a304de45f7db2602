/*
 * Marks a line's joins as beveled; it holds no data, so its type alone picks the visitor method.
 */
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// Beveled line joins (ECMA-376 CT_LineJoinBevel).
	/// </summary>
	internal class CT_LineJoinBevel : IEG_LineJoinProperties
	{
		/// <summary>
		/// Double dispatch: the visitor gets this object and the caller's argument, and its result
		/// comes back unchanged.
		/// </summary>
		TResult IEG_LineJoinProperties.Accept<TArg, TResult>(IEG_LineJoinPropertiesVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitCT_LineJoinBevel(this, argument);
		}

	}
}
