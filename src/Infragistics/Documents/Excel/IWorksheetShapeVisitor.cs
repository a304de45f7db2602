/*
 * A visitor implements one method per concrete shape type. Each method takes the shape and a
 * caller-chosen TArg, and returns a TResult. This lets an operation over shapes run without type
 * checks. The interface is partial, so its members are spread over more than one file and every
 * implementer must supply all of them.
 */
namespace Infragistics.Documents.Excel
{
	// The visit of each kind of shape (the shapes' Accept overrides call these). The visit of a chart stands in
	// IWorksheetShapeVisitor.Charts.cs.
	internal partial interface IWorksheetShapeVisitor<TArg, TResult>
	{
		TResult VisitWorksheetImage(WorksheetImage value, TArg argument);
		TResult VisitWorksheetCellComment(WorksheetCellComment value, TArg argument);
		/// <summary>
		/// This method is typed to WorksheetShapeGroupBase, so it can take any group type derived
		/// from that base.
		/// </summary>
		TResult VisitWorksheetShapeGroup(WorksheetShapeGroupBase value, TArg argument);
		TResult VisitUnknownShape(UnknownShape value, TArg argument);
		/// <summary>
		/// Each predefined shape type has its own method. Adding a new shape type means adding a
		/// method here and in every implementing visitor.
		/// </summary>
		TResult VisitPentagonShape(Infragistics.Documents.Excel.PredefinedShapes.PentagonShape value, TArg argument);
		TResult VisitIrregularSeal2Shape(Infragistics.Documents.Excel.PredefinedShapes.IrregularSeal2Shape value, TArg argument);
		TResult VisitIrregularSeal1Shape(Infragistics.Documents.Excel.PredefinedShapes.IrregularSeal1Shape value, TArg argument);
		TResult VisitLineShape(Infragistics.Documents.Excel.PredefinedShapes.LineShape value, TArg argument);
		TResult VisitHeartShape(Infragistics.Documents.Excel.PredefinedShapes.HeartShape value, TArg argument);
		TResult VisitStraightConnector1Shape(Infragistics.Documents.Excel.PredefinedShapes.StraightConnector1Shape value, TArg argument);
		TResult VisitDiamondShape(Infragistics.Documents.Excel.PredefinedShapes.DiamondShape value, TArg argument);
		TResult VisitLightningBoltShape(Infragistics.Documents.Excel.PredefinedShapes.LightningBoltShape value, TArg argument);
		TResult VisitRectangleShape(Infragistics.Documents.Excel.PredefinedShapes.RectangleShape value, TArg argument);
		TResult VisitRightTriangleShape(Infragistics.Documents.Excel.PredefinedShapes.RightTriangleShape value, TArg argument);
		TResult VisitEllipseShape(Infragistics.Documents.Excel.PredefinedShapes.EllipseShape value, TArg argument);
	}
}
