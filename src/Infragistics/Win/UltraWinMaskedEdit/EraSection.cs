using System;
using System.Globalization;
using System.Text;
using System.Collections.Generic;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinMaskedEdit
{
    /// <summary>
    /// Section that encapsulates the Era for a calendar.
    /// </summary>
    public sealed class EraSection : DisplayCharsEditSection
    {
        #region Private Vars
        private List<EraInfo> eras = null;
        private Type erasCalendarType = null;  //store era's type to detect possible changes in culture
        private bool isAbreviated;
        #endregion

        #region Constructor code

        internal EraSection(List<EraInfo> eras, Type erasCalendarType, bool isAbreviated)
        {
            this.eras = eras;
            this.erasCalendarType = erasCalendarType;

            this.isAbreviated = isAbreviated;
            this.CreateDisplayChars();
        }

        #endregion // Constructor code

        #region Base Class Overrides

        #region SupportsSpinning

        internal override bool SupportsSpinning
        {
            get { return true; }
        }

        #endregion

        #region CanSpin

        internal override bool CanSpin(bool up)
        {
            return this.SpinHelper(up, true, false);
        }

        #endregion

        #region Spin

        internal override bool Spin(bool up, bool setLimit)
        {
            return this.SpinHelper(up, setLimit, true);
        }
        #endregion //Spin

        #region SpinHelper

        private bool SpinHelper(bool up, bool setLimit, bool performSpin)
        {
            DateTimeFormatInfo dfi =
                    EditorWithMask.GetDateTimeFormatInfo(MaskInfo.FormatProvider);

            // With setLimit the result is always true, whatever the current text. Up jumps to the
            // last era name, down to the first.
            if (setLimit)
            {
                if (performSpin)
                    this.SetText(up ? EraSupportUtils.GetLastEraName(dfi) : EraSupportUtils.GetFirstEraName(dfi));

                return true;
            }

            string name = this.GetText(MaskMode.Raw);
            int era = EraSupportUtils.GetEra(dfi, name);
            int rel_era;

            bool result = EraSupportUtils.GetRelatedEra(dfi, era, up, out rel_era);

            // When performSpin is false this only reports whether a neighbouring era exists.
            if (result)
            {
                // If the neighbour's name can't be found, the text stays unchanged but true is
                // still returned.
                if (performSpin && EraSupportUtils.TryGetEraName(dfi, rel_era, out name))
                    this.SetText(name);

                return true;
            }

            return false;
        }
        #endregion //SpinHelper

        #region IsInputFull

        internal override bool IsInputFull()
        {
            string eraName = this.GetText(MaskMode.Raw);
            DateTimeFormatInfo dfi =
                EditorWithMask.GetDateTimeFormatInfo(MaskInfo.FormatProvider);

            int[] cultureEras = dfi.Calendar.Eras;

            for (int i = 0; i < cultureEras.Length; i++)
            {
                int eraNumber = cultureEras[i];

                string nameInCulture = EraSupportUtils.GetEraName(this, dfi, eraNumber);

                // the user can enter an era using the culture's era or
                // the third party era name
                if (0 == String.Compare(nameInCulture, eraName, true /*ignoreCase*/, CultureInfo.CurrentCulture))
                    return true;
            }

            return false;
        }

        #endregion IsInputFull

        #region CreateDisplayChars

        /// <summary>
        /// Creates the display char chars.
        /// </summary>
        private void CreateDisplayChars()
        {
            // get bigger length from all eras names
            int maxEraLength = 0;
            // Uses the list passed to the constructor, not the Eras property. A null list throws
            // here, and an empty list creates no display chars.
            foreach (EraInfo era in this.eras)
            {
                if (this.isAbreviated)
                    maxEraLength = Math.Max(maxEraLength, era.AbbreviatedName.Length);
                else
                    maxEraLength = Math.Max(maxEraLength, era.Name.Length);
            }

            // create display char for each letter
            for (int i = 0; i < maxEraLength; i++)
                this.DisplayChars.Add(new EraDisplayChar(this));
        }

        #endregion CreateDisplayChars

        #region InternalClone

        internal override SectionBase InternalClone(SectionsCollection sections)
        {
            // The new section shares the same eras list instance. The constructor builds fresh
            // display chars, and InternalCopy then copies this section's state onto them.
            EraSection newSec = new EraSection(this.eras, this.erasCalendarType, this.isAbreviated);

            this.InternalCopy(newSec);

            newSec.InitSectionsCollection(sections);

            return newSec;
        }

        #endregion //InternalClone

        #region ValidateSection

        /// <summary>
        /// Checks the integrity of the section when gaining the focus.
        /// </summary>
        /// <param name="contentModificationsAllowed">Indicates if we should adjust the section content
        /// if it's not valid.</param>
        /// <returns><b>True</b> if the section is valid, otherwise, <b>false</b>.</returns>
        public override bool ValidateSection(bool contentModificationsAllowed)
        {
            if (!base.ValidateSection(contentModificationsAllowed))
                return false;

            if (contentModificationsAllowed)
            {
                // build the string from the entered characters
                StringBuilder sb = new StringBuilder();
                // Empty positions are skipped, so entered letters with gaps between them are
                // joined into one string.
                for (int i = 0; i < this.DisplayChars.Count; i++)
                {
                    DisplayCharBase displayChar = this.DisplayChars[i];

                    if (displayChar != null)
                    {
                        char asign = displayChar.Char;

                        if (!DisplayCharBase.IsCharEmpty(asign))
                            sb.Append(asign);
                    }
                }

                // no character was entered, nothing to adjust
                string eraString = sb.ToString();
                if (eraString.Length == 0)
                    return true;

                // the user can enter an era using the culture's era or
                // the third party era name
                string strEra;

                // If no era matches, the entered text is left as it is and the section still
                // reports valid.
                if (EraSupportUtils.TryGetEraName(this.MaskInfo.FormatProvider, eraString, out strEra))
                    this.SetText(strEra);
            }

            return true;
        }

        #endregion //ValidateSection

        #endregion // base class overrides

        #region Private/Internal Methods

        #region Eras

        // get era separeted in a list with and without abreviation
        private List<EraInfo> Eras
        {
            get
            {
                // it could be more elegant to recreate the list on cultureinfo change
                // but it was implemented like this because formatproviders are
                // readonly and could not be cloned

                if (null == this.eras ||
                    this.erasCalendarType != EditorWithMask.GetDateTimeFormatInfo(MaskInfo.FormatProvider).Calendar.GetType())
                    this.eras = EditorWithMask.GetCultureEras(this.MaskInfo.FormatProvider, out this.erasCalendarType);

                return this.eras;
            }
        }

        #endregion // Eras

        #region IsAbreviated
        internal bool IsAbreviated
        {
            get { return this.isAbreviated; }
        }
        #endregion

        #endregion // Private/Internal Methods

        #region Class EraDisplayChar
        private sealed class EraDisplayChar : DisplayCharBase
        {
            #region Private Vars
            private char inputChar;
            #endregion // Private Vars

            #region Constructor

            internal EraDisplayChar(EraSection section)
                : base(section)
            {
                #region Section - validation

                if (section == null)
                    throw new System.ArgumentNullException(SR.GetString("LE_ArgumentNullException_90"), SR.GetString("LE_ArgumentNullException_89"));

                #endregion Section - validation

                // Always included, so empty positions still count in the section's length.
                this.IncludeMethod = DisplayCharIncludeMethod.Always;
            }

            #endregion constructor

            #region IsEditable

            /// <summary>
            /// Returns true if a character can be entered at this position
            /// </summary>
            public override bool IsEditable
            {
                get { return true; }
            }

            #endregion IsEditable

            #region MatchChar

            /// <summary>
            /// Returns true if the specified character matches the mask character for this position
            /// </summary>
            /// <param name="c"></param>
            /// <returns></returns>
            public override bool MatchChar(char c)
            {
                // An empty char never matches, which is why the Char setter lets '\0' through
                // without calling this.
                if (c == '\0')
                    return false;

                // get section
                EraSection section = (EraSection)this.Section;
                int index = this.Index; // get index of char
                // Both sides are lowercased with CurrentCulture, so matching ignores case.
                char ch = Char.ToLower(c, CultureInfo.CurrentCulture);
                DateTimeFormatInfo dfi = EditorWithMask.GetDateTimeFormatInfo(MaskInfo.FormatProvider);
                int[] cultureEras = dfi.Calendar.Eras;

                // check if the character matches any of the eras
                for (int i = 0; i < cultureEras.Length; i++)
                {
                    int eraNumber = cultureEras[i];
                    string name = EraSupportUtils.GetEraName(section, dfi, eraNumber);

                    // Names shorter than this position can't supply a letter here.
                    if (name.Length <= index)
                        continue;

                    if (Char.ToLower(name[index], CultureInfo.CurrentCulture) == ch)
                    {
                        // if the index is zero then  is valid
                        if (index == 0)
                            return true;

                        // get the previous char in the chain
                        DisplayCharBase prev = this.PrevDisplayChar;

                        // check if the previous char in the name matches this letter. Recursive method.
                        if (prev.MatchChar(name[index - 1]))
                            return true;
                    }
                }

                return false;
            }

            #endregion MatchChar

            #region Char


            /// <summary>
            /// Return/sets the character for this position.
            /// </summary>
            public override char Char
            {
                get
                {
                    // MatchChar is re-run on every read, so a stored char that no longer fits the
                    // current calendar's names reads as '\0' while inputChar keeps it.
                    if (!this.MatchChar(this.inputChar))
                        return '\0';

                    return this.inputChar;
                }
                set
                {
                    char c = value;
                    // A non-matching char is stored as '\0'. Filter is applied only to non-empty
                    // chars.
                    if (value != '\0' && !this.MatchChar(c))
                        c = '\0';

                    if (c != '\0')
                        c = Filter(c);

                    if (c != this.inputChar)
                        this.inputChar = c;
                }
            }

            #endregion Char

            #region InternalCopy

            /// <summary>
            /// Copies the internal propeties of this instance to the target instance
            /// </summary>
            /// <param name="dest">The destination DisplayCharBase</param>
            internal override void InternalCopy(DisplayCharBase dest)
            {
                // copy base class props
                base.InternalCopy(dest);

                // get destination
                EraSection.EraDisplayChar targetEra = (EraSection.EraDisplayChar)dest;

                // copy specific props
                targetEra.inputChar = this.inputChar;
            }

            #endregion InternalCopy

            #region InternalClone

            internal override DisplayCharBase InternalClone(SectionBase section)
            {
                // create a new instance and then set its properties to those of this instance
                EraSection.EraDisplayChar clone = new EraSection.EraDisplayChar((EraSection)section);

                // The constructor leaves inputChar at '\0', and InternalCopy copies the entered
                // char over it.
                this.InternalCopy(clone);

                return clone;
            }

            #endregion InternalClone
        }
        #endregion Class EraDisplayChar

        #region Class EraInfo

        internal class EraInfo
        {
            internal EraInfo(string name, int eraNumber, string abbreviation,
                string abbreviatedEnglish, DateTime eraMinDate, DateTime eraMaxDate)
            {
                this.Name = name;
                this.EraNumber = eraNumber;
                // Throws FormatException unless the era number's decimal text is a single
                // character, so only eras 0 to 9 are accepted. Era 4 gives "4" and '4', but era 10
                // gives "10" and throws.
                this.EraNumberAsChar = Convert.ToChar(eraNumber.ToString());
                this.AbbreviatedName = abbreviation;
                this.AbbreviatedEnglishName = abbreviatedEnglish;
                this.EraMinDate = eraMinDate;
                this.EraMaxDate = eraMaxDate;
            }

            #region Properties

            internal string Name
            {
                get;
                private set;
            }

            internal int EraNumber
            {
                get;
                private set;
            }

            internal char EraNumberAsChar
            {
                get;
                private set;
            }

            internal string AbbreviatedName
            {
                get;
                private set;
            }

            internal string AbbreviatedEnglishName
            {
                get;
                private set;
            }

            internal DateTime EraMinDate
            {
                get;
                private set;
            }

            internal DateTime EraMaxDate
            {
                get;
                private set;
            }

            #endregion // Properties
        }

        #endregion // Class EraInfo
    }
}
