/*
 * Represents a line preset shape. It derives from WorksheetShape rather than the text-holding
 * base, and it reports itself as a connector. Each format property returns a fixed enum value that
 * selects line geometry.
 */
namespace Infragistics.Documents.Excel.PredefinedShapes
{
    using Infragistics.Documents.Excel;
    using Infragistics.Documents.OfficeOpenXml.Core;

    public class LineShape : WorksheetShape
    {
        public LineShape()
        {
        }

        internal LineShape(bool initializeDefaults) : base(initializeDefaults)
        {
        }

        /// <summary>
        /// Sends the shape to the visitor's line overload, passing the caller's argument through
        /// unchanged.
        /// </summary>
        internal override TResult Accept<TArg, TResult>(IWorksheetShapeVisitor<TArg, TResult> visitor, TArg argument = default(TArg))
        {
            return visitor.VisitLineShape(this, argument);
        }

        /// <summary>
        /// Fixed at true for this type, unlike the text-holding shapes, which leave this member to
        /// the base.
        /// </summary>
        internal override bool IsConnector =>
            true;

        internal override ShapeType? Type2003 =>
            new ShapeType?(ShapeType.Line);

        internal override ST_ShapeType? Type2007 =>
            new ST_ShapeType?(ST_ShapeType.line);
    }
}
