using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Infragistics.Documents.Core;
using Infragistics.Documents.Core.MsoCrypto;
using Infragistics.Documents.Excel.FormulaUtilities;

namespace Infragistics.Documents.Excel.Serialization.BIFF8
{
	/// <summary>
	/// The data of one record of a BIFF workbook stream with the CONTINUE records that follow it, as one stream: the
	/// record's blocks are joined, and strings whose characters go on in the next block take the option flags that
	/// start that block ([MS-XLS] 2.1.4, 2.5.293). A stream opened for loading reads the record at the position of the
	/// workbook stream; one opened for saving gathers the data and writes the record, split into blocks of at most
	/// 8224 bytes, when it is disposed.
	/// </summary>
	internal abstract class BiffRecordStream : Stream, IBiffRecordStream
	{
		#region Constants

		/// <summary>The most data a record or CONTINUE record holds.</summary>
		public const int MaxBlockLength = 8224;

		#endregion // Constants

		#region Member Variables

		private readonly bool _isLoading;
		private readonly Stream _workbookStream;
		private long _startOfRecord;
		private readonly ushort _recordType;
		private readonly ushort _continueType;

		// The record data, with the logical starts of its blocks (the first is 0).
		private byte[] _data;
		private int _length;
		private long _position;
		private readonly List<int> _blockStarts = new List<int>();
		private readonly List<long> _blockStreamPositions = new List<long>();
		private bool _isTransformed;
		private bool _hasWrittenPart;
		private List<BiffRecordStream> _subStreams;
		private BiffRecordStream _parentStream;

		#endregion // Member Variables

		#region Constructors

		/// <summary>
		/// Opens the record at the position of the workbook stream for loading, with the CONTINUE records after it.
		/// The workbook stream is left after the last of them.
		/// </summary>
		protected BiffRecordStream( Stream workbookStream, ushort continueType )
		{
			_isLoading = true;
			_workbookStream = workbookStream;
			_continueType = continueType;
			_startOfRecord = workbookStream.Position;

			byte[] header = new byte[ 4 ];
			if ( BiffRecordStream.ReadFully( workbookStream, header, 4 ) < 4 )
			{
				// The end of the stream: a record of type 0 ends the loading.
				_data = new byte[ 0 ];
				_blockStarts.Add( 0 );
				_blockStreamPositions.Add( workbookStream.Position );
				return;
			}

			_recordType = BitConverter.ToUInt16( header, 0 );
			_continueType = continueType = this.GetContinueType( _recordType, continueType );
			int length = BitConverter.ToUInt16( header, 2 );

			MemoryStream data = new MemoryStream( length );
			this.ReadBlock( data, length );

			while ( workbookStream.Position + 4 <= workbookStream.Length )
			{
				long next = workbookStream.Position;
				if ( BiffRecordStream.ReadFully( workbookStream, header, 4 ) < 4 || BitConverter.ToUInt16( header, 0 ) != continueType )
				{
					workbookStream.Position = next;
					break;
				}

				this.ReadBlock( data, BitConverter.ToUInt16( header, 2 ) );
			}

			_data = data.GetBuffer();
			_length = (int)data.Length;
		}

		/// <summary>
		/// Opens a record of the type for saving into the workbook stream.
		/// </summary>
		protected BiffRecordStream( Stream workbookStream, ushort recordType, ushort continueType )
		{
			_isLoading = false;
			_workbookStream = workbookStream;
			_recordType = recordType;
			_continueType = this.GetContinueType( recordType, continueType );
			_startOfRecord = workbookStream.Position;
			_data = new byte[ 64 ];
			_blockStarts.Add( 0 );
		}

		#endregion // Constructors

		#region Properties

		/// <summary>The number of bytes left in the block the next byte is written to.</summary>
		public int BytesAvailableInCurrentBlock
		{
			get { return MaxBlockLength - this.PositionInCurrentBlock; }
		}

		public override bool CanRead { get { return _isLoading; } }

		public override bool CanSeek { get { return true; } }

		public override bool CanWrite { get { return _isLoading == false; } }

		public bool IsLoading { get { return _isLoading; } }

		public override long Length { get { return _length; } }

		public BiffRecordStream ParentStream
		{
			get { return _parentStream; }
		}

		public override long Position
		{
			get { return _position; }
			set
			{
				if ( value < 0 || value > _length )
					throw new ArgumentOutOfRangeException( "value" );

				_position = value;
			}
		}

