/*
 * Holds a picture's blip fill, non-visual properties, shape properties, style, macro and published
 * flag. As graphical object content, it passes visitors on to VisitCT_Picture and takes its
 * element name from the manager's drawing namespace.
 */
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// A picture of a drawing (ECMA-376 CT_Picture, the pic element).
	/// </summary>
	internal class CT_Picture : IGraphicalObjectContent, ICT_ShapePropertiesOwner, ICT_ShapeStyleOwner
	{
		/// <summary>
		/// This is an explicit implementation, so it is reached only through
		/// IGraphicalObjectContent; the visitor does the work and this method only picks its
		/// overload.
		/// </summary>
		TResult IGraphicalObjectContent.Accept<TArg, TResult>(IGraphicalObjectContentVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitCT_Picture(this, argument);
		}

		string IGraphicalObjectContent.GetStrictElementName(OfficeDocumentManager manager)
		{
			return manager.DrawingPropertiesNamespace.pic;
		}

		public CT_BlipFillProperties BlipFill { get; set; }
		public bool FPublished { get; set; }
		public string Macro { get; set; }
		public CT_PictureNonVisual NvPicPr { get; set; }
		public CT_ShapeProperties SpPr { get; set; }
		public CT_ShapeStyle Style { get; set; }
	}
}
