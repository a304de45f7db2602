using System;

namespace Infragistics.Documents.Excel
{
	// Written from its callers (the column blocks and the cell formats the worksheet resolves, the CELL function, the
	// load and save managers): the data of a cell format - an element of the workbook's cache of cell formats, shared
	// by every cell, row, column or style that has the same format. The values are those of CellFormatValue (the
	// horizontal alignment, the borders, the number format, the locked state), read and set one by one or through
	// GetValue/SetValue as the callers copy them; a value not set is its default (Default, or null). The resolved
	// values the CELL function reads give, for a value not set, the value of the Normal style of ECMA-376 Part 1
	// (18.8.1 alignment: general; 18.8.33 protection: locked; 18.8.30 numFmtId 0: General), which is what a cell
	// without a format of its own shows, and the workbook's default font for the font name and height; the other font
	// values, the fill and the style of a format come with the style model (Styles.cs, WorkbookStyle.cs).

	/// <summary>
	/// The data of a cell format (the element the workbook keeps once for all its users).
	/// </summary>
	internal class WorksheetCellFormatData : GenericCacheElementEx, IWorksheetCellFormat
	{
		#region Constants

		/// <summary>
		/// The number format of a cell without one (numFmtId 0).
		/// </summary>
		internal const string GeneralFormatString = "General";

		#endregion // Constants

		#region Member Variables

		private readonly Workbook workbook;
		private readonly WorksheetCellFormatType type;

		// The values set on the format, by the bit index of their CellFormatValue; null: not set (the default).
		private readonly object[] values = new object[WorksheetCellFormatData.ValueCount];

		#endregion // Member Variables

		#region Static Variables

		private static readonly int ValueCount = WorksheetCellFormatData.GetValueIndex( CellFormatValue._EndValue );

		#endregion // Static Variables

		#region Constructor