		/// <summary>The offset of the position in its block.</summary>
		public int PositionInCurrentBlock
		{
			get { return (int)( _position - _blockStarts[ this.GetBlockIndex( _position ) ] ); }
		}

		protected ushort RecordTypeValue { get { return _recordType; } }

		/// <summary>The manager of the save that writes the stream.</summary>
		public abstract WorkbookSerializationManager SaveManager { get; }

		/// <summary>
		/// The transform that decrypts the data of a loaded record or encrypts that of a saved one (no transform when the
		/// file is not encrypted).
		/// </summary>
		public abstract InPlaceTransform Transform { get; }

		protected Stream WorkbookStream { get { return _workbookStream; } }

		#endregion // Properties

		#region Methods

		#region Stream

		public override void Flush()
		{
		}

		public override int Read( byte[] buffer, int offset, int count )
		{
			this.VerifyTransformed();

			count = (int)Math.Min( count, _length - _position );
			if ( count <= 0 )
				return 0;

			Buffer.BlockCopy( _data, (int)_position, buffer, offset, count );
			_position += count;
			return count;
		}

		public override long Seek( long offset, SeekOrigin origin )
		{
			switch ( origin )
			{
				case SeekOrigin.Begin: this.Position = offset; break;
				case SeekOrigin.Current: this.Position = _position + offset; break;
				default: this.Position = _length + offset; break;
			}

			return _position;
		}

		public override void SetLength( long value )
		{
			throw new NotSupportedException();
		}

		public override void Write( byte[] buffer, int offset, int count )
		{
			if ( _isLoading )
				throw new InvalidOperationException();

			int end = (int)_position + count;
			if ( end > _data.Length )
				Array.Resize( ref _data, Math.Max( end, _data.Length * 2 ) );

			// Data past the end starts new blocks as the current block fills; data over written data stays in its
			// blocks.
			while ( count > 0 )
			{
				int part = Math.Min( count, (int)( _length - _position ) );
				if ( _position >= _length )
				{
					int available = this.BytesAvailableInCurrentBlock;
					if ( available == 0 )
					{
						this.CapCurrentBlock();
						available = MaxBlockLength;
					}

					part = Math.Min( count, available );
				}

				Buffer.BlockCopy( buffer, offset, _data, (int)_position, part );
				_position += part;
				offset += part;
				count -= part;

				if ( _position > _length )
					_length = (int)_position;
			}
		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing && _isLoading == false && _workbookStream != null && ( _length > 0 || _hasWrittenPart == false ) )
				this.WriteRecord();

			base.Dispose( disposing );
		}

		#endregion // Stream

		#region Blocks

		/// <summary>
		/// Gets the type of the records that carry on the data of a record of the type (the continue type the stream is
		/// opened with, unless a record type has its own).
		/// </summary>
		protected virtual ushort GetContinueType( ushort recordType, ushort continueType )
		{
			return continueType;
		}

		/// <summary>
		/// Ends the block being written: the next byte written starts a CONTINUE record.
		/// </summary>
		public void CapCurrentBlock()
		{
			if ( _position != _length )
				return;

			if ( _blockStarts[ _blockStarts.Count - 1 ] != _length )
				_blockStarts.Add( _length );
		}

		/// <summary>
		/// Writes the data written so far as a record of its own (with its CONTINUE records): the data written next
		/// goes into another record of the same type, after the records written in between (the drawing records of a
		/// sheet, between which the OBJ and TXO records of its shapes go). One left without data is not written.
		/// </summary>
		public void WriteRecordAndStartNext()
		{
			this.WriteRecord();

			_hasWrittenPart = true;
			_startOfRecord = _workbookStream.Position;
			_length = 0;
			_position = 0;
			_blockStarts.Clear();
			_blockStarts.Add( 0 );
		}

		/// <summary>
		/// Gets the position in the workbook stream of the start of this record (its header).
		/// </summary>
		public long GetStartOfRecord()
		{
			return _startOfRecord;
		}

		/// <summary>
		/// Gets the position in the workbook stream that a position of the record's data is written at.
		/// </summary>
		public long GetWorkbookStreamPosition( long position )
		{
			int blockIndex = this.GetBlockIndex( position );
			return _startOfRecord + ( 4 * ( blockIndex + 1 ) ) + position;
		}

		private int GetBlockIndex( long position )
		{
			int index = _blockStarts.Count - 1;
			while ( index > 0 && _blockStarts[ index ] > position )
				index--;

			return index;
		}

