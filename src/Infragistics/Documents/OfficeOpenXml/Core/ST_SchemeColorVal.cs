namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// The values of the simple type SchemeColorVal of ECMA-376 (Office Open XML), named as in the schema.
	/// </summary>
	internal enum ST_SchemeColorVal
	{
		bg1,
		tx1,
		bg2,
		tx2,
		accent1,
		accent2,
		accent3,
		accent4,
		accent5,
		accent6,
		hlink,
		folHlink,
		phClr,
		dk1,
		lt1,
		dk2,
		lt2,
	}
}
