using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization
{
	/// <summary>
	/// Another workbook that formulas refer to ([Book2.xlsx]Sheet1!A1), named by its file name: the names of its
	/// worksheets as the file stored them, the references to them with the cached values of their cells, and the
	/// names defined in it.
	/// </summary>
	internal sealed class ExternalWorkbookReference : WorkbookReferenceBase
	{
		#region Member Variables

		private readonly string fileName;
		private readonly Workbook targetWorkbook;
		private readonly List<string> worksheetNames = new List<string>();
		private readonly Dictionary<int, WorksheetReferenceExternal> singleReferences = new Dictionary<int, WorksheetReferenceExternal>();

		#endregion // Member Variables

		#region Constructor

		public ExternalWorkbookReference( string fileName, Workbook targetWorkbook )
		{
			this.fileName = fileName;
			this.targetWorkbook = targetWorkbook;
		}

		#endregion // Constructor

		#region Properties

		public override string FileName
		{
			get { return this.fileName; }
		}

		public override Workbook TargetWorkbook
		{
			get { return this.targetWorkbook; }
		}

		/// <summary>
		/// Gets the names of the worksheets of the referenced workbook; a worksheet's position here is its index.
		/// </summary>
		public List<string> WorksheetNames
		{
			get { return this.worksheetNames; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Gets the reference to the worksheet at the position (one object per worksheet, which keeps its cached
		/// values); null when the position is no worksheet.
		/// </summary>
		public override WorksheetReference GetWorksheetReference( int worksheetIndex )
		{
			if ( worksheetIndex < 0 || this.worksheetNames.Count <= worksheetIndex )
				return null;

			WorksheetReferenceExternal reference;
			if ( this.singleReferences.TryGetValue( worksheetIndex, out reference ) == false )
			{
				reference = new WorksheetReferenceExternal( this, worksheetIndex, worksheetIndex );
				this.singleReferences.Add( worksheetIndex, reference );
			}

			return reference;
		}

		/// <summary>
		/// Gets the reference to the worksheet of the name, or to the span from the first to the last name; a name the
		/// referenced workbook did not list is added to its worksheet names.
		/// </summary>
		public override WorksheetReference GetWorksheetReference( string firstWorksheetName, string lastWorksheetName )
		{
			int firstIndex = this.GetOrAddWorksheetIndex( firstWorksheetName );
			if ( lastWorksheetName == null )
				return this.GetWorksheetReference( firstIndex );

			int lastIndex = this.GetOrAddWorksheetIndex( lastWorksheetName );
			if ( firstIndex == lastIndex )
				return this.GetWorksheetReference( firstIndex );

			return new WorksheetReferenceExternal( this, Math.Min( firstIndex, lastIndex ), Math.Max( firstIndex, lastIndex ) );
		}

		public override string GetWorksheetName( int worksheetIndex )
		{
			if ( worksheetIndex < 0 || this.worksheetNames.Count <= worksheetIndex )
				return null;

			return this.worksheetNames[ worksheetIndex ];
		}

		private int GetOrAddWorksheetIndex( string worksheetName )
		{
			for ( int i = 0; i < this.worksheetNames.Count; i++ )
			{
				if ( String.Equals( this.worksheetNames[ i ], worksheetName, StringComparison.CurrentCultureIgnoreCase ) )
					return i;
			}

			this.worksheetNames.Add( worksheetName );
			return this.worksheetNames.Count - 1;
		}

		#endregion // Methods
	}
}