		internal WorksheetCellFormatData( Workbook workbook, WorksheetCellFormatType type )
		{
			this.workbook = workbook;
			this.type = type;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The horizontal alignment set on the format (Default: not set).
		/// </summary>
		internal HorizontalCellAlignment Alignment
		{
			get { return (HorizontalCellAlignment)this.GetValue( CellFormatValue.Alignment ); }
			set
			{
				Utilities.VerifyEnumValue( value );
				this.SetValue( CellFormatValue.Alignment, value );
			}
		}

		/// <summary>
		/// The horizontal alignment a cell with this format shows.
		/// </summary>
		internal HorizontalCellAlignment AlignmentResolved
		{
			get
			{
				HorizontalCellAlignment alignment = this.Alignment;
				return alignment == HorizontalCellAlignment.Default ? HorizontalCellAlignment.General : alignment;
			}
		}

		/// <summary>
		/// The style of the bottom border (Default: not set).
		/// </summary>
		public CellBorderLineStyle BottomBorderStyle
		{
			get { return (CellBorderLineStyle)this.GetValue( CellFormatValue.BottomBorderStyle ); }
			set
			{
				Utilities.VerifyEnumValue( value );
				this.SetValue( CellFormatValue.BottomBorderStyle, value );
			}
		}

		/// <summary>
		/// The height of the font in twips (1/20 point) set on the format (negative: not set).
		/// </summary>
		internal int FontHeight
		{
			get { return (int)this.GetValue( CellFormatValue.FontHeight ); }
			set { this.SetValue( CellFormatValue.FontHeight, value < 0 ? -1 : value ); }
		}

		/// <summary>
		/// The height of the font in twips of a cell with this format: the workbook's default font where not set.
		/// </summary>
		internal int FontHeightResolved
		{
			get
			{
				int height = this.FontHeight;
				return height < 0 ? Workbook.GetDefaultFontHeight( this.workbook ) : height;
			}
		}

		/// <summary>
		/// The name of the font set on the format (null: not set).
		/// </summary>
		internal string FontName
		{
			get { return (string)this.GetValue( CellFormatValue.FontName ); }
			set { this.SetValue( CellFormatValue.FontName, value ); }
		}

		/// <summary>
		/// The name of the font of a cell with this format: the workbook's default font where not set.
		/// </summary>
		internal string FontNameResolved
		{
			get { return this.FontName ?? Workbook.GetDefaultFontName( this.workbook ); }
		}

		/// <summary>
		/// The number format code set on the format (null: not set).
		/// </summary>
		public string FormatString
		{
			get { return (string)this.GetValue( CellFormatValue.FormatString ); }
			set { this.SetValue( CellFormatValue.FormatString, value ); }
		}

		/// <summary>
		/// The number format code a cell with this format shows.
		/// </summary>
		internal string FormatStringResolved
		{
			get { return this.FormatString ?? WorksheetCellFormatData.GeneralFormatString; }
		}

		/// <summary>
		/// The index of the number format a cell with this format shows among the workbook's number formats (a custom
		/// format code gets its index when first asked for); without a workbook, the built-in index or -1.
		/// </summary>
		internal int FormatStringIndexResolved
		{
			get
			{
				string formatString = this.FormatStringResolved;

				if ( this.workbook == null )
					return WorkbookFormatCollection.GetBuiltInFormatIndex( formatString );

				return this.workbook.Formats.GetFormatIndex( formatString );
			}
		}

		/// <summary>
		/// True when no value of the format is set.
		/// </summary>
		internal bool IsEmpty
		{
			get
			{
				for ( int i = 0; i < this.values.Length; i++ )
				{
					if ( this.values[ i ] != null )
						return false;
				}

				return true;
			}
		}

		/// <summary>
		/// Whether the cell is locked when the worksheet is protected (Default: not set).
		/// </summary>
		internal ExcelDefaultableBoolean Locked
		{
			get { return (ExcelDefaultableBoolean)this.GetValue( CellFormatValue.Locked ); }
			set
			{
				Utilities.VerifyEnumValue( value );
				this.SetValue( CellFormatValue.Locked, value );
			}
		}

		/// <summary>
		/// Whether a cell with this format is locked when the worksheet is protected.
		/// </summary>
		internal ExcelDefaultableBoolean LockedResolved
		{
			get
			{
				ExcelDefaultableBoolean locked = this.Locked;
				return locked == ExcelDefaultableBoolean.Default ? ExcelDefaultableBoolean.True : locked;
			}
		}

		/// <summary>
		/// The style of the top border (Default: not set).
		/// </summary>
		public CellBorderLineStyle TopBorderStyle
		{
			get { return (CellBorderLineStyle)this.GetValue( CellFormatValue.TopBorderStyle ); }
			set
			{
				Utilities.VerifyEnumValue( value );
				this.SetValue( CellFormatValue.TopBorderStyle, value );
			}
		}

		/// <summary>
		/// What the format belongs to: cells, a style, or a differential format.
		/// </summary>
		internal WorksheetCellFormatType Type
		{
			get { return this.type; }
		}

		internal Workbook Workbook
		{
			get { return this.workbook; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// A copy of the format for the workbook (not in any cache).
		/// </summary>
		public override object Clone( Workbook workbook )
		{
			WorksheetCellFormatData clone = new WorksheetCellFormatData( workbook, this.type );
			Array.Copy( this.values, clone.values, this.values.Length );
			return clone;
		}

		/// <summary>
		/// A copy of the format in the same workbook (not in any cache), to be changed and then cached.
		/// </summary>
		internal WorksheetCellFormatData CloneInternal()
		{
			return (WorksheetCellFormatData)this.Clone( this.workbook );
		}

		/// <summary>
		/// A copy of the format for the workbook (null: none), not in any cache. The values set on the format are
		/// copied either way; keepSourceFormatting is about the values the source shows through its style, which come
		/// with the style model (WorkbookStyle).
		/// </summary>
		internal WorksheetCellFormatData CloneInternal( Workbook workbook, bool keepSourceFormatting )
		{
			return (WorksheetCellFormatData)this.Clone( workbook );
		}

		/// <summary>
		/// The value a format has when the value is not set.
		/// </summary>
		internal static object GetDefaultValue( CellFormatValue value )
		{
			switch ( value )
			{
				case CellFormatValue.Alignment:
					return HorizontalCellAlignment.Default;

				case CellFormatValue.BottomBorderStyle:
				case CellFormatValue.LeftBorderStyle:
				case CellFormatValue.TopBorderStyle:
				case CellFormatValue.RightBorderStyle:
					return CellBorderLineStyle.Default;

				case CellFormatValue.Locked:
					return ExcelDefaultableBoolean.Default;

				case CellFormatValue.FontHeight:
					return -1;

				case CellFormatValue.BottomBorderColorInfo:
				case CellFormatValue.LeftBorderColorInfo:
				case CellFormatValue.TopBorderColorInfo:
				case CellFormatValue.RightBorderColorInfo:
				case CellFormatValue.FormatString:
				case CellFormatValue.FontName:
					return null;

				default:
					throw new ArgumentOutOfRangeException( "value" );
			}
		}

		/// <summary>
		/// The value of the format (its default when not set).
		/// </summary>
		internal object GetValue( CellFormatValue value )
		{
			return this.values[ WorksheetCellFormatData.GetValueIndex( value ) ] ?? WorksheetCellFormatData.GetDefaultValue( value );
		}

		// The bit index of a value (one bit each).
		private static int GetValueIndex( CellFormatValue value )
		{
			int bits = (int)value;
			int index = 0;
			while ( bits > 1 )
			{
				bits >>= 1;
				index++;
			}

			return index;
		}

		public override bool HasSameData( GenericCacheElement otherElement )
		{
			if ( object.ReferenceEquals( this, otherElement ) )
				return true;

			WorksheetCellFormatData other = otherElement as WorksheetCellFormatData;
			if ( other == null || this.type != other.type )
				return false;

			for ( int i = 0; i < this.values.Length; i++ )
			{
				if ( !object.Equals( this.values[ i ], other.values[ i ] ) )
					return false;
			}

			return true;
		}

		public override int GetHashCode()
		{
			int hash = (int)this.type;
			for ( int i = 0; i < this.values.Length; i++ )
			{
				if ( this.values[ i ] != null )
					hash = ( hash * 31 ) ^ this.values[ i ].GetHashCode();
			}

			return hash;
		}

		/// <summary>
		/// Whether the value is the value of a format that does not set it.
		/// </summary>
		internal static bool IsValueDefault( CellFormatValue formatValue, object value )
		{
			return object.Equals( value, WorksheetCellFormatData.GetDefaultValue( formatValue ) );
		}

		/// <summary>
		/// Makes the value not set.
		/// </summary>
		internal void ResetValue( CellFormatValue value )
		{
			this.values[ WorksheetCellFormatData.GetValueIndex( value ) ] = null;
		}

		/// <summary>
		/// Sets the value of the format (the default value: not set).
		/// </summary>
		internal void SetValue( CellFormatValue formatValue, object value )
		{
			object defaultValue = WorksheetCellFormatData.GetDefaultValue( formatValue );
			if ( value != null && defaultValue != null && value.GetType() != defaultValue.GetType() )
				throw new ArgumentException( "value" );

			this.values[ WorksheetCellFormatData.GetValueIndex( formatValue ) ] = object.Equals( value, defaultValue ) ? null : value;
		}

		#endregion // Methods
	}
}