		private bool IsStartOfBlock( long position )
		{
			return position > 0 && _blockStarts.Contains( (int)position );
		}

		private void ReadBlock( MemoryStream data, int length )
		{
			_blockStarts.Add( (int)data.Length );
			_blockStreamPositions.Add( _workbookStream.Position );

			byte[] block = new byte[ length ];
			int read = BiffRecordStream.ReadFully( _workbookStream, block, length );
			data.Write( block, 0, read );
		}

		private static int ReadFully( Stream stream, byte[] buffer, int count )
		{
			int total = 0;
			int read;
			while ( total < count && ( read = stream.Read( buffer, total, count - total ) ) > 0 )
				total += read;

			return total;
		}

		private void VerifyTransformed()
		{
			if ( _isTransformed || _isLoading == false )
				return;

			InPlaceTransform transform = this.Transform;
			if ( transform == null || transform.IsEncryptionSuspended )
				return;

			_isTransformed = true;
			for ( int i = 0; i < _blockStarts.Count; i++ )
			{
				int start = _blockStarts[ i ];
				int end = i + 1 < _blockStarts.Count ? _blockStarts[ i + 1 ] : _length;
				transform.SetCurrentBlockLength( end - start );
				transform.Transform( _blockStreamPositions[ i ], _data, start, end - start );
			}
		}

		private void WriteRecord()
		{
			for ( int i = 0; i < _blockStarts.Count; i++ )
			{
				int start = _blockStarts[ i ];
				int end = i + 1 < _blockStarts.Count ? _blockStarts[ i + 1 ] : _length;

				// A block capped at the end of the data, with nothing written after it, starts no CONTINUE record.
				if ( i > 0 && end == start )
					continue;

				ushort type = i == 0 ? _recordType : _continueType;

				_workbookStream.Write( BitConverter.GetBytes( type ), 0, 2 );
				_workbookStream.Write( BitConverter.GetBytes( (ushort)( end - start ) ), 0, 2 );
				this.Transform.Transform( _workbookStream.Position, _data, start, end - start );
				_workbookStream.Write( _data, start, end - start );
			}
		}

		#endregion // Blocks

		#region Sub streams

		/// <summary>
		/// Keeps a record stream opened while this one is loaded (a record read again from an earlier position).
		/// </summary>
		public void AddSubStream( BiffRecordStream stream )
		{
			if ( _subStreams == null )
				_subStreams = new List<BiffRecordStream>();

			_subStreams.Add( stream );
			stream._parentStream = this;
		}

		#endregion // Sub streams

		#region Read

		public double ReadDouble()
		{
			return BitConverter.ToDouble( this.ReadBytes( 8 ), 0 );
		}

		public short ReadInt16()
		{
			return BitConverter.ToInt16( this.ReadBytes( 2 ), 0 );
		}

		public int ReadInt32()
		{
			return BitConverter.ToInt32( this.ReadBytes( 4 ), 0 );
		}

		public ushort ReadUInt16()
		{
			return BitConverter.ToUInt16( this.ReadBytes( 2 ), 0 );
		}

		public uint ReadUInt32()
		{
			return BitConverter.ToUInt32( this.ReadBytes( 4 ), 0 );
		}

		public new byte ReadByte()
		{
			this.VerifyTransformed();

			if ( _position >= _length )
				throw new EndOfStreamException();

			return _data[ _position++ ];
		}

		public byte[] ReadBytes( int count )
		{
			byte[] bytes = new byte[ count ];
			if ( this.Read( bytes, 0, count ) < count )
				throw new EndOfStreamException();

			return bytes;
		}

		/// <summary>
		/// Reads a string with its character count of the given size, its option flags and its formatting runs
		/// ([MS-XLS] XLUnicodeRichExtendedString, ShortXLUnicodeString, XLUnicodeString).
		/// </summary>
		public StringElement ReadFormattedString( LengthType lengthType )
		{
			int length = lengthType == LengthType.EightBit ? this.ReadByte() : this.ReadUInt16();
			return this.ReadFormattedString( length );
		}

		/// <summary>
		/// Reads a string of the number of characters whose count has been read: its option flags, characters and
		/// formatting runs.
		/// </summary>
		public StringElement ReadFormattedString( int length )
		{
			byte[] data = _data;
			int dataIndex = (int)_position;
			this.VerifyTransformed();
			StringElement element = this.ReadStringCore( length, data, ref dataIndex );
			_position = dataIndex;
			return element;
		}

