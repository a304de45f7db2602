namespace Infragistics.Documents.OfficeOpenXml.Excel
{
	// The kind of a legacy (VML) shape's spreadsheet object (the ObjectType of x:ClientData, ECMA-376 Part 4,
	// ST_ObjectType); the value names are written as they stand.
	internal enum ST_ObjectType
	{
		Note,
		Button,
		Checkbox,
		Dialog,
		Drop,
		Edit,
		GBox,
		Label,
		LineA,
		List,
		Movie,
		Pict,
		Radio,
		RectA,
		Scroll,
		Spin,
		Shape,
		Group,
		Rect,
	}
}
