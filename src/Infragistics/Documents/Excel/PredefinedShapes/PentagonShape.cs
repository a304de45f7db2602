/*
 * Represents the pentagon preset shape, a shape that can hold text. Each format property returns a
 * fixed enum value that selects this geometry, and Accept sends the shape to the visitor method
 * written for this type.
 */
namespace Infragistics.Documents.Excel.PredefinedShapes
{
    using Infragistics.Documents.Excel;
    using Infragistics.Documents.OfficeOpenXml.Core;

    public class PentagonShape : WorksheetShapeWithText
    {
        public PentagonShape()
        {
        }

        internal PentagonShape(bool initializeDefaults) : base(initializeDefaults)
        {
        }

        /// <summary>
        /// Double dispatch: the visitor's Pentagon overload receives this shape along with the
        /// caller's argument.
        /// </summary>
        internal override TResult Accept<TArg, TResult>(IWorksheetShapeVisitor<TArg, TResult> visitor, TArg argument = default(TArg))
        {
            return visitor.VisitPentagonShape(this, argument);
        }

        internal override ShapeType? Type2003 =>
            new ShapeType?(ShapeType.Pentagon);

        internal override ST_ShapeType? Type2007 =>
            new ST_ShapeType?(ST_ShapeType.pentagon);
    }
}