		/// <summary>
		/// Reads the number of strings one after the other into the table (the shared strings of an SST record).
		/// </summary>
		public WorkItem ReadFormattedStringBlock( uint count, List<StringElement> table )
		{
			for ( uint i = 0; i < count && _position < _length; i++ )
				table.Add( this.ReadFormattedString( LengthType.SixteenBit ) );

			return null;
		}

		/// <summary>Reads a string with a 2-byte character count ([MS-XLS] XLUnicodeString).</summary>
		public string ReadXLUnicodeString()
		{
			return this.ReadFormattedString( LengthType.SixteenBit ).UnformattedString;
		}

		/// <summary>Reads a string of the number of characters without a count of its own ([MS-XLS] XLUnicodeStringNoCch).</summary>
		public string ReadXLUnicodeStringNoCch( int length )
		{
			return this.ReadFormattedString( length ).UnformattedString;
		}

		/// <summary>Reads the number of 2-byte characters.</summary>
		public string ReadUnicodeString( int length )
		{
			return Encoding.Unicode.GetString( this.ReadBytes( length * 2 ) );
		}

		private StringElement ReadStringCore( int length, byte[] data, ref int dataIndex )
		{
			bool isRecordData = data == _data;
			int limit = isRecordData ? _length : data.Length;

			byte options = data[ dataIndex++ ];
			bool isHighByte = ( options & 0x01 ) != 0;
			bool hasExtendedData = ( options & 0x04 ) != 0;
			bool hasRuns = ( options & 0x08 ) != 0;

			int runCount = 0;
			if ( hasRuns )
			{
				runCount = BitConverter.ToUInt16( data, dataIndex );
				dataIndex += 2;
			}

			int extendedLength = 0;
			if ( hasExtendedData )
			{
				extendedLength = BitConverter.ToInt32( data, dataIndex );
				dataIndex += 4;
			}

			StringBuilder text = new StringBuilder( length );
			for ( int i = 0; i < length && dataIndex < limit; i++ )
			{
				// The characters go on in the next block after its own option flags.
				if ( i > 0 && isRecordData && this.IsStartOfBlock( dataIndex ) )
					isHighByte = ( data[ dataIndex++ ] & 0x01 ) != 0;

				if ( isHighByte )
				{
					text.Append( (char)BitConverter.ToUInt16( data, dataIndex ) );
					dataIndex += 2;
				}
				else
				{
					text.Append( (char)data[ dataIndex++ ] );
				}
			}

			string value = text.ToString();
			if ( runCount == 0 )
			{
				dataIndex += extendedLength;
				return new StringElement( value );
			}

			FormattedStringElement element = new FormattedStringElement( value );
			this.ReadFormattingRuns( element, runCount, data, ref dataIndex );
			dataIndex += extendedLength;
			return element;
		}

		private void ReadFormattingRuns( FormattedStringElement element, int runCount, byte[] data, ref int dataIndex )
		{
			int length = element.UnformattedStringLength;
			for ( int i = 0; i < runCount; i++ )
			{
				int firstCharacter = BitConverter.ToUInt16( data, dataIndex );
				int fontIndex = BitConverter.ToUInt16( data, dataIndex + 2 );
				dataIndex += 4;

				if ( firstCharacter >= length )
					continue;

				FormattedStringRun run = new FormattedStringRun( element, firstCharacter );
				this.OnFormattingRunLoaded( run, fontIndex );
				element.FormattingRuns.Add( run );
			}
		}

		/// <summary>
		/// Gives a loaded formatting run the font of the index it names.
		/// </summary>
		protected virtual void OnFormattingRunLoaded( FormattedStringRun run, int fontIndex )
		{
		}

		#endregion // Read

		#region Read from buffer

		// The buffer is the record's data: a buffer that ends before the bytes asked for is replaced by the data, at
		// the position its end stood for.
		private void EnsureBuffer( int count, ref byte[] data, ref int dataIndex )
		{
			if ( data != null && dataIndex + count <= data.Length )
				return;

			this.VerifyTransformed();

			if ( data != _data )
			{
				int unread = data == null ? 0 : data.Length - dataIndex;
				dataIndex = (int)_position - unread;
				data = _data;
				_position = _length;
			}

			if ( dataIndex + count > _length )
				throw new EndOfStreamException();
		}

		public byte ReadByteFromBuffer( ref byte[] data, ref int dataIndex )
		{
			this.EnsureBuffer( 1, ref data, ref dataIndex );
			return data[ dataIndex++ ];
		}

