namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// The inverse colour transform (ECMA-376 CT_InverseTransform, the inv element). Has no members; the presence of
	/// the element is the whole meaning.
	/// </summary>
	internal class CT_InverseTransform
	{
	}
}
