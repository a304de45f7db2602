using System;
using System.Linq;
using System.Text;

namespace Infragistics.Documents.Excel
{
    /// <summary>
    /// Represents the range that is set to repeat when setting the <see cref="PageSetup.PrintTitlesRepeatColumns"/> or <see cref="PageSetup.PrintTitlesRepeatRows"/>
    /// </summary>
	public class RepeatTitleRange
    {
        private readonly int endIndex;
        private readonly int startIndex;

        /// <summary>
        /// Initializes a new instace of the <see cref="RepeatTitleRange"/> class.
        /// </summary>
        /// <param name="startIndex">The start index for the range.</param>
        /// <param name="endIndex">The end index for the range.</param>
        /// <exception cref="ArgumentException">If the <paramref name="startIndex"/> parameter has a value less than zero.</exception>
        /// <exception cref="ArgumentException">If the parameter <c>endIndex</c> has a value less than zero.</exception>
        public RepeatTitleRange(int startIndex, int endIndex)
        {
            // Zero is a valid index; only negative values are rejected.
            if (startIndex < 0)
            {
                throw new System.ArgumentException(Utilities.GetString("LE_ArgumentException_StartIndexLessThanZero"), "startIndex");
            }
            if (endIndex < 0)
            {
                throw new System.ArgumentException(Utilities.GetString("LE_ArgumentException_EndIndexLessThanZero"), "endIndex");
            }
            // The endpoints are ordered so that StartIndex <= EndIndex. For example, (5, 2) is
            // stored as 2 to 5 and equals new RepeatTitleRange(2, 5).
            this.startIndex = Math.Min(startIndex, endIndex);
            this.endIndex = Math.Max(startIndex, endIndex);
        }

        #region Overrides

        public override bool Equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }

            // Null and objects of other types are never equal to a range.
            RepeatTitleRange titleRepeatRangeToCompare = obj as RepeatTitleRange;
            if (titleRepeatRangeToCompare == null)
            {
                return false;
            }

            return titleRepeatRangeToCompare.startIndex == this.startIndex &&
                   titleRepeatRangeToCompare.endIndex == this.endIndex;
        }

        public override int GetHashCode()
        {
            // Equal ranges always hash the same. Ends below 8 shift to 0, so (2, 5) and (2, 7)
            // both hash to 2.
            return (startIndex.GetHashCode()) ^ (endIndex.GetHashCode() >> 3);
        }

        public override string ToString()
        {
            return string.Format("Repeat range from {0} to {1}", this.startIndex, this.endIndex);
        }  
	
        #endregion

        #region Properties

        #region EndIndex
        /// <summary>
        /// Returns the end index.
        /// </summary>
        public int EndIndex
        {
            get { return this.endIndex; }
        }
        #endregion //EndIndex

        #region StartIndex
        /// <summary>
        /// Returns the start index.
        /// </summary>
        public int StartIndex
        {
            get { return this.startIndex; }            
        }
        #endregion //StartIndex

        #endregion //Properties

    }
}
