using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// The fill of a line (ECMA-376 EG_LineFillProperties: noFill, solidFill, gradFill, pattFill).
	/// </summary>
	internal interface IEG_LineFillProperties
	{
		TResult Accept<TArg, TResult>(IEG_LineFillPropertiesVisitor<TArg, TResult> visitor, TArg argument);
	}
}
