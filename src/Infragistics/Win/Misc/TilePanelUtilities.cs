/*
 * Turns a string into parsed formatted text; null or empty input gives null, and a parse failure
 * either rethrows the parser's exception or gives null, as the caller chooses.
 */
namespace Infragistics.Win.Misc
{
	using System;
	using Infragistics.Win.Layout;        
    using Infragistics.Win.FormattedLinkLabel;

	internal static class TilePanelUtilities
	{
		#region ParseFormattedText

		internal static ParsedFormattedTextValue ParseFormattedText( string value, ParsedFormattedTextValue.ValueType valueType, bool throwError )
		{
			if ( null == value || 0 == value.Length )
				return null;

			Exception parseException;
			ParsedFormattedTextValue parsedValue = ParsedFormattedTextValue.Parse( value, valueType, out parseException );

			// A null out exception counts as success; on failure, parsedValue is never returned.
			if ( null == parseException )
				return parsedValue;

			if ( throwError )
				throw parseException;

			return null;
		}

		#endregion // ParseFormattedText
	}
}
