using System.ComponentModel;
using Infragistics.Documents.Excel.PredefinedShapes;

namespace Infragistics.Documents.Excel
{
	// The double dispatch of the shape visitors, and the shapes of the predefined types.
	public abstract partial class WorksheetShape
	{
		#region Methods

		/// <summary>
		/// Calls the visitor's method for the kind of the shape.
		/// </summary>
		internal abstract TResult Accept<TArg, TResult>( IWorksheetShapeVisitor<TArg, TResult> visitor, TArg argument = default( TArg ) );

		/// <summary>
		/// Makes a shape of the predefined type.
		/// </summary>
		internal static WorksheetShape CreatePredefinedShape( PredefinedShapeType shapeType, bool initializeDefaults )
		{
			switch ( shapeType )
			{
				case PredefinedShapeType.Diamond:				return new DiamondShape( initializeDefaults );
				case PredefinedShapeType.Ellipse:				return new EllipseShape( initializeDefaults );
				case PredefinedShapeType.Heart:					return new HeartShape( initializeDefaults );
				case PredefinedShapeType.IrregularSeal1:		return new IrregularSeal1Shape( initializeDefaults );
				case PredefinedShapeType.IrregularSeal2:		return new IrregularSeal2Shape( initializeDefaults );
				case PredefinedShapeType.LightningBolt:			return new LightningBoltShape( initializeDefaults );
				case PredefinedShapeType.Line:					return new LineShape( initializeDefaults );
				case PredefinedShapeType.Pentagon:				return new PentagonShape( initializeDefaults );
				case PredefinedShapeType.Rectangle:				return new RectangleShape( initializeDefaults );
				case PredefinedShapeType.RightTriangle:			return new RightTriangleShape( initializeDefaults );
				case PredefinedShapeType.StraightConnector1:	return new StraightConnector1Shape( initializeDefaults );
				default:
					throw new InvalidEnumArgumentException( "shapeType", (int)shapeType, typeof( PredefinedShapeType ) );
			}
		}

		#endregion // Methods
	}
}
