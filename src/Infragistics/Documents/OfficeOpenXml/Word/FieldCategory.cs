namespace Infragistics.Documents.OfficeOpenXml.Word
{
	/// <summary>
	/// The group a field belongs to.
	/// </summary>
	public enum FieldCategory
	{
		LinksAndReferences,
	}
}
