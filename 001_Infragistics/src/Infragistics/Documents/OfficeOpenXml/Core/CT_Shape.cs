using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// A shape of a drawing (ECMA-376 CT_Shape, the sp element).
	/// </summary>
	internal class CT_Shape : IGraphicalObjectContent
	{
		TResult IGraphicalObjectContent.Accept<TArg, TResult>(IGraphicalObjectContentVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitCT_Shape(this, argument);
		}

		string IGraphicalObjectContent.GetStrictElementName(OfficeDocumentManager manager)
		{
			return manager.DrawingPropertiesNamespace.sp;
		}
	}
}
