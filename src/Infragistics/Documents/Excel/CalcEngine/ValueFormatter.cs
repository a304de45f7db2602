using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// Formats values with an Excel number format code (ECMA-376 Part 1 §18.8.31 numFmt), as the TEXT and
	/// DOLLAR functions, the cell text and the chart axis labels show them. A code has up to four sections
	/// separated by ';': positive;negative;zero;text, or sections chosen by conditions such as [&gt;=100]. A
	/// section holds literals (quoted, after '\', '_' for a space, '*' for a fill that is left out), the digit
	/// placeholders '0' '#' '?', ',' for thousands (or, after the last digit, for scaling by 1000), '.', '%',
	/// 'E+'/'E-' for an exponent, '/' for a fraction ('# ?/?', '?/8'), '@' for the text, colors ([Red],
	/// [Color10]) and currencies ([$€-407]), or date and time codes (d dd ddd dddd, m mm mmm mmmm mmmmm,
	/// yy yyyy, h hh, m mm after an hour or before a second, s ss with '.0' to '.000', AM/PM, A/P, and the
	/// elapsed [h] [m] [s]); 'General' shows the number in Excel's General format. Numbers are counted in the
	/// date system of the workbook; the culture gives the separators and the month and day names.
	/// </summary>
	internal class ValueFormatter
	{
		#region Nested Types

		/// <summary>
		/// What a section of the format shows a value as.
		/// </summary>
		internal enum SectionType
		{
			Number,
			Date,
			Text,
		}

		private enum TokenKind
		{
			Literal,
			Digit,
			DecimalPoint,
			Comma,
			Percent,
			Exponent,
			Slash,
			TextValue,
			General,
			Year2,
			Year4,
			Month,
			Month2,
			MonthAbbreviated,
			MonthName,
			MonthLetter,
			Day,
			Day2,
			DayAbbreviated,
			DayName,
			Hour,
			Hour2,
			Minute,
			Minute2,
			Second,
			Second2,
			SubSecond,
			ElapsedHours,
			ElapsedMinutes,
			ElapsedSeconds,
			AmPm,
		}

		// Where a digit placeholder of a number section stands.
		private enum DigitRole
		{
			Integer,
			Decimal,
			Exponent,
			Numerator,
			Denominator,
		}

		private class FormatToken
		{
			public TokenKind Kind;

			// The literal text, or the code as written (shown as is where the code has no meaning).
			public string Text;

			// The PM text of AM/PM and A/P.
			public string Text2;

			// The width of an elapsed time or the digits of a fraction of a second.
			public int Count;

			public DigitRole Role;

			// The position of a digit placeholder from the left among those of its role.
			public int Index;

			public FormatToken(TokenKind kind, string text)
			{
				this.Kind = kind;
				this.Text = text;
			}

			public char Placeholder { get { return this.Text[0]; } }
		}

		private class Section
		{
			public List<FormatToken> Tokens = new List<FormatToken>();

			public SectionType Type = SectionType.Number;

			public string ConditionOperator;

			public double ConditionValue;

			public bool HasAmPm;

			public int SubSecondDigits;

			// Number sections: the digit placeholders of each part, the % signs, the commas that scale by
			// 1000, whether ',' groups thousands, and the parts there are.
			public int IntegerDigits;

			public int DecimalDigits;

			public int ExponentDigits;

			public int NumeratorDigits;

			public int DenominatorDigits;

			public int PercentCount;

			public int ScalingCount;

			public bool UseThousands;

			public bool HasExponent;

			public bool HasFraction;

			public bool HasWholePart;

			public int FixedDenominator;

			// An exponent whose integer digits are not all '0' is a multiple of their count (engineering).
			public bool IsEngineering;

			public bool HasCondition { get { return this.ConditionOperator != null; } }

			public bool Matches(double value)
			{
				switch (this.ConditionOperator)
				{
					case "<": return value < this.ConditionValue;
					case "<=": return value <= this.ConditionValue;
					case ">": return value > this.ConditionValue;
					case ">=": return value >= this.ConditionValue;
					case "=": return value == this.ConditionValue;
					case "<>": return value != this.ConditionValue;
					default: return true;
				}
			}
		}

		#endregion //Nested Types

		#region Constants

		// The last serial numbers of the two date systems: 9999-12-31.
		private const int MaxDate1900 = 2958465;
		private const int MaxDate1904 = 2957003;

		// The width of a number in the General format: 11 characters without the sign.
		private const int GeneralWidth = 11;

		private static readonly string[] ColorNames = { "black", "blue", "cyan", "green", "magenta", "red", "white", "yellow" };

		#endregion //Constants

		#region Member Variables

		private readonly CultureInfo culture;
		private readonly DateSystem dateSystem;
		private readonly string formatString;
		private readonly List<Section> numberSections = new List<Section>();
		private Section textSection;
		private bool hasConditions;
		private bool isValid;

		#endregion //Member Variables

		#region Constructor

		/// <summary>
		/// Reads the format code. The workbook gives the date system (1900 without a workbook); a null culture
		/// means the current culture.
		/// </summary>
		public ValueFormatter(Workbook workbook, string formatString, CultureInfo culture)
		{
			this.culture = culture ?? CultureInfo.CurrentCulture;
			this.dateSystem = workbook != null ? workbook.DateSystem : DateSystem.From1900;
			this.formatString = formatString ?? string.Empty;
			this.isValid = this.Parse();
		}

		#endregion //Constructor

		#region Properties

		/// <summary>
		/// Whether the format code could be read.
		/// </summary>
		public bool IsValid
		{
			get { return this.isValid; }
		}

		#endregion //Properties

		#region Methods

		#region GetSectionType

		/// <summary>
		/// What the section the number falls in shows it as: a number (also when no section takes it or the
		/// format has only a text section, which shows numbers in the General format) or a date.
		/// </summary>
		public SectionType GetSectionType(double value)
		{
			bool omitSign;
			Section section = this.GetNumberSection(value, out omitSign);
			return section != null ? section.Type : SectionType.Number;
		}

		#endregion //GetSectionType

		#region TryFormatValue

		/// <summary>
		/// Formats a value: the text when it is not null (through the text section; without one the text is
		/// shown as it is), else the number. Returns false when the format is not valid or cannot show the
		/// number: no section takes it, or a date section gets a number outside the dates of the workbook.
		/// </summary>
		public bool TryFormatValue(double value, string text, out string formattedText)
		{
			formattedText = null;

			if (this.isValid == false)
				return false;

			if (text != null)
			{
				formattedText = this.textSection != null ? this.FormatText(this.textSection, text) : text;
				return true;
			}

			if (double.IsNaN(value) || double.IsInfinity(value))
				return false;

			if (this.numberSections.Count == 0)
			{
				formattedText = this.FormatGeneral(value);
				return true;
			}

			bool omitSign;
			Section section = this.GetNumberSection(value, out omitSign);
			if (section == null)
				return false;

			if (section.Type == SectionType.Date)
				return this.TryFormatDate(section, value, out formattedText);

			formattedText = this.FormatNumber(section, value, omitSign);
			return true;
		}

		#endregion //TryFormatValue

		#region GetNumberSection

		// Without conditions: one section takes all numbers; two take the positive and zero, then the negative;
		// three the positive, negative and zero. The negative section shows no minus sign of its own. With
		// conditions the sections are tried in order; one without a condition takes what is left.
		private Section GetNumberSection(double value, out bool omitSign)
		{
			omitSign = false;

			int count = this.numberSections.Count;
			if (count == 0)
				return null;

			if (this.hasConditions)
			{
				foreach (Section section in this.numberSections)
				{
					if (section.Matches(value))
						return section;
				}

				return null;
			}

			if (value < 0 && count >= 2)
			{
				omitSign = true;
				return this.numberSections[1];
			}

			if (value == 0 && count >= 3)
				return this.numberSections[2];

			return this.numberSections[0];
		}

		#endregion //GetNumberSection

		#region Parse

		private bool Parse()
		{
			List<string> sectionTexts = new List<string>();
			StringBuilder current = new StringBuilder();
			string format = this.formatString;

			for (int i = 0; i < format.Length; i++)
			{
				char c = format[i];

				if (c == ';')
				{
					sectionTexts.Add(current.ToString());
					current.Length = 0;
					continue;
				}

				current.Append(c);

				if (c == '"')
				{
					int end = format.IndexOf('"', i + 1);
					if (end < 0)
						return false;

					current.Append(format, i + 1, end - i);
					i = end;
				}
				else if (c == '[')
				{
					int end = format.IndexOf(']', i + 1);
					if (end < 0)
						return false;

					current.Append(format, i + 1, end - i);
					i = end;
				}
				else if (c == '\\' || c == '_' || c == '*')
				{
					if (i + 1 >= format.Length)
						return false;

					current.Append(format[++i]);
				}
			}

			sectionTexts.Add(current.ToString());

			if (sectionTexts.Count > 4)
				return false;

			for (int i = 0; i < sectionTexts.Count; i++)
			{
				Section section = this.ParseSection(sectionTexts[i]);
				if (section == null)
					return false;

				// The fourth section, or one with '@', is the text section.
				if (i == 3 || section.Type == SectionType.Text)
				{
					if (this.textSection == null)
						this.textSection = section;

					continue;
				}

				if (section.HasCondition)
					this.hasConditions = true;

				this.numberSections.Add(section);
			}

			return true;
		}

		#endregion //Parse

		#region ParseSection

		private Section ParseSection(string text)
		{
			Section section = new Section();
			List<FormatToken> tokens = section.Tokens;
			bool hasDateCodes = false;

			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				char lower = char.ToLowerInvariant(c);

				switch (lower)
				{
					case '"':
						{
							int end = text.IndexOf('"', i + 1);
							tokens.Add(new FormatToken(TokenKind.Literal, text.Substring(i + 1, end - i - 1)));
							i = end;
						}
						break;

					case '\\':
						tokens.Add(new FormatToken(TokenKind.Literal, text.Substring(++i, 1)));
						break;

					case '_':
						// The width of the next character: a space.
						i++;
						tokens.Add(new FormatToken(TokenKind.Literal, " "));
						break;

					case '*':
						// A fill to the width of the cell: nothing in a text without a width.
						i++;
						break;

					case '[':
						{
							int end = text.IndexOf(']', i + 1);
							if (this.ParseBracket(section, text.Substring(i + 1, end - i - 1)) == false)
								return null;

							if (tokens.Count > 0 && tokens[tokens.Count - 1].Kind >= TokenKind.ElapsedHours)
								hasDateCodes = true;

							i = end;
						}
						break;

					case '0':
					case '#':
					case '?':
						tokens.Add(new FormatToken(TokenKind.Digit, c.ToString()));
						break;

					case '.':
						tokens.Add(new FormatToken(TokenKind.DecimalPoint, "."));
						break;

					case ',':
						tokens.Add(new FormatToken(TokenKind.Comma, ","));
						break;

					case '%':
						tokens.Add(new FormatToken(TokenKind.Percent, "%"));
						break;

					case '/':
						tokens.Add(new FormatToken(TokenKind.Slash, "/"));
						break;

					case '@':
						tokens.Add(new FormatToken(TokenKind.TextValue, "@"));
						break;

					case 'e':
						if (i + 1 < text.Length && (text[i + 1] == '+' || text[i + 1] == '-'))
						{
							tokens.Add(new FormatToken(TokenKind.Exponent, text.Substring(i, 2)));
							i++;
						}
						else
						{
							tokens.Add(new FormatToken(TokenKind.Literal, c.ToString()));
						}
						break;

					case 'g':
						if (string.Compare(text, i, "General", 0, 7, StringComparison.OrdinalIgnoreCase) == 0)
						{
							tokens.Add(new FormatToken(TokenKind.General, text.Substring(i, 7)));
							i += 6;
						}
						else
						{
							tokens.Add(new FormatToken(TokenKind.Literal, c.ToString()));
						}
						break;

					case 'a':
						if (string.Compare(text, i, "AM/PM", 0, 5, StringComparison.OrdinalIgnoreCase) == 0)
						{
							FormatToken token = new FormatToken(TokenKind.AmPm, text.Substring(i, 2));
							token.Text2 = text.Substring(i + 3, 2);
							tokens.Add(token);
							section.HasAmPm = true;
							hasDateCodes = true;
							i += 4;
						}
						else if (string.Compare(text, i, "A/P", 0, 3, StringComparison.OrdinalIgnoreCase) == 0)
						{
							FormatToken token = new FormatToken(TokenKind.AmPm, text.Substring(i, 1));
							token.Text2 = text.Substring(i + 2, 1);
							tokens.Add(token);
							section.HasAmPm = true;
							hasDateCodes = true;
							i += 2;
						}
						else
						{
							tokens.Add(new FormatToken(TokenKind.Literal, c.ToString()));
						}
						break;

					case 'y':
					case 'm':
					case 'd':
					case 'h':
					case 's':
						{
							int length = 1;
							while (i + length < text.Length && char.ToLowerInvariant(text[i + length]) == lower)
								length++;

							tokens.Add(new FormatToken(ValueFormatter.GetDateTokenKind(lower, length), text.Substring(i, length)));
							hasDateCodes = true;
							i += length - 1;
						}
						break;

					default:
						tokens.Add(new FormatToken(TokenKind.Literal, c.ToString()));
						break;
				}
			}

			if (hasDateCodes)
			{
				section.Type = SectionType.Date;
				this.ResolveDateTokens(section);
			}
			else
			{
				foreach (FormatToken token in tokens)
				{
					if (token.Kind == TokenKind.TextValue)
						section.Type = SectionType.Text;
				}

				if (section.Type == SectionType.Number)
					this.ResolveNumberTokens(section);
			}

			return section;
		}

		#endregion //ParseSection

		#region ParseBracket

		// A condition, an elapsed time, a color or a currency and locale.
		private bool ParseBracket(Section section, string content)
		{
			if (content.Length == 0)
				return false;

			char first = content[0];

			if (first == '<' || first == '>' || first == '=')
			{
				int length = 1;
				if (content.Length > 1 && (content[1] == '=' || (first == '<' && content[1] == '>')))
					length = 2;

				double value;
				if (double.TryParse(content.Substring(length), NumberStyles.Float, CultureInfo.InvariantCulture, out value) == false)
					return false;

				section.ConditionOperator = content.Substring(0, length);
				section.ConditionValue = value;
				return true;
			}

			if (first == '$')
			{
				// [$€-407]: the currency symbol before the '-' is shown, the locale id after it is not.
				int dash = content.IndexOf('-', 1);
				string symbol = dash < 0 ? content.Substring(1) : content.Substring(1, dash - 1);
				if (symbol.Length > 0)
					section.Tokens.Add(new FormatToken(TokenKind.Literal, symbol));

				return true;
			}

			char lower = char.ToLowerInvariant(first);
			if (lower == 'h' || lower == 'm' || lower == 's')
			{
				foreach (char c in content)
				{
					if (char.ToLowerInvariant(c) != lower)
						return false;
				}

				TokenKind kind = lower == 'h' ? TokenKind.ElapsedHours : lower == 'm' ? TokenKind.ElapsedMinutes : TokenKind.ElapsedSeconds;
				FormatToken token = new FormatToken(kind, "[" + content + "]");
				token.Count = content.Length;
				section.Tokens.Add(token);
				return true;
			}

			// The color of the section: the text does not carry it.
			string name = content.ToLowerInvariant();
			if (Array.IndexOf(ValueFormatter.ColorNames, name) >= 0)
				return true;

			int colorIndex;
			if (name.StartsWith("color", StringComparison.Ordinal) &&
				int.TryParse(name.Substring(5), NumberStyles.None, CultureInfo.InvariantCulture, out colorIndex) &&
				colorIndex >= 1 && colorIndex <= 56)
				return true;

			return false;
		}

		#endregion //ParseBracket

		#region GetDateTokenKind

		private static TokenKind GetDateTokenKind(char code, int length)
		{
			switch (code)
			{
				case 'y':
					return length <= 2 ? TokenKind.Year2 : TokenKind.Year4;

				case 'm':
					switch (length)
					{
						case 1: return TokenKind.Month;
						case 2: return TokenKind.Month2;
						case 3: return TokenKind.MonthAbbreviated;
						case 5: return TokenKind.MonthLetter;
						default: return TokenKind.MonthName;
					}

				case 'd':
					switch (length)
					{
						case 1: return TokenKind.Day;
						case 2: return TokenKind.Day2;
						case 3: return TokenKind.DayAbbreviated;
						default: return TokenKind.DayName;
					}

				case 'h':
					return length == 1 ? TokenKind.Hour : TokenKind.Hour2;

				default:
					return length == 1 ? TokenKind.Second : TokenKind.Second2;
			}
		}

		#endregion //GetDateTokenKind

		#region ResolveDateTokens

		// 'm' and 'mm' are minutes right after an hour or before a second; '.0' to '.000' after a second are
		// its fraction. Number codes in a date section are literals.
		private void ResolveDateTokens(Section section)
		{
			List<FormatToken> tokens = section.Tokens;

			for (int i = 0; i < tokens.Count; i++)
			{
				FormatToken token = tokens[i];

				if (token.Kind == TokenKind.Month || token.Kind == TokenKind.Month2)
				{
					TokenKind previous = ValueFormatter.FindDateToken(tokens, i, -1);
					TokenKind next = ValueFormatter.FindDateToken(tokens, i, 1);

					if (previous == TokenKind.Hour || previous == TokenKind.Hour2 || previous == TokenKind.ElapsedHours ||
						next == TokenKind.Second || next == TokenKind.Second2 || next == TokenKind.ElapsedSeconds)
						token.Kind = token.Kind == TokenKind.Month ? TokenKind.Minute : TokenKind.Minute2;
				}
				else if (token.Kind == TokenKind.DecimalPoint && i > 0 &&
					(tokens[i - 1].Kind == TokenKind.Second || tokens[i - 1].Kind == TokenKind.Second2 || tokens[i - 1].Kind == TokenKind.ElapsedSeconds))
				{
					int count = 0;
					while (i + 1 + count < tokens.Count && tokens[i + 1 + count].Kind == TokenKind.Digit && tokens[i + 1 + count].Placeholder == '0')
						count++;

					if (count > 0)
					{
						count = Math.Min(count, 3);
						token.Kind = TokenKind.SubSecond;
						token.Count = count;
						tokens.RemoveRange(i + 1, count);
						section.SubSecondDigits = Math.Max(section.SubSecondDigits, count);
					}
					else
					{
						token.Kind = TokenKind.Literal;
					}
				}
				else if (token.Kind < TokenKind.Year2 && token.Kind != TokenKind.Literal)
				{
					token.Kind = TokenKind.Literal;
				}
			}
		}

		// The nearest date or time code before (direction -1) or after (1) a token, or Literal when there is none.
		private static TokenKind FindDateToken(List<FormatToken> tokens, int index, int direction)
		{
			for (int i = index + direction; i >= 0 && i < tokens.Count; i += direction)
			{
				if (tokens[i].Kind >= TokenKind.Year2 && tokens[i].Kind != TokenKind.AmPm)
					return tokens[i].Kind;
			}

			return TokenKind.Literal;
		}

		#endregion //ResolveDateTokens

		#region ResolveNumberTokens

		// Gives each digit placeholder its part (integer, decimals, exponent, numerator, denominator), tells
		// the thousands commas from the scaling ones, and counts the % signs.
		private void ResolveNumberTokens(Section section)
		{
			List<FormatToken> tokens = section.Tokens;

			// A fraction: digits right before a '/', and digits or a number after it.
			int slash = -1;
			for (int i = 1; i < tokens.Count - 1; i++)
			{
				if (tokens[i].Kind == TokenKind.Slash && tokens[i - 1].Kind == TokenKind.Digit &&
					(tokens[i + 1].Kind == TokenKind.Digit || ValueFormatter.IsDigitLiteral(tokens[i + 1])))
				{
					slash = i;
					break;
				}
			}

			if (slash >= 0)
			{
				section.HasFraction = true;

				int numeratorStart = slash;
				while (numeratorStart > 0 && tokens[numeratorStart - 1].Kind == TokenKind.Digit)
					numeratorStart--;

				for (int i = numeratorStart; i < slash; i++)
				{
					tokens[i].Role = DigitRole.Numerator;
					tokens[i].Index = section.NumeratorDigits++;
				}

				int denominatorEnd = slash + 1;
				StringBuilder fixedDenominator = new StringBuilder();
				bool isFixed = false;
				while (denominatorEnd < tokens.Count && (tokens[denominatorEnd].Kind == TokenKind.Digit || ValueFormatter.IsDigitLiteral(tokens[denominatorEnd])))
				{
					FormatToken token = tokens[denominatorEnd];
					if (token.Kind == TokenKind.Literal)
						isFixed = true;

					fixedDenominator.Append(token.Kind == TokenKind.Digit && token.Placeholder != '0' ? '0' : token.Text[0]);
					token.Kind = TokenKind.Digit;
					token.Role = DigitRole.Denominator;
					token.Index = section.DenominatorDigits++;
					denominatorEnd++;
				}

				if (isFixed)
					section.FixedDenominator = int.Parse(fixedDenominator.ToString(), CultureInfo.InvariantCulture);

				// The digits before the numerator show the whole number.
				for (int i = 0; i < numeratorStart; i++)
				{
					if (tokens[i].Kind == TokenKind.Digit)
					{
						tokens[i].Role = DigitRole.Integer;
						tokens[i].Index = section.IntegerDigits++;
						section.HasWholePart = true;
					}
				}

				for (int i = denominatorEnd; i < tokens.Count; i++)
				{
					if (tokens[i].Kind == TokenKind.Digit || tokens[i].Kind == TokenKind.DecimalPoint || tokens[i].Kind == TokenKind.Exponent)
						tokens[i].Kind = TokenKind.Literal;
				}

				this.ResolveCommasAndPercent(section);
				return;
			}

			DigitRole role = DigitRole.Integer;
			for (int i = 0; i < tokens.Count; i++)
			{
				FormatToken token = tokens[i];

				switch (token.Kind)
				{
					case TokenKind.Digit:
						token.Role = role;
						if (role == DigitRole.Integer)
						{
							token.Index = section.IntegerDigits++;
							if (token.Placeholder != '0')
								section.IsEngineering = true;
						}
						else if (role == DigitRole.Decimal)
						{
							token.Index = section.DecimalDigits++;
						}
						else
						{
							token.Index = section.ExponentDigits++;
						}
						break;

					case TokenKind.DecimalPoint:
						if (role == DigitRole.Integer)
							role = DigitRole.Decimal;
						else
							token.Kind = TokenKind.Literal;
						break;

					case TokenKind.Exponent:
						if (role == DigitRole.Exponent)
						{
							token.Kind = TokenKind.Literal;
						}
						else
						{
							role = DigitRole.Exponent;
							section.HasExponent = true;
						}
						break;

					case TokenKind.Slash:
						token.Kind = TokenKind.Literal;
						break;
				}
			}

			this.ResolveCommasAndPercent(section);
		}

		// A comma between two integer digits groups thousands; one right after a digit (or after such commas)
		// scales by 1000; any other is a literal.
		private void ResolveCommasAndPercent(Section section)
		{
			List<FormatToken> tokens = section.Tokens;

			for (int i = 0; i < tokens.Count; i++)
			{
				FormatToken token = tokens[i];

				if (token.Kind == TokenKind.Percent)
				{
					section.PercentCount++;
					continue;
				}

				if (token.Kind != TokenKind.Comma)
					continue;

				int previous = i - 1;
				while (previous >= 0 && tokens[previous].Kind == TokenKind.Comma)
					previous--;

				bool afterDigit = previous >= 0 && tokens[previous].Kind == TokenKind.Digit;
				bool beforeDigit = i + 1 < tokens.Count && tokens[i + 1].Kind == TokenKind.Digit;

				if (afterDigit && beforeDigit && tokens[previous].Role == DigitRole.Integer && tokens[i + 1].Role == DigitRole.Integer)
				{
					section.UseThousands = true;
					tokens.RemoveAt(i--);
				}
				else if (afterDigit && beforeDigit == false)
				{
					section.ScalingCount++;
					tokens.RemoveAt(i--);
				}
				else
				{
					token.Kind = TokenKind.Literal;
				}
			}
		}

		private static bool IsDigitLiteral(FormatToken token)
		{
			return token.Kind == TokenKind.Literal && token.Text.Length == 1 && token.Text[0] >= '1' && token.Text[0] <= '9';
		}

		#endregion //ResolveNumberTokens

		#region FormatText

		private string FormatText(Section section, string text)
		{
			StringBuilder sb = new StringBuilder();

			foreach (FormatToken token in section.Tokens)
			{
				if (token.Kind == TokenKind.TextValue)
					sb.Append(text);
				else
					sb.Append(token.Text);
			}

			return sb.ToString();
		}

		#endregion //FormatText

		#region FormatNumber

		private string FormatNumber(Section section, double value, bool omitSign)
		{
			// An empty section hides the number.
			if (section.Tokens.Count == 0)
				return string.Empty;

			NumberFormatInfo numberFormat = this.culture.NumberFormat;
			StringBuilder sb = new StringBuilder();

			if (value < 0 && omitSign == false)
				sb.Append(numberFormat.NegativeSign);

			double absolute = Math.Abs(value);

			if (section.HasExponent)
				this.AppendExponentNumber(sb, section, absolute);
			else if (section.HasFraction)
				this.AppendFraction(sb, section, absolute);
			else
				this.AppendFixedNumber(sb, section, absolute);

			return sb.ToString();
		}

		#endregion //FormatNumber

		#region AppendFixedNumber

		private void AppendFixedNumber(StringBuilder sb, Section section, double value)
		{
			string digits = ValueFormatter.ToFixedDigits(value, ValueFormatter.GetPowerOfTen(section), section.DecimalDigits);

			string integerDigits;
			string decimalDigits;
			ValueFormatter.SplitDigits(digits, out integerDigits, out decimalDigits);

			this.AppendTokens(sb, section, value, integerDigits, decimalDigits, null);
		}

		#endregion //AppendFixedNumber

		#region AppendExponentNumber

		private void AppendExponentNumber(StringBuilder sb, Section section, double value)
		{
			value = ValueFormatter.Scale(value, ValueFormatter.GetPowerOfTen(section));

			// Below the smallest normal double the powers of ten no longer divide it: a zero.
			if (value < 1e-300)
				value = 0;

			int integerDigits = section.IntegerDigits;
			int magnitude = value == 0 ? 0 : (int)Math.Floor(Math.Log10(value));
			if (value != 0 && value < ValueFormatter.Pow10(magnitude))
				magnitude--;

			int exponent;
			decimal mantissa;

			while (true)
			{
				exponent = value == 0 ? 0 : ValueFormatter.GetExponent(section, magnitude, integerDigits);

				double scaled = value / ValueFormatter.Pow10(exponent);
				mantissa = Math.Round((decimal)scaled, Math.Min(section.DecimalDigits, 28), MidpointRounding.AwayFromZero);

				// Rounding up to the next power of ten moves the exponent.
				if (value != 0 && mantissa >= (decimal)ValueFormatter.Pow10(magnitude - exponent + 1))
				{
					magnitude++;
					continue;
				}

				break;
			}

			string integerPart;
			string decimalPart;
			ValueFormatter.SplitDigits(mantissa.ToString("F" + section.DecimalDigits, CultureInfo.InvariantCulture), out integerPart, out decimalPart);

			this.AppendTokens(sb, section, value, integerPart, decimalPart, exponent);
		}

		// All '0' integer digits: as many digits before the point as there are placeholders. Otherwise the
		// exponent is a multiple of their count (##0.0E+0 gives 12.3E+3).
		private static int GetExponent(Section section, int magnitude, int integerDigits)
		{
			if (section.IsEngineering && integerDigits > 1)
			{
				int exponent = magnitude / integerDigits * integerDigits;
				if (magnitude < 0 && magnitude % integerDigits != 0)
					exponent -= integerDigits;

				return exponent;
			}

			return magnitude - Math.Max(integerDigits, 1) + 1;
		}

		#endregion //AppendExponentNumber

		#region AppendFraction

		private void AppendFraction(StringBuilder sb, Section section, double value)
		{
			value = ValueFormatter.Scale(value, ValueFormatter.GetPowerOfTen(section));

			double whole = 0;
			double fraction = value;
			if (section.HasWholePart)
			{
				whole = Math.Floor(value);
				fraction = value - whole;
			}

			long numerator;
			long denominator;

			if (section.FixedDenominator > 0)
			{
				denominator = section.FixedDenominator;
				numerator = (long)Math.Round(fraction * denominator, MidpointRounding.AwayFromZero);
			}
			else
			{
				ValueFormatter.GetClosestFraction(fraction, (long)ValueFormatter.Pow10(section.DenominatorDigits) - 1, out numerator, out denominator);
			}

			if (section.HasWholePart && numerator == denominator)
			{
				whole++;
				numerator = 0;
			}

			// A whole number shows no fraction: its digits become spaces ('?') or are left out.
			bool hideFraction = section.HasWholePart && numerator == 0;

			string wholeDigits = whole.ToString("F0", CultureInfo.InvariantCulture);
			if (wholeDigits == "0" && hideFraction == false)
				wholeDigits = string.Empty;

			string numeratorDigits = numerator.ToString(CultureInfo.InvariantCulture);
			string denominatorDigits = denominator.ToString(CultureInfo.InvariantCulture);

			bool inFraction = false;
			foreach (FormatToken token in section.Tokens)
			{
				if (token.Kind == TokenKind.Digit && token.Role == DigitRole.Numerator)
				{
					inFraction = true;
					if (hideFraction)
						sb.Append(token.Placeholder == '?' ? " " : string.Empty);
					else
						ValueFormatter.AppendIntegerDigit(sb, numeratorDigits, token, section.NumeratorDigits, false, null);
				}
				else if (token.Kind == TokenKind.Slash && inFraction)
				{
					sb.Append(hideFraction ? " " : "/");
				}
				else if (token.Kind == TokenKind.Digit && token.Role == DigitRole.Denominator)
				{
					if (hideFraction)
					{
						sb.Append(token.Placeholder == '?' || section.FixedDenominator > 0 ? " " : string.Empty);
					}
					else if (section.FixedDenominator > 0)
					{
						if (token.Index == 0)
							sb.Append(denominatorDigits);
					}
					else if (token.Index < denominatorDigits.Length)
					{
						// The denominator is aligned left: the last placeholder takes the digits left over.
						sb.Append(token.Index == section.DenominatorDigits - 1 ? denominatorDigits.Substring(token.Index) : denominatorDigits.Substring(token.Index, 1));
					}
					else if (token.Placeholder != '#')
					{
						sb.Append(token.Placeholder == '?' ? ' ' : '0');
					}
				}
				else if (token.Kind == TokenKind.Digit)
				{
					ValueFormatter.AppendIntegerDigit(sb, wholeDigits, token, section.IntegerDigits, section.UseThousands, this.culture.NumberFormat.NumberGroupSeparator);
				}
				else
				{
					this.AppendLiteral(sb, token, value);
				}
			}
		}

		// The fraction closest to the value whose denominator is at most maxDenominator (continued fractions).
		private static void GetClosestFraction(double value, long maxDenominator, out long numerator, out long denominator)
		{
			long previousNumerator = 0, previousDenominator = 1;
			long currentNumerator = 1, currentDenominator = 0;
			double remainder = value;

			numerator = (long)Math.Round(value, MidpointRounding.AwayFromZero);
			denominator = 1;

			for (int i = 0; i < 64; i++)
			{
				double integral = Math.Floor(remainder);
				long a = (long)integral;

				long nextNumerator = a * currentNumerator + previousNumerator;
				long nextDenominator = a * currentDenominator + previousDenominator;
				if (nextDenominator > maxDenominator)
				{
					// The best semiconvergent with a denominator that fits, if it is closer.
					long k = (maxDenominator - previousDenominator) / currentDenominator;
					long semiNumerator = k * currentNumerator + previousNumerator;
					long semiDenominator = k * currentDenominator + previousDenominator;
					if (Math.Abs(value - (double)semiNumerator / semiDenominator) < Math.Abs(value - (double)numerator / denominator))
					{
						numerator = semiNumerator;
						denominator = semiDenominator;
					}

					break;
				}

				previousNumerator = currentNumerator;
				previousDenominator = currentDenominator;
				currentNumerator = nextNumerator;
				currentDenominator = nextDenominator;
				numerator = currentNumerator;
				denominator = currentDenominator;

				double rest = remainder - integral;
				if (rest < 1e-12 || Math.Abs(value - (double)numerator / denominator) < 1e-15)
					break;

				remainder = 1 / rest;
			}
		}

		#endregion //AppendFraction

		#region AppendTokens

		// The tokens of a fixed or exponent number section with the digits of the integer part (empty for a
		// zero), of the decimals, and the exponent (null without one).
		private void AppendTokens(StringBuilder sb, Section section, double value, string integerDigits, string decimalDigits, int? exponent)
		{
			NumberFormatInfo numberFormat = this.culture.NumberFormat;
			string groupSeparator = numberFormat.NumberGroupSeparator;

			// '#' decimals show no trailing zeros.
			int lastSignificant = decimalDigits.Length - 1;
			while (lastSignificant >= 0 && decimalDigits[lastSignificant] == '0')
				lastSignificant--;

			string exponentDigits = exponent.HasValue ? Math.Abs(exponent.Value).ToString(CultureInfo.InvariantCulture) : null;

			foreach (FormatToken token in section.Tokens)
			{
				switch (token.Kind)
				{
					case TokenKind.Digit:
						if (token.Role == DigitRole.Integer)
						{
							ValueFormatter.AppendIntegerDigit(sb, integerDigits, token, section.IntegerDigits, section.UseThousands, groupSeparator);
						}
						else if (token.Role == DigitRole.Decimal)
						{
							if (token.Index <= lastSignificant)
								sb.Append(decimalDigits[token.Index]);
							else if (token.Placeholder == '0')
								sb.Append('0');
							else if (token.Placeholder == '?')
								sb.Append(' ');
						}
						else
						{
							ValueFormatter.AppendIntegerDigit(sb, exponentDigits, token, section.ExponentDigits, false, null);
						}
						break;

					case TokenKind.DecimalPoint:
						// Without integer placeholders the integer digits stand before the point.
						if (section.IntegerDigits == 0)
							ValueFormatter.AppendGrouped(sb, integerDigits, section.UseThousands, groupSeparator);

						sb.Append(numberFormat.NumberDecimalSeparator);
						break;

					case TokenKind.Exponent:
						sb.Append(token.Text[0]);
						if (exponent.Value < 0)
							sb.Append(numberFormat.NegativeSign);
						else if (token.Text[1] == '+')
							sb.Append(numberFormat.PositiveSign);
						break;

					default:
						this.AppendLiteral(sb, token, value);
						break;
				}
			}
		}

		// The digit of one integer placeholder: its place from the right, and for the leftmost placeholder all
		// the digits above it. A missing digit is '0' for '0', a space for '?' and nothing for '#'.
		private static void AppendIntegerDigit(StringBuilder sb, string digits, FormatToken token, int count, bool useThousands, string groupSeparator)
		{
			int position = count - 1 - token.Index;
			int highest = token.Index == 0 ? Math.Max(position, digits.Length - 1) : position;

			for (int place = highest; place >= position; place--)
			{
				char digit;
				if (place < digits.Length)
					digit = digits[digits.Length - 1 - place];
				else if (token.Placeholder == '0')
					digit = '0';
				else if (token.Placeholder == '?')
					digit = ' ';
				else
					continue;

				sb.Append(digit);

				if (useThousands && place > 0 && place % 3 == 0 && digit != ' ')
					sb.Append(groupSeparator);
			}
		}

		private static void AppendGrouped(StringBuilder sb, string digits, bool useThousands, string groupSeparator)
		{
			for (int i = 0; i < digits.Length; i++)
			{
				sb.Append(digits[i]);

				int place = digits.Length - 1 - i;
				if (useThousands && place > 0 && place % 3 == 0)
					sb.Append(groupSeparator);
			}
		}

		private void AppendLiteral(StringBuilder sb, FormatToken token, double value)
		{
			if (token.Kind == TokenKind.General)
				sb.Append(this.FormatGeneral(value));
			else
				sb.Append(token.Text);
		}

		#endregion //AppendTokens

		#region FormatGeneral

		// Excel's General format: up to 11 characters (without the sign); numbers of 12 or more integer digits
		// and below 1E-05 in scientific notation with up to 6 significant digits.
		private string FormatGeneral(double value)
		{
			NumberFormatInfo numberFormat = this.culture.NumberFormat;
			string sign = value < 0 ? numberFormat.NegativeSign : string.Empty;
			double absolute = Math.Abs(value);

			if (absolute == 0)
				return "0";

			if (absolute < 1e11 && absolute >= 1e-5)
			{
				int integerDigits = absolute < 1 ? 1 : (int)Math.Floor(Math.Log10(absolute)) + 1;
				int decimals = Math.Max(0, ValueFormatter.GeneralWidth - 1 - integerDigits);

				string digits = ValueFormatter.ToFixedDigits(absolute, 0, decimals);
				if (digits.IndexOf('.') >= 0)
					digits = digits.TrimEnd('0').TrimEnd('.');

				if (digits.Length <= ValueFormatter.GeneralWidth)
					return sign + digits.Replace(".", numberFormat.NumberDecimalSeparator);
			}

			string scientific = absolute.ToString("0.#####E+00", CultureInfo.InvariantCulture);
			return sign + scientific.Replace(".", numberFormat.NumberDecimalSeparator);
		}

		#endregion //FormatGeneral

		#region TryFormatDate

		private bool TryFormatDate(Section section, double value, out string formattedText)
		{
			formattedText = null;

			if (value < 0)
				return false;

			// Rounded to the shown fraction of a second, or to whole seconds.
			long unitsPerSecond = (long)ValueFormatter.Pow10(section.SubSecondDigits);
			long unitsPerDay = 86400 * unitsPerSecond;
			double totalUnits = Math.Round(value * unitsPerDay, MidpointRounding.AwayFromZero);

			int maxDate = this.dateSystem == DateSystem.From1904 ? MaxDate1904 : MaxDate1900;
			if (totalUnits >= (maxDate + 1.0) * unitsPerDay)
				return false;

			long units = (long)totalUnits;
			int serial = (int)(units / unitsPerDay);
			long unitsOfDay = units % unitsPerDay;
			long secondsOfDay = unitsOfDay / unitsPerSecond;
			long subSeconds = unitsOfDay % unitsPerSecond;

			int year, month, day, dayOfWeek;
			this.GetDate(serial, out year, out month, out day, out dayOfWeek);

			int hour = (int)(secondsOfDay / 3600);
			int minute = (int)(secondsOfDay / 60 % 60);
			int second = (int)(secondsOfDay % 60);

			DateTimeFormatInfo dateFormat = this.culture.DateTimeFormat;
			StringBuilder sb = new StringBuilder();

			foreach (FormatToken token in section.Tokens)
			{
				switch (token.Kind)
				{
					case TokenKind.Year2: sb.Append((year % 100).ToString("00", CultureInfo.InvariantCulture)); break;
					case TokenKind.Year4: sb.Append(year.ToString("0000", CultureInfo.InvariantCulture)); break;
					case TokenKind.Month: sb.Append(month.ToString(CultureInfo.InvariantCulture)); break;
					case TokenKind.Month2: sb.Append(month.ToString("00", CultureInfo.InvariantCulture)); break;
					case TokenKind.MonthAbbreviated: sb.Append(dateFormat.AbbreviatedMonthNames[month - 1]); break;
					case TokenKind.MonthName: sb.Append(dateFormat.MonthNames[month - 1]); break;
					case TokenKind.MonthLetter: sb.Append(dateFormat.MonthNames[month - 1], 0, 1); break;
					case TokenKind.Day: sb.Append(day.ToString(CultureInfo.InvariantCulture)); break;
					case TokenKind.Day2: sb.Append(day.ToString("00", CultureInfo.InvariantCulture)); break;
					case TokenKind.DayAbbreviated: sb.Append(dateFormat.AbbreviatedDayNames[dayOfWeek]); break;
					case TokenKind.DayName: sb.Append(dateFormat.DayNames[dayOfWeek]); break;
					case TokenKind.Minute: sb.Append(minute.ToString(CultureInfo.InvariantCulture)); break;
					case TokenKind.Minute2: sb.Append(minute.ToString("00", CultureInfo.InvariantCulture)); break;
					case TokenKind.Second: sb.Append(second.ToString(CultureInfo.InvariantCulture)); break;
					case TokenKind.Second2: sb.Append(second.ToString("00", CultureInfo.InvariantCulture)); break;

					case TokenKind.Hour:
					case TokenKind.Hour2:
						{
							int shownHour = hour;
							if (section.HasAmPm)
							{
								shownHour = hour % 12;
								if (shownHour == 0)
									shownHour = 12;
							}

							sb.Append(shownHour.ToString(token.Kind == TokenKind.Hour ? "0" : "00", CultureInfo.InvariantCulture));
						}
						break;

					case TokenKind.SubSecond:
						sb.Append(this.culture.NumberFormat.NumberDecimalSeparator);
						sb.Append((subSeconds / (long)ValueFormatter.Pow10(section.SubSecondDigits - token.Count)).ToString(new string('0', token.Count), CultureInfo.InvariantCulture));
						break;

					case TokenKind.ElapsedHours:
						sb.Append((units / unitsPerSecond / 3600).ToString(new string('0', token.Count), CultureInfo.InvariantCulture));
						break;

					case TokenKind.ElapsedMinutes:
						sb.Append((units / unitsPerSecond / 60).ToString(new string('0', token.Count), CultureInfo.InvariantCulture));
						break;

					case TokenKind.ElapsedSeconds:
						sb.Append((units / unitsPerSecond).ToString(new string('0', token.Count), CultureInfo.InvariantCulture));
						break;

					case TokenKind.AmPm:
						sb.Append(hour < 12 ? token.Text : token.Text2);
						break;

					default:
						sb.Append(token.Text);
						break;
				}
			}

			formattedText = sb.ToString();
			return true;
		}

		// The date of a serial day number. The 1900 system counts 1900-01-01 as day 1 and, as Excel does, has a
		// 29 February 1900 (day 60); day 0 is shown as 1900-01-00. The 1904 system counts 1904-01-01 as day 0.
		private void GetDate(int serial, out int year, out int month, out int day, out int dayOfWeek)
		{
			if (this.dateSystem == DateSystem.From1904)
			{
				ValueFormatter.SplitDate(new DateTime(1904, 1, 1).AddDays(serial), out year, out month, out day, out dayOfWeek);
				return;
			}

			if (serial == 0)
			{
				year = 1900;
				month = 1;
				day = 0;
			}
			else if (serial == 60)
			{
				year = 1900;
				month = 2;
				day = 29;
			}
			else
			{
				DateTime date = serial < 60 ? new DateTime(1899, 12, 31).AddDays(serial) : new DateTime(1899, 12, 30).AddDays(serial);
				ValueFormatter.SplitDate(date, out year, out month, out day, out dayOfWeek);
			}

			// Before March 1900 the days of the week follow the serial numbers, 1900-01-01 being a Sunday.
			dayOfWeek = (serial + 6) % 7;
		}

		private static void SplitDate(DateTime date, out int year, out int month, out int day, out int dayOfWeek)
		{
			year = date.Year;
			month = date.Month;
			day = date.Day;
			dayOfWeek = (int)date.DayOfWeek;
		}

		#endregion //TryFormatDate

		#region Number Helpers

		// The value times 10 to the power given, rounded to the decimals, as invariant digits ("1234.50"). As
		// Excel, a number counts with 15 significant digits (the conversion to decimal keeps 15).
		private static string ToFixedDigits(double value, int powerOfTen, int decimals)
		{
			if (value < 7.9e27 / ValueFormatter.Pow10(Math.Max(powerOfTen, 0)))
			{
				decimal number = (decimal)value;
				if (number != 0 || value == 0)
				{
					for (int i = 0; i < powerOfTen; i++)
						number *= 10;

					for (int i = 0; i > powerOfTen; i--)
						number /= 10;

					number = Math.Round(number, Math.Min(decimals, 28), MidpointRounding.AwayFromZero);
					return number.ToString("F" + decimals, CultureInfo.InvariantCulture);
				}
			}

			return ValueFormatter.Scale(value, powerOfTen).ToString("F" + decimals, CultureInfo.InvariantCulture);
		}

		// The % signs multiply by 100, the scaling commas divide by 1000: the net power of ten.
		private static int GetPowerOfTen(Section section)
		{
			return 2 * section.PercentCount - 3 * section.ScalingCount;
		}

		private static double Scale(double value, int powerOfTen)
		{
			return value * ValueFormatter.Pow10(powerOfTen);
		}

		private static void SplitDigits(string digits, out string integerDigits, out string decimalDigits)
		{
			int point = digits.IndexOf('.');
			integerDigits = point < 0 ? digits : digits.Substring(0, point);
			decimalDigits = point < 0 ? string.Empty : digits.Substring(point + 1);

			// A zero integer part has no digits: '#' shows nothing and '0' a zero.
			if (integerDigits == "0")
				integerDigits = string.Empty;
		}

		private static double Pow10(int power)
		{
			return Math.Pow(10, power);
		}

		#endregion //Number Helpers

		#endregion //Methods
	}
}
