using System;

namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// Represents the formatting of the tick labels on an axis in a chart.
	/// </summary>
	public class TickLabels : ChartObject
	{
		#region Constants

		/// <summary>
		/// Each ID is an index into _ChangeInfos and must match the slot CreateChangeInfos fills
		/// for that property; IDs run 0 to NextID - 1 with no gaps.
		/// </summary>
		private const int AlignmentID = 0;
		private const int FillID = 1;
		private const int MultiLevelID = 2;
		private const int NumberFormatID = 3;
		private const int NumberFormatLinkedID = 4;
		private const int OffsetID = 5;
		private const int ReadingOrderID = 6;
		private const int RotationID = 7;
		private const int TextDirectionID = 8;

		/// <summary>
		/// Sizes the change-info array, so it must stay one past the highest ID when a property is
		/// added.
		/// </summary>
		private const int NextID = 9;

		// non-compacted defaults
		private const TickLabelAlignment DefaultAlignment = TickLabelAlignment.Center;
		private const bool DefaultMultiLevel = true;
		private const bool DefaultNumberFormatLinked = true;
		private const int DefaultOffset = 0;
		private const ReadingOrder DefaultReadingOrder = ReadingOrder.Context;
		private const double DefaultRotation = 0;
		private const TextDirection DefaultTextDirection = TextDirection.Horizontal;


		#endregion //Constants

		#region Member Variables

		/// <summary>
		/// Fields start at the defaults that ShouldSerializeTextProperties compares against, so an
		/// untouched object reports nothing to write.
		/// </summary>
		private TickLabelAlignment _alignment = DefaultAlignment;
		private ChartFillBase _fill;
		private IWorkbookFont _font;
		private WorkbookFontProxy _fontUltimateDefaults;
		private bool _multiLevel = DefaultMultiLevel;
		private string _numberFormat;
		private bool _numberFormatLinked = DefaultNumberFormatLinked;
		private int _offset;
		private ReadingOrder _readingOrder = DefaultReadingOrder;
		private double _rotation;
		private TextDirection _textDirection;

		/// <summary>
		/// Built once per type when the class is first used; every instance shares these
		/// descriptors and reads them by ID through GetChangeInfo.
		/// </summary>
		private static readonly ChangeInfo[] _ChangeInfos = CreateChangeInfos();

		#endregion //Member Variables

		#region Constructor

		internal TickLabels( IChartObject owner )
			: base( owner )
		{
		}

		#endregion //Constructor

		#region Base Class Overrides

		#region GetChangeInfo

		internal override ChangeInfo GetChangeInfo( int index )
		{
			return _ChangeInfos[index];
		}

		#endregion //GetChangeInfo

		#endregion //Base Class Overrides

		#region Public Properties

		/// <summary>
		/// Returns or sets the settings for data label alignment in relation to text direction for this <see cref="TickLabels"/> object.
		/// </summary>
		public TickLabelAlignment Alignment
		{
			get { return _alignment; }
			set
			{
				if ( value != _alignment )
				{
					// The equality check above keeps an unchanged assignment from recording an
					// undo step or requiring a permission check.
					SetEnumProperty( this, AlignmentID, ref _alignment, value );
				}
			}
		}

		/// <summary>
		/// Returns the Font object that represents the font of the object.
		/// </summary>
		public IWorkbookFont Font
		{
			get
			{
				// Created on first access, so Font returns null while this object has no workbook
				// and none can be found.
				this.CreateFont( this.Workbook );

				return _font;
			}
		}

		/// <summary>
		/// Creates the font once and then always returns the same instance; the fallback workbook
		/// wb is used only when this object is not attached to one.
		/// </summary>
		internal override WorkbookFontProxy CreateFont( Workbook wb )
		{
			if ( _font != null )
				return _font as WorkbookFontProxy;

			Workbook wbPrimary =
				  this.Workbook ?? wb;

			if ( wbPrimary == null )
				return null;

			// The cached font is kept as an IWorkbookFont, so a font that is not a
			// WorkbookFontProxy makes this method return null even though _font is set.
			_font = TickLabels.GetWorkbookFont( wbPrimary, true );

			return _font as WorkbookFontProxy;
		}

		internal WorkbookColorInfo FontColorResolved
		{
			get
			{
				// Falls back to the Dark1 theme colour when the label font supplies no colour.
				return
					Utilities.ResolveFontColor( _font, WorkbookThemeColorType.Dark1 );
			}
		}

		internal IWorkbookFont FontResolved
		{
			get
			{
				Workbook wb = this.Workbook;

				// Use the chart font as the 'ultimate default'.
				//
				if ( _fontUltimateDefaults == null )
				{
					// Built on first use and cached; the first workbook seen is used from then on
					// even if this object later moves.
					_fontUltimateDefaults = GetWorkbookFont( wb, false );
					// Height is in twips, so 180 gives a 9 point default size.
					_fontUltimateDefaults.Height = 180;
				}

				// Order matters: values set on _font win and _fontUltimateDefaults fills only what
				// it leaves unset; _font may still be null if Font was never read.
				IWorkbookFont[] fonts = new IWorkbookFont[] { _font, _fontUltimateDefaults };
				return Utilities.MergeWorkbookFont( fonts, wb );
			}
		}

		/// <summary>
		/// Returns or sets a <see cref="ChartFillBase"/> instance that represents the fill formatting of the tick labels.
		/// </summary>
		public ChartFillBase Fill
		{
			get { return _fill; }
			set
			{
				if ( value != _fill )
				{
					// The new fill is checked against this object's owner and attached before the
					// old fill is detached, so a fill from another chart is rejected before
					// anything changes.
					if ( null != value )
					{
						VerifyOwner( value.Owner, this.Owner );
						value.Initialize( this );
					}

					if ( null != _fill )
						_fill.Initialize( null );

					SetProperty( this, FillID, ref _fill, value );
				}
			}
		}

		internal ChartFillBase FillResolved
		{
			get
			{
				if ( null != _fill )
					return _fill;

				WorksheetChart chart = this.Chart;
				// Uses the chart's shared empty fill when attached; a detached object gets a fresh
				// ChartEmptyFill on each call.
				return null != chart ? chart.EmptyFill : new ChartEmptyFill();
			}
		}

		/// <summary>
		/// Returns or sets a boolean value that determines whether to rotate the tick labels when there are two levels of category labels.
		/// </summary>
		public bool MultiLevel
		{
			get { return _multiLevel; }
			set
			{
				if ( value != _multiLevel )
				{
					SetProperty( this, MultiLevelID, ref _multiLevel, value );
				}
			}
		}

		/// <summary>
		/// Returns or sets a string value that represents the number format code for the <see cref="TickLabels"/>.
		/// </summary>
		public string NumberFormat
		{
			get { return _numberFormat; }
			set
			{
				if ( value != _numberFormat )
				{
					SetProperty( this, NumberFormatID, ref _numberFormat, value );
				}
			}
		}

		/// <summary>
		/// Returns or sets a boolean value that determines whether the number format is linked to the cells.
		/// </summary>
		public bool NumberFormatLinked
		{
			get { return _numberFormatLinked; }
			set
			{
				if ( value != _numberFormatLinked )
				{
					SetProperty( this, NumberFormatLinkedID, ref _numberFormatLinked, value );
				}
			}
		}

		/// <summary>
		/// Returns or sets an integer value that represents the distance between tick labels and the axis it marks.
		/// </summary>
		public int Offset
		{
			get { return _offset; }
			set
			{
				if ( value != _offset )
				{
					SetProperty( this, OffsetID, ref _offset, value );
				}
			}
		}

		/// <summary>
		/// Gets or sets whether text is to be drawn in left-to-right or right-to-left order.
		/// </summary>
		public ReadingOrder ReadingOrder
		{
			get { return _readingOrder; }
			// Like the other setters this one goes through the property helper, so a change here
			// records an undo step and runs the permission check from its change info.
			set
			{
				if ( value != _readingOrder )
				{
					SetEnumProperty( this, ReadingOrderID, ref _readingOrder, value );
				}
			}
		}

		/// <summary>
		/// Returns or sets a floating-point number that represents the rotation angle (in degrees) of the data labels.
		/// </summary>
		public double Rotation
		{
			get { return _rotation; }
			set
			{
				if ( value != _rotation )
				{
					SetProperty( this, RotationID, ref _rotation, value );
				}
			}
		}

		/// <summary>
		/// Gets or sets whether the text is drawn horizontally or vertically.
		/// </summary>
		public TextDirection TextDirection
		{
			get { return _textDirection; }
			set
			{
				if ( value != _textDirection )
				{
					SetEnumProperty( this, TextDirectionID, ref _textDirection, value );
				}
			}
		}

		#endregion //Public Properties

		#region Internal

		/// <summary>
		/// True when any text-related setting differs from its default: alignment, a changed font,
		/// reading order, rotation or text direction; fill, number format and offset are not
		/// considered here.
		/// </summary>
		internal bool ShouldSerializeTextProperties()
		{
			if ( this._alignment != DefaultAlignment )
				return true;

			WorkbookFontProxy fontProxy = _font as WorkbookFontProxy;
			if ( null != fontProxy && fontProxy.ShouldSerialize() )
				return true;

			if ( this._readingOrder != DefaultReadingOrder )
				return true;

			// Compared exactly, so a rotation such as 0.0000001 still counts as non-default.
			if ( this._rotation != DefaultRotation )
				return true;

			if ( this._textDirection != DefaultTextDirection )
				return true;

			return false;
		}

		#endregion //Internal

		#region Private/Internal Static Methods

		private static ChangeInfo CreateChangeInfo<TValue>(
			string name,
			ExcelChangeAction changeType,
			Func<TickLabels, TValue> getter,
			Action<TickLabels, TValue> setter,
			Action<TickLabels, TValue> setterCore = null,
			bool isUndoable = true,
			WorksheetPermissions permissionsRequired = WorksheetPermissions.FormatCells)
		{
			return new ChangeInfo<TickLabels, TValue>( name, changeType, getter, setter, setterCore, isUndoable, permissionsRequired );
		}

		private static ChangeInfo[] CreateChangeInfos()
		{
			ChangeInfo[] infos = new ChangeInfo[NextID];
			infos.PopulateArray( AlignmentID, CreateChangeInfo( "Alignment", ( ExcelChangeAction )TickLabelsObjectActions.Alignment, d => d.Alignment, ( d, v ) => d.Alignment = v, null, true, WorksheetPermissions.FormatCells ) );
			// Fill changes are reported with the font colour action, not an action of their own.
			infos.PopulateArray( FillID, CreateChangeInfo( "Fill", ( ExcelChangeAction )FontActions.Color, d => d.Fill, ( d, v ) => d.Fill = v, null, true, WorksheetPermissions.FormatCells ) );
			infos.PopulateArray( MultiLevelID, CreateChangeInfo( "MultiLevel", ( ExcelChangeAction )TickLabelsObjectActions.MultiLevel, d => d.MultiLevel, ( d, v ) => d.MultiLevel = v, null, true, WorksheetPermissions.FormatCells ) );
			infos.PopulateArray( NumberFormatID, CreateChangeInfo( "NumberFormat", ( ExcelChangeAction )TickLabelsObjectActions.NumberFormat, d => d.NumberFormat, ( d, v ) => d.NumberFormat = v, null, true, WorksheetPermissions.FormatCells ) );
			infos.PopulateArray( NumberFormatLinkedID, CreateChangeInfo( "NumberFormatLinked", ( ExcelChangeAction )TickLabelsObjectActions.NumberFormatLinked, d => d.NumberFormatLinked, ( d, v ) => d.NumberFormatLinked = v, null, true, WorksheetPermissions.FormatCells ) );
			infos.PopulateArray( OffsetID, CreateChangeInfo( "Offset", ( ExcelChangeAction )TickLabelsObjectActions.Offset, d => d.Offset, ( d, v ) => d.Offset = v, null, true, WorksheetPermissions.FormatCells ) );
			infos.PopulateArray( ReadingOrderID, CreateChangeInfo( "ReadingOrder", ( ExcelChangeAction )TickLabelsObjectActions.ReadingOrder, d => d.ReadingOrder, ( d, v ) => d.ReadingOrder = v, null, true, WorksheetPermissions.FormatCells ) );
			infos.PopulateArray( RotationID, CreateChangeInfo( "Rotation", ( ExcelChangeAction )TickLabelsObjectActions.Rotation, d => d.Rotation, ( d, v ) => d.Rotation = v, null, true, WorksheetPermissions.FormatCells ) );
			infos.PopulateArray( TextDirectionID, CreateChangeInfo( "TextDirection", ( ExcelChangeAction )TickLabelsObjectActions.TextDirection, d => d.TextDirection, ( d, v ) => d.TextDirection = v, null, true, WorksheetPermissions.FormatCells ) );

			return infos;
		}

		#endregion //Private/Internal Static Methods
	}
}
