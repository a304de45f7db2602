using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Security.Cryptography;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords
{
	/// <summary>
	/// A picture of the drawing group ([MS-ODRAW] OfficeArtFBSE): its type, id, size and number of uses, with the
	/// picture's data in the record that follows it (OfficeArtBlip). JPEG, PNG, DIB and TIFF pictures are read (a
	/// metafile gives no image); a save writes JPEG pictures as they are and any other as PNG.
	/// </summary>
	internal class BStoreEntry : EscherRecordBase
	{
		#region Constants

		private const byte BlipTypeJpeg = 5;			// msoblipJPEG
		private const byte BlipTypePng = 6;				// msoblipPNG
		private const ushort JpegInstance = 0x46A;		// the instance of an OfficeArtBlipJPEG with one id
		private const ushort PngInstance = 0x6E0;		// the instance of an OfficeArtBlipPNG with one id

		#endregion // Constants

		#region Member Variables

		private readonly WorkbookSerializationDataExcel2003.ImageHolder image;
		private readonly bool isJpeg;
		private readonly byte[] data;
		private readonly byte[] id;

		#endregion // Member Variables

		#region Constructors

		public BStoreEntry( byte version, ushort instance, uint recordLength )
			: base( version, instance, recordLength )
		{
		}

		public BStoreEntry( WorkbookSerializationDataExcel2003.ImageHolder image )
			: base( 2, 0, 0 )
		{
			this.image = image;
			this.isJpeg = image.Image.RawFormat.Guid == ImageFormat.Jpeg.Guid;

			using ( MemoryStream stream = new MemoryStream() )
			{
				Utilities.SaveImage( image.Image, this.isJpeg ? ImageFormat.Jpeg : ImageFormat.Png, stream );
				this.data = stream.ToArray();
			}

			using ( MD5 md5 = MD5.Create() )
				this.id = md5.ComputeHash( this.data );

			this.RecordLength = (uint)( 36 + HeaderLength + this.BlipLength );
		}

		#endregion // Constructors

		#region Properties

		// The length of the data of the picture's record: its id, its tag and the picture.
		private int BlipLength
		{
			get { return 16 + 1 + this.data.Length; }
		}

		public override EscherRecordType Type
		{
			get { return EscherRecordType.BStoreEntry; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Reads the entry and the picture after it into the load manager's images (a picture that cannot be read as
		/// an image with none).
		/// </summary>
		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
			Biff8RecordStream stream = loadManager.CurrentRecordStream;
			long end = stream.Position + this.RecordLength;

			stream.ReadBytes( 20 );						// btWin32, btMacOS, rgbUid, tag
			stream.ReadUInt32();						// size
			uint referenceCount = stream.ReadUInt32();
			stream.ReadUInt32();						// foDelay
			stream.ReadByte();
			int nameLength = stream.ReadByte();
			stream.ReadBytes( 2 + nameLength );

			Image picture = null;
			if ( stream.Position + HeaderLength <= Math.Min( end, stream.Length ) )
			{
				ushort blipInstance = (ushort)( stream.ReadUInt16() >> 4 );
				EscherRecordType blipType = (EscherRecordType)stream.ReadUInt16();
				int blipLength = (int)stream.ReadUInt32();
				picture = BStoreEntry.ReadPicture( stream, blipType, blipInstance, blipLength );
			}

			loadManager.Images.Add( new WorkbookSerializationDataExcel2003.ImageHolder( picture, referenceCount ) );
		}

		// The image of a picture record's data; null for a metafile or data that is no image.
		private static Image ReadPicture( Biff8RecordStream stream, EscherRecordType type, ushort instance, int length )
		{
			switch ( type )
			{
				case EscherRecordType.BlipJpeg:
				case EscherRecordType.BlipJpegCmyk:
				case EscherRecordType.BlipPng:
				case EscherRecordType.BlipDib:
				case EscherRecordType.BlipTiff:
					break;

				default:
					return null;
			}

			// One id (16 bytes) or, for an odd instance, two, then a tag byte.
			int headerLength = ( ( instance & 1 ) != 0 ? 32 : 16 ) + 1;
			int available = (int)Math.Min( length, stream.Length - stream.Position );
			if ( available <= headerLength )
				return null;

			stream.ReadBytes( headerLength );
			byte[] bytes = stream.ReadBytes( available - headerLength );

			if ( type == EscherRecordType.BlipDib )
				bytes = BStoreEntry.ToBitmapFile( bytes );

			try
			{
				return Utilities.ToImage( bytes );
			}
			catch ( ArgumentException )
			{
				return null;
			}
		}

		// A device-independent bitmap (its header, colours and pixels) with the file header of a .bmp file before it.
		private static byte[] ToBitmapFile( byte[] dib )
		{
			if ( dib.Length < 40 )
				return dib;

			int headerSize = BitConverter.ToInt32( dib, 0 );
			int bitCount = BitConverter.ToUInt16( dib, 14 );
			int compression = BitConverter.ToInt32( dib, 16 );
			int colorsUsed = BitConverter.ToInt32( dib, 32 );
			int colors = colorsUsed != 0 ? colorsUsed : ( bitCount <= 8 ? 1 << bitCount : 0 );
			int masks = compression == 3 && headerSize == 40 ? 12 : 0;

			byte[] file = new byte[ 14 + dib.Length ];
			file[ 0 ] = (byte)'B';
			file[ 1 ] = (byte)'M';
			Buffer.BlockCopy( BitConverter.GetBytes( file.Length ), 0, file, 2, 4 );
			Buffer.BlockCopy( BitConverter.GetBytes( 14 + headerSize + colors * 4 + masks ), 0, file, 10, 4 );
			Buffer.BlockCopy( dib, 0, file, 14, dib.Length );
			return file;
		}

		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			base.Save( saveManager );

			Biff8RecordStream stream = saveManager.CurrentRecordStream;
			byte blipType = this.isJpeg ? BlipTypeJpeg : BlipTypePng;
			stream.Write( blipType );								// btWin32
			stream.Write( blipType );								// btMacOS
			stream.Write( this.id );
			stream.Write( (ushort)0x00FF );							// tag
			stream.Write( (uint)( HeaderLength + this.BlipLength ) );
			stream.Write( this.image.ReferenceCount );
			stream.Write( 0u );										// foDelay
			stream.Write( new byte[ 4 ] );							// unused1, cbName (no name), unused2, unused3

			stream.Write( (ushort)( ( this.isJpeg ? JpegInstance : PngInstance ) << 4 ) );
			stream.Write( (ushort)( this.isJpeg ? EscherRecordType.BlipJpeg : EscherRecordType.BlipPng ) );
			stream.Write( (uint)this.BlipLength );
			stream.Write( this.id );
			stream.Write( (byte)0xFF );								// tag
			stream.Write( this.data );
		}

		#endregion // Methods
	}
}
