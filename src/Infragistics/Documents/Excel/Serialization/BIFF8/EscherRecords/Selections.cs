/*
 * Reads a selections record by consuming three 32-bit counters and then the remaining 4-byte
 * entries, without storing any of them. Save therefore writes only what base.Save produces.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords
{
	internal class Selections : EscherRecordBase
	{
		public Selections(byte version, ushort instance, uint recordLength)
			: base(version, instance, recordLength)
		{
		}
		
		#region Load

		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			// Three header values, 12 bytes, read in stream order.
			uint cpContainers = loadManager.CurrentRecordStream.ReadUInt32();
			uint cpChildren = loadManager.CurrentRecordStream.ReadUInt32();
			uint cpSelected = loadManager.CurrentRecordStream.ReadUInt32();

			// The entry count comes from the stream length minus 20, in 4-byte steps. For example,
			// a length of 36 gives (36 - 20) / 4 = 4 further values.
			long shapeCount = (loadManager.CurrentRecordStream.Length - 20) / 4;
			for (int i = 0; i < shapeCount; i++)
			{
				uint childDff = loadManager.CurrentRecordStream.ReadUInt32();
			}
		}

		#endregion Load


		#region Save

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			base.Save(saveManager);
		}

		#endregion Save

		public override EscherRecordType Type
		{
			get 
			{
				return EscherRecordType.Selections;
			}
		}
	}
}
