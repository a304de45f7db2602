namespace Infragistics.Documents.Core.MsoCrypto
{
	/// <summary>
	/// The encryption of an Office Open XML package stored in a compound file ([MS-OFFCRYPTO] 2.3.4.5
	/// standard encryption, 2.3.4.10 agile encryption).
	/// </summary>
	public enum OleDataSpacesEncryptionMode
	{
		Standard,
		Agile,
	}
}
