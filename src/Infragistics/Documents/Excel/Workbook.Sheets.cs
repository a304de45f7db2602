using System;
using System.IO;

using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The part of the workbook that stands on <see cref="Sheet"/>: all sheets in tab order, the window options, the
	/// host that records changes, and saving with <see cref="WorkbookSaveOptions"/>.
	/// </summary>
	public partial class Workbook
	{
		#region Member Variables

		private SheetCollection sheets;
		private WorkbookWindowOptions windowOptions;
		private IWorkbookOwner owner;
		private CustomViewCollection customViews;
		private bool preventUndoUnitCreation;

		#endregion // Member Variables

		#region Properties

		/// <summary>
		/// The custom views of the workbook.
		/// </summary>
		public CustomViewCollection CustomViews
		{
			get
			{
				if ( this.customViews == null )
					this.customViews = new CustomViewCollection( this );

				return this.customViews;
			}
		}

		internal bool HasCustomViews
		{
			get { return this.customViews != null && this.customViews.Count > 0; }
		}

		/// <summary>
		/// While true, the changes made are reported to the owner without undo units (set during shifts and loads,
		/// which record one unit for the whole operation).
		/// </summary>
		internal bool PreventUndoUnitCreation
		{
			get { return this.preventUndoUnitCreation; }
			set { this.preventUndoUnitCreation = value; }
		}

		internal bool HasOwner
		{
			get { return this.owner != null; }
		}

		/// <summary>
		/// The host that records the changes of the workbook (undo), when one is attached.
		/// </summary>
		internal IWorkbookOwner Owner
		{
			get { return this.owner; }
			set { this.owner = value; }
		}

		/// <summary>
		/// All sheets of the workbook in tab order.
		/// </summary>
		internal SheetCollection Sheets
		{
			get
			{
				if ( this.sheets == null )
					this.sheets = new SheetCollection( this );

				return this.sheets;
			}
		}

		/// <summary>
		/// Gets the options of the workbook's window (the selected sheet, the tab bar, ...).
		/// </summary>
		public WorkbookWindowOptions WindowOptions
		{
			get
			{
				if ( this.windowOptions == null )
					this.windowOptions = new WorkbookWindowOptions( this );

				return this.windowOptions;
			}
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// The sheet with the identifier (the sheetId of the workbook part), or null.
		/// </summary>
		internal Sheet GetSheetById( ushort sheetId )
		{
			foreach ( Sheet sheet in this.Sheets )
			{
				if ( sheet.SheetId == sheetId )
					return sheet;
			}

			return null;
		}

		/// <summary>
		/// Begins a change of several steps on a sheet that the owner records as one (null when no owner records it);
		/// the value returned goes to <see cref="OnTransactionalChangeEnd"/>.
		/// </summary>
		internal object OnTransactionalChangeBegin( Sheet sheet, ExcelChangeAction changeType, string name = null )
		{
			if ( this.owner == null )
				return null;

			return this.owner.OnTransactionalChangeBegin( changeType, name );
		}

		internal void OnTransactionalChangeEnd( object beginReturnValue )
		{
			if ( this.owner != null && beginReturnValue != null )
				this.owner.OnTransactionalChangeEnd( beginReturnValue );
		}

		/// <summary>
		/// Called by the workbook's protection when it is protected or unprotected; nothing of the workbook shows the
		/// protection state.
		/// </summary>
		internal void OnIsProtectedChanged()
		{
		}

		/// <summary>
		/// Writes the workbook to the file with the options (null for the defaults).
		/// </summary>
		public void Save( string fileName, WorkbookSaveOptions saveOptions )
		{
			// The workbook is written in memory first, so a save that fails leaves the file at the path as it was.
			MemoryStream memory = new MemoryStream();
			this.Save( memory, saveOptions );

			using ( FileStream stream = new FileStream( fileName, FileMode.Create, FileAccess.Write, FileShare.None ) )
				memory.WriteTo( stream );
		}

		/// <summary>
		/// Writes the workbook to the stream with the options (null for the defaults): the package is made by the
		/// options' package factory.
		/// </summary>
		/// <exception cref="NotSupportedException">A cell of an .xls workbook holds a value the format cannot hold.</exception>
		public void Save( Stream stream, WorkbookSaveOptions saveOptions )
		{
			if ( stream == null )
				throw new ArgumentNullException( "stream" );

			if ( !Workbook.IsXlsxFormat( this.currentFormat ) )
				this.SaveXls( stream, saveOptions );
			else
				Workbook.RunToEnd( Workbook.SaveXlsxFile( this, stream, saveOptions ?? new WorkbookSaveOptions() ) );
		}

		/// <summary>
		/// Checks that no other sheet of the workbook has the name (sheet names are compared without regard to case).
		/// </summary>
		internal void VerifySheetName( Sheet sheet, string name, string paramName )
		{
			foreach ( Sheet other in this.Sheets )
			{
				if ( other != sheet && string.Equals( other.Name, name, StringComparison.CurrentCultureIgnoreCase ) )
					throw new ArgumentException( Utilities.GetString( "LE_ArgumentException_WorksheetNameAlreadyExists", name ), paramName );
			}
		}

		#endregion // Methods
	}
}
