using System;
using System.Globalization;
using System.Text;
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// CELL(info_type, [reference]): information about the formatting, location or contents of a cell (the upper
	/// left cell of a range; without a reference, the cell of the formula). The info types are address, col,
	/// color, contents, filename, format, parentheses, prefix, protect, row, type and width; another text gives
	/// #VALUE!.
	/// </summary>
	internal class UltraCalcFunctionCell : BuiltInFunctionBase
	{
		#region Evaluate

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue referenceArgument = argumentCount == 2 ? numberStack.Pop() : null;
			ExcelCalcValue infoTypeArgument = numberStack.Pop();

			if (infoTypeArgument.IsError)
				return new ExcelCalcValue(infoTypeArgument.ToErrorValue());

			RefBase cell;
			if (referenceArgument != null)
			{
				ExcelCalcValue error = UltraCalcFunctionIsFormula.GetFirstCell(referenceArgument, out cell);
				if (error != null)
					return error;
			}
			else
			{
				cell = ExcelCalcEngine.GetResolvedReference(numberStack.FormulaOwner) as RefBase;
				if (cell == null || cell.Worksheet == null)
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Reference));
			}

			Worksheet worksheet = cell.Worksheet;
			WorksheetRow row = cell.Row;
			short columnIndex = cell.ColumnIndex;

			switch (infoTypeArgument.ToString().ToLowerInvariant())
			{
				case "address":
					{
						string address = CellAddress.GetCellReferenceString(row.Index, columnIndex, worksheet.CurrentFormat,
							false, false, -1, -1, false, worksheet.CellReferenceMode);

						// A cell on another sheet than the formula's is given with its sheet name.
						Sheet formulaSheet = UltraCalcFunctionSheet.GetSheet(numberStack.FormulaOwner);
						if (formulaSheet != null && formulaSheet != worksheet)
							address = Utilities.CreateReferenceString(null, worksheet.Name) + address;

						return new ExcelCalcValue(address);
					}

				case "col":
					return new ExcelCalcValue((double)(columnIndex + 1));

				case "row":
					return new ExcelCalcValue((double)(row.Index + 1));

				case "color":
					return new ExcelCalcValue(UltraCalcFunctionCell.HasNegativeColor(UltraCalcFunctionCell.GetFormatString(worksheet, row, columnIndex)) ? 1d : 0d);

				case "parentheses":
					return new ExcelCalcValue(UltraCalcFunctionCell.HasPositiveParentheses(UltraCalcFunctionCell.GetFormatString(worksheet, row, columnIndex)) ? 1d : 0d);

				case "format":
					return new ExcelCalcValue(UltraCalcFunctionCell.GetFormatCode(UltraCalcFunctionCell.GetFormatString(worksheet, row, columnIndex)));

				case "contents":
					return cell.Value;

				case "type":
					{
						ExcelCalcValue value = cell.Value;
						if (value.IsNull)
							return new ExcelCalcValue("b");

						if (value.IsString)
							return new ExcelCalcValue("l");

						return new ExcelCalcValue("v");
					}

				case "prefix":
					{
						// The label prefix only applies to a cell holding text.
						if (cell.Value.IsString == false)
							return new ExcelCalcValue(string.Empty);

						switch (worksheet.GetCellFormatElementReadOnly(row, columnIndex).AlignmentResolved)
						{
							case HorizontalCellAlignment.Left:
								return new ExcelCalcValue("'");

							case HorizontalCellAlignment.Right:
								return new ExcelCalcValue("\"");

							case HorizontalCellAlignment.Center:
								return new ExcelCalcValue("^");

							case HorizontalCellAlignment.Fill:
								return new ExcelCalcValue("\\");

							default:
								return new ExcelCalcValue(string.Empty);
						}
					}

				case "protect":
					return new ExcelCalcValue(worksheet.GetCellFormatElementReadOnly(row, columnIndex).LockedResolved == ExcelDefaultableBoolean.False ? 0d : 1d);

				case "width":
					{
						// In characters of the default font, rounded to a whole number (8.43 gives 8).
						double pixels = worksheet.GetColumnWidthInPixels(columnIndex);
						double characters = worksheet.ConvertPixelsToCharactersPaddingExcluded(pixels);
						return new ExcelCalcValue(Math.Round(characters, MidpointRounding.AwayFromZero));
					}

				case "filename":
					// The workbook does not keep the path of the file it was loaded from or saved to, so it counts
					// as not saved yet, for which the result is empty text.
					return new ExcelCalcValue(string.Empty);

				default:
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
			}
		}

		#endregion //Evaluate

		#region GetFormatString

		private static string GetFormatString(Worksheet worksheet, WorksheetRow row, short columnIndex)
		{
			return worksheet.GetCellFormatElementReadOnly(row, columnIndex).FormatStringResolved;
		}

		#endregion //GetFormatString

		#region GetFormatCode

		/// <summary>
		/// The text code CELL("format") gives for a number format: G for General and fractions, F, a comma, C, P or
		/// S followed by the number of decimals for fixed, thousands separated, currency, percent and scientific
		/// formats, D1 to D9 for the date and time formats; "-" is added when negative numbers are shown in color,
		/// "()" when positive numbers are shown in parentheses.
		/// </summary>
		internal static string GetFormatCode(string formatString)
		{
			string[] sections = UltraCalcFunctionCell.SplitSections(formatString);
			string code = UltraCalcFunctionCell.GetSectionCode(sections.Length > 0 ? sections[0] : string.Empty);

			if (sections.Length > 1 && UltraCalcFunctionCell.HasColor(sections[1]))
				code += "-";

			if (UltraCalcFunctionCell.HasPositiveParentheses(formatString))
				code += "()";

			return code;
		}

		private static string GetSectionCode(string section)
		{
			bool isGeneral = false;
			bool hasCurrency = false;
			bool hasPercent = false;
			bool hasScientific = false;
			bool hasThousands = false;
			bool hasFraction = false;
			bool hasDigitPlaceholder = false;
			bool afterDecimalPoint = false;
			int decimals = 0;

			bool hasYear = false;
			bool hasDay = false;
			bool hasMonthNumber = false;
			bool hasMonthName = false;
			bool hasHour = false;
			bool hasSecond = false;
			bool hasAmPm = false;
			char lastDateTimePart = '\0';
			bool pendingMinuteCheck = false;
			int pendingMonthLength = 0;

			for (int i = 0; i < section.Length; i++)
			{
				char c = section[i];
				char lower = char.ToLowerInvariant(c);

				switch (c)
				{
					case '"':
						{
							int end = section.IndexOf('"', i + 1);
							if (end < 0)
								end = section.Length;

							i = end;
							continue;
						}

					case '\\':
					case '_':
					case '*':
						// The next character is shown, padded or repeated as it is.
						i++;
						continue;

					case '[':
						{
							int end = section.IndexOf(']', i + 1);
							if (end < 0)
								end = section.Length;

							string content = section.Substring(i + 1, Math.Max(0, end - i - 1));
							if (content.StartsWith("$", StringComparison.Ordinal))
							{
								// [$€-407] names a currency symbol; [$-409] only a locale.
								if (content.Length > 1 && content[1] != '-')
									hasCurrency = true;
							}
							else if (content.Length > 0)
							{
								// Elapsed time: [h], [mm], [ss].
								char first = char.ToLowerInvariant(content[0]);
								if (first == 'h')
									hasHour = true;
								else if (first == 's')
									hasSecond = true;
							}

							i = end;
							continue;
						}
				}

				if (string.Compare(section, i, "General", 0, 7, StringComparison.OrdinalIgnoreCase) == 0)
				{
					isGeneral = true;
					i += 6;
					continue;
				}

				if (string.Compare(section, i, "AM/PM", 0, 5, StringComparison.OrdinalIgnoreCase) == 0)
				{
					hasAmPm = true;
					i += 4;
					continue;
				}

				if (string.Compare(section, i, "A/P", 0, 3, StringComparison.OrdinalIgnoreCase) == 0)
				{
					hasAmPm = true;
					i += 2;
					continue;
				}

				if (lower == 'y' || lower == 'd' || lower == 'm' || lower == 'h' || lower == 's')
				{
					int length = 1;
					while (i + length < section.Length && char.ToLowerInvariant(section[i + length]) == lower)
						length++;

					i += length - 1;

					if (pendingMinuteCheck)
					{
						// An m group followed by seconds stands for minutes.
						if (lower != 's')
							UltraCalcFunctionCell.SetMonth(pendingMonthLength, ref hasMonthNumber, ref hasMonthName);

						pendingMinuteCheck = false;
					}

					switch (lower)
					{
						case 'y':
							hasYear = true;
							break;

						case 'd':
							hasDay = true;
							break;

						case 'h':
							hasHour = true;
							break;

						case 's':
							hasSecond = true;
							break;

						case 'm':
							// After hours it is minutes; before seconds it is minutes too (decided at the next group).
							if (lastDateTimePart != 'h')
							{
								pendingMinuteCheck = true;
								pendingMonthLength = length;
							}
							break;
					}

					lastDateTimePart = lower;
					continue;
				}

				switch (c)
				{
					case '$':
					case '\u20AC':
					case '\u00A3':
					case '\u00A5':
						hasCurrency = true;
						break;

					case '%':
						hasPercent = true;
						break;

					case 'E':
					case 'e':
						if (i + 1 < section.Length && (section[i + 1] == '+' || section[i + 1] == '-'))
						{
							hasScientific = true;
							i++;
						}
						break;

					case '/':
						if (hasDigitPlaceholder || section.IndexOf('?') >= 0)
							hasFraction = true;
						break;

					case '.':
						afterDecimalPoint = true;
						break;

					case ',':
						if (hasDigitPlaceholder && afterDecimalPoint == false)
							hasThousands = true;
						break;

					case '0':
					case '#':
					case '?':
						hasDigitPlaceholder = true;
						if (afterDecimalPoint && hasScientific == false)
							decimals++;
						break;
				}
			}

			if (pendingMinuteCheck)
				UltraCalcFunctionCell.SetMonth(pendingMonthLength, ref hasMonthNumber, ref hasMonthName);

			bool hasMonth = hasMonthNumber || hasMonthName;
			if (hasYear || hasDay || hasMonth)
			{
				if (hasMonthName)
				{
					if (hasDay && hasYear)
						return "D1";	// d-mmm-yy

					if (hasDay)
						return "D2";	// d-mmm

					return "D3";		// mmm-yy
				}

				if (hasYear)
					return "D4";		// m/d/yy, m/d/yy h:mm

				return "D5";			// mm/dd
			}

			if (hasHour || hasSecond)
			{
				if (hasAmPm)
					return hasSecond ? "D6" : "D7";	// h:mm:ss AM/PM, h:mm AM/PM

				return hasSecond ? "D8" : "D9";		// h:mm:ss, h:mm
			}

			if (isGeneral || hasFraction || hasDigitPlaceholder == false)
				return "G";

			string decimalsText = decimals.ToString(CultureInfo.InvariantCulture);

			if (hasScientific)
			{
				// The decimals of the mantissa: 0.00E+00 gives S2.
				int point = section.IndexOf('.');
				int exponent = section.IndexOfAny(new char[] { 'E', 'e' });
				int mantissaDecimals = 0;
				if (point >= 0 && exponent > point)
				{
					for (int i = point + 1; i < exponent; i++)
					{
						if (section[i] == '0' || section[i] == '#' || section[i] == '?')
							mantissaDecimals++;
					}
				}

				return "S" + mantissaDecimals.ToString(CultureInfo.InvariantCulture);
			}

			if (hasPercent)
				return "P" + decimalsText;

			if (hasCurrency)
				return "C" + decimalsText;

			if (hasThousands)
				return "," + decimalsText;

			return "F" + decimalsText;
		}

		private static void SetMonth(int length, ref bool hasMonthNumber, ref bool hasMonthName)
		{
			// mmm and longer is the name of the month, m and mm its number.
			if (length >= 3)
				hasMonthName = true;
			else
				hasMonthNumber = true;
		}

		#endregion //GetFormatCode

		#region HasNegativeColor

		// Whether negative numbers are shown in a color: the section for them (the second) names one.
		internal static bool HasNegativeColor(string formatString)
		{
			string[] sections = UltraCalcFunctionCell.SplitSections(formatString);
			return sections.Length > 1 && UltraCalcFunctionCell.HasColor(sections[1]);
		}

		#endregion //HasNegativeColor

		#region HasPositiveParentheses

		// Whether positive numbers (or all) are shown in parentheses: the first section has one outside quotes.
		internal static bool HasPositiveParentheses(string formatString)
		{
			string[] sections = UltraCalcFunctionCell.SplitSections(formatString);
			if (sections.Length == 0)
				return false;

			string section = sections[0];
			for (int i = 0; i < section.Length; i++)
			{
				char c = section[i];
				if (c == '"')
				{
					int end = section.IndexOf('"', i + 1);
					i = end < 0 ? section.Length : end;
				}
				else if (c == '\\' || c == '_' || c == '*')
				{
					i++;
				}
				else if (c == '(')
				{
					return true;
				}
			}

			return false;
		}

		#endregion //HasPositiveParentheses

		#region HasColor

		private static readonly string[] ColorNames = { "black", "blue", "cyan", "green", "magenta", "red", "white", "yellow" };

		// Whether the section names a color in brackets: [Red] or [Color10].
		private static bool HasColor(string section)
		{
			int start = 0;
			while ((start = section.IndexOf('[', start)) >= 0)
			{
				int end = section.IndexOf(']', start + 1);
				if (end < 0)
					return false;

				string content = section.Substring(start + 1, end - start - 1).ToLowerInvariant();
				if (content.StartsWith("color", StringComparison.Ordinal) || Array.IndexOf(ColorNames, content) >= 0)
					return true;

				start = end + 1;
			}

			return false;
		}

		#endregion //HasColor

		#region SplitSections

		// The sections of a number format, split at the semicolons outside quotes and brackets.
		private static string[] SplitSections(string formatString)
		{
			if (string.IsNullOrEmpty(formatString))
				return new string[] { string.Empty };

			System.Collections.Generic.List<string> sections = new System.Collections.Generic.List<string>();
			StringBuilder current = new StringBuilder();
			bool inQuotes = false;
			bool inBrackets = false;
			for (int i = 0; i < formatString.Length; i++)
			{
				char c = formatString[i];
				if (c == '"' && inBrackets == false)
					inQuotes = !inQuotes;
				else if (c == '[' && inQuotes == false)
					inBrackets = true;
				else if (c == ']' && inQuotes == false)
					inBrackets = false;
				else if (c == '\\' && inQuotes == false && i + 1 < formatString.Length)
				{
					current.Append(c);
					c = formatString[++i];
				}
				else if (c == ';' && inQuotes == false && inBrackets == false)
				{
					sections.Add(current.ToString());
					current.Length = 0;
					continue;
				}

				current.Append(c);
			}

			sections.Add(current.ToString());
			return sections.ToArray();
		}

		#endregion //SplitSections

		#region WillParameterBeDereferenced

		// The cell of the reference is looked at (its place, format and formula), so it is passed on as it is.
		internal override bool WillParameterBeDereferenced(int parameterIndex)
		{
			return parameterIndex == 0;
		}

		#endregion //WillParameterBeDereferenced

		#region Name

		public override string Name { get { return "cell"; } }

		#endregion //Name

		#region MinArgs

		public override int MinArgs { get { return 1; } }

		#endregion //MinArgs

		#region MaxArgs

		public override int MaxArgs { get { return 2; } }

		#endregion //MaxArgs
	}
}
