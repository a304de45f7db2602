/*
 * Builds the instruction text of Word fields (HYPERLINK, INCLUDEPICTURE and SHAPE) and reads
 * switches back into field objects. Each subclass's FieldInstructions starts with the field type
 * name, adds its main argument, then its own switches, and finally the MERGEFORMAT switch when it
 * is set. The static helpers in Field do all the text writing, and they quote and escape arguments
 * only where needed. ApplyFieldSpecificSwitch and ApplyFormattingSwitch work in the other
 * direction: they take a switch letter or category with its argument and set the matching
 * property, so that FieldInstructions writes that switch again.
 */
using System.Text;

namespace Infragistics.Documents.OfficeOpenXml.Word
{
	#region [Class: Field]

	/// <summary>
	/// Base class for the fields which can be written into a word processing document.
	/// </summary>
	internal abstract class Field
	{
		#region Constants

		/// <summary>
		/// Used both to write the general formatting switch and to recognise it in
		/// ApplyFormattingSwitch; the comparison there is an exact, case-sensitive string match.
		/// </summary>
		public const string GeneralMergeFormatFormat = "MERGEFORMAT";

		#endregion Constants

		#region Constructor

		protected Field()
		{
			// With None, AppendFormattingSwitches writes nothing, so a new field has no formatting
			// switch until one is set or applied.
			this.FormattingType = FormattingType.None;
		}

		#endregion Constructor

		#region Properties

		public abstract FieldCategory Category { get; }

		public abstract string FieldInstructions { get; }

		public abstract FieldType Type { get; }

		public FormattingType FormattingType { get; set; }

		#endregion Properties

		#region ToString

		public override string ToString()
		{
			return FieldInstructions;
		}

		#endregion ToString

		#region AppendArgumentString

		/// <summary>
		/// Appends an argument, quoting and escaping it when it holds anything other than letters, digits or underscores.
		/// </summary>
		protected static void AppendArgumentString(StringBuilder value, string argument)
		{
			// A null argument adds nothing, not even the separating space; switches without an
			// argument rely on this.
			if (argument == null)
				return;

			value.Append(' ');

			// An empty argument is written as "" so that the argument position is still filled.
			if (argument.Length == 0)
			{
				value.Append("\"\"");
				return;
			}

			// Any character that is not a letter, digit or underscore forces quoting; for example,
			// Bookmark_1 is written bare, while a URL (because of ':' and '/') or a single space
			// is quoted.
			bool needsQuotes = false;
			foreach (char character in argument)
			{
				if (character != '_' && !char.IsLetterOrDigit(character))
				{
					needsQuotes = true;
					break;
				}
			}

			if (!needsQuotes)
			{
				value.Append(argument);
				return;
			}

			// Inside the quotes, double quotes and backslashes are escaped with a backslash, so
			// a\b"c becomes "a\\b\"c".
			value.Append('"');
			foreach (char character in argument)
			{
				if (character == '"')
					value.Append("\\\"");
				else if (character == '\\')
					value.Append("\\\\");
				else
					value.Append(character);
			}
			value.Append('"');
		}

		#endregion AppendArgumentString

		#region AppendFieldSpecificSwitch

		protected static void AppendFieldSpecificSwitch(StringBuilder value, string switchType, string argument = null)
		{
			// Writes a space, a backslash and the switch letter; for example, letter l with
			// argument Top gives \l Top, and a null argument leaves just \l.
			value.AppendFormat(" \\{0}", switchType);
			AppendArgumentString(value, argument);
		}

		#endregion AppendFieldSpecificSwitch

		#region AppendFormattingSwitch

		protected static void AppendFormattingSwitch(StringBuilder value, FormattingCategory switchType, string argument)
		{
			value.Append(" \\");

			// Maps the category to its switch symbol: @ for date and time, # for numeric and * for
			// general.
			switch (switchType)
			{
				case FormattingCategory.DateAndTime:
					value.Append('@');
					break;

				case FormattingCategory.Numeric:
					value.Append('#');
					break;

				case FormattingCategory.General:
					value.Append('*');
					break;

				default:
					return;
			}

			AppendArgumentString(value, argument);
		}

