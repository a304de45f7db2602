using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	// A custom view keeps, per sheet, display options and (when it saves print options) print options, and (when
	// it saves hidden rows and columns) the hidden rows and columns of each worksheet; the sheets make the options
	// a view keeps for them.

	/// <summary>
	/// A custom view of the workbook: a saved set of window, display and print options and hidden rows and columns.
	/// </summary>
	public class CustomView
	{
		#region Member Variables

		private readonly Workbook workbook;
		private Guid id;
		private string name;
		private bool savePrintOptions;
		private bool saveHiddenRowsAndColumns;
		private CustomViewWindowOptions windowOptions;
		private readonly Dictionary<Sheet, DisplayOptionsBase> displayOptions = new Dictionary<Sheet, DisplayOptionsBase>();
		private readonly Dictionary<Sheet, PrintOptionsBase> printOptions = new Dictionary<Sheet, PrintOptionsBase>();
		private readonly Dictionary<Worksheet, HiddenRowCollection> hiddenRows = new Dictionary<Worksheet, HiddenRowCollection>();
		private readonly Dictionary<Worksheet, HiddenColumnCollection> hiddenColumns = new Dictionary<Worksheet, HiddenColumnCollection>();

		#endregion // Member Variables

		#region Constructor

		internal CustomView( Workbook workbook, bool savePrintOptions, bool saveHiddenRowsAndColumns )
		{
			this.workbook = workbook;
			this.id = Guid.NewGuid();
			this.savePrintOptions = savePrintOptions;
			this.saveHiddenRowsAndColumns = saveHiddenRowsAndColumns;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The identifier of the view, which names it in the file.
		/// </summary>
		public Guid Id
		{
			get { return this.id; }
			internal set { this.id = value; }
		}

		/// <summary>
		/// The name of the view.
		/// </summary>
		public string Name
		{
			get { return this.name; }
			set { this.name = value; }
		}

		/// <summary>
		/// Whether the view keeps the hidden rows and columns of the worksheets.
		/// </summary>
		public bool SaveHiddenRowsAndColumns
		{
			get { return this.saveHiddenRowsAndColumns; }
		}

		/// <summary>
		/// Whether the view keeps the print options of the sheets.
		/// </summary>
		public bool SavePrintOptions
		{
			get { return this.savePrintOptions; }
		}

		/// <summary>
		/// The window options of the view.
		/// </summary>
		public CustomViewWindowOptions WindowOptions
		{
			get
			{
				if ( this.windowOptions == null )
					this.windowOptions = new CustomViewWindowOptions( this );

				return this.windowOptions;
			}
		}

		/// <summary>
		/// The workbook the view belongs to.
		/// </summary>
		public Workbook Workbook
		{
			get { return this.workbook; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// The display options the view keeps for a worksheet; made when create is true and there are none yet.
		/// </summary>
		public CustomViewDisplayOptions GetDisplayOptions( Worksheet worksheet, bool create )
		{
			return (CustomViewDisplayOptions)this.GetSheetDisplayOptions( worksheet, create );
		}

		/// <summary>
		/// The hidden columns the view keeps for a worksheet (null when the view keeps none); made when create is true.
		/// </summary>
		internal HiddenColumnCollection GetHiddenColumns( Worksheet worksheet, bool create )
		{
			if ( !this.saveHiddenRowsAndColumns || worksheet == null )
				return null;

			HiddenColumnCollection columns;
			if ( !this.hiddenColumns.TryGetValue( worksheet, out columns ) && create )
			{
				columns = new HiddenColumnCollection( this, worksheet );
				this.hiddenColumns.Add( worksheet, columns );
			}

			return columns;
		}

		/// <summary>
		/// The hidden rows the view keeps for a worksheet (null when the view keeps none); made when create is true.
		/// </summary>
		internal HiddenRowCollection GetHiddenRows( Worksheet worksheet, bool create )
		{
			if ( !this.saveHiddenRowsAndColumns || worksheet == null )
				return null;

			HiddenRowCollection rows;
			if ( !this.hiddenRows.TryGetValue( worksheet, out rows ) && create )
			{
				rows = new HiddenRowCollection( this, worksheet );
				this.hiddenRows.Add( worksheet, rows );
			}

			return rows;
		}

		/// <summary>
		/// The print options the view keeps for a worksheet (null when the view keeps none); made when create is true.
		/// </summary>
		public PrintOptions GetPrintOptions( Worksheet worksheet, bool create )
		{
			return (PrintOptions)this.GetSheetPrintOptions( worksheet, create );
		}

		internal DisplayOptionsBase GetSheetDisplayOptions( Sheet sheet, bool create )
		{
			if ( sheet == null )
				return null;

			DisplayOptionsBase options;
			if ( !this.displayOptions.TryGetValue( sheet, out options ) && create )
			{
				options = sheet.CreateCustomViewDisplayOptions( this );
				this.displayOptions.Add( sheet, options );
			}

			return options;
		}

		internal PrintOptionsBase GetSheetPrintOptions( Sheet sheet, bool create )
		{
			if ( !this.savePrintOptions || sheet == null )
				return null;

			PrintOptionsBase options;
			if ( !this.printOptions.TryGetValue( sheet, out options ) && create )
			{
				options = sheet.CreateCustomViewPrintOptions();
				this.printOptions.Add( sheet, options );
			}

			return options;
		}

		internal void SetSaveHiddenRowsAndColumns( bool value )
		{
			this.saveHiddenRowsAndColumns = value;
			if ( !value )
			{
				this.hiddenRows.Clear();
				this.hiddenColumns.Clear();
			}
		}

		internal void SetSavePrintOptions( bool value )
		{
			this.savePrintOptions = value;
			if ( !value )
				this.printOptions.Clear();
		}

		#endregion // Methods
	}
}
