using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Infragistics.Documents.Core;
using Infragistics.Documents.Core.MsoCrypto;
using Infragistics.Documents.Core.StructuredStorage;
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.FormulaUtilities.Constants;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;
using Infragistics.Documents.Excel.Serialization.BIFF8;
using Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords;
using Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords;
using Infragistics.Documents.Excel.Serialization.BIFF8.OBJRecords;

namespace Infragistics.Documents.Excel.Serialization
{
	/// <summary>
	/// Writes a workbook as an .xls file: the BIFF8 workbook stream ([MS-XLS]) in the "Workbook" stream of a compound
	/// file, with the document properties and the other streams the workbook kept from the file it was read from. The workbook globals (BOF, FILEPASS when the workbook has an open password, WINDOW1, the date system, fonts, number formats, extended formats with the
	/// full colours the palette lacks, the styles, a custom palette, the custom views, the sheets, the workbooks and sheets the formulas
	/// refer to, the defined names, the drawing group with the pictures when there are shapes, the shared strings, EOF)
	/// are followed by a substream for each worksheet (BOF, the column settings, the sort and filter of its filter region, DIMENSIONS, the blocks of rows with
	/// their cells, each block ending in a DBCELL record, the drawing of its shapes and comments with their OBJ and TXO
	/// records, the NOTE record of each comment, WINDOW2, the custom views' settings, the default column width, the merged regions, the
	/// hyperlinks, the data validation rules, the tab colour, the tables, EOF).
	/// </summary>
	internal class WorkbookSaveManagerExcel2003 : WorkbookSaveManager
	{
		#region Constants

		private const int RowsPerBlock = 32;

		// The built-in number formats of a date and of a date with a time ([MS-XLS] 2.4.126).
		private const int DateFormatIndex = 14;
		private const int DateTimeFormatIndex = 22;

		#endregion // Constants

		#region Member Variables

		private readonly Dictionary<Worksheet, long> _boundSheetPositions = new Dictionary<Worksheet, long>();
		private readonly ContextStack _contextStack = new ContextStack();
		private readonly List<ExtSstItem> _extSstData = new List<ExtSstItem>();
		private readonly List<WorkbookSerializationDataExcel2003.ImageHolder> _images = new List<WorkbookSerializationDataExcel2003.ImageHolder>();
		private readonly Dictionary<WorksheetCellFormatData, ushort> _formatIndexes = new Dictionary<WorksheetCellFormatData, ushort>();
		private readonly Dictionary<Worksheet, List<WorksheetShape>> _filterButtons = new Dictionary<Worksheet, List<WorksheetShape>>();
		private readonly List<WorksheetCellFormatData> _formats = new List<WorksheetCellFormatData>();
		private readonly Dictionary<StringElement, int> _sharedStringIndexes = new Dictionary<StringElement, int>();
		private readonly List<StringElement> _stringsAddedForSave = new List<StringElement>();
		private readonly MemoryStream _workbookStream = new MemoryStream();

		private readonly Dictionary<WorksheetCellFormatData, ushort> _dateFormatIndexes = new Dictionary<WorksheetCellFormatData, ushort>();
		private readonly Dictionary<WorksheetCellFormatData, ushort> _dateTimeFormatIndexes = new Dictionary<WorksheetCellFormatData, ushort>();
		private ushort _dateFormatXfIndex;
		private ushort _dateTimeFormatXfIndex;
		private CellContext _currentCellContext;
		private CellDataContext _currentCellDataContext;
		private Biff8RecordStream _currentRecordStream;

		#endregion // Member Variables

		#region Constructor

		static WorkbookSaveManagerExcel2003()
		{
			Workbook._SaveBIFF8Func = WorkbookSaveManagerExcel2003.SaveBIFF8File;
		}

		public WorkbookSaveManagerExcel2003( Workbook workbook, WorkbookSaveOptions saveOptions )
			: base( workbook, null, saveOptions )
		{
		}

		#endregion // Constructor

		#region Properties

		public ContextStack ContextStack
		{
			get { return _contextStack; }
		}

		public CellContext CurrentCellContext
		{
			get { return _currentCellContext; }
		}

		public CellDataContext CurrentCellDataContext
		{
			get { return _currentCellDataContext; }
		}

		public Biff8RecordStream CurrentRecordStream
		{
			get { return _currentRecordStream; }
		}

		/// <summary>The bookmarks of every eighth shared string, which the EXTSST record lists.</summary>
		public List<ExtSstItem> ExtSstData
		{
			get { return _extSstData; }
		}

		/// <summary>The images of the pictures of all sheets, each once with the number of pictures that show it.</summary>
		public List<WorkbookSerializationDataExcel2003.ImageHolder> Images
		{
			get { return _images; }
		}

		protected override bool OnlyAssignShapeIdsToCommentShapes
		{
			get { return false; }
		}

		public Stream WorkbookStream
		{
			get { return _workbookStream; }
		}

		/// <summary>The transform that encrypts the records after a FILEPASS record (none when null).</summary>
		public InPlaceTransform WriteRecordTransform { get; set; }

		#endregion // Properties

		#region Methods

		#region GetFilterButtonShapes