		#endregion AppendFormattingSwitch

		#region AppendFormattingSwitches

		protected void AppendFormattingSwitches(StringBuilder value)
		{
			// GeneralMergeFormat is the only formatting type that produces output, giving \*
			// MERGEFORMAT.
			if (this.FormattingType == FormattingType.GeneralMergeFormat)
				AppendFormattingSwitch(value, FormattingCategory.General, GeneralMergeFormatFormat);
		}

		#endregion AppendFormattingSwitches

		#region ApplyFieldSpecificSwitch

		/// <summary>
		/// The base ignores every switch; subclasses handle their own letters and pass the rest
		/// here.
		/// </summary>
		public virtual void ApplyFieldSpecificSwitch(string switchType, string argument)
		{
		}

		#endregion ApplyFieldSpecificSwitch

		#region ApplyFormattingSwitch

		public virtual void ApplyFormattingSwitch(FormattingCategory switchType, string argument)
		{
			// Only a general switch whose argument is exactly MERGEFORMAT is kept; every other
			// formatting switch is dropped and is not written again by FieldInstructions.
			if (switchType == FormattingCategory.General && argument == GeneralMergeFormatFormat)
				this.FormattingType = FormattingType.GeneralMergeFormat;
		}

		#endregion ApplyFormattingSwitch
	}

	#endregion [Class: Field]

	#region [Class: HyperlinkField]

	internal class HyperlinkField : Field
	{
		#region Constants

		/// <summary>
		/// These letters are shared by FieldInstructions and ApplyFieldSpecificSwitch, so a letter
		/// changed here changes both writing and reading.
		/// </summary>
		private const string DocLocationSwitch = "l";
		private const string AppendCoordinatesForServerSideImageMapSwitch = "m";
		private const string OpenInNewWindowSwitch = "n";
		private const string ScreenTipSwitch = "o";
		private const string TargetFrameSwitch = "t";

		#endregion Constants

		public readonly string Uri;

		#region Constructor

		public HyperlinkField(string uri)
		{
			Uri = uri;
		}

		#endregion Constructor

		#region Properties

		public bool AppendCoordinatesForServerSideImageMap { get; set; }

		public string DocLocation { get; set; }

		public bool OpenInNewWindow { get; set; }

		public string ScreenTip { get; set; }

		public string TargetFrame { get; set; }

		public override FieldCategory Category
		{
			get { return FieldCategory.LinksAndReferences; }
		}

		public override FieldType Type
		{
			get { return FieldType.HYPERLINK; }
		}

		public override string FieldInstructions
		{
			get
			{
				// Starts with the enum name of Type, so FieldType member names must match the
				// field keywords exactly.
				StringBuilder instructions = new StringBuilder(Type.ToString());

				// A null or empty Uri becomes a single space, which is written quoted as " "; for
				// example, with no Uri and OpenInNewWindow set, the result is HYPERLINK " " \n.
				AppendArgumentString(instructions, string.IsNullOrEmpty(Uri) ? " " : Uri);

				// Switches are written in a fixed order (l, m, n, o, t, then formatting); string
				// switches test only for null, so an empty string is still written as "".
				if (DocLocation != null)
					AppendFieldSpecificSwitch(instructions, DocLocationSwitch, DocLocation);

				if (AppendCoordinatesForServerSideImageMap)
					AppendFieldSpecificSwitch(instructions, AppendCoordinatesForServerSideImageMapSwitch, null);

				if (OpenInNewWindow)
					AppendFieldSpecificSwitch(instructions, OpenInNewWindowSwitch, null);

				if (ScreenTip != null)
					AppendFieldSpecificSwitch(instructions, ScreenTipSwitch, ScreenTip);

				if (TargetFrame != null)
					AppendFieldSpecificSwitch(instructions, TargetFrameSwitch, TargetFrame);

				AppendFormattingSwitches(instructions);
				return instructions.ToString();
			}
		}

