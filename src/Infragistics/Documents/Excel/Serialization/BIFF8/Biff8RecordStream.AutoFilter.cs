using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel.Filtering;
using Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords;
using Infragistics.Documents.OfficeOpenXml.Excel;

namespace Infragistics.Documents.Excel.Serialization.BIFF8
{
	// The structures of the autofilter records ([MS-XLS] AutoFilter, AutoFilter12): the conditions (AFDOper, AF12Criteria),
	// the dates (AF12DateInfo), the icon (AF12CellIcon) and the colour (DXFN12NoCB) a filter keeps, and the header of a
	// future record that names a range (FrtRefHeader).
	internal partial class Biff8RecordStream
	{
		#region Constants

		/// <summary>The type of the record that carries on the data of an AUTOFILTER12 record ([MS-XLS] ContinueFrt12).</summary>
		public const ushort ContinueFrt12RecordType = 0x087F;

		// The comparison operators by their grbitSign values 1 to 6 ([MS-XLS] AFDOper).
		private static readonly ST_FilterOperator[] FilterOperators = new ST_FilterOperator[]
		{
			ST_FilterOperator.lessThan, ST_FilterOperator.equal, ST_FilterOperator.lessThanOrEqual,
			ST_FilterOperator.greaterThan, ST_FilterOperator.notEqual, ST_FilterOperator.greaterThanOrEqual,
		};

		#endregion // Constants

		#region FrtRefHeader

		/// <summary>
		/// The data of an AUTOFILTER12 or SORTDATA12 record goes on in ContinueFrt12 records ([MS-XLS]), each condition in
		/// one that starts with an FrtRefHeader.
		/// </summary>
		protected override ushort GetContinueType( ushort recordType, ushort continueType )
		{
			if ( recordType == (ushort)BIFF8RecordType.AUTOFILTER12 || recordType == (ushort)BIFF8RecordType.SORTDATA12 )
				return ContinueFrt12RecordType;

			return continueType;
		}

		/// <summary>
		/// Reads the header of a future record that names a range ([MS-XLS] FrtRefHeader): its type, flags and the range
		/// of the worksheet.
		/// </summary>
		public WorksheetRegion ReadFrtRefHeader( Worksheet worksheet )
		{
			this.ReadUInt16();
			this.ReadUInt16();
			return this.ReadRef8U( worksheet );
		}

		/// <summary>
		/// Writes the header of a future record that names the range ([MS-XLS] FrtRefHeader, fFrtRef set).
		/// </summary>
		public void WriteFrtRefHeader( WorksheetRegion region )
		{
			this.WriteFrtRefHeader( (ushort)this.RecordType, region );
		}

		// The header with the type; without a range its flags and 8 bytes are zeros (an FrtHeader).
		private void WriteFrtRefHeader( ushort recordType, WorksheetRegion region )
		{
			this.Write( recordType );
			this.Write( (ushort)( region != null ? 0x0001 : 0 ) );
			if ( region != null )
				this.WriteRef8U( region );
			else
				this.Write( new byte[ 8 ] );
		}

		#endregion // FrtRefHeader

		#region AutoFilter

		/// <summary>
		/// Reads the data of an AUTOFILTER record ([MS-XLS] AutoFilter) into the filter of a column of the sheet's filter
		/// region: the column (iEntry), then the conditions. Returns null when the record holds no condition.
		/// </summary>
		public Filter ReadAutoFilter( Worksheet worksheet, WorksheetColumnFilter columnFilter )
		{
			columnFilter.InitializeRelativeIndex( this.ReadUInt16() );
			return this.ReadAutoFilterConditions( columnFilter );
		}

		/// <summary>
		/// Writes the data of an AUTOFILTER record for the filter of a column: the column's place in the filter region
		/// or table, then the filter's conditions.
		/// </summary>
		public void WriteAutoFilter( TableColumnFilterData tableColumnFilterData )
		{
			this.Write( (ushort)tableColumnFilterData.Index.Index );
			this.WriteAutoFilterConditions( tableColumnFilterData.Filter, tableColumnFilterData.AllowedTextValues );
		}

