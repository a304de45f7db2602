using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    /// <summary>
    /// A class describing the serialization of a workbook with regards to its date 
    /// system, whether the 1900 or 1904 date system.
    /// </summary>
    internal class Record1904 : Biff8RecordBase
    {
        #region Methods

        #region Load
        /// <summary>
        /// Loads data from the current record.
        /// </summary>
        /// <param name="loadManager">The manager that is performing the load.</param>
        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            // The raw 16-bit value is cast straight to DateSystem, so the enum's numeric values
            // must match the stored flag.
            loadManager.Workbook.DateSystem = (DateSystem)loadManager.CurrentRecordStream.ReadUInt16();
        } 
        #endregion //Load

        #region Save

        /// <summary>
        /// Saves the specified record to a stream.
        /// </summary>
        /// <param name="saveManager">The manager that is performing the saves.</param>
        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            // The save writes the enum value back unchanged, which makes load and save symmetric.
            saveManager.CurrentRecordStream.Write((ushort)saveManager.Workbook.DateSystem);
        }
        #endregion //Save

        #endregion //Methods

        #region Properties

        #region Public Properties


		#region Type

		/// <summary>
		/// Returns the id of the current record.
		/// </summary>
		public override BIFF8RecordType Type
		{
			get
			{
				return BIFF8RecordType.Record1904;
			}
		}

		#endregion //Type
        #endregion //Public Properties

        #endregion //Properties
    }
}
