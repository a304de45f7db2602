/*
 * Holds the AM/PM part of a time mask, with one CustomDisplayChar per character of the longer
 * designator. Typed characters are accepted only if they fit one of the two designator strings at
 * their position, ignoring case under the current culture. Spinning either way toggles between the
 * designators. ValidateSection expands a typed prefix to the full designator. The constructor
 * rejects null designators before building the display chars, because that step reads both
 * lengths.
 */
using System;
using System.Text;
using System.Globalization;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// Represents the section of masked edit display that represents the AM/PM of the
	/// hour
	/// </summary>
    public sealed class AMPMSection : DisplayCharsEditSection
	{
		#region Private Vars

        /// <summary>
        /// Compared with the section text ignoring case under the current culture, so "am" and "AM"
        /// count as the same value.
        /// </summary>
        private string amValue;
        private string pmValue;

		#endregion Private Vars

		#region Public Constructors
		/// <summary>
		/// Constructor for the AMPMSection
		/// </summary>
		internal AMPMSection( string amValue, string pmValue )
		{
			if ( null == amValue )
				throw new ArgumentNullException
					( Shared.SR.GetString( "LE_ArgumentNullException_85" )
					, Shared.SR.GetString( "LE_ArgumentNullException_86" ) );

			if ( null == pmValue )
				throw new ArgumentNullException
					( Shared.SR.GetString( "LE_ArgumentNullException_87" )
					, Shared.SR.GetString( "LE_ArgumentNullException_88" ) );

			this.amValue = amValue;
			this.pmValue = pmValue;

			// Must run after both fields are assigned, since the number of display chars comes
			// from the longer designator's length.
			this.CreateDisplayChars( );
		}

		#endregion // Public Constructors

		#region Public Properties/Methods

		#region AMPMSection Specific

		internal string AMValue
		{
			get { return this.amValue; }
		}

		internal string PMValue
		{
			get { return this.pmValue; }
		}

		#endregion AMPMSection Specific

		#region IMaskField Overrides

		internal override bool SupportsSpinning
		{
			get	{ return true; }
		}

		/// <summary>
		/// Spin only toggles and never runs past a limit, so both directions can always spin.
		/// </summary>
		internal override bool CanSpin( bool up )
		{
			return true;
		}

		/// <summary>
		/// Direction and setLimit are ignored: up and down give the same result.
		/// </summary>
		internal override bool Spin( bool up, bool setLimit )
		{
			this.ToggleAMPM( );

			return true;
		}

		#endregion // IMaskField Overrides

		#endregion // Public Properties/Methods

		#region Private Methods

        #region ToggleAmPm
        internal bool IsPMValue
        {
            get
            {
                string text = GetText(MaskMode.Raw);
                // A partly typed designator such as "P" is not a match, so this returns false
                // until the full PM text is present.
                return String.Compare( text, this.pmValue, true, CultureInfo.CurrentCulture ) == 0;
            }
        }

        internal void ToggleAMPM()
        {
            string text = GetText(MaskMode.Raw);
            // Text that matches neither designator, such as blank or a partial "P", becomes AM.
            // Only an exact AM, ignoring case, becomes PM.
            if (String.Compare( text, this.amValue, true, CultureInfo.CurrentCulture) == 0)
                SetText(this.pmValue);
            else if ( String.Compare(text, this.pmValue, true, CultureInfo.CurrentCulture) == 0)
                SetText(this.amValue);
            else
                SetText(this.amValue);
        }
        #endregion

		#region IsInputFull

		internal override bool IsInputFull( )
		{
			string text = GetText( MaskMode.Raw );

			// Only a whole designator counts as full. With "AM"/"PM", the text "A" is not full,
			// but "am" is.
			if ( 0 == string.Compare( this.amValue, text, true, CultureInfo.CurrentCulture ) 
				|| 0 == string.Compare( this.pmValue, text, true, CultureInfo.CurrentCulture ) )
				return true;

			return false;
		}

		#endregion // IsInputFull

		#region CreateDisplayChars

        /// <summary>
        /// Creates one display char for each character of the longer of the am and pm values
        /// </summary>
        private void CreateDisplayChars()
        {
            // Designators "AM" and "P.M." give four display chars. The shorter AM text leaves the
            // last two positions unused.
            int maxLength = Math.Max(this.amValue.Length, this.pmValue.Length);

            for (int i = 0; i < maxLength; i++)
            {
                this.DisplayChars.Add(new CustomDisplayChar(this));
            }
        }

		#endregion // CreateDisplayChars

		#region Overrides

		#region InternalClone

		internal override SectionBase InternalClone( SectionsCollection sections )
		{
			// The new section builds its own display chars in its constructor, and InternalCopy
			// then carries this section's state over.
			AMPMSection copy = new AMPMSection( this.amValue, this.pmValue );
			this.InternalCopy( copy );
			copy.InitSectionsCollection( sections );
			return copy;
		}

		#endregion // InternalClone

		#region ValidateSection

		public override bool ValidateSection( bool contentModificationsAllowed )
		{
			if ( !base.ValidateSection( contentModificationsAllowed ) )
				return false;

			if ( contentModificationsAllowed )
			{
                string text;

                StringBuilder sb = new StringBuilder();
                int startIndex = 0;
                int displayCharsCount = this.DisplayChars.Count;
                // Gathers the non-empty characters in order and skips blanks, so partial input
                // like "P" becomes "P".
                for (int i = startIndex; i < displayCharsCount; i++)
                {
                    DisplayCharBase dc = this.DisplayChars[i];
                    if (dc == null)
                        continue;

                    char c = dc.Char;
                    if (!DisplayCharBase.IsCharEmpty(c))
                        sb.Append(c);
                }

                text = sb.ToString();

				// now configure the text so it is always uppercase
				// or lowercase
				if ( text.Length > 0 )
				{					
					// Lowercasing both sides makes the prefix test ignore case, matching the rest
					// of the section.
					text = text.ToLower( CultureInfo.CurrentCulture );
                    bool startWithAm = AMValue.ToLower(CultureInfo.CurrentCulture).StartsWith(text);
                    bool startWithPm = PMValue.ToLower(CultureInfo.CurrentCulture).StartsWith(text);

                    // With "AM"/"PM", "p" starts only PM and is completed to "PM". Text that
                    // starts both designators or neither is left unchanged, and the section still
                    // validates as true.
                    if (startWithAm && !startWithPm)
                        this.SetText(AMValue);
                    else if (startWithPm && !startWithAm)
                        this.SetText(PMValue);
				}
			}

			return true;
		}

		#endregion // ValidateSection

        #region CustomPromptChar
        private sealed class CustomDisplayChar : DisplayCharBase
        {
            private char inputChar;
            internal CustomDisplayChar( AMPMSection section )
                : base(section)
			{
				if ( null == section )
					throw new ArgumentNullException( Shared.SR.GetString( "LE_ArgumentNullException_90" ), Shared.SR.GetString( "LE_ArgumentNullException_89" ) );

                // Marks these chars to always be included, whatever the mask's include settings.
                this.IncludeMethod = DisplayCharIncludeMethod.Always;
			}

			/// <summary>
			/// Gets a bool indicating whether or not the display char is editable. For the custom
			/// DisplayChar this is always true
			/// </summary>
			public override bool IsEditable
			{
				get
				{
					return true;
				}
			}

            public override bool MatchChar(char c)
            {
                // Section and Index find which designator character this position must match.
                AMPMSection section = (AMPMSection)this.Section;
                int index = this.Index;

                bool matchesAM = false;
                bool matchesPM = false;

                char lowerc = Char.ToLower(c, CultureInfo.CurrentCulture);
                // A position past the end of one designator can only match the other. With
                // "AM"/"P.M.", index 3 only accepts '.' from PM.
                if (section.amValue.Length > index)
                {
                    char amc = Char.ToLower(section.amValue[index], CultureInfo.CurrentCulture);
                    if (amc == lowerc)
                        matchesAM = true;
                }

                if (section.pmValue.Length > index)
                {
                    char pmc = Char.ToLower(section.pmValue[index], CultureInfo.CurrentCulture);
                    if (pmc == lowerc)
                        matchesPM = true;
                }

                // Fails when the char fits neither designator at this index, e.g. 'x' at index 0
                // with "AM"/"PM".
                if (!matchesAM && !matchesPM)
                    return false;

                // If we are not the first char in the ampm section then we want to make sure
                // that our preceeding character (the escaped char) matches the corresponding
                // char of the custom value (pm or am) otherwise we don't want to match this
                // char.
                //
                if (index == 0)
                    return true;

                // The previous display char is asked whether it accepts the designator's preceding
                // character. Its own MatchChar repeats the same test, so the check walks back to
                // index 0.
                DisplayCharBase prevDisplayChar = this.PrevDisplayChar;
                if (matchesAM && prevDisplayChar.MatchChar(section.amValue[index - 1]))
                    return true;

                if (matchesPM && prevDisplayChar.MatchChar(section.pmValue[index - 1]))
                    return true;

                return false;
            }

            /// <summary>
            /// The char that this element represents
            /// </summary>
            public override char Char
            {
                get
                {
                    // The stored char is checked again on every read, so a char that no longer
                    // matches reads as '\0' (empty).
                    if (!this.MatchChar(this.inputChar))
                        return '\0';

                    return this.inputChar;
                }
                set
                {
                    char c = value;
                    if (value != '\0')
                    {
                        // A char that fails MatchChar is stored as '\0', so invalid input clears
                        // the position instead of being kept.
                        if (!this.MatchChar(c))
                            c = '\0';
                    }

                    if (c != '\0')
                    {
                        // Only accepted, non-empty chars go through the base Filter.
                        c = this.Filter(c);
                    }

                    if (c != this.inputChar)
                    {
                        this.inputChar = c;
                    }
                }
            }

			internal override void InternalCopy( DisplayCharBase dest )
			{
				base.InternalCopy( dest );

				// The cast assumes dest was made by this type's InternalClone, which always passes
				// a CustomDisplayChar.
				CustomDisplayChar destAmPm = (CustomDisplayChar)dest;

                destAmPm.inputChar = this.inputChar;

			}

			internal override DisplayCharBase InternalClone( SectionBase section )
			{
				// The cast requires the target section to be an AMPMSection, since the constructor
				// takes only that type.
				CustomDisplayChar copy = new CustomDisplayChar( (AMPMSection)section );
				this.InternalCopy( copy );
				return copy;
			}

        }
        #endregion //CustomPromptChar

		#endregion // Overrides

		#endregion // Private Methods
	}
}
