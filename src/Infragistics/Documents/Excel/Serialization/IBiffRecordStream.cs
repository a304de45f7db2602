namespace Infragistics.Documents.Excel.Serialization
{
	/// <summary>
	/// The stream of the records of a BIFF8 workbook, as the parts of records that are read from a buffer of record
	/// data and written to the current record use it (the constants of array formulas and of cached external values:
	/// MS-XLS SerAr, an 8-byte value after its type byte).
	/// </summary>
	internal interface IBiffRecordStream
	{
		/// <summary>Reads one byte of the buffer at dataIndex (the next record's data is read into the buffer when it ends).</summary>
		byte ReadByteFromBuffer( ref byte[] data, ref int dataIndex );

		/// <summary>Reads count bytes of the buffer at dataIndex.</summary>
		byte[] ReadBytesFromBuffer( int count, ref byte[] data, ref int dataIndex );

		/// <summary>Reads an IEEE 754 double (little-endian) of the buffer at dataIndex.</summary>
		double ReadDoubleFromBuffer( ref byte[] data, ref int dataIndex );

		/// <summary>Reads a string with its character count of the given size, with its formatting runs.</summary>
		StringElement ReadFormattedStringFromBuffer( LengthType lengthType, ref byte[] data, ref int dataIndex );

		void WriteByte( byte value );

		void WriteByteArray( byte[] value );

		void WriteDouble( double value );

		/// <summary>Writes a string with its character count of the given size.</summary>
		void WriteString( string value, LengthType lengthType );

		/// <summary>The manager of the save that writes the stream (its workbook resolves the colours written).</summary>
		WorkbookSerializationManager SaveManager { get; }

		/// <summary>Writes a colour of an extended format as a FullColorExt ([MS-XLS]) for the item it colours.</summary>
		void WriteFullColorExt( WorkbookColorInfo colorInfo, ColorableItem item );

		/// <summary>Writes a gradient fill as an XFExtGradient ([MS-XLS]).</summary>
		void WriteXFExtGradient( CellFillGradient gradient );
	}
}
