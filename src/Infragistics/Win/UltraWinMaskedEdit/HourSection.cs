using System;
using Infragistics.Shared;
using System.Globalization;

namespace Infragistics.Win.UltraWinMaskedEdit
{
    /// <summary>
    /// MaskedEdit section for Hour
    /// </summary>
    public sealed class HourSection : NumberSection
    {
		#region Private Members

		private bool isTimeSpanSameDay;

		#endregion // Private Members

		#region Constructor

        /// <summary>
        /// Contructor
        /// </summary>
        public HourSection()
            : base(2)
        {
            this.MinValue = 0;
            this.MaxValue = 23;
        }

		#endregion // Constructor

		#region ValidateString

		/// <summary>
        /// The function that gets called when validating the section with a 
        /// string. This function gets called when the user attempts to load
        /// a preformatted string, such as a social security number into the
        /// edit.
        /// </summary>
        /// <param name="str">A reference to the string to validate</param>
        /// <returns>Returns whether the string is valid or Not valid</returns>
        public override bool ValidateString(ref string str)
        {
			// since the masked edit automatically pads prompt characters
			// to the masked value string, we must remove the prompt
			// characters from the string and see if it is still the same
			// size
			//
			str = StripOutPadPromptCharacters( str, this );

			// parse the string into an int, if this function succeeds the 
			// section is valid
			//
			int num = -1;
			try
			{
				num = Int32.Parse( str, NumberStyles.None );
			}
			catch ( System.Exception )
			{
				return false;
			}

			// The range check uses the instance bounds, so a 12-hour mask with a lowered max
			// rejects 13 here.
			if ( ( num < this.MinValue ) || ( num > this.MaxValue ) )
				return false;

			// Return the parsed number so that a typed single digit is kept.
			//
			str = num.ToString( );

			return true;
        }
        #endregion // ValidateString

        #region SetText

        public override void SetText(string text)
        {
            // pad the text with 0 so that they align completey with the rest of
            // the display chars
            //
            base.SetText(text.PadLeft(this.NumberOfDigits, '0'));
        }

        #endregion // SetText

        #region ValidateSection

        public override bool ValidateSection(bool contentModificationsAllowed)
        {
            if (!base.ValidateSection(contentModificationsAllowed))
                return false;

            decimal i;
            if (!ParseToInt(out i))
                return false;

            if (i < this.MinValue || i > this.MaxValue)
                return false;

            return true;
        }

        #endregion // ValidateSection

		#region CanInsertCharAt

		/// <summary>
		/// Rejects a digit that, together with the other digit already typed, would form an hour
		/// above the clock's range, e.g. 2 then 4 on a 24-hour clock.
		/// </summary>
		internal override bool CanInsertCharAt(int pos, char c)
		{
			if ( false == base.CanInsertCharAt( pos, c ) )
				return false;

			// A zero char means the second digit is still empty, so the first-digit checks that
			// depend on it are skipped.
			char dc = this.DisplayChars[1].Char;
			if (this.MaxValue > 12)
			{
				if (pos == 0)
				{
					if ((dc > '3') && (c > '1'))
						return false;

					if ((dc != 0) && (c > '2'))
						return false;
				}

				if (1 == pos)
				{
					if (dc > '2')
						return false;

					if (('2' == dc) && (c > '3'))
						return false;
				}
			}
			else
			{
				if (pos == 0)
				{
					if (dc > '2' && c > '0')
						return false;

					if ((dc != 0) && (c > '1'))
						return false;
				}

				if (1 == pos)
				{
					if (dc > '1')
						return false;

					if (('1' == dc) && (c > '2'))
						return false;
				}
			}

			return true;
		}

		#endregion // CanInsertCharAt

		#region Overrides

		#region InternalClone

		internal override SectionBase InternalClone( SectionsCollection sections )
		{
			HourSection copy = new HourSection( );
			this.InternalCopy( copy );
			copy.InitSectionsCollection( sections );
			return copy;
		}

		#endregion // InternalClone
        
		#region Spin