		/// <summary>
		/// Reads the conditions of an AutoFilter after its iEntry: the flags (wJoin, fSimple1, fSimple2, fTopN, fTop,
		/// fPercent, wTopN), two AFDOpers and their strings. A top ten filter, a values filter (equal texts marked
		/// simple, or blanks, joined by Or) or a custom filter of the conditions; null when none is used.
		/// </summary>
		private Filter ReadAutoFilterConditions( IFilterable owner )
		{
			ushort flags = this.ReadUInt16();
			AFDOper doper1 = this.ReadAFDOper();
			AFDOper doper2 = this.ReadAFDOper();
			this.ReadAFDOperString( doper1 );
			this.ReadAFDOperString( doper2 );

			if ( Utilities.TestBit( flags, 4 ) )
			{
				bool isTop = Utilities.TestBit( flags, 5 );
				bool isPercent = Utilities.TestBit( flags, 6 );
				int count = Utilities.GetBits( flags, 7, 15 );
				if ( count < 1 || ( isPercent ? 100 : 500 ) < count )
					return null;

				object referenceValue = doper1.ResolvedValue;
				return new TopOrBottomFilter( owner, TopOrBottomFilter.GetFilterType( isPercent, isTop ), count,
					referenceValue is double ? (double)referenceValue : 0 );
			}

			bool isOr = ( flags & 0x03 ) == 1;
			AFDOper[] dopers = new AFDOper[] { doper1, doper2 };
			bool[] isSimple = new bool[] { Utilities.TestBit( flags, 2 ), Utilities.TestBit( flags, 3 ) };

			bool isValuesFilter = true;
			int usedCount = 0;
			for ( int i = 0; i < dopers.Length; i++ )
			{
				if ( dopers[ i ].vt == 0x00 )
					continue;

				usedCount++;
				bool isValue = dopers[ i ].vt == 0x0C || ( dopers[ i ].vt == 0x06 && isSimple[ i ] );
				if ( isValue == false || dopers[ i ].grbitSign != ST_FilterOperator.equal )
					isValuesFilter = false;
			}

			if ( usedCount == 0 )
				return null;

			if ( isValuesFilter && ( isOr || usedCount == 1 ) )
			{
				FixedValuesFilter valuesFilter = new FixedValuesFilter( owner );
				foreach ( AFDOper doper in dopers )
				{
					if ( doper.vt == 0x0C )
						valuesFilter.IncludeBlanks = true;
					else if ( doper.vt == 0x06 )
						valuesFilter.DisplayValues.Add( doper.str );
				}

				return valuesFilter;
			}

			CustomFilterCondition condition1 = doper1.CreateCondition();
			CustomFilterCondition condition2 = doper2.CreateCondition();
			if ( condition1 == null )
			{
				condition1 = condition2;
				condition2 = null;
			}

			if ( condition1 == null )
				return null;

			return new CustomFilter( owner, condition1, condition2, isOr ? ConditionalOperator.Or : ConditionalOperator.And );
		}

