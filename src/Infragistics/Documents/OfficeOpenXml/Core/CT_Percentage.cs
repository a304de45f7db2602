namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// An element whose val attribute is a percentage (lumMod, lumOff, satMod, ...) (ECMA-376 CT_Percentage), as DMLUtils reads and writes it.
	/// </summary>
	internal class CT_Percentage
	{
		public ST_Percentage Value { get; set; }
	}
}