		/// <summary>
		/// The drop-down buttons of the worksheet's filter region, one over the header cell of each column: objects of the
		/// sheet's drawing that the user does not place (drop-downs of an autofilter, [MS-XLS] Obj with fUIObj), which a
		/// spreadsheet program shows the filter with. Made once for a save.
		/// </summary>
		internal override IList<WorksheetShape> GetFilterButtonShapes( Worksheet worksheet )
		{
			List<WorksheetShape> buttons;
			if ( _filterButtons.TryGetValue( worksheet, out buttons ) )
				return buttons;

			buttons = new List<WorksheetShape>();
			WorksheetRegion region = worksheet.FilterSettings.Region;
			for ( int column = region != null ? region.FirstColumn : 0; region != null && column <= region.LastColumn; column++ )
			{
				UnknownShape button = new UnknownShape();
				button.SetType( ShapeType.HostControl, Infragistics.Documents.OfficeOpenXml.Core.ST_ShapeType.rect );
				// The button's corners: the header cell and the cell after it down and right (the last of the sheet at
				// its edge).
				button.TopLeftCornerCell = worksheet.Rows[ region.FirstRow ].Cells[ column ];
				button.BottomRightCornerCell = worksheet.Rows[ Math.Min( region.FirstRow + 1, worksheet.Rows.MaxCount - 1 ) ]
					.Cells[ Math.Min( column + 1, worksheet.Columns.MaxCount - 1 ) ];
				button.PositioningMode = ShapePositioningMode.DontMoveOrSizeWithCells;

				// Locked, a user interface object, with automatic fill and line; a simple drop-down of 8 lines (wStyle 2)
				// of an autofilter (lct 3).
				Obj obj = new Obj();
				obj.cmo = new FtCmo();
				obj.cmo.ot = ObjectType.ComboBox;
				obj.cmo.optionFlags = 0x2101;
				obj.sbs = new FtSbs();
				obj.list = new FtLbsData();
				obj.list.cbFContinued = 0x1FEE;
				obj.list.fmla = new ObjFmla();
				obj.list.flags = 0x0301;
				obj.list.dropData = new LbsDropData();
				obj.list.dropData.wStyle = 2;
				obj.list.dropData.cLine = 8;
				obj.list.dropData.str = string.Empty;
				button.Obj = obj;

				// Locked against grouping, text fitted to the shape.
				button.DrawingProperties1 = new List<PropertyTableBase_PropertyValue>
				{
					new PropertyTableBase_PropertyValue( (PropertyType)0x007F, 0x01040104u ),
					new PropertyTableBase_PropertyValue( PropertyType.TextBooleanProperties, 0x00080008u ),
				};

				buttons.Add( button );
			}

			_filterButtons.Add( worksheet, buttons );
			return buttons;
		}

		#endregion // GetFilterButtonShapes

		#region SaveBIFF8File

		/// <summary>
		/// Writes the workbook as a compound file with its workbook stream and the other streams the workbook kept from
		/// the file it was loaded from.
		/// </summary>
		internal static WorkItem SaveBIFF8File( Workbook workbook, Stream stream, WorkbookSaveOptions saveOptions )
		{
			WorkbookSaveManagerExcel2003 saveManager = new WorkbookSaveManagerExcel2003( workbook, saveOptions );
			return Async.Using( saveManager, manager => manager.Save() ).Then( () =>
			{
				using ( StructuredStorageManager structuredStorageManager = new StructuredStorageManager( stream, false ) )
				{
					Stream workbookStream = structuredStorageManager.AddFile( "Workbook" );
					saveManager._workbookStream.WriteTo( workbookStream );

					workbook.DocumentProperties.Save( structuredStorageManager );

					foreach ( KeyValuePair<string, byte[]> file in workbook.AdditionalStructuredStorageFiles )
						structuredStorageManager.AddFile( file.Key ).Write( file.Value, 0, file.Value.Length );
				}
			} );
		}

		#endregion // SaveBIFF8File

		#region Overrides

		public override ushort GetCellFormatIndex( WorksheetCellFormatData cellFormat )
		{
			ushort index;
			if ( cellFormat != null && _formatIndexes.TryGetValue( cellFormat, out index ) )
				return index;

			return WorkbookSerializationDataExcel2003.DefaultCellFormatXfId;
		}

		/// <summary>
		/// Takes the image of a picture into the pictures of the drawing group (counting its uses).
		/// </summary>
		protected override void InitImageShape( IWorksheetImage imageShape )
		{
			int index = this.GetImageIndex( imageShape.Image );
			if ( index < 0 )
				_images.Add( new WorkbookSerializationDataExcel2003.ImageHolder( imageShape.Image ) );
			else
				_images[ index ].ReferenceCount++;
		}

		public override ushort GetStyleFormatIndex( WorkbookStyle style )
		{
			// A style that is not written gives 0, the Normal style's format.
			ushort index;
			this.StyleFormatXfIds.TryGetValue( style, out index );
			return index;
		}

