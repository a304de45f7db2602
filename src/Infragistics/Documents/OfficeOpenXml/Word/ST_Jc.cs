namespace Infragistics.Documents.OfficeOpenXml.Word
{
	/// <summary>
	/// The values of the simple type Jc of ECMA-376 Part 1 (WordprocessingML), named as in the schema.
	/// </summary>
	internal enum ST_Jc
	{
		start,
		center,
		end,
		both,
		mediumKashida,
		distribute,
		numTab,
		highKashida,
		lowKashida,
		thaiDistribute,
		left,
		right,
	}
}
