using System;
using Infragistics.Documents.Excel.Filtering;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// Provides support for the AutoFilter record.
	/// </summary>
	/// <seealso cref="StreamAccessBase"/>
	/// <seealso cref="StreamAccessExcel"/>      
	internal class AUTOFILTERRecord : AUTOFILTERRecordBase
	{
		#region Methods

		#region Load
		/// <summary>
		/// Loads the specified record from a stream.
		/// </summary>
		/// <param name="loadManager">The manager that is performing the loads.</param>
		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
            // we need the worksheet to get the ref bounds for region conversion
            Worksheet worksheet = loadManager.ContextStack.Get<Worksheet>();
            // A filter without a worksheet, or on a sheet with no filter region yet, is skipped,
            // and its body is not read.
            if ( null == worksheet )
                return;

            if (null == worksheet.FilterSettings.Region)
                return;

			// the iEntry is already known by the current field we are loading the filter
			// into, so just create a new column filter here.
			WorksheetColumnFilter columnFilter = new WorksheetColumnFilter(worksheet);

            // load the filter information off the record into the new object
            Filter filter = loadManager.CurrentRecordStream.ReadAutoFilter(worksheet, columnFilter);

            // When the reader returns null, nothing is added to the sheet.
            if ( null != filter )
            {
                columnFilter.InitializeFilter( filter );
                worksheet.FilterSettings.AddFilter(columnFilter);
            }
		}
		#endregion //Load

		#region Save

		/// <summary>
		/// Saves the specified record to a stream.
		/// </summary>
		/// <param name="saveManager">The manager that is performing the saves.</param>
		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
            TableColumnFilterData tableColumnFilterData = saveManager.ContextStack.Get<TableColumnFilterData>();
            if ( null == tableColumnFilterData )
                return;

            saveManager.CurrentRecordStream.WriteAutoFilter( tableColumnFilterData );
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
				return BIFF8RecordType.AUTOFILTER;
			}
		}

        #endregion //Type
        #endregion //Public Properties

        #endregion //Properties
    }
}
