using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel.CalcEngine;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    /// <summary>
    /// Provides support for the ARRAY record which specifies an array formula and its result.
    /// </summary>
    /// <seealso cref="StreamAccessBase"/>
    /// <seealso cref="StreamAccessExcel"/>
    internal class ARRAYRecord : Biff8RecordBase
    {
        #region Methods

        #region Load
        /// <summary>
        /// Loads data from the current record.
        /// </summary>
        /// <param name="loadManager">The manager that is performing the load.</param>
        public override void Load( WorkbookLoadManagerExcel2003 loadManager )
        {
            // Without a worksheet context the record is skipped, and nothing further is read from
            // it.
            Worksheet worksheet = loadManager.ContextStack.Get<Worksheet>( );
            if( null == worksheet )
                return;

            // Fields are read through a buffer that starts empty. The same buffer and index are
            // then passed to LoadArrayFormula, so the formula parser continues from the bytes
            // collected here.
            byte[] formulaData = new byte[0];
            int formulaDataIndex = 0;

            ushort rwFirst      = loadManager.CurrentRecordStream.ReadUInt16FromBuffer( ref formulaData, ref formulaDataIndex );
            ushort rwLast       = loadManager.CurrentRecordStream.ReadUInt16FromBuffer( ref formulaData, ref formulaDataIndex );
            byte   colFirst     = loadManager.CurrentRecordStream.ReadByteFromBuffer( ref formulaData, ref formulaDataIndex );
            byte   colLast      = loadManager.CurrentRecordStream.ReadByteFromBuffer( ref formulaData, ref formulaDataIndex );           
            ushort flags        = loadManager.CurrentRecordStream.ReadUInt16FromBuffer( ref formulaData, ref formulaDataIndex );
            // Bit 0 means always recalculate. Bit 1 means the cells are dirty on load. On save the
            // same bits come from RecalculateAlways and ShouldBeRecalculatedOnNextLoad.
            bool recalculateAlways = ( flags & 0x01 ) == 0x01;
            bool isDirtyOnLoad     = ( flags & 0x02 ) == 0x02;

            // These four bytes are read only to advance past them. Save writes them as zero.
            loadManager.CurrentRecordStream.ReadUInt32FromBuffer( ref formulaData, ref formulaDataIndex );

            ArrayFormula arrayFormula = loadManager.LoadArrayFormula( ref formulaData, ref formulaDataIndex );
            arrayFormula.IsDirtyOnLoad = isDirtyOnLoad;
            if( recalculateAlways )
                arrayFormula.RecalculateAlways = true;
            arrayFormula.ApplyTo( worksheet.GetCachedRegion( rwFirst, colFirst, rwLast, colLast ) );
            // accumulate any shared formulas in this array that should have the array formula's value. these will
            // typically be any shared formulas within the array region.
            List<KeyValuePair<WorksheetCellAddress, ExcelCalcValue>> calcStates = new List<KeyValuePair<WorksheetCellAddress, ExcelCalcValue>>( loadManager.PendingSharedFormulaRoots );
            foreach( KeyValuePair<WorksheetCellAddress, ExcelCalcValue> calcState in calcStates )
            {
                WorksheetCellAddress address = calcState.Key;
                ExcelCalcValue cachedValue   = calcState.Value;
                int rowIndex                 = address.RowIndex;
                short columnIndex            = address.ColumnIndex;

                // Both bounds are inclusive. Example: rows 2–4 and columns 1–3 match a root at row
                // 4, column 3.
                if( ( rwFirst <= rowIndex && rowIndex <= rwLast ) &&
                     ( colFirst <= columnIndex && columnIndex <= colLast ) )
                {
                    // this cell must be within the array formula range. clear the value out since it is
                    // a shared formula at this point given we encountered an ARRAY record, otherwise accept
                    // the value that was cached because the array record is the source of the value versus
                    // just an interior formula cell.
                    loadManager.PendingSharedFormulaRoots.Remove( address );
                    worksheet.Rows[ rowIndex ].SetCachedCalculatedValue( columnIndex, cachedValue, false );
                }
            }
        } 
        #endregion //Load

        #region Save

        /// <summary>
        /// Saves the specified record to a stream.
        /// </summary>
        /// <param name="saveManager">The manager that is performing the saves.</param>
        public override void Save( WorkbookSaveManagerExcel2003 saveManager )
        {
            CellContext cellContext = saveManager.CurrentCellContext;
            ArrayInteriorFormula interiorFormula = cellContext.Value as ArrayInteriorFormula;
            // Only interior cells of an array formula produce this record. Any other cell value
            // writes nothing.
            if( null == interiorFormula )
                return;

            ArrayFormula arrayFormula = interiorFormula.ArrayFormula;
            // Rows are narrowed to 16 bits and columns to 8 bits to fit the fixed field widths of
            // this record.
            saveManager.CurrentRecordStream.Write( ( ushort )arrayFormula.CellRange.FirstRow);
            saveManager.CurrentRecordStream.Write( ( ushort )arrayFormula.CellRange.LastRow );
            saveManager.CurrentRecordStream.Write( ( byte )arrayFormula.CellRange.FirstColumn );
            saveManager.CurrentRecordStream.Write( ( byte )arrayFormula.CellRange.LastColumn );
            ushort flags = 0;
            if( arrayFormula.RecalculateAlways )
                flags |= 0x01;

            if( cellContext.Row.GetCellCalcReference( saveManager.CurrentCellDataContext.ColumnIndex ).ShouldBeRecalculatedOnNextLoad( ) )
                flags |= 0x02;

            saveManager.CurrentRecordStream.Write( flags );
            saveManager.CurrentRecordStream.Write( 0u );
            // The call sits after the zeroed four-byte field, in the same order that Load reads.
            saveManager.SaveFormula( arrayFormula, true, false, true );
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
				return BIFF8RecordType.ARRAY;
			}
		}

		#endregion //Type
        #endregion //Public Properties

        #endregion //Properties
    }
}
