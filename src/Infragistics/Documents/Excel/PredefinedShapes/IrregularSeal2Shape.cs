/*
 * Represents the irregular seal 2 preset shape, a shape that can hold text. Each format property
 * returns a fixed enum value that selects this geometry, and Accept sends the shape to the visitor
 * method written for this type.
 */
namespace Infragistics.Documents.Excel.PredefinedShapes
{
    using Infragistics.Documents.Excel;
    using Infragistics.Documents.OfficeOpenXml.Core;

    public class IrregularSeal2Shape : WorksheetShapeWithText
    {
        public IrregularSeal2Shape()
        {
        }

        internal IrregularSeal2Shape(bool initializeDefaults) : base(initializeDefaults)
        {
        }

        /// <summary>
        /// Double dispatch: the visitor's IrregularSeal2 overload receives this shape along with
        /// the caller's argument.
        /// </summary>
        internal override TResult Accept<TArg, TResult>(IWorksheetShapeVisitor<TArg, TResult> visitor, TArg argument = default(TArg))
        {
            return visitor.VisitIrregularSeal2Shape(this, argument);
        }

        internal override ShapeType? Type2003 =>
            new ShapeType?(ShapeType.IrregularSeal2);

        internal override ST_ShapeType? Type2007 =>
            new ST_ShapeType?(ST_ShapeType.irregularSeal2);
    }
}
