namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// A preset color (CT_PresetColor, the prstClr element).
	/// </summary>
	internal sealed class CT_PresetColor_Core : EG_ColorChoice
	{
		public ST_PresetColorVal Value { get; set; }

		public override TResult Accept<TArg, TResult>(IEG_ColorChoiceVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitCT_PresetColor(this, argument);
		}
	}
}