		/// <summary>
		/// Lists the extended formats to write: the 15 style formats of the file (the first the Normal style, the
		/// others the built-in outline styles the records require), the default cell format, the formats of the other
		/// styles to save, then each format the columns and cells of the workbook use.
		/// </summary>
		public override void InitializeCellFormats()
		{
			Workbook workbook = this.Workbook;
			WorkbookStyle normalStyle = workbook.Styles.NormalStyle;
			this.StyleFormatXfIds.Add( normalStyle, 0 );
			for ( int i = 0; i < WorkbookSerializationDataExcel2003.DefaultCellFormatXfId; i++ )
				_formats.Add( normalStyle.StyleFormatInternal );

			_formats.Add( workbook.CreateNewWorksheetCellFormatInternal( WorksheetCellFormatType.CellFormat ) );

			foreach ( WorkbookStyle style in workbook.Styles )
			{
				if ( style != normalStyle && style.ShouldSaveIn2003 )
				{
					this.StyleFormatXfIds.Add( style, (ushort)_formats.Count );
					_formats.Add( style.StyleFormatInternal );
				}
			}

			// A date in a cell without a number format of its own is written as a number with a date format.
			_dateFormatXfIndex = this.AddNumberFormat( null, DateFormatIndex );
			_dateTimeFormatXfIndex = this.AddNumberFormat( null, DateTimeFormatIndex );

			foreach ( Worksheet worksheet in workbook.Worksheets )
			{
				foreach ( WorksheetColumnBlock columnBlock in worksheet.ColumnBlocks )
				{
					if ( columnBlock.CellFormat.IsEmpty == false )
						this.AddCellFormat( columnBlock.CellFormat );
				}

				foreach ( WorksheetRow row in this.GetRowsToSave( worksheet ) )
				{
					foreach ( CellDataContext cell in row.GetCellsWithData( 0, workbook.MaxColumnCountInternal - 1, true ) )
					{
						object value = this.GetSerializableCellValue( row, cell );
						this.AddCellStringToSharedStrings( value );

						WorksheetCellFormatData format = cell.CellFormatData;
						if ( value is DateTime && format != null && format.FormatString == null )
						{
							bool hasTime = ( (DateTime)value ).TimeOfDay != TimeSpan.Zero;
							Dictionary<WorksheetCellFormatData, ushort> indexes = hasTime ? _dateTimeFormatIndexes : _dateFormatIndexes;
							if ( indexes.ContainsKey( format ) == false )
								indexes.Add( format, this.AddNumberFormat( format, hasTime ? DateTimeFormatIndex : DateFormatIndex ) );
						}

						if ( format != null )
							this.AddCellFormat( format );
					}
				}
			}

			foreach ( WorksheetCellFormatData format in _formats )
			{
				this.AddFont( format.FontInternal, format );

				// A custom number format gets its index when first asked for; the FORMAT records, written before the XF
				// records, list the indexes the formats have then.
				_ = format.FormatStringIndexResolved;
			}
		}

		private void AddCellFormat( WorksheetCellFormatData format )
		{
			if ( _formatIndexes.ContainsKey( format ) )
				return;

			_formatIndexes.Add( format, (ushort)_formats.Count );
			_formats.Add( format );
		}

		// Adds the format (a new cell format for null) with the number format of the index.
		private ushort AddNumberFormat( WorksheetCellFormatData cellFormat, int numberFormatIndex )
		{
			WorksheetCellFormatData format = cellFormat != null
				? cellFormat.CloneInternal()
				: this.Workbook.CreateNewWorksheetCellFormatInternal( WorksheetCellFormatType.CellFormat );
			format.FormatString = this.Workbook.Formats[ numberFormatIndex ];
			_formats.Add( format );
			return (ushort)( _formats.Count - 1 );
		}

		// The text of a cell goes into the shared strings the SST record writes (for the time of the save).
		private void AddCellStringToSharedStrings( object value )
		{
			StringElement element;
			if ( value is string )
				element = new StringElement( (string)value );
			else if ( value is FormattedString )
				element = ( (FormattedString)value ).Element;
			else
				return;

			SharedStringTable table = this.Workbook.SharedStringTable;
			if ( table.Find( element ) == null )
				_stringsAddedForSave.Add( table.FindExistingOrAdd( element ) );
		}

		protected override WorkItem SaveCore()
		{
			int index = 0;
			foreach ( StringElement element in this.GetSharedStrings() )
			{
				if ( _sharedStringIndexes.ContainsKey( element ) == false )
					_sharedStringIndexes.Add( element, index );

				index++;
			}

			this.SaveWorkbookGlobals();

			foreach ( Sheet sheet in this.Sheets )
			{
				Worksheet worksheet = sheet as Worksheet;
				if ( worksheet != null )
					this.SaveWorksheet( worksheet );
			}

			// The strings added for the save leave the table when the save ends.
			foreach ( StringElement element in _stringsAddedForSave )
				this.Workbook.SharedStringTable.Release( element );

			return null;
		}

		#endregion // Overrides

		#region Public Methods

		/// <summary>
		/// Keeps the position in the workbook stream of a BOUNDSHEET record's field that gets the position of the
		/// worksheet's BOF record.
		/// </summary>
		public void AddBoundSheetPosition( Worksheet worksheet, long position )
		{
			_boundSheetPositions[ worksheet ] = position;
		}

		/// <summary>
		/// Gets the index of the font among the FONT records (the index 4 is not used).
		/// </summary>
		public int GetFontIndex( WorkbookFontProxy font )
		{
			// The index AddFont gave the font among the fonts of the save.
			int index = font != null && font.SaveIndex.HasValue ? font.SaveIndex.Value : 0;
			return index < 4 ? index : index + 1;
		}

		/// <summary>
		/// Gets the index of the style format a cell format is based on (the Normal style's where it has no style).
		/// </summary>
		public int GetParentStyleIndex( WorksheetCellFormatData format )
		{
			return format.Style == null ? 0 : this.GetStyleFormatIndex( format.Style );
		}

		/// <summary>
		/// Gets the place of the image among the pictures of the drawing group (-1 when it is not among them).
		/// </summary>
		public int GetImageIndex( System.Drawing.Image image )
		{
			return _images.FindIndex( holder => holder.Image == image );
		}

		public void OnRecordSaved( Biff8RecordStream stream )
		{
			_currentRecordStream = stream.ParentStream;
		}

		public void OnRecordSaving( Biff8RecordStream stream )
		{
			if ( _currentRecordStream != null )
				_currentRecordStream.AddSubStream( stream );

			_currentRecordStream = stream;
		}

