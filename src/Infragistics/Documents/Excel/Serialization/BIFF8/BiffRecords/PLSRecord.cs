/*
 * Handles the printer-settings record type with Load and Save methods that both do nothing, so
 * printer settings are neither read into the model nor written from it.
 */
using System;


namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    internal class PLSRecord : Biff8RecordBase
    {
        #region Methods
        #region Public Methods

        #region Load

        /// <summary>
        /// No bytes are read here, so any content of this record is not consumed by this method.
        /// </summary>
        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            // See mso Section 2.4.198, we don't support printer settings
        }
        #endregion // Load

        #region Save
        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            // See mso Section 2.4.198, we don't support printer settings
        }
        #endregion // Save
        #endregion // Public Methods
        #endregion // Methods

        #region Properties
        #region Public Properties
        /// <summary>
        /// The type is the only thing this handler contributes.
        /// </summary>
        public override BIFF8RecordType Type
        {
            get { return BIFF8RecordType.PLS; }
        }

        #endregion // Public Properties
        #endregion // Properties
    }
}
