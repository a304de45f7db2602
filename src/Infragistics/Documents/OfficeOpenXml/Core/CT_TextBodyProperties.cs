using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// The properties of a text body (ECMA-376 CT_TextBodyProperties, the bodyPr element).
	/// </summary>
	internal class CT_TextBodyProperties
	{
		public int? Rotation { get; set; }
		public bool? ParagraphSpacing { get; set; }
		public ST_TextVertOverflowType? TextVerticalOverflow { get; set; }
		public ST_TextHorzOverflowType? TextHorizontalOverflow { get; set; }
		public ST_TextVerticalType? VerticalText { get; set; }
		public ST_TextWrappingType? TextWrappingType { get; set; }
		public ST_Coordinate32? LeftInset { get; set; }
		public ST_Coordinate32? TopInset { get; set; }
		public ST_Coordinate32? RightInset { get; set; }
		public ST_Coordinate32? BottomInset { get; set; }
		public int? NumberOfColumns { get; set; }
		public int? SpaceBetweenColumns { get; set; }
		public bool? ColumnsRightToLeft { get; set; }
		public bool? FromWordArt { get; set; }
		public ST_TextAnchoringType? Anchor { get; set; }
		public bool? AnchorCenter { get; set; }
		public bool? ForceAntiAlias { get; set; }
		public bool? TextUpright { get; set; }
		public bool? CompatibleLineSpacing { get; set; }

		/// <summary>
		/// The body properties a text keeps from the file it was loaded from, or new (all attributes absent) for
		/// a text that has none.
		/// </summary>
		public static CT_TextBodyProperties GetOrCreate(CT_TextBodyProperties properties)
		{
			return properties ?? new CT_TextBodyProperties();
		}
	}
}
