using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.OfficeOpenXml.Excel
{
	/// <summary>
	/// Two-cell anchor
	/// </summary>
	internal class CT_TwoCellAnchor : EG_Anchor
	{
		/// <summary>
		/// Anchor behavior
		/// </summary>
		public ST_EditAs EditAs
		{
			// Holds the editing behaviour as read or to be written; not applied in this class.
			get; set;
		}

		/// <summary>
		/// Shape from anchor position
		/// </summary>
		public CT_Marker From
		{
			// Cell marker of the top left corner.
			get; set;
		}

		/// <summary>
		/// Shape to anchor position
		/// </summary>
		public CT_Marker To
		{
			// Cell marker of the bottom right corner; together with From it sets the size by
			// cells.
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
			// Dispatches to the two cell anchor visit.
			return visitor.VisitCT_TwoCellAnchor(this, argument);
		}
	}
}