		/// <summary>
		/// Writes the parsed formula ([MS-XLS] CellParsedFormula) to the current record: the size of its tokens (when
		/// writeSize is true), the tokens and the data of its array constants. Returns the size of the tokens.
		/// </summary>
		public int SaveFormula( Formula formula, bool writeSize, bool isForExternalNamedReference, bool isArrayFormula )
		{
			Biff8RecordStream stream = _currentRecordStream;
			long sizePosition = stream.Position;
			if ( writeSize )
				stream.Write( (ushort)0 );

			long start = stream.Position;
			SaveTokenVisitor visitor = new SaveTokenVisitor( this, stream );
			List<ArrayToken> arrays = new List<ArrayToken>();

			foreach ( FormulaToken token in formula.PostfixTokenList )
			{
				// The jumps of IF and CHOOSE only speed up a calculation; the formula is written without them.
				if ( token is AttrIfToken || token is AttrSkipToken || token is AttrChooseToken )
					continue;

				AttrTokenBase attrToken = token as AttrTokenBase;
				if ( attrToken != null )
				{
					stream.Write( (byte)Token.Attr );
				}
				else
				{
					stream.Write( (byte)token.Token );
				}

				token.Accept( visitor );

				ArrayToken arrayToken = token as ArrayToken;
				if ( arrayToken != null )
					arrays.Add( arrayToken );
			}

			int size = (int)( stream.Position - start );

			foreach ( ArrayToken arrayToken in arrays )
				WorkbookSaveManagerExcel2003.SaveArrayConstants( stream, arrayToken );

			if ( writeSize )
			{
				long end = stream.Position;
				stream.Position = sizePosition;
				stream.Write( (ushort)size );
				stream.Position = end;
			}

			return size;
		}

		/// <summary>
		/// Ends the drawing record being written and writes the record (the OBJ or TXO record of the shape on the
		/// context stack) after it; the drawing goes on in another drawing record.
		/// </summary>
		public void SaveRecordInDrawing( Biff8RecordBase record )
		{
			_currentRecordStream.WriteRecordAndStartNext();
			this.SaveRecord( record );
		}

		#endregion // Public Methods

		#region Private Methods

		private static void SaveArrayConstants( Biff8RecordStream stream, ArrayToken token )
		{
			Constant[][] values = token.Values;
			int columnCount = values.Length;
			int rowCount = columnCount == 0 ? 0 : values[ 0 ].Length;

			stream.Write( (byte)( columnCount - 1 ) );
			stream.Write( (ushort)( rowCount - 1 ) );

			for ( int row = 0; row < rowCount; row++ )
			{
				for ( int column = 0; column < columnCount; column++ )
					values[ column ][ row ].Save( stream );
			}
		}

		private void SaveRecord( Biff8RecordBase record )
		{
			// A record that is never encrypted (BOF) is written as it is after the FILEPASS record too.
			InPlaceTransform transform = record.CanBeEncrypted ? null : this.WriteRecordTransform;
			if ( transform != null )
				transform.SuspendTransformations();

			using ( new Biff8RecordStream( this, record.Type ) )
				record.Save( this );

			if ( transform != null )
				transform.ResumeTransformations();
		}

		private void SaveRecord( Biff8RecordBase record, object context )
		{
			_contextStack.Push( context );
			this.SaveRecord( record );
			_contextStack.Pop();
		}

		private void SaveWorkbookGlobals()
		{
			Workbook workbook = this.Workbook;
			_contextStack.Push( workbook );

			this.SaveRecord( new BOFRecord() );

			// The records after it are encrypted with the workbook's open password.
			if ( workbook.HasOpenPassword )
				this.SaveRecord( new FILEPASSRecord() );

			this.SaveRecord( new WINDOW1Record() );
			this.SaveRecord( new Record1904() );

			// The FONT records: at least the four before the unused index 4.
			for ( int i = 0; i < this.Fonts.Count || i < 4; i++ )
				this.SaveRecord( new FONTRecord(), this.Fonts[ Math.Min( i, this.Fonts.Count - 1 ) ] );

			foreach ( int index in workbook.Formats.GetCustomFormatIndices() )
				this.SaveRecord( new FORMATRecord(), index );

			foreach ( WorksheetCellFormatData format in _formats )
				this.SaveRecord( new XFRecord(), format );

			for ( int i = 0; i < _formats.Count; i++ )
			{
				XFEXTRecordInfo fullColors = this.GetFullColors( i, _formats[ i ] );
				if ( fullColors != null )
					this.SaveRecord( new XFEXTRecord(), fullColors );
			}

			foreach ( WorkbookStyle style in this.StyleFormatXfIds.Keys )
				this.SaveRecord( new STYLERecord(), style );

			if ( workbook.Palette.IsCustom )
				this.SaveRecord( new PALETTERecord() );
			if ( workbook.HasCustomViews )
			{
				foreach ( CustomView customView in workbook.CustomViews )
					this.SaveRecord( new USERBVIEWRecord(), customView );
			}

			foreach ( Sheet sheet in this.Sheets )
			{
				if ( sheet is Worksheet )
					this.SaveRecord( new BOUNDSHEETRecord(), sheet );
			}

			// The workbooks the formulas refer to with the names they use of other workbooks, the sheets of the 3D
			// references, then the defined names of the workbook with their comments.
			if ( this.WorksheetReferences.Count > 0 || workbook.CurrentWorkbookReference.NamedReferences.Count > 0 )
			{
				foreach ( WorkbookReferenceBase reference in this.WorkbookReferences )
				{
					this.SaveRecord( new SUPBOOKRecord(), reference );

					if ( reference is CurrentWorkbookReference == false )
					{
						foreach ( NamedReferenceBase namedReference in reference.NamedReferences )
							this.SaveRecord( new EXTERNNAMERecord(), namedReference );
					}
				}

				this.SaveRecord( new EXTERNSHEETRecord() );
			}

			foreach ( NamedReferenceBase namedReference in workbook.CurrentWorkbookReference.NamedReferences )
			{
				this.SaveRecord( new NAMERecord(), namedReference );

				if ( String.IsNullOrEmpty( namedReference.Comment ) == false )
					this.SaveRecord( new NAMEEXTRecord(), namedReference );
			}

			if ( this.WorkbookHasShapes )
				this.SaveRecord( new MSODRAWINGGROUPRecord() );

			using ( Biff8RecordStream stream = new Biff8RecordStream( this, BIFF8RecordType.SST ) )
			{
				WorkbookSaveManagerExcel2003.RunSynchronously( new SSTRecord().SaveAsync( this ) );

				// The bookmarks take the positions the strings have in the workbook stream.
				foreach ( ExtSstItem item in _extSstData )
					item.AbsolutePosition = stream.GetWorkbookStreamPosition( item.AbsolutePosition );
			}

			this.SaveRecord( new EXTSSTRecord() );
			this.SaveRecord( new EOFRecord() );

			_contextStack.Pop();
		}

