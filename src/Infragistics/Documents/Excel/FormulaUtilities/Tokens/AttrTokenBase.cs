using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	/// <summary>
	/// A control token of a formula (MS-XLS PtgAttr...): volatility, the jumps of IF and CHOOSE,
	/// the short SUM of one argument, white space. It gives no text of its own unless it says otherwise.
	/// </summary>
	internal abstract class AttrTokenBase : FormulaToken
	{
		#region AttrType

		/// <summary>
		/// The kinds of attribute token, the bits of the PtgAttr type byte (MS-XLS).
		/// </summary>
		internal enum AttrType : byte
		{
			Volatile = 0x01,
			If = 0x02,
			Choose = 0x04,
			Skip = 0x08,
			Sum = 0x10,
			Space = 0x40,
			SpaceVolatile = 0x41,
		}

		#endregion // AttrType

		protected AttrTokenBase()
			: base( TokenClass.Control )
		{
		}

		/// <summary>
		/// Gets the kind of the attribute token.
		/// </summary>
		public abstract AttrType Type { get; }

		public override Token Token
		{
			get { return Token.Attr; }
		}

		public override string ToString( FormulaContext context, GetFormulaStringInfo getFormulaStringInfo )
		{
			return string.Empty;
		}
	}
}
