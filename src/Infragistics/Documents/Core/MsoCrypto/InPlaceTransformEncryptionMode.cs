namespace Infragistics.Documents.Core.MsoCrypto
{
	/// <summary>
	/// The encryption of a BIFF8 workbook stream saved with an open password ([MS-OFFCRYPTO] 2.3.6.2 RC4 encryption,
	/// 2.3.6.1 XOR obfuscation).
	/// </summary>
	internal enum InPlaceTransformEncryptionMode
	{
		RC4,
		XorObfuscation,
	}
}
