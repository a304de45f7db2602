namespace Infragistics.Documents.Core.StructuredStorage
{
	using System;

	/// <summary>
	/// The document summary information property set ([MS-OLEPS] 3.2, the "\x0005DocumentSummaryInformation" stream;
	/// the user-defined property set that may follow it is not kept).
	/// </summary>
	internal sealed class DocumentSummaryInformation : PropertySetStream<DocumentSummaryPropertyType>
	{
		// FMTID_DocSummaryInformation
		private static readonly Guid FMTID = new Guid( "D5CDD502-2E9C-101B-9397-08002B2CF9AE" );

		protected override Guid FormatId
		{
			get { return FMTID; }
		}
	}

	/// <summary>
	/// The property identifiers of the document summary information property set ([MS-OLEPS] 2.25.2, PIDDSI_*) the
	/// document properties read and write.
	/// </summary>
	internal enum DocumentSummaryPropertyType : uint
	{
		Category = 0x02,
		Manager = 0x0E,
		Company = 0x0F,
		// PIDDSI_CONTENTSTATUS
		Status = 0x1B,
	}
}