		#endregion Properties

		#region ApplyFieldSpecificSwitch

		public override void ApplyFieldSpecificSwitch(string switchType, string argument)
		{
			switch (switchType)
			{
				case DocLocationSwitch:
					DocLocation = argument;
					return;

				// m and n are flags: their argument is ignored and their presence alone sets the
				// property.
				case AppendCoordinatesForServerSideImageMapSwitch:
					AppendCoordinatesForServerSideImageMap = true;
					return;

				case OpenInNewWindowSwitch:
					OpenInNewWindow = true;
					return;

				case ScreenTipSwitch:
					ScreenTip = argument;
					return;

				case TargetFrameSwitch:
					TargetFrame = argument;
					return;
			}

			// Unrecognised letters fall to the base, which ignores them.
			base.ApplyFieldSpecificSwitch(switchType, argument);
		}

		#endregion ApplyFieldSpecificSwitch
	}

	#endregion [Class: HyperlinkField]

	#region [Class: IncludePictureField]

	internal class IncludePictureField : Field
	{
		#region Constants

		private const string GraphicsFilterSwitch = "c";
		private const string ExcludeGraphicsDataSwitch = "d";

		#endregion Constants

		public readonly string PictureLocation;

		#region Constructor

		public IncludePictureField(string pictureLocation)
		{
			PictureLocation = pictureLocation;
		}

		#endregion Constructor

		#region Properties

		public string GraphicsFilter { get; set; }

		public bool ExcludeGraphicsData { get; set; }

		public override FieldCategory Category
		{
			get { return FieldCategory.LinksAndReferences; }
		}

		public override FieldType Type
		{
			get { return FieldType.INCLUDEPICTURE; }
		}

		public override string FieldInstructions
		{
			get
			{
				StringBuilder instructions = new StringBuilder(Type.ToString());

				// Uses the same single-space placeholder as HyperlinkField when the location is
				// missing.
				AppendArgumentString(instructions, string.IsNullOrEmpty(PictureLocation) ? " " : PictureLocation);

				if (GraphicsFilter != null)
					AppendFieldSpecificSwitch(instructions, GraphicsFilterSwitch, GraphicsFilter);

				// Here the formatting switch comes before \d, for example INCLUDEPICTURE "a.png"
				// \c F \* MERGEFORMAT \d, whereas HyperlinkField writes it last.
				AppendFormattingSwitches(instructions);

				if (ExcludeGraphicsData)
					AppendFieldSpecificSwitch(instructions, ExcludeGraphicsDataSwitch, null);

				return instructions.ToString();
			}
		}

		#endregion Properties

		#region ApplyFieldSpecificSwitch

		public override void ApplyFieldSpecificSwitch(string switchType, string argument)
		{
			switch (switchType)
			{
				case GraphicsFilterSwitch:
					GraphicsFilter = argument;
					return;

				case ExcludeGraphicsDataSwitch:
					ExcludeGraphicsData = true;
					return;
			}

			base.ApplyFieldSpecificSwitch(switchType, argument);
		}

		#endregion ApplyFieldSpecificSwitch
	}

	#endregion [Class: IncludePictureField]

	#region [Class: ShapeField]

	internal class ShapeField : Field
	{
		public ShapeField()
		{
		}

		public override FieldCategory Category
		{
			get { return FieldCategory.LinksAndReferences; }
		}

		public override FieldType Type
		{
			get { return FieldType.SHAPE; }
		}

		/// <summary>
		/// Has no argument or switches of its own, so the result is SHAPE, or SHAPE \* MERGEFORMAT
		/// when the formatting type is set.
		/// </summary>
		public override string FieldInstructions
		{
			get
			{
				StringBuilder instructions = new StringBuilder(Type.ToString());
				AppendFormattingSwitches(instructions);
				return instructions.ToString();
			}
		}
	}

	#endregion [Class: ShapeField]
}
