namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// An element whose val attribute is an angle from 0 to 360 degrees (hue) (ECMA-376 CT_PositiveFixedAngle), as DMLUtils reads and writes it.
	/// </summary>
	internal class CT_PositiveFixedAngle
	{
		public ST_PositiveFixedAngle Value { get; set; }
	}
}
