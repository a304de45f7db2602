namespace Infragistics.Win
{
	/// <summary>
	/// The mnemonic of a caption, as the toolbars' key tips and menus read it.
	/// </summary>
	internal partial class Utilities
	{
		/// <summary>
		/// Returns the character after the first single '&amp;' of the text (a doubled one stands for the character
		/// itself), or '\0' when the text has no mnemonic.
		/// </summary>
		internal static char GetFirstMnemonicChar( string text )
		{
			if ( null == text )
				return '\0';

			for ( int i = text.IndexOf( '&' ); i >= 0 && i + 1 < text.Length; i = text.IndexOf( '&', i + 2 ) )
			{
				if ( text[i + 1] != '&' )
					return text[i + 1];
			}

			return '\0';
		}
	}
}
