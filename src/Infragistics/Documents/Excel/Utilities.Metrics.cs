using System.Drawing;

namespace Infragistics.Documents.Excel
{
	// The font of a cell format as a System.Drawing font.
	internal static partial class Utilities
	{
		/// <summary>
		/// A font of the family at the size in points with the styles; any underline style but None (and Default,
		/// which is no resolved style) underlines.
		/// </summary>
		internal static Font CreateFont( string fontName, float emSize, bool bold, bool italic, bool strikeout, FontUnderlineStyle underlineStyle )
		{
			FontStyle style = FontStyle.Regular;

			if ( bold )
				style |= FontStyle.Bold;

			if ( italic )
				style |= FontStyle.Italic;

			if ( strikeout )
				style |= FontStyle.Strikeout;

			if ( underlineStyle != FontUnderlineStyle.None && underlineStyle != FontUnderlineStyle.Default )
				style |= FontStyle.Underline;

			return new Font( fontName, emSize, style, GraphicsUnit.Point );
		}
	}
}
