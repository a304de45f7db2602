/*
 * Holds a drawing shape's settings as plain auto-properties, and plugs into generic
 * graphical-object handling through a visitor and a manager-supplied element name.
 */
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// A shape of a drawing (ECMA-376 CT_Shape, the sp element).
	/// </summary>
	internal class CT_Shape : IGraphicalObjectContent, ICT_ShapePropertiesOwner, ICT_ShapeStyleOwner
	{
		/// <summary>
		/// Double dispatch: the visitor's shape-specific method runs, receiving this instance and
		/// the caller's argument unchanged.
		/// </summary>
		TResult IGraphicalObjectContent.Accept<TArg, TResult>(IGraphicalObjectContentVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitCT_Shape(this, argument);
		}

		string IGraphicalObjectContent.GetStrictElementName(OfficeDocumentManager manager)
		{
			// The name is read from the manager's drawing namespace rather than fixed here.
			return manager.DrawingPropertiesNamespace.sp;
		}

		public bool FLocksText { get; set; }
		public bool FPublished { get; set; }
		public string Macro { get; set; }
		public string Textlink { get; set; }
		public CT_ShapeNonVisual NvSpPr { get; set; }
		public CT_ShapeProperties SpPr { get; set; }
		public CT_ShapeStyle Style { get; set; }
		public CT_TextBody TxBody { get; set; }
	}
}
