namespace Infragistics.Documents.Excel.Serialization
{
	/// <summary>
	/// The size of the character count in front of a string of a BIFF8 record (MS-XLS ShortXLUnicodeString: one byte,
	/// XLUnicodeString: two bytes).
	/// </summary>
	internal enum LengthType
	{
		EightBit,
		SixteenBit,
	}
}
