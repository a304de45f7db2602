using System;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Thrown when a password given to unprotect a workbook or sheet, or to open an encrypted file, is not the one it
	/// was protected with.
	/// </summary>
	[Serializable]
	public class InvalidPasswordException : Exception
	{
		public InvalidPasswordException()
			: base( Utilities.GetString( "LE_InvalidPasswordException_Message" ) )
		{
		}
	}
}