		/// <summary>
		/// Writes the conditions of an AutoFilter after its iEntry: a values filter as up to two simple equal texts (or
		/// blanks) joined by Or, a custom filter as its conditions, a top ten filter as its count with the value it was
		/// last applied with. A filter of another kind writes no condition.
		/// </summary>
		private void WriteAutoFilterConditions( Filter filter, IList<string> allowedTextValues )
		{
			ushort flags = 0;
			AFDOper doper1 = new AFDOper();
			AFDOper doper2 = new AFDOper();

			FixedValuesFilter valuesFilter = filter as FixedValuesFilter;
			CustomFilter customFilter = filter as CustomFilter;
			TopOrBottomFilter topOrBottomFilter = filter as TopOrBottomFilter;

			if ( valuesFilter != null )
			{
				List<AFDOper> dopers = new List<AFDOper>();
				if ( allowedTextValues != null )
				{
					foreach ( string text in allowedTextValues )
						dopers.Add( new AFDOper( text ) );
				}

				if ( valuesFilter.IncludeBlanks )
					dopers.Add( new AFDOper { vt = 0x0C } );

				flags = 0x0001;
				if ( dopers.Count > 0 )
				{
					doper1 = dopers[ 0 ];
					Utilities.SetBit( ref flags, doper1.vt == 0x06, 2 );
				}

				if ( dopers.Count > 1 )
				{
					doper2 = dopers[ 1 ];
					Utilities.SetBit( ref flags, doper2.vt == 0x06, 3 );
				}
			}
			else if ( customFilter != null )
			{
				if ( customFilter.ConditionalOperator == ConditionalOperator.Or )
					flags = 0x0001;

				doper1 = this.CreateAFDOper( customFilter.Condition1 );
				if ( customFilter.Condition2 != null )
					doper2 = this.CreateAFDOper( customFilter.Condition2 );
			}
			else if ( topOrBottomFilter != null )
			{
				Utilities.SetBit( ref flags, true, 4 );
				Utilities.SetBit( ref flags, topOrBottomFilter.IsTop, 5 );
				Utilities.SetBit( ref flags, topOrBottomFilter.IsPercent, 6 );
				Utilities.AddBits( ref flags, topOrBottomFilter.Value, 7, 15 );
				doper1 = new AFDOper( topOrBottomFilter.ReferenceValue,
					topOrBottomFilter.IsTop ? ST_FilterOperator.greaterThanOrEqual : ST_FilterOperator.lessThanOrEqual );
			}

			this.Write( flags );
			this.WriteAFDOper( doper1 );
			this.WriteAFDOper( doper2 );

			if ( doper1.vt == 0x06 )
				this.WriteXLUnicodeStringNoCch( doper1.str );

			if ( doper2.vt == 0x06 )
				this.WriteXLUnicodeStringNoCch( doper2.str );
		}

		// The condition as an AFDOper: its operator and its value (a date as its serial number).
		private AFDOper CreateAFDOper( CustomFilterCondition condition )
		{
			ST_FilterOperator filterOperator;
			object value;
			condition.GetSaveValues( _saveManager, out filterOperator, out value );

			AFDOper doper = value is string ? new AFDOper( (string)value ) : new AFDOper();
			doper.grbitSign = filterOperator;

			if ( value is bool || value is ErrorValue )
			{
				doper.vt = 0x08;
				doper.vtValue = value;
			}
			else if ( value != null && value is string == false && Utilities.IsNumericType( value ) )
			{
				doper.vt = 0x04;
				doper.vtValue = Convert.ToDouble( value, System.Globalization.CultureInfo.InvariantCulture );
			}

			return doper;
		}

		#endregion // AutoFilter

		#region AFDOper

		/// <summary>
		/// Reads a condition of a filter ([MS-XLS] AFDOper): the value type, the operator and the 8 bytes of the value
		/// (an RK or IEEE number, the length of a string that follows, a Boolean or error).
		/// </summary>
		private AFDOper ReadAFDOper()
		{
			AFDOper doper = new AFDOper();
			doper.vt = this.ReadByte();

			int sign = this.ReadByte();
			if ( 1 <= sign && sign <= FilterOperators.Length )
				doper.grbitSign = FilterOperators[ sign - 1 ];

			byte[] data = this.ReadBytes( 8 );
			switch ( doper.vt )
			{
				case 0x02:
					doper.vtValue = Utilities.DecodeRKValue( BitConverter.ToUInt32( data, 0 ) );
					break;

				case 0x04:
					doper.vtValue = BitConverter.ToDouble( data, 0 );
					break;

				case 0x06:
					doper.vtValue = (int)data[ 4 ];
					break;

				case 0x08:
					doper.vtValue = data[ 1 ] != 0 ? ErrorValue.FromValue( data[ 0 ] ) : data[ 0 ] != 0;
					break;
			}

			return doper;
		}

		// The characters of a string condition, which follow the conditions ([MS-XLS] XLUnicodeStringNoCch).
		private void ReadAFDOperString( AFDOper doper )
		{
			if ( doper.vt == 0x06 )
				doper.str = (int)doper.vtValue > 0 ? this.ReadXLUnicodeStringNoCch( (int)doper.vtValue ) : string.Empty;
		}

