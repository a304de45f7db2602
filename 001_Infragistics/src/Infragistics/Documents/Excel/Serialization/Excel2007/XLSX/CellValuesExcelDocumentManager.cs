using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

using Infragistics.Documents.Core;
using Infragistics.Documents.Core.Packaging;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Excel.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX
{
	/// <summary>
	/// Reads and writes the worksheets and cell values of a <see cref="Workbook"/> as an .xlsx package through
	/// the package and xml part engine: the workbook part, a worksheet part per worksheet, the shared string
	/// table and the styles part (only the number formats that tell dates from numbers). This is the path of
	/// the workbook until <c>ObjectModelExcelDocumentManager</c> and the ObjectModel part managers,
	/// which need the rest of the object model, join the build; then it goes.
	/// </summary>
	internal sealed class CellValuesExcelDocumentManager : ExcelDocumentManager
	{
		#region Constants

		// The cell formats written to the styles part: 0 is General, 1 a date (built-in number format 14)
		// and 2 a date with time (built-in number format 22), ECMA-376 Part 1, 18.8.30.
		private const uint DateCellFormatIndex = 1;
		private const uint DateTimeCellFormatIndex = 2;
		private const uint DateNumberFormatId = 14;
		private const uint DateTimeNumberFormatId = 22;

		#endregion // Constants

		#region Member Variables

		private readonly Workbook workbook;

		// Loading: the shared strings, whether each cell format (cellXfs) is a date format, the custom number
		// formats, and the worksheet of each worksheet part.
		private readonly List<string> sharedStrings = new List<string>();
		private readonly List<bool> isDateCellFormat = new List<bool>();
		private readonly Dictionary<uint, string> numberFormats = new Dictionary<uint, string>();
		private readonly Dictionary<string, Worksheet> worksheetsByPartName = new Dictionary<string, Worksheet>( StringComparer.OrdinalIgnoreCase );
		private bool hasWorkbookPart;

		// Saving: the shared string table.
		private readonly List<string> savedStrings = new List<string>();
		private readonly Dictionary<string, int> savedStringIndexes = new Dictionary<string, int>( StringComparer.Ordinal );
		private uint savedStringUseCount;

		#endregion // Member Variables

		#region Constructor

		private CellValuesExcelDocumentManager( Workbook workbook, IPackageFactory packageFactory, Stream stream, bool isLoading )
			: base( packageFactory, stream, isLoading, null )
		{
			this.workbook = workbook;
		}

		#endregion // Constructor

		#region Load

		/// <summary>
		/// Reads the worksheets and cell values of the package in the stream into the workbook.
		/// </summary>
		/// <exception cref="ArgumentException">The package has no workbook part.</exception>
		public static void Load( Workbook workbook, Stream stream, IPackageFactory packageFactory )
		{
			using ( CellValuesExcelDocumentManager manager = new CellValuesExcelDocumentManager( workbook, packageFactory, stream, true ) )
			{
				manager.Initialize();
				manager.Load();

				if ( !manager.hasWorkbookPart )
					throw new ArgumentException( "The package has no workbook part.", "stream" );
			}
		}

		#endregion // Load

		#region Save

		/// <summary>
		/// Writes the worksheets and cell values of the workbook as a package to the stream.
		/// </summary>
		public static void Save( Workbook workbook, Stream stream, IPackageFactory packageFactory )
		{
			using ( CellValuesExcelDocumentManager manager = new CellValuesExcelDocumentManager( workbook, packageFactory, stream, false ) )
			{
				manager.Initialize();
				manager.Save();
			}
		}

		protected override WorkItem SaveCore()
		{
			// Strings are numbered in the order the worksheets use them.
			foreach ( Worksheet worksheet in this.workbook.Worksheets )
			{
				foreach ( WorksheetRow row in worksheet.Rows )
				{
					foreach ( WorksheetCell cell in row.Cells )
					{
						string text = CellValuesExcelDocumentManager.GetStringValue( cell.Value );
						if ( text == null )
							continue;

						this.savedStringUseCount++;
						if ( !this.savedStringIndexes.ContainsKey( text ) )
						{
							this.savedStringIndexes.Add( text, this.savedStrings.Count );
							this.savedStrings.Add( text );
						}
					}
				}
			}

			this.CreatePart( CellValuesWorkbookPartManager.Instance, this.workbook ).GetResult();
			return null;
		}

		#endregion // Save

		#region Initialize

		public override void Initialize()
		{
			base.Initialize();

			this.RegisterPartManagerPrototype( CellValuesWorkbookPartManager.Instance, true );
			this.RegisterPartManagerPrototype( CellValuesWorksheetPartManager.Instance, true );
			this.RegisterPartManagerPrototype( CellValuesSharedStringsPartManager.Instance, true );
			this.RegisterPartManagerPrototype( CellValuesStylesPartManager.Instance, true );
		}

		#endregion // Initialize

		#region Helpers

		private static CellValuesExcelDocumentManager GetManager( XmlPartManagerBase partManager )
		{
			return (CellValuesExcelDocumentManager)partManager.DocumentManager;
		}

		/// <summary>
		/// The text a value is written as to the shared string table; null for the values written as
		/// numbers or booleans.
		/// </summary>
		private static string GetStringValue( object value )
		{
			if ( value == null || value is bool || value is DateTime || CellValuesExcelDocumentManager.IsNumber( value ) )
				return null;

			return Convert.ToString( value, CultureInfo.InvariantCulture );
		}

		private static bool IsNumber( object value )
		{
			switch ( Type.GetTypeCode( value.GetType() ) )
			{
				case TypeCode.Byte:
				case TypeCode.SByte:
				case TypeCode.Int16:
				case TypeCode.UInt16:
				case TypeCode.Int32:
				case TypeCode.UInt32:
				case TypeCode.Int64:
				case TypeCode.UInt64:
				case TypeCode.Single:
				case TypeCode.Double:
				case TypeCode.Decimal:
					return true;
			}

			return false;
		}

		/// <summary>
		/// Whether a number format shows a date or time: the built-in formats 14 to 22 and 45 to 47
		/// (ECMA-376 Part 1, 18.8.30), or a format code with a year, month, day, hour or second part outside
		/// quoted text, escaped characters and [colour] or [condition] sections.
		/// </summary>
		private bool IsDateNumberFormat( uint numberFormatId )
		{
			if ( ( numberFormatId >= 14 && numberFormatId <= 22 ) || ( numberFormatId >= 45 && numberFormatId <= 47 ) )
				return true;

			string formatCode;
			if ( !this.numberFormats.TryGetValue( numberFormatId, out formatCode ) || formatCode == null )
				return false;

			// Only the first section (positive numbers) decides.
			for ( int i = 0; i < formatCode.Length; i++ )
			{
				char c = formatCode[ i ];
				switch ( c )
				{
					case ';':
						return false;

					case '"':
						i = formatCode.IndexOf( '"', i + 1 );
						if ( i < 0 )
							return false;
						break;

					case '\\':
					case '_':
					case '*':
						i++;
						break;

					case '[':
						{
							int end = formatCode.IndexOf( ']', i + 1 );
							if ( end < 0 )
								return false;

							// Elapsed-time sections such as [h] or [mm] are time parts.
							string section = formatCode.Substring( i + 1, end - i - 1 ).ToLowerInvariant();
							if ( section.Length > 0 && section.Trim( 'h', 'm', 's' ).Length == 0 )
								return true;

							i = end;
						}
						break;

					default:
						if ( "yYmMdDhHsS".IndexOf( c ) >= 0 )
							return true;
						break;
				}
			}

			return false;
		}

		#endregion // Helpers

		#region CellValuesWorkbookPartManager class

		/// <summary>
		/// The workbook part: the list of worksheets, each related to its worksheet part.
		/// </summary>
		private sealed class CellValuesWorkbookPartManager : WorkbookPartManagerBase
		{
			public static readonly CellValuesWorkbookPartManager Instance = new CellValuesWorkbookPartManager();

			private CellValuesWorkbookPartManager()
			{
				this.RegisterOnElementLoadedCallback( SpreadsheetMLMain.workbook, LoadWorkbookElement, true );
				this.RegisterOnElementLoadedCallback( SpreadsheetMLMain.sheet, LoadSheetElement, true );
			}

			public override string ContentType
			{
				get { return WorkbookContentTypeValue; }
			}

			/// <summary>
			/// The shared strings and the styles are read before the worksheets that use them.
			/// </summary>
			public override Dictionary<PartManagerBase, int> CreateTargetLoadPriorityDictionary()
			{
				Dictionary<PartManagerBase, int> priorities = new Dictionary<PartManagerBase, int>();
				priorities.Add( CellValuesSharedStringsPartManager.Instance, 0 );
				priorities.Add( CellValuesStylesPartManager.Instance, 1 );
				priorities.Add( CellValuesWorksheetPartManager.Instance, 2 );
				return priorities;
			}

			private static void LoadWorkbookElement( XmlPartManagerBase partManager )
			{
				GetManager( partManager ).hasWorkbookPart = true;
			}

			private static void LoadSheetElement( XmlPartManagerBase partManager )
			{
				string name;
				uint sheetId;
				ST_SheetState state;
				string relationshipId;
				SpreadsheetMLMain.ReadSheetElement( partManager, out name, out sheetId, out state, out relationshipId );

				CellValuesExcelDocumentManager manager = GetManager( partManager );
				Worksheet worksheet = manager.workbook.Worksheets.Add( name );

				IPackageRelationship relationship = manager.GetRelationshipFromActivePart( relationshipId );
				if ( relationship != null )
					manager.worksheetsByPartName[ relationship.GetTargetPartPath().OriginalString ] = worksheet;
			}

			protected override WorkItem SaveCore( object context )
			{
				CellValuesExcelDocumentManager manager = GetManager( this );

				manager.CreatePart( CellValuesStylesPartManager.Instance, null ).GetResult();

				if ( manager.savedStrings.Count > 0 )
					manager.CreatePart( CellValuesSharedStringsPartManager.Instance, null ).GetResult();

				List<string> relationshipIds = new List<string>();
				foreach ( Worksheet worksheet in manager.workbook.Worksheets )
					relationshipIds.Add( manager.CreatePart( CellValuesWorksheetPartManager.Instance, worksheet ).GetResult().Item2 );

				SpreadsheetMLMain.WriteWorkbookElement( this );
				SpreadsheetMLMain.WriteSheetsElement( this );

				for ( int i = 0; i < manager.workbook.Worksheets.Count; i++ )
				{
					Worksheet worksheet = manager.workbook.Worksheets[ i ];
					SpreadsheetMLMain.WriteSheetElement( this, worksheet.Name, worksheet.SheetId, ST_SheetState.visible, relationshipIds[ i ] );
					this.XmlWriteManager.WriteEndElement();
				}

				this.XmlWriteManager.WriteEndElement(); // sheets
				this.XmlWriteManager.WriteEndElement(); // workbook
				return null;
			}
		}

		#endregion // CellValuesWorkbookPartManager class

		#region CellValuesWorksheetPartManager class

		/// <summary>
		/// A worksheet part: the rows and cells of the sheet data.
		/// </summary>
		private sealed class CellValuesWorksheetPartManager : WorksheetPartManager
		{
			public static readonly CellValuesWorksheetPartManager Instance = new CellValuesWorksheetPartManager();

			// Loading: the worksheet, the row and the cell being read.
			private Worksheet worksheet;
			private WorksheetRow currentRow;
			private int nextRowIndex;
			private int currentColumnIndex;
			private int nextColumnIndex;
			private ST_CellType currentCellType;
			private uint currentCellFormat;
			private StringBuilder inlineText;

			private CellValuesWorksheetPartManager()
			{
				this.RegisterOnElementLoadedCallback( SpreadsheetMLMain.worksheet, LoadWorksheetElement, true );
				this.RegisterOnElementLoadedCallback( SpreadsheetMLMain.row, LoadRowElement, true );
				this.RegisterOnElementLoadedCallback( SpreadsheetMLMain.c, LoadCElement, true );
				this.RegisterOnElementLoadedCallback( SpreadsheetMLMain.v, LoadVElement, true );
				this.RegisterOnElementLoadedCallback( SpreadsheetMLMain._is, LoadIsElement, true );
				this.RegisterOnElementLoadedCallback( SpreadsheetMLMain.t, LoadTElement, true );
				this.RegisterOnChildrenLoadedCallback( SpreadsheetMLMain._is, LoadIsEndElement, true );
			}

			protected override void InitializeForSerialization()
			{
				base.InitializeForSerialization();

				this.worksheet = null;
				this.currentRow = null;
				this.nextRowIndex = 0;
				this.inlineText = null;
			}

			private static void LoadWorksheetElement( XmlPartManagerBase partManager )
			{
				CellValuesWorksheetPartManager worksheetPartManager = (CellValuesWorksheetPartManager)partManager;
				CellValuesExcelDocumentManager manager = GetManager( partManager );
				manager.worksheetsByPartName.TryGetValue( manager.ActivePart.Uri.OriginalString, out worksheetPartManager.worksheet );
			}

			private static void LoadRowElement( XmlPartManagerBase partManager )
			{
				CellValuesWorksheetPartManager worksheetPartManager = (CellValuesWorksheetPartManager)partManager;
				if ( worksheetPartManager.worksheet == null )
					return;

				uint rowNumber;
				SpreadsheetMLMain.ReadRowElement( partManager, out rowNumber );

				// A row without r follows the row before it (ECMA-376 Part 1, 18.3.1.73).
				int rowIndex = rowNumber > 0 ? (int)rowNumber - 1 : worksheetPartManager.nextRowIndex;
				worksheetPartManager.currentRow = worksheetPartManager.worksheet.Rows[ rowIndex ];
				worksheetPartManager.nextRowIndex = rowIndex + 1;
				worksheetPartManager.nextColumnIndex = 0;
			}

			private static void LoadCElement( XmlPartManagerBase partManager )
			{
				CellValuesWorksheetPartManager worksheetPartManager = (CellValuesWorksheetPartManager)partManager;

				string reference;
				uint cellFormat, cellMetadata, valueMetadata;
				ST_CellType cellType;
				bool showPhonetic;
				SpreadsheetMLMain.ReadCElement( partManager, out reference, out cellFormat, out cellType, out cellMetadata, out valueMetadata, out showPhonetic );

				// A cell without r follows the cell before it in its row.
				int rowIndex, columnIndex;
				if ( !WorksheetCell.TryParseCellAddress( reference, out rowIndex, out columnIndex ) )
					columnIndex = worksheetPartManager.nextColumnIndex;

				worksheetPartManager.currentColumnIndex = columnIndex;
				worksheetPartManager.nextColumnIndex = columnIndex + 1;
				worksheetPartManager.currentCellType = cellType;
				worksheetPartManager.currentCellFormat = cellFormat;
			}

			private static void LoadVElement( XmlPartManagerBase partManager )
			{
				CellValuesWorksheetPartManager worksheetPartManager = (CellValuesWorksheetPartManager)partManager;
				if ( worksheetPartManager.currentRow == null )
					return;

				string text;
				SpreadsheetMLMain.ReadVElement( partManager, out text );

				object value = worksheetPartManager.GetCellValue( GetManager( partManager ), text );
				worksheetPartManager.currentRow.SetCellValue( worksheetPartManager.currentColumnIndex, value );
			}

			/// <summary>
			/// The value of the cell being read from the text of its v element (ECMA-376 Part 1, 18.18.11).
			/// </summary>
			private object GetCellValue( CellValuesExcelDocumentManager manager, string text )
			{
				switch ( this.currentCellType )
				{
					case ST_CellType.s:
						{
							int index = int.Parse( text, NumberStyles.Integer, CultureInfo.InvariantCulture );
							return index >= 0 && index < manager.sharedStrings.Count ? manager.sharedStrings[ index ] : null;
						}

					case ST_CellType.b:
						return text.Trim() == "1" || string.Equals( text.Trim(), "true", StringComparison.OrdinalIgnoreCase );

					case ST_CellType.n:
						{
							double number = double.Parse( text, NumberStyles.Float, CultureInfo.InvariantCulture );

							int cellFormat = (int)this.currentCellFormat;
							if ( cellFormat < manager.isDateCellFormat.Count && manager.isDateCellFormat[ cellFormat ] )
								return DateTime.FromOADate( number );

							return number;
						}

					case ST_CellType.d:
						return DateTime.Parse( text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind );

					default:
						// str (a formula's text result) and e (an error such as #N/A) are kept as text.
						return text;
				}
			}

			private static void LoadIsElement( XmlPartManagerBase partManager )
			{
				( (CellValuesWorksheetPartManager)partManager ).inlineText = new StringBuilder();
			}

			private static void LoadTElement( XmlPartManagerBase partManager )
			{
				CellValuesWorksheetPartManager worksheetPartManager = (CellValuesWorksheetPartManager)partManager;
				if ( worksheetPartManager.inlineText == null )
					return;

				string text;
				SpreadsheetMLMain.ReadTElement( partManager, out text );
				worksheetPartManager.inlineText.Append( text );
			}

			private static void LoadIsEndElement( XmlPartManagerBase partManager )
			{
				CellValuesWorksheetPartManager worksheetPartManager = (CellValuesWorksheetPartManager)partManager;
				if ( worksheetPartManager.currentRow != null && worksheetPartManager.inlineText != null )
					worksheetPartManager.currentRow.SetCellValue( worksheetPartManager.currentColumnIndex, worksheetPartManager.inlineText.ToString() );

				worksheetPartManager.inlineText = null;
			}

			protected override WorkItem SaveCore( object context )
			{
				Worksheet worksheet = (Worksheet)context;
				CellValuesExcelDocumentManager manager = GetManager( this );

				SpreadsheetMLMain.WriteWorksheetElement( this );
				SpreadsheetMLMain.WriteSheetDataElement( this );

				foreach ( WorksheetRow row in worksheet.Rows )
				{
					if ( !row.HasCellValues )
						continue;

					SpreadsheetMLMain.WriteRowElement( this, (uint)( row.Index + 1 ) );

					foreach ( WorksheetCell cell in row.Cells )
					{
						this.SaveCell( manager, cell );
						this.XmlWriteManager.WriteEndElement(); // c
					}

					this.XmlWriteManager.WriteEndElement(); // row
				}

				this.XmlWriteManager.WriteEndElement(); // sheetData
				this.XmlWriteManager.WriteEndElement(); // worksheet
				return null;
			}

			private void SaveCell( CellValuesExcelDocumentManager manager, WorksheetCell cell )
			{
				string reference = cell.ToString();
				object value = cell.Value;

				if ( value is bool )
				{
					SpreadsheetMLMain.WriteCElement( this, reference, 0, ST_CellType.b );
					SpreadsheetMLMain.WriteVElement( this, (bool)value ? "1" : "0" );
				}
				else if ( value is DateTime )
				{
					DateTime date = (DateTime)value;
					uint cellFormat = date.TimeOfDay == TimeSpan.Zero ? DateCellFormatIndex : DateTimeCellFormatIndex;
					SpreadsheetMLMain.WriteCElement( this, reference, cellFormat, ST_CellType.n );
					SpreadsheetMLMain.WriteVElement( this, date.ToOADate().ToString( "R", CultureInfo.InvariantCulture ) );
				}
				else if ( CellValuesExcelDocumentManager.IsNumber( value ) )
				{
					SpreadsheetMLMain.WriteCElement( this, reference, 0, ST_CellType.n );
					SpreadsheetMLMain.WriteVElement( this, Convert.ToDouble( value, CultureInfo.InvariantCulture ).ToString( "R", CultureInfo.InvariantCulture ) );
				}
				else
				{
					int index = manager.savedStringIndexes[ CellValuesExcelDocumentManager.GetStringValue( value ) ];
					SpreadsheetMLMain.WriteCElement( this, reference, 0, ST_CellType.s );
					SpreadsheetMLMain.WriteVElement( this, index.ToString( CultureInfo.InvariantCulture ) );
				}

				this.XmlWriteManager.WriteEndElement(); // v
			}
		}

		#endregion // CellValuesWorksheetPartManager class

		#region CellValuesSharedStringsPartManager class

		/// <summary>
		/// The shared string table: the text of each si element, its runs joined, without phonetic runs.
		/// </summary>
		private sealed class CellValuesSharedStringsPartManager : SharedStringsPartManager
		{
			public static readonly CellValuesSharedStringsPartManager Instance = new CellValuesSharedStringsPartManager();

			private const string rPh = SpreadsheetMLMain.StrictNamespace + "/rPh";

			private StringBuilder currentText;
			private bool isInPhoneticRun;

			private CellValuesSharedStringsPartManager()
			{
				this.RegisterOnElementLoadedCallback( SpreadsheetMLMain.si, LoadSiElement, true );
				this.RegisterOnChildrenLoadedCallback( SpreadsheetMLMain.si, LoadSiEndElement, true );
				this.RegisterOnElementLoadedCallback( SpreadsheetMLMain.t, LoadTElement, true );
				this.RegisterOnElementLoadedCallback( rPh, LoadRPhElement, true );
				this.RegisterOnChildrenLoadedCallback( rPh, LoadRPhEndElement, true );
			}

			protected override void InitializeForSerialization()
			{
				base.InitializeForSerialization();

				this.currentText = null;
				this.isInPhoneticRun = false;
			}

			private static void LoadSiElement( XmlPartManagerBase partManager )
			{
				( (CellValuesSharedStringsPartManager)partManager ).currentText = new StringBuilder();
			}

			private static void LoadTElement( XmlPartManagerBase partManager )
			{
				CellValuesSharedStringsPartManager sharedStringsPartManager = (CellValuesSharedStringsPartManager)partManager;
				if ( sharedStringsPartManager.currentText == null || sharedStringsPartManager.isInPhoneticRun )
					return;

				string text;
				SpreadsheetMLMain.ReadTElement( partManager, out text );
				sharedStringsPartManager.currentText.Append( text );
			}

			private static void LoadRPhElement( XmlPartManagerBase partManager )
			{
				( (CellValuesSharedStringsPartManager)partManager ).isInPhoneticRun = true;
			}

			private static void LoadRPhEndElement( XmlPartManagerBase partManager )
			{
				( (CellValuesSharedStringsPartManager)partManager ).isInPhoneticRun = false;
			}

			private static void LoadSiEndElement( XmlPartManagerBase partManager )
			{
				CellValuesSharedStringsPartManager sharedStringsPartManager = (CellValuesSharedStringsPartManager)partManager;

				// The index of a string is its position in the table, so every si element adds one.
				GetManager( partManager ).sharedStrings.Add( sharedStringsPartManager.currentText != null ? sharedStringsPartManager.currentText.ToString() : string.Empty );
				sharedStringsPartManager.currentText = null;
			}

			protected override WorkItem SaveCore( object context )
			{
				CellValuesExcelDocumentManager manager = GetManager( this );

				SpreadsheetMLMain.WriteSstElement( this, manager.savedStringUseCount, (uint)manager.savedStrings.Count );

				foreach ( string text in manager.savedStrings )
				{
					SpreadsheetMLMain.WriteSiElement( this );
					SpreadsheetMLMain.WriteTElement( this, text );
					this.XmlWriteManager.WriteEndElement(); // t
					this.XmlWriteManager.WriteEndElement(); // si
				}

				this.XmlWriteManager.WriteEndElement(); // sst
				return null;
			}
		}

		#endregion // CellValuesSharedStringsPartManager class

		#region CellValuesStylesPartManager class

		/// <summary>
		/// The styles part: on loading, the number formats of the cell formats (to tell dates from numbers);
		/// on saving, the minimal style sheet with the General, date and date-time cell formats.
		/// </summary>
		private sealed class CellValuesStylesPartManager : StylesPartManager
		{
			public static readonly CellValuesStylesPartManager Instance = new CellValuesStylesPartManager();

			private bool isInCellFormats;

			private CellValuesStylesPartManager()
			{
				this.RegisterOnElementLoadedCallback( SpreadsheetMLMain.numFmt, LoadNumFmtElement, true );
				this.RegisterOnElementLoadedCallback( SpreadsheetMLMain.cellXfs, LoadCellXfsElement, true );
				this.RegisterOnChildrenLoadedCallback( SpreadsheetMLMain.cellXfs, LoadCellXfsEndElement, true );
				this.RegisterOnElementLoadedCallback( SpreadsheetMLMain.xf, LoadXfElement, true );
			}

			protected override void InitializeForSerialization()
			{
				base.InitializeForSerialization();
				this.isInCellFormats = false;
			}

			private static void LoadNumFmtElement( XmlPartManagerBase partManager )
			{
				uint numberFormatId;
				string formatCode;
				SpreadsheetMLMain.ReadNumFmtElement( partManager, out numberFormatId, out formatCode );
				GetManager( partManager ).numberFormats[ numberFormatId ] = formatCode;
			}

			private static void LoadCellXfsElement( XmlPartManagerBase partManager )
			{
				( (CellValuesStylesPartManager)partManager ).isInCellFormats = true;
			}

			private static void LoadCellXfsEndElement( XmlPartManagerBase partManager )
			{
				( (CellValuesStylesPartManager)partManager ).isInCellFormats = false;
			}

			private static void LoadXfElement( XmlPartManagerBase partManager )
			{
				if ( !( (CellValuesStylesPartManager)partManager ).isInCellFormats )
					return;

				uint? numberFormatId, fontId, fillId, borderId, xfId;
				bool quotePrefix, pivotButton;
				bool? applyNumberFormat, applyFont, applyFill, applyBorder, applyAlignment, applyProtection;
				SpreadsheetMLMain.ReadXfElement( partManager, out numberFormatId, out fontId, out fillId, out borderId, out xfId, out quotePrefix, out pivotButton,
					out applyNumberFormat, out applyFont, out applyFill, out applyBorder, out applyAlignment, out applyProtection );

				CellValuesExcelDocumentManager manager = GetManager( partManager );
				manager.isDateCellFormat.Add( manager.IsDateNumberFormat( numberFormatId ?? 0 ) );
			}

			protected override WorkItem SaveCore( object context )
			{
				XmlWriteManager writeManager = this.XmlWriteManager;

				SpreadsheetMLMain.WriteStyleSheetElement( this );

				SpreadsheetMLMain.WriteFontsElement( this, 1 );
				SpreadsheetMLMain.WriteFontElement( this );
				SpreadsheetMLMain.WriteSzElement( this, 11 );
				writeManager.WriteEndElement(); // sz
				SpreadsheetMLMain.WriteNameElement( this, "Calibri" );
				writeManager.WriteEndElement(); // name
				writeManager.WriteEndElement(); // font
				writeManager.WriteEndElement(); // fonts

				// The first two fills are reserved: none and gray125 (ECMA-376 Part 1, 18.8.21).
				SpreadsheetMLMain.WriteFillsElement( this, 2 );
				foreach ( ST_PatternType patternType in new ST_PatternType[] { ST_PatternType.none, ST_PatternType.gray125 } )
				{
					SpreadsheetMLMain.WriteFillElement( this );
					SpreadsheetMLMain.WritePatternFillElement( this, patternType );
					writeManager.WriteEndElement(); // patternFill
					writeManager.WriteEndElement(); // fill
				}
				writeManager.WriteEndElement(); // fills

				SpreadsheetMLMain.WriteBordersElement( this, 1 );
				SpreadsheetMLMain.WriteBorderElement( this );
				writeManager.WriteEndElement(); // border
				writeManager.WriteEndElement(); // borders

				SpreadsheetMLMain.WriteCellStyleXfsElement( this, 1 );
				SpreadsheetMLMain.WriteXfElement( this, 0, 0, 0, 0, null, false, false, null, null, null, null, null, null );
				writeManager.WriteEndElement(); // xf
				writeManager.WriteEndElement(); // cellStyleXfs

				SpreadsheetMLMain.WriteCellXfsElement( this, 3 );
				foreach ( uint numberFormatId in new uint[] { 0, DateNumberFormatId, DateTimeNumberFormatId } )
				{
					SpreadsheetMLMain.WriteXfElement( this, numberFormatId, 0, 0, 0, 0, false, false, numberFormatId != 0 ? (bool?)true : null, null, null, null, null, null );
					writeManager.WriteEndElement(); // xf
				}
				writeManager.WriteEndElement(); // cellXfs

				SpreadsheetMLMain.WriteCellStylesElement( this, 1 );
				SpreadsheetMLMain.WriteCellStyleElement( this, 0, "Normal", 0, null, false, false );
				writeManager.WriteEndElement(); // cellStyle
				writeManager.WriteEndElement(); // cellStyles

				writeManager.WriteEndElement(); // styleSheet
				return null;
			}
		}

		#endregion // CellValuesStylesPartManager class
	}
}
