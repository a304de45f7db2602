/*
 * Represents a straight connector preset shape. It derives from WorksheetShape rather than the
 * text-holding base, and it reports itself as a connector. Each format property returns a fixed
 * enum value that selects this geometry.
 */
namespace Infragistics.Documents.Excel.PredefinedShapes
{
    using Infragistics.Documents.Excel;
    using Infragistics.Documents.OfficeOpenXml.Core;

    public class StraightConnector1Shape : WorksheetShape
    {
        public StraightConnector1Shape()
        {
        }

        internal StraightConnector1Shape(bool initializeDefaults) : base(initializeDefaults)
        {
        }

        /// <summary>
        /// Sends the shape to the visitor's StraightConnector1 overload, passing the caller's
        /// argument through unchanged.
        /// </summary>
        internal override TResult Accept<TArg, TResult>(IWorksheetShapeVisitor<TArg, TResult> visitor, TArg argument = default(TArg))
        {
            return visitor.VisitStraightConnector1Shape(this, argument);
        }

        /// <summary>
        /// Fixed at true, the same as LineShape, so code that checks IsConnector handles both types
        /// alike.
        /// </summary>
        internal override bool IsConnector =>
            true;

        internal override ShapeType? Type2003 =>
            new ShapeType?(ShapeType.StraightConnector1);

        internal override ST_ShapeType? Type2007 =>
            new ST_ShapeType?(ST_ShapeType.straightConnector1);
    }
}