		private void WriteAFDOper( AFDOper doper )
		{
			this.Write( doper.vt );
			this.Write( (byte)( doper.vt == 0x00 ? 0 : Array.IndexOf( FilterOperators, doper.grbitSign ) + 1 ) );

			switch ( doper.vt )
			{
				case 0x04:
					this.Write( (double)doper.vtValue );
					break;

				case 0x06:
					this.Write( 0u );
					this.Write( (byte)doper.str.Length );
					this.Write( new byte[ 3 ] );
					break;

				case 0x08:
					ErrorValue error = doper.vtValue as ErrorValue;
					this.Write( error != null ? error.Value : (byte)( true.Equals( doper.vtValue ) ? 1 : 0 ) );
					this.Write( error != null );
					this.Write( new byte[ 6 ] );
					break;

				default:
					this.Write( new byte[ 8 ] );
					break;
			}
		}

		#endregion // AFDOper

		#region AF12Criteria, AF12DateInfo, AF12CellIcon

		/// <summary>
		/// Reads a condition of an AUTOFILTER12 record ([MS-XLS] AF12Criteria) from the ContinueFrt12 record that
		/// holds it: the record's FrtRefHeader, the AFDOper and its string.
		/// </summary>
		public AFDOper ReadAF12Criteria( Worksheet worksheet )
		{
			this.ReadFrtRefHeader( worksheet );
			AFDOper doper = this.ReadAFDOper();
			this.ReadAFDOperString( doper );
			return doper;
		}

		/// <summary>
		/// Writes a condition of an AUTOFILTER12 record ([MS-XLS] AF12Criteria) at the start of a ContinueFrt12 record.
		/// </summary>
		public void WriteAF12Criteria( WorksheetRegion region, AFDOper doper )
		{
			this.WriteFrtRefHeader( ContinueFrt12RecordType, region );
			this.WriteAFDOper( doper );

			if ( doper.vt == 0x06 )
				this.WriteXLUnicodeStringNoCch( doper.str );
		}

		/// <summary>
		/// Reads a group of dates of a values filter ([MS-XLS] AF12DateInfo) from the ContinueFrt12 record that holds
		/// it: the year, month, day, hour, minute and second of a date and the part the group takes (dtgrp).
		/// </summary>
		public FixedDateGroup ReadAF12DateInfo( Worksheet worksheet )
		{
			this.ReadFrtRefHeader( worksheet );

			ushort year = this.ReadUInt16();
			ushort month = this.ReadUInt16();
			ushort day = this.ReadByte();
			ushort hour = this.ReadByte();
			ushort minute = this.ReadByte();
			ushort second = this.ReadByte();
			this.ReadBytes( 6 );
			uint grouping = this.ReadUInt32();

			if ( grouping > (uint)ST_DateTimeGrouping.second )
				return null;

			return FixedDateGroup.CreateFixedDateGroup( (ST_DateTimeGrouping)grouping, year, month, day, hour, minute, second );
		}

		/// <summary>
		/// Writes a group of dates of a values filter ([MS-XLS] AF12DateInfo) at the start of a ContinueFrt12 record.
		/// </summary>
		public void WriteAF12DateInfo( WorksheetRegion region, FixedDateGroup dateGroup )
		{
			this.WriteFrtRefHeader( ContinueFrt12RecordType, region );

			DateTime value = dateGroup.Value;
			this.Write( (ushort)value.Year );
			this.Write( (ushort)value.Month );
			this.Write( (byte)value.Day );
			this.Write( (byte)value.Hour );
			this.Write( (byte)value.Minute );
			this.Write( (byte)value.Second );
			this.Write( new byte[ 6 ] );
			this.Write( (uint)dateGroup.DateTimeGrouping );
		}

		/// <summary>
		/// Reads the icon of an icon filter ([MS-XLS] AF12CellIcon): the icon set (null for a number that names none)
		/// and the icon's index in it.
		/// </summary>
		public void ReadAF12CellIcon( out ST_IconSetType? iconSet, out uint iconIndex )
		{
			uint set = this.ReadUInt32();
			iconIndex = this.ReadUInt32();
			iconSet = set < (uint)ST_IconSetType._NoIcons ? (ST_IconSetType?)set : null;
		}

		public void WriteAF12CellIcon( ST_IconSetType iconSet, uint iconIndex )
		{
			this.Write( (uint)iconSet );
			this.Write( iconIndex );
		}

		#endregion // AF12Criteria, AF12DateInfo, AF12CellIcon

		#region DXFN

