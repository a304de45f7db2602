namespace Infragistics.Documents.Core.StructuredStorage
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Text;

	// [MS-OLEPS] Object Linking and Embedding (OLE) Property Set Data Structures
	//
	// A property set stream (the "\x0005SummaryInformation" and "\x0005DocumentSummaryInformation" streams of a
	// compound file) starts with a header (byte order 0xFFFE, version, system identifier, CLSID, the number of
	// property sets) followed by the FMTID and offset of each property set. A property set is its size, its
	// number of properties, a table of (property identifier, offset) pairs and the typed values; the CodePage
	// property (identifier 1) gives the encoding of the 8-bit strings.
	//
	// Only the first property set of a stream is read and written, and of the values only strings, integers,
	// booleans and file times are kept; the values are saved as strings (VT_LPSTR) in the Unicode code page.

	/// <summary>
	/// A property set stream whose properties are named by the enumeration <typeparamref name="TPropertyType"/>.
	/// </summary>
	internal abstract class PropertySetStream<TPropertyType> where TPropertyType : struct
	{
		#region Constants

		private const ushort ByteOrder = 0xFFFE;
		private const uint CodePagePropertyId = 1;
		private const ushort CodePageUnicode = 1200;

		private const ushort VT_I2 = 0x0002;
		private const ushort VT_I4 = 0x0003;
		private const ushort VT_BOOL = 0x000B;
		private const ushort VT_LPSTR = 0x001E;
		private const ushort VT_LPWSTR = 0x001F;
		private const ushort VT_FILETIME = 0x0040;

		#endregion // Constants

		#region Member Variables

		private readonly PropertySetPropertyCollection<TPropertyType> properties = new PropertySetPropertyCollection<TPropertyType>();

		#endregion // Member Variables

		#region Properties

		/// <summary>
		/// The FMTID of the property set.
		/// </summary>
		protected abstract Guid FormatId { get; }

		/// <summary>
		/// The values of the properties; an absent property reads as null.
		/// </summary>
		public PropertySetPropertyCollection<TPropertyType> Properties
		{
			get { return this.properties; }
		}

		#endregion // Properties

		#region Load

		/// <summary>
		/// Reads the properties of the stream's first property set.
		/// </summary>
		public void Load( Stream stream )
		{
			BinaryReader reader = new BinaryReader( stream );
			long start = stream.Position;

			if ( reader.ReadUInt16() != ByteOrder )
				throw new InvalidDataException();

			reader.ReadUInt16();	// Version
			reader.ReadUInt32();	// SystemIdentifier
			reader.ReadBytes( 16 );	// CLSID

			uint numPropertySets = reader.ReadUInt32();
			if ( numPropertySets == 0 )
				return;

			reader.ReadBytes( 16 );	// FMTID0
			long setStart = start + reader.ReadUInt32();

			stream.Position = setStart;
			reader.ReadUInt32();	// Size
			uint numProperties = reader.ReadUInt32();

			uint[] ids = new uint[ numProperties ];
			uint[] offsets = new uint[ numProperties ];
			for ( int i = 0; i < numProperties; i++ )
			{
				ids[ i ] = reader.ReadUInt32();
				offsets[ i ] = reader.ReadUInt32();
			}

			// The code page comes first, because the strings depend on it.
			Encoding encoding = Encoding.Default;
			for ( int i = 0; i < numProperties; i++ )
			{
				if ( ids[ i ] != CodePagePropertyId )
					continue;

				stream.Position = setStart + offsets[ i ];
				if ( reader.ReadUInt16() == VT_I2 )
				{
					reader.ReadUInt16();
					int codePage = (ushort)reader.ReadInt16();

					try
					{
						encoding = Encoding.GetEncoding( codePage );
					}
					catch ( ArgumentException ) { }
					catch ( NotSupportedException ) { }
				}
			}

			for ( int i = 0; i < numProperties; i++ )
			{
				// Identifier 0 is the dictionary, 1 the code page.
				if ( ids[ i ] <= CodePagePropertyId )
					continue;

				stream.Position = setStart + offsets[ i ];
				object value = ReadValue( reader, encoding );
				if ( value != null )
					this.properties.SetValue( ids[ i ], value );
			}
		}

		private static object ReadValue( BinaryReader reader, Encoding encoding )
		{
			ushort type = reader.ReadUInt16();
			reader.ReadUInt16();	// Padding

			switch ( type )
			{
				case VT_I2:
					return reader.ReadInt16();

				case VT_I4:
					return reader.ReadInt32();

				case VT_BOOL:
					return reader.ReadUInt16() != 0;

				case VT_FILETIME:
					return DateTime.FromFileTimeUtc( reader.ReadInt64() );

				case VT_LPSTR:
					{
						int size = (int)reader.ReadUInt32();
						byte[] bytes = reader.ReadBytes( size );
						return encoding.GetString( bytes ).TrimEnd( '\0' );
					}

				case VT_LPWSTR:
					{
						int length = (int)reader.ReadUInt32();
						byte[] bytes = reader.ReadBytes( length * 2 );
						return Encoding.Unicode.GetString( bytes ).TrimEnd( '\0' );
					}

				default:
					return null;
			}
		}

		#endregion // Load

		#region Save

		/// <summary>
		/// Writes the properties that have a value as a property set stream with one property set.
		/// </summary>
		public void Save( Stream stream )
		{
			List<KeyValuePair<uint, byte[]>> values = new List<KeyValuePair<uint, byte[]>>();
			values.Add( new KeyValuePair<uint, byte[]>( CodePagePropertyId, GetCodePageValue() ) );

			foreach ( KeyValuePair<uint, object> pair in this.properties.GetValues() )
			{
				string text = pair.Value as string;
				if ( text == null )
					text = Convert.ToString( pair.Value, System.Globalization.CultureInfo.InvariantCulture );

				values.Add( new KeyValuePair<uint, byte[]>( pair.Key, GetStringValue( text ) ) );
			}

			MemoryStream set = new MemoryStream();
			BinaryWriter setWriter = new BinaryWriter( set );

			int tableSize = 8 + ( 8 * values.Count );
			int offset = tableSize;
			setWriter.Write( (uint)0 );		// Size, below
			setWriter.Write( (uint)values.Count );
			foreach ( KeyValuePair<uint, byte[]> pair in values )
			{
				setWriter.Write( pair.Key );
				setWriter.Write( (uint)offset );
				offset += pair.Value.Length;
			}

			foreach ( KeyValuePair<uint, byte[]> pair in values )
				setWriter.Write( pair.Value );

			setWriter.Seek( 0, SeekOrigin.Begin );
			setWriter.Write( (uint)set.Length );
			setWriter.Flush();

			BinaryWriter writer = new BinaryWriter( stream );
			writer.Write( ByteOrder );
			writer.Write( (ushort)0 );			// Version
			writer.Write( (uint)0x00020006 );	// SystemIdentifier: Win32, 6.0
			writer.Write( new byte[ 16 ] );		// CLSID
			writer.Write( (uint)1 );			// NumPropertySets
			writer.Write( this.FormatId.ToByteArray() );
			writer.Write( (uint)48 );			// Offset0: the header (28 bytes) and one FMTID/offset pair
			writer.Write( set.ToArray() );
			writer.Flush();
		}

		private static byte[] GetCodePageValue()
		{
			MemoryStream value = new MemoryStream();
			BinaryWriter writer = new BinaryWriter( value );
			writer.Write( VT_I2 );
			writer.Write( (ushort)0 );
			writer.Write( CodePageUnicode );
			writer.Write( (ushort)0 );	// padding to 4 bytes
			writer.Flush();
			return value.ToArray();
		}

		private static byte[] GetStringValue( string text )
		{
			// In the Unicode code page a CodePageString holds 16-bit characters; its size counts bytes with the
			// terminating null, and the value is padded to a multiple of 4 bytes.
			byte[] chars = Encoding.Unicode.GetBytes( text + "\0" );

			MemoryStream value = new MemoryStream();
			BinaryWriter writer = new BinaryWriter( value );
			writer.Write( VT_LPSTR );
			writer.Write( (ushort)0 );
			writer.Write( (uint)chars.Length );
			writer.Write( chars );
			while ( value.Length % 4 != 0 )
				writer.Write( (byte)0 );

			writer.Flush();
			return value.ToArray();
		}

		#endregion // Save
	}

	/// <summary>
	/// The values of a property set by property identifier.
	/// </summary>
	internal sealed class PropertySetPropertyCollection<TPropertyType> where TPropertyType : struct
	{
		private readonly SortedDictionary<uint, object> values = new SortedDictionary<uint, object>();

		/// <summary>
		/// The value of a property, null when the property set has none; setting null removes it.
		/// </summary>
		public object this[ TPropertyType propertyType ]
		{
			get
			{
				object value;
				this.values.TryGetValue( Convert.ToUInt32( propertyType ), out value );
				return value;
			}
			set { this.SetValue( Convert.ToUInt32( propertyType ), value ); }
		}

		internal void SetValue( uint id, object value )
		{
			if ( value == null )
				this.values.Remove( id );
			else
				this.values[ id ] = value;
		}

		internal IEnumerable<KeyValuePair<uint, object>> GetValues()
		{
			return this.values;
		}
	}
}
