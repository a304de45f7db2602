/*
 * Represents the right triangle preset shape, a shape that can hold text. Accept sends the shape
 * to the visitor method written for this type, and each format property returns a fixed enum value
 * that selects this geometry.
 */
namespace Infragistics.Documents.Excel.PredefinedShapes
{
    using Infragistics.Documents.Excel;
    using Infragistics.Documents.OfficeOpenXml.Core;

    public class RightTriangleShape : WorksheetShapeWithText
    {
        public RightTriangleShape()
        {
        }

        internal RightTriangleShape(bool initializeDefaults) : base(initializeDefaults)
        {
        }

        internal override TResult Accept<TArg, TResult>(IWorksheetShapeVisitor<TArg, TResult> visitor, TArg argument = default(TArg))
        {
            return visitor.VisitRightTriangleShape(this, argument);
        }

        internal override ShapeType? Type2003 =>
            new ShapeType?(ShapeType.RightTriangle);

        /// <summary>
        /// In the Office Open XML enumeration this geometry's value is named rtTriangle.
        /// </summary>
        internal override ST_ShapeType? Type2007 =>
            new ST_ShapeType?(ST_ShapeType.rtTriangle);
    }
}