		private void SaveWorksheet( Worksheet worksheet )
		{
			long bofPosition = _workbookStream.Position;
			long boundSheetPosition;
			if ( _boundSheetPositions.TryGetValue( worksheet, out boundSheetPosition ) )
			{
				_workbookStream.Position = boundSheetPosition;
				_workbookStream.Write( BitConverter.GetBytes( (uint)bofPosition ), 0, 4 );
				_workbookStream.Position = bofPosition;
			}

			_contextStack.Push( worksheet.PrintOptions );
			_contextStack.Push( worksheet.DisplayOptions );
			_contextStack.Push( worksheet );

			this.SaveRecord( new BOFRecord() );

			foreach ( WorksheetColumnBlock columnBlock in worksheet.ColumnBlocks )
			{
				if ( columnBlock.IsEmpty == false || this.DoesColumnBlockHaveCollapseIndicator( columnBlock ) )
					this.SaveRecord( new COLINFORecord(), columnBlock );
			}

			this.SaveSortAndFilter( worksheet );
			this.SaveRecord( new DIMENSIONSRecord() );

			List<WorksheetRow> rows = new List<WorksheetRow>();
			foreach ( WorksheetRow row in this.GetRowsToSave( worksheet ) )
			{
				if ( this.GetSerializationCache( row ) != null )
					rows.Add( row );
			}

			for ( int blockStart = 0; blockStart < rows.Count; blockStart += RowsPerBlock )
			{
				int blockEnd = Math.Min( rows.Count, blockStart + RowsPerBlock );
				RowBlockInfo block = new RowBlockInfo();
				block.FirstRowPosition = _workbookStream.Position;

				for ( int i = blockStart; i < blockEnd; i++ )
					this.SaveRecord( new ROWRecord(), rows[ i ] );

				// The first offset runs from the second ROW record to the first cell of the block, the others from the
				// first cell of the row before.
				long previousPosition = _workbookStream.Position;
				for ( int i = blockStart; i < blockEnd; i++ )
				{
					long rowPosition = _workbookStream.Position;
					block.CellOffsets.Add( (ushort)( rowPosition - ( i == blockStart ? block.FirstRowPosition + 20 : previousPosition ) ) );
					previousPosition = rowPosition;
					this.SaveCells( rows[ i ] );
				}

				this.SaveRecord( new DBCELLRecord(), block );
			}

			// The drawing with the shapes and the comments of the cells, then the note of each comment.
			if ( DrawingContainer.GetShapesToSave( this, worksheet ).Count > 0 )
				this.SaveRecord( new MSODRAWINGRecord() );

			foreach ( WorksheetCellComment comment in this.GetSerializationCache( worksheet ).CommentShapes )
				this.SaveRecord( new NOTERecord(), comment.Cell );

			this.SaveRecord( new WINDOW2Record() );

			// The settings of each custom view for the worksheet, the default column width and the merged regions.
			if ( this.Workbook.HasCustomViews )
			{
				foreach ( CustomView customView in this.Workbook.CustomViews )
				{
					_contextStack.Push( customView );
					this.SaveRecord( new USERSVIEWBEGINRecord() );
					this.SaveRecord( new USERSVIEWENDRecord() );
					_contextStack.Pop();
				}
			}

			this.SaveRecord( new STANDARDWIDTHRecord() );

			if ( this.HasMergedCellRegions( worksheet ) )
				this.SaveRecord( new MERGEDCELLSRecord() );

			if ( worksheet.HasHyperlinks )
			{
				foreach ( WorksheetHyperlink hyperlink in worksheet.Hyperlinks )
				{
					this.SaveRecord( new HLINKRecord(), hyperlink );
					if ( hyperlink.ToolTip != null )
						this.SaveRecord( new HLINKTOOLTIPRecord(), hyperlink );
				}
			}

			if ( worksheet.HasDataValidationRules && worksheet.DataValidationRules.Count > 0 )
			{
				this.SaveRecord( new DVALRecord() );
				foreach ( KeyValuePair<DataValidationRule, WorksheetReferenceCollection> entry in worksheet.DataValidationRules )
				{
					List<CellAddressRange> ranges = new List<CellAddressRange>();
					foreach ( WorksheetRegionAddress region in entry.Value.Regions )
					{
						ranges.Add( new CellAddressRange(
							new CellAddress( region.FirstRowIndex, false, region.FirstColumnIndex, false ),
							new CellAddress( region.LastRowIndex, false, region.LastColumnIndex, false ) ) );
					}

					_contextStack.Push( entry.Key );
					this.SaveRecord( new DVRecord(), ranges );
					_contextStack.Pop();
				}
			}

			// The tab colour.
			if ( worksheet.TabColorInfo != null )
				this.SaveRecord( new SHEETEXTRecord() );
			this.SaveTables( worksheet );

			this.SaveRecord( new EOFRecord() );

			_contextStack.Pop();
			_contextStack.Pop();
			_contextStack.Pop();
		}

