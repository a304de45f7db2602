namespace Infragistics.Documents.Excel
{
	// The shape types of the .xls drawing records (MS-ODRAW 2.4.24 MSOSPT): the values are those of the format.
	public enum ShapeType
	{
		HostControl = 201,
		PictureFrame = 75,
		TextBox = 202,
		Pentagon = 56,
		IrregularSeal2 = 72,
		IrregularSeal1 = 71,
		Line = 20,
		Heart = 74,
		StraightConnector1 = 32,
		Diamond = 4,
		LightningBolt = 73,
		Rectangle = 1,
		RightTriangle = 6,
		Ellipse = 3,
	}
}
