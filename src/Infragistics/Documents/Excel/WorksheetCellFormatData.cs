using System;

namespace Infragistics.Documents.Excel
{
	// The data of a cell format - an element of the workbook's cache of cell formats, shared by every cell, row, column
	// or style that has the same format. The values are those of CellFormatValue (the horizontal alignment, the borders,
	// the number format, the locked state), read and set one by one or through GetValue/SetValue as the callers copy
	// them; a value not set is its default (Default, or null). The resolved values give, for a value not set, the value
	// of the format's style (a cell format is based on a style, the Normal style where none is set) and then the value
	// of a cell without any format, ECMA-376 Part 1 (18.8.1 alignment: general, bottom, no rotation, indent or wrapping;
	// 18.8.33 protection: locked; 18.8.30 numFmtId 0: General; no fill and no borders), with the workbook's default font
	// for the font name and height. The font values stand in a WorkbookFontData of the format, which FontInternal (a
	// WorkbookFontProxy) shows to the .xlsx font records and the save manager's font table. FormatOptions tells which
	// groups of values (alignment, borders, fill, font, number format, protection) the format applies (the applyX
	// attributes of an xf, 18.8.45); setting a value adds its group.

	/// <summary>
	/// The data of a cell format (the element the workbook keeps once for all its users).
	/// </summary>
	internal partial class WorksheetCellFormatData : GenericCacheElementEx, IWorksheetCellFormat, Serialization.IWorkbookFontDefaultsResolver
	{
		#region Constants

		/// <summary>
		/// The number format of a cell without one (numFmtId 0).
		/// </summary>
		internal const string GeneralFormatString = "General";

		#endregion // Constants

		#region Member Variables

		private readonly Workbook workbook;
		private WorksheetCellFormatType type;

		// The values set on the format, by the bit index of their CellFormatValue; null: not set (the default). The font
		// values stand in fontData.
		private readonly object[] values = new object[WorksheetCellFormatData.ValueCount];

		private WorkbookFontData fontData;
		private WorkbookFontProxy fontProxy;
		private WorksheetCellFormatOptions formatOptions;
		private bool isForFillOrSortCondition;
		private Action<WorksheetCellFormatOptions> valueChangeCallback;

		#endregion // Member Variables

		#region Static Variables

		private static readonly int ValueCount = WorksheetCellFormatData.GetValueIndex( CellFormatValue._EndValue );

		#endregion // Static Variables

		#region Constructor

