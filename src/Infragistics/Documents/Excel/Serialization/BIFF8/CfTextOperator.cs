namespace Infragistics.Documents.Excel.Serialization.BIFF8
{
	/// <summary>
	/// The comparison of a "contains text" rule: the parameters of the template ([MS-XLS] CFTextTemplateParams).
	/// </summary>
	internal enum CfTextOperator : ushort
	{
		Contains = 0x0000,
		NotContains = 0x0001,
		BeginsWith = 0x0002,
		EndsWith = 0x0003,
	}
}
