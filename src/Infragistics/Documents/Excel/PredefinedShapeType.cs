namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The shapes that can be made by type (the classes of the PredefinedShapes namespace).
	/// </summary>
	// Each value is that of the shape's ShapeType, so a ShapeType converts to it by a cast and a ShapeType no
	// predefined shape has is not defined here.
	public enum PredefinedShapeType
	{
		Diamond = ShapeType.Diamond,
		Ellipse = ShapeType.Ellipse,
		Heart = ShapeType.Heart,
		IrregularSeal1 = ShapeType.IrregularSeal1,
		IrregularSeal2 = ShapeType.IrregularSeal2,
		LightningBolt = ShapeType.LightningBolt,
		Line = ShapeType.Line,
		Pentagon = ShapeType.Pentagon,
		Rectangle = ShapeType.Rectangle,
		RightTriangle = ShapeType.RightTriangle,
		StraightConnector1 = ShapeType.StraightConnector1,
	}
}
