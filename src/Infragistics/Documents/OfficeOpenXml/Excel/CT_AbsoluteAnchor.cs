using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.OfficeOpenXml.Excel
{
	/// <summary>
	/// Absolute anchor
	/// </summary>
	internal class CT_AbsoluteAnchor: EG_Anchor
	{
		/// <summary>
		/// AnchorPoint
		/// </summary>
		public CT_Point2D Pos
		{
			// Top left position of the drawing, independent of any cell.
			get; set;
		}

		/// <summary>
		/// Size
		/// </summary>
		public CT_PositiveSize2D Ext
		{
			// Size is given directly, so the shape does not resize with rows or columns.
			get; set;
		}

		/// <summary>
		/// Accepts a visit from the specified visitor
		/// </summary>
		/// <typeparam name="TArg">The type of the argument to pass to the visitor</typeparam>
		/// <typeparam name="TResult">The type of the value to be returned by the visitor</typeparam>
		/// <param name="visitor">Visitor to accept</param>
		/// <param name="argument">Optional argument to pass to the visitor</param>
		/// <returns>The result of the visitor's appropriate visit method</returns>
		public override TResult Accept<TArg, TResult>(IEG_AnchorVisitor<TArg, TResult> visitor, TArg argument = default(TArg))
		{
			// Dispatches to the absolute anchor visit so callers need no type checks.
			return visitor.VisitCT_AbsoluteAnchor(this, argument);
		}
	}
}
