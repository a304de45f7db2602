namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// What happened to a named reference the calculation engine is told of.
	/// </summary>
	internal enum ReferenceActionCode
	{
		Create,
		Remove,
	}
}