		// The sort and filter of the worksheet's filter region ([MS-XLS] SORTANDFILTER): its sort conditions, that rows
		// are filtered, the number of its columns, an AUTOFILTER record for each filter the record holds and an
		// AUTOFILTER12 record for each of the others; its region is the _FilterDatabase name of the worksheet.
		private void SaveSortAndFilter( Worksheet worksheet )
		{
			Filtering.WorksheetFilterSettings filterSettings = worksheet.FilterSettings;
			WorksheetRegion region = filterSettings.Region;
			if ( region == null )
				return;

			if ( filterSettings.SortSettings.SortConditions.Count > 0 )
				this.SaveRecord( new SORTDATA12Record(), filterSettings );

			List<TableColumnFilterData> filters = new List<TableColumnFilterData>();
			for ( int i = 0; i < region.Width; i++ )
			{
				Filtering.Filter filter = filterSettings.GetFilter( i );
				if ( filter != null )
					filters.Add( new TableColumnFilterData( i, filter ) );
			}

			// FilterMode, a record without data.
			if ( filters.Count > 0 )
			{
				using ( new Biff8RecordStream( this, BIFF8RecordType.FILTERMODE ) )
				{
				}
			}

			this.SaveRecord( new AUTOFILTERINFORecord() );

			foreach ( TableColumnFilterData filter in filters.FindAll( f => f.ShouldSaveIn2003Formats ) )
				this.SaveRecord( new AUTOFILTERRecord(), filter );

			foreach ( TableColumnFilterData filter in filters.FindAll( f => f.NeedsAUTOFILTER12Record ) )
				this.SaveRecord( new AUTOFILTER12Record(), filter );
		}

		// The tables of the worksheet ([MS-XLS] FEAT11): the common header of the tables, then for each table its
		// feature record with its fields, its formats, style and name, its sort conditions and the filters of its
		// columns that an AutoFilter of a field does not hold.
		private void SaveTables( Worksheet worksheet )
		{
			if ( worksheet.Tables.Count == 0 )
				return;

			uint nextId = 1;
			foreach ( Worksheet sheet in this.Workbook.Worksheets )
			{
				foreach ( WorksheetTable table in sheet.Tables )
					nextId = Math.Max( nextId, table.Id + 1 );
			}

			// FeatHdr11: the FrtHeader, the table feature type, reserved fields and the id of the next table.
			using ( Biff8RecordStream stream = new Biff8RecordStream( this, BIFF8RecordType.FEATHEADR11 ) )
			{
				stream.WriteFrtHeader();
				stream.Write( (ushort)SharedFeatureType.Table );
				stream.Write( (byte)1 );
				stream.Write( uint.MaxValue );
				stream.Write( uint.MaxValue );
				stream.Write( nextId );
				stream.Write( (ushort)0 );
			}

			foreach ( WorksheetTable table in worksheet.Tables )
			{
				SortedList<int, TableColumnFilterData> filters = new SortedList<int, TableColumnFilterData>();
				foreach ( WorksheetTableColumn column in table.Columns )
				{
					if ( column.Filter != null )
						filters.Add( column.Index, new TableColumnFilterData( column.Index, column ) );
				}

				_contextStack.Push( table );
				_contextStack.Push( filters );

				this.SaveRecord( new FEAT11Record() );
				this.SaveRecord( new LIST12Record(), LIST12Record.LIST12DataType.BlockLevelFormatting );
				this.SaveRecord( new LIST12Record(), LIST12Record.LIST12DataType.StyleInfo );
				this.SaveRecord( new LIST12Record(), LIST12Record.LIST12DataType.DisplayName );

				if ( table.SortSettings.SortConditions.Count > 0 )
					this.SaveRecord( new SORTDATA12Record() );

				foreach ( TableColumnFilterData filter in filters.Values )
				{
					if ( filter.NeedsAUTOFILTER12Record )
						this.SaveRecord( new AUTOFILTER12Record(), filter );
				}

				_contextStack.Pop();
				_contextStack.Pop();
			}
		}

