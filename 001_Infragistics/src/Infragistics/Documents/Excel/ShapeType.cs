namespace Infragistics.Documents.Excel
{
	public enum ShapeType
	{
		HostControl,
		PictureFrame,
		TextBox,
		Pentagon,
		IrregularSeal2,
		IrregularSeal1,
		Line,
		Heart,
		StraightConnector1,
		Diamond,
		LightningBolt,
		Rectangle,
		RightTriangle,
		Ellipse,
	}
}
