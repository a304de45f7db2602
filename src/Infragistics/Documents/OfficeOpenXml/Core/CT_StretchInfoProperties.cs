using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// The stretch fill mode of a picture fill (ECMA-376 CT_StretchInfoProperties).
	/// </summary>
	internal class CT_StretchInfoProperties : IEG_FillModeProperties
	{
		TResult IEG_FillModeProperties.Accept<TArg, TResult>(IEG_FillModePropertiesVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitCT_StretchInfoProperties(this, argument);
		}

		public CT_RelativeRect FillRect { get; set; }
	}
}