		public byte[] ReadBytesFromBuffer( int count, ref byte[] data, ref int dataIndex )
		{
			this.EnsureBuffer( count, ref data, ref dataIndex );
			byte[] bytes = new byte[ count ];
			Buffer.BlockCopy( data, dataIndex, bytes, 0, count );
			dataIndex += count;
			return bytes;
		}

		public double ReadDoubleFromBuffer( ref byte[] data, ref int dataIndex )
		{
			this.EnsureBuffer( 8, ref data, ref dataIndex );
			double value = BitConverter.ToDouble( data, dataIndex );
			dataIndex += 8;
			return value;
		}

		public short ReadInt16FromBuffer( ref byte[] data, ref int dataIndex )
		{
			this.EnsureBuffer( 2, ref data, ref dataIndex );
			short value = BitConverter.ToInt16( data, dataIndex );
			dataIndex += 2;
			return value;
		}

		public int ReadInt32FromBuffer( ref byte[] data, ref int dataIndex )
		{
			this.EnsureBuffer( 4, ref data, ref dataIndex );
			int value = BitConverter.ToInt32( data, dataIndex );
			dataIndex += 4;
			return value;
		}

		public ushort ReadUInt16FromBuffer( ref byte[] data, ref int dataIndex )
		{
			this.EnsureBuffer( 2, ref data, ref dataIndex );
			ushort value = BitConverter.ToUInt16( data, dataIndex );
			dataIndex += 2;
			return value;
		}

		public uint ReadUInt32FromBuffer( ref byte[] data, ref int dataIndex )
		{
			this.EnsureBuffer( 4, ref data, ref dataIndex );
			uint value = BitConverter.ToUInt32( data, dataIndex );
			dataIndex += 4;
			return value;
		}

		public StringElement ReadFormattedStringFromBuffer( LengthType lengthType, ref byte[] data, ref int dataIndex )
		{
			int length = lengthType == LengthType.EightBit
				? this.ReadByteFromBuffer( ref data, ref dataIndex )
				: this.ReadUInt16FromBuffer( ref data, ref dataIndex );

			return this.ReadFormattedStringFromBuffer( length, ref data, ref dataIndex );
		}

		/// <summary>
		/// Reads a string of the number of characters whose count has been read (its option flags, characters and
		/// formatting runs; [MS-XLS] XLUnicodeStringNoCch).
		/// </summary>
		public StringElement ReadFormattedStringFromBuffer( int length, ref byte[] data, ref int dataIndex )
		{
			// The string is read from the record's data, where its blocks are known.
			if ( data != _data )
			{
				_position -= data.Length - dataIndex;
				data = null;
				this.EnsureBuffer( 1, ref data, ref dataIndex );
			}

			return this.ReadStringCore( length, data, ref dataIndex );
		}

		/// <summary>
		/// Reads the formatting runs of a string (a run's first character and font index) into its element.
		/// </summary>
		public void ReadFormattingRunsFromBuffer( FormattedStringElement element, int runCount, ref byte[] data, ref int dataIndex )
		{
			this.EnsureBuffer( runCount * 4, ref data, ref dataIndex );
			this.ReadFormattingRuns( element, runCount, data, ref dataIndex );
		}

		/// <summary>
		/// Reads a cell address of a formula: the row and the column with its relative flags ([MS-XLS] RgceLoc).
		/// </summary>
		public CellAddress ReadFormulaCellAddressFromBuffer( ref byte[] data, ref int dataIndex )
		{
			int row = this.ReadUInt16FromBuffer( ref data, ref dataIndex );
			ushort column = this.ReadUInt16FromBuffer( ref data, ref dataIndex );
			return BiffRecordStream.CreateFormulaCellAddress( row, column );
		}

		/// <summary>
		/// Reads a range of a formula: the first and last rows, then the first and last columns with their relative
		/// flags ([MS-XLS] RgceArea).
		/// </summary>
		public CellAddressRange ReadFormulaCellAddressRangeFromBuffer( ref byte[] data, ref int dataIndex )
		{
			int firstRow = this.ReadUInt16FromBuffer( ref data, ref dataIndex );
			int lastRow = this.ReadUInt16FromBuffer( ref data, ref dataIndex );
			ushort firstColumn = this.ReadUInt16FromBuffer( ref data, ref dataIndex );
			ushort lastColumn = this.ReadUInt16FromBuffer( ref data, ref dataIndex );

			return new CellAddressRange(
				BiffRecordStream.CreateFormulaCellAddress( firstRow, firstColumn ),
				BiffRecordStream.CreateFormulaCellAddress( lastRow, lastColumn ) );
		}

