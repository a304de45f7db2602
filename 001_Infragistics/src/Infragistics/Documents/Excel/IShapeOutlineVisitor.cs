namespace Infragistics.Documents.Excel
{
	internal interface IShapeOutlineVisitor
	{
	}
}
