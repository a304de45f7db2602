using System;
using System.ComponentModel;


namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Defines a sheet object.
	/// </summary>
	[System.Diagnostics.DebuggerDisplay("Sheet: {name}")]
	public abstract class Sheet : INotifyPropertyChanged, IRaisePropChangeEvent, IWorkbookProvider
	{
		#region Members

		private Workbook workbook;
		private string name;
		private bool isTabSelected;
		private bool hasLoadedSheetView;
		private WorkbookColorInfo tabColorInfo;
		private readonly ushort _sheetId;

		/// <summary>
		/// Default IDs for each property that can be changed.
		/// </summary>
		private const int NameID = 0, IsProtectedID = NameID + 1, IsTabSelectedID = IsProtectedID + 1, TabColorInfoID = IsTabSelectedID + 1, NextID = TabColorInfoID + 1;

		private static readonly ChangeInfo[] _ChangeInfos;

		internal readonly SheetChangeInfoContext _changeInfoContext;

		/// <summary>
		/// Longest sheet name VerifyNameIsValid accepts. A 31-character name passes and a
		/// 32-character name throws.
		/// </summary>
		internal const int MaxWorksheetNameLength = 31;

		#endregion Members

		#region Non-Public Methods

		#region Internal Properties

		internal abstract DisplayOptionsBase DisplayOptionsInternal { get; }
		internal abstract PrintOptionsBase PrintOptionsBase { get; }
		internal abstract WorksheetShapeCollection ShapesInternal { get; }
		internal abstract SheetProtection SheetProtection { get; }

		#endregion Internal Properties

		#region Internal Methods

		internal abstract DisplayOptionsBase CreateCustomViewDisplayOptions(CustomView owner);

		internal abstract PrintOptionsBase CreateCustomViewPrintOptions();
		
		#endregion Internal Methods

		#endregion Non-Public Methods

		#region Public Methods

		/// <summary>
		/// Removes the reference to the password (used to protect the sheet for editing).
		/// </summary>
		/// <seealso cref="Unprotect()"/>
		/// <seealso cref="Unprotect(System.Security.SecureString)"/>
		/// <seealso cref="WorkbookProtection.Unprotect()"/>
		/// <seealso cref="WorkbookProtection.Unprotect(string)"/>
		/// <seealso cref="WorkbookProtection.Unprotect(System.Security.SecureString)"/>
		/// <seealso cref="Chartsheet.Unprotect()"/>
		/// <seealso cref="Chartsheet.Unprotect(string)"/>
		/// <seealso cref="Chartsheet.Unprotect(System.Security.SecureString)"/>
		/// <seealso cref="SheetProtection.PasswordInfo"/>
		/// <seealso cref="SheetPasswordInfo.Unprotect()"/>
		/// <seealso cref="SheetPasswordInfo.Unprotect(System.Security.SecureString)"/>
		public void Unprotect( string password )
		{
			this.SheetProtection.PasswordInfo.Unprotect( password );
		}

		/// <summary>
		/// Removes the reference to the password (used to protect the sheet for editing).
		/// </summary>
		/// <seealso cref="Unprotect()"/>
		/// <seealso cref="Unprotect(string)"/>
		/// <seealso cref="WorkbookProtection.Unprotect()"/>
		/// <seealso cref="WorkbookProtection.Unprotect(string)"/>
		/// <seealso cref="WorkbookProtection.Unprotect(System.Security.SecureString)"/>
		/// <seealso cref="Chartsheet.Unprotect()"/>
		/// <seealso cref="Chartsheet.Unprotect(string)"/>
		/// <seealso cref="Chartsheet.Unprotect(System.Security.SecureString)"/>
		/// <seealso cref="SheetProtection.PasswordInfo"/>
		/// <seealso cref="SheetPasswordInfo.Unprotect()"/>
		/// <seealso cref="SheetPasswordInfo.Unprotect(System.Security.SecureString)"/>
		public void Unprotect( System.Security.SecureString password )
		{
			this.SheetProtection.PasswordInfo.Unprotect( password );
		}

		#endregion Public Methods

		#region Constructor

		static Sheet()
		{
			// Built once per type. The Name, IsProtected, IsTabSelected and TabColorInfo setters
			// index into this array, so it must exist before any instance is used.
			_ChangeInfos = CreateChangeInfos();
		}

		internal Sheet(string name, Workbook workbook, ushort sheetId)
		{
			// The change-info context is created before any field is assigned, because setters
			// route every change through it.
			this._changeInfoContext = new SheetChangeInfoContext(this);
			this.workbook = workbook;
			this.name = name;
			this._sheetId = sheetId;
		}
		#endregion //Constructor

		#region Non-Public Methods

		#region Internal Properties

		internal CellReferenceMode CellReferenceMode
		{
			get
			{
				// A sheet with no workbook, such as one removed from its collection, falls back to
				// A1 references.
				return this.Workbook == null ? CellReferenceMode.A1 : this.Workbook.CellReferenceMode;
			}
		}

		internal System.Globalization.CultureInfo Culture
		{
			get
			{
				// A detached sheet parses with the current culture instead of the workbook's
				// resolved culture.
				if ( this.workbook == null )
					return Utilities.CurrentCulture;

				return workbook.CultureResolved;
			}
		}

		internal WorkbookFormat CurrentFormat
		{
			get
			{
				return this.workbook == null ? WorkbookFormat.Excel2007 : workbook.CurrentFormat;
			}
		}

		internal bool HasLoadedSheetView
		{
			get { return hasLoadedSheetView; }
			set { hasLoadedSheetView = value; }
		}
		internal bool IsLoading
		{
			get
			{
				return this.workbook != null && this.workbook.IsLoading;
			}
		}

		internal bool IsTabSelected
		{
			get { return this.isTabSelected; }
			// Goes through the change-info machinery rather than assigning the field directly, so
			// the change is processed like other tracked property changes.
			set { _ChangeInfos[IsTabSelectedID].UpdateField( this._changeInfoContext, ref this.isTabSelected, value ); }
		}

		/// <summary>
		/// Gets the unique internal ID used to identify the sheet.
		/// </summary>
		internal ushort SheetId { get { return this._sheetId; } }

		internal string VBAObjectName { get; set; }

		#endregion Internal Properties

		#region Internal Methods

		internal virtual void OnCurrentFormatChanged( WorkbookFormat oldFormat ) { }

		internal void OnIsProtectedChanged()
		{
			// The IsProtected entry has a no-op setter and a getter that returns the sheet itself.
			// Only change processing and the "Protected" notification happen here.
			_ChangeInfos[IsProtectedID].OnChangeProcessed( this._changeInfoContext, this, this );
			this.RaisePropertyChanged( "Protected" );
		}

		internal virtual void OnRemovedFromCollection()
		{
			// Detaching clears the workbook reference. After this, Workbook is null, SheetIndex
			// returns -1 and Selected returns false.
			this.workbook = null;
		}

		internal void OnSelectedChanged()
		{
			RaisePropertyChanged( "Selected" );
		}

		internal virtual void OnVisibilityChanged( WorksheetVisibility oldValue, WorksheetVisibility newValue )
		{
			// A sheet that becomes hidden loses tab selection, except during a load, so the
			// selection state read from the file is kept.
			if ( newValue != WorksheetVisibility.Visible && this.IsTabSelected && !this.IsLoading )
				this.IsTabSelected = false;
		}
		internal virtual void RaisePropertyChanged( string propname )
		{
			if ( this.PropertyChanged != null )
				this.PropertyChanged( this, new PropertyChangedEventArgs( propname ) );
		}

		#endregion Internal Methods

		#region Private Methods

		private static ChangeInfo[] CreateChangeInfos()
		{
			ChangeInfo[] changeInfos = new ChangeInfo[NextID];

			// The Name entry routes actual assignment through SetNameImpl, so validation and
			// dirtying of volatile formulas happen on every tracked rename.
			ChangeInfo.PopulateArray( changeInfos, NameID, SheetChangeInfoContext.Create<Sheet, string>( "Name", ExcelChangeAction.Metadata, ( d ) => ( d.name ), ( d, v ) => d.Name = v, ( d, v ) => d.SetNameImpl( v ), true, true, WorksheetPermissions.None ) );
			ChangeInfo.PopulateArray( changeInfos, IsProtectedID, SheetChangeInfoContext.Create<Sheet, Sheet>( "IsProtected", ExcelChangeAction.Metadata, ( d ) => d, ( d, v ) => { }, null, false, true, WorksheetPermissions.None ) );
			ChangeInfo.PopulateArray( changeInfos, IsTabSelectedID, SheetChangeInfoContext.Create<Sheet, bool>( "IsTabSelected", ExcelChangeAction.Metadata, ( d ) => d.IsTabSelected, ( d, v ) => d.IsTabSelected = v, null, false, false, WorksheetPermissions.None ) );
			ChangeInfo.PopulateArray( changeInfos, TabColorInfoID, SheetChangeInfoContext.Create<Sheet, WorkbookColorInfo>( "TabColorInfo", ExcelChangeAction.Metadata, ( d ) => d.TabColorInfo, ( d, v ) => d.TabColorInfo = v, null, true, false, WorksheetPermissions.None ) );

			return changeInfos;
		} //CreateChangeInfos

		#endregion Private Methods

		#endregion Non-Public Methods

		#region Public Properties

		#region Name

		/// <summary>
		/// Gets or sets the name of the sheet object.
		/// </summary>
		public string Name
		{
			get { return this.name; }
			set
			{
				// An unchanged name is skipped, so assigning the current name never re-validates
				// or dirties formulas. The comparison is ordinal and case-sensitive.
				if ( this.name != value )
					_ChangeInfos[NameID].UpdateProperty( this._changeInfoContext, value );
			}
		}

		private void SetNameImpl( string value )
		{
			// Validation order: format rules first, then the workbook's own check through
			// VerifySheetName, and only then is the field written. A failure leaves the old name
			// intact.
			VerifyNameIsValid( value, "value" );

			if ( this.workbook != null )
				this.workbook.VerifySheetName( this, value, "value" );

			this.name = value;

			// Renaming a sheet marks volatile formulas dirty for a delayed recalculation.
			if ( this.workbook != null )
				this.workbook.CalcEngine.DirtyVolatileFormulasDelayed( true );
		}

		#endregion Name

		#region Other Properties

		/// <summary>
		/// Gets whether this sheet is currently the selected sheet in the <see cref="Workbook"/>.
		/// </summary>
		public bool Selected
		{
			get
			{
				return this.workbook != null && this == this.workbook.WindowOptions.SelectedSheet;
			}
		}

		/// <summary>
		/// Returns the sheet's index
		/// </summary>
		public int SheetIndex
		{
			get
			{
				if ( this.Workbook == null )
					return -1;

				// Position among all sheets, both worksheets and chartsheets, not only worksheets.
				// Returns -1 for a detached sheet.
				return this.Workbook.Sheets.IndexOf( this );
			}
		}

		/// <summary>
		/// Gets or sets the worksheet tab's <see cref="WorkbookColorInfo"/>.
		/// </summary>
		public WorkbookColorInfo TabColorInfo
		{
			get { return this.tabColorInfo; }
			set { _ChangeInfos[TabColorInfoID].UpdateField( this._changeInfoContext, ref this.tabColorInfo, value ); }
		}

		/// <summary>
		/// Gets a value indicating whether this sheet is protected in <see cref="Workbook"/>.
		/// </summary>
		public bool IsProtected
		{
			get { return this.SheetProtection.PasswordInfo.IsProtected; }
		}

		/// <summary>
		/// Gets a value indicating whether this sheet has protection password.
		/// </summary>
		public bool HasProtectionPassword
		{
			get
			{
				return this.SheetProtection.PasswordInfo.HasPassword;
			}
		}

		/// <summary>
		/// Gets the type of this sheet (<see cref="SheetType"/> enumeration).
		/// </summary>
		public abstract SheetType Type { get; }

		/// <summary>
		/// Gets the <see cref="Workbook"/> with which the sheet is associated.
		/// </summary>
		public Workbook Workbook { get { return this.workbook; } }

		/// <summary>
		/// Returns the index of the worksheet within all of the worksheets in the workbook
		/// </summary>
		internal virtual int WorksheetIndex
		{
			get
			{
				return -1;
			}
		}
		#endregion Other Properties
		
		#endregion Public Properties

		#region Public Methods

		/// <summary>
		/// Removes the reference to the password (used to protect the sheet for editing).
		/// </summary>
		/// <seealso cref="Unprotect(string)"/>
		/// <seealso cref="Unprotect(System.Security.SecureString)"/>
		/// <seealso cref="WorkbookProtection.Unprotect()"/>
		/// <seealso cref="WorkbookProtection.Unprotect(String)"/>
		/// <seealso cref="WorkbookProtection.Unprotect(System.Security.SecureString)"/>
		/// <seealso cref="Chartsheet.Unprotect()"/>
		/// <seealso cref="Chartsheet.Unprotect(string)"/>
		/// <seealso cref="Chartsheet.Unprotect(System.Security.SecureString)"/>
		/// <seealso cref="SheetProtection.PasswordInfo"/>
		/// <seealso cref="SheetPasswordInfo.Unprotect()"/>
		/// <seealso cref="SheetPasswordInfo.Unprotect(string)"/>
		/// <seealso cref="SheetPasswordInfo.Unprotect(System.Security.SecureString)"/>
		public void Unprotect()
		{
			this.SheetProtection.PasswordInfo.Unprotect();
		}

		/// <summary>
		/// Move the sheet to the sheet located at the specified index.
		/// </summary>
		/// <param name="index">Gets or sets the index of the sheet that will be placed before the sheet being moved.</param>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="index"/> is out of range.</exception>
		/// <exception cref="InvalidOperationException">The <see cref="Workbook"/> property is null; the sheet is not associated with a Workbook.</exception>
		/// <seealso cref="WorksheetCollection.MoveSheet"/>
		public void MoveToSheetIndex( int index )
		{
			if ( this.Workbook == null )
				throw new InvalidOperationException( Utilities.GetString( "LE_InvalidOperationException_CannotMoveDisconnectedWorksheet" ) );

			// index must lie in 0 to Count-1. For example, with 3 sheets only 0, 1 and 2 are
			// accepted.
			if ( ( index < 0 ) || ( this.Workbook.Sheets.Count <= index ) )
				throw new ArgumentOutOfRangeException( "index" );

			this.Workbook.Sheets.MoveSheet( this.SheetIndex, index );
		}

		#endregion Public Methods

		#region Internal Methods

		internal static void VerifyNameIsValid( string name, string paramName )
		{
			// Null and empty are both reported as ArgumentNullException.
			if ( string.IsNullOrEmpty( name ) )
				throw new ArgumentNullException( paramName, Utilities.GetString( "LE_ArgumentNullException_WorksheetName" ) );

			// Names may not contain any of the characters : \ / ? * [ ].
			if ( name.IndexOfAny( new char[] { ':', '\\', '/', '?', '*', '[', ']' } ) >= 0 )
				throw new ArgumentException( Utilities.GetString( "LE_ArgumentException_InvalidWorksheetName" ), paramName );

			// A leading or trailing apostrophe is rejected, even when the rest of the name is
			// valid.
			if ( name.StartsWith( "'" ) || name.EndsWith( "'" ) )
				throw new ArgumentException( Utilities.GetString( "LE_ArgumentException_InvalidWorksheetNameStartingQuote" ), paramName );

			if ( name.Length > MaxWorksheetNameLength )
				throw new ArgumentException( Utilities.GetString( "LE_ArgumentException_WorksheetNameTooLong" ), paramName );
		} //VerifyNameIsValid


		#endregion Internal Methods

		#region Event Handlers

		/// <summary>
		/// Occurs when a property changes value.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
		void IRaisePropChangeEvent.RaisePropertyChanged( string property ) { this.RaisePropertyChanged( property ); }
		Workbook IWorkbookProvider.Workbook { get { return this.Workbook; } }

		internal virtual void VerifyFormatLimits( FormatLimitErrors limitErrors, WorkbookFormat testFormat )
		{
		}

		#endregion Event Handlers
	}
}
