namespace Infragistics.Documents.Core.StructuredStorage
{
	using System;

	/// <summary>
	/// The summary information property set ([MS-OLEPS] 3.2, the "\x0005SummaryInformation" stream).
	/// </summary>
	internal sealed class SummaryInformation : PropertySetStream<SummaryPropertyType>
	{
		// FMTID_SummaryInformation
		private static readonly Guid FMTID = new Guid( "F29F85E0-4FF9-1068-AB91-08002B27B3D9" );

		protected override Guid FormatId
		{
			get { return FMTID; }
		}
	}

	/// <summary>
	/// The property identifiers of the summary information property set ([MS-OLEPS] 2.25.1, PIDSI_*) the document
	/// properties read and write.
	/// </summary>
	internal enum SummaryPropertyType : uint
	{
		Title = 0x02,
		Subject = 0x03,
		Author = 0x04,
		Keywords = 0x05,
		Comments = 0x06,
	}
}
