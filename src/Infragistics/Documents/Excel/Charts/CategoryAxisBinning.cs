namespace Infragistics.Documents.Excel.Charts
{
    /// <summary>
    /// Defines the binning options supported for a category axis. 
    /// </summary>
    public class CategoryAxisBinning
    {
        #region Constructors
        /// <summary>
        /// Leaves every setting unset: null thresholds, widths and counts, and both flags false.
        /// </summary>
        internal CategoryAxisBinning()
        {
        }

        /// <summary>
        /// All properties have private setters, so an instance cannot be changed after
        /// construction. Each threshold is stored independently of its flag, so a threshold may be
        /// present while its flag is false.
        /// </summary>
        internal CategoryAxisBinning(double? binWidth, int? numberOfBins, bool overflow, double? overflowThreshold, bool underflow, double? underflowThreshold, IntervalClosedSide intervalClosedSide)
        {
            BinWidth            = binWidth;
            NumberOfBins        = numberOfBins;
            Overflow            = overflow;
            OverflowThreshold   = overflowThreshold;
            Underflow           = underflow;
            UnderflowThreshold  = underflowThreshold;
            IntervalClosedSide  = intervalClosedSide;
        }
        #endregion // Constructors

        #region Instance Properties

        /// <summary>
        /// For a value (x-axis) category axis, specifies the axis interval between bins.
        /// </summary>
        public double? BinWidth { get; private set; }

        /// <summary>
        /// Specifies which side of each interval is closed.
        /// </summary>
        internal IntervalClosedSide IntervalClosedSide { get; private set; }

        /// <summary>
        /// For a value (x-axis) category axis, specifies the number of bins.
        /// </summary>
        public int? NumberOfBins { get; private set; }

        /// <summary>
        /// Determines whether values above the <see cref="OverflowThreshold"/> are placed in an overflow bin.
        /// </summary>
        public bool Overflow { get; private set; }

        /// <summary>
        /// For a value (x-axis) category axis, the numeric axis value above which values are placed in an overflow bin.
        /// </summary>
        public double? OverflowThreshold { get; private set; }

        /// <summary>
        /// Determines whether values below the <see cref="UnderflowThreshold"/> are placed in an underflow bin.
        /// </summary>
        public bool Underflow { get; private set; }

        /// <summary>
        /// For a value (x-axis) category axis, the numeric axis value below which values are placed in an underflow bin.
        /// </summary>
        public double? UnderflowThreshold { get; private set; }
        #endregion // Instance Properties
    }
}