		/// <summary>
		/// Blank or invalid text spins to the minimum hour; otherwise the hours are bounded by the
		/// min and max dates only when both fall on the same calendar day.
		/// </summary>
		internal override bool Spin( bool up, bool setLimit )
		{
			string text = this.GetText( MaskMode.Raw );

			if ( text == null || text.Length == 0 || !IsInt( text ) )
			{
				// if the existing text is blank or invalid, then go to 
				// the first hour
				try
				{
					this.SetText( this.MinValue.ToString( ) );
					return true;
				}
				catch ( System.Exception )
				{
				}
			}

			decimal minHourValue = this.MinValue;
			decimal maxHourValue = this.MaxValue;
			decimal adjMin = minHourValue;
			decimal adjMax = maxHourValue;

			// Defaults make the day comparison fail unless both bounds are DateTimes, leaving the
			// full hour range.
			int adjMinMonth = 1;
			int adjMaxMonth = 12;
			int adjMinYear = 0;
			int adjMaxYear = 9999;
			int adjMinDay = 1;
			int adjMaxDay = 31;

			object minValueObj = this.MaskInfo.Owner.GetMinValue( this.MaskInfo.OwnerContext );
			minValueObj = this.MaskInfo.MaskEditor.ValueToDataValue( minValueObj, this.MaskInfo.Owner, this.MaskInfo.OwnerContext );

			if ( null != minValueObj && minValueObj is DateTime )
			{
				DateTime dt = (DateTime)minValueObj;
				adjMin = dt.Hour;
				adjMinDay = dt.Day;
				adjMinMonth = dt.Month;
				adjMinYear = dt.Year;
			}

			object maxValueObj = this.MaskInfo.Owner.GetMaxValue( this.MaskInfo.OwnerContext );
			maxValueObj = this.MaskInfo.MaskEditor.ValueToDataValue( maxValueObj, this.MaskInfo.Owner, this.MaskInfo.OwnerContext );

			if ( null != maxValueObj && maxValueObj is DateTime )
			{
				DateTime dt = (DateTime)maxValueObj;
				adjMax = dt.Hour;
				adjMaxDay = dt.Day;
				adjMaxMonth = dt.Month;
				adjMaxYear = dt.Year;
			}

			// When the min and max dates fall on the same day, the hours are
			// bounded by them.
			//
			if ( adjMinYear == adjMaxYear && adjMinMonth == adjMaxMonth && adjMinDay == adjMaxDay )
			{
				// The flag is set only for the nested Spin call and restored afterwards, even if
				// that call throws.
				bool wasTimeSpanSameDay = this.isTimeSpanSameDay;
				try
				{
					this.isTimeSpanSameDay = true;
					return this.Spin( up, setLimit, adjMin, adjMax );
				}
				finally
				{
					this.isTimeSpanSameDay = wasTimeSpanSameDay;
				}
			}

			return this.Spin( up, setLimit, minHourValue, maxHourValue );
		}

		/// <summary>
		/// Same-day bounds on a 12-hour clock are mapped to 24-hour values using the AM/PM section,
		/// then the result is reduced back to 12-hour display.
		/// </summary>
		internal override bool Spin( bool up, bool setLimit, decimal val, decimal minValue, decimal maxValue )
		{
			if ( this.isTimeSpanSameDay && 0 != this.MinValue )
			{
				bool ampmInMask = false;

				foreach ( SectionBase tmpSection in this.Sections )
				{
					AMPMSection calAmPmSection = tmpSection as AMPMSection;
						
					if ( null != calAmPmSection )
					{
						// Only the first AM/PM section is checked; if it reads AM, the loop stops
						// with ampmInMask still false.
						if ( ! calAmPmSection.IsPMValue )
							break;

						ampmInMask = true;
						break;
					}
				}

				if ( ampmInMask )
				{
					// If pm is in mask then bound min value to 12. However if max is in pm
					// time then don't restrict max to 11 becuase the 11 pm will occur before
					// 12 am. In general the hour portion of the max DateTime can be 
					// anything between 12 and 23.
					//
					if ( minValue < 12 )
						minValue = 12;
				}
				else
				{
					// Make sure the max value is not beyond 11 otherwise it will compromise 
					// the spin wrapping logic down below for minimum value. If max hour in
					// the max date time is in pm, like 11 then when spinning up with wrapping
					// we will spin up from 12 to 11 which is wrong. Instead we should spin
					// up from 1 to 12 and wrap back to 1.
					//
					if ( maxValue > 11 )
						maxValue = 11;
				}

				// When the clamps leave an empty range, the section's own bounds are used instead.
				if ( maxValue < minValue )
				{
					minValue = this.MinValue;
					maxValue = this.MaxValue;
				}
		
				// A PM hour is moved to 24-hour form, e.g. 3 becomes 15, so it compares with the
				// DateTime hours.
				if ( ampmInMask && val < 12 )
					val = val + 12;

				if ( up )
				{
					if ( ( val < minValue || val > maxValue ) && MaskedEdit.SpinWrappingAllowed )					
						val = minValue;
				}
				else
				{
					if ( val < minValue || val > maxValue )
					{
						// Wrap around to the max hour.
						//
						if ( MaskedEdit.SpinWrappingAllowed )
							val = maxValue;
					}
				}

				// Converts back to 12-hour display, e.g. 15 becomes 3; 12 itself is kept.
				if ( val > 12 )
					val = val % 12;

				this.SetText( Infragistics.Win.UltraWinMaskedEdit.NumberSection.DecimalToString( val ) );
				return true;
			}
			
			return base.Spin( up, setLimit, val, minValue, maxValue );
		}	  

		#endregion // Spin

        #endregion // Overrides

    }
}
