/*
 * A worksheet shape that carries text and is drawn as an ellipse. It sends visitors to their
 * ellipse handler and reports the ellipse value for both the ShapeType and the Open XML
 * ST_ShapeType codes.
 */
namespace Infragistics.Documents.Excel.PredefinedShapes
{
	/// <summary> 
	/// Represents an Ellipse shape.
	/// </summary>
	public class EllipseShape : WorksheetShapeWithText
	{
		#region Constructor

		/// <summary>
		/// Constructs an <see cref="EllipseShape"/> object.
		/// </summary>
		public EllipseShape()
		{
		}

		/// <summary>
		/// Passes initializeDefaults on to the base constructor, while the public constructor uses
		/// the base's parameterless one.
		/// </summary>
		internal EllipseShape(bool initializeDefaults) : base( initializeDefaults )
		{
		}

		#endregion // Constructor


		#region Base class overrides

		internal override TResult Accept<TArg, TResult>(IWorksheetShapeVisitor<TArg, TResult> visitor, TArg argument = default(TArg))
		{
			return visitor.VisitEllipseShape( this, argument );
		}

		internal override ShapeType? Type2003
		{
			get { return ShapeType.Ellipse; }
		}

		internal override OfficeOpenXml.Core.ST_ShapeType? Type2007
		{
			get { return OfficeOpenXml.Core.ST_ShapeType.ellipse; }
		}

		#endregion // Base class overrides
	}
}
