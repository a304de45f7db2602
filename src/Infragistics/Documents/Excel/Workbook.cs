using System;
using System.Globalization;
using System.IO;

using Infragistics.Documents.Core.Packaging;
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A workbook: its worksheets, read from and written to an Excel file.
	/// </summary>
	/// <remarks>
	/// The cell jobs use its worksheets, rows and cell values; .xlsx files are read and written through the package
	/// and xml part engine (OfficeOpenXml), .xls files through the BIFF8 records.
	/// </remarks>
	public partial class Workbook
	{
		#region Constants

		// The sheet sizes of the file formats: 65,536 x 256 cells in BIFF8 (.xls) and 1,048,576 x 16,384 in
		// SpreadsheetML (ECMA-376 Part 1, 18.3.1.73 row r and 18.3.1.4 c r).
		internal const int MaxExcelRowCount = 65536;
		internal const int MaxExcelColumnCount = 256;
		internal const int MaxExcel2007RowCount = 1048576;
		internal const int MaxExcel2007ColumnCount = 16384;

		#endregion // Constants

		#region Member Variables

		private WorkbookFormat currentFormat;
		private readonly WorksheetCollection worksheets;
		private CellReferenceMode cellReferenceMode = CellReferenceMode.A1;
		private CultureInfo culture;
		private bool isLoading;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Creates an empty workbook of the given file format.
		/// </summary>
		public Workbook( WorkbookFormat format )
		{
			this.currentFormat = format;
			this.worksheets = new WorksheetCollection( this );
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// Gets or sets how cell references are written in formulas (A1 or R1C1).
		/// </summary>
		public CellReferenceMode CellReferenceMode
		{
			get { return this.cellReferenceMode; }
			set { this.cellReferenceMode = value; }
		}

		/// <summary>
		/// Gets or sets the culture values of the workbook are parsed and formatted with; null for the current culture.
		/// </summary>
		public CultureInfo Culture
		{
			get { return this.culture; }
			set { this.culture = value; }
		}

		internal CultureInfo CultureResolved
		{
			get { return this.culture ?? CultureInfo.CurrentCulture; }
		}

		/// <summary>
		/// Gets the file format of the workbook.
		/// </summary>
		public WorkbookFormat CurrentFormat
		{
			get { return this.currentFormat; }
		}

		internal bool IsLoading
		{
			get { return this.isLoading; }
		}

		/// <summary>
		/// Gets the number of columns a worksheet of this workbook's format has.
		/// </summary>
		public int MaxColumnCount
		{
			get { return Workbook.GetMaxColumnCount( this.currentFormat ); }
		}

		/// <summary>
		/// Gets the number of rows a worksheet of this workbook's format has.
		/// </summary>
		public int MaxRowCount
		{
			get { return Workbook.GetMaxRowCount( this.currentFormat ); }
		}

		/// <summary>
		/// Gets the worksheets of the workbook.
		/// </summary>
		public WorksheetCollection Worksheets
		{
			get { return this.worksheets; }
		}

		#endregion // Properties

		#region Methods

		#region Load

		/// <summary>
		/// Reads the workbook in the file.
		/// </summary>
		public static Workbook Load( string fileName )
		{
			using ( FileStream stream = new FileStream( fileName, FileMode.Open, FileAccess.Read, FileShare.Read ) )
				return Workbook.Load( stream );
		}

		/// <summary>
		/// Reads the workbook in the stream.
		/// </summary>
		/// <exception cref="ArgumentException">The stream holds no Excel workbook.</exception>
		/// <exception cref="ArgumentException">The stream holds a compound file without a workbook stream.</exception>
		/// <exception cref="System.IO.InvalidDataException">The compound file of an .xls workbook is broken or truncated.</exception>
		public static Workbook Load( Stream stream )
		{
			return Workbook.Load( stream, new WorkbookLoadOptions() );
		}

		/// <summary>
		/// Reads the workbook in the stream with the options: the package is made by their factory, the workbook takes
		/// their culture (null for the current culture) and keeps their open password, with which the file is read.
		/// </summary>
		private static Workbook Load( Stream stream, WorkbookLoadOptions loadOptions )
		{
			if ( stream == null )
				throw new ArgumentNullException( "stream" );

			WorkbookFormat? format = Workbook.GetFileFormat( stream );

			if ( format == null )
				throw new ArgumentException( "The stream does not hold an Excel workbook.", "stream" );

			Workbook workbook = new Workbook( format.Value );
			workbook.culture = loadOptions.Culture;
			loadOptions.SetOpenPasswordOnWorkbook( workbook );
			workbook.isLoading = true;
			try
			{
				if ( format.Value == WorkbookFormat.Excel97To2003 )
					Workbook.LoadXls( workbook, stream, loadOptions );
				else
					Workbook.RunToEnd( Workbook.LoadXlsxFile( workbook, stream, loadOptions ) );
			}
			finally
			{
				workbook.isLoading = false;
			}

			// A package without a workbook part gives no sheets; a workbook has at least one.
			if ( workbook.Sheets.Count == 0 )
				throw new ArgumentException( "The stream does not hold an Excel workbook.", "stream" );

			return workbook;
		}

		#endregion // Load

		#region Save

		/// <summary>
		/// Writes the workbook to the file.
		/// </summary>
		public void Save( string fileName )
		{
			this.Save( fileName, null );
		}

		/// <summary>
		/// Writes the workbook to the stream.
		/// </summary>
		/// <exception cref="NotSupportedException">A cell of an .xls workbook holds a value the format cannot hold.</exception>
		public void Save( Stream stream )
		{
			this.Save( stream, null );
		}

		#endregion // Save

		internal static int GetMaxColumnCount( WorkbookFormat format )
		{
			return Workbook.IsXlsxFormat( format ) ? MaxExcel2007ColumnCount : MaxExcelColumnCount;
		}

		internal static int GetMaxRowCount( WorkbookFormat format )
		{
			return Workbook.IsXlsxFormat( format ) ? MaxExcel2007RowCount : MaxExcelRowCount;
		}

		internal static bool IsXlsxFormat( WorkbookFormat format )
		{
			return format != WorkbookFormat.Excel97To2003 && format != WorkbookFormat.Excel97To2003Template;
		}

		/// <summary>
		/// The format the first bytes of the stream tell: a zip package (PK 03 04) is an .xlsx workbook, a
		/// compound file (D0 CF 11 E0 A1 B1 1A E1, MS-CFB 2.2) an .xls workbook or an encrypted package; null
		/// for anything else. The stream is left at its start.
		/// </summary>
		private static WorkbookFormat? GetFileFormat( Stream stream )
		{
			long start = stream.Position;
			byte[] signature = new byte[ 8 ];
			int count = 0;
			int read;
			while ( count < signature.Length && ( read = stream.Read( signature, count, signature.Length - count ) ) > 0 )
				count += read;

			stream.Position = start;

			if ( count >= 4 && signature[ 0 ] == 0x50 && signature[ 1 ] == 0x4B && signature[ 2 ] == 0x03 && signature[ 3 ] == 0x04 )
				return WorkbookFormat.Excel2007;

			byte[] compoundFileSignature = { 0xD0, 0xCF, 0x11, 0xE0, 0xA1, 0xB1, 0x1A, 0xE1 };
			if ( count == compoundFileSignature.Length )
			{
				int i = 0;
				while ( i < count && signature[ i ] == compoundFileSignature[ i ] )
					i++;

				if ( i == count )
					return WorkbookFormat.Excel97To2003;
			}

			return null;
		}

		#endregion // Methods
	}
}
