using System;


namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    /// <summary>
    /// Provides support for the AUTOFILTERINFO record.
    /// </summary>
    /// <seealso cref="StreamAccessBase"/>
    /// <seealso cref="StreamAccessExcel"/>          
    internal class AUTOFILTERINFORecord : Biff8RecordBase
	{
		#region Methods

		#region Load
		/// <summary>
		/// Loads data from the current record.
		/// </summary>
        /// <param name="loadmanager">The manager that is performing the load.</param>
        public override void Load( WorkbookLoadManagerExcel2003 loadmanager )
        {
            // The entry count is read only to consume the field. On load, columns are added one by
            // one as their filter records appear.
            ushort cEntries = loadmanager.CurrentRecordStream.ReadUInt16();

        } 
 		#endregion //Load

 		#region Save

		/// <summary>
		/// Saves the specified record to a stream.
		/// </summary>
		/// <param name="saveManager">The manager that is performing the saves.</param>
		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
            Worksheet worksheet = saveManager.ContextStack.Get<Worksheet>();
            if ( null == worksheet )
                return;

            if ( null == worksheet.FilterSettings.Region )
                return;

            // The count written is the filter region's width, so a region spanning columns B–E
            // writes 4.
            saveManager.CurrentRecordStream.Write( ( ushort )worksheet.FilterSettings.Region.Width );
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
				return BIFF8RecordType.AUTOFILTERINFO;
			}
		}

		#endregion //Type
		#endregion //Public Properties
		#endregion //Properties
	}
}
