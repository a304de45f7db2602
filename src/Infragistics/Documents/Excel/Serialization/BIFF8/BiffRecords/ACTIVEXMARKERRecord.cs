using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    /// <summary>
    /// Provides support for the ACTIVEXMARKER record which indicates that one or more ActiveX controls appear on a sheet.
    /// </summary>
    /// <seealso cref="StreamAccessBase"/>
    /// <seealso cref="StreamAccessExcel"/>
    internal class ACTIVEXMARKERRecord : Biff8RecordBase
    {
        #region Methods

        #region Load
        /// <summary>
        /// Loads data from the current record.
        /// </summary>
        /// <param name="loadManager">The manager that is performing the load.</param>
        public override void Load( WorkbookLoadManagerExcel2003 loadManager )
        {
        } 
        #endregion //Load

        #region Save

        /// <summary>
        /// Saves the specified record to a stream.
        /// </summary>
        /// <param name="saveManager">The manager that is performing the saves.</param>
        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            // Writing the record writes no bytes. It only sets the workbook flag that reports an
            // ActiveX marker was emitted.
            saveManager.Workbook.Has2003ActiveXMarker = true;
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
				return BIFF8RecordType.ACTIVEXMARKER;
			}
		}

		#endregion //Type
        #endregion //Public Properties

        #endregion //Properties
    }
}
