using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.OfficeOpenXml.Excel
{
	/// <summary>
	/// One-cell anchor
	/// </summary>
	internal class CT_OneCellAnchor : EG_Anchor
	{
		/// <summary>
		/// Anchor point
		/// </summary>
		public CT_Marker From
		{
			// The single cell marker fixes the top left corner; the size comes from Ext.
			get; set;
		}

		/// <summary>
		/// Shape size
		/// </summary>
		public CT_PositiveSize2D Ext
		{
			// Size is fixed, so the shape moves with its cell but is not stretched by it.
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
			// Dispatches to the one cell anchor visit.
			return visitor.VisitCT_OneCellAnchor(this, argument);
		}
	}
}