		/// <summary>
		/// Reads a count of ranges and the ranges, each the first and last rows and columns ([MS-XLS] SqRefU of Ref8U).
		/// </summary>
		public List<CellAddressRange> ReadFormulaCellAddressRangeListFromBuffer( ref byte[] data, ref int dataIndex )
		{
			int count = this.ReadUInt16FromBuffer( ref data, ref dataIndex );
			List<CellAddressRange> ranges = new List<CellAddressRange>( count );
			for ( int i = 0; i < count; i++ )
			{
				int firstRow = this.ReadUInt16FromBuffer( ref data, ref dataIndex );
				int lastRow = this.ReadUInt16FromBuffer( ref data, ref dataIndex );
				int firstColumn = this.ReadUInt16FromBuffer( ref data, ref dataIndex );
				int lastColumn = this.ReadUInt16FromBuffer( ref data, ref dataIndex );

				ranges.Add( new CellAddressRange(
					new CellAddress( firstRow, false, (short)firstColumn, false ),
					new CellAddress( lastRow, false, (short)lastColumn, false ) ) );
			}

			return ranges;
		}

		private static CellAddress CreateFormulaCellAddress( int row, ushort column )
		{
			return new CellAddress( row, ( column & 0x8000 ) != 0, (short)( column & 0x3FFF ), ( column & 0x4000 ) != 0 );
		}

		#endregion // Read from buffer

		#region Write

		public void Write( byte value ) { this.WriteByte( value ); }

		public void Write( bool value ) { this.WriteByte( value ? (byte)1 : (byte)0 ); }

		public void Write( short value ) { this.Write( BitConverter.GetBytes( value ) ); }

		public void Write( ushort value ) { this.Write( BitConverter.GetBytes( value ) ); }

		public void Write( int value ) { this.Write( BitConverter.GetBytes( value ) ); }

		public void Write( uint value ) { this.Write( BitConverter.GetBytes( value ) ); }

		public void Write( double value ) { this.Write( BitConverter.GetBytes( value ) ); }

		public void Write( byte[] value )
		{
			this.Write( value, 0, value.Length );
		}

		public void Write( MemoryStream value )
		{
			this.Write( value.GetBuffer(), 0, (int)value.Length );
		}

		public override void WriteByte( byte value )
		{
			this.Write( new byte[] { value }, 0, 1 );
		}

		public void WriteByteArray( byte[] value )
		{
			this.Write( value );
		}

		public void WriteDouble( double value )
		{
			this.Write( value );
		}

		public void WriteString( string value, LengthType lengthType )
		{
			this.Write( value, lengthType );
		}

		/// <summary>
		/// Writes a string with its character count of the given size and its option flags, without formatting runs.
		/// </summary>
		public void Write( string value, LengthType lengthType )
		{
			this.Write( new StringElement( value ?? string.Empty ), lengthType );
		}

		/// <summary>
		/// Writes a string with its character count of the given size, its option flags and its formatting runs
		/// ([MS-XLS] XLUnicodeRichExtendedString). The count and flags stay in the block of the first character;
		/// characters going on in a new block are preceded by the option flags again.
		/// </summary>
		public void Write( StringElement element, LengthType lengthType )
		{
			string value = element.UnformattedString ?? string.Empty;
			List<KeyValuePair<int, int>> runs = this.GetFormattingRuns( element );

			bool isHighByte = BiffRecordStream.IsHighByte( value );
			byte options = (byte)( ( isHighByte ? 0x01 : 0 ) | ( runs.Count > 0 ? 0x08 : 0 ) );
			int headerLength = ( lengthType == LengthType.EightBit ? 1 : 2 ) + 1 + ( runs.Count > 0 ? 2 : 0 );
			int characterSize = isHighByte ? 2 : 1;

			if ( _position == _length && this.BytesAvailableInCurrentBlock < headerLength + Math.Min( characterSize, value.Length * characterSize ) )
				this.CapCurrentBlock();

			if ( lengthType == LengthType.EightBit )
				this.WriteByte( (byte)value.Length );
			else
				this.Write( (ushort)value.Length );

			this.WriteByte( options );

			if ( runs.Count > 0 )
				this.Write( (ushort)runs.Count );

			this.WriteCharacters( value, isHighByte );

			foreach ( KeyValuePair<int, int> run in runs )
			{
				if ( _position == _length && this.BytesAvailableInCurrentBlock < 4 )
					this.CapCurrentBlock();

				this.Write( (ushort)run.Key );
				this.Write( (ushort)run.Value );
			}
		}

