using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	// The font families of ECMA-376 Part 1 18.8.18 family (0 not applicable, 1 Roman, 2 Swiss, 3 Modern, 4 Script, 5
	// Decorative), and the family of a font name. A font file states its family, a name does not: the family of the
	// common fonts with a serif (Roman), of fixed width (Modern) and of handwriting (Script) is listed here, the others
	// count as Swiss (sans serif), which is also the family the callers take for a font without a name.
	internal enum FontFamilyInternal : byte
	{
		NotApplicable = 0,
		Roman = 1,
		Swiss = 2,
		Modern = 3,
		Script = 4,
		Decorative = 5,
	}

	internal static class FontFamilyInternalExtensions
	{
		private static readonly Dictionary<string, FontFamilyInternal> KnownFamilies = new Dictionary<string, FontFamilyInternal>( StringComparer.OrdinalIgnoreCase )
		{
			{ "Times New Roman", FontFamilyInternal.Roman },
			{ "Cambria", FontFamilyInternal.Roman },
			{ "Georgia", FontFamilyInternal.Roman },
			{ "Garamond", FontFamilyInternal.Roman },
			{ "Book Antiqua", FontFamilyInternal.Roman },
			{ "Palatino Linotype", FontFamilyInternal.Roman },
			{ "Constantia", FontFamilyInternal.Roman },
			{ "Century Schoolbook", FontFamilyInternal.Roman },
			{ "Bookman Old Style", FontFamilyInternal.Roman },
			{ "Courier New", FontFamilyInternal.Modern },
			{ "Courier", FontFamilyInternal.Modern },
			{ "Consolas", FontFamilyInternal.Modern },
			{ "Lucida Console", FontFamilyInternal.Modern },
			{ "Comic Sans MS", FontFamilyInternal.Script },
			{ "Segoe Script", FontFamilyInternal.Script },
			{ "Lucida Handwriting", FontFamilyInternal.Script },
			{ "Brush Script MT", FontFamilyInternal.Script },
		};

		/// <summary>
		/// The family of the font of the name.
		/// </summary>
		internal static FontFamilyInternal GetFontFamilyInternal( this string fontName )
		{
			FontFamilyInternal family;
			if ( fontName != null && KnownFamilies.TryGetValue( fontName, out family ) )
				return family;

			return FontFamilyInternal.Swiss;
		}
	}
}
