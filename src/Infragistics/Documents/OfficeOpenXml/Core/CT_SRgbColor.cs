namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// An RGB color (CT_SRgbColor, the srgbClr element).
	/// </summary>
	internal sealed class CT_SRgbColor : EG_ColorChoice
	{
		public ST_HexColorRGB Value { get; set; }

		/// <summary>
		/// Reads the value of the srgbClr element being read.
		/// </summary>
		public static void Read(PartManagers.XmlPartManagerBase partManager, out ST_HexColorRGB value)
		{
			NamespaceDefinitions.DrawingMLMain.ReadSrgbClrElement(partManager, out value);
		}

		public override TResult Accept<TArg, TResult>(IEG_ColorChoiceVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitCT_SRgbColor(this, argument);
		}
	}
}
