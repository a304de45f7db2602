using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// The extensions of an XF record (colours and gradient fill of an XFEXT record), kept until the formats are made.
	/// </summary>
	internal class XFEXTRecordInfo
	{
		public int FormatIndex;
		public readonly List<ExtProp> Properties = new List<ExtProp>();
	}
}