		/// <summary>
		/// Writes the option flags and characters of a string without its count ([MS-XLS] XLUnicodeStringNoCch, the
		/// text of a TXO record); characters going on in a new block are preceded by the option flags again.
		/// </summary>
		public void Write( string value )
		{
			bool isHighByte = BiffRecordStream.IsHighByte( value );
			this.WriteByte( (byte)( isHighByte ? 0x01 : 0 ) );
			this.WriteCharacters( value, isHighByte );
		}

		// Whether a character of the string takes two bytes.
		private static bool IsHighByte( string value )
		{
			foreach ( char c in value )
			{
				if ( c > 0xFF )
					return true;
			}

			return false;
		}

		// The characters of a string, one or two bytes each; those going on in a new block after the first character
		// are preceded by the option flags.
		private void WriteCharacters( string value, bool isHighByte )
		{
			int characterSize = isHighByte ? 2 : 1;
			for ( int i = 0; i < value.Length; i++ )
			{
				if ( i > 0 && _position == _length && this.BytesAvailableInCurrentBlock < characterSize )
				{
					this.CapCurrentBlock();
					this.WriteByte( (byte)( isHighByte ? 0x01 : 0 ) );
				}

				if ( isHighByte )
					this.Write( value[ i ] );
				else
					this.WriteByte( (byte)value[ i ] );
			}
		}

		/// <summary>
		/// Gets the formatting runs of a string to write: each run's first character and font index.
		/// </summary>
		protected virtual List<KeyValuePair<int, int>> GetFormattingRuns( StringElement element )
		{
			return new List<KeyValuePair<int, int>>();
		}

		/// <summary>Writes a string with a 2-byte character count ([MS-XLS] XLUnicodeString).</summary>
		public void WriteXLUnicodeString( string value )
		{
			this.Write( value, LengthType.SixteenBit );
		}

		/// <summary>Writes the option flags and characters of a string without its count ([MS-XLS] XLUnicodeStringNoCch).</summary>
		public void WriteXLUnicodeStringNoCch( string value )
		{
			this.WriteByte( 0x01 );
			this.Write( Encoding.Unicode.GetBytes( value ?? string.Empty ) );
		}

		/// <summary>Writes a 2-byte character count and the 2-byte characters of a string.</summary>
		public void WriteUnicodeString( string value )
		{
			value = value ?? string.Empty;
			this.Write( (ushort)value.Length );
			this.Write( Encoding.Unicode.GetBytes( value ) );
		}

		/// <summary>
		/// Writes a cell address of a formula: the row and the column with its relative flags ([MS-XLS] RgceLoc).
		/// </summary>
		public void WriteFormulaCellAddress( CellAddress address )
		{
			this.Write( (ushort)address.Row );
			this.Write( BiffRecordStream.GetFormulaColumn( address ) );
		}

		/// <summary>
		/// Writes a range of a formula: the first and last rows, then the first and last columns with their relative
		/// flags ([MS-XLS] RgceArea).
		/// </summary>
		public void WriteFormulaCellAddressRange( CellAddressRange range )
		{
			this.Write( (ushort)range.TopLeftCellAddress.Row );
			this.Write( (ushort)range.BottomRightCellAddress.Row );
			this.Write( BiffRecordStream.GetFormulaColumn( range.TopLeftCellAddress ) );
			this.Write( BiffRecordStream.GetFormulaColumn( range.BottomRightCellAddress ) );
		}

		/// <summary>
		/// Writes a range as its first and last rows (2 bytes each) and first and last columns (1 byte each) ([MS-XLS] RefU).
		/// </summary>
		public void WriteRefU( WorksheetRegion region )
		{
			this.Write( (ushort)region.FirstRow );
			this.Write( (ushort)region.LastRow );
			this.Write( (byte)region.FirstColumn );
			this.Write( (byte)region.LastColumn );
		}

