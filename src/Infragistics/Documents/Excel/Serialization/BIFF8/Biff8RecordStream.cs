using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Infragistics.Documents.Core.MsoCrypto;
using Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords;

namespace Infragistics.Documents.Excel.Serialization.BIFF8
{
	/// <summary>
	/// A record of a BIFF8 workbook stream with its CONTINUE records ([MS-XLS] 2.1.4), read from the workbook stream of
	/// a load manager or written to that of a save manager. The stream is the manager's current record stream while it
	/// is open.
	/// </summary>
	internal partial class Biff8RecordStream : BiffRecordStream
	{
		#region Constants

		/// <summary>The type of the record that carries on the data of the record before it.</summary>
		public const ushort ContinueRecordType = 0x003C;

		#endregion // Constants

		#region Member Variables

		private readonly WorkbookLoadManagerExcel2003 _loadManager;
		private readonly WorkbookSaveManagerExcel2003 _saveManager;
		private readonly InPlaceTransform _writeTransform;

		#endregion // Member Variables

		#region Static Variables

		private static readonly Guid UrlMonikerClsid = new Guid( 0x79EAC9E0, 0xBAF9, 0x11CE, 0x8C, 0x82, 0x00, 0xAA, 0x00, 0x4B, 0xA9, 0x0B );
		// The single-byte characters of a file moniker's path.
		private static readonly Encoding AnsiEncoding = Encoding.GetEncoding( "iso-8859-1" );
		private static readonly Guid FileMonikerClsid = new Guid( 0x00000303, 0x0000, 0x0000, 0xC0, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x46 );

		#endregion // Static Variables

		#region Constructors

		/// <summary>
		/// Opens the record at the position of the load manager's workbook stream.
		/// </summary>
		public Biff8RecordStream( WorkbookLoadManagerExcel2003 loadManager )
			: base( loadManager.WorkbookStream, ContinueRecordType )
		{
			_loadManager = loadManager;
			loadManager.OnRecordLoading( this );
		}

		/// <summary>
		/// Opens a record of the type for the save manager; it is written to the workbook stream when disposed.
		/// </summary>
		public Biff8RecordStream( WorkbookSaveManagerExcel2003 saveManager, BIFF8RecordType recordType )
			: base( saveManager.WorkbookStream, (ushort)recordType, ContinueRecordType )
		{
			_saveManager = saveManager;

			// The records after the FILEPASS record are encrypted (the FILEPASS record sets the transform as it is saved).
			_writeTransform = saveManager.WriteRecordTransform;
			saveManager.OnRecordSaving( this );
		}

		#endregion // Constructors

		#region Properties

		public new Biff8RecordStream ParentStream
		{
			get { return (Biff8RecordStream)base.ParentStream; }
		}

		public BIFF8RecordType RecordType
		{
			get { return (BIFF8RecordType)this.RecordTypeValue; }
		}

		public override WorkbookSerializationManager SaveManager
		{
			get { return _saveManager; }
		}

		public override InPlaceTransform Transform
		{
			get
			{
				InPlaceTransform transform = _loadManager != null ? _loadManager.ReadRecordTransform : _writeTransform;
				return transform ?? InPlaceTransform.NoTransform;
			}
		}

		#endregion // Properties

		#region Methods

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );

			if ( disposing )
			{
				if ( _loadManager != null && _loadManager.CurrentRecordStream == this )
					_loadManager.OnRecordLoaded( this );
				else if ( _saveManager != null && _saveManager.CurrentRecordStream == this )
					_saveManager.OnRecordSaved( this );
			}
		}

		#region Future records

		/// <summary>
		/// Reads the header of a future record ([MS-XLS] FrtHeader): its type, flags and 8 reserved bytes.
		/// </summary>
		public void ReadFrtHeader()
		{
			this.ReadBytes( 12 );
		}

		/// <summary>
		/// Writes the header of a future record ([MS-XLS] FrtHeader) for the record of this stream.
		/// </summary>
		public void WriteFrtHeader()
		{
			this.Write( (ushort)this.RecordType );
			this.Write( new byte[ 10 ] );
		}

		/// <summary>Reads a string with a 2-byte character count and 2-byte characters ([MS-XLS] LPWideString).</summary>
		public string ReadLPWideString()
		{
			return this.ReadUnicodeString( this.ReadUInt16() );
		}

		/// <summary>Writes a string with a 2-byte character count and 2-byte characters ([MS-XLS] LPWideString).</summary>
		public void WriteLPWideString( string value )
		{
			this.WriteUnicodeString( value );
		}

		/// <summary>
		/// Reads the header of a future record that names a range ([MS-XLS] FrtRefHeaderNoGrbit): its type and the
		/// range of the worksheet.
		/// </summary>
		public WorksheetRegion ReadFrtRefHeaderNoGrbit( Worksheet worksheet )
		{
			this.ReadUInt16();
			return this.ReadRef8U( worksheet );
		}

		/// <summary>
		/// Writes the header of a future record that names a range ([MS-XLS] FrtRefHeaderNoGrbit).
		/// </summary>
		public void WriteFrtRefHeaderNoGrbit( WorksheetRegion region )
		{
			this.Write( (ushort)this.RecordType );
			this.WriteRef8U( region );
		}

		/// <summary>
		/// Reads a colour ([MS-XLS] CFColor): its type, the palette index, LongRGBA or theme index, and its tint.
		/// </summary>
		public WorkbookColorInfo ReadCFColor()
		{
			XColorType type = (XColorType)this.ReadUInt32();
			uint value = this.ReadUInt32();
			return Utilities.ResolveXColor( _loadManager.Workbook, type, value, this.ReadDouble() );
		}

		#endregion // Future records

		#region Hyperlinks

		/// <summary>
		/// Reads a range as its first and last rows and first and last columns, 2 bytes each ([MS-XLS] Ref8U).
		/// </summary>
		public WorksheetRegion ReadRef8U( Worksheet worksheet )
		{
			int firstRow = this.ReadUInt16();
			int lastRow = this.ReadUInt16();
			int firstColumn = this.ReadUInt16();
			int lastColumn = this.ReadUInt16();
			return worksheet.GetCachedRegion( firstRow, firstColumn, lastRow, lastColumn );
		}

		/// <summary>
		/// Writes a range as its first and last rows and first and last columns, 2 bytes each ([MS-XLS] Ref8U).
		/// </summary>
		public void WriteRef8U( WorksheetRegion region )
		{
			this.Write( (ushort)region.FirstRow );
			this.Write( (ushort)region.LastRow );
			this.Write( (ushort)region.FirstColumn );
			this.Write( (ushort)region.LastColumn );
		}

		/// <summary>
		/// Reads a string of 2-byte characters with the number of characters, the closing null included, before it
		/// ([MS-OSHARED] HyperlinkString).
		/// </summary>
		public string ReadHyperlinkString()
		{
			string value = this.ReadUnicodeString( (int)this.ReadUInt32() );
			int end = value.IndexOf( '\0' );
			return end < 0 ? value : value.Substring( 0, end );
		}

		/// <summary>
		/// Writes a string as a HyperlinkString ([MS-OSHARED]): the number of characters with the closing null, the
		/// characters and the null.
		/// </summary>
		public void WriteHyperlinkString( string value )
		{
			value = value ?? string.Empty;
			this.Write( (uint)( value.Length + 1 ) );
			this.WriteNullTerminatedUnicodeString( value );
		}

		/// <summary>
		/// Reads the target of a hyperlink kept as an OLE moniker ([MS-OSHARED] HyperlinkMoniker): the address of a
		/// URL moniker or the path of a file moniker; null for the other monikers, which are not read.
		/// </summary>
		public string ReadHyperlinkMoniker()
		{
			Guid monikerClsid = new Guid( this.ReadBytes( 16 ) );

			if ( monikerClsid == Biff8RecordStream.UrlMonikerClsid )
			{
				long end = this.ReadUInt32() + this.Position;
				string url = this.ReadNullTerminatedUnicodeString();

				// The URL may be followed by a GUID, a version and flags.
				this.Position = Math.Min( end, this.Length );
				return url;
			}

			if ( monikerClsid == Biff8RecordStream.FileMonikerClsid )
			{
				int parentCount = this.ReadUInt16();
				byte[] ansiPath = this.ReadBytes( (int)this.ReadUInt32() );
				string path = Biff8RecordStream.AnsiEncoding.GetString( ansiPath ).TrimEnd( '\0' );

				// The end of the server part, the version, 20 reserved bytes.
				this.ReadBytes( 24 );
				if ( this.ReadUInt32() > 0 )
				{
					int unicodePathLength = (int)this.ReadUInt32();
					this.ReadUInt16();
					path = this.ReadUnicodeString( unicodePathLength / 2 );
				}

				StringBuilder builder = new StringBuilder();
				for ( int i = 0; i < parentCount; i++ )
					builder.Append( "..\\" );

				return builder.Append( path ).ToString();
			}

			return null;
		}

		/// <summary>
		/// Writes the target of a hyperlink as an OLE moniker ([MS-OSHARED] HyperlinkMoniker): an absolute address
		/// other than a file's as a URL moniker, a path as a file moniker.
		/// </summary>
		public void WriteHyperlinkMoniker( string target )
		{
			Uri uri;
			if ( Uri.TryCreate( target, UriKind.Absolute, out uri ) && uri.IsFile == false )
			{
				this.Write( Biff8RecordStream.UrlMonikerClsid.ToByteArray() );
				this.Write( (uint)( ( target.Length + 1 ) * 2 ) );
				this.WriteNullTerminatedUnicodeString( target );
				return;
			}

			string path = uri != null ? uri.LocalPath : target;
			int parentCount = 0;
			while ( path.StartsWith( "..\\" ) || path.StartsWith( "../" ) )
			{
				path = path.Substring( 3 );
				parentCount++;
			}

			byte[] ansiPath = Biff8RecordStream.AnsiEncoding.GetBytes( path + "\0" );
			bool isAnsi = Biff8RecordStream.AnsiEncoding.GetString( ansiPath, 0, ansiPath.Length - 1 ) == path;

			this.Write( Biff8RecordStream.FileMonikerClsid.ToByteArray() );
			this.Write( (ushort)parentCount );
			this.Write( (uint)ansiPath.Length );
			this.Write( ansiPath );
			this.Write( (ushort)0xFFFF );
			this.Write( (ushort)0xDEAD );
			this.Write( new byte[ 20 ] );

			// A path that the code page cannot hold follows in 2-byte characters.
			if ( isAnsi )
			{
				this.Write( 0u );
				return;
			}

			byte[] unicodePath = Encoding.Unicode.GetBytes( path );
			this.Write( (uint)( unicodePath.Length + 6 ) );
			this.Write( (uint)unicodePath.Length );
			this.Write( (ushort)3 );
			this.Write( unicodePath );
		}

		/// <summary>
		/// Reads a time as the number of 100-nanosecond intervals since 1601 (UTC) ([MS-DTYP] FILETIME); a value out of
		/// range gives the default time.
		/// </summary>
		public DateTime ReadFileTime()
		{
			long value = (long)( this.ReadUInt32() | ( (ulong)this.ReadUInt32() << 32 ) );
			return 0 <= value && value <= DateTime.MaxValue.ToFileTimeUtc() ? DateTime.FromFileTimeUtc( value ) : new DateTime();
		}

		/// <summary>Reads 2-byte characters up to and with a null character.</summary>
		public string ReadNullTerminatedUnicodeString()
		{
			return Infragistics.Documents.Core.Utilities.ReadNullTerminatedUnicodeString( new BinaryReader( this ) );
		}

		/// <summary>Writes the 2-byte characters of the string and a null character.</summary>
		public void WriteNullTerminatedUnicodeString( string value )
		{
			Infragistics.Documents.Core.Utilities.WriteNullTerminatedUnicodeString( new BinaryWriter( this ), value );
		}

		#endregion // Hyperlinks

		#region Encryption

		/// <summary>Reads the version of an encryption ([MS-OFFCRYPTO] Version).</summary>
		public CryptoVersion ReadVersion()
		{
			return CryptoVersion.Read( new BinaryReader( this ) );
		}

		public void Write( CryptoVersion version )
		{
			version.Write( new BinaryWriter( this ) );
		}

		/// <summary>Reads an encryption header ([MS-OFFCRYPTO] EncryptionHeader).</summary>
		public EncryptionHeader ReadEncryptionHeader()
		{
			return EncryptionHeader.Read( new BinaryReader( this ) );
		}

		/// <summary>
		/// Reads an encryption verifier ([MS-OFFCRYPTO] EncryptionVerifier) whose encrypted verifier hash has the size.
		/// </summary>
		public EncryptionVerifier ReadEncryptionVerifier( int encryptedVerifierHashSize )
		{
			return EncryptionVerifier.Read( new BinaryReader( this ), encryptedVerifierHashSize );
		}

		#endregion // Encryption

		#region XFProps

		/// <summary>
		/// Reads the formatting properties of a style or differential format ([MS-XLS] XFProps): 2 reserved bytes, the
		/// number of properties and each property's type, size and data. Properties of other types are skipped.
		/// </summary>
		public XFProp[] ReadXFProps()
		{
			this.ReadUInt16();
			int count = this.ReadUInt16();
			List<XFProp> props = new List<XFProp>( count );

			for ( int i = 0; i < count && this.Position + 4 <= this.Length; i++ )
			{
				XFPropType type = (XFPropType)this.ReadUInt16();
				int size = this.ReadUInt16();
				long end = this.Position + size - 4;

				XFProp prop = this.ReadXFProp( type );
				if ( prop != null )
					props.Add( prop );

				this.Position = end;
			}

			return props.ToArray();
		}

		private XFProp ReadXFProp( XFPropType type )
		{
			switch ( type )
			{
				case XFPropType.PatternFill:
					return new XFPropFillPattern( Biff8RecordStream.GetFillPattern( this.ReadByte() ) );

				case XFPropType.GradientStop:
					this.ReadUInt16();
					double position = this.ReadDouble();
					return new XFPropGradientStopLoaded( this.ReadXFPropColor(), position );

				case XFPropType.FontColor:
					return new XFPropColorLoaded( type, this.ReadXFPropColor() );

				case XFPropType.TopBorderLineStyle:
				case XFPropType.BottomBorderLineStyle:
				case XFPropType.LeftBorderLineStyle:
				case XFPropType.RightBorderLineStyle:
				case XFPropType.DiagonalBorderLineStyle:
					XFPropColorInfo color = this.ReadXFPropColor();
					return new XFPropBorderLoaded( type, color, Biff8RecordStream.GetBorderStyle( this.ReadUInt16() ) );

				case XFPropType.DiagonalBorderUp:
				case XFPropType.DiagonalBorderDown:
				case XFPropType.ShrinkToFit:
				case XFPropType.Locked:
					return new XFPropBool( type, this.ReadByte() );

				case XFPropType.FontBold:
					return new XFPropFontBold( this.ReadUInt16() );

				case XFPropType.TextIndentationLevelRelative:
					return new XFPropTextIndentationLevelRelative( this.ReadInt16() );

				default:
					return null;
			}
		}

		// An XFPropColor: the flags with the colour type, the palette index, the tint and the LongRGBA.
		private XFPropColorInfo ReadXFPropColor()
		{
			XFPropColorInfo color = new XFPropColorInfo();
			color.temp8 = this.ReadByte();
			color.icv = this.ReadByte();
			color.nTintShade = this.ReadInt16();
			color.dwRgba = this.ReadUInt32();
			return color;
		}

		/// <summary>
		/// Applies the formatting properties to the format.
		/// </summary>
		public static void ApplyXFProps( Workbook workbook, WorksheetCellFormatData format, bool isUserFill, XFProp[] props )
		{
			if ( props == null )
				return;

			foreach ( XFProp prop in props )
				prop.ApplyTo( workbook, format );
		}

		/// <summary>
		/// Writes the formatting properties the format sets ([MS-XLS] XFProps): its fill pattern, font colour and
		/// weight, borders, shrinking and locking.
		/// </summary>
		public void WriteXFProps( WorksheetCellFormatData format )
		{
			Workbook workbook = this.SaveManager.Workbook;
			List<KeyValuePair<XFPropType, byte[]>> props = new List<KeyValuePair<XFPropType, byte[]>>();

			CellFillPattern fill = format.Fill as CellFillPattern;
			if ( fill != null )
				props.Add( new KeyValuePair<XFPropType, byte[]>( XFPropType.PatternFill, new byte[] { (byte)XFRecord.GetFillPatternValue( fill.PatternStyle ) } ) );

			if ( format.Font.ColorInfo != null )
				props.Add( new KeyValuePair<XFPropType, byte[]>( XFPropType.FontColor, Biff8RecordStream.GetXFPropColor( workbook, format.Font.ColorInfo, ColorableItem.CellFont ) ) );

			if ( format.Font.Bold != ExcelDefaultableBoolean.Default )
				props.Add( new KeyValuePair<XFPropType, byte[]>( XFPropType.FontBold, BitConverter.GetBytes( (ushort)( format.Font.Bold == ExcelDefaultableBoolean.True ? 700 : 400 ) ) ) );

			this.AddBorderProp( props, XFPropType.TopBorderLineStyle, format.TopBorderStyle, format.TopBorderColorInfo );
			this.AddBorderProp( props, XFPropType.BottomBorderLineStyle, format.BottomBorderStyle, format.BottomBorderColorInfo );
			this.AddBorderProp( props, XFPropType.LeftBorderLineStyle, format.LeftBorderStyle, format.LeftBorderColorInfo );
			this.AddBorderProp( props, XFPropType.RightBorderLineStyle, format.RightBorderStyle, format.RightBorderColorInfo );

			if ( format.ShrinkToFit != ExcelDefaultableBoolean.Default )
				props.Add( new KeyValuePair<XFPropType, byte[]>( XFPropType.ShrinkToFit, new byte[] { format.ShrinkToFit == ExcelDefaultableBoolean.True ? (byte)1 : (byte)0 } ) );

			if ( format.Locked != ExcelDefaultableBoolean.Default )
				props.Add( new KeyValuePair<XFPropType, byte[]>( XFPropType.Locked, new byte[] { format.Locked == ExcelDefaultableBoolean.True ? (byte)1 : (byte)0 } ) );

			this.Write( (ushort)0 );
			this.Write( (ushort)props.Count );
			foreach ( KeyValuePair<XFPropType, byte[]> prop in props )
			{
				this.Write( (ushort)prop.Key );
				this.Write( (ushort)( prop.Value.Length + 4 ) );
				this.Write( prop.Value );
			}
		}

		private void AddBorderProp( List<KeyValuePair<XFPropType, byte[]>> props, XFPropType type, CellBorderLineStyle style, WorkbookColorInfo color )
		{
			if ( style == CellBorderLineStyle.Default )
				return;

			byte[] data = new byte[ 10 ];
			Buffer.BlockCopy( Biff8RecordStream.GetXFPropColor( this.SaveManager.Workbook, color, ColorableItem.CellBorder ), 0, data, 0, 8 );
			Buffer.BlockCopy( BitConverter.GetBytes( (ushort)XFRecord.GetBorderStyleValue( style ) ), 0, data, 8, 2 );
			props.Add( new KeyValuePair<XFPropType, byte[]>( type, data ) );
		}

		// An XFPropColor of a palette colour (XColorType 1) or an automatic colour (0).
		private static byte[] GetXFPropColor( Workbook workbook, WorkbookColorInfo color, ColorableItem item )
		{
			byte[] data = new byte[ 8 ];
			if ( color == null || color.IsAutomatic )
				return data;

			data[ 0 ] = (int)XColorType.Indexed << 1;
			data[ 1 ] = (byte)WorkbookColorPalette.FindIndex( workbook, color, item );
			return data;
		}

		// The fill patterns in the order of the MS-XLS FillPattern values.
		internal static readonly FillPatternStyle[] FillPatterns = new FillPatternStyle[]
		{
			FillPatternStyle.None, FillPatternStyle.Solid, FillPatternStyle.Gray50percent, FillPatternStyle.Gray75percent,
			FillPatternStyle.Gray25percent, FillPatternStyle.HorizontalStripe, FillPatternStyle.VerticalStripe,
			FillPatternStyle.ReverseDiagonalStripe, FillPatternStyle.DiagonalStripe, FillPatternStyle.DiagonalCrosshatch,
			FillPatternStyle.ThickDiagonalCrosshatch, FillPatternStyle.ThinHorizontalStripe, FillPatternStyle.ThinVerticalStripe,
			FillPatternStyle.ThinReverseDiagonalStripe, FillPatternStyle.ThinDiagonalStripe, FillPatternStyle.ThinHorizontalCrosshatch,
			FillPatternStyle.ThinDiagonalCrosshatch, FillPatternStyle.Gray12percent, FillPatternStyle.Gray6percent,
		};

		// The border line styles in the order of the MS-XLS BorderStyle values.
		internal static readonly CellBorderLineStyle[] BorderStyles = new CellBorderLineStyle[]
		{
			CellBorderLineStyle.None, CellBorderLineStyle.Thin, CellBorderLineStyle.Medium, CellBorderLineStyle.Dashed,
			CellBorderLineStyle.Dotted, CellBorderLineStyle.Thick, CellBorderLineStyle.Double, CellBorderLineStyle.Hair,
			CellBorderLineStyle.MediumDashed, CellBorderLineStyle.DashDot, CellBorderLineStyle.MediumDashDot,
			CellBorderLineStyle.DashDotDot, CellBorderLineStyle.MediumDashDotDot, CellBorderLineStyle.SlantedDashDot,
		};

		/// <summary>The fill pattern of an MS-XLS FillPattern value.</summary>
		public static FillPatternStyle GetFillPattern( int value )
		{
			return 0 <= value && value < FillPatterns.Length ? FillPatterns[ value ] : FillPatternStyle.None;
		}

		/// <summary>The border line style of an MS-XLS BorderStyle value.</summary>
		public static CellBorderLineStyle GetBorderStyle( int value )
		{
			return 0 <= value && value < BorderStyles.Length ? BorderStyles[ value ] : CellBorderLineStyle.None;
		}

		#endregion // XFProps

		/// <summary>
		/// Gives a loaded run the font of its index (the FONT records in order, where index 4 is not used).
		/// </summary>
		protected override void OnFormattingRunLoaded( FormattedStringRun run, int fontIndex )
		{
			if ( _loadManager == null )
				return;

			int index = _loadManager.GetFontListIndex( fontIndex );
			if ( 0 <= index && index < _loadManager.Fonts.Count )
				run.GetFontInternal( _loadManager.Workbook ).SetFontFormatting( _loadManager.Fonts[ index ] );
		}

		/// <summary>
		/// Gets the runs of a string to write, each with the index of its font among the fonts of the save.
		/// </summary>
		protected override List<KeyValuePair<int, int>> GetFormattingRuns( StringElement element )
		{
			List<KeyValuePair<int, int>> runs = new List<KeyValuePair<int, int>>();
			FormattedStringElement formatted = element as FormattedStringElement;
			if ( _saveManager == null || formatted == null || formatted.HasFormatting == false )
				return runs;

			foreach ( FormattingRunBase run in formatted.FormattingRuns )
			{
				if ( run.HasFont == false )
					continue;

				WorkbookFontProxy font = run.GetFontInternal( _saveManager.Workbook );
				runs.Add( new KeyValuePair<int, int>( run.FirstFormattedCharInOwner, _saveManager.GetFontIndex( font ) ) );
			}

			return runs;
		}

		#endregion // Methods
	}
}