		internal WorksheetCellFormatData( Workbook workbook, WorksheetCellFormatType type )
		{
			this.workbook = workbook;
			this.type = type;
			this.fontData = new WorkbookFontData( workbook );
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
			get { return (HorizontalCellAlignment)this.GetResolvedValue( CellFormatValue.Alignment ); }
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
			get { return (int)this.GetResolvedValue( CellFormatValue.FontHeight ); }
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
			get { return (string)this.GetResolvedValue( CellFormatValue.FontName ); }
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
			get { return (string)this.GetResolvedValue( CellFormatValue.FormatString ); }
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
		/// True when no value of the format is set and it is based on no style but the Normal style.
		/// </summary>
		internal bool IsEmpty
		{
			get
			{
				for ( int i = 0; i < this.values.Length; i++ )
				{
					if ( this.values[ i ] != null && !WorksheetCellFormatData.IsFontValue( (CellFormatValue)( 1 << i ) ) )
						return false;
				}

				if ( WorksheetCellFormatData.IsFontEmpty( this.fontData ) == false )
					return false;

				// A format based on a style other than the Normal style shows that style's values.
				bool hasStyle = false;
				this.HasOwnStyle( ref hasStyle );
				return hasStyle == false;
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
			get { return (ExcelDefaultableBoolean)this.GetResolvedValue( CellFormatValue.Locked ); }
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
			set { this.type = value; }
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
			clone.fontData = (WorkbookFontData)this.fontData.Clone( workbook );
			clone.formatOptions = this.formatOptions;
			clone.isForFillOrSortCondition = this.isForFillOrSortCondition;
			this.CopyStyleTo( clone );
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
		/// copied either way; with keepSourceFormatting the values the source shows through a style of its own workbook
		/// are copied too when the copy goes to another workbook.
		/// </summary>
		internal WorksheetCellFormatData CloneInternal( Workbook workbook, bool keepSourceFormatting )
		{
			WorksheetCellFormatData clone = (WorksheetCellFormatData)this.Clone( workbook );

			// Keeping the source's formatting in another workbook: the values the source shows through its style become
			// values of the copy.
			if ( keepSourceFormatting && workbook != this.workbook )
			{
				for ( CellFormatValue value = CellFormatValue.Alignment; value != CellFormatValue._EndValue; value = (CellFormatValue)( (int)value << 1 ) )
				{
					if ( WorksheetCellFormatData.IsValueDefault( value, clone.GetValue( value ) ) )
					{
						object styleValue = null;
						this.GetStyleValue( value, ref styleValue );
						if ( styleValue != null )
							clone.SetValue( value, styleValue );
					}
				}
			}

			return clone;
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

				case CellFormatValue.DiagonalBorderStyle:
					return CellBorderLineStyle.Default;

				case CellFormatValue.Locked:
				case CellFormatValue.WrapText:
				case CellFormatValue.ShrinkToFit:
				case CellFormatValue.FontBold:
				case CellFormatValue.FontItalic:
				case CellFormatValue.FontStrikeout:
					return ExcelDefaultableBoolean.Default;

				case CellFormatValue.VerticalAlignment:
					return VerticalCellAlignment.Default;

				case CellFormatValue.DiagonalBorders:
					return DiagonalBorders.Default;

				case CellFormatValue.FontSuperscriptSubscriptStyle:
					return FontSuperscriptSubscriptStyle.Default;

				case CellFormatValue.FontUnderlineStyle:
					return FontUnderlineStyle.Default;

				case CellFormatValue.FontHeight:
				case CellFormatValue.Rotation:
				case CellFormatValue.Indent:
					return -1;

				case CellFormatValue.BottomBorderColorInfo:
				case CellFormatValue.LeftBorderColorInfo:
				case CellFormatValue.TopBorderColorInfo:
				case CellFormatValue.RightBorderColorInfo:
				case CellFormatValue.DiagonalBorderColorInfo:
				case CellFormatValue.FormatString:
				case CellFormatValue.FontName:
				case CellFormatValue.FontColorInfo:
				case CellFormatValue.Fill:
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
			switch ( value )
			{
				case CellFormatValue.FontName:
					return this.fontData.Name;
				case CellFormatValue.FontHeight:
					return this.fontData.Height < 0 ? -1 : this.fontData.Height;
				case CellFormatValue.FontBold:
					return this.fontData.Bold;
				case CellFormatValue.FontItalic:
					return this.fontData.Italic;
				case CellFormatValue.FontStrikeout:
					return this.fontData.Strikeout;
				case CellFormatValue.FontColorInfo:
					return this.fontData.ColorInfo;
				case CellFormatValue.FontSuperscriptSubscriptStyle:
					return this.fontData.SuperscriptSubscriptStyle;
				case CellFormatValue.FontUnderlineStyle:
					return this.fontData.UnderlineStyle;
			}

			return this.values[ WorksheetCellFormatData.GetValueIndex( value ) ] ?? WorksheetCellFormatData.GetDefaultValue( value );
		}

		// The bit index of a value (one bit each).
		internal static int GetValueIndex( CellFormatValue value )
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

			if ( this.formatOptions != other.formatOptions ||
				this.isForFillOrSortCondition != other.isForFillOrSortCondition ||
				!this.fontData.HasSameData( other.fontData ) )
				return false;

			bool isSameStyle = true;
			this.HasSameStyle( other, ref isSameStyle );
			if ( isSameStyle == false )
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
			int hash = (int)this.type ^ ( (int)this.formatOptions << 4 ) ^ this.fontData.GetHashCode();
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
			if ( WorksheetCellFormatData.IsFontValue( value ) )
				this.SetFontValue( value, WorksheetCellFormatData.GetDefaultValue( value ) );
			else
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

			bool isDefault = object.Equals( value, defaultValue );

			if ( WorksheetCellFormatData.IsFontValue( formatValue ) )
				this.SetFontValue( formatValue, isDefault ? defaultValue : value );
			else
				this.values[ WorksheetCellFormatData.GetValueIndex( formatValue ) ] = isDefault ? null : value;

			if ( isDefault == false )
				this.formatOptions |= WorksheetCellFormatData.GetFormatOption( formatValue );

			if ( this.valueChangeCallback != null )
				this.valueChangeCallback( WorksheetCellFormatData.GetFormatOption( formatValue ) );
		}

		#region Values of the format model

		/// <summary>
		/// The font of the format (its values stand in the format).
		/// </summary>
		internal IWorkbookFont Font
		{
			get { return this.FontInternal; }
		}

		/// <summary>
		/// The font of the format as the font records and the save manager's font table take it.
		/// </summary>
		internal WorkbookFontProxy FontInternal
		{
			get
			{
				if ( this.fontProxy == null )
					this.fontProxy = new WorkbookFontProxy( this.fontData );

				return this.fontProxy;
			}
		}

		/// <summary>
		/// The groups of values the format applies (an xf's applyX attributes); turning a group off resets its values.
		/// </summary>
		internal WorksheetCellFormatOptions FormatOptions
		{
			get { return this.formatOptions; }
			set
			{
				WorksheetCellFormatOptions removed = this.formatOptions & ~value;
				if ( removed != WorksheetCellFormatOptions.None )
					this.ResetFormatOptions( removed );

				this.formatOptions = value;
			}
		}

		/// <summary>
		/// Whether the format is the differential format of a fill or font colour filter or sort condition.
		/// </summary>
		internal bool IsForFillOrSortCondition
		{
			get { return this.isForFillOrSortCondition; }
			set { this.isForFillOrSortCondition = value; }
		}

		/// <summary>
		/// Called with the group of a value whenever a value is set (the style whose format this is listens).
		/// </summary>
		internal Action<WorksheetCellFormatOptions> ValueChangeCallback
		{
			get { return this.valueChangeCallback; }
			set { this.valueChangeCallback = value; }
		}

		internal VerticalCellAlignment VerticalAlignment
		{
			get { return (VerticalCellAlignment)this.GetValue( CellFormatValue.VerticalAlignment ); }
			set { Utilities.VerifyEnumValue( value ); this.SetValue( CellFormatValue.VerticalAlignment, value ); }
		}

		internal VerticalCellAlignment VerticalAlignmentResolved
		{
			get { return (VerticalCellAlignment)this.GetResolvedValue( CellFormatValue.VerticalAlignment ); }
		}

		/// <summary>
		/// The rotation of the text (0-90 up, 91-180 down, 255 stacked; -1: not set).
		/// </summary>
		internal int Rotation
		{
			get { return (int)this.GetValue( CellFormatValue.Rotation ); }
			set { this.SetValue( CellFormatValue.Rotation, value < 0 ? -1 : value ); }
		}

		internal int RotationResolved
		{
			get { return (int)this.GetResolvedValue( CellFormatValue.Rotation ); }
		}

		internal ExcelDefaultableBoolean WrapText
		{
			get { return (ExcelDefaultableBoolean)this.GetValue( CellFormatValue.WrapText ); }
			set { Utilities.VerifyEnumValue( value ); this.SetValue( CellFormatValue.WrapText, value ); }
		}

		internal ExcelDefaultableBoolean WrapTextResolved
		{
			get { return (ExcelDefaultableBoolean)this.GetResolvedValue( CellFormatValue.WrapText ); }
		}

		internal ExcelDefaultableBoolean ShrinkToFit
		{
			get { return (ExcelDefaultableBoolean)this.GetValue( CellFormatValue.ShrinkToFit ); }
			set { Utilities.VerifyEnumValue( value ); this.SetValue( CellFormatValue.ShrinkToFit, value ); }
		}

		internal ExcelDefaultableBoolean ShrinkToFitResolved
		{
			get { return (ExcelDefaultableBoolean)this.GetResolvedValue( CellFormatValue.ShrinkToFit ); }
		}

		/// <summary>
		/// The indent of the text in steps of three spaces (-1: not set).
		/// </summary>
		internal int Indent
		{
			get { return (int)this.GetValue( CellFormatValue.Indent ); }
			set { this.SetValue( CellFormatValue.Indent, value < 0 ? -1 : value ); }
		}

		internal int IndentResolved
		{
			get { return (int)this.GetResolvedValue( CellFormatValue.Indent ); }
		}

		internal CellBorderLineStyle TopBorderStyleResolved
		{
			get { return (CellBorderLineStyle)this.GetResolvedValue( CellFormatValue.TopBorderStyle ); }
		}

		internal CellBorderLineStyle BottomBorderStyleResolved
		{
			get { return (CellBorderLineStyle)this.GetResolvedValue( CellFormatValue.BottomBorderStyle ); }
		}

		internal CellBorderLineStyle LeftBorderStyle
		{
			get { return (CellBorderLineStyle)this.GetValue( CellFormatValue.LeftBorderStyle ); }
			set { Utilities.VerifyEnumValue( value ); this.SetValue( CellFormatValue.LeftBorderStyle, value ); }
		}

		internal CellBorderLineStyle LeftBorderStyleResolved
		{
			get { return (CellBorderLineStyle)this.GetResolvedValue( CellFormatValue.LeftBorderStyle ); }
		}

		internal CellBorderLineStyle RightBorderStyle
		{
			get { return (CellBorderLineStyle)this.GetValue( CellFormatValue.RightBorderStyle ); }
			set { Utilities.VerifyEnumValue( value ); this.SetValue( CellFormatValue.RightBorderStyle, value ); }
		}

		internal CellBorderLineStyle RightBorderStyleResolved
		{
			get { return (CellBorderLineStyle)this.GetResolvedValue( CellFormatValue.RightBorderStyle ); }
		}

		internal CellBorderLineStyle DiagonalBorderStyle
		{
			get { return (CellBorderLineStyle)this.GetValue( CellFormatValue.DiagonalBorderStyle ); }
			set { Utilities.VerifyEnumValue( value ); this.SetValue( CellFormatValue.DiagonalBorderStyle, value ); }
		}

		internal CellBorderLineStyle DiagonalBorderStyleResolved
		{
			get { return (CellBorderLineStyle)this.GetResolvedValue( CellFormatValue.DiagonalBorderStyle ); }
		}

		internal DiagonalBorders DiagonalBorders
		{
			get { return (DiagonalBorders)this.GetValue( CellFormatValue.DiagonalBorders ); }
			set { this.SetValue( CellFormatValue.DiagonalBorders, value ); }
		}

		internal DiagonalBorders DiagonalBordersResolved
		{
			get { return (DiagonalBorders)this.GetResolvedValue( CellFormatValue.DiagonalBorders ); }
		}

		internal WorkbookColorInfo TopBorderColorInfo
		{
			get { return (WorkbookColorInfo)this.GetValue( CellFormatValue.TopBorderColorInfo ); }
			set { this.SetValue( CellFormatValue.TopBorderColorInfo, value ); }
		}

		internal WorkbookColorInfo TopBorderColorInfoResolved
		{
			get { return (WorkbookColorInfo)this.GetResolvedValue( CellFormatValue.TopBorderColorInfo ); }
		}

		internal WorkbookColorInfo BottomBorderColorInfo
		{
			get { return (WorkbookColorInfo)this.GetValue( CellFormatValue.BottomBorderColorInfo ); }
			set { this.SetValue( CellFormatValue.BottomBorderColorInfo, value ); }
		}

		internal WorkbookColorInfo BottomBorderColorInfoResolved
		{
			get { return (WorkbookColorInfo)this.GetResolvedValue( CellFormatValue.BottomBorderColorInfo ); }
		}

		internal WorkbookColorInfo LeftBorderColorInfo
		{
			get { return (WorkbookColorInfo)this.GetValue( CellFormatValue.LeftBorderColorInfo ); }
			set { this.SetValue( CellFormatValue.LeftBorderColorInfo, value ); }
		}

		internal WorkbookColorInfo LeftBorderColorInfoResolved
		{
			get { return (WorkbookColorInfo)this.GetResolvedValue( CellFormatValue.LeftBorderColorInfo ); }
		}

		internal WorkbookColorInfo RightBorderColorInfo
		{
			get { return (WorkbookColorInfo)this.GetValue( CellFormatValue.RightBorderColorInfo ); }
			set { this.SetValue( CellFormatValue.RightBorderColorInfo, value ); }
		}

		internal WorkbookColorInfo RightBorderColorInfoResolved
		{
			get { return (WorkbookColorInfo)this.GetResolvedValue( CellFormatValue.RightBorderColorInfo ); }
		}

		internal WorkbookColorInfo DiagonalBorderColorInfo
		{
			get { return (WorkbookColorInfo)this.GetValue( CellFormatValue.DiagonalBorderColorInfo ); }
			set { this.SetValue( CellFormatValue.DiagonalBorderColorInfo, value ); }
		}

		internal WorkbookColorInfo DiagonalBorderColorInfoResolved
		{
			get { return (WorkbookColorInfo)this.GetResolvedValue( CellFormatValue.DiagonalBorderColorInfo ); }
		}

		/// <summary>
		/// The fill set on the format (null: not set).
		/// </summary>
		internal CellFill Fill
		{
			get { return (CellFill)this.GetValue( CellFormatValue.Fill ); }
			set { this.SetValue( CellFormatValue.Fill, value ); }
		}

		/// <summary>
		/// The fill a cell with this format shows (<see cref="CellFill.NoColor"/> where none is set).
		/// </summary>
		internal CellFill FillResolved
		{
			get { return (CellFill)this.GetResolvedValue( CellFormatValue.Fill ); }
		}

		/// <summary>
		/// The font colour a cell with this format shows (null: automatic).
		/// </summary>
		internal WorkbookColorInfo FontColorInfoResolved
		{
			get { return (WorkbookColorInfo)this.GetResolvedValue( CellFormatValue.FontColorInfo ); }
		}

		/// <summary>
		/// Whether the two formats have the same values (the cache's comparison).
		/// </summary>
		internal bool EqualsInternal( WorksheetCellFormatData other )
		{
			return this.HasSameData( other );
		}

		/// <summary>
		/// Whether the format sets any border value.
		/// </summary>
		internal bool IsAnyBorderPropertySet()
		{
			for ( CellFormatValue value = CellFormatValue.Alignment; value != CellFormatValue._EndValue; value = (CellFormatValue)( (int)value << 1 ) )
			{
				if ( WorksheetCellFormatData.GetFormatOption( value ) == WorksheetCellFormatOptions.ApplyBorderFormatting &&
					!WorksheetCellFormatData.IsValueDefault( value, this.GetValue( value ) ) )
					return true;
			}

			return false;
		}

		/// <summary>
		/// Resets the values of the groups (they show the style's values again) and stops applying the groups.
		/// </summary>
		internal void ResetFormatOptions( WorksheetCellFormatOptions options )
		{
			for ( CellFormatValue value = CellFormatValue.Alignment; value != CellFormatValue._EndValue; value = (CellFormatValue)( (int)value << 1 ) )
			{
				if ( ( WorksheetCellFormatData.GetFormatOption( value ) & options ) != 0 )
					this.ResetValue( value );
			}

			this.formatOptions &= ~options;
		}

		/// <summary>
		/// Takes every value and the groups applied of the other format.
		/// </summary>
		public void SetFormatting( IWorksheetCellFormat source )
		{
			WorksheetCellFormatData sourceData = source as WorksheetCellFormatData;
			if ( sourceData == null )
			{
				WorksheetCellFormatProxy proxy = source as WorksheetCellFormatProxy;
				if ( proxy == null )
					throw new ArgumentException( "source" );

				sourceData = proxy.Element;
			}

			for ( CellFormatValue value = CellFormatValue.Alignment; value != CellFormatValue._EndValue; value = (CellFormatValue)( (int)value << 1 ) )
				this.SetValue( value, sourceData.GetValue( value ) );

			this.formatOptions = sourceData.formatOptions;
		}

		/// <summary>
		/// The group of values a value belongs to.
		/// </summary>
		internal static WorksheetCellFormatOptions GetFormatOption( CellFormatValue value )
		{
			switch ( value )
			{
				case CellFormatValue.Alignment:
				case CellFormatValue.VerticalAlignment:
				case CellFormatValue.Rotation:
				case CellFormatValue.WrapText:
				case CellFormatValue.ShrinkToFit:
				case CellFormatValue.Indent:
					return WorksheetCellFormatOptions.ApplyAlignmentFormatting;

				case CellFormatValue.BottomBorderColorInfo:
				case CellFormatValue.BottomBorderStyle:
				case CellFormatValue.LeftBorderColorInfo:
				case CellFormatValue.LeftBorderStyle:
				case CellFormatValue.TopBorderColorInfo:
				case CellFormatValue.TopBorderStyle:
				case CellFormatValue.RightBorderColorInfo:
				case CellFormatValue.RightBorderStyle:
				case CellFormatValue.DiagonalBorders:
				case CellFormatValue.DiagonalBorderStyle:
				case CellFormatValue.DiagonalBorderColorInfo:
					return WorksheetCellFormatOptions.ApplyBorderFormatting;

				case CellFormatValue.Fill:
					return WorksheetCellFormatOptions.ApplyFillFormatting;

				case CellFormatValue.FormatString:
					return WorksheetCellFormatOptions.ApplyNumberFormatting;

				case CellFormatValue.Locked:
					return WorksheetCellFormatOptions.ApplyProtectionFormatting;

				default:
					return WorksheetCellFormatOptions.ApplyFontFormatting;
			}
		}

		/// <summary>
		/// The value a cell with this format shows: the format's own, else its style's, else that of a cell without any
		/// format.
		/// </summary>
		internal object GetResolvedValue( CellFormatValue value )
		{
			object result = this.GetValue( value );
			if ( !WorksheetCellFormatData.IsValueDefault( value, result ) )
				return result;

			object styleValue = null;
			this.GetStyleValue( value, ref styleValue );
			if ( styleValue != null && !WorksheetCellFormatData.IsValueDefault( value, styleValue ) )
				return styleValue;

			return this.GetResolvedDefaultValue( value );
		}

		// The value of a cell without any format (ECMA-376 Part 1 18.8: the Normal style of a new workbook).
		private object GetResolvedDefaultValue( CellFormatValue value )
		{
			switch ( value )
			{
				case CellFormatValue.Alignment:
					return HorizontalCellAlignment.General;
				case CellFormatValue.VerticalAlignment:
					return VerticalCellAlignment.Bottom;
				case CellFormatValue.Rotation:
				case CellFormatValue.Indent:
					return 0;
				case CellFormatValue.WrapText:
				case CellFormatValue.ShrinkToFit:
				case CellFormatValue.FontBold:
				case CellFormatValue.FontItalic:
				case CellFormatValue.FontStrikeout:
					return ExcelDefaultableBoolean.False;
				case CellFormatValue.Locked:
					return ExcelDefaultableBoolean.True;
				case CellFormatValue.TopBorderStyle:
				case CellFormatValue.BottomBorderStyle:
				case CellFormatValue.LeftBorderStyle:
				case CellFormatValue.RightBorderStyle:
				case CellFormatValue.DiagonalBorderStyle:
					return CellBorderLineStyle.None;
				case CellFormatValue.DiagonalBorders:
					return DiagonalBorders.None;
				case CellFormatValue.Fill:
					return CellFill.NoColor;
				case CellFormatValue.FormatString:
					return WorksheetCellFormatData.GeneralFormatString;
				case CellFormatValue.FontName:
					return Workbook.GetDefaultFontName( this.workbook );
				case CellFormatValue.FontHeight:
					return Workbook.GetDefaultFontHeight( this.workbook );
				case CellFormatValue.FontSuperscriptSubscriptStyle:
					return FontSuperscriptSubscriptStyle.None;
				case CellFormatValue.FontUnderlineStyle:
					return FontUnderlineStyle.None;
				default:
					// The colours: automatic.
					return null;
			}
		}

		/// <summary>
		/// Gives the values a font does not set the values a cell with this format shows (the font of a string in a
		/// cell of the format, the format's own font when it is saved).
		/// </summary>
		void Serialization.IWorkbookFontDefaultsResolver.ResolveDefaults( WorkbookFontData font )
		{
			if ( font.Name == null )
				font.Name = (string)this.GetResolvedValue( CellFormatValue.FontName );
			if ( font.Height < 0 )
				font.Height = (int)this.GetResolvedValue( CellFormatValue.FontHeight );
			if ( font.Bold == ExcelDefaultableBoolean.Default )
				font.Bold = (ExcelDefaultableBoolean)this.GetResolvedValue( CellFormatValue.FontBold );
			if ( font.Italic == ExcelDefaultableBoolean.Default )
				font.Italic = (ExcelDefaultableBoolean)this.GetResolvedValue( CellFormatValue.FontItalic );
			if ( font.Strikeout == ExcelDefaultableBoolean.Default )
				font.Strikeout = (ExcelDefaultableBoolean)this.GetResolvedValue( CellFormatValue.FontStrikeout );
			if ( font.ColorInfo == null )
				font.ColorInfo = (WorkbookColorInfo)this.GetResolvedValue( CellFormatValue.FontColorInfo );
			if ( font.SuperscriptSubscriptStyle == FontSuperscriptSubscriptStyle.Default )
				font.SuperscriptSubscriptStyle = (FontSuperscriptSubscriptStyle)this.GetResolvedValue( CellFormatValue.FontSuperscriptSubscriptStyle );
			if ( font.UnderlineStyle == FontUnderlineStyle.Default )
				font.UnderlineStyle = (FontUnderlineStyle)this.GetResolvedValue( CellFormatValue.FontUnderlineStyle );
		}

		// Whether the value stands in the format's font.
		private static bool IsFontValue( CellFormatValue value )
		{
			return WorksheetCellFormatData.GetFormatOption( value ) == WorksheetCellFormatOptions.ApplyFontFormatting;
		}

		private static bool IsFontEmpty( WorkbookFontData font )
		{
			return font.Name == null && font.Height < 0 && font.ColorInfo == null &&
				font.Bold == ExcelDefaultableBoolean.Default &&
				font.Italic == ExcelDefaultableBoolean.Default &&
				font.Strikeout == ExcelDefaultableBoolean.Default &&
				font.SuperscriptSubscriptStyle == FontSuperscriptSubscriptStyle.Default &&
				font.UnderlineStyle == FontUnderlineStyle.Default;
		}

		private void SetFontValue( CellFormatValue formatValue, object value )
		{
			switch ( formatValue )
			{
				case CellFormatValue.FontName:
					this.fontData.Name = (string)value;
					break;
				case CellFormatValue.FontHeight:
					this.fontData.Height = (int)value;
					break;
				case CellFormatValue.FontBold:
					this.fontData.Bold = (ExcelDefaultableBoolean)value;
					break;
				case CellFormatValue.FontItalic:
					this.fontData.Italic = (ExcelDefaultableBoolean)value;
					break;
				case CellFormatValue.FontStrikeout:
					this.fontData.Strikeout = (ExcelDefaultableBoolean)value;
					break;
				case CellFormatValue.FontColorInfo:
					this.fontData.ColorInfo = (WorkbookColorInfo)value;
					break;
				case CellFormatValue.FontSuperscriptSubscriptStyle:
					this.fontData.SuperscriptSubscriptStyle = (FontSuperscriptSubscriptStyle)value;
					break;
				case CellFormatValue.FontUnderlineStyle:
					this.fontData.UnderlineStyle = (FontUnderlineStyle)value;
					break;
			}
		}

		// The style's part (WorksheetCellFormatData.Styles.cs, with the style model): the value of the format's style,
		// whether two formats have the same style, the style a copy takes, and whether the format is based on a style
		// other than the Normal style.
		partial void GetStyleValue( CellFormatValue value, ref object styleValue );

		partial void HasSameStyle( WorksheetCellFormatData other, ref bool isSameStyle );

		partial void CopyStyleTo( WorksheetCellFormatData clone );

		partial void HasOwnStyle( ref bool hasStyle );

		#endregion // Values of the format model

		#endregion // Methods
	}
}
