/*
 * Represents the irregular seal 1 preset shape, a shape that can hold text. Each format property
 * returns a fixed enum value that selects this geometry, and Accept sends the shape to the visitor
 * method written for this type.
 */
namespace Infragistics.Documents.Excel.PredefinedShapes
{
    using Infragistics.Documents.Excel;
    using Infragistics.Documents.OfficeOpenXml.Core;

    public class IrregularSeal1Shape : WorksheetShapeWithText
    {
        public IrregularSeal1Shape()
        {
        }

        internal IrregularSeal1Shape(bool initializeDefaults) : base(initializeDefaults)
        {
        }

        /// <summary>
        /// Double dispatch: the visitor's IrregularSeal1 overload receives this shape along with
        /// the caller's argument.
        /// </summary>
        internal override TResult Accept<TArg, TResult>(IWorksheetShapeVisitor<TArg, TResult> visitor, TArg argument = default(TArg))
        {
            return visitor.VisitIrregularSeal1Shape(this, argument);
        }

        internal override ShapeType? Type2003 =>
            new ShapeType?(ShapeType.IrregularSeal1);

        internal override ST_ShapeType? Type2007 =>
            new ST_ShapeType?(ST_ShapeType.irregularSeal1);
    }
}
