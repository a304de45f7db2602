using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// A fill of one color (ECMA-376 CT_SolidFillProperties, the solidFill element).
	/// </summary>
	internal class CT_SolidFillProperties : IEG_FillProperties
	{
		TResult IEG_FillProperties.Accept<TArg, TResult>(IEG_FillPropertiesVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitCT_SolidFillProperties(this, argument);
		}

		public EG_ColorChoice Color { get; set; }
	}
}
