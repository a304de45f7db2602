/*
 * Public enum naming three Office applications: Excel, Word and PowerPoint.
 */
namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
	public enum OfficeApplication
	{
		Excel,
		Word,
		PowerPoint,
	}
}
