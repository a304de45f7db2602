using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// No fill (ECMA-376 CT_NoFillProperties, the noFill element).
	/// </summary>
	internal class CT_NoFillProperties : IEG_FillProperties, IEG_LineFillProperties
	{
		TResult IEG_FillProperties.Accept<TArg, TResult>(IEG_FillPropertiesVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitCT_NoFillProperties(this, argument);
		}

		TResult IEG_LineFillProperties.Accept<TArg, TResult>(IEG_LineFillPropertiesVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitCT_NoFillProperties(this, argument);
		}

	}
}