		/// <summary>
		/// Reads the differential format of a colour filter or sort, which ends its record ([MS-XLS] DXFN12NoCB).
		/// </summary>
		public WorksheetCellFormatData ReadDXFN12NoCB()
		{
			return this.ReadDXFN( this.Length );
		}

		public void WriteDXFN12NoCB( WorksheetCellFormatData dxf )
		{
			this.WriteDXFN( dxf );
		}

		/// <summary>
		/// Reads a differential format ([MS-XLS] DXFN) and, when data is left before the end, its full colours
		/// ([MS-XLS] XFExtNoFRT): the number format, font, borders and fill it sets. Its alignment and protection are
		/// skipped.
		/// </summary>
		private WorksheetCellFormatData ReadDXFN( long end )
		{
			Workbook workbook = _loadManager.Workbook;
			WorksheetCellFormatData dxf = workbook.CreateNewWorksheetCellFormatInternal( WorksheetCellFormatType.DifferentialFormat );

			uint flags = this.ReadUInt32();
			ushort flags2 = this.ReadUInt16();

			if ( Utilities.TestBit( flags, 25 ) )
			{
				if ( Utilities.TestBit( flags2, 0 ) )
				{
					long start = this.Position;
					int size = this.ReadUInt16();
					dxf.FormatString = this.ReadXLUnicodeString();
					this.Position = start + size;
				}
				else
				{
					this.ReadByte();
					string formatString = workbook.Formats[ this.ReadByte() ];
					if ( formatString != null )
						dxf.FormatString = formatString;
				}
			}

			if ( Utilities.TestBit( flags, 26 ) )
				this.ReadDXFFntD( dxf );

			if ( Utilities.TestBit( flags, 27 ) )
				this.ReadBytes( 8 );

			if ( Utilities.TestBit( flags, 28 ) )
			{
				uint borders1 = this.ReadUInt32();
				uint borders2 = this.ReadUInt32();
				if ( Utilities.TestBit( flags, 10 ) == false )
				{
					dxf.LeftBorderStyle = Biff8RecordStream.GetBorderStyle( (int)( borders1 & 0x0F ) );
					dxf.LeftBorderColorInfo = XFRecord.GetColor( workbook, (int)( ( borders1 >> 16 ) & 0x7F ) );
				}

				if ( Utilities.TestBit( flags, 11 ) == false )
				{
					dxf.RightBorderStyle = Biff8RecordStream.GetBorderStyle( (int)( ( borders1 >> 4 ) & 0x0F ) );
					dxf.RightBorderColorInfo = XFRecord.GetColor( workbook, (int)( ( borders1 >> 23 ) & 0x7F ) );
				}

				if ( Utilities.TestBit( flags, 12 ) == false )
				{
					dxf.TopBorderStyle = Biff8RecordStream.GetBorderStyle( (int)( ( borders1 >> 8 ) & 0x0F ) );
					dxf.TopBorderColorInfo = XFRecord.GetColor( workbook, (int)( borders2 & 0x7F ) );
				}

				if ( Utilities.TestBit( flags, 13 ) == false )
				{
					dxf.BottomBorderStyle = Biff8RecordStream.GetBorderStyle( (int)( ( borders1 >> 12 ) & 0x0F ) );
					dxf.BottomBorderColorInfo = XFRecord.GetColor( workbook, (int)( ( borders2 >> 7 ) & 0x7F ) );
				}
			}

			if ( Utilities.TestBit( flags, 29 ) )
			{
				int pattern = this.ReadUInt16() >> 10;
				ushort colors = this.ReadUInt16();
				dxf.Fill = new CellFillPattern(
					XFRecord.GetColor( workbook, ( colors >> 7 ) & 0x7F ),
					XFRecord.GetColor( workbook, colors & 0x7F ),
					Biff8RecordStream.GetFillPattern( pattern ), dxf, true );
			}

			if ( Utilities.TestBit( flags, 30 ) )
				this.ReadBytes( 2 );

			// XFExtNoFRT: three reserved fields, the number of properties and the properties.
			if ( this.Position + 8 <= end )
			{
				this.ReadBytes( 6 );
				List<ExtProp> properties = new List<ExtProp>();
				XFEXTRecord.ReadExtProps( this, this.ReadUInt16(), properties );

				foreach ( ExtProp property in properties )
					property.ApplyTo( _loadManager, dxf );
			}

			return dxf;
		}

