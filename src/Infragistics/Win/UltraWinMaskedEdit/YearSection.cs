using System;
using Infragistics.Shared;
using System.Globalization;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// MaskedEdit section for Year
	/// </summary>
	public sealed partial class YearSection : NumberSection
	{

		#region Private Members

		/// <summary>
		/// True when the mask shows four year digits; GetYear then expands only when the first two
		/// digits are blank.
		/// </summary>
		private bool isFourDigits;

        // Tells whether the mask displays the era along with the year, as is the
        // case for the Japanese and Thai Buddhist calendars.
        private bool maskDisplaysEra;

		#endregion // Private Members

		#region Methods

        #region GetYear

        internal int GetYear()
        {
            bool wasAdjusted = false;
            return this.GetYear(out wasAdjusted);
        }

        /// <summary>
        /// Returns the year with two-digit input expanded to four digits; wasAdjusted is true only
        /// when that expansion raised the value, and the section text is left unchanged.
        /// </summary>
        internal int GetYear(out bool wasAdjusted)
        {
            wasAdjusted = false;

            int val = this.ToInt();
            int numberToAdjust = val;

			// Check to see if we should convert two digit years to four digits.
			//
			System.IFormatProvider iformatProvider = null != this.MaskInfo ? this.MaskInfo.FormatProvider : null;

            if (this.isFourDigits)
            {
                // The two leading digit chars are still empty, so only the last two were typed and
                // the value is treated as a two-digit year.
                if ( 0 == this.DisplayChars[ 0 ].Char && 0 == this.DisplayChars[ 1 ].Char ) 
                {
                    numberToAdjust = EditorWithMask.ConvertToFourYear( numberToAdjust, iformatProvider );
                }
            }
			else
			{
				// A two-digit mask always expands, using the format provider's calendar rules.
				numberToAdjust = EditorWithMask.ConvertToFourYear( numberToAdjust, iformatProvider );
			}

            // Set the out wasAdjusted param rather than modifying text.
            //
            wasAdjusted = numberToAdjust > val;
            return numberToAdjust;
        }

		#endregion // GetYear

        #region ValidateSection

        /// <summary>
        /// The base check runs with modifications off so this override alone decides whether to
        /// rewrite the text.
        /// </summary>
        public override bool ValidateSection(bool contentModificationsAllowed)
        {
            if (!base.ValidateSection(false))
                return false;

            if (contentModificationsAllowed)
            {
                try
                {
                    if (this.isFourDigits)
                    {
                        bool wasAdjusted = false;										

                        int year = this.GetYear(out wasAdjusted);
                        // Only an expanded year is written back, padded to four digits, so "0024"
                        // may become a full four-digit year.
                        if (wasAdjusted)
                        {
                            this.SetText(Infragistics.Win.UltraWinMaskedEdit.NumberSection.PadNumber(year, 4));
                        }
                    }
                }
                catch (System.Exception)
                {
                }
            }
            return true;
        }

        #endregion // ValidateSection

        #region Spin
        /// <summary>
        /// Steps the year by one, or jumps to the min or max year when setLimit is set; blank or
        /// non-numeric text jumps to the current year instead.
        /// </summary>
        internal override bool Spin(bool up, bool setLimit)
        {
            string text = this.GetText(MaskMode.Raw);

            if (text == null || text.Length == 0 || !IsInt(text))
            {
                // if the existing text is blank or invalid, then go to 
                // this year
                try
                {
                    this.SetText(DateTime.Now.Year.ToString());
                    return true;
                }
                catch (System.Exception)
                {
                }
            }

            // Decimals are used so that the year section can hold an arbitrary
            // number of digits without overflowing.
            //
            decimal minNum = decimal.MinValue;
            decimal maxNum = decimal.MaxValue;

			bool maskDisplaysEraSection = this.MaskDisplaysEraSection;

			object minValueObj = this.MaskInfo.Owner.GetMinValue( this.MaskInfo.OwnerContext );
			object maxValueObj = this.MaskInfo.Owner.GetMaxValue( this.MaskInfo.OwnerContext );

			// With the era shown, the year is era-relative, so the min and max dates bound it only
			// when both lie in the same era of the culture's calendar.
			if ( maskDisplaysEraSection )
			{
				// Bound within the specified era.
				// 
				if ( minValueObj is System.DateTime && maxValueObj is System.DateTime )
				{
					DateTime minDT = (DateTime)minValueObj;
					DateTime maxDT = (DateTime)maxValueObj;

					System.Globalization.Calendar cal = EditorWithMask.GetDateTimeFormatInfo( this.MaskInfo.FormatProvider ).Calendar;

					if ( cal.GetEra( minDT ) == cal.GetEra( maxDT ) )
					{
						minNum = cal.GetYear( minDT );
						maxNum = cal.GetYear( maxDT );
					}
				}
			}
			else
			{
				// Without an era, only DateTime bounds apply; any other bound type leaves the
				// limit open.
				if ( null != minValueObj )
				{
					try
					{
						if ( minValueObj is DateTime )
							minNum = ( (DateTime)minValueObj ).Year;
					}
					catch ( System.Exception )
					{
					}
				}
				if ( null != maxValueObj )
				{
					try
					{
						if ( maxValueObj is DateTime )
							maxNum = ((DateTime)maxValueObj).Year;
					}
					catch ( System.Exception )
					{
					}
				}
			}

			decimal adjVal;
            if (setLimit)
                adjVal = up ? maxNum : minNum;
            else
            {
				try 
				{
					adjVal = this.GetYear( );

					// Increment the year.
					//
					adjVal = adjVal + ( up ? decimal.One : -decimal.One );
				}
				catch
				{
					// If we cannot get the year out then set the value to max or min else
					// just increment by one year.
					// 
					adjVal = up ? maxNum : minNum;
				}
            }

			// Don't impose any limits due to displaying of the era.
			//
			return base.Spin( up, setLimit, adjVal, maskDisplaysEraSection ? decimal.MinValue : minNum, maskDisplaysEraSection ? decimal.MaxValue : maxNum );
        }
        #endregion //Spin

        #endregion // Methods

        #region Overrides

        #region SetText

        public override void SetText(string text)
        {
            // pad the text with 0 so that they align completey with the rest of
            // the display chars
            //
            base.SetText(text.PadLeft(this.NumberOfDigits, '0'));
        }

        #endregion // SetText

        #region InternalClone
        internal override SectionBase InternalClone(SectionsCollection sections)
        {
            YearSection copy = new YearSection(this.isFourDigits);
            this.InternalCopy(copy);
            copy.InitSectionsCollection(sections);

			// The flag is copied directly so the setter does not reset the copy's min and max.
			copy.maskDisplaysEra = maskDisplaysEra;

            return copy;
        }
        #endregion // InternalClone

        #region MaskDisplaysEraSection

        internal bool MaskDisplaysEraSection
        {
            get
            {
                return this.maskDisplaysEra;
            }
            // Setting this also resets the digit range: era years start at 1, and the max is the
            // largest value the digits hold, e.g. 4 digits give 9999.
            set
            {
                this.maskDisplaysEra = value;

				this.MinValue = value ? 1 : 0;
				this.MaxValue = System.Convert.ToDecimal( Math.Pow( 10, this.NumberOfDigits ) - 1 );
			}
        }

        #endregion // MaskDisplaysEraSection
        #endregion // Overrides
    }
}
