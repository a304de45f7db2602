using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// The tile fill mode of a picture fill (ECMA-376 CT_TileInfoProperties).
	/// </summary>
	internal class CT_TileInfoProperties : IEG_FillModeProperties
	{
		TResult IEG_FillModeProperties.Accept<TArg, TResult>(IEG_FillModePropertiesVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitCT_TileInfoProperties(this, argument);
		}

	}
}
