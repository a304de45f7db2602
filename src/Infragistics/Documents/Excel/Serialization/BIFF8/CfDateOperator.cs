namespace Infragistics.Documents.Excel.Serialization.BIFF8
{
	/// <summary>
	/// The period of a date rule: the parameters of the date templates ([MS-XLS] CFDateTemplateParams).
	/// </summary>
	internal enum CfDateOperator : ushort
	{
		Today = 0x0000,
		Yesterday = 0x0001,
		Last7Days = 0x0002,
		ThisWeek = 0x0003,
		LastWeek = 0x0004,
		LastMonth = 0x0005,
		Tomorrow = 0x0006,
		NextWeek = 0x0007,
		NextMonth = 0x0008,
		ThisMonth = 0x0009,
	}
}