		// The font of a differential format ([MS-XLS] DXFFntD, 118 bytes): the name, the Stxp with the height, styles,
		// weight and underline, the colour index, and the flags that tell which of them are not set.
		private void ReadDXFFntD( WorksheetCellFormatData dxf )
		{
			long start = this.Position;
			IWorkbookFont font = dxf.Font;

			int nameLength = this.ReadByte();
			if ( nameLength > 0 )
				font.Name = this.ReadXLUnicodeStringNoCch( nameLength );

			this.Position = start + 64;
			int height = this.ReadInt32();
			uint styles = this.ReadUInt32();
			int weight = this.ReadUInt16();
			this.ReadUInt16();
			int underline = this.ReadByte();
			this.ReadBytes( 3 );
			uint colorIndex = this.ReadUInt32();
			this.ReadUInt32();
			uint stylesNotSet = this.ReadUInt32();
			this.ReadUInt32();
			uint underlineNotSet = this.ReadUInt32();
			uint weightNotSet = this.ReadUInt32();
			this.Position = start + 118;

			if ( height > 0 )
				font.Height = height;

			if ( Utilities.TestBit( stylesNotSet, 1 ) == false )
				font.Italic = Utilities.TestBit( styles, 1 ) ? ExcelDefaultableBoolean.True : ExcelDefaultableBoolean.False;

			if ( Utilities.TestBit( stylesNotSet, 7 ) == false )
				font.Strikeout = Utilities.TestBit( styles, 7 ) ? ExcelDefaultableBoolean.True : ExcelDefaultableBoolean.False;

			if ( weightNotSet == 0 && weight != 0xFFFF )
				font.Bold = weight >= 700 ? ExcelDefaultableBoolean.True : ExcelDefaultableBoolean.False;

			if ( underlineNotSet == 0 )
				font.UnderlineStyle = underline == 0x01 ? FontUnderlineStyle.Single : underline == 0x02 ? FontUnderlineStyle.Double : FontUnderlineStyle.None;

			if ( colorIndex != uint.MaxValue )
				font.ColorInfo = XFRecord.GetColor( _loadManager.Workbook, (int)( colorIndex & 0x7F ) );
		}

