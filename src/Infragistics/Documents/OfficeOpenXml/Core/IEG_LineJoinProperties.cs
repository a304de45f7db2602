using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// The join of a line (ECMA-376 EG_LineJoinProperties: round, bevel, miter).
	/// </summary>
	internal interface IEG_LineJoinProperties
	{
		TResult Accept<TArg, TResult>(IEG_LineJoinPropertiesVisitor<TArg, TResult> visitor, TArg argument);
	}
}
