using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// Class represents Excel FEAT12 record.
	/// </summary>
	/// <remarks>
	/// <para class="body">Specifies the Table part.</para>
	/// </remarks>
	internal class FEAT12Record : FEAT11Record
	{
		#region Properties

		/// <summary>
		/// Returns type of this record.
		/// </summary>
		public override BIFF8RecordType Type
		{
			// Loads and saves exactly like FEAT11; only the record type differs.
			get { return BIFF8RecordType.FEAT12; }
		}

		#endregion // Properties
	}
}
