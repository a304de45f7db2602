namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// A color of the theme (CT_SchemeColor, the schemeClr element).
	/// </summary>
	internal sealed class CT_SchemeColor : EG_ColorChoice
	{
		public ST_SchemeColorVal Value { get; set; }

		public override TResult Accept<TArg, TResult>(IEG_ColorChoiceVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitCT_SchemeColor(this, argument);
		}
	}
}
