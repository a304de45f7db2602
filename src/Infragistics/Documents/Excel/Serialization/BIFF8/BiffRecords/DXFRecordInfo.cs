/*
 * Holds the fill flag and properties of one deferred DXF record.
 */
namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	internal class DXFRecordInfo
	{
		public bool fUIFill;
		public XFProp[] props;
	}
}
