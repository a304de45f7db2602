/*
 * A worksheet shape that carries text and is drawn as a diamond. It sends visitors to their
 * diamond handler and reports the diamond value for both the ShapeType and the Open XML
 * ST_ShapeType codes.
 */
namespace Infragistics.Documents.Excel.PredefinedShapes
{
	/// <summary> 
	/// Represents an Diamond shape.
	/// </summary>
	public class DiamondShape : WorksheetShapeWithText
	{
		#region Constructor

		/// <summary>
		/// Constructs an <see cref="DiamondShape"/> object.
		/// </summary>
		public DiamondShape()
		{
		}

		/// <summary>
		/// Passes initializeDefaults on to the base constructor, while the public constructor uses
		/// the base's parameterless one.
		/// </summary>
		internal DiamondShape(bool initializeDefaults) : base( initializeDefaults )
		{
		}

		#endregion // Constructor


		#region Base class overrides

		internal override TResult Accept<TArg, TResult>(IWorksheetShapeVisitor<TArg, TResult> visitor, TArg argument = default(TArg))
		{
			return visitor.VisitDiamondShape( this, argument );
		}

		internal override ShapeType? Type2003
		{
			get { return ShapeType.Diamond; }
		}

		internal override OfficeOpenXml.Core.ST_ShapeType? Type2007
		{
			get { return OfficeOpenXml.Core.ST_ShapeType.diamond; }
		}

		#endregion // Base class overrides
	}
}
