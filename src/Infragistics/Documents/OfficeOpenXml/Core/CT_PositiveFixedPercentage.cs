namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// An element whose val attribute is a percentage from 0 to 100 (tint, shade, alpha) (ECMA-376 CT_PositiveFixedPercentage), as DMLUtils reads and writes it.
	/// </summary>
	internal class CT_PositiveFixedPercentage
	{
		public ST_PositiveFixedPercentage Value { get; set; }
	}
}
