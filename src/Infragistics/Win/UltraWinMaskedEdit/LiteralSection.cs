/*
 * Holds fixed literal characters. Validation requires a string of exactly the section's length in
 * which every char matches, with no allowance for pad or prompt chars. Filter changes are ignored.
 */
using Infragistics.Win.UltraWinMaskedEdit;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	public sealed class LiteralSection : SectionBase
	{
		public LiteralSection()
			:base()
		{
		}

		/// <summary>
		/// Left empty so that a filter applied to all sections is not pushed onto literal chars.
		/// </summary>
		internal override void SetFilterToAllChars(FilterType filter)
		{
		
		}

		public override bool ValidateString(ref string str)
		{
			// WARNING: this function should not do any modification of the mask section 
			//
			if (str == null || DisplayChars.Count != str.Length)
				return false;

			for (int n = 0; n < DisplayChars.Count; ++n)
			{
                DisplayCharBase dc = DisplayChars[n];

				if (!dc.MatchChar(str[n]))
					return false;
			}

			return true;
		}		

		internal override SectionBase InternalClone(SectionsCollection sections)
		{
			LiteralSection section = new LiteralSection();
            this.InternalCopy(section);
            section.InitSectionsCollection(sections);
            return section;
		}

	}
}