		private void SaveCells( WorksheetRow row )
		{
			Workbook workbook = this.Workbook;
			foreach ( CellDataContext cell in row.GetCellsWithData( 0, workbook.MaxColumnCountInternal - 1, true ) )
			{
				object value = this.GetSerializableCellValue( row, cell );
				ushort formatIndex = this.GetCellFormatIndex( cell.CellFormatData );
				Biff8RecordBase record;
				object calculatedValue = null;

				if ( value is Formula )
				{
					record = new FORMULARecord();
					calculatedValue = WorkbookSaveManagerExcel2003.GetFormulaResult( this.GetSerializableCellValue( row, cell, true ) );
				}
				else if ( value == null )
				{
					if ( cell.CellFormatData == null )
						continue;

					record = new BLANKRecord();
				}
				else if ( value is bool || value is ErrorValue )
				{
					record = new BOOLERRRecord();
				}
				else if ( WorkbookSaveManagerExcel2003.IsNumber( value ) )
				{
					record = new NUMBERRecord();
					if ( value is DateTime )
						formatIndex = this.GetDateFormatIndex( cell.CellFormatData, (DateTime)value, formatIndex );

					value = WorkbookSaveManagerExcel2003.ToDouble( value );
				}
				else if ( value is StringElementIndex )
				{
					// A text cell the save manager already gave its index in the shared strings.
					record = new LABELSSTRecord();
				}
				else
				{
					int stringIndex = this.GetSharedStringIndex( value );
					if ( stringIndex < 0 )
					{
						throw new NotSupportedException( string.Format( "The value of the cell {0} ({1}) cannot be written to an .xls file.",
							row.Cells[ cell.ColumnIndex ], value.GetType().Name ) );
					}

					record = new LABELSSTRecord();
					value = StringElementIndex.FromIndex( stringIndex );
				}

				_currentCellDataContext = cell;
				_currentCellContext = new CellContext( row, cell.ColumnIndex, value, calculatedValue, formatIndex );
				_contextStack.Push( _currentCellContext );
				this.SaveRecord( record );

				// A text result of a formula follows it in a STRING record.
				string text = calculatedValue as string;
				if ( text != null && text.Length > 0 )
					this.SaveRecord( new STRINGRecord(), text );

				_contextStack.Pop();
				_currentCellContext = null;
				_currentCellDataContext = null;
			}
		}

		private static void RunSynchronously( WorkItem workItem )
		{
			if ( workItem == null )
				return;

			if ( workItem.IsComplete == false )
				WorkItemScheduler.Synchronous().Execute( workItem );

			workItem.RethrowIfExceptional();
		}

		// The format a date is written with: its cell's, or one with a date number format when the cell has none.
		private ushort GetDateFormatIndex( WorksheetCellFormatData format, DateTime value, ushort formatIndex )
		{
			bool hasTime = value.TimeOfDay != TimeSpan.Zero;
			if ( format == null )
				return hasTime ? _dateTimeFormatXfIndex : _dateFormatXfIndex;

			ushort index;
			if ( ( hasTime ? _dateTimeFormatIndexes : _dateFormatIndexes ).TryGetValue( format, out index ) )
				return index;

			return formatIndex;
		}

		// The fill colours of the format that the palette does not hold (another colour, a theme colour or a tint), which
		// an XFEXT record keeps exactly beside the nearest colours of the palette the XF record names; null when none.
		private XFEXTRecordInfo GetFullColors( int formatIndex, WorksheetCellFormatData format )
		{
			XFEXTRecordInfo info = new XFEXTRecordInfo();
			info.FormatIndex = formatIndex;

			CellFillPattern fill = format.FillResolved as CellFillPattern;
			if ( fill != null && fill.PatternStyle != FillPatternStyle.None )
			{
				this.AddFullColor( info, fill.GetFileFormatForegroundColorInfo( format ), ExtPropType.ForegroundColor );
				this.AddFullColor( info, fill.GetFileFormatBackgroundColorInfo( format ), ExtPropType.BackgroundColor );
			}

			return info.Properties.Count == 0 ? null : info;
		}

		private void AddFullColor( XFEXTRecordInfo info, WorkbookColorInfo colorInfo, ExtPropType type )
		{
			if ( colorInfo == null || colorInfo.IsAutomatic )
				return;

			if ( colorInfo.Color.HasValue && colorInfo.Tint == null && colorInfo.Transform == null )
			{
				int index = WorkbookColorPalette.FindIndex( this.Workbook, colorInfo, ColorableItem.CellFill );
				if ( WorkbookColorPalette.GetColorAtAbsoluteIndex( this.Workbook, index ).ToArgb() == colorInfo.Color.Value.ToArgb() )
					return;
			}

			info.Properties.Add( new ExtPropColor( colorInfo, type ) );
		}

		private static object GetFormulaResult( object value )
		{
			if ( value is Formula )
				return null;

			if ( WorkbookSaveManagerExcel2003.IsNumber( value ) )
				return WorkbookSaveManagerExcel2003.ToDouble( value );

			if ( value is bool || value is ErrorValue || value == null )
				return value;

			return value.ToString();
		}

		private int GetSharedStringIndex( object value )
		{
			StringElement element = value as StringElement;
			if ( element == null )
			{
				FormattedString formattedString = value as FormattedString;
				if ( formattedString != null )
					element = formattedString.Element;
			}

			StringBuilder builder = value as StringBuilder;
			if ( builder != null )
			{
				int builderIndex;
				if ( this.StringBuilderToSharedStringIndexMap.TryGetValue( builder, out builderIndex ) )
					return builderIndex;

				element = new StringElement( builder.ToString() );
			}

			if ( element == null )
				element = new StringElement( value.ToString() );

			int index;
			if ( _sharedStringIndexes.TryGetValue( element, out index ) )
				return index;

			return -1;
		}

		private static bool IsNumber( object value )
		{
			return Infragistics.Documents.Excel.Utilities.IsNumericType( value ) || value is DateTime || value is TimeSpan;
		}

		private static double ToDouble( object value )
		{
			if ( value is DateTime )
				return ( (DateTime)value ).ToOADate();

			if ( value is TimeSpan )
				return ( (TimeSpan)value ).TotalDays;

			return Convert.ToDouble( value, System.Globalization.CultureInfo.InvariantCulture );
		}

		#endregion // Private Methods

		#endregion // Methods

		#region ExtSstItem class

		/// <summary>
		/// The position of a shared string in the workbook stream and its offset in its SST or CONTINUE record.
		/// </summary>
		public class ExtSstItem
		{
			public long AbsolutePosition;
			public int OffsetInRecordBlock;
		}

