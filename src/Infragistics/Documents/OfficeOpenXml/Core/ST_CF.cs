namespace Infragistics.Documents.OfficeOpenXml.Core
{
	// The clipboard format of a picture control's image (x:CF, ECMA-376 Part 4, ST_CF): the value names are written
	// as they stand.
	internal enum ST_CF
	{
		PictOld,
		Pict,
		Bitmap,
		PictPrint,
		PictScreen,
	}
}
