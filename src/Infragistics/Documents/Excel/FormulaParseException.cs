using System;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The text given as a formula is no formula: the message tells what was expected, <see cref="CharIndex"/> where.
	/// </summary>
	[Serializable]
	public class FormulaParseException : FormatException
	{
		private readonly string formulaValue;
		private readonly int charIndex = -1;

		public FormulaParseException( string message )
			: base( message )
		{
		}

		public FormulaParseException( string message, string formulaValue, int charIndex )
			: base( message )
		{
			this.formulaValue = formulaValue;
			this.charIndex = charIndex;
		}

		/// <summary>
		/// Gets the position in the text where reading stopped (-1 when unknown).
		/// </summary>
		public int CharIndex
		{
			get { return this.charIndex; }
		}

		/// <summary>
		/// Gets the text that was read.
		/// </summary>
		public string FormulaValue
		{
			get { return this.formulaValue; }
		}
	}
}
