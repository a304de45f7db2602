namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// The values of the simple type TextCapsType of ECMA-376 (Office Open XML), named as in the schema.
	/// </summary>
	internal enum ST_TextCapsType
	{
		none,
		small,
		all,
	}
}