		/// <summary>
		/// Writes a differential format ([MS-XLS] DXFN) with the number format, font, borders and pattern fill it sets,
		/// then its full colours and gradient fill ([MS-XLS] XFExtNoFRT) when it has any.
		/// </summary>
		private void WriteDXFN( WorksheetCellFormatData dxf )
		{
			Workbook workbook = this.SaveManager.Workbook;
			IWorkbookFont font = dxf.Font;
			CellFillPattern pattern = dxf.Fill as CellFillPattern;
			CellFillGradient gradient = dxf.Fill as CellFillGradient;

			bool hasNumberFormat = dxf.FormatString != null;
			bool hasFont = font.Name != null || font.Height > 0 || font.Bold != ExcelDefaultableBoolean.Default ||
				font.Italic != ExcelDefaultableBoolean.Default || font.Strikeout != ExcelDefaultableBoolean.Default ||
				font.UnderlineStyle != FontUnderlineStyle.Default || font.ColorInfo != null;
			bool hasLeft = dxf.LeftBorderStyle != CellBorderLineStyle.Default;
			bool hasRight = dxf.RightBorderStyle != CellBorderLineStyle.Default;
			bool hasTop = dxf.TopBorderStyle != CellBorderLineStyle.Default;
			bool hasBottom = dxf.BottomBorderStyle != CellBorderLineStyle.Default;
			bool hasBorders = hasLeft || hasRight || hasTop || hasBottom;

			// The alignment, protection and diagonal borders are not set (their ninch bits), and nor is what is missing.
			uint flags = 0x000003FF | 0x0000C000 | 0x00100000 | 0x80000000;
			Utilities.SetBit( ref flags, hasLeft == false, 10 );
			Utilities.SetBit( ref flags, hasRight == false, 11 );
			Utilities.SetBit( ref flags, hasTop == false, 12 );
			Utilities.SetBit( ref flags, hasBottom == false, 13 );
			Utilities.AddBits( ref flags, pattern != null ? 0 : 0x07, 16, 18 );
			Utilities.SetBit( ref flags, hasNumberFormat == false, 19 );
			Utilities.SetBit( ref flags, hasNumberFormat, 25 );
			Utilities.SetBit( ref flags, hasFont, 26 );
			Utilities.SetBit( ref flags, hasBorders, 28 );
			Utilities.SetBit( ref flags, pattern != null, 29 );

			this.Write( flags );
			this.Write( (ushort)( 0x8000 | ( hasNumberFormat ? 0x0001 : 0 ) ) );

			if ( hasNumberFormat )
			{
				long start = this.Position;
				this.Write( (ushort)0 );
				this.WriteXLUnicodeString( dxf.FormatString );

				long end = this.Position;
				this.Position = start;
				this.Write( (ushort)( end - start ) );
				this.Position = end;
			}

			if ( hasFont )
				this.WriteDXFFntD( workbook, font );

			if ( hasBorders )
			{
				this.Write( (uint)( XFRecord.GetBorderStyleValue( dxf.LeftBorderStyle )
					| ( XFRecord.GetBorderStyleValue( dxf.RightBorderStyle ) << 4 )
					| ( XFRecord.GetBorderStyleValue( dxf.TopBorderStyle ) << 8 )
					| ( XFRecord.GetBorderStyleValue( dxf.BottomBorderStyle ) << 12 )
					| ( XFRecord.GetColorIndex( workbook, dxf.LeftBorderColorInfo, ColorableItem.CellBorder ) << 16 )
					| ( XFRecord.GetColorIndex( workbook, dxf.RightBorderColorInfo, ColorableItem.CellBorder ) << 23 ) ) );
				this.Write( (uint)( XFRecord.GetColorIndex( workbook, dxf.TopBorderColorInfo, ColorableItem.CellBorder )
					| ( XFRecord.GetColorIndex( workbook, dxf.BottomBorderColorInfo, ColorableItem.CellBorder ) << 7 ) ) );
			}

			List<ExtProp> properties = new List<ExtProp>();
			if ( pattern != null )
			{
				WorkbookColorInfo foreground = pattern.GetFileFormatForegroundColorInfo( dxf );
				WorkbookColorInfo background = pattern.GetFileFormatBackgroundColorInfo( dxf );
				this.Write( (ushort)( XFRecord.GetFillPatternValue( pattern.PatternStyle ) << 10 ) );
				this.Write( (ushort)( XFRecord.GetColorIndex( workbook, foreground, ColorableItem.CellFill )
					| ( XFRecord.GetColorIndex( workbook, background, ColorableItem.CellFill ) << 7 ) ) );

				Biff8RecordStream.AddColorProp( properties, foreground, ExtPropType.ForegroundColor );
				Biff8RecordStream.AddColorProp( properties, background, ExtPropType.BackgroundColor );
			}
			else if ( gradient != null )
			{
				properties.Add( new ExtPropGradientFill( gradient ) );
			}

			Biff8RecordStream.AddColorProp( properties, font.ColorInfo, ExtPropType.FontColor );
			Biff8RecordStream.AddColorProp( properties, dxf.LeftBorderColorInfo, ExtPropType.LeftBorderColor );
			Biff8RecordStream.AddColorProp( properties, dxf.RightBorderColorInfo, ExtPropType.RightBorderColor );
			Biff8RecordStream.AddColorProp( properties, dxf.TopBorderColorInfo, ExtPropType.TopBorderColor );
			Biff8RecordStream.AddColorProp( properties, dxf.BottomBorderColorInfo, ExtPropType.BottomBorderColor );

			if ( properties.Count > 0 )
			{
				this.Write( (ushort)0 );
				this.Write( (ushort)0xFFFF );
				this.Write( (ushort)0 );
				this.Write( (ushort)properties.Count );
				XFEXTRecord.WriteExtProps( this, properties );
			}
		}

