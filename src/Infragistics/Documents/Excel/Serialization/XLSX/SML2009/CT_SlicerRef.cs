namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	/// <summary>
	/// A worksheet's reference to one of its slicers parts (x14:slicer in x14:slicerList, [MS-XLSX] CT_SlicerRef): the
	/// item type of CT_SlicerRefs. The worksheet part manager reads and writes the element through
	/// SpreadsheetML2009Main; nothing reads its relationship id through this type.
	/// </summary>
	internal class CT_SlicerRef
	{
	}
}
