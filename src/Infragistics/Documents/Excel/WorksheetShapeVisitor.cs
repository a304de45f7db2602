/*
 * Walks worksheet shapes with a visitor that turns each shape plus an argument into a result,
 * through a chain of virtual methods that go from specific to general. Each per-shape method
 * forwards to a broader one: shapes that can carry text go to VisitWorksheetShapeWithText, and the
 * rest go straight to VisitWorksheetShape. Both routes end in DefaultVisit, which returns
 * default(TResult). A subclass overrides at whatever level it needs and inherits the forwarding
 * for everything else.
 */
#region Using directives


#endregion // Using directives

namespace Infragistics.Documents.Excel
{
    #region Infragistics Source Cleanup (Region)

    /// <summary>
    /// Serves as a base class; as written, every visit yields default(TResult) unless a subclass
    /// overrides some level of the chain.
    /// </summary>
    internal class WorksheetShapeVisitor<TArg, TResult> : IWorksheetShapeVisitor<TArg, TResult>
    {
        #region IWorksheetShapeVisitor<TArg,TResult> Members

        /// <summary>
        /// For example, a diamond goes VisitDiamondShape, then VisitWorksheetShapeWithText, then
        /// VisitWorksheetShape, then DefaultVisit, so overriding any of those four affects it.
        /// </summary>
        public virtual TResult VisitDiamondShape(Infragistics.Documents.Excel.PredefinedShapes.DiamondShape value, TArg argument)
        {
            return this.VisitWorksheetShapeWithText(value, argument);
        }

        public virtual TResult VisitEllipseShape(Infragistics.Documents.Excel.PredefinedShapes.EllipseShape value, TArg argument)
        {
            return this.VisitWorksheetShapeWithText(value, argument);
        }

        public virtual TResult VisitHeartShape(Infragistics.Documents.Excel.PredefinedShapes.HeartShape value, TArg argument)
        {
            return this.VisitWorksheetShapeWithText(value, argument);
        }

        public virtual TResult VisitIrregularSeal1Shape(Infragistics.Documents.Excel.PredefinedShapes.IrregularSeal1Shape value, TArg argument)
        {
            return this.VisitWorksheetShapeWithText(value, argument);
        }

        public virtual TResult VisitIrregularSeal2Shape(Infragistics.Documents.Excel.PredefinedShapes.IrregularSeal2Shape value, TArg argument)
        {
            return this.VisitWorksheetShapeWithText(value, argument);
        }

        public virtual TResult VisitLightningBoltShape(Infragistics.Documents.Excel.PredefinedShapes.LightningBoltShape value, TArg argument)
        {
            return this.VisitWorksheetShapeWithText(value, argument);
        }

        /// <summary>
        /// Lines skip the text level, so overriding VisitWorksheetShapeWithText does not reach
        /// them.
        /// </summary>
        public virtual TResult VisitLineShape(Infragistics.Documents.Excel.PredefinedShapes.LineShape value, TArg argument)
        {
            return this.VisitWorksheetShape(value, argument);
        }

        public virtual TResult VisitPentagonShape(Infragistics.Documents.Excel.PredefinedShapes.PentagonShape value, TArg argument)
        {
            return this.VisitWorksheetShapeWithText(value, argument);
        }

        public virtual TResult VisitRectangleShape(Infragistics.Documents.Excel.PredefinedShapes.RectangleShape value, TArg argument)
        {
            return this.VisitWorksheetShapeWithText(value, argument);
        }

        public virtual TResult VisitRightTriangleShape(Infragistics.Documents.Excel.PredefinedShapes.RightTriangleShape value, TArg argument)
        {
            return this.VisitWorksheetShapeWithText(value, argument);
        }

        public virtual TResult VisitStraightConnector1Shape(Infragistics.Documents.Excel.PredefinedShapes.StraightConnector1Shape value, TArg argument)
        {
            return this.VisitWorksheetShape(value, argument);
        }

        /// <summary>
        /// Unknown shapes join the text-shape route, so a VisitWorksheetShapeWithText override also
        /// handles them.
        /// </summary>
        public virtual TResult VisitUnknownShape(UnknownShape value, TArg argument)
        {
            return this.VisitWorksheetShapeWithText(value, argument);
        }

        /// <summary>
        /// Comments, charts, images and groups bypass the text level and go straight to the general
        /// shape handler.
        /// </summary>
        public virtual TResult VisitWorksheetCellComment(WorksheetCellComment value, TArg argument)
        {
            return this.VisitWorksheetShape(value, argument);
        }

        public virtual TResult VisitWorksheetChart(WorksheetChart value, TArg argument)
        {
            return this.VisitWorksheetShape(value, argument);
        }

        public virtual TResult VisitWorksheetImage(WorksheetImage value, TArg argument)
        {
            return this.VisitWorksheetShape(value, argument);
        }

        /// <summary>
        /// Takes the base group type, so any group derived from WorksheetShapeGroupBase ends up
        /// here.
        /// </summary>
        public virtual TResult VisitWorksheetShapeGroup(WorksheetShapeGroupBase value, TArg argument)
        {
            return this.VisitWorksheetShape(value, argument);
        }
        #endregion //IWorksheetShapeVisitor<TArg,TResult> Members

        #region Methods

        /// <summary>
        /// Last step of every chain; it ignores both inputs and gives default(TResult), such as
        /// null for reference types, 0 for int or false for bool.
        /// </summary>
        public virtual TResult DefaultVisit(WorksheetShape value, TArg argument)
        {
            TResult result;

            result = default(TResult);
            return result;
        }

        /// <summary>
        /// Shared fallback for all shapes, so an override here catches every shape whose own or
        /// text-level method is not overridden.
        /// </summary>
        public virtual TResult VisitWorksheetShape(WorksheetShape value, TArg argument)
        {
            return this.DefaultVisit(value, argument);
        }

        public virtual TResult VisitWorksheetShapeWithText(WorksheetShapeWithText value, TArg argument)
        {
            return this.VisitWorksheetShape(value, argument);
        }
        #endregion //Methods
    }

    #endregion // Infragistics Source Cleanup (Region)
}
