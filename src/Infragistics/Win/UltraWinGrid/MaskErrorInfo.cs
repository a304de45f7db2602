using System;
using Infragistics.Win.UltraWinMaskedEdit;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// A mask error of the cell being edited: the character the mask refused and its place in the mask, or,
	/// for an edit the mask does not allow (e.g. deleting a literal), the mask editor's message.
	/// </summary>
	public class MaskErrorInfo
	{
		private UltraGridCell cell;
		private char invalidChar;
		private DisplayCharBase displayChar;
		private string errorText;

		/// <summary>
		/// Creates the error information.
		/// </summary>
		/// <param name="cell">The cell being edited, or null.</param>
		/// <param name="invalidChar">The character refused; '\0' for an edit that is not allowed.</param>
		/// <param name="displayChar">The place in the mask the character was typed at, or null.</param>
		/// <param name="errorText">The message, or null.</param>
		public MaskErrorInfo( UltraGridCell cell, char invalidChar, DisplayCharBase displayChar, string errorText )
		{
			this.cell = cell;
			this.invalidChar = invalidChar;
			this.displayChar = displayChar;
			this.errorText = errorText;
		}

		/// <summary>
		/// The cell being edited, or null.
		/// </summary>
		public UltraGridCell Cell
		{
			get { return this.cell; }
		}

		/// <summary>
		/// The character refused; '\0' for an edit that is not allowed.
		/// </summary>
		public char InvalidChar
		{
			get { return this.invalidChar; }
		}

		/// <summary>
		/// The place in the mask the character was typed at, or null.
		/// </summary>
		public DisplayCharBase DisplayChar
		{
			get { return this.displayChar; }
		}

		/// <summary>
		/// The message, or null.
		/// </summary>
		public string ErrorText
		{
			get { return this.errorText; }
		}
	}
}
