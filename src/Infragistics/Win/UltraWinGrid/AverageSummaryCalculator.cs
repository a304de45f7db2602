/*
 * Five summary calculators, each driven through ICustomSummaryCalculator: BeginCustomSummary
 * resets the instance fields, AggregateCustomSummary is called per row and folds that row's
 * SourceColumn value into them, and EndCustomSummary returns the result. Every aggregate step
 * ignores a null row or settings, a missing source column, and rows whose band differs from the
 * source column's band. Average and sum keep only values that convert to decimal. Minimum and
 * maximum compare with IComparable when types match and fall back to current-culture string
 * comparison otherwise. Count tallies rows, optionally skipping null cells.
 */
using System;

namespace Infragistics.Win.UltraWinGrid
{
    internal class AverageSummaryCalculator : ICustomSummaryCalculator
    {
        private decimal sum;
        /// <summary>
        /// Counts rows that added to sum, plus null cells when IgnoreNulls is false, so such nulls
        /// act as zero in the average.
        /// </summary>
        private int numberOfItems;

        internal AverageSummaryCalculator()
        {
        }

        #region ICustomSummaryCalculator Members

        public void BeginCustomSummary(SummarySettings summarySettings, RowsCollection rows)
        {
            this.sum = 0;
            this.numberOfItems = 0;
        }

        public void AggregateCustomSummary(SummarySettings summarySettings, 
            UltraGridRow row)
        {
            if (row == null || summarySettings == null)
                return;

            if (summarySettings.SourceColumn == null)
                return;

            // Rows from any other band, such as child rows, would mix unrelated data into this
            // column's summary.
            if (row.Band != summarySettings.SourceColumn.Band)
                return;

            object cellValue = row.GetCellValue(summarySettings.SourceColumn);

            if (cellValue == null || cellValue is DBNull)
            {

                //if we don't ignore nulls, we need to count
                if (!summarySettings.IgnoreNulls)
                    this.numberOfItems++;

                return;
            }

            try
            {
                // A NaN double is left unconverted, so it fails the decimal check below and is
                // skipped.
                if (!(cellValue is double) || !double.IsNaN((double)cellValue))
                {
                    // Converting with the column's FormatInfo lets string or other numeric values
                    // parse by the column's format; a failure is swallowed, leaving the original
                    // non-decimal value, which is then skipped.
                    cellValue = Convert.ToDecimal(cellValue, summarySettings.SourceColumn.FormatInfo);
                }
            }
            catch (Exception)
            {
            }

            //we should only aggregate values of type decimal.
            if (cellValue is decimal)
            {
                this.sum = this.sum + (decimal)cellValue;
                this.numberOfItems++;
            }
        }

        public object EndCustomSummary(SummarySettings summarySettings, 
            RowsCollection rows)
        {
            // With no counted items this returns zero instead of dividing by zero.
            if (this.numberOfItems <= 0)
                return 0M;

            return this.sum / this.numberOfItems;
        }

        #endregion //ICustomSummaryCalculator Members
    }

    internal class SumSummaryCalculator : ICustomSummaryCalculator
    {
        private decimal sum;

        internal SumSummaryCalculator()
        {
        }


        #region ICustomSummaryCalculator Members

        public void BeginCustomSummary(SummarySettings summarySettings, RowsCollection rows)
        {
            this.sum = 0;
        }

        public void AggregateCustomSummary(SummarySettings summarySettings,
            UltraGridRow row)
        {
            if (row == null || summarySettings == null)
                return;

            if (summarySettings.SourceColumn == null)
                return;

            if (row.Band != summarySettings.SourceColumn.Band)
                return;

            object cellValue = row.GetCellValue(summarySettings.SourceColumn);

            // Unlike the average, nulls are skipped here whatever IgnoreNulls says, since they
            // cannot change a sum.
            if (cellValue == null || cellValue is DBNull)
                return;

            try
            {
                if (!(cellValue is double) || !double.IsNaN((double)cellValue))
                {
                    cellValue = Convert.ToDecimal(cellValue, summarySettings.SourceColumn.FormatInfo);
                }
            }
            catch (Exception)
            {
            }

            //we should only aggregate values of type decimal.
            if (cellValue is decimal)
            {
                this.sum = this.sum + (decimal)cellValue;
            }
        }

        public object EndCustomSummary(SummarySettings summarySettings, 
            RowsCollection rows)
        {
            // Returns 0 when no row contributed.
            return this.sum;
        }

        #endregion //ICustomSummaryCalculator Members
    }

    internal class MinimumSummaryCalculator : ICustomSummaryCalculator
    {
        private object min;
        /// <summary>
        /// Separates "nothing seen yet" from a stored null minimum, which is a real result here.
        /// </summary>
        private bool firstTime = true;
        
        internal MinimumSummaryCalculator()
        {
        }
       
        #region ICustomSummaryCalculator Members

        public void BeginCustomSummary(SummarySettings summarySettings, RowsCollection rows)
        {
            this.min = null;
            this.firstTime = true;
        }

