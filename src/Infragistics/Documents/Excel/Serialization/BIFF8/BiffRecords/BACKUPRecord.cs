using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    /// <summary>
    /// A class describing the serialization of a workbook with regards to whether
    /// or not the workbook has "create a backup file on save" enabled.
    /// </summary>
    internal class BACKUPRecord : Biff8RecordBase
    {
        #region Methods

        #region Load
        /// <summary>
        /// Loads data from the current record.
        /// </summary>
        /// <param name="loadManager">The manager that is performing the load.</param>
        public override void Load( WorkbookLoadManagerExcel2003 loadManager )
        {
            // The flag is read to consume the field, but it is not stored on the workbook.
            bool backup = 0x0001u == loadManager.CurrentRecordStream.ReadUInt16( );
        } 
        #endregion //Load

        #region Save

        /// <summary>
        /// Saves the specified record to a stream.
        /// </summary>
        /// <param name="saveManager">The manager that is performing the saves.</param>
        public override void Save( WorkbookSaveManagerExcel2003 saveManager )
        {
            // Because the flag is always written as 0, a loaded backup setting is never carried
            // over on save.
            saveManager.CurrentRecordStream.Write((ushort)0 ); // always false since we don't support that feature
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
				return BIFF8RecordType.BACKUP;
			}
		}

		#endregion //Type
        #endregion //Public Properties

        #endregion //Properties
    }
}
