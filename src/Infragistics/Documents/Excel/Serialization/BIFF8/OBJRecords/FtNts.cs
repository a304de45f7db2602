using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.OBJRecords
{
	/// <summary>
	/// The properties of a comment object ([MS-XLS] FtNts): its identifier and whether it is shared.
	/// </summary>
	internal sealed class FtNts
	{
		public Guid guid;
		public ushort fSharedNote;
		public uint unused;
	}
}
