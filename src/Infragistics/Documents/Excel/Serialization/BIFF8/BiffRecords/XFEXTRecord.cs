using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// The extensions of an extended format ([MS-XLS] XFExt): after the future record header, the index of the XF it
	/// extends and its properties, each a type, a size and the data (the full colours of the fill, borders and font, and
	/// a gradient fill). Other properties are skipped.
	/// </summary>
	internal class XFEXTRecord : Biff8RecordBase
	{
		#region Load

		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
			Biff8RecordStream stream = loadManager.CurrentRecordStream;
			XFEXTRecordInfo info = new XFEXTRecordInfo();

			stream.ReadBytes( 12 ); // FrtHeader
			stream.ReadUInt16(); // reserved
			info.FormatIndex = stream.ReadUInt16();
			stream.ReadUInt16(); // reserved
			XFEXTRecord.ReadExtProps( stream, stream.ReadUInt16(), info.Properties );

			loadManager.DeferredXFEXTRecords.Add( info );
		}

		/// <summary>
		/// Reads the number of properties ([MS-XLS] ExtProp): each a type, a size and the data. Other properties than
		/// the full colours and the gradient fill are skipped.
		/// </summary>
		public static void ReadExtProps( Biff8RecordStream stream, int count, List<ExtProp> properties )
		{
			for ( int i = 0; i < count && stream.Position + 4 <= stream.Length; i++ )
			{
				ExtPropType type = (ExtPropType)stream.ReadUInt16();
				int size = stream.ReadUInt16();
				long end = stream.Position + size - 4;

				if ( type == ExtPropType.GradientFill )
				{
					properties.Add( new ExtPropGradientFillLoaded( XFEXTRecord.ReadGradient( stream ) ) );
				}
				else if ( ( ExtPropType.ForegroundColor <= type && type <= ExtPropType.DiagonalBorderColor ) || type == ExtPropType.FontColor )
				{
					FullColorExtInfo color = new FullColorExtInfo();
					color.colorType = (XColorType)stream.ReadUInt16();
					color.nTintShade = stream.ReadInt16();
					color.xClrValue = stream.ReadUInt32();
					properties.Add( new ExtPropColorLoaded( color, type ) );
				}

				stream.Position = end;
			}
		}

		private static XFExtGradientInfo ReadGradient( Biff8RecordStream stream )
		{
			XFExtGradientInfo gradient = new XFExtGradientInfo();
			gradient.type = stream.ReadInt32();
			gradient.numDegree = stream.ReadDouble();
			gradient.numFillToLeft = stream.ReadDouble();
			gradient.numFillToRight = stream.ReadDouble();
			gradient.numFillToTop = stream.ReadDouble();
			gradient.numFillToBottom = stream.ReadDouble();

			int count = (int)stream.ReadUInt32();
			gradient.rgGradStops = new GradStopInfo[ count ];
			for ( int i = 0; i < count; i++ )
			{
				GradStopInfo stop = new GradStopInfo();
				stop.xclrType = (XColorType)stream.ReadUInt16();
				stop.xClrValue = stream.ReadUInt32();
				stop.numPosition = stream.ReadDouble();
				stop.numTint = stream.ReadDouble();
				gradient.rgGradStops[ i ] = stop;
			}

			return gradient;
		}

		/// <summary>
		/// Applies the properties of the record to the format it extends.
		/// </summary>
		public static void LoadHelper( WorkbookLoadManagerExcel2003 loadManager, XFEXTRecordInfo info )
		{
			if ( loadManager.IgnoreXfExtData || info.FormatIndex >= loadManager.Formats.Count )
				return;

			WorksheetCellFormatData format = loadManager.Formats[ info.FormatIndex ];
			foreach ( ExtProp property in info.Properties )
				property.ApplyTo( loadManager, format );
		}

		#endregion // Load

		#region Save

		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			XFEXTRecordInfo info = saveManager.ContextStack.Get<XFEXTRecordInfo>();
			if ( info == null )
				return;

			Biff8RecordStream stream = saveManager.CurrentRecordStream;
			stream.Write( (ushort)this.Type );
			stream.Write( new byte[ 10 ] ); // grbitFrt and reserved
			stream.Write( (ushort)0 );
			stream.Write( (ushort)info.FormatIndex );
			stream.Write( (ushort)0 );
			stream.Write( (ushort)info.Properties.Count );
			XFEXTRecord.WriteExtProps( stream, info.Properties );
		}

		/// <summary>
		/// Writes the properties ([MS-XLS] ExtProp): each its type, its size and its data.
		/// </summary>
		public static void WriteExtProps( Biff8RecordStream stream, IList<ExtProp> properties )
		{
			foreach ( ExtProp property in properties )
			{
				long start = stream.Position;
				stream.Write( (ushort)property.ExtType );
				stream.Write( (ushort)0 );
				property.Save( stream );

				long end = stream.Position;
				stream.Position = start + 2;
				stream.Write( (ushort)( end - start ) );
				stream.Position = end;
			}
		}

		#endregion // Save

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.XFEXT; }
		}
	}
}
