namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	/// <summary>
	/// A workbook's reference to one of its slicer cache parts (x14:slicerCache in x14:slicerCaches, [MS-XLSX]
	/// CT_SlicerCache): the item type of CT_SlicerCaches. The workbook part manager reads and writes the
	/// element through SpreadsheetML2009Main; nothing reads its relationship id through this type.
	/// </summary>
	internal class CT_SlicerCache
	{
	}
}
