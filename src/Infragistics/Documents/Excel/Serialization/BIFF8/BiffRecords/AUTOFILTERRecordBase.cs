/*
 * Shared constants for the autofilter records. The CFT values name the dynamic filter type codes
 * that AUTOFILTER12Record.Load groups into cases, and the two doubles are the fixed bound pair
 * that Save writes for every date period filter.
 */
namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    /// <summary>
    /// Base class for the AutoFilter related records.
    /// </summary>
    internal abstract class AUTOFILTERRecordBase : Biff8RecordBase
	{
        #region Contants

        /// <summary>
        /// Codes 0x03 to 0x07 have no names here; Load reads no criteria for them.
        /// </summary>
        public const int CFTNotCustom = 0x00;
        public const int CFTAboveAverage = 0x01;
        public const int CFTBelowAverage = 0x02;
        /// <summary>
        /// CFTTomorrow through CFTYearToDate, 0x08 to 0x17, are the codes for which Load reads a
        /// lower bound and an upper bound.
        /// </summary>
        public const int CFTTomorrow = 0x08;
        public const int CFTToday = 0x09;
        public const int CFTYesterday = 0x0A;
        public const int CFTNextWeek = 0x0B;
        public const int CFTThisWeek = 0x0C;
        public const int CFTLastWeek = 0x0D;
        public const int CFTNextMonth = 0x0E;
        public const int CFTThisMonth = 0x0F;
        public const int CFTLastMonth = 0x10;
        public const int CFTNextQuarter = 0x11;
        public const int CFTThisQuarter = 0x12;
        public const int CFTLastQuarter = 0x13;
        public const int CFTNextYear = 0x14;
        public const int CFTThisYear = 0x15;
        public const int CFTLastYear = 0x16;
        public const int CFTYearToDate = 0x17;
        /// <summary>
        /// CFT1stQuarter through CFT12thMonth, 0x18 to 0x27, are the codes for which Load skips
        /// past the criteria and uses no bound values.
        /// </summary>
        public const int CFT1stQuarter = 0x18;
        public const int CFT2ndQuarter = 0x19;
        public const int CFT3rdQuarter = 0x1A;
        public const int CFT4thQuarter = 0x1B;
        public const int CFT1stMonth = 0x1C;
        public const int CFT2ndMonth = 0x1D;
        public const int CFT3rdMonth = 0x1E;
        public const int CFT4thMonth = 0x1F;
        public const int CFT5thMonth = 0x20;
        public const int CFT6thMonth = 0x21;
        public const int CFT7thMonth = 0x22;
        public const int CFT8thMonth = 0x23;
        public const int CFT9thMonth = 0x24;
        public const int CFT10thMonth = 0x25;
        public const int CFT11thMonth = 0x26;
        public const int CFT12thMonth = 0x27;


        /// <summary>
        /// The double value to use as the first condition for the date period filter.
        /// </summary>
        public const double DatePeriodFilterCondition1Value = 6.5012e-319;


        /// <summary>
        /// The double value to use as the second condition for the date period filter.
        /// </summary>
        public const double DatePeriodFilterCondition2Value = 1.6643104e-316;

        #endregion //Contants
    }
}
