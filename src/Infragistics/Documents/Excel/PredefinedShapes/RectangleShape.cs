/*
 * Represents the rectangle preset shape, a shape that can hold text. Accept sends the shape to the
 * visitor method written for this type, and each format property returns a fixed enum value that
 * selects this geometry.
 */
namespace Infragistics.Documents.Excel.PredefinedShapes
{
    using Infragistics.Documents.Excel;
    using Infragistics.Documents.OfficeOpenXml.Core;

    public class RectangleShape : WorksheetShapeWithText
    {
        public RectangleShape()
        {
        }

        internal RectangleShape(bool initializeDefaults) : base(initializeDefaults)
        {
        }

        internal override TResult Accept<TArg, TResult>(IWorksheetShapeVisitor<TArg, TResult> visitor, TArg argument = default(TArg))
        {
            return visitor.VisitRectangleShape(this, argument);
        }

        internal override ShapeType? Type2003 =>
            new ShapeType?(ShapeType.Rectangle);

        /// <summary>
        /// In the Office Open XML enumeration the rectangle value is named rect, not rectangle.
        /// </summary>
        internal override ST_ShapeType? Type2007 =>
            new ST_ShapeType?(ST_ShapeType.rect);
    }
}