		#endregion // ExtSstItem class

		#region RowBlockInfo class

		/// <summary>
		/// A block of rows being written: the position of its first ROW record and the offsets of the first cell records
		/// of its rows, which its DBCELL record lists.
		/// </summary>
		public class RowBlockInfo
		{
			public long FirstRowPosition;
			public readonly List<ushort> CellOffsets = new List<ushort>();
		}

		#endregion // RowBlockInfo class

		#region SaveTokenVisitor class

		/// <summary>
		/// Writes the data after each token's type ([MS-XLS] 2.5.198 Ptg).
		/// </summary>
		private class SaveTokenVisitor : FormulaTokenVisitor
		{
			private readonly WorkbookSaveManagerExcel2003 _saveManager;
			private readonly Biff8RecordStream _stream;

			public SaveTokenVisitor( WorkbookSaveManagerExcel2003 saveManager, Biff8RecordStream stream )
			{
				_saveManager = saveManager;
				_stream = stream;
			}

			public override void DefaultVisit( FormulaToken token ) { }

			// A 3D reference names its sheets by their entry in the EXTERNSHEET record (ixti).
			public override void VisitArea3DToken( Area3DToken token )
			{
				this.WriteIxti( token );
				_stream.WriteFormulaCellAddressRange( token.CellAddressRange );
			}

			public override void VisitAreaErr3DToken( AreaErr3DToken token )
			{
				this.WriteIxti( token );
				_stream.Write( new byte[ 8 ] );
			}

			public override void VisitAreaErrToken( AreaErrToken token ) { _stream.Write( new byte[ 8 ] ); }

			public override void VisitAreaToken( AreaToken token ) { _stream.WriteFormulaCellAddressRange( token.CellAddressRange ); }

			public override void VisitArrayToken( ArrayToken token ) { _stream.Write( new byte[ 7 ] ); }

			public override void VisitAttrSpaceToken( AttrSpaceToken token )
			{
				_stream.Write( (byte)( token.Volatile ? AttrTokenBase.AttrType.SpaceVolatile : AttrTokenBase.AttrType.Space ) );
				_stream.Write( (byte)token.WhitespaceType );
				_stream.Write( token.NumberOfWhitespaceChars );
			}

			public override void VisitAttrSumToken( AttrSumToken token )
			{
				_stream.Write( (byte)AttrTokenBase.AttrType.Sum );
				_stream.Write( (ushort)0 );
			}

			public override void VisitAttrVolatileToken( AttrVolatileToken token )
			{
				_stream.Write( (byte)AttrTokenBase.AttrType.Volatile );
				_stream.Write( (ushort)0 );
			}

			public override void VisitBoolToken( BoolToken token ) { _stream.Write( token.Value ); }

			public override void VisitErrToken( ErrToken token ) { _stream.Write( token.Value.Value ); }

			public override void VisitExpToken( ExpToken token )
			{
				_stream.Write( (ushort)token.CellAddress.Row );
				_stream.Write( (ushort)token.CellAddress.Column );
			}

			public override void VisitFunctionOperator( FunctionOperator token ) { _stream.Write( (ushort)token.Function.ID ); }

			public override void VisitFunctionVOperator( FunctionVOperator token )
			{
				// An add-in function takes its name as an extra argument.
				int argumentCount = token.ArgumentCount + ( token.Function.IsAddIn ? 1 : 0 );
				_stream.Write( (byte)argumentCount );
				_stream.Write( (ushort)token.Function.ID );
			}

			public override void VisitIntToken( IntToken token ) { _stream.Write( token.Value ); }

			public override void VisitMissArgToken( MissArgToken token ) { }

			// A defined name by its 1-based position among the NAME records, a name of another workbook by its sheets'
			// entry and its position among the EXTERNNAME records of its SUPBOOK.
			public override void VisitNameToken( NameToken token )
			{
				_stream.Write( (ushort)( _saveManager.Workbook.CurrentWorkbookReference.NamedReferences.IndexOf( token.NamedReference ) + 1 ) );
				_stream.Write( (ushort)0 );
			}

			public override void VisitNameXToken( NameXToken token )
			{
				this.WriteIxti( token );
				_stream.Write( (ushort)( token.NamedReference.WorkbookReference.NamedReferences.IndexOf( token.NamedReference ) + 1 ) );
				_stream.Write( (ushort)0 );
			}

			public override void VisitNumberToken( NumberToken token ) { _stream.Write( token.Value ); }

			public override void VisitRef3DToken( Ref3DToken token )
			{
				this.WriteIxti( token );
				_stream.WriteFormulaCellAddress( token.CellAddress );
			}

			public override void VisitRefErr3DToken( RefErr3dToken token )
			{
				this.WriteIxti( token );
				_stream.Write( 0u );
			}

			public override void VisitRefErrToken( RefErrToken token ) { _stream.Write( 0u ); }

			public override void VisitRefToken( RefToken token ) { _stream.WriteFormulaCellAddress( token.CellAddress ); }

			public override void VisitStrToken( StrToken token ) { _stream.Write( token.Value, LengthType.EightBit ); }

			public override void VisitTblToken( TblToken token )
			{
				_stream.Write( (ushort)token.CellAddress.Row );
				_stream.Write( (ushort)token.CellAddress.Column );
			}

			private void WriteIxti( ReferenceToken token )
			{
				_stream.Write( (ushort)_saveManager.WorksheetReferences.IndexOf( token.WorksheetReference ) );
			}
		}

		#endregion // SaveTokenVisitor class
	}
}
