/*
 * Finds where the find text first occurs by turning it into a regular expression and matching from
 * the start position onward. The result counts characters from 1 in the whole text.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// SEARCH(find_text, within_text, [start_num]): the position of the first match of the text, without regard to case and with the wildcards ? and *; no match gives #VALUE!.
	/// </summary>
	internal class UltraCalcFunctionSearch : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// The arguments come off the stack last first, so the optional start is popped only
			// when three arguments were given.
			ExcelCalcValue startValue = argumentCount == 3 ? numberStack.Pop() : null;
			ExcelCalcValue withinText = numberStack.Pop();
			ExcelCalcValue findText = numberStack.Pop();
			if (findText.IsError)
				return new ExcelCalcValue(findText.ToErrorValue());
			if (withinText.IsError)
				return new ExcelCalcValue(withinText.ToErrorValue());

			double start = 1;
			if (startValue != null)
			{
				if (startValue.IsError)
					return new ExcelCalcValue(startValue.ToErrorValue());
				if (startValue.ToDouble(out start) == false)
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
				start = Math.Truncate(start);
			}

			string within = withinText.ToString();
			// A start one past the end is allowed, so an empty find text still matches there and
			// gives the length plus 1.
			if (start < 1 || start > within.Length + 1)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			// Without regard to case; ? stands for one character, * for any run, ~ takes the next
			// character as it is.
			System.Text.StringBuilder pattern = new System.Text.StringBuilder();
			string find = findText.ToString();
			// Every character not handled by ~, ? or * goes through Regex.Escape, so a . or ( in
			// the find text matches itself.
			for (int i = 0; i < find.Length; i++)
			{
				char c = find[i];
				// A ~ at the very end has no next character and is matched as a literal ~.
				if (c == '~' && i + 1 < find.Length)
					pattern.Append(System.Text.RegularExpressions.Regex.Escape(find[++i].ToString()));
				else if (c == '?')
					pattern.Append('.');
				else if (c == '*')
					pattern.Append(".*?");
				else
					pattern.Append(System.Text.RegularExpressions.Regex.Escape(c.ToString()));
			}

			// Singleline lets ? and * match a line break as well.
			System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(pattern.ToString(),
				System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline | System.Text.RegularExpressions.RegexOptions.CultureInvariant);
			// Matching begins at the zero-based index start - 1, but match.Index still counts from
			// the beginning of the text: SEARCH("b", "abcb", 3) finds index 3 and gives 4.
			System.Text.RegularExpressions.Match match = regex.Match(within, (int)start - 1);
			if (match.Success == false)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			return new ExcelCalcValue((double)(match.Index + 1));
		}

		public override string Name => "search";

		public override int MinArgs => 2;

		public override int MaxArgs => 3;
	}
}
