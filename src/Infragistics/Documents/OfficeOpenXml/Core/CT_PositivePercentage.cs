namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// An element whose val attribute is a positive percentage (the colour transforms' modulations, the blip's alpha) (ECMA-376 CT_PositivePercentage), as DMLUtils reads and writes it.
	/// </summary>
	internal class CT_PositivePercentage
	{
		public ST_PositivePercentage Value { get; set; }
	}
}
