using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// The fill mode of a picture fill (ECMA-376 EG_FillModeProperties: tile, stretch).
	/// </summary>
	internal interface IEG_FillModeProperties
	{
		TResult Accept<TArg, TResult>(IEG_FillModePropertiesVisitor<TArg, TResult> visitor, TArg argument);
	}
}