		private void WriteDXFFntD( Workbook workbook, IWorkbookFont font )
		{
			long start = this.Position;

			string name = font.Name ?? string.Empty;
			if ( name.Length > 31 )
				name = name.Substring( 0, 31 );

			this.Write( (byte)name.Length );
			if ( name.Length > 0 )
				this.WriteXLUnicodeStringNoCch( name );

			this.Write( new byte[ start + 64 - this.Position ] );
			this.Write( font.Height > 0 ? font.Height : -1 );
			this.Write( (uint)( ( font.Italic == ExcelDefaultableBoolean.True ? 0x02 : 0 ) | ( font.Strikeout == ExcelDefaultableBoolean.True ? 0x80 : 0 ) ) );
			this.Write( (ushort)( font.Bold == ExcelDefaultableBoolean.Default ? 0xFFFF : font.Bold == ExcelDefaultableBoolean.True ? 700 : 400 ) );
			this.Write( (ushort)0xFFFF );
			this.Write( (byte)( font.UnderlineStyle == FontUnderlineStyle.Single ? 0x01 : font.UnderlineStyle == FontUnderlineStyle.Double ? 0x02 : 0 ) );
			this.Write( new byte[ 3 ] );
			this.Write( font.ColorInfo != null ? (uint)XFRecord.GetColorIndex( workbook, font.ColorInfo, ColorableItem.CellFont ) : uint.MaxValue );
			this.Write( 0u );
			this.Write( (uint)( ( font.Italic == ExcelDefaultableBoolean.Default ? 0x02 : 0 ) | ( font.Strikeout == ExcelDefaultableBoolean.Default ? 0x80 : 0 ) ) );
			this.Write( 1u );
			this.Write( font.UnderlineStyle == FontUnderlineStyle.Default ? 1u : 0u );
			this.Write( font.Bold == ExcelDefaultableBoolean.Default ? 1u : 0u );
			this.Write( 0u );
			this.Write( 0u );
			this.Write( 0x7FFFFFFFu );
			this.Write( (ushort)1 );
		}

		private static void AddColorProp( List<ExtProp> properties, WorkbookColorInfo colorInfo, ExtPropType type )
		{
			if ( colorInfo != null && colorInfo.IsAutomatic == false )
				properties.Add( new ExtPropColor( colorInfo, type ) );
		}

		#endregion // DXFN

		#region AFDOper class

		/// <summary>
		/// A condition of an autofilter ([MS-XLS] AFDOper): the type of its value (vt: 0 none, 2 RK and 4 IEEE numbers,
		/// 6 a string, 8 a Boolean or error, 0x0C blank cells, 0x0E cells that are not blank), the operator, the value
		/// of its 8 bytes (a number, a Boolean or error, the length of a string) and the string.
		/// </summary>
		internal class AFDOper
		{
			public byte vt;
			public ST_FilterOperator grbitSign = ST_FilterOperator.equal;
			public object vtValue;
			public string str;

			public AFDOper()
			{
			}

			/// <summary>A text the cells equal (at most 255 characters).</summary>
			public AFDOper( string value )
			{
				this.vt = 0x06;
				this.str = value == null ? string.Empty : value.Length > 255 ? value.Substring( 0, 255 ) : value;
				this.vtValue = this.str.Length;
			}

			public AFDOper( double value, ST_FilterOperator filterOperator )
			{
				this.vt = 0x04;
				this.grbitSign = filterOperator;
				this.vtValue = value;
			}

			/// <summary>The value the cells are compared with: the number, string, Boolean or error; null for none.</summary>
			public object ResolvedValue
			{
				get
				{
					switch ( this.vt )
					{
						case 0x02:
						case 0x04:
						case 0x08:
							return this.vtValue;

						case 0x06:
							return this.str;

						default:
							return null;
					}
				}
			}

			/// <summary>
			/// The condition of a custom filter; blank cells as equal to an empty text, cells that are not blank as not
			/// equal to it. Null when the condition is not used.
			/// </summary>
			public CustomFilterCondition CreateCondition()
			{
				switch ( this.vt )
				{
					case 0x0C:
						return new CustomFilterCondition( ST_FilterOperator.equal, string.Empty );

					case 0x0E:
						return new CustomFilterCondition( ST_FilterOperator.notEqual, string.Empty );

					default:
						return CustomFilterCondition.CreateCustomFilterCondition( this.grbitSign, this.ResolvedValue );
				}
			}
		}

		#endregion // AFDOper class
	}
}
