using System;
using System.Globalization;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinMaskedEdit
{
    /// <summary>
    /// MaskedEdit section for second.
    /// </summary>
    public sealed class SecondSection : NumberSection
    {
        #region Constructor
        /// <summary>
        /// Constructor for the SecondSection object
        /// </summary>
        public SecondSection()
            : base(2)
        {
            this.MinValue = 0;
            this.MaxValue = 59;
        }
        #endregion //Constructor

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

			int num = -1;

			// parse the string into an int, if this function succeeds the 
			// section is valid
			//
			try
			{
				num = Int32.Parse( str, NumberStyles.None );
			}
			catch ( System.Exception )
			{
				return false;
			}

			if ( ( num < 0 ) || ( num > 59 ) )
				return false;

			// Return the parsed number so that a typed single digit is kept.
			//
			str = num.ToString( );

			return true;
        }
        #endregion //ValidateString

        #region SetText
        public override void SetText(string text)
        {
            // pad the text with 0 so that they align completey with the rest of
            // the display chars
            //
            base.SetText(text.PadLeft(this.NumberOfDigits, '0'));
        }
        #endregion //SetText

        #region ValidateSection
        public override bool ValidateSection(bool contentModificationsAllowed)
        {
            if (!base.ValidateSection(contentModificationsAllowed))
                return false;

            decimal i;
            if (!ParseToInt(out i))
                return false;

            if (i < 0 || i >= 60)
                return false;

            return true;
        }
        #endregion // ValidateSection

        #region InternalClone
        internal override SectionBase InternalClone( SectionsCollection sections )
		{
			SecondSection copy = new SecondSection();
			this.InternalCopy(copy);
            copy.InitSectionsCollection(sections);

            return copy;
        }
        #endregion //InternalClone

		#region Spin

		/// <summary>
		/// Blank or invalid text spins to second 0; seconds are bounded by the min and max dates
		/// only when both fall in the same minute.
		/// </summary>
		internal override bool Spin( bool up, bool setLimit )
		{
			string text = this.GetText( MaskMode.Raw );

			if ( text == null || text.Length == 0 || !IsInt( text ) )
			{
				// if the existing text is blank or invalid, then go to 
				// the first second
				try
				{
					this.SetText( this.MinValue.ToString( ) );
					return true;
				}
				catch ( System.Exception )
				{
				}
			}

			{
				// Fetch the min and max date time and impose these as the second section's spin bounds
				// when they fall within the same minute.
				//
				object minValueObj = this.MaskInfo.Owner.GetMinValue( this.MaskInfo.OwnerContext );
				object maxValueObj = this.MaskInfo.Owner.GetMaxValue( this.MaskInfo.OwnerContext );

				minValueObj = this.MaskInfo.MaskEditor.ValueToDataValue( minValueObj, this.MaskInfo.Owner, this.MaskInfo.OwnerContext );
				maxValueObj = this.MaskInfo.MaskEditor.ValueToDataValue( maxValueObj, this.MaskInfo.Owner, this.MaskInfo.OwnerContext );

				decimal adjMin = decimal.MinValue, adjMax = decimal.MaxValue;

				int adjMinMonth = 1;
				int adjMaxMonth = 12;
				int adjMinYear = 0;
				int adjMaxYear = 9999;
				int adjMinDay = 1;
				int adjMaxDay = 31;
				int adjMinHour = 0;
				int adjMaxHour = 23;
				int adjMinMinute = 0;
				int adjMaxMinute = 59;

				// Both bounds must be DateTimes; a missing one keeps the default hour and minute
				// values, which never match, so the range stays open.
				if ( minValueObj is DateTime && maxValueObj is DateTime )
				{
					DateTime dt = (DateTime)minValueObj;
					adjMin = dt.Second;
					adjMinMinute = dt.Minute;
					adjMinHour = dt.Hour;

					adjMinDay = dt.Day;
					adjMinMonth = dt.Month;
					adjMinYear = dt.Year;

					dt = (DateTime)maxValueObj;
					adjMax = dt.Second;
					adjMaxMinute = dt.Minute;
					adjMaxHour = dt.Hour;

					adjMaxDay = dt.Day;
					adjMaxMonth = dt.Month;
					adjMaxYear = dt.Year;
				}

                if ( adjMinMonth == adjMaxMonth 
					&& adjMinYear == adjMaxYear 
					&& adjMinHour == adjMaxHour 
					&& adjMinDay == adjMaxDay
					&& adjMinMinute == adjMaxMinute )
				{
					// The start value is the bound in the spin direction.
					decimal min = up ? adjMin : adjMax;
                
                    return this.Spin( up, setLimit, min, adjMin, adjMax );
				}
			}

			// Open bounds leave wrapping and limits to the base spin within 0 to 59.
			return this.Spin( up, setLimit, decimal.MinValue, decimal.MinValue, decimal.MaxValue );
		}

		#endregion // Spin
	}
}