        public void AggregateCustomSummary(SummarySettings summarySettings,
            UltraGridRow row)
        {
            if (row == null || summarySettings == null)
                return;

            if (summarySettings.SourceColumn == null)
                return;

            if (row.Band != summarySettings.SourceColumn.Band)
                return;

            object cellValue = row.GetCellValue(summarySettings.SourceColumn);

			string strCellValue = cellValue as string;

            // With IgnoreNulls, null, DBNull and empty strings are skipped before they can become
            // the minimum.
            if ((cellValue == null || cellValue == DBNull.Value || (strCellValue != null && strCellValue.Length <= 0)) &&
                summarySettings.IgnoreNulls)
                return;

            if (this.firstTime)
            {
                // The first accepted value becomes the minimum as is, even when it is null or
                // DBNull.
                this.min = cellValue;
                this.firstTime = false;
                return;
            }

            // Once the minimum is null or DBNull it never changes, so a null ranks below every
            // value.
            if (this.min == null || this.min == DBNull.Value)
                return;

            if (cellValue == null || cellValue == DBNull.Value)
            {
                // Only reachable when IgnoreNulls is false; a null cell then replaces any real
                // minimum.
                this.min = cellValue;
                return;
            }

            Type underlyingType = Utilities.GetUnderlyingType(summarySettings.SourceColumn.DataType);

            if (cellValue.GetType() != underlyingType)
            {
                try
                {
                    // A failed conversion leaves the original value, which may then differ in type
                    // from min and fall to string comparison.
                    cellValue = Convert.ChangeType(cellValue, underlyingType, summarySettings.SourceColumn.FormatInfo);
                }
                catch (Exception)
                {
                }
            }


            if (cellValue is System.IComparable)
            {
                // Mixed types are compared by their strings, so an int 5 against a string "10"
                // gives "10" as smaller.
                if (cellValue.GetType() == this.min.GetType())
                {
                    if (((IComparable)cellValue).CompareTo(this.min) < 0)
                        this.min = cellValue;
                }
                else
                {
                    string minStr = this.min.ToString();
                    string cellValueStr = cellValue.ToString();

                    if (string.Compare(cellValueStr, minStr, false, System.Globalization.CultureInfo.CurrentCulture) < 0)
                        this.min = cellValue;
                }
            }
            else
            {
                string minStr = this.min.ToString();
                string cellValueStr = cellValue.ToString();

                if (string.Compare(cellValueStr, minStr, false, System.Globalization.CultureInfo.CurrentCulture) < 0)
                    this.min = cellValue;

            }

        }

        public object EndCustomSummary(SummarySettings summarySettings, 
            RowsCollection rows)
        {
            // Null when no row was accepted.
            return this.min;
        }

        #endregion //ICustomSummaryCalculator Members
    }

    internal class MaximumSummaryCalculator : ICustomSummaryCalculator
    {
        private object max;

        internal MaximumSummaryCalculator()
        {
        }
        #region ICustomSummaryCalculator Members

        public void BeginCustomSummary(SummarySettings summarySettings, RowsCollection rows)
        {
            // No first-time flag: a null max simply means nothing usable has been seen.
            this.max = null;
        }

        public void AggregateCustomSummary(SummarySettings summarySettings,
            UltraGridRow row)
        {
            if (row == null || summarySettings == null)
                return;

            if (summarySettings.SourceColumn == null)
                return;

            if (row.Band != summarySettings.SourceColumn.Band)
                return;

            object cellValue = row.GetCellValue(summarySettings.SourceColumn);

            // While max is null or DBNull, each cell replaces it, including another null, so
            // unlike the minimum a null is not sticky.
            if (this.max == null || this.max == DBNull.Value)
            {
                this.max = cellValue;
                return;
            }

            // A null cell never replaces a real maximum; IgnoreNulls is not consulted here.
            if (cellValue == null || cellValue == DBNull.Value)
                return;

            Type underlyingType = Utilities.GetUnderlyingType(summarySettings.SourceColumn.DataType);

            if (cellValue.GetType() != underlyingType)
            {
                try
                {
                    cellValue = Convert.ChangeType(cellValue, underlyingType, summarySettings.SourceColumn.FormatInfo);
                }
                catch (Exception)
                {
                }
            }


            if (cellValue is System.IComparable)
            {
                if (cellValue.GetType() == this.max.GetType())
                {
                    // CompareTo is only trusted between values of the same runtime type; other
                    // pairs take the string path below.
                    if (((IComparable)cellValue).CompareTo(max) > 0)
                        this.max = cellValue;
                }
                else
                {
                    string maxStr = this.max.ToString();
                    string cellValueStr = cellValue.ToString();

                    if (string.Compare(cellValueStr, maxStr, false, System.Globalization.CultureInfo.CurrentCulture) > 0)
                        this.max = cellValue;
                }
            }
            else
            {
                string maxStr = this.max.ToString();
                string cellValueStr = cellValue.ToString();

                if (string.Compare(cellValueStr, maxStr, false, System.Globalization.CultureInfo.CurrentCulture) > 0)
                    this.max = cellValue;

            }

        }

        public object EndCustomSummary(SummarySettings summarySettings, 
            RowsCollection rows)
        {
            // Null when no row was aggregated, or when every cell read was null.
            return this.max;
        }

        #endregion //ICustomSummaryCalculator Members
    }

    internal class CountSummaryCalculator : ICustomSummaryCalculator
    {
        private int count;

        internal CountSummaryCalculator()
        {
        }

        #region ICustomSummaryCalculator Members

        public void BeginCustomSummary(SummarySettings summarySettings, RowsCollection rows)
        {
            this.count = 0;
        }

        public void AggregateCustomSummary(SummarySettings summarySettings,
            UltraGridRow row)
        {
            if (row == null || summarySettings == null)
                return;

            if (summarySettings.SourceColumn == null)
                return;

            if (row.Band != summarySettings.SourceColumn.Band)
                return;

            // The cell is read only when nulls are ignored; otherwise every row of the source band
            // counts, and empty strings count either way.
            if (summarySettings.IgnoreNulls)
            {
                object value = row.GetCellValue(summarySettings.SourceColumn);

                if (null == value ||
                    value is System.DBNull)
                    return;
            }

            this.count++;
        }

        public object EndCustomSummary(SummarySettings summarySettings, 
            RowsCollection rows)
        {
            return this.count;
        }

        #endregion //ICustomSummaryCalculator Members
    }
}