		/// <summary>
		/// Writes a count of ranges and the ranges, each the first and last rows and columns ([MS-XLS] SqRefU of Ref8U,
		/// or of RefU with 1-byte columns when columnsAsBytes is set), as many as the record's block has room for.
		/// Returns the number of ranges written.
		/// </summary>
		public int Write( List<CellAddressRange> ranges, bool columnsAsBytes )
		{
			int count = Math.Min( ranges.Count, ( this.BytesAvailableInCurrentBlock - 2 ) / ( columnsAsBytes ? 6 : 8 ) );
			this.Write( (ushort)count );
			for ( int i = 0; i < count; i++ )
			{
				CellAddress first = ranges[ i ].TopLeftCellAddress;
				CellAddress last = ranges[ i ].BottomRightCellAddress;
				this.Write( (ushort)first.Row );
				this.Write( (ushort)last.Row );
				if ( columnsAsBytes )
				{
					this.Write( (byte)first.Column );
					this.Write( (byte)last.Column );
				}
				else
				{
					this.Write( (ushort)first.Column );
					this.Write( (ushort)last.Column );
				}
			}

			return count;
		}

		private static ushort GetFormulaColumn( CellAddress address )
		{
			int column = address.Column & 0x3FFF;
			if ( address.ColumnAddressIsRelative )
				column |= 0x4000;
			if ( address.RowAddressIsRelative )
				column |= 0x8000;

			return (ushort)column;
		}

		/// <summary>
		/// Writes a colour of an extended format as a FullColorExt ([MS-XLS]): its type, tint, value and 8 unused bytes.
		/// </summary>
		public void WriteFullColorExt( WorkbookColorInfo colorInfo, ColorableItem item )
		{
			XColorType type;
			uint value;
			BiffRecordStream.GetXColor( colorInfo, out type, out value );

			double tint = colorInfo == null ? 0 : colorInfo.Tint.GetValueOrDefault();
			this.Write( (ushort)type );
			this.Write( (short)Math.Round( tint * 32767 ) );
			this.Write( value );
			this.Write( new byte[ 8 ] );
		}

		/// <summary>
		/// Writes a colour as a CFColor ([MS-XLS]): its type, the palette index, LongRGBA or theme index, and its tint.
		/// </summary>
		public void WriteCFColor( WorkbookColorInfo colorInfo, ColorableItem item )
		{
			XColorType type;
			uint value;
			BiffRecordStream.GetXColor( colorInfo, out type, out value );

			this.Write( (uint)type );
			this.Write( value );
			this.Write( colorInfo == null ? 0.0 : colorInfo.Tint.GetValueOrDefault() );
		}

		/// <summary>
		/// Writes a gradient fill as an XFExtGradient ([MS-XLS]): the GradientFill (type, angle and the edges a path
		/// gradient fills to), the number of stops and each stop's colour, position and tint.
		/// </summary>
		public void WriteXFExtGradient( CellFillGradient gradient )
		{
			CellFillLinearGradient linear = gradient as CellFillLinearGradient;
			CellFillRectangularGradient rectangular = gradient as CellFillRectangularGradient;

			this.Write( linear != null ? 0 : 1 );
			this.Write( linear != null ? linear.Angle : 0.0 );
			this.Write( rectangular != null ? rectangular.Left : 0.0 );
			this.Write( rectangular != null ? rectangular.Right : 0.0 );
			this.Write( rectangular != null ? rectangular.Top : 0.0 );
			this.Write( rectangular != null ? rectangular.Bottom : 0.0 );

			this.Write( (uint)gradient.Stops.Count );
			foreach ( CellFillGradientStop stop in gradient.Stops )
			{
				XColorType type;
				uint value;
				BiffRecordStream.GetXColor( stop.ColorInfo, out type, out value );

				this.Write( (ushort)type );
				this.Write( value );
				this.Write( stop.Offset );
				this.Write( stop.ColorInfo == null ? 0.0 : stop.ColorInfo.Tint.GetValueOrDefault() );
			}
		}

		private static void GetXColor( WorkbookColorInfo colorInfo, out XColorType type, out uint value )
		{
			value = 0;
			if ( colorInfo == null )
			{
				type = XColorType.NotSet;
			}
			else if ( colorInfo.IsAutomatic )
			{
				type = XColorType.Auto;
			}
			else if ( colorInfo.ThemeColorType.HasValue )
			{
				type = XColorType.Themed;
				value = (uint)colorInfo.ThemeColorType.Value;
			}
			else
			{
				// A LongRGBA: red, green, blue and alpha bytes.
				System.Drawing.Color color = colorInfo.Color.GetValueOrDefault();
				type = XColorType.RGB;
				value = (uint)( color.R | ( color.G << 8 ) | ( color.B << 16 ) | ( color.A << 24 ) );
			}
		}

		#endregion // Write

		#endregion // Methods
	}
}
