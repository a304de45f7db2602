namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// A system color (CT_SystemColor, the sysClr element).
	/// </summary>
	internal sealed class CT_SysColor : EG_ColorChoice
	{
		public ST_SystemColorVal Value { get; set; }

		/// <summary>
		/// The RGB value the system color last had.
		/// </summary>
		public ST_HexColorRGB LastColor { get; set; }

		public override TResult Accept<TArg, TResult>(IEG_ColorChoiceVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitCT_SysColor(this, argument);
		}
	}
}
