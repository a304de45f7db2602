using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	/// <summary>
	/// A cell of a named sheet in a shared formula or a defined name: MS-XLS keeps it as PtgRef3d, whose
	/// relative row and column are then offsets from the cell that uses the formula (as PtgRefN for the
	/// formula's own sheet).
	/// </summary>
	internal class Ref3DNToken : Ref3DToken
	{
		public Ref3DNToken( WorksheetReference worksheetReference, CellAddress cellAddress, TokenClass tokenClass )
			: base( worksheetReference, cellAddress, tokenClass )
		{
		}

		#region Base Class Overrides

		public override void Accept( FormulaTokenVisitor visitor )
		{
			visitor.VisitRef3DNToken( this );
		}

		public override TResult Accept<TResult>( FormulaTokenVisitor<TResult> visitor )
		{
			return visitor.VisitRef3DNToken( this );
		}

		public override TResult Accept<TArgument, TResult>( FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument )
		{
			return visitor.VisitRef3DNToken( this, argument );
		}

		/// <summary>
		/// True: the relative parts of the address are offsets from the cell that owns the formula.
		/// </summary>
		public override bool AreRelativeAddressesOffsets
		{
			get { return true; }
		}

		#endregion // Base Class Overrides
	}
}
