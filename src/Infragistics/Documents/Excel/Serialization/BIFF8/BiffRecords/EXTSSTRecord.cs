using System;
using System.Security.Cryptography;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// Workbook global. Holds extended data about shared strings (to implement the partial caching of SST records) 
	/// used in the remainder of this book (not necessarily this record).
	/// </summary>
	/// <remarks>
	/// <para class="body">
	/// This record is also written/saved by Excel even if there are 0 strings in the file. The record contains
	/// just 2 bytes in this case.
	/// </para> 
	/// </remarks>
	internal class EXTSSTRecord : Biff8RecordBase
	{
		#region Constants

		/// <summary>
		/// Number of shared strings covered by each bucket entry.
		/// </summary>
		private const ushort BucketSize = 8;  // 8 is max size in Excel. It will attempt to load any other size as-is, however.

		#endregion

		#region Methods
        #region Public Methods

		/// <summary>
		/// Loads this record from BIFF8 format.
		/// </summary>
		/// <param name="loadManager">Load manager class.</param>
		public override void Load(Serialization.WorkbookLoadManagerExcel2003 loadManager)
		{
			// There is a risk with shared strings - Excel seems sometimes to order # of shared 
			// strings in EXTSST record from top, as: SST extended portion, SST so the value read by the reader 
			// might not represent the actual number of items in sst. 

			// This can happen when the Workbook Globals is written last
			// in which case we need to defer the loading of this record
			// until after the loading of the SharedStringTable object has
			// been complete. We determine whether or not its a good
			// idea to defer by checking for a non-null value in the 
			// DeferredSstRecordPosition property. Then we save this
			// records position as the DeferredExtSstRecordPosition property 
			// so the data can be loaded once the SharedStringTable is loaded.
			if (loadManager.DeferredSstRecordPosition != null)
			{
				loadManager.DeferredExtSstRecordPosition = loadManager.CurrentRecordStream.GetStartOfRecord();
			}
			else
			{
				ushort dsst = loadManager.CurrentRecordStream.ReadUInt16();

				// A bucket size of zero is taken to mean no buckets, which also avoids dividing by
				// zero below.
				if (dsst == 0)
					return;

				int itemCount = loadManager.SharedStringTable.Count;
				if (itemCount > 0)
				{
					// Rounds up: 17 strings with a bucket size of 8 gives (16 / 8) + 1 = 3
					// buckets.
					int bucketCount = (itemCount - 1) / dsst + 1;
					for (int i = 0; i < bucketCount; i++)
					{
						// Stops early if the record ends before the expected bucket count.
						if (loadManager.CurrentRecordStream.Position == loadManager.CurrentRecordStream.Length)
						{
							// we're apparently loading information incorrectly to get here
							// but at least we don't crash.
							break;
						}

						// Each bucket entry is an absolute stream position, an offset within the
						// record and a reserved field; all are only skipped.
						loadManager.CurrentRecordStream.ReadUInt32();
						loadManager.CurrentRecordStream.ReadUInt16();
						loadManager.CurrentRecordStream.ReadUInt16();
					}
				}
			}
		}

		/// <summary>
		/// Saves this record to BIFF8 format
		/// </summary>
		/// <param name="saveManager">Save manager class.</param>
		public override void Save(Serialization.WorkbookSaveManagerExcel2003 saveManager)
		{
			saveManager.CurrentRecordStream.Write(BucketSize);

			// With no strings only the bucket size is written, giving the 2-byte record described
			// above.
			if (saveManager.TotalSharedStringCount > 0)
			{
				for (int i = 0; i < saveManager.ExtSstData.Count; i++)
				{
					WorkbookSaveManagerExcel2003.ExtSstItem extSstItem = saveManager.ExtSstData[i];
					saveManager.CurrentRecordStream.Write((uint)extSstItem.AbsolutePosition);
					saveManager.CurrentRecordStream.Write((ushort)extSstItem.OffsetInRecordBlock);
					saveManager.CurrentRecordStream.Write((ushort)0);
				}
			}
		}

        #endregion // Public Methods
		#endregion // Methods

		#region Properties
        #region Public Props
		/// <summary>
		/// Returns type of this record.
		/// </summary>
		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.EXTSST; }
		}

        #endregion // Public Props
		#endregion // Properties
	}
}
