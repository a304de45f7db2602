using System.Text;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// A workbook the formulas refer to ([MS-XLS] SupBook): the workbook itself (its sheet count and 0x0401), the
	/// add-in functions (0x3A01), another workbook (its encoded path and sheet names) or a DDE or OLE link (service
	/// or program and topic, no sheets). The EXTERNSHEET record and the EXTERNNAME records after it refer to the
	/// SupBooks by their order.
	/// </summary>
	internal class SUPBOOKRecord : Biff8RecordBase
	{
		private const ushort SelfReference = 0x0401;
		private const ushort AddInReference = 0x3A01;

		// The characters of an encoded path ([MS-XLS] VirtualPath): a path follows, a drive (with its root) follows,
		// the root of the drive, the separator.
		private const char EncodedPath = '\x01';
		private const char Volume = '\x01';
		private const char Root = '\x02';
		private const char Separator = '\x03';

		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
			Biff8RecordStream stream = loadManager.CurrentRecordStream;
			Workbook workbook = loadManager.Workbook;
			ushort ctab = stream.ReadUInt16();
			ushort cch = stream.ReadUInt16();

			WorkbookReferenceBase reference;
			if ( cch == SelfReference )
			{
				reference = workbook.CurrentWorkbookReference;
			}
			else if ( cch == AddInReference )
			{
				reference = workbook.AddInFunctionsWorkbookReference;
			}
			else
			{
				string virtPath = stream.ReadFormattedString( cch ).UnformattedString;
				int separator = virtPath.IndexOf( Separator );

				if ( ctab == 0 && separator > 0 && virtPath[ 0 ] != EncodedPath )
				{
					reference = workbook.GetDdeWorkbookReference( virtPath.Substring( separator + 1 ), virtPath.Substring( 0, separator ) );
				}
				else
				{
					ExternalWorkbookReference external = (ExternalWorkbookReference)workbook.GetWorkbookReference( SUPBOOKRecord.DecodePath( virtPath ) );
					for ( int i = 0; i < ctab; i++ )
					{
						string sheetName = stream.ReadFormattedString( LengthType.SixteenBit ).UnformattedString;
						if ( external.WorksheetNames.Count < ctab )
							external.WorksheetNames.Add( sheetName );
					}

					reference = external;
				}
			}

			loadManager.WorkbookReferences.Add( reference );
			loadManager.PrepareForDataFromExternalWorkbook( reference );
		}

		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			WorkbookReferenceBase reference = saveManager.ContextStack.Get<WorkbookReferenceBase>();
			Biff8RecordStream stream = saveManager.CurrentRecordStream;

			if ( reference is CurrentWorkbookReference )
			{
				stream.Write( (ushort)reference.TargetWorkbook.Worksheets.Count );
				stream.Write( SelfReference );
				return;
			}

			if ( reference is AddInFunctionsWorkbookReference )
			{
				stream.Write( (ushort)1 );
				stream.Write( AddInReference );
				return;
			}

			ExternalWorkbookReference external = reference as ExternalWorkbookReference;
			DdeLinkWorkbookReference dde = reference as DdeLinkWorkbookReference;
			OleLinkWorkbookReference ole = reference as OleLinkWorkbookReference;

			string virtPath;
			if ( dde != null )
				virtPath = dde.Service + Separator + dde.Topic;
			else if ( ole != null )
				virtPath = ole.ProgId + Separator + ( ole.ObjectLink == null ? string.Empty : ole.ObjectLink.OriginalString );
			else
				virtPath = SUPBOOKRecord.EncodePath( reference.FileName ?? string.Empty );

			stream.Write( (ushort)( external != null ? external.WorksheetNames.Count : 0 ) );
			stream.Write( (ushort)virtPath.Length );
			stream.Write( virtPath );

			if ( external != null )
			{
				foreach ( string sheetName in external.WorksheetNames )
					stream.Write( sheetName, LengthType.SixteenBit );
			}
		}

		// The path of a file as the record encodes it: C:\Data\Book2.xls is \x01\x01CData\x03Book2.xls, \Data\Book2.xls
		// is \x01\x02Data\x03Book2.xls, a relative path keeps its text with the separators encoded.
		private static string EncodePath( string fileName )
		{
			StringBuilder path = new StringBuilder().Append( EncodedPath );
			int start = 0;
			if ( fileName.Length >= 2 && fileName[ 1 ] == ':' )
			{
				path.Append( Volume ).Append( fileName[ 0 ] );
				start = fileName.Length > 2 && ( fileName[ 2 ] == '\\' || fileName[ 2 ] == '/' ) ? 3 : 2;
			}
			else if ( fileName.Length > 0 && ( fileName[ 0 ] == '\\' || fileName[ 0 ] == '/' ) )
			{
				path.Append( Root );
				start = 1;
			}

			foreach ( char c in fileName.Substring( start ) )
				path.Append( c == '\\' || c == '/' ? Separator : c );

			return path.ToString();
		}

		// The file name of an encoded path (a path that does not begin with the encoding mark is the name itself).
		private static string DecodePath( string virtPath )
		{
			if ( virtPath.Length == 0 || virtPath[ 0 ] != EncodedPath )
				return virtPath;

			StringBuilder fileName = new StringBuilder();
			for ( int i = 1; i < virtPath.Length; i++ )
			{
				char c = virtPath[ i ];
				if ( c == Volume && i + 1 < virtPath.Length )
					fileName.Append( virtPath[ ++i ] ).Append( ":\\" );
				else if ( c == Separator || c == Root )
					fileName.Append( '\\' );
				else
					fileName.Append( c );
			}

			return fileName.ToString();
		}

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.SUPBOOK; }
		}
	}
}
