using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization
{
	#region WorkbookSerializationManager Class

	/// <summary>
	/// The state a load and a save of a workbook share, whatever the file format: the workbook, the path of the
	/// file, and the tables of fonts, differential formats and workbook and worksheet references that the format's
	/// records index into.
	/// </summary>
	internal abstract class WorkbookSerializationManager : IDisposable
	{
		#region Member Variables

		private readonly Workbook _workbook;
		private readonly string _filePath;
		private readonly List<WorkbookFontData> _fonts;
		private readonly List<WorksheetCellFormatData> _dxfs;
		private readonly List<WorkbookReferenceBase> _workbookReferences;
		private readonly List<WorksheetReference> _worksheetReferences;

		#endregion // Member Variables

		#region Constructor

		protected WorkbookSerializationManager(Workbook workbook, string filePath)
		{
			_workbook = workbook;
			_filePath = filePath;
			_fonts = new List<WorkbookFontData>();
			_dxfs = new List<WorksheetCellFormatData>();
			_workbookReferences = new List<WorkbookReferenceBase>();
			_worksheetReferences = new List<WorksheetReference>();
		}

		#endregion // Constructor

		#region Properties

		#region Dxfs

		/// <summary>
		/// The differential formats of the file, by index (the dxfs of the styles part).
		/// </summary>
		public List<WorksheetCellFormatData> Dxfs
		{
			get { return _dxfs; }
		}

		#endregion // Dxfs

		#region FilePath

		/// <summary>
		/// The path of the file loaded or saved, or null when the stream has none.
		/// </summary>
		public string FilePath
		{
			get { return _filePath; }
		}

		#endregion // FilePath

		#region Fonts

		/// <summary>
		/// The fonts of the file, by index.
		/// </summary>
		public List<WorkbookFontData> Fonts
		{
			get { return _fonts; }
		}

		#endregion // Fonts

		#region Workbook

		public Workbook Workbook
		{
			get { return _workbook; }
		}

		#endregion // Workbook

		#region WorkbookReferences

		/// <summary>
		/// The workbooks the formulas of the file refer to, by index (the current workbook and the external ones).
		/// </summary>
		public List<WorkbookReferenceBase> WorkbookReferences
		{
			get { return _workbookReferences; }
		}

		#endregion // WorkbookReferences

		#region WorksheetReferences

		/// <summary>
		/// The worksheet references the formulas of the file use, by index.
		/// </summary>
		public List<WorksheetReference> WorksheetReferences
		{
			get { return _worksheetReferences; }
		}

		#endregion // WorksheetReferences

		#endregion // Properties

		#region Methods

		#region Dispose

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
		}

		#endregion // Dispose

		#endregion // Methods
	}

	#endregion // WorkbookSerializationManager Class
}
