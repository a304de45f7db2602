/*
 * Gives editable sections their character-level editing over DisplayChars: replace, insert, delete
 * with shifting, erase, and lookup of the first or last filled character. Insert and delete use
 * two passes. CanShift checks a move without writing anything, then Shift carries it out, moving
 * characters between editable positions and stepping over literal ones. Derived classes supply
 * SetText, ValidateSection and Orientation, and may override the virtual editing and spin members.
 * Spinning is off by default.
 */
using System;
using Infragistics.Shared;
using Infragistics.Win.UltraWinMaskedEdit;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinMaskedEdit
{	
	[System.Security.Permissions.StrongNameIdentityPermission(System.Security.Permissions.SecurityAction.InheritanceDemand, PublicKey="002400000480000094000000060200000024000052534131000400000100010001AFA6285B0AF5CDD03AA2B6FDAF33FC4759CF9CD9BCF8B778AE60B9FCF71FC8126B78DBF930519614013B7999297907DD9C00BCC487A14F4C6733FE9ADB96C053F005D7148F1666FCB882A0F9BA4307C85694B3322889DAB357AD5CEFD72CCC45E1B6973BDD2F15B2A300077B8D9DE30739200887C5407C8A68C90345CBC4F1")]
	public abstract class EditSectionBase : SectionBase
	{
		public abstract void SetText(string text);

		public abstract bool ValidateSection(bool contentModificationsAllowed);

		public abstract Orientation Orientation
		{
			get;
		}

		internal EditSectionBase()
			:base()
		{

		}

		/// <summary>
		/// Returns null instead of throwing for an index outside the collection. The shift loops
		/// read past both ends and treat null as an empty source or a missing destination.
		/// </summary>
		protected DisplayCharBase SafeDisplayCharAt(int index)
		{
			if (index < 0 || index >= DisplayChars.Count)
				return null;
			return DisplayChars[index];
		}

		/// <summary>
		/// Dry run of Shift that writes nothing. For each editable destination it takes the source
		/// positionsToShift away, searching further for an editable source if needed. It fails only
		/// when a nonempty source char would land on a missing destination or on one whose
		/// MatchChar rejects it.
		/// </summary>
		private bool CanShift(int from, int positionsToShift, bool left)
		{
			int totCount = DisplayChars.Count;
			if (from < 0 || from >= totCount)
				return false;
			if (positionsToShift < 0)
				return false;
			// from + positionsToShift may equal the count, so a shift of the whole tail passes.
			// For example, with count 5, from 3 and shift 2, the check passes.
			if (from + positionsToShift > totCount)
				return false;

			bool boolRet = true;


			if (left)
			{
				// A left shift walks forward, so each destination reads from a later position that
				// has not been overwritten yet.
				for (int i = from; i < DisplayChars.Count; ++i)
				{
					DisplayCharBase dstP1 = SafeDisplayCharAt(i);
					DisplayCharBase srcP1 = SafeDisplayCharAt(i + positionsToShift);
					if (dstP1 != null && !dstP1.IsEditable)
						continue;

					if (srcP1 != null && !srcP1.IsEditable)
					{
						//find a good edit char now...shift so far from start boundary
						int n = positionsToShift + 1;
						while (srcP1 != null && !srcP1.IsEditable)
						{
							srcP1 = SafeDisplayCharAt(i + n);
								n++;
						}
					}

					char ch1 = '\0';
					if (srcP1 != null)
						ch1 = srcP1.Char;
						
					// Moving an empty char never fails the check. Only a nonempty char with no
					// valid place to land fails it.
					if (dstP1 == null || (ch1 != '\0' && !dstP1.MatchChar(ch1)))
					{
						if (ch1 != '\0')
						{
							boolRet = false;
							break;
						}
					}
				}
			}
			else
			{
				// A right shift walks backward from the end. Sources before from count as empty,
				// so the positions freed at the start of the range are cleared.
				for (int i = DisplayChars.Count - 1; i >= from; --i)
				{
					DisplayCharBase dstP1 = SafeDisplayCharAt(i);
					DisplayCharBase srcP1 = null;
					if (i - positionsToShift >= from)
						srcP1 = SafeDisplayCharAt(i - positionsToShift);

					if (dstP1 != null && !dstP1.IsEditable)
						continue;

					if (srcP1 != null && !srcP1.IsEditable)
					{
						//find a good edit char now...shift so far from start boundary
						int n = positionsToShift + 1;
						while (srcP1 != null && !srcP1.IsEditable)
						{
							srcP1 = SafeDisplayCharAt(i - n);
								n++;
						}
					}

					char ch1 = '\0';
					if (srcP1 != null)
						ch1 = srcP1.Char;
					if (dstP1 == null || (ch1 != '\0' && !dstP1.MatchChar(ch1)))
					{
						if (ch1 != '\0')
						{
							boolRet = false;
							break;
						}
					}
				}
			}
			return boolRet;
		}

		/// <summary>
		/// Runs CanShift first, so a shift that would drop a nonempty char is refused before any
		/// char is written. It then walks in the same order, with the same source search, as the
		/// dry run.
		/// </summary>
		private bool Shift(int from, int positionsToShift, bool left)
		{
			if (!CanShift(from, positionsToShift, left))
				return false;

			int totCount = DisplayChars.Count;
			if (from < 0 || from >= totCount)
				return false;
			if (positionsToShift < 0)
				return false;
			if (from + positionsToShift > totCount)
				return false;
			
			bool boolRet = true;


			if (left)
			{
				for (int i = from; i < DisplayChars.Count; ++i)
				{
					DisplayCharBase dstP1 = SafeDisplayCharAt(i);
					DisplayCharBase srcP1 = SafeDisplayCharAt(i + positionsToShift);
					if (dstP1 != null && !dstP1.IsEditable)
						continue;

					if (srcP1 != null && !srcP1.IsEditable)
					{
						//find a good edit char now...shift so far from start boundary
						int n = positionsToShift + 1;
						while (srcP1 != null && !srcP1.IsEditable)
						{
							srcP1 = SafeDisplayCharAt(i + n);
							n++;
						}
					}

					char ch1 = '\0';
					if (srcP1 != null)
						ch1 = srcP1.Char;

					// An empty source char clears the destination. This is how the positions at
					// the end of a left shift become blank.
					if (dstP1 != null && (ch1 == '\0' || dstP1.MatchChar(ch1)))
						dstP1.Char = ch1;
					else
						boolRet = false;
				}
			}
			else
			{
				for (int i = DisplayChars.Count - 1; i >= from; --i)
				{
					DisplayCharBase dstP1 = SafeDisplayCharAt(i);
					DisplayCharBase srcP1 = null;
					if (i - positionsToShift >= from)
						srcP1 = SafeDisplayCharAt(i - positionsToShift);

					if (dstP1 != null && !dstP1.IsEditable)
						continue;

					if (srcP1 != null && !srcP1.IsEditable)
					{
						//find a good edit char now...shift so far from start boundary
						int n = positionsToShift + 1;
						while (srcP1 != null && !srcP1.IsEditable)
						{
							srcP1 = SafeDisplayCharAt(i - n);
							n++;
						}
					}

					char ch1 = '\0';
					if (srcP1 != null)
						ch1 = srcP1.Char;

					if (dstP1 != null && (ch1 == '\0' || dstP1.MatchChar(ch1)))
						dstP1.Char = ch1;
					else
						boolRet = false;
				}
			}
			return boolRet;
		}

		/// <summary>
		/// Accepts an optional leading plus or minus sign in the culture's form, followed by chars
		/// that char.IsDigit accepts. A lone sign returns true because the digit loop has nothing
		/// left to check. For example, "-" gives true and "" gives false.
		/// </summary>
		internal bool IsInt(string str)
		{
			if (str.Length == 0)
				return false;
			int i = 0;
			if (PlusSignChar == str[i] ||
				MinusSignChar == str[i])
				++i;

			while (i < str.Length)
			{
				if (!char.IsDigit(str, i))
					return false;
				++i;
			}

			return true;
		}

		/// <summary>
		/// Full means no editable position is empty. Literal positions are ignored, and an empty
		/// collection counts as full.
		/// </summary>
		internal virtual bool IsInputFull()
		{
			for (int n = 0; n < DisplayChars.Count; ++n)
			{
				DisplayCharBase dc = DisplayChars[n];
				if (dc.IsEditable && dc.IsEmpty)
					return false;
			}
			return true;
		}

		internal virtual bool CanShiftRight(int from, int positionsToShift)
		{
			return CanShift(from, positionsToShift, false);
		}

		internal virtual  bool CanShiftLeft(int from, int positionsToShift)
		{
			return CanShift(from, positionsToShift, true);
		}

		internal virtual bool ShiftLeft(int from, int positionsToShift)
		{
			return Shift(from, positionsToShift, true);
		}

		internal virtual bool ShiftRight(int from, int positionsToShift)
		{
			return Shift(from, positionsToShift, false);
		}

		/// <summary>
		/// Clears the char in place without checking whether the position is editable, and does not
		/// move the chars that follow.
		/// </summary>
		internal virtual bool DeleteCharWithNoShift(int pos)
		{
			if (pos < 0 || pos >= DisplayChars.Count)
				return false;
			DisplayChars[pos].Char = default(char);
			return true;
		}

		/// <summary>
		/// Removes count chars by shifting the later editable chars left over them. Nothing changes
		/// when CanShiftLeft refuses.
		/// </summary>
		internal virtual bool DeleteCharsAndShift(int pos, int count)
		{
			if (pos < 0 || pos >= DisplayChars.Count)
				return false;
			if (CanShiftLeft(pos, count))
			{
				ShiftLeft(pos, count);
				return true;
			}
			return false;
		}

		internal virtual bool DeleteCharAndShift(int pos)
		{
			if (pos < 0 || pos >= DisplayChars.Count)
				return false;
			if (CanShiftLeft(pos, 1))
			{
				ShiftLeft(pos, 1);
				return true;
			}
			return false;
		}

		internal virtual bool ReplaceCharAt(int pos, char c)
		{
			// This check keeps pos within 0..Count-1 before the indexer is reached.
			if (pos < 0 || pos >= DisplayChars.Count)
				return false;
			DisplayCharBase dc = DisplayChars[pos];
			if (dc == null)
				return false;
			if (!dc.IsEditable)
				return false;
			if (!dc.MatchChar(c))
				return false;
			dc.Char = c;
			return true;
		}

		/// <summary>
		/// Insertion needs c to match at pos, the last display char to be empty so that shifting
		/// right by one drops nothing, and CanShiftRight to confirm that every moved char still
		/// fits its new position.
		/// </summary>
		internal virtual bool CanInsertCharAt(int pos, char c)
		{
			if (pos < 0 || pos >= DisplayChars.Count)
				return false;
			DisplayCharBase dc = DisplayChars[pos];
			if (dc == null)
				return false;

			if (!dc.IsEditable)
				return false;

			if (!dc.MatchChar(c))
				return false;

			if (!LastDisplayChar.IsEmpty)
				return false;

			if (!CanShiftRight(pos, 1))
				return false;

			return true;
		}

		internal virtual bool InsertCharAt(int pos, char c)
		{
			if (CanInsertCharAt(pos, c))
			{
				// Shifting right from pos leaves pos empty, because its source lies before from,
				// and c is then written there.
				this.Shift(pos, 1, false);
				DisplayCharBase dc = SafeDisplayCharAt(pos);
				dc.Char = c;
				return true;
			}


			return false;
		}

		/// <summary>
		/// Swaps reversed bounds and clamps the end to the last index. startIndex is not clamped,
		/// so it must already be in range. Only editable positions are cleared.
		/// </summary>
		internal virtual void EraseChars(int startIndex, int endIndex)
		{
			int exchangeIndex;
			if (startIndex > endIndex)
			{
				exchangeIndex = startIndex;
				startIndex = endIndex;
				endIndex = exchangeIndex;
			}
			if (endIndex >= DisplayChars.Count)
				endIndex = DisplayChars.Count - 1;
			for (int i = startIndex; i <= endIndex; ++i)
			{
				DisplayCharBase dc = DisplayChars[i];
				if (dc.IsEditable)
					dc.Char = default(char);

			}
		}

		internal void EraseAllChars()
		{
			EraseChars(0, DisplayChars.Count - 1);
		}

		/// <summary>
		/// Scans forward for the first editable position holding a char and returns null when every
		/// editable position is empty. IsEmpty is built on this search.
		/// </summary>
		internal DisplayCharBase FirstFilledChar
		{
			get 
			{
				for (int n = 0; n < DisplayChars.Count; ++n)
				{
					DisplayCharBase dc = DisplayChars[n];
					if (dc.IsEditable && dc.Char != '\0')
						return dc;
				}
				return null;
			}
		}

        internal bool IsEmpty
        {
            get
            {
                return FirstFilledChar == null;
            }
        }

		/// <summary>
		/// Backward counterpart of FirstFilledChar, with the same rules for literal positions and
		/// the null result.
		/// </summary>
		internal DisplayCharBase LastFilledChar
		{
			get 
			{
				for (int n = DisplayChars.Count - 1; n >= 0; --n)
				{
					DisplayCharBase dc = DisplayChars[n];
					if (dc.IsEditable && dc.Char != '\0')
						return dc;
				}
				return null;
			}
		}

		/// <summary>
		/// The parameterless form always passes true for contentModificationsAllowed.
		/// </summary>
		public bool ValidateSection()
		{
			return ValidateSection(true);
		}

		internal virtual bool SupportsSpinning
		{
			get { return false; }
		}

		//Override for relative behavior
		internal virtual bool CanSpin(bool up)
		{
			// The defaults report that spinning is not supported. Sections that spin override
			// these members.
			return false;
		}

		//Override for relative behavior
		internal virtual bool Spin(bool up, bool setLimit)
		{
			return false;
		}
    }
}
