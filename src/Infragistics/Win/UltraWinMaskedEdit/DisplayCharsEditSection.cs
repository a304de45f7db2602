/*
 * Fills a section's display characters from a string, left to right, and checks input against each
 * character's own match rule. SetText feeds the editable positions in order. ValidateString checks
 * a whole candidate string position by position without changing the mask. ValidateSection checks
 * the characters already stored. InternalClone copies this state into a new instance that is bound
 * to another sections collection.
 */
using System;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	[System.Security.Permissions.StrongNameIdentityPermission(System.Security.Permissions.SecurityAction.InheritanceDemand, PublicKey="002400000480000094000000060200000024000052534131000400000100010001AFA6285B0AF5CDD03AA2B6FDAF33FC4759CF9CD9BCF8B778AE60B9FCF71FC8126B78DBF930519614013B7999297907DD9C00BCC487A14F4C6733FE9ADB96C053F005D7148F1666FCB882A0F9BA4307C85694B3322889DAB357AD5CEFD72CCC45E1B6973BDD2F15B2A300077B8D9DE30739200887C5407C8A68C90345CBC4F1")]
	public class DisplayCharsEditSection : EditSectionBase
	{

		public DisplayCharsEditSection()
			:base()
		{
		}

		public override Orientation Orientation
		{
			get { return Orientation.LeftToRight; }
		}

		//Any char that does not match is ignored here
		public override void SetText(string text)
		{
			// n indexes into text and moves forward only at editable positions, so literal
			// positions use up no input. For example, "12" over the positions [editable, literal,
			// editable] puts '1' in the first and '2' in the third.
			int n = 0;
			for (int i = 0; i < DisplayChars.Count; ++i)
			{
				DisplayCharBase dc = DisplayChars[i];
				if (dc.IsEditable)
				{
					// The char is assigned only when it passes the MatchChar check.
					char c = n < text.Length ? text[n++] : default(char);
					// When text runs out, the remaining editable positions are cleared. A char
					// that does not match clears its position but still uses up one input char.
					dc.Char = c != default(char) && dc.MatchChar(c) ? c : default(char);
				}
			}
		}

		public override bool ValidateString(ref string str)
		{
				// WARNING this funciton must not do any modifications to the mask itself.
				if (str == null || DisplayChars.Count != str.Length)
					return false;

				// With no MaskInfo, space is the pad char and underscore is the prompt char.
				char PadChar = Sections.MaskInfo == null ? ' ' : Sections.MaskInfo.PadChar;
				char PromptChar = Sections.MaskInfo == null ? '_' : Sections.MaskInfo.PromptChar;

				for (int n = 0; n < DisplayChars.Count; ++n)
				{
					DisplayCharBase dc = DisplayChars[n];

					if (!dc.MatchChar(str[n]))
					{
						//pad and prompt chars are accepted in editable, optional positions
						if (!(PadChar == str[n] || PromptChar == str[n]) || (!dc.IsEditable || dc.Required))
							return false;
					}
				}
				return true;

		}

		public override bool ValidateSection(bool contentModificationsAllowed)
		{
			// The loop stops at the first display char whose Section is not this section, so only
			// the leading run of chars owned by this section is checked.
			for (int i = 0; i < DisplayChars.Count && this == DisplayChars[i].Section ; ++i)
			{
				if (DisplayChars[i] == null)
					continue;

				char c = DisplayChars[i].Char;

				if (c != '\0')
				{
					if (!DisplayChars[i].MatchChar(c))
						return false;
				}
				else // empty...must do check for required fields
				{
					if (DisplayChars[i].Required)
						return false;
				}
			}
			return true;
		}

        internal override SectionBase InternalClone(SectionsCollection sections)
        {
            DisplayCharsEditSection section = new DisplayCharsEditSection();
            this.InternalCopy(section);
            section.InitSectionsCollection(sections);
            return section;
        }
	}

}
